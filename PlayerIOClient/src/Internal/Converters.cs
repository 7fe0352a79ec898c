/*
 * Translates between the channel's generated message types and client-side values: string
 * dictionaries to and from lists of key/value items, endpoint messages to ServerEndpoint, and
 * lists of room info messages to RoomInfo arrays. Room conversion reuses the list-to-dictionary
 * overload for each room's data. Each overload that takes a collection treats null as empty.
 */
using System.Collections.Generic;
using Generated = PlayerIOClient.Internal.PlayerIOChannel;
using System;

namespace PlayerIOClient.Internal
{
	class Converters
	{
		/// <summary>
		/// Builds one RoomInfo per message, sending its room data through the list-to-dictionary
		/// Convert below, so null data becomes an empty dictionary.
		/// </summary>
		static Converter<Generated.RoomInfoMessage, RoomInfo> roomInfoConverter = (Generated.RoomInfoMessage r) => new RoomInfo(r.Id, r.RoomType, r.OnlineUsers, Convert(r.RoomData));

		public static List<Generated.KeyValueItem> Convert(Dictionary<string, string> dict)
		{
			List<Generated.KeyValueItem> listOfProperties = new List<Generated.KeyValueItem>();
			if (dict != null)
			{
				foreach (KeyValuePair<string, string> keyVal in dict)
				{
					listOfProperties.Add(new Generated.KeyValueItem { Key = keyVal.Key, Value = keyVal.Value });
				}
			}
			return listOfProperties;
		}

		public static Dictionary<string, string> Convert(List<Generated.KeyValueItem> kvs)
		{
			var dict = new Dictionary<string, string>();
			if (kvs != null)
			{
				foreach (var prop in kvs)
				{
					// Uses indexer assignment rather than Add, so a repeated key does not throw
					// and the last item wins; for example, [a=1, a=2] gives a=2.
					dict[prop.Key] = prop.Value;
				}
			}
			return dict;
		}

		internal static ServerEndpoint Convert(Generated.ServerEndpointMessage serverEndpoint)
		{
			return new ServerEndpoint(serverEndpoint.Address, serverEndpoint.Port);
		}

		internal static RoomInfo[] Convert(List<Generated.RoomInfoMessage> roomInfo)
		{
			// A null list yields an empty array rather than null, so callers can iterate the
			// result directly.
			return (roomInfo==null?
			        new RoomInfo[]{} :
				roomInfo.ConvertToArray(roomInfoConverter)
			);
		}
	}
}
