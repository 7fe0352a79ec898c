/*
 * Reads and sizes GameLoginMessage the same way ConnectionInfo is handled. The reader appends
 * repeated segments and client-info entries to lazily created lists. The size sums tag plus
 * payload for each non-null field.
 */
using System.Collections.Generic;
using PlayerIOClient.Internal.MPB;

namespace PlayerIOClient.Internal
{
	public abstract partial class PlayerIOChannel
	{
		/// <summary>
		/// The reader and size of GameLoginMessage (Reflection.cs), the fields of which its writer
		/// numbers 1-6; null strings and lists are left out.
		/// </summary>
		public partial class GameLoginMessage
		{
			public void Deserialize(MessageReader reader)
			{
				int fieldId;
				WireType wireType;
				while (reader.ReadHeader(out fieldId, out wireType))
				{
					// Fields outside 1-6 are skipped whatever their wire type; inside that range
					// every field is length-delimited, so any other wire type throws.
					if (fieldId < 1 || fieldId > 6)
					{
						reader.Skip(fieldId, wireType);
						continue;
					}
					if (wireType != WireType.LengthDelimited)
						throw new MessageStreamException.InvalidWireTypeException(fieldId, "GameLoginMessage");
					switch (fieldId)
					{
						case 1: GameId = reader.ReadString(); break;
						case 2: UserId = reader.ReadString(); break;
						case 3: Token = reader.ReadString(); break;
						case 4: (PlayerInsightSegments ?? (PlayerInsightSegments = new List<string>())).Add(reader.ReadString()); break;
						case 5: ClientAPI = reader.ReadString(); break;
						case 6: (ClientInfo ?? (ClientInfo = new List<KeyValueItem>())).Add(reader.ReadMessage(new KeyValueItem())); break;
					}
				}
			}

			private object cachedSizeId = null;
			private int cachedSize = 0;

			public int CalculateSize(object sizeCacheId)
			{
				// A repeated call with the same sizeCacheId object returns the stored size without
				// recounting; the id also goes to each ClientInfo entry so its size is cached for
				// the same pass.
				if (cachedSizeId == sizeCacheId) return cachedSize;
				int size = 0;
				if (GameId != null) size += SizeUtil.GetTagSize(1) + SizeUtil.GetStringSize(GameId);
				if (UserId != null) size += SizeUtil.GetTagSize(2) + SizeUtil.GetStringSize(UserId);
				if (Token != null) size += SizeUtil.GetTagSize(3) + SizeUtil.GetStringSize(Token);
				if (PlayerInsightSegments != null)
					foreach (string element in PlayerInsightSegments)
						if (element != null) size += SizeUtil.GetTagSize(4) + SizeUtil.GetStringSize(element);
				if (ClientAPI != null) size += SizeUtil.GetTagSize(5) + SizeUtil.GetStringSize(ClientAPI);
				if (ClientInfo != null)
					foreach (KeyValueItem element in ClientInfo)
						if (element != null) size += SizeUtil.GetTagSize(6) + SizeUtil.GetMessageSize(element, sizeCacheId);
				cachedSizeId = sizeCacheId;
				cachedSize = size;
				return size;
			}
		}
	}
}
