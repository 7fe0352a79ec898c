using System;
using System.IO;
using System.Text;

namespace PlayerIOClient.Internal.Binary
{
	/// <summary>
	/// The binary socket format of room messages (all numbers little-endian):
	///   message := u32 n, then n bytes of body
	///   body    := string type, then value* up to the end of the body
	///   value   := u8 tag (MessageValueType), then its payload: String string, Int i32, UInt u32,
	///              Long i64, ULong u64, Bool u8 (0 or 1), Float f32, Double f64, ByteArray u32
	///              length and the bytes
	///   string  := u32 byte length, then the UTF-8 bytes
	/// Serialize is stateless; Deserialize keeps the bytes of a message that has not fully
	/// arrived, so one instance reads one stream, however it is split or joined.
	/// (In namespace Binary so that it does not hide MPB.Serializer from the channel's files.)
	/// </summary>
	internal class Serializer : Deserializer
	{
		private byte[] pending = new byte[0];
		private int pendingCount;

		public void Serialize(Message message, Output output)
		{
			using (var body = new MemoryStream())
			using (var writer = new BinaryWriter(body)) {
				writeString(writer, message.Type);
				for (uint i = 0; i != message.Count; i++) {
					object value = message[i];
					if (value is string) { writer.Write((byte)MessageValueType.String); writeString(writer, (string)value); }
					else if (value is int) { writer.Write((byte)MessageValueType.Int); writer.Write((int)value); }
					else if (value is uint) { writer.Write((byte)MessageValueType.UInt); writer.Write((uint)value); }
					else if (value is long) { writer.Write((byte)MessageValueType.Long); writer.Write((long)value); }
					else if (value is ulong) { writer.Write((byte)MessageValueType.ULong); writer.Write((ulong)value); }
					else if (value is bool) { writer.Write((byte)MessageValueType.Bool); writer.Write((bool)value); }
					else if (value is float) { writer.Write((byte)MessageValueType.Float); writer.Write((float)value); }
					else if (value is double) { writer.Write((byte)MessageValueType.Double); writer.Write((double)value); }
					else { byte[] bytes = (byte[])value; writer.Write((byte)MessageValueType.ByteArray); writer.Write((uint)bytes.Length); writer.Write(bytes); }
				}
				writer.Flush();
				uint length = (uint)body.Length;
				output.Write(new byte[] { (byte)length, (byte)(length >> 8), (byte)(length >> 16), (byte)(length >> 24) }, 0, 4);
				output.Write(body.GetBuffer(), 0, (int)body.Length);
			}
		}

		private static void writeString(BinaryWriter writer, string value)
		{
			byte[] bytes = Encoding.UTF8.GetBytes(value);
			writer.Write((uint)bytes.Length);
			writer.Write(bytes);
		}

		/// <summary>
		/// Reads every message that the bytes complete and hands each to the connection, in order.
		/// A malformed message throws (the connection then disconnects).
		/// </summary>
		public override void Deserialize(byte[] bytes, int start, int count, ServerConnection messageHandler)
		{
			if (pendingCount + count > pending.Length) Array.Resize(ref pending, Math.Max(pendingCount + count, pending.Length * 2));
			Buffer.BlockCopy(bytes, start, pending, pendingCount, count);
			pendingCount += count;

			int offset = 0;
			while (pendingCount - offset >= 4) {
				long length = System.Buffers.Binary.BinaryPrimitives.ReadUInt32LittleEndian(new ReadOnlySpan<byte>(pending, offset, 4));
				if (pendingCount - offset - 4 < length) break;
				Message message = read(pending, offset + 4, (int)length);
				offset += 4 + (int)length;
				messageHandler.SafeFireGotMessage(message);
			}
			Buffer.BlockCopy(pending, offset, pending, 0, pendingCount - offset);
			pendingCount -= offset;
		}

		private static Message read(byte[] bytes, int start, int length)
		{
			using (var reader = new BinaryReader(new MemoryStream(bytes, start, length, false))) {
				Message message = new Message(readString(reader));
				while (reader.BaseStream.Position < length) {
					byte tag = reader.ReadByte();
					switch ((MessageValueType)tag) {
						case MessageValueType.String: message.Add(readString(reader)); break;
						case MessageValueType.Int: message.Add(reader.ReadInt32()); break;
						case MessageValueType.UInt: message.Add(reader.ReadUInt32()); break;
						case MessageValueType.Long: message.Add(reader.ReadInt64()); break;
						case MessageValueType.ULong: message.Add(reader.ReadUInt64()); break;
						case MessageValueType.Bool: message.Add(reader.ReadByte() != 0); break;
						case MessageValueType.Float: message.Add(reader.ReadSingle()); break;
						case MessageValueType.Double: message.Add(reader.ReadDouble()); break;
						case MessageValueType.ByteArray: message.Add(readBytes(reader)); break;
						default: throw new PlayerIOError(ErrorCode.GeneralError, "Unknown value type " + tag + " in the message '" + message.Type + "'");
					}
				}
				return message;
			}
		}

		private static byte[] readBytes(BinaryReader reader)
		{
			uint length = reader.ReadUInt32();
			byte[] bytes = reader.ReadBytes((int)Math.Min(length, int.MaxValue));
			if (bytes.Length != length) throw new EndOfStreamException("A message value runs past the end of its message");
			return bytes;
		}

		private static string readString(BinaryReader reader)
		{
			return Encoding.UTF8.GetString(readBytes(reader));
		}
	}
}
