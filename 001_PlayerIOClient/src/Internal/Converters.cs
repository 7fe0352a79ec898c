using System.Collections.Generic;
using Generated = PlayerIO.PlayerIOClient.generated;
using System;

namespace PlayerIOClient.Internal
{
	class Converters
	{
		/// <summary>
		/// Builds each RoomInfo's property map through the Property-list overload below.
		/// </summary>
		static Converter<Generated.RoomInfo, RoomInfo> roomInfoConverter = (Generated.RoomInfo r) => new RoomInfo(r.name, r.key, r.online, Convert(r.roomData));

		/// <summary>
		/// A null dictionary gives an empty list, not null.
		/// </summary>
		public static List<Generated.Property> Convert(Dictionary<string, string> dict)
		{
			List<Generated.Property> listOfProperties = new List<PlayerIO.PlayerIOClient.generated.Property>();
			if (dict != null)
			{
				foreach (KeyValuePair<string, string> keyVal in dict)
				{
					listOfProperties.Add(new Generated.Property { key = keyVal.Key, value = keyVal.Value });
				}
			}
			return listOfProperties;
		}

		/// <summary>
		/// When a key repeats in the list, the later entry wins.
		/// </summary>
		public static Dictionary<string, string> Convert(List<Generated.Property> kvs)
		{
			var dict = new Dictionary<string, string>();
			if (kvs != null)
			{
				foreach (var prop in kvs)
				{
					dict[prop.key] = prop.value;
				}
			}
			return dict;
		}

		internal static ServerEndpoint Convert(Generated.ServerEndpoint serverEndpoint)
		{
			return new ServerEndpoint(serverEndpoint.address, serverEndpoint.port);
		}

		/// <summary>
		/// A null list gives an empty array, so callers never get null.
		/// </summary>
		internal static RoomInfo[] Convert(List<Generated.RoomInfo> roomInfo)
		{
			return (roomInfo==null?
			        new RoomInfo[]{} :
				roomInfo.ConvertToArray(roomInfoConverter)
			);
		}
	}
}
