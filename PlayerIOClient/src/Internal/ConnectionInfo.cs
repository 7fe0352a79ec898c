/*
 * Encodes, decodes and sizes ConnectionInfo in protobuf form through the MPB writer and reader.
 * Serialize and CalculateSize walk the same fields in the same order under the same null checks,
 * so the size computed for a pass matches the bytes written. Nested KeyValueItems get the same
 * sizeCacheId, so their sizes are cached for that pass too.
 */
using System.Collections.Generic;
using PlayerIOClient.Internal.MPB;

namespace PlayerIOClient.Internal
{
	public abstract partial class PlayerIOChannel
	{
		/// <summary>
		/// The wire form of ConnectionInfo (PlayerIO.cs), which no call sends: its fields are
		/// numbered 1-6 in the order they are declared there. Null strings and lists are left out.
		/// </summary>
		public partial class ConnectionInfo
		{
			/// <summary>
			/// Repeated fields write one tag per non-null element; a list holding only nulls writes
			/// nothing, the same as a null list.
			/// </summary>
			public void Serialize(Writer writer, object sizeCacheId)
			{
				if (Id != null) {
					writer.WriteTag(1, WireType.LengthDelimited);
					writer.WriteString(Id);
				}
				if (Name != null) {
					writer.WriteTag(2, WireType.LengthDelimited);
					writer.WriteString(Name);
				}
				if (Properties != null)
					foreach (KeyValueItem val in Properties)
						if (val != null) {
							writer.WriteTag(3, WireType.LengthDelimited);
							writer.WriteMessage(val, sizeCacheId);
						}
				if (Segments != null)
					foreach (string val in Segments)
						if (val != null) {
							writer.WriteTag(4, WireType.LengthDelimited);
							writer.WriteString(val);
						}
				if (Type != null) {
					writer.WriteTag(5, WireType.LengthDelimited);
					writer.WriteString(Type);
				}
				if (Attributes != null)
					foreach (KeyValueItem val in Attributes)
						if (val != null) {
							writer.WriteTag(6, WireType.LengthDelimited);
							writer.WriteMessage(val, sizeCacheId);
						}
			}

			public void Deserialize(Reader reader)
			{
				int fieldNumber;
				WireType wireType;
				// Unknown fields are skipped, so a field 7 of any wire type is read past, but
				// field 3 sent as a varint throws InvalidWireTypeException(3, "ConnectionInfo").
				while (reader.ReadHeader(out fieldNumber, out wireType)) {
					if (fieldNumber < 1 || fieldNumber > 6) {
						reader.Skip(fieldNumber, wireType);
						continue;
					}
					if (wireType != WireType.LengthDelimited)
						throw new MessageStreamException.InvalidWireTypeException(fieldNumber, "ConnectionInfo");
					switch (fieldNumber) {
						case 1: Id = reader.ReadString(); break;
						case 2: Name = reader.ReadString(); break;
						// Lists are created on first use and appended to, so reading into an
						// object that already holds items adds to them, while a repeated single
						// string field keeps its last value.
						case 3: (Properties ?? (Properties = new List<KeyValueItem>())).Add(reader.ReadMessage(new KeyValueItem())); break;
						case 4: (Segments ?? (Segments = new List<string>())).Add(reader.ReadString()); break;
						case 5: Type = reader.ReadString(); break;
						case 6: (Attributes ?? (Attributes = new List<KeyValueItem>())).Add(reader.ReadMessage(new KeyValueItem())); break;
					}
				}
			}

			private object cachedSizeId = null;
			private int cachedSize = 0;

			public int CalculateSize(object sizeCacheId)
			{
				// The cache is keyed by the identity of sizeCacheId: with the same id the stored
				// size is returned even if fields changed since, so each pass needs a new id
				// object.
				if (cachedSizeId == sizeCacheId) return cachedSize;
				int size = 0;
				if (Id != null) size += SizeUtil.GetTagSize(1) + SizeUtil.GetStringSize(Id);
				if (Name != null) size += SizeUtil.GetTagSize(2) + SizeUtil.GetStringSize(Name);
				if (Properties != null)
					foreach (KeyValueItem val in Properties)
						if (val != null) size += SizeUtil.GetTagSize(3) + SizeUtil.GetMessageSize(val, sizeCacheId);
				if (Segments != null)
					foreach (string val in Segments)
						if (val != null) size += SizeUtil.GetTagSize(4) + SizeUtil.GetStringSize(val);
				if (Type != null) size += SizeUtil.GetTagSize(5) + SizeUtil.GetStringSize(Type);
				if (Attributes != null)
					foreach (KeyValueItem val in Attributes)
						if (val != null) size += SizeUtil.GetTagSize(6) + SizeUtil.GetMessageSize(val, sizeCacheId);
				cachedSizeId = sizeCacheId;
				cachedSize = size;
				return size;
			}
		}
	}
}
