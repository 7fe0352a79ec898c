using System.Collections.Generic;
using Generated = PlayerIOClient.Internal.identifier103;
using System;

namespace PlayerIOClient.Internal
{
	class identifier726
	{
		/// <summary>
		/// Builds each RoomInfo's property map through the Property-list overload below.
		/// </summary>
		static Converter<Generated.identifier195, RoomInfo> roomInfoConverter = (Generated.identifier195 r) => new RoomInfo(r.identifier196, r.identifier197, r.identifier198, Convert(r.identifier199));

		/// <summary>
		/// A null dictionary gives an empty list, not null.
		/// </summary>
		public static List<Generated.identifier119> Convert(Dictionary<string, string> dict)
		{
			List<Generated.identifier119> listOfProperties = new List<Generated.identifier119>();
			if (dict != null)
			{
				foreach (KeyValuePair<string, string> keyVal in dict)
				{
					listOfProperties.Add(new Generated.identifier119 { Key = keyVal.Key, Value = keyVal.Value });
				}
			}
			return listOfProperties;
		}

		/// <summary>
		/// When a key repeats in the list, the later entry wins.
		/// </summary>
		public static Dictionary<string, string> Convert(List<Generated.identifier119> kvs)
		{
			var dict = new Dictionary<string, string>();
			if (kvs != null)
			{
				foreach (var prop in kvs)
				{
					dict[prop.Key] = prop.Value;
				}
			}
			return dict;
		}

		internal static ServerEndpoint Convert(Generated.identifier183 serverEndpoint)
		{
			return new ServerEndpoint(serverEndpoint.identifier184, serverEndpoint.identifier185);
		}

		/// <summary>
		/// A null list gives an empty array, so callers never get null.
		/// </summary>
		internal static RoomInfo[] Convert(List<Generated.identifier195> roomInfo)
		{
			return (roomInfo==null?
			        new RoomInfo[]{} :
				roomInfo.ConvertToArray(roomInfoConverter)
			);
		}
	}
}
