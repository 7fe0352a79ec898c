using System;
using System.Text;
using System.Net.Sockets;
using System.Collections.Generic;
using WireType = PlayerIOClient.Internal.MPB.WireType;

namespace PlayerIOClient.Internal {
	public abstract partial class identifier103 {
		public partial class identifier166 {
			/// <summary>
			/// Sends the message
			/// </summary>
			public void Call() {
				// Blocking send on channel method 40; the reply message carries nothing used here,
				// so the call returns nothing and a failure surfaces through the channel rather
				// than a callback.
				Channel.Call<identifier161, identifier165, PlayerIOError>(40, new identifier161 { identifier162 = ExtendedRoomId, identifier163 = NewPlayerCount, identifier164 = Closed });
			}
			/// <summary>
			/// Sends the message asynchronously.
			/// </summary>
			/// <param name="onSuccess">Called if the message is sent successfully</param>
			/// <param name="onError">Called if an error occurs</param>
			public void CallAsync(Callback onSuccess, Callback<PlayerIOError> onError)
			{
				// One caller object serves at most one asynchronous send. The flag is set here and
				// never cleared, so a second CallAsync on the same instance always throws, even
				// after the first one completed or failed.
				if (!inUse) {
					inUse = true;
					// Stored before the send, because the channel may invoke success before Call
					// returns.
					this.onSuccess = onSuccess;
					// The request is built from the caller's current property values at call time;
					// later changes to those properties do not affect a request already sent.
					Channel.Call<identifier161, identifier165, PlayerIOError>(40, new identifier161 { identifier162 = ExtendedRoomId, identifier163 = NewPlayerCount, identifier164 = Closed }, success, onError);
				}
				else
					throw new Exception("Caller already in use");
			}
			/// <summary>
			/// The reply content is ignored; only its arrival matters. A null onSuccess is allowed
			/// and simply means nothing is notified.
			/// </summary>
			private void success(identifier165 output)
			{
				if(onSuccess != null)
					onSuccess();
			}

			private bool inUse = false;
		}

		/// <summary>
		/// Request message for creating a room. Field numbers 1 to 5 are the wire contract with the
		/// server and must not be renumbered or reused with another wire type.
		/// </summary>
		public class identifier167 : Internal.MPB.IMessage {
			private String roomId;
			public String identifier168 {
				get { return roomId; }
				set { roomId = value; }
			}

			private String roomType;
			public String identifier169 {
				get { return roomType; }
				set { roomType = value; }
			}

			private Boolean visible;
			public Boolean identifier170 {
				get { return visible; }
				set { visible = value; }
			}

			private List<identifier119> roomData;
			public List<identifier119> identifier171 {
				get { return roomData; }
				set { roomData = value; }
			}

			private Boolean isDevRoom;
			public Boolean identifier172 {
				get { return isDevRoom; }
				set { isDevRoom = value; }
			}

			/// <summary>
			/// Fields are written in ascending field-number order. Null strings, false booleans,
			/// and null or empty lists are left out entirely, so the reader sees them as absent and
			/// keeps its defaults.
			/// </summary>
			public void Serialize(Internal.MPB.ProtobufWriter writer, object sizeCacheId) {
				if (identifier168 != null) {
					writer.WriteTag(1, WireType.LengthDelimited);
					writer.WriteString(identifier168);
				}
				if (identifier169 != null) {
					writer.WriteTag(2, WireType.LengthDelimited);
					writer.WriteString(identifier169);
				}
				if (identifier170) {
					writer.WriteTag(3, WireType.Varint);
					writer.WriteBool(identifier170);
				}
				if (identifier171 != null && identifier171.Count > 0) {
					// A repeated field is written as one tag plus one message per element. Null
					// elements are skipped, so a list of three entries with one null goes out as
					// two entries.
					foreach(identifier119 val in identifier171) {
						if (val != null) {
							writer.WriteTag(4, WireType.LengthDelimited);
							// The same sizeCacheId is passed down so nested messages reuse the
							// sizes computed in CalculateSize for this pass.
							writer.WriteMessage(val, sizeCacheId);
						}
					}
				}
				if (identifier172) {
					writer.WriteTag(5, WireType.Varint);
					writer.WriteBool(identifier172);
				}
			}
			/// <summary>
			/// Reads fields until the reader reports no more headers. A known field number arriving
			/// with an unexpected wire type throws, and unknown field numbers are skipped, so newer
			/// senders can add fields without breaking this reader.
			/// </summary>
			public void Deserialize(Internal.MPB.ProtobufReader reader) {


				Int32 fieldId; Internal.MPB.WireType wireType;
				while(reader.ReadHeader(out fieldId, out wireType)) {
					switch(fieldId) {
						case 1: {
							if(wireType == WireType.LengthDelimited) {
								identifier168 = reader.ReadString();
							} else {
								throw new Internal.MPB.MessageStreamException.InvalidWireTypeException(1, "RoomId");
							}
							break;
						}
						case 2: {
							if(wireType == WireType.LengthDelimited) {
								identifier169 = reader.ReadString();
							} else {
								throw new Internal.MPB.MessageStreamException.InvalidWireTypeException(2, "RoomType");
							}
							break;
						}
						case 3: {
							if(wireType == WireType.Varint) {
								identifier170 = reader.ReadBool();
							} else {
								throw new Internal.MPB.MessageStreamException.InvalidWireTypeException(3, "Visible");
							}
							break;
						}
						case 4: {
							if(wireType == WireType.LengthDelimited) {
								// The list is created lazily, so it stays null when no entries
								// arrive; callers must handle null as well as an empty list.
								if(identifier171 == null) {
									identifier171 = new List<identifier119>();
								}
								// Each occurrence of field 4 appends to the list, so entries
								// accumulate across repeated tags instead of replacing one
								// another.
								identifier171.Add(reader.ReadMessage(new identifier119()));
							} else {
								throw new Internal.MPB.MessageStreamException.InvalidWireTypeException(4, "RoomData");
							}
							break;
						}
						case 5: {
							if(wireType == WireType.Varint) {
								identifier172 = reader.ReadBool();
							} else {
								throw new Internal.MPB.MessageStreamException.InvalidWireTypeException(5, "IsDevRoom");
							}
							break;
						}
						default:
							reader.Skip(fieldId, wireType);
							break;
					}
				}
			}

			/// <summary>
			/// Holds the size from the last CalculateSize call together with the pass it belongs
			/// to. The comparison is by reference, so a new size pass must use a new token object.
			/// Changing a field after sizing, while still in the same pass, makes the cached value
			/// stale.
			/// </summary>
			private object cachedSizeId = null; private Int32 cachedSize = 0;
			/// <summary>
			/// Must count exactly what Serialize writes and under the same skip rules for null,
			/// false, zero and null elements; otherwise the length prefix written by the enclosing
			/// message would not match its body.
			/// </summary>
			public Int32 CalculateSize(object sizeCacheId) {
				if(cachedSizeId == sizeCacheId) {
					return cachedSize;
				}
				Int32 size = 0;
				if (identifier168 != null) {
					size += Internal.MPB.BytesSizeExtensions.GetTagSize(1) + Internal.MPB.BytesSizeExtensions.GetStringSize(identifier168);
				}
				if (identifier169 != null) {
					size += Internal.MPB.BytesSizeExtensions.GetTagSize(2) + Internal.MPB.BytesSizeExtensions.GetStringSize(identifier169);
				}
				if (identifier170) {
					size += Internal.MPB.BytesSizeExtensions.GetTagSize(3) + Internal.MPB.BytesSizeExtensions.GetBoolSize(identifier170);
				}
				if (identifier171 != null && identifier171.Count > 0) {
					foreach(identifier119 val in identifier171) {
						if (val != null) {
							size += Internal.MPB.BytesSizeExtensions.GetTagSize(4) + Internal.MPB.BytesSizeExtensions.GetMessageSize(val, sizeCacheId);
						}
					}
				}
				if (identifier172) {
					size += Internal.MPB.BytesSizeExtensions.GetTagSize(5) + Internal.MPB.BytesSizeExtensions.GetBoolSize(identifier172);
				}
				cachedSizeId = sizeCacheId;
				cachedSize = size;
				return size;
			}

		}

		/// <summary>
		/// Reply to the create-room request. It carries only the id of the created room.
		/// </summary>
		public class identifier173 : Internal.MPB.IMessage {
			private String roomId;
			public String identifier174 {
				get { return roomId; }
				set { roomId = value; }
			}

			public void Serialize(Internal.MPB.ProtobufWriter writer, object sizeCacheId) {
				if (identifier174 != null) {
					writer.WriteTag(1, WireType.LengthDelimited);
					writer.WriteString(identifier174);
				}
			}
			public void Deserialize(Internal.MPB.ProtobufReader reader) {


				Int32 fieldId; Internal.MPB.WireType wireType;
				while(reader.ReadHeader(out fieldId, out wireType)) {
					switch(fieldId) {
						case 1: {
							if(wireType == WireType.LengthDelimited) {
								identifier174 = reader.ReadString();
							} else {
								throw new Internal.MPB.MessageStreamException.InvalidWireTypeException(1, "RoomId");
							}
							break;
						}
						default:
							reader.Skip(fieldId, wireType);
							break;
					}
				}
			}

			private object cachedSizeId = null; private Int32 cachedSize = 0;
			public Int32 CalculateSize(object sizeCacheId) {
				if(cachedSizeId == sizeCacheId) {
					return cachedSize;
				}
				Int32 size = 0;
				if (identifier174 != null) {
					size += Internal.MPB.BytesSizeExtensions.GetTagSize(1) + Internal.MPB.BytesSizeExtensions.GetStringSize(identifier174);
				}
				cachedSizeId = sizeCacheId;
				cachedSize = size;
				return size;
			}

		}

		/// <summary>
		/// Base for sending a create-room request on method 21 and turning the reply into a
		/// caller-chosen result through Convert.
		/// </summary>
		public abstract class identifier175<T> {

			public identifier103 Channel;
			private Callback<T> onSuccess;

			public string RoomId;

			public string RoomType;

			public Boolean Visible;

			/// <summary>
			/// Converted into a list of entries by identifier726.Convert before sending. What a
			/// null dictionary becomes depends on that conversion.
			/// </summary>
			public Dictionary<string, string> RoomData;

			public Boolean IsDevRoom;
			public abstract T Convert(identifier173 output);
			/// <summary>
			/// Blocking form. It returns Convert applied to the reply, and an exception from
			/// Convert reaches the caller directly.
			/// </summary>
			public T Call() {
				return Convert(Channel.Call<identifier167, identifier173, PlayerIOError>(21, new identifier167 { identifier168 = RoomId, identifier169 = RoomType, identifier170 = Visible, identifier171 = identifier726.Convert(RoomData), identifier172 = IsDevRoom }));
			}
			/// <summary>
			/// Sends the message asynchronously.
			/// </summary>
			/// <param name="onSuccess">Called if the message is sent successfully</param>
			/// <param name="onError">Called if an error occurs</param>
			public void CallAsync(Callback<T> onSuccess, Callback<PlayerIOError> onError)
			{
				// Single use per instance, as with the other callers. The flag is never reset.
				if (!inUse) {
					inUse = true;
					this.onSuccess = onSuccess;
					Channel.Call<identifier167, identifier173, PlayerIOError>(21, new identifier167 { identifier168 = RoomId, identifier169 = RoomType, identifier170 = Visible, identifier171 = identifier726.Convert(RoomData), identifier172 = IsDevRoom }, success, onError);
				}
				else
					throw new Exception("Caller already in use");
			}
			private void success(identifier173 output)
			{
				// Convert runs before onSuccess is checked, so it runs even when no success
				// callback was given.
				var converted = Convert(output);
				if(onSuccess != null)
					onSuccess(converted);
			}

			private bool inUse = false;
		}

		/// <summary>
		/// Join-room request. Field 2 is repeated, one message per join-data entry.
		/// </summary>
		public class identifier176 : Internal.MPB.IMessage {
			private String roomId;
			public String identifier177 {
				get { return roomId; }
				set { roomId = value; }
			}

			private List<identifier119> joinData;
			public List<identifier119> identifier178 {
				get { return joinData; }
				set { joinData = value; }
			}

			private Boolean isDevRoom;
			public Boolean identifier179 {
				get { return isDevRoom; }
				set { isDevRoom = value; }
			}

			public void Serialize(Internal.MPB.ProtobufWriter writer, object sizeCacheId) {
				if (identifier177 != null) {
					writer.WriteTag(1, WireType.LengthDelimited);
					writer.WriteString(identifier177);
				}
				if (identifier178 != null && identifier178.Count > 0) {
					foreach(identifier119 val in identifier178) {
						if (val != null) {
							writer.WriteTag(2, WireType.LengthDelimited);
							writer.WriteMessage(val, sizeCacheId);
						}
					}
				}
				if (identifier179) {
					writer.WriteTag(3, WireType.Varint);
					writer.WriteBool(identifier179);
				}
			}
			public void Deserialize(Internal.MPB.ProtobufReader reader) {


				Int32 fieldId; Internal.MPB.WireType wireType;
				while(reader.ReadHeader(out fieldId, out wireType)) {
					switch(fieldId) {
						case 1: {
							if(wireType == WireType.LengthDelimited) {
								identifier177 = reader.ReadString();
							} else {
								throw new Internal.MPB.MessageStreamException.InvalidWireTypeException(1, "RoomId");
							}
							break;
						}
						case 2: {
							if(wireType == WireType.LengthDelimited) {
								if(identifier178 == null) {
									identifier178 = new List<identifier119>();
								}
								identifier178.Add(reader.ReadMessage(new identifier119()));
							} else {
								throw new Internal.MPB.MessageStreamException.InvalidWireTypeException(2, "JoinData");
							}
							break;
						}
						case 3: {
							if(wireType == WireType.Varint) {
								identifier179 = reader.ReadBool();
							} else {
								throw new Internal.MPB.MessageStreamException.InvalidWireTypeException(3, "IsDevRoom");
							}
							break;
						}
						default:
							reader.Skip(fieldId, wireType);
							break;
					}
				}
			}

			private object cachedSizeId = null; private Int32 cachedSize = 0;
			public Int32 CalculateSize(object sizeCacheId) {
				if(cachedSizeId == sizeCacheId) {
					return cachedSize;
				}
				Int32 size = 0;
				if (identifier177 != null) {
					size += Internal.MPB.BytesSizeExtensions.GetTagSize(1) + Internal.MPB.BytesSizeExtensions.GetStringSize(identifier177);
				}
				if (identifier178 != null && identifier178.Count > 0) {
					foreach(identifier119 val in identifier178) {
						if (val != null) {
							size += Internal.MPB.BytesSizeExtensions.GetTagSize(2) + Internal.MPB.BytesSizeExtensions.GetMessageSize(val, sizeCacheId);
						}
					}
				}
				if (identifier179) {
					size += Internal.MPB.BytesSizeExtensions.GetTagSize(3) + Internal.MPB.BytesSizeExtensions.GetBoolSize(identifier179);
				}
				cachedSizeId = sizeCacheId;
				cachedSize = size;
				return size;
			}

		}

		/// <summary>
		/// Join reply: a key plus a list of endpoints to connect to. The list is null when the
		/// reply held no endpoints.
		/// </summary>
		public class identifier180 : Internal.MPB.IMessage {
			private String joinKey;
			public String identifier181 {
				get { return joinKey; }
				set { joinKey = value; }
			}

			private List<identifier183> endpoints;
			public List<identifier183> identifier182 {
				get { return endpoints; }
				set { endpoints = value; }
			}

			public void Serialize(Internal.MPB.ProtobufWriter writer, object sizeCacheId) {
				if (identifier181 != null) {
					writer.WriteTag(1, WireType.LengthDelimited);
					writer.WriteString(identifier181);
				}
				if (identifier182 != null && identifier182.Count > 0) {
					foreach(identifier183 val in identifier182) {
						if (val != null) {
							writer.WriteTag(2, WireType.LengthDelimited);
							writer.WriteMessage(val, sizeCacheId);
						}
					}
				}
			}
			public void Deserialize(Internal.MPB.ProtobufReader reader) {


				Int32 fieldId; Internal.MPB.WireType wireType;
				while(reader.ReadHeader(out fieldId, out wireType)) {
					switch(fieldId) {
						case 1: {
							if(wireType == WireType.LengthDelimited) {
								identifier181 = reader.ReadString();
							} else {
								throw new Internal.MPB.MessageStreamException.InvalidWireTypeException(1, "JoinKey");
							}
							break;
						}
						case 2: {
							if(wireType == WireType.LengthDelimited) {
								if(identifier182 == null) {
									identifier182 = new List<identifier183>();
								}
								identifier182.Add(reader.ReadMessage(new identifier183()));
							} else {
								throw new Internal.MPB.MessageStreamException.InvalidWireTypeException(2, "Endpoints");
							}
							break;
						}
						default:
							reader.Skip(fieldId, wireType);
							break;
					}
				}
			}

			private object cachedSizeId = null; private Int32 cachedSize = 0;
			public Int32 CalculateSize(object sizeCacheId) {
				if(cachedSizeId == sizeCacheId) {
					return cachedSize;
				}
				Int32 size = 0;
				if (identifier181 != null) {
					size += Internal.MPB.BytesSizeExtensions.GetTagSize(1) + Internal.MPB.BytesSizeExtensions.GetStringSize(identifier181);
				}
				if (identifier182 != null && identifier182.Count > 0) {
					foreach(identifier183 val in identifier182) {
						if (val != null) {
							size += Internal.MPB.BytesSizeExtensions.GetTagSize(2) + Internal.MPB.BytesSizeExtensions.GetMessageSize(val, sizeCacheId);
						}
					}
				}
				cachedSizeId = sizeCacheId;
				cachedSize = size;
				return size;
			}

		}

		/// <summary>
		/// One network endpoint. A port of 0 is never written and reads back as 0, so 0 and "not
		/// set" cannot be told apart.
		/// </summary>
		public class identifier183 : Internal.MPB.IMessage {
			private String address;
			public String identifier184 {
				get { return address; }
				set { address = value; }
			}

			private Int32 port;
			public Int32 identifier185 {
				get { return port; }
				set { port = value; }
			}

			public void Serialize(Internal.MPB.ProtobufWriter writer, object sizeCacheId) {
				if (identifier184 != null) {
					writer.WriteTag(1, WireType.LengthDelimited);
					writer.WriteString(identifier184);
				}
				// Int32 varints in this encoding normally take ten bytes for negative values, so a
				// negative port would still round-trip but costs more space.
				if (identifier185 != 0) {
					writer.WriteTag(2, WireType.Varint);
					writer.WriteInt32(identifier185);
				}
			}
			public void Deserialize(Internal.MPB.ProtobufReader reader) {


				Int32 fieldId; Internal.MPB.WireType wireType;
				while(reader.ReadHeader(out fieldId, out wireType)) {
					switch(fieldId) {
						case 1: {
							if(wireType == WireType.LengthDelimited) {
								identifier184 = reader.ReadString();
							} else {
								throw new Internal.MPB.MessageStreamException.InvalidWireTypeException(1, "Address");
							}
							break;
						}
						case 2: {
							if(wireType == WireType.Varint) {
								identifier185 = reader.ReadInt32();
							} else {
								throw new Internal.MPB.MessageStreamException.InvalidWireTypeException(2, "Port");
							}
							break;
						}
						default:
							reader.Skip(fieldId, wireType);
							break;
					}
				}
			}

			private object cachedSizeId = null; private Int32 cachedSize = 0;
			public Int32 CalculateSize(object sizeCacheId) {
				if(cachedSizeId == sizeCacheId) {
					return cachedSize;
				}
				Int32 size = 0;
				if (identifier184 != null) {
					size += Internal.MPB.BytesSizeExtensions.GetTagSize(1) + Internal.MPB.BytesSizeExtensions.GetStringSize(identifier184);
				}
				if (identifier185 != 0) {
					size += Internal.MPB.BytesSizeExtensions.GetTagSize(2) + Internal.MPB.BytesSizeExtensions.GetInt32Size(identifier185);
				}
				cachedSizeId = sizeCacheId;
				cachedSize = size;
				return size;
			}

		}

		/// <summary>
		/// Base for sending a join-room request on method 24. It behaves the same way as the
		/// create-room caller: single use, and Convert runs before the callback.
		/// </summary>
		public abstract class identifier186<T> {

			public identifier103 Channel;
			private Callback<T> onSuccess;

			public string RoomId;

			public Dictionary<string, string> JoinData;

			public Boolean IsDevRoom;
			public abstract T Convert(identifier180 output);
			public T Call() {
				return Convert(Channel.Call<identifier176, identifier180, PlayerIOError>(24, new identifier176 { identifier177 = RoomId, identifier178 = identifier726.Convert(JoinData), identifier179 = IsDevRoom }));
			}
			/// <summary>
			/// Sends the message asynchronously.
			/// </summary>
			/// <param name="onSuccess">Called if the message is sent successfully</param>
			/// <param name="onError">Called if an error occurs</param>
			public void CallAsync(Callback<T> onSuccess, Callback<PlayerIOError> onError)
			{
				if (!inUse) {
					inUse = true;
					this.onSuccess = onSuccess;
					Channel.Call<identifier176, identifier180, PlayerIOError>(24, new identifier176 { identifier177 = RoomId, identifier178 = identifier726.Convert(JoinData), identifier179 = IsDevRoom }, success, onError);
				}
				else
					throw new Exception("Caller already in use");
			}
			private void success(identifier180 output)
			{
				var converted = Convert(output);
				if(onSuccess != null)
					onSuccess(converted);
			}

			private bool inUse = false;
		}

		/// <summary>
		/// Room search request. A limit or offset of 0 is not sent, so the server applies its own
		/// default for those; a limit of 0 cannot be requested explicitly.
		/// </summary>
		public class identifier187 : Internal.MPB.IMessage {
			private String roomType;
			public String identifier188 {
				get { return roomType; }
				set { roomType = value; }
			}

			private List<identifier119> searchCriteria;
			public List<identifier119> identifier189 {
				get { return searchCriteria; }
				set { searchCriteria = value; }
			}

			private Int32 resultLimit;
			public Int32 identifier190 {
				get { return resultLimit; }
				set { resultLimit = value; }
			}

			private Int32 resultOffset;
			public Int32 identifier191 {
				get { return resultOffset; }
				set { resultOffset = value; }
			}

			private Boolean onlyDevRooms;
			public Boolean identifier192 {
				get { return onlyDevRooms; }
				set { onlyDevRooms = value; }
			}

			public void Serialize(Internal.MPB.ProtobufWriter writer, object sizeCacheId) {
				if (identifier188 != null) {
					writer.WriteTag(1, WireType.LengthDelimited);
					writer.WriteString(identifier188);
				}
				if (identifier189 != null && identifier189.Count > 0) {
					foreach(identifier119 val in identifier189) {
						if (val != null) {
							writer.WriteTag(2, WireType.LengthDelimited);
							writer.WriteMessage(val, sizeCacheId);
						}
					}
				}
				if (identifier190 != 0) {
					writer.WriteTag(3, WireType.Varint);
					writer.WriteInt32(identifier190);
				}
				if (identifier191 != 0) {
					writer.WriteTag(4, WireType.Varint);
					writer.WriteInt32(identifier191);
				}
				if (identifier192) {
					writer.WriteTag(5, WireType.Varint);
					writer.WriteBool(identifier192);
				}
			}
			public void Deserialize(Internal.MPB.ProtobufReader reader) {


				Int32 fieldId; Internal.MPB.WireType wireType;
				while(reader.ReadHeader(out fieldId, out wireType)) {
					switch(fieldId) {
						case 1: {
							if(wireType == WireType.LengthDelimited) {
								identifier188 = reader.ReadString();
							} else {
								throw new Internal.MPB.MessageStreamException.InvalidWireTypeException(1, "RoomType");
							}
							break;
						}
						case 2: {
							if(wireType == WireType.LengthDelimited) {
								if(identifier189 == null) {
									identifier189 = new List<identifier119>();
								}
								identifier189.Add(reader.ReadMessage(new identifier119()));
							} else {
								throw new Internal.MPB.MessageStreamException.InvalidWireTypeException(2, "SearchCriteria");
							}
							break;
						}
						case 3: {
							if(wireType == WireType.Varint) {
								identifier190 = reader.ReadInt32();
							} else {
								throw new Internal.MPB.MessageStreamException.InvalidWireTypeException(3, "ResultLimit");
							}
							break;
						}
						case 4: {
							if(wireType == WireType.Varint) {
								identifier191 = reader.ReadInt32();
							} else {
								throw new Internal.MPB.MessageStreamException.InvalidWireTypeException(4, "ResultOffset");
							}
							break;
						}
						case 5: {
							if(wireType == WireType.Varint) {
								identifier192 = reader.ReadBool();
							} else {
								throw new Internal.MPB.MessageStreamException.InvalidWireTypeException(5, "OnlyDevRooms");
							}
							break;
						}
						default:
							reader.Skip(fieldId, wireType);
							break;
					}
				}
			}

			private object cachedSizeId = null; private Int32 cachedSize = 0;
			public Int32 CalculateSize(object sizeCacheId) {
				if(cachedSizeId == sizeCacheId) {
					return cachedSize;
				}
				Int32 size = 0;
				if (identifier188 != null) {
					size += Internal.MPB.BytesSizeExtensions.GetTagSize(1) + Internal.MPB.BytesSizeExtensions.GetStringSize(identifier188);
				}
				if (identifier189 != null && identifier189.Count > 0) {
					foreach(identifier119 val in identifier189) {
						if (val != null) {
							size += Internal.MPB.BytesSizeExtensions.GetTagSize(2) + Internal.MPB.BytesSizeExtensions.GetMessageSize(val, sizeCacheId);
						}
					}
				}
				if (identifier190 != 0) {
					size += Internal.MPB.BytesSizeExtensions.GetTagSize(3) + Internal.MPB.BytesSizeExtensions.GetInt32Size(identifier190);
				}
				if (identifier191 != 0) {
					size += Internal.MPB.BytesSizeExtensions.GetTagSize(4) + Internal.MPB.BytesSizeExtensions.GetInt32Size(identifier191);
				}
				if (identifier192) {
					size += Internal.MPB.BytesSizeExtensions.GetTagSize(5) + Internal.MPB.BytesSizeExtensions.GetBoolSize(identifier192);
				}
				cachedSizeId = sizeCacheId;
				cachedSize = size;
				return size;
			}

		}

		public partial class identifier193 : Internal.MPB.IMessage {
			/// <summary>
			/// Search results. It has no CalculateSize here, so this type is used for decoding
			/// replies; rooms stays null when none are returned.
			/// </summary>
			private List<identifier195> rooms;
			public List<identifier195> identifier194 {
				get { return rooms; }
				set { rooms = value; }
			}

			public void Serialize(Internal.MPB.ProtobufWriter writer, object sizeCacheId) {
				if (identifier194 != null && identifier194.Count > 0) {
					foreach(identifier195 val in identifier194) {
						if (val != null) {
							writer.WriteTag(1, WireType.LengthDelimited);
							writer.WriteMessage(val, sizeCacheId);
						}
					}
				}
			}
			/// <summary>
			/// Only field 1 is read; every other field number is skipped.
			/// </summary>
			public void Deserialize(Internal.MPB.ProtobufReader reader) {


				Int32 fieldId; Internal.MPB.WireType wireType;
				while(reader.ReadHeader(out fieldId, out wireType)) {
					switch(fieldId) {
						case 1: {
							if(wireType == WireType.LengthDelimited) {
								if(identifier194 == null) {
									identifier194 = new List<identifier195>();
								}
								identifier194.Add(reader.ReadMessage(new identifier195()));
							} else {
								throw new Internal.MPB.MessageStreamException.InvalidWireTypeException(1, "Rooms");
							}
							break;
						}
						default:
							reader.Skip(fieldId, wireType);
							break;
					}
				}
			}

		}
	}
}
