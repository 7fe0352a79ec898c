using System;
using System.Collections.Generic;
using System.IO;
using PlayerIOClient.Internal;
using PlayerIOClient.Internal.MPB;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The protocol buffers wire rules under every backend call: the channel's database value
	/// message (varint, fixed, length-delimited, repeated and nested fields) through the library's
	/// own serializer, writer and reader.
	/// </summary>
	public class ProtobufWireTests
	{
		static PlayerIOChannel.Value sample()
		{
			return new PlayerIOChannel.Value {
				ValueType = PlayerIOChannel.PropertyType.Obj,
				String = "héllo",
				Int = -2,
				UInt = 300,
				Long = 1L << 40,
				Bool = true,
				Float = 1.5f,
				Double = -0.25,
				ByteArray = new byte[] { 0, 1, 255 },
				DateTime = 1234567890123L,
				ArrayProperties = new List<PlayerIOChannel.ArrayUpdate> {
					new PlayerIOChannel.ArrayUpdate { Index = 3, Value = new PlayerIOChannel.Value { ValueType = PlayerIOChannel.PropertyType.Int, Int = 7 } }
				},
				ObjectProperties = new List<PlayerIOChannel.PropertyUpdate> {
					new PlayerIOChannel.PropertyUpdate { Name = "name", Value = new PlayerIOChannel.Value { String = "inner" } },
					new PlayerIOChannel.PropertyUpdate { Name = "empty" }
				}
			};
		}

		[Fact]
		public void EveryFieldKindRoundTrips()
		{
			byte[] bytes = Serializer.Serialize(sample());
			PlayerIOChannel.Value back = Serializer.Deserialize<PlayerIOChannel.Value>(bytes);

			Assert.Equal(PlayerIOChannel.PropertyType.Obj, back.ValueType);
			Assert.Equal("héllo", back.String);
			Assert.Equal(-2, back.Int);
			Assert.Equal(300u, back.UInt);
			Assert.Equal(1L << 40, back.Long);
			Assert.True(back.Bool);
			Assert.Equal(1.5f, back.Float);
			Assert.Equal(-0.25, back.Double);
			Assert.Equal(new byte[] { 0, 1, 255 }, back.ByteArray);
			Assert.Equal(1234567890123L, back.DateTime);
			Assert.Equal(3, back.ArrayProperties[0].Index);
			Assert.Equal(7, back.ArrayProperties[0].Value.Int);
			Assert.Equal(2, back.ObjectProperties.Count);
			Assert.Equal("inner", back.ObjectProperties[0].Value.String);
			Assert.Null(back.ObjectProperties[1].Value);
			// The size the length prefixes rely on equals the bytes written.
			Assert.Equal(sample().CalculateSize(new object()), bytes.Length);
		}

		[Fact]
		public void BytesFollowTheProtobufEncoding()
		{
			// field 1 varint 1 (Int), field 3 varint 150, field 7 fixed32 1.0f (little-endian)
			var value = new PlayerIOChannel.Value { ValueType = PlayerIOChannel.PropertyType.Int, Int = 150, Float = 1f };
			Assert.Equal(new byte[] { 0x08, 0x01, 0x18, 0x96, 0x01, 0x3D, 0x00, 0x00, 0x80, 0x3F }, Serializer.Serialize(value));
			// A negative int32 takes ten bytes, sign-extended to 64 bits.
			Assert.Equal(11, Serializer.Serialize(new PlayerIOChannel.Value { Int = -1 }).Length);

			// zigzag: 0, -1, 1, -2, 2147483647, -2147483648 become 0, 1, 2, 3, 4294967294, 4294967295
			var stream = new MemoryStream();
			var writer = new ProtobufWriter(stream);
			foreach (int v in new[] { 0, -1, 1, -2, int.MaxValue, int.MinValue }) writer.WriteSInt32(v);
			writer.WriteSInt64(long.MinValue);
			writer.Flush();
			Assert.Equal(new byte[] { 0x00, 0x01, 0x02, 0x03, 0xFE, 0xFF, 0xFF, 0xFF, 0x0F, 0xFF, 0xFF, 0xFF, 0xFF, 0x0F },
				stream.ToArray().AsSpan(0, 14).ToArray());
			stream.Position = 0;
			var reader = new ProtobufReader(stream);
			foreach (int v in new[] { 0, -1, 1, -2, int.MaxValue, int.MinValue }) Assert.Equal(v, reader.ReadSInt32());
			Assert.Equal(long.MinValue, reader.ReadSInt64());
		}

		[Fact]
		public void UnknownFieldsAreSkipped()
		{
			var stream = new MemoryStream();
			var writer = new ProtobufWriter(stream);
			writer.WriteTag(90, WireType.Varint); writer.WriteInt64(-5);
			writer.WriteTag(91, WireType.Fixed64); writer.WriteDouble(2.0);
			writer.WriteTag(92, WireType.LengthDelimited); writer.WriteString("ignored");
			writer.WriteTag(93, WireType.Fixed32); writer.WriteFixed32(9);
			writer.WriteTag(94, WireType.StartGroup); writer.WriteTag(1, WireType.Varint); writer.WriteInt32(1); writer.WriteTag(94, WireType.EndGroup);
			writer.WriteTag(2, WireType.LengthDelimited); writer.WriteString("kept");
			writer.Flush();

			PlayerIOChannel.Value back = Serializer.Deserialize<PlayerIOChannel.Value>(stream.ToArray());
			Assert.Equal("kept", back.String);
		}

		[Fact]
		public void WrongWireTypeAndTruncationThrow()
		{
			// field 2 (String) sent as a varint
			Assert.ThrowsAny<MessageStreamException.InvalidWireTypeException>(() => Serializer.Deserialize<PlayerIOChannel.Value>(new byte[] { 0x10, 0x01 }));

			// a nested message (field 11) whose length runs past the end, a fixed64 (field 8) with
			// three of its eight bytes, a varint (field 3) without its last byte
			foreach (byte[] truncated in new[] { new byte[] { 0x5A, 0x04, 0x08, 0x03 }, new byte[] { 0x41, 0, 0, 0 }, new byte[] { 0x18, 0x96 } })
				Assert.Throws<MessageStreamException.TruncatedMessageException>(() => Serializer.Deserialize<PlayerIOChannel.Value>(truncated));
			// a string field whose length runs past the end
			Assert.Throws<MessageStreamException.TruncatedMessageException>(() => Serializer.Deserialize<PlayerIOChannel.Value>(new byte[] { 0x12, 0x05, 0x61 }));
		}
	}
}
