using System;
using System.IO;
using System.Text;

namespace PlayerIOClient.Internal.MPB {
	/// <summary>
	/// Reads the protocol buffers wire format (varints, zigzag, little-endian fixed values and
	/// length-delimited fields) from a stream or a byte array. Reads never pass the current limit
	/// set by PushLimit; running out of bytes throws TruncatedMessageException.
	/// </summary>
	public class ProtobufInput {
		private const int BufferSize = 4096;
		private readonly Stream input;
		private byte[] buffer;
		private int bufferPos;
		private int bufferSize;
		/// <summary>
		/// Bytes of the source consumed before the current buffer, so the position is
		/// totalBytesRetired + bufferPos.
		/// </summary>
		private int totalBytesRetired;
		private int currentLimit = int.MaxValue;
		private uint lastTag;

		private ProtobufInput(Stream input, byte[] buffer, int size) {
			this.input = input;
			this.buffer = buffer;
			this.bufferSize = size;
		}

		public static ProtobufInput CreateInstance(Stream input) {
			return new ProtobufInput(input, new byte[BufferSize], 0);
		}

		public static ProtobufInput CreateInstance(byte[] bytes) {
			return new ProtobufInput(null, bytes, bytes.Length);
		}

		private int position {
			get { return totalBytesRetired + bufferPos; }
		}

		/// <summary>
		/// True at the current limit, or at the end of the source when no limit is set; a source
		/// that ends before the limit of a nested message is truncated.
		/// </summary>
		private bool atEnd {
			get {
				if (position >= currentLimit) return true;
				if (bufferPos < bufferSize || refill()) return false;
				if (currentLimit != int.MaxValue) throw truncated();
				return true;
			}
		}

		private bool refill() {
			if (input == null) return false;
			totalBytesRetired += bufferSize;
			bufferPos = 0;
			bufferSize = input.Read(buffer, 0, buffer.Length);
			if (bufferSize < 0) bufferSize = 0;
			return bufferSize > 0;
		}

		/// <summary>
		/// Reads the next field key, or 0 at the end of the message (its limit or the end of the
		/// source). A key with field number 0 is invalid.
		/// </summary>
		public uint ReadTag() {
			if (atEnd) {
				lastTag = 0;
				return 0;
			}
			lastTag = ReadRawVarint32();
			if ((lastTag >> 3) == 0) throw new InvalidProtocolBufferException("Protocol message contained an invalid tag (zero).");
			return lastTag;
		}

		/// <summary>
		/// Throws unless the last tag read equals value (0 after a message read to its end, or the
		/// end-group key after a group).
		/// </summary>
		public void CheckLastTagWas(uint value) {
			if (lastTag != value) throw new InvalidProtocolBufferException("Protocol message end-group tag did not match expected tag.");
		}

		/// <summary>
		/// Sets a limit byteLimit bytes past the current position and returns the old limit for
		/// PopLimit. A limit past the enclosing one means the message is truncated.
		/// </summary>
		public int PushLimit(int byteLimit) {
			if (byteLimit < 0) throw new InvalidProtocolBufferException("Protocol message contained a negative length.");
			int newLimit = position + byteLimit;
			if (newLimit > currentLimit || newLimit < 0) throw truncated();
			int oldLimit = currentLimit;
			currentLimit = newLimit;
			return oldLimit;
		}

		public void PopLimit(int oldLimit) {
			currentLimit = oldLimit;
		}

		/// <summary>
		/// Skips the field whose key is tag. Returns false for an end-group key, which ends the
		/// group being skipped.
		/// </summary>
		public bool SkipField(uint tag) {
			switch ((WireType)(tag & 7)) {
				case WireType.Varint: readRawVarint64(); return true;
				case WireType.Fixed64: skipRawBytes(8); return true;
				case WireType.LengthDelimited: skipRawBytes((int)ReadRawVarint32()); return true;
				case WireType.StartGroup:
					uint t;
					while ((t = ReadTag()) != 0 && SkipField(t)) { }
					CheckLastTagWas((tag & ~7u) | (uint)WireType.EndGroup);
					return true;
				case WireType.EndGroup: return false;
				case WireType.Fixed32: skipRawBytes(4); return true;
				default: throw new InvalidProtocolBufferException("Protocol message tag had invalid wire type.");
			}
		}

		public double ReadDouble() { return BitConverter.Int64BitsToDouble((long)ReadFixed64()); }
		public float ReadFloat() { return BitConverter.Int32BitsToSingle((int)ReadFixed32()); }
		public int ReadInt32() { return (int)readRawVarint64(); }
		public long ReadInt64() { return (long)readRawVarint64(); }
		public uint ReadUInt32() { return ReadRawVarint32(); }
		public ulong ReadUInt64() { return readRawVarint64(); }
		public int ReadSInt32() { uint n = ReadRawVarint32(); return (int)(n >> 1) ^ -(int)(n & 1); }
		public long ReadSInt64() { ulong n = readRawVarint64(); return (long)(n >> 1) ^ -(long)(n & 1); }
		public int ReadSFixed32() { return (int)ReadFixed32(); }
		public long ReadSFixed64() { return (long)ReadFixed64(); }
		public bool ReadBool() { return readRawVarint64() != 0; }

		public uint ReadFixed32() {
			uint value = 0;
			for (int i = 0; i < 4; i++) value |= (uint)readRawByte() << (8 * i);
			return value;
		}

		public ulong ReadFixed64() {
			ulong value = 0;
			for (int i = 0; i < 8; i++) value |= (ulong)readRawByte() << (8 * i);
			return value;
		}

		public string ReadString() {
			byte[] bytes = ReadBytes();
			return Encoding.UTF8.GetString(bytes, 0, bytes.Length);
		}

		public byte[] ReadBytes() {
			int length = (int)ReadRawVarint32();
			if (length < 0) throw new InvalidProtocolBufferException("Protocol message contained a negative length.");
			if (length > currentLimit - position) throw truncated();
			byte[] bytes = new byte[length];
			for (int i = 0; i < length; i++) bytes[i] = readRawByte();
			return bytes;
		}

		/// <summary>
		/// Reads a varint and keeps its low 32 bits. Negative int32 values take ten bytes on the
		/// wire; the bytes past the fifth are read and dropped.
		/// </summary>
		public uint ReadRawVarint32() {
			return (uint)readRawVarint64();
		}

		private ulong readRawVarint64() {
			ulong result = 0;
			for (int shift = 0; shift < 70; shift += 7) {
				byte b = readRawByte();
				result |= (ulong)(b & 0x7F) << shift;
				if ((b & 0x80) == 0) return result;
			}
			throw new MessageStreamException.MalformedMessageException("Protocol message contained a malformed varint.");
		}

		private byte readRawByte() {
			if (position >= currentLimit) throw truncated();
			if (bufferPos == bufferSize && !refill()) throw truncated();
			return buffer[bufferPos++];
		}

		private void skipRawBytes(int count) {
			if (count < 0) throw new InvalidProtocolBufferException("Protocol message contained a negative length.");
			if (count > currentLimit - position) throw truncated();
			for (int i = 0; i < count; i++) readRawByte();
		}

		private static Exception truncated() {
			return new MessageStreamException.TruncatedMessageException("While parsing a protocol message, the input ended unexpectedly in the middle of a field.");
		}
	}
}
