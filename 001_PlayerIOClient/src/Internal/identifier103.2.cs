using PlayerIOClient.Internal.MPB;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace PlayerIOClient.Internal
{
	public abstract partial class identifier103
	{
		public partial class identifier136 : IMessage
		{
			public string identifier137 { get; set; }
			public string identifier138 { get; set; }
			public List<identifier119> identifier139 { get; set; }
			public List<String> identifier140 { get; set; }
			public string identifier141 { get; set; }
			public List<identifier119> identifier142 { get; set; }
			/// <summary>
			/// Writes fields in ascending field-number order. Null strings, null or empty lists and
			/// null list elements are left out entirely, so a reader sees them as absent rather
			/// than empty.
			/// </summary>
			public void Serialize(ProtobufWriter writer, object sizeCacheId)
			{
				if (identifier137 != null)
				{
					writer.WriteTag(1, WireType.LengthDelimited);
					writer.WriteString(identifier137);
				}
				if (identifier138 != null)
				{
					writer.WriteTag(2, WireType.LengthDelimited);
					writer.WriteString(identifier138);
				}
				// Each list element gets its own tag 3 entry, so the list is a run of repeated
				// fields, not one block.
				if (identifier139 != null && identifier139.Count > 0)
				{
					foreach (identifier119 element in identifier139)
					{
						// Null entries are dropped here and in CalculateSize alike, so a list of 3
						// with one null goes out as 2 entries.
						if (element == null)
							continue;
						writer.WriteTag(3, WireType.LengthDelimited);
						writer.WriteMessage(element, sizeCacheId);
					}
				}
				if (identifier140 != null && identifier140.Count > 0)
				{
					foreach (String element in identifier140)
					{
						if (element == null)
							continue;
						writer.WriteTag(4, WireType.LengthDelimited);
						writer.WriteString(element);
					}
				}
				if (identifier141 != null)
				{
					writer.WriteTag(5, WireType.LengthDelimited);
					writer.WriteString(identifier141);
				}
				if (identifier142 != null && identifier142.Count > 0)
				{
					foreach (identifier119 element in identifier142)
					{
						if (element == null)
							continue;
						writer.WriteTag(6, WireType.LengthDelimited);
						writer.WriteMessage(element, sizeCacheId);
					}
				}
			}
			/// <summary>
			/// Reads until the header stream ends. A known field number with the wrong wire type
			/// throws, naming that field.
			/// </summary>
			public void Deserialize(ProtobufReader reader)
			{
				int h;
				WireType wireType;
				while (reader.ReadHeader(out h, out wireType))
				{
					switch (h)
					{
						case 1:
							if (wireType == WireType.LengthDelimited)
							{
								// A repeated tag 1 overwrites the earlier value, so the last one
								// wins.
								identifier137 = reader.ReadString();
							}
							else
							{
								throw new MessageStreamException.InvalidWireTypeException(1, "GameId");
							}
							break;
						case 2:
							if (wireType == WireType.LengthDelimited)
							{
								identifier138 = reader.ReadString();
							}
							else
							{
								throw new MessageStreamException.InvalidWireTypeException(2, "ConnectionId");
							}
							break;
						case 3:
							if (wireType == WireType.LengthDelimited)
							{
								// The list is created only when the first element arrives, so a
								// message with no tag 3 entries leaves it null, not empty.
								if (identifier139 == null)
									identifier139 = new List<identifier119>();
								identifier139.Add(reader.ReadMessage(new identifier119()));
							}
							else
							{
								throw new MessageStreamException.InvalidWireTypeException(3, "AuthenticationArguments");
							}
							break;
						case 4:
							if (wireType == WireType.LengthDelimited)
							{
								if (identifier140 == null)
									identifier140 = new List<String>();
								identifier140.Add(reader.ReadString());
							}
							else
							{
								throw new MessageStreamException.InvalidWireTypeException(4, "PlayerInsightSegments");
							}
							break;
						case 5:
							if (wireType == WireType.LengthDelimited)
							{
								identifier141 = reader.ReadString();
							}
							else
							{
								throw new MessageStreamException.InvalidWireTypeException(5, "ClientAPI");
							}
							break;
						case 6:
							if (wireType == WireType.LengthDelimited)
							{
								if (identifier142 == null)
									identifier142 = new List<identifier119>();
								identifier142.Add(reader.ReadMessage(new identifier119()));
							}
							else
							{
								throw new MessageStreamException.InvalidWireTypeException(6, "ClientInfo");
							}
							break;
						// Unknown field numbers are skipped, not rejected, so extra fields sent by
						// the service don't break decoding.
						default:
							reader.Skip(h, wireType);
							break;
					}
				}
			}
			private object cachedSizeId = null; private int cachedSize = 0;
			/// <summary>
			/// Returns the cached size whenever sizeCacheId is the same object reference as last
			/// time, even if fields changed since. A new serialization pass needs a fresh id, and
			/// Serialize must get the same id so nested WriteMessage calls use sizes from this
			/// pass.
			/// </summary>
			public int CalculateSize(object sizeCacheId)
			{
				// Compared by reference, so two equal but distinct id objects still force a
				// recount.
				if (cachedSizeId == sizeCacheId)
					return cachedSize;
				int size = 0;
				// Must skip exactly what Serialize skips, or the length prefix written for this
				// message won't match its bytes. For example, field 1 holding "abc" adds one tag
				// byte plus one length byte and three content bytes, giving 5.
				if (identifier137 != null)
					size += BytesSizeExtensions.GetTagSize(1) + BytesSizeExtensions.GetStringSize(identifier137);
				if (identifier138 != null)
					size += BytesSizeExtensions.GetTagSize(2) + BytesSizeExtensions.GetStringSize(identifier138);
				if (identifier139 != null && identifier139.Count > 0)
				{
					foreach (identifier119 element in identifier139)
					{
						if (element == null)
							continue;
						size += BytesSizeExtensions.GetTagSize(3) + BytesSizeExtensions.GetMessageSize(element, sizeCacheId);
					}
				}
				if (identifier140 != null && identifier140.Count > 0)
				{
					foreach (string element in identifier140)
					{
						if (element == null)
							continue;
						size += BytesSizeExtensions.GetTagSize(4) + BytesSizeExtensions.GetStringSize(element);
					}
				}
				if (identifier141 != null)
					size += BytesSizeExtensions.GetTagSize(5) + BytesSizeExtensions.GetStringSize(identifier141);
				if (identifier142 != null && identifier142.Count > 0)
				{
					foreach (identifier119 element in identifier142)
					{
						if (element == null)
							continue;
						size += BytesSizeExtensions.GetTagSize(6) + BytesSizeExtensions.GetMessageSize(element, sizeCacheId);
					}
				}
				cachedSizeId = sizeCacheId;
				cachedSize = size;
				return size;
			}
		}
		/// <summary>
		/// The connect response. Tags 3 and 7 are varint bools, and the rest are length-delimited.
		/// </summary>
		public class identifier143 : IMessage
		{
			public string identifier144 { get; set; }
			public string identifier145 { get; set; }
			public bool identifier146 { get; set; }
			public string identifier147 { get; set; }
			public identifier129 identifier148 { get; set; }
			public List<identifier151> identifier149 { get; set; }
			public bool identifier150 { get; set; }
			/// <summary>
			/// False bools are not written, so false and absent decode the same way: the property
			/// keeps its default.
			/// </summary>
			public void Serialize(ProtobufWriter writer, object sizeCacheId)
			{
				if (identifier144 != null)
				{
					writer.WriteTag(1, WireType.LengthDelimited);
					writer.WriteString(identifier144);
				}
				if (identifier145 != null)
				{
					writer.WriteTag(2, WireType.LengthDelimited);
					writer.WriteString(identifier145);
				}
				// Only true is put on the wire. The reader can't tell an explicit false from a
				// missing field.
				if (identifier146 == true)
				{
					writer.WriteTag(3, WireType.Varint);
					writer.WriteBool(identifier146);
				}
				if (identifier147 != null)
				{
					writer.WriteTag(4, WireType.LengthDelimited);
					writer.WriteString(identifier147);
				}
				if (identifier148 != null)
				{
					writer.WriteTag(5, WireType.LengthDelimited);
					writer.WriteMessage(identifier148, sizeCacheId);
				}
				// Each dialog element is written as its own length-delimited entry under tag 6.
				if (identifier149 != null && identifier149.Count > 0)
				{
					foreach (identifier151 element in identifier149)
					{
						if (element == null)
							continue;
						writer.WriteTag(6, WireType.LengthDelimited);
						writer.WriteMessage(element, sizeCacheId);
					}
				}
				if (identifier150 == true)
				{
					writer.WriteTag(7, WireType.Varint);
					writer.WriteBool(identifier150);
				}
			}
			/// <summary>
			/// Uses the same tag numbers as Serialize. Renumbering one side breaks messages already
			/// in use on the other.
			/// </summary>
			public void Deserialize(ProtobufReader reader)
			{
				int h;
				WireType wireType;
				while (reader.ReadHeader(out h, out wireType))
				{
					switch (h)
					{
						case 1:
							if (wireType == WireType.LengthDelimited)
							{
								identifier144 = reader.ReadString();
							}
							else
							{
								throw new MessageStreamException.InvalidWireTypeException(1, "Token");
							}
							break;
						case 2:
							if (wireType == WireType.LengthDelimited)
							{
								identifier145 = reader.ReadString();
							}
							else
							{
								throw new MessageStreamException.InvalidWireTypeException(2, "UserId");
							}
							break;
						case 3:
							if (wireType == WireType.Varint)
							{
								identifier146 = reader.ReadBool();
							}
							else
							{
								throw new MessageStreamException.InvalidWireTypeException(3, "ShowBranding");
							}
							break;
						case 4:
							if (wireType == WireType.LengthDelimited)
							{
								identifier147 = reader.ReadString();
							}
							else
							{
								throw new MessageStreamException.InvalidWireTypeException(4, "GameFSRedirectMap");
							}
							break;
						case 5:
							if (wireType == WireType.LengthDelimited)
							{
								// Replaces, not merges, any earlier value if tag 5 appears more
								// than once.
								identifier148 = reader.ReadMessage(new identifier129());
							}
							else
							{
								throw new MessageStreamException.InvalidWireTypeException(5, "PlayerInsightState");
							}
							break;
						case 6:
							if (wireType == WireType.LengthDelimited)
							{
								if (identifier149 == null)
									identifier149 = new List<identifier151>();
								identifier149.Add(reader.ReadMessage(new identifier151()));
							}
							else
							{
								throw new MessageStreamException.InvalidWireTypeException(6, "StartDialogs");
							}
							break;
						case 7:
							if (wireType == WireType.Varint)
							{
								identifier150 = reader.ReadBool();
							}
							else
							{
								throw new MessageStreamException.InvalidWireTypeException(7, "IsSocialNetworkUser");
							}
							break;
						default:
							reader.Skip(h, wireType);
							break;
					}
				}
			}
			private object cachedSizeId = null; private int cachedSize = 0;
			public int CalculateSize(object sizeCacheId)
			{
				if (cachedSizeId == sizeCacheId)
					return cachedSize;
				int size = 0;
				if (identifier144 != null)
					size += BytesSizeExtensions.GetTagSize(1) + BytesSizeExtensions.GetStringSize(identifier144);
				if (identifier145 != null)
					size += BytesSizeExtensions.GetTagSize(2) + BytesSizeExtensions.GetStringSize(identifier145);
				// Counted only when true, matching the condition in Serialize.
				if (identifier146 == true)
					size += BytesSizeExtensions.GetTagSize(3) + BytesSizeExtensions.GetBoolSize(identifier146);
				if (identifier147 != null)
					size += BytesSizeExtensions.GetTagSize(4) + BytesSizeExtensions.GetStringSize(identifier147);
				if (identifier148 != null)
					size += BytesSizeExtensions.GetTagSize(5) + BytesSizeExtensions.GetMessageSize(identifier148, sizeCacheId);
				if (identifier149 != null && identifier149.Count > 0)
				{
					foreach (identifier151 element in identifier149)
					{
						if (element == null)
							continue;
						size += BytesSizeExtensions.GetTagSize(6) + BytesSizeExtensions.GetMessageSize(element, sizeCacheId);
					}
				}
				if (identifier150 == true)
					size += BytesSizeExtensions.GetTagSize(7) + BytesSizeExtensions.GetBoolSize(identifier150);
				cachedSizeId = sizeCacheId;
				cachedSize = size;
				return size;
			}
		}
		/// <summary>
		/// One dialog: a name plus repeated key/value argument messages under tag 2.
		/// </summary>
		public class identifier151 : IMessage
		{
			public string identifier152 { get; set; }
			public List<identifier119> identifier153 { get; set; }
			public void Serialize(ProtobufWriter writer, object sizeCacheId)
			{
				if (identifier152 != null)
				{
					writer.WriteTag(1, WireType.LengthDelimited);
					writer.WriteString(identifier152);
				}
				if (identifier153 != null && identifier153.Count > 0)
				{
					foreach (identifier119 element in identifier153)
					{
						if (element == null)
							continue;
						writer.WriteTag(2, WireType.LengthDelimited);
						writer.WriteMessage(element, sizeCacheId);
					}
				}
			}
			public void Deserialize(ProtobufReader reader)
			{
				int h;
				WireType wireType;
				while (reader.ReadHeader(out h, out wireType))
				{
					switch (h)
					{
						case 1:
							if (wireType == WireType.LengthDelimited)
							{
								identifier152 = reader.ReadString();
							}
							else
							{
								throw new MessageStreamException.InvalidWireTypeException(1, "Name");
							}
							break;
						case 2:
							if (wireType == WireType.LengthDelimited)
							{
								if (identifier153 == null)
									identifier153 = new List<identifier119>();
								identifier153.Add(reader.ReadMessage(new identifier119()));
							}
							else
							{
								throw new MessageStreamException.InvalidWireTypeException(2, "Arguments");
							}
							break;
						default:
							reader.Skip(h, wireType);
							break;
					}
				}
			}
			private object cachedSizeId = null; private int cachedSize = 0;
			public int CalculateSize(object sizeCacheId)
			{
				if (cachedSizeId == sizeCacheId)
					return cachedSize;
				int size = 0;
				if (identifier152 != null)
					size += BytesSizeExtensions.GetTagSize(1) + BytesSizeExtensions.GetStringSize(identifier152);
				if (identifier153 != null && identifier153.Count > 0)
				{
					foreach (identifier119 element in identifier153)
					{
						if (element == null)
							continue;
						size += BytesSizeExtensions.GetTagSize(2) + BytesSizeExtensions.GetMessageSize(element, sizeCacheId);
					}
				}
				cachedSizeId = sizeCacheId;
				cachedSize = size;
				return size;
			}
		}
		public abstract class identifier154<T>
		{
			public identifier103 Channel;
			private Callback<T> onSuccess;
			public string GameId;
			public string ConnectionId;
			public Dictionary<string, string> AuthenticationArguments;
			public List<string> PlayerInsightSegments;
			public string ClientAPI;
			public Dictionary<string, string> ClientInfo;
			private bool inUse = false;
			/// <summary>
			/// Builds the request from the public fields at call time and converts the reply
			/// through the subclass's Convert. The 13 selects the remote method and must match the
			/// service.
			/// </summary>
			public T Call()
			{
				return Convert(
					Channel.Call<
						identifier136,
						identifier143,
						PlayerIOClient.PlayerIOError>(
							13,
							new identifier136()
							{
								identifier137 = GameId,
								identifier138 = ConnectionId,
								identifier139 = identifier726.Convert(AuthenticationArguments),
								identifier140 = PlayerInsightSegments,
								identifier141 = ClientAPI,
								identifier142 = identifier726.Convert(ClientInfo),
							}
						)
				);
			}
			/// <summary>
			/// Each instance accepts one CallAsync. inUse is never cleared here, so a second call
			/// on the same instance throws, even after the first has finished.
			/// </summary>
			public void CallAsync(Callback<T> onSuccess, Callback<PlayerIOClient.PlayerIOError> onError)
			{
				if (!inUse)
				{
					inUse = true;
					this.onSuccess = onSuccess;
					Channel.Call<
						identifier136,
						identifier143,
						PlayerIOClient.PlayerIOError>(
							13,
							new identifier136()
							{
								identifier137 = GameId,
								identifier138 = ConnectionId,
								identifier139 = identifier726.Convert(AuthenticationArguments),
								identifier140 = PlayerInsightSegments,
								identifier141 = ClientAPI,
								identifier142 = identifier726.Convert(ClientInfo),
							}
							,
							success,
							onError
						);
				}
				else
				{
					// Thrown synchronously to the caller, before any request goes out.
					throw new Exception("Caller already in use");
				}
			}
			/// <summary>
			/// Runs Convert before the callback, so Convert also runs when onSuccess is null.
			/// </summary>
			private void success(identifier143 output)
			{
				T value = Convert(output);
				if (onSuccess != null)
					onSuccess(value);
			}
			/// <summary>
			/// Subclasses map the raw connect response to the caller's result type.
			/// </summary>
			public abstract T Convert(identifier143 output);
		}
		/// <summary>
		/// Room visibility request. Visible is an int, not a bool, and 0 is not written.
		/// </summary>
		public class identifier155 : IMessage
		{
			public string identifier156 { get; set; }
			public int identifier157 { get; set; }
			public List<identifier119> identifier158 { get; set; }
			public void Serialize(ProtobufWriter writer, object sizeCacheId)
			{
				if (identifier156 != null)
				{
					writer.WriteTag(1, WireType.LengthDelimited);
					writer.WriteString(identifier156);
				}
				// Zero is not written, so a value of 0 and an absent field both decode to 0.
				if (identifier157 != 0)
				{
					writer.WriteTag(2, WireType.Varint);
					writer.WriteInt32(identifier157);
				}
				if (identifier158 != null && identifier158.Count > 0)
				{
					foreach (identifier119 element in identifier158)
					{
						if (element == null)
							continue;
						writer.WriteTag(3, WireType.LengthDelimited);
						writer.WriteMessage(element, sizeCacheId);
					}
				}
			}
			public void Deserialize(ProtobufReader reader)
			{
				int h;
				WireType wireType;
				while (reader.ReadHeader(out h, out wireType))
				{
					switch (h)
					{
						case 1:
							if (wireType == WireType.LengthDelimited)
							{
								identifier156 = reader.ReadString();
							}
							else
							{
								throw new MessageStreamException.InvalidWireTypeException(1, "ExtendedRoomId");
							}
							break;
						case 2:
							if (wireType == WireType.Varint)
							{
								identifier157 = reader.ReadInt32();
							}
							else
							{
								throw new MessageStreamException.InvalidWireTypeException(2, "Visible");
							}
							break;
						case 3:
							if (wireType == WireType.LengthDelimited)
							{
								if (identifier158 == null)
									identifier158 = new List<identifier119>();
								identifier158.Add(reader.ReadMessage(new identifier119()));
							}
							else
							{
								throw new MessageStreamException.InvalidWireTypeException(3, "RoomData");
							}
							break;
						default:
							reader.Skip(h, wireType);
							break;
					}
				}
			}
			private object cachedSizeId = null; private int cachedSize = 0;
			public int CalculateSize(object sizeCacheId)
			{
				if (cachedSizeId == sizeCacheId)
					return cachedSize;
				int size = 0;
				if (identifier156 != null)
					size += BytesSizeExtensions.GetTagSize(1) + BytesSizeExtensions.GetStringSize(identifier156);
				// Uses the same zero test as Serialize, so the length prefix stays exact.
				if (identifier157 != 0)
					size += BytesSizeExtensions.GetTagSize(2) + BytesSizeExtensions.GetInt32Size(identifier157);
				if (identifier158 != null && identifier158.Count > 0)
				{
					foreach (identifier119 element in identifier158)
					{
						if (element == null)
							continue;
						size += BytesSizeExtensions.GetTagSize(3) + BytesSizeExtensions.GetMessageSize(element, sizeCacheId);
					}
				}
				cachedSizeId = sizeCacheId;
				cachedSize = size;
				return size;
			}
		}
		/// <summary>
		/// This response has no fields. Serialize writes nothing, and Deserialize drains and
		/// discards whatever the service sends.
		/// </summary>
		public class identifier159 : IMessage
		{
			public void Serialize(ProtobufWriter writer, object sizeCacheId)
			{
			}
			/// <summary>
			/// Every field is skipped, so any content in the reply is ignored.
			/// </summary>
			public void Deserialize(ProtobufReader reader)
			{
				int h;
				WireType wireType;
				while (reader.ReadHeader(out h, out wireType))
					reader.Skip(h, wireType);
			}
			private object cachedSizeId = null; private int cachedSize = 0;
			public int CalculateSize(object sizeCacheId)
			{
				if (cachedSizeId == sizeCacheId)
					return cachedSize;
				int size = 0;
				cachedSizeId = sizeCacheId;
				cachedSize = size;
				return size;
			}
		}
		public class identifier160
		{
			public identifier103 Channel;
			private Callback onSuccess;
			public string ExtendedRoomId;
			public int Visible;
			public Dictionary<string, string> RoomData;
			private bool inUse = false;
			/// <summary>
			/// Synchronous form. Request 53 carries no return value, so only failure reaches the
			/// caller.
			/// </summary>
			public void Call()
			{
				Channel.Call<
					identifier155,
					identifier159,
					PlayerIOClient.PlayerIOError>(
						53,
						new identifier155()
						{
							identifier156 = ExtendedRoomId,
							identifier157 = Visible,
							identifier158 = identifier726.Convert(RoomData),
						}
					);
			}
			/// <summary>
			/// Single-use, the same as the connect caller: the flag stays set after the first call.
			/// </summary>
			public void CallAsync(Callback onSuccess, Callback<PlayerIOClient.PlayerIOError> onError)
			{
				if (!inUse)
				{
					inUse = true;
					this.onSuccess = onSuccess;
					Channel.Call<
						identifier155,
						identifier159,
						PlayerIOClient.PlayerIOError>(
							53,
							new identifier155()
							{
								identifier156 = ExtendedRoomId,
								identifier157 = Visible,
								identifier158 = identifier726.Convert(RoomData),
							}
							,
							success,
							onError
						);
				}
				else
				{
					throw new Exception("Caller already in use");
				}
			}
			/// <summary>
			/// The reply holds no data, so success means only that the request was accepted.
			/// </summary>
			private void success(identifier159 output)
			{
				if (onSuccess != null)
					onSuccess();
			}
		}
		/// <summary>
		/// The player count is a zero-omitted int, and Closed is written only when true.
		/// </summary>
		public class identifier161 : IMessage
		{
			public string identifier162 { get; set; }
			public int identifier163 { get; set; }
			public bool identifier164 { get; set; }
			public void Serialize(ProtobufWriter writer, object sizeCacheId)
			{
				if (identifier162 != null)
				{
					writer.WriteTag(1, WireType.LengthDelimited);
					writer.WriteString(identifier162);
				}
				// A NewPlayerCount of 0 is not sent and reads back as 0.
				if (identifier163 != 0)
				{
					writer.WriteTag(2, WireType.Varint);
					writer.WriteInt32(identifier163);
				}
				// Closed = false is not written, so it decodes the same as absent.
				if (identifier164 == true)
				{
					writer.WriteTag(3, WireType.Varint);
					writer.WriteBool(identifier164);
				}
			}
			public void Deserialize(ProtobufReader reader)
			{
				int h;
				WireType wireType;
				while (reader.ReadHeader(out h, out wireType))
				{
					switch (h)
					{
						case 1:
							if (wireType == WireType.LengthDelimited)
							{
								identifier162 = reader.ReadString();
							}
							else
							{
								throw new MessageStreamException.InvalidWireTypeException(1, "ExtendedRoomId");
							}
							break;
						case 2:
							if (wireType == WireType.Varint)
							{
								identifier163 = reader.ReadInt32();
							}
							else
							{
								throw new MessageStreamException.InvalidWireTypeException(2, "NewPlayerCount");
							}
							break;
						case 3:
							if (wireType == WireType.Varint)
							{
								identifier164 = reader.ReadBool();
							}
							else
							{
								throw new MessageStreamException.InvalidWireTypeException(3, "Closed");
							}
							break;
						default:
							reader.Skip(h, wireType);
							break;
					}
				}
			}
			private object cachedSizeId = null; private int cachedSize = 0;
			public int CalculateSize(object sizeCacheId)
			{
				if (cachedSizeId == sizeCacheId)
					return cachedSize;
				int size = 0;
				if (identifier162 != null)
					size += BytesSizeExtensions.GetTagSize(1) + BytesSizeExtensions.GetStringSize(identifier162);
				if (identifier163 != 0)
					size += BytesSizeExtensions.GetTagSize(2) + BytesSizeExtensions.GetInt32Size(identifier163);
				if (identifier164 == true)
					size += BytesSizeExtensions.GetTagSize(3) + BytesSizeExtensions.GetBoolSize(identifier164);
				cachedSizeId = sizeCacheId;
				cachedSize = size;
				return size;
			}
		}
		/// <summary>
		/// This is also an empty response; any fields it receives are read and thrown away.
		/// </summary>
		public class identifier165 : IMessage
		{
			public void Serialize(ProtobufWriter writer, object sizeCacheId)
			{
			}
			public void Deserialize(ProtobufReader reader)
			{
				int h;
				WireType wireType;
				while (reader.ReadHeader(out h, out wireType))
					reader.Skip(h, wireType);
			}
			private object cachedSizeId = null; private int cachedSize = 0;
			public int CalculateSize(object sizeCacheId)
			{
				if (cachedSizeId == sizeCacheId)
					return cachedSize;
				int size = 0;
				cachedSizeId = sizeCacheId;
				cachedSize = size;
				return size;
			}
		}
		public partial class identifier166
		{
			public identifier103 Channel;
			private Callback onSuccess;
			public string ExtendedRoomId;
			public int NewPlayerCount;
			public bool Closed;
		}
	}
}
