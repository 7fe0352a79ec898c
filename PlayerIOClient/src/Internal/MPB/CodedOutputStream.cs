/*
 * Encodes values in the protocol buffers wire format, either into a 4096-byte buffer that Flush
 * copies to a stream, or straight into a caller's fixed array. Every write method ends in
 * writeRawByte, which flushes a full buffer in stream mode and throws in array mode. In stream
 * mode, bytes stay in the buffer until Flush, so the last write must be followed by Flush. The
 * Compute*Size methods match the writers byte for byte, so a caller can compute a length prefix
 * before writing the field.
 */
using System;
using System.IO;
using System.Text;

namespace PlayerIOClient.Internal.MPB {
	/// <summary>
	/// Writes the protocol buffers wire format to a stream (buffered until Flush) or into a
	/// fixed byte array, and computes the encoded sizes the messages use for length prefixes.
	/// Negative int32 values are sign-extended to ten bytes, as protocol buffers require.
	/// </summary>
	public class CodedOutputStream {
		private const int BufferSize = 4096;
		private readonly Stream output;
		private readonly byte[] buffer;
		/// <summary>
		/// Next free index in buffer. In stream mode it drops to 0 at each Flush; in array mode it
		/// only grows, so it is the number of bytes written.
		/// </summary>
		private int position;

		private CodedOutputStream(Stream output, byte[] buffer) {
			this.output = output;
			this.buffer = buffer;
		}

		public static CodedOutputStream CreateInstance(Stream output) {
			return new CodedOutputStream(output, new byte[BufferSize]);
		}

		/// <summary>
		/// Writes into the given array from its start; writing past its end throws.
		/// </summary>
		public static CodedOutputStream CreateInstance(byte[] flatArray) {
			// A null output marks array mode, in which writeRawByte throws rather than flushing.
			return new CodedOutputStream(null, flatArray);
		}

		public void Flush() {
			// In array mode this does nothing, because the bytes already sit in the caller's
			// array.
			if (output != null && position > 0) {
				output.Write(buffer, 0, position);
				position = 0;
			}
		}

		public void WriteTag(int fieldNumber, WireType type) {
			WriteRawVarint32(BytesSizeExtensions.MakeTag(fieldNumber, type));
		}

		public void WriteDoubleNoTag(double value) { WriteFixed64NoTag((ulong)BitConverter.DoubleToInt64Bits(value)); }
		public void WriteFloatNoTag(float value) { WriteFixed32NoTag((uint)BitConverter.SingleToInt32Bits(value)); }
		/// <summary>
		/// The cast through long sign-extends, so -1 becomes 0xFFFFFFFFFFFFFFFF. WriteSInt32NoTag
		/// is the form that keeps small negatives short.
		/// </summary>
		public void WriteInt32NoTag(int value) { writeRawVarint64((ulong)(long)value); }
		public void WriteInt64NoTag(long value) { writeRawVarint64((ulong)value); }
		public void WriteUInt32NoTag(uint value) { WriteRawVarint32(value); }
		public void WriteUInt64NoTag(ulong value) { writeRawVarint64(value); }
		/// <summary>
		/// ZigZag maps 0, -1, 1, -2 to 0, 1, 2, 3, so -1 takes one byte here instead of ten.
		/// </summary>
		public void WriteSInt32NoTag(int value) { WriteRawVarint32(zigZag32(value)); }
		public void WriteSInt64NoTag(long value) { writeRawVarint64(zigZag64(value)); }
		public void WriteSFixed32NoTag(int value) { WriteFixed32NoTag((uint)value); }
		public void WriteSFixed64NoTag(long value) { WriteFixed64NoTag((ulong)value); }
		public void WriteBoolNoTag(bool value) { writeRawByte(value ? (byte)1 : (byte)0); }

		public void WriteFixed32NoTag(uint value) {
			// Least significant byte first: 0x01020304 is written as 04 03 02 01.
			for (int i = 0; i < 4; i++) writeRawByte((byte)(value >> (8 * i)));
		}

		public void WriteFixed64NoTag(ulong value) {
			for (int i = 0; i < 8; i++) writeRawByte((byte)(value >> (8 * i)));
		}

		public void WriteStringNoTag(string value) {
			WriteBytesNoTag(Encoding.UTF8.GetBytes(value));
		}

		public void WriteBytesNoTag(byte[] value) {
			// The prefix is the count of UTF-8 bytes, not of characters.
			WriteRawVarint32((uint)value.Length);
			foreach (byte b in value) writeRawByte(b);
		}

		public void WriteRawVarint32(uint value) {
			writeRawVarint64(value);
		}

		private void writeRawVarint64(ulong value) {
			// Seven bits per byte, low bits first, with the high bit set on every byte but the
			// last. For 300, the first byte is (300 & 0x7F) | 0x80 = 0xAC, then 300 >> 7 = 2 gives
			// 0x02.
			while (value > 0x7F) {
				writeRawByte((byte)((value & 0x7F) | 0x80));
				value >>= 7;
			}
			writeRawByte((byte)value);
		}

		private void writeRawByte(byte value) {
			// The check runs before the store, so a buffer that was just filled is only flushed
			// when another byte arrives.
			if (position == buffer.Length) {
				if (output == null) throw new InvalidOperationException("CodedOutputStream was writing to a flat byte array and ran out of space.");
				Flush();
			}
			buffer[position++] = value;
		}

		/// <summary>
		/// Size of a field key; it depends on the field number alone.
		/// </summary>
		public static int ComputeTagSize(int fieldNumber) { return computeRawVarint64Size(BytesSizeExtensions.MakeTag(fieldNumber, WireType.Varint)); }
		public static int ComputeDoubleSizeNoTag(double value) { return 8; }
		public static int ComputeFloatSizeNoTag(float value) { return 4; }
		/// <summary>
		/// Uses the same sign-extending cast as WriteInt32NoTag, so any negative value gives 10.
		/// </summary>
		public static int ComputeInt32SizeNoTag(int value) { return computeRawVarint64Size((ulong)(long)value); }
		public static int ComputeInt64SizeNoTag(long value) { return computeRawVarint64Size((ulong)value); }
		public static int ComputeUInt32SizeNoTag(uint value) { return computeRawVarint64Size(value); }
		public static int ComputeUInt64SizeNoTag(ulong value) { return computeRawVarint64Size(value); }
		public static int ComputeSInt32SizeNoTag(int value) { return computeRawVarint64Size(zigZag32(value)); }
		public static int ComputeSInt64SizeNoTag(long value) { return computeRawVarint64Size(zigZag64(value)); }
		public static int ComputeFixed32SizeNoTag(uint value) { return 4; }
		public static int ComputeFixed64SizeNoTag(ulong value) { return 8; }
		public static int ComputeSFixed32SizeNoTag(int value) { return 4; }
		public static int ComputeSFixed64SizeNoTag(long value) { return 8; }
		public static int ComputeBoolSizeNoTag(bool value) { return 1; }

		public static int ComputeStringSizeNoTag(string value) {
			int length = Encoding.UTF8.GetByteCount(value);
			// Example: "é" encodes to 2 UTF-8 bytes, giving 1 + 2 = 3.
			return computeRawVarint64Size((uint)length) + length;
		}

		public static int ComputeBytesSizeNoTag(byte[] value) {
			return computeRawVarint64Size((uint)value.Length) + value.Length;
		}

		private static int computeRawVarint64Size(ulong value) {
			int size = 1;
			// Counts 7-bit groups: 127 gives 1, 128 gives 2, 16384 gives 3.
			while (value > 0x7F) {
				value >>= 7;
				size++;
			}
			return size;
		}

		/// <summary>
		/// The arithmetic shift gives all ones for a negative value, so the XOR flips every bit.
		/// For -2 this is -4 ^ -1 = 3.
		/// </summary>
		private static uint zigZag32(int value) { return (uint)((value << 1) ^ (value >> 31)); }
		private static ulong zigZag64(long value) { return (ulong)((value << 1) ^ (value >> 63)); }
	}
}
