/*
 * Defines the request and reply messages and the caller objects for room operations sent through a
 * PlayerIOChannel: a user-left notice (method 40), room creation (method 21), room joining (method
 * 24) and room listing. Each message class writes its non-default fields as protobuf tag/value
 * pairs, reads them back in a loop keyed on field number that skips unknown fields, and caches its
 * encoded size per size-cache token. Each caller copies its public fields into a fresh args
 * message at send time and passes it with the method number to Channel.Call. The generic callers
 * turn the reply into their own result type through an abstract Convert.
 */
using System;
using System.Text;
using System.Net.Sockets;
using System.Collections.Generic;
using WireType = PlayerIOClient.Internal.MPB.WireType;

namespace PlayerIOClient.Internal {
	public abstract partial class PlayerIOChannel {
		public partial class UserLeftRoomCaller {
			/// <summary>
			/// Sends the message
			/// </summary>
			public void Call() {
				// Synchronous form: a new args message is built from the caller's field values as
				// they are at this moment and sent as method 40. The UserLeftRoomOutput that comes
				// back is discarded, so nothing is returned.
				Channel.Call<UserLeftRoomArgs, UserLeftRoomOutput, PlayerIOError>(40, new UserLeftRoomArgs { ExtendedRoomId = ExtendedRoomId, NewPlayerCount = NewPlayerCount, Closed = Closed });
			}
			/// <summary>
			/// Sends the message asynchronously.
			/// </summary>
			/// <param name="onSuccess">Called if the message is sent successfully</param>
			/// <param name="onError">Called if an error occurs</param>
			public void CallAsync(Callback onSuccess, Callback<PlayerIOError> onError)
			{
				// Without this guard, a second call would overwrite onSuccess while the first
				// request is still pending, and the first reply would reach the wrong callback.
				if (!inUse) {
					// The flag is set before sending, so a repeat call made during the send
					// already sees the caller as taken.
					inUse = true;
					this.onSuccess = onSuccess;
					// The private success method is passed instead of onSuccess, because the
					// channel delivers a typed UserLeftRoomOutput while the caller's callback
					// takes no argument. onError is handed through unchanged.
					Channel.Call<UserLeftRoomArgs, UserLeftRoomOutput, PlayerIOError>(40, new UserLeftRoomArgs { ExtendedRoomId = ExtendedRoomId, NewPlayerCount = NewPlayerCount, Closed = Closed }, success, onError);
				}
				else
					throw new Exception("Caller already in use");
			}
			/// <summary>
			/// Adapts the typed reply to the parameterless callback and ignores the reply's
			/// contents. If onSuccess is null, a successful reply is silently dropped.
			/// </summary>
			private void success(UserLeftRoomOutput output)
			{
				if(onSuccess != null)
					onSuccess();
			}

			private bool inUse = false;
		}

		/// <summary>
		/// Request body for room creation. Field numbers 1 to 5 below are the wire contract and
		/// must match between Serialize, Deserialize and CalculateSize.
		/// </summary>
		public class CreateRoomArgs : Internal.MPB.IMessage {
			private String roomId;
			public String RoomId {
				get { return roomId; }
				set { roomId = value; }
			}

			private String roomType;
			public String RoomType {
				get { return roomType; }
				set { roomType = value; }
			}

			private Boolean visible;
			public Boolean Visible {
				get { return visible; }
				set { visible = value; }
			}

			private List<KeyValueItem> roomData;
			public List<KeyValueItem> RoomData {
				get { return roomData; }
				set { roomData = value; }
			}

			private Boolean isDevRoom;
			public Boolean IsDevRoom {
				get { return isDevRoom; }
				set { isDevRoom = value; }
			}

			/// <summary>
			/// Writes a field only when it differs from its default. Null strings and false flags
			/// are left out, and a reader that finds them missing keeps its defaults, so a round
			/// trip gives back the same values.
			/// </summary>
			public void Serialize(Internal.MPB.ProtobufWriter writer, object sizeCacheId) {
				if (RoomId != null) {
					writer.WriteTag(1, WireType.LengthDelimited);
					writer.WriteString(RoomId);
				}
				if (RoomType != null) {
					writer.WriteTag(2, WireType.LengthDelimited);
					writer.WriteString(RoomType);
				}
				// A false Visible writes nothing. Deserialize then leaves the field at false,
				// which is the same value.
				if (Visible) {
					writer.WriteTag(3, WireType.Varint);
					writer.WriteBool(Visible);
				}
				// This is a repeated field: each non-null entry becomes its own tag-4 record
				// holding a length-prefixed sub-message, in list order. For example, [a, null, b]
				// produces two records. The same sizeCacheId is passed down so that nested sizes
				// come from the same token.
				if (RoomData != null && RoomData.Count > 0) {
					foreach(KeyValueItem val in RoomData) {
						if (val != null) {
							writer.WriteTag(4, WireType.LengthDelimited);
							writer.WriteMessage(val, sizeCacheId);
						}
					}
				}
				if (IsDevRoom) {
					writer.WriteTag(5, WireType.Varint);
					writer.WriteBool(IsDevRoom);
				}
			}
			/// <summary>
			/// Reads headers until ReadHeader returns false. Fields may arrive in any order, and a
			/// repeated single-value field overwrites the earlier value. A known field number with
			/// the wrong wire type throws InvalidWireTypeException naming that field.
			/// </summary>
			public void Deserialize(Internal.MPB.ProtobufReader reader) {


				Int32 fieldId; Internal.MPB.WireType wireType;
				while(reader.ReadHeader(out fieldId, out wireType)) {
					switch(fieldId) {
						case 1: {
							if(wireType == WireType.LengthDelimited) {
								RoomId = reader.ReadString();
							} else {
								throw new Internal.MPB.MessageStreamException.InvalidWireTypeException(1, "RoomId");
							}
							break;
						}
						case 2: {
							if(wireType == WireType.LengthDelimited) {
								RoomType = reader.ReadString();
							} else {
								throw new Internal.MPB.MessageStreamException.InvalidWireTypeException(2, "RoomType");
							}
							break;
						}
						case 3: {
							if(wireType == WireType.Varint) {
								Visible = reader.ReadBool();
							} else {
								throw new Internal.MPB.MessageStreamException.InvalidWireTypeException(3, "Visible");
							}
							break;
						}
						case 4: {
							if(wireType == WireType.LengthDelimited) {
								// The list is created only when the first record arrives, so a
								// message with no tag-4 records leaves RoomData null rather than
								// empty. An existing list is appended to, not replaced.
								if(RoomData == null) {
									RoomData = new List<KeyValueItem>();
								}
								RoomData.Add(reader.ReadMessage(new KeyValueItem()));
							} else {
								throw new Internal.MPB.MessageStreamException.InvalidWireTypeException(4, "RoomData");
							}
							break;
						}
						case 5: {
							if(wireType == WireType.Varint) {
								IsDevRoom = reader.ReadBool();
							} else {
								throw new Internal.MPB.MessageStreamException.InvalidWireTypeException(5, "IsDevRoom");
							}
							break;
						}
						default:
							// Unknown field numbers are consumed according to their wire type, so
							// the next ReadHeader starts at a real header.
							reader.Skip(fieldId, wireType);
							break;
					}
				}
			}

			/// <summary>
			/// These fields remember the token of the last size calculation and its result. The
			/// token comparison uses == on object, which is reference equality.
			/// </summary>
			private object cachedSizeId = null; private Int32 cachedSize = 0;
			/// <summary>
			/// Returns the encoded length of the message body. Each field counts tag plus value
			/// under exactly the same condition Serialize uses to write it. When called again with
			/// the same token, the stored size is returned unchanged, so a property changed between
			/// two calls with one token is not reflected until a new token is used.
			/// </summary>
			public Int32 CalculateSize(object sizeCacheId) {
				if(cachedSizeId == sizeCacheId) {
					return cachedSize;
				}
				Int32 size = 0;
				if (RoomId != null) {
					size += Internal.MPB.BytesSizeExtensions.GetTagSize(1) + Internal.MPB.BytesSizeExtensions.GetStringSize(RoomId);
				}
				if (RoomType != null) {
					size += Internal.MPB.BytesSizeExtensions.GetTagSize(2) + Internal.MPB.BytesSizeExtensions.GetStringSize(RoomType);
				}
				// This condition must stay identical to the one in Serialize. Otherwise the length
				// prefix written for this message would not match the bytes that follow it.
				if (Visible) {
					size += Internal.MPB.BytesSizeExtensions.GetTagSize(3) + Internal.MPB.BytesSizeExtensions.GetBoolSize(Visible);
				}
				if (RoomData != null && RoomData.Count > 0) {
					foreach(KeyValueItem val in RoomData) {
						if (val != null) {
							// A nested entry's size comes from GetMessageSize with the same token,
							// so each KeyValueItem's own size cache is also consulted.
							size += Internal.MPB.BytesSizeExtensions.GetTagSize(4) + Internal.MPB.BytesSizeExtensions.GetMessageSize(val, sizeCacheId);
						}
					}
				}
				if (IsDevRoom) {
					size += Internal.MPB.BytesSizeExtensions.GetTagSize(5) + Internal.MPB.BytesSizeExtensions.GetBoolSize(IsDevRoom);
				}
				// The cache is updated only after a full calculation, so the early return above
				// always hands back a size computed for that exact token.
				cachedSizeId = sizeCacheId;
				cachedSize = size;
				return size;
			}

		}

		/// <summary>
		/// Reply to method 21, carrying only a room id. A reply without field 1 leaves RoomId null.
		/// </summary>
		public class CreateRoomOutput : Internal.MPB.IMessage {
			private String roomId;
			public String RoomId {
				get { return roomId; }
				set { roomId = value; }
			}

			public void Serialize(Internal.MPB.ProtobufWriter writer, object sizeCacheId) {
				if (RoomId != null) {
					writer.WriteTag(1, WireType.LengthDelimited);
					writer.WriteString(RoomId);
				}
			}
			/// <summary>
			/// Same reading loop as the args classes: field 1 is checked for wire type, and every
			/// other field is skipped.
			/// </summary>
			public void Deserialize(Internal.MPB.ProtobufReader reader) {


				Int32 fieldId; Internal.MPB.WireType wireType;
				while(reader.ReadHeader(out fieldId, out wireType)) {
					switch(fieldId) {
						case 1: {
							if(wireType == WireType.LengthDelimited) {
								RoomId = reader.ReadString();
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
			/// <summary>
			/// Same per-token caching as CreateRoomArgs.CalculateSize: a null RoomId adds nothing,
			/// so the size can be 0.
			/// </summary>
			public Int32 CalculateSize(object sizeCacheId) {
				if(cachedSizeId == sizeCacheId) {
					return cachedSize;
				}
				Int32 size = 0;
				if (RoomId != null) {
					size += Internal.MPB.BytesSizeExtensions.GetTagSize(1) + Internal.MPB.BytesSizeExtensions.GetStringSize(RoomId);
				}
				cachedSizeId = sizeCacheId;
				cachedSize = size;
				return size;
			}

		}

		/// <summary>
		/// Sends a create-room request. Subclasses choose the result type T by implementing Convert
		/// on the reply.
		/// </summary>
		public abstract class CreateRoomCall<T> {

			/// <summary>
			/// Call and CallAsync both dereference Channel, so it must be assigned before either is
			/// used.
			/// </summary>
			public PlayerIOChannel Channel;
			private Callback<T> onSuccess;

			public string RoomId;

			public string RoomType;

			public Boolean Visible;

			/// <summary>
			/// Converted into a list of entries by Converters.Convert before sending. What a
			/// null dictionary becomes depends on that conversion.
			/// </summary>
			public Dictionary<string, string> RoomData;

			public Boolean IsDevRoom;
			/// <summary>
			/// Runs on both the synchronous and the asynchronous path. In Call its exceptions
			/// propagate to the caller; in CallAsync they are raised inside the success callback.
			/// </summary>
			public abstract T Convert(CreateRoomOutput output);
			public T Call() {
				// Converters.Convert turns the RoomData dictionary into the KeyValueItem list the
				// message carries. The synchronous path neither checks nor sets inUse, so it can
				// be called any number of times.
				return Convert(Channel.Call<CreateRoomArgs, CreateRoomOutput, PlayerIOError>(21, new CreateRoomArgs { RoomId = RoomId, RoomType = RoomType, Visible = Visible, RoomData = Converters.Convert(RoomData), IsDevRoom = IsDevRoom }));
			}
			/// <summary>
			/// Sends the message asynchronously.
			/// </summary>
			/// <param name="onSuccess">Called if the message is sent successfully</param>
			/// <param name="onError">Called if an error occurs</param>
			public void CallAsync(Callback<T> onSuccess, Callback<PlayerIOError> onError)
			{
				// inUse is set here and nothing in this class resets it. Each instance therefore
				// accepts a single CallAsync, and any later one throws "Caller already in use",
				// even after the first has finished.
				if (!inUse) {
					inUse = true;
					this.onSuccess = onSuccess;
					// The args message is built from the public fields at this moment. Changing
					// them after CallAsync returns does not affect the request already sent.
					Channel.Call<CreateRoomArgs, CreateRoomOutput, PlayerIOError>(21, new CreateRoomArgs { RoomId = RoomId, RoomType = RoomType, Visible = Visible, RoomData = Converters.Convert(RoomData), IsDevRoom = IsDevRoom }, success, onError);
				}
				else
					throw new Exception("Caller already in use");
			}
			/// <summary>
			/// Convert is called even when onSuccess is null, so any side effects it has happen
			/// either way.
			/// </summary>
			private void success(CreateRoomOutput output)
			{
				var converted = Convert(output);
				if(onSuccess != null)
					onSuccess(converted);
			}

			private bool inUse = false;
		}

		/// <summary>
		/// Request body for joining a room: field 1 is the room id, field 2 the repeated join data,
		/// field 3 the dev flag.
		/// </summary>
		public class JoinRoomArgs : Internal.MPB.IMessage {
			private String roomId;
			public String RoomId {
				get { return roomId; }
				set { roomId = value; }
			}

			private List<KeyValueItem> joinData;
			public List<KeyValueItem> JoinData {
				get { return joinData; }
				set { joinData = value; }
			}

			private Boolean isDevRoom;
			public Boolean IsDevRoom {
				get { return isDevRoom; }
				set { isDevRoom = value; }
			}

			/// <summary>
			/// The same omit-defaults rule as the other args: a null RoomId, an empty or null
			/// JoinData and a false IsDevRoom produce no bytes.
			/// </summary>
			public void Serialize(Internal.MPB.ProtobufWriter writer, object sizeCacheId) {
				if (RoomId != null) {
					writer.WriteTag(1, WireType.LengthDelimited);
					writer.WriteString(RoomId);
				}
				if (JoinData != null && JoinData.Count > 0) {
					foreach(KeyValueItem val in JoinData) {
						if (val != null) {
							writer.WriteTag(2, WireType.LengthDelimited);
							writer.WriteMessage(val, sizeCacheId);
						}
					}
				}
				if (IsDevRoom) {
					writer.WriteTag(3, WireType.Varint);
					writer.WriteBool(IsDevRoom);
				}
			}
			public void Deserialize(Internal.MPB.ProtobufReader reader) {


				Int32 fieldId; Internal.MPB.WireType wireType;
				while(reader.ReadHeader(out fieldId, out wireType)) {
					switch(fieldId) {
						case 1: {
							if(wireType == WireType.LengthDelimited) {
								RoomId = reader.ReadString();
							} else {
								throw new Internal.MPB.MessageStreamException.InvalidWireTypeException(1, "RoomId");
							}
							break;
						}
						case 2: {
							if(wireType == WireType.LengthDelimited) {
								// Created lazily, so a join request without data reads back with
								// JoinData null.
								if(JoinData == null) {
									JoinData = new List<KeyValueItem>();
								}
								JoinData.Add(reader.ReadMessage(new KeyValueItem()));
							} else {
								throw new Internal.MPB.MessageStreamException.InvalidWireTypeException(2, "JoinData");
							}
							break;
						}
						case 3: {
							if(wireType == WireType.Varint) {
								IsDevRoom = reader.ReadBool();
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
			/// <summary>
			/// Each field counts under the same condition Serialize uses, with nested entries sized
			/// using the same token.
			/// </summary>
			public Int32 CalculateSize(object sizeCacheId) {
				if(cachedSizeId == sizeCacheId) {
					return cachedSize;
				}
				Int32 size = 0;
				if (RoomId != null) {
					size += Internal.MPB.BytesSizeExtensions.GetTagSize(1) + Internal.MPB.BytesSizeExtensions.GetStringSize(RoomId);
				}
				if (JoinData != null && JoinData.Count > 0) {
					foreach(KeyValueItem val in JoinData) {
						if (val != null) {
							size += Internal.MPB.BytesSizeExtensions.GetTagSize(2) + Internal.MPB.BytesSizeExtensions.GetMessageSize(val, sizeCacheId);
						}
					}
				}
				if (IsDevRoom) {
					size += Internal.MPB.BytesSizeExtensions.GetTagSize(3) + Internal.MPB.BytesSizeExtensions.GetBoolSize(IsDevRoom);
				}
				cachedSizeId = sizeCacheId;
				cachedSize = size;
				return size;
			}

		}

		/// <summary>
		/// Reply to a join: a join key and a list of server endpoints, kept in the order received.
		/// </summary>
		public class JoinRoomOutput : Internal.MPB.IMessage {
			private String joinKey;
			public String JoinKey {
				get { return joinKey; }
				set { joinKey = value; }
			}

			private List<ServerEndpointMessage> endpoints;
			public List<ServerEndpointMessage> Endpoints {
				get { return endpoints; }
				set { endpoints = value; }
			}

			public void Serialize(Internal.MPB.ProtobufWriter writer, object sizeCacheId) {
				if (JoinKey != null) {
					writer.WriteTag(1, WireType.LengthDelimited);
					writer.WriteString(JoinKey);
				}
				// Each non-null endpoint is written as its own tag-2 sub-message. An empty list
				// writes nothing and reads back as null.
				if (Endpoints != null && Endpoints.Count > 0) {
					foreach(ServerEndpointMessage val in Endpoints) {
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
								JoinKey = reader.ReadString();
							} else {
								throw new Internal.MPB.MessageStreamException.InvalidWireTypeException(1, "JoinKey");
							}
							break;
						}
						case 2: {
							if(wireType == WireType.LengthDelimited) {
								if(Endpoints == null) {
									Endpoints = new List<ServerEndpointMessage>();
								}
								// Each record is read into a new ServerEndpointMessage and
								// appended, so duplicate endpoints are kept as separate entries.
								Endpoints.Add(reader.ReadMessage(new ServerEndpointMessage()));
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
			/// <summary>
			/// Sums the JoinKey string and each non-null endpoint sub-message, cached per token
			/// like the other messages.
			/// </summary>
			public Int32 CalculateSize(object sizeCacheId) {
				if(cachedSizeId == sizeCacheId) {
					return cachedSize;
				}
				Int32 size = 0;
				if (JoinKey != null) {
					size += Internal.MPB.BytesSizeExtensions.GetTagSize(1) + Internal.MPB.BytesSizeExtensions.GetStringSize(JoinKey);
				}
				if (Endpoints != null && Endpoints.Count > 0) {
					foreach(ServerEndpointMessage val in Endpoints) {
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
		/// Nested message describing one server: an address string (field 1) and a port number
		/// (field 2).
		/// </summary>
		public class ServerEndpointMessage : Internal.MPB.IMessage {
			private String address;
			public String Address {
				get { return address; }
				set { address = value; }
			}

			private Int32 port;
			public Int32 Port {
				get { return port; }
				set { port = value; }
			}

			public void Serialize(Internal.MPB.ProtobufWriter writer, object sizeCacheId) {
				if (Address != null) {
					writer.WriteTag(1, WireType.LengthDelimited);
					writer.WriteString(Address);
				}
				// Port 0 is not written, and a reader then leaves Port at 0. An explicit 0
				// therefore cannot be told apart from a missing port.
				if (Port != 0) {
					writer.WriteTag(2, WireType.Varint);
					writer.WriteInt32(Port);
				}
			}
			public void Deserialize(Internal.MPB.ProtobufReader reader) {


				Int32 fieldId; Internal.MPB.WireType wireType;
				while(reader.ReadHeader(out fieldId, out wireType)) {
					switch(fieldId) {
						case 1: {
							if(wireType == WireType.LengthDelimited) {
								Address = reader.ReadString();
							} else {
								throw new Internal.MPB.MessageStreamException.InvalidWireTypeException(1, "Address");
							}
							break;
						}
						case 2: {
							if(wireType == WireType.Varint) {
								// Port is read as a varint Int32. Any other wire type for field 2
								// throws.
								Port = reader.ReadInt32();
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
				if (Address != null) {
					size += Internal.MPB.BytesSizeExtensions.GetTagSize(1) + Internal.MPB.BytesSizeExtensions.GetStringSize(Address);
				}
				if (Port != 0) {
					// Counted only when Port is non-zero, matching the condition in Serialize.
					size += Internal.MPB.BytesSizeExtensions.GetTagSize(2) + Internal.MPB.BytesSizeExtensions.GetInt32Size(Port);
				}
				cachedSizeId = sizeCacheId;
				cachedSize = size;
				return size;
			}

		}

		/// <summary>
		/// Sends a join-room request. Like CreateRoomCall, T comes from the subclass's Convert of
		/// the reply.
		/// </summary>
		public abstract class JoinRoomCall<T> {

			public PlayerIOChannel Channel;
			private Callback<T> onSuccess;

			public string RoomId;

			public Dictionary<string, string> JoinData;

			public Boolean IsDevRoom;
			public abstract T Convert(JoinRoomOutput output);
			/// <summary>
			/// Synchronous form: JoinData is converted to KeyValueItem entries through
			/// Converters.Convert, and the reply is passed straight to Convert.
			/// </summary>
			public T Call() {
				return Convert(Channel.Call<JoinRoomArgs, JoinRoomOutput, PlayerIOError>(24, new JoinRoomArgs { RoomId = RoomId, JoinData = Converters.Convert(JoinData), IsDevRoom = IsDevRoom }));
			}
			/// <summary>
			/// Sends the message asynchronously.
			/// </summary>
			/// <param name="onSuccess">Called if the message is sent successfully</param>
			/// <param name="onError">Called if an error occurs</param>
			public void CallAsync(Callback<T> onSuccess, Callback<PlayerIOError> onError)
			{
				// The same single-use rule as CreateRoomCall: inUse is never cleared here, so a
				// second CallAsync on this instance throws.
				if (!inUse) {
					inUse = true;
					this.onSuccess = onSuccess;
					Channel.Call<JoinRoomArgs, JoinRoomOutput, PlayerIOError>(24, new JoinRoomArgs { RoomId = RoomId, JoinData = Converters.Convert(JoinData), IsDevRoom = IsDevRoom }, success, onError);
				}
				else
					throw new Exception("Caller already in use");
			}
			private void success(JoinRoomOutput output)
			{
				// The reply is converted before the null check, so Convert runs even when there is
				// no success callback.
				var converted = Convert(output);
				if(onSuccess != null)
					onSuccess(converted);
			}

			private bool inUse = false;
		}

		/// <summary>
		/// Request body for listing rooms: room type, repeated search criteria, result limit and
		/// offset, and a dev-only flag.
		/// </summary>
		public class ListRoomsArgs : Internal.MPB.IMessage {
			private String roomType;
			public String RoomType {
				get { return roomType; }
				set { roomType = value; }
			}

			private List<KeyValueItem> searchCriteria;
			public List<KeyValueItem> SearchCriteria {
				get { return searchCriteria; }
				set { searchCriteria = value; }
			}

			private Int32 resultLimit;
			public Int32 ResultLimit {
				get { return resultLimit; }
				set { resultLimit = value; }
			}

			private Int32 resultOffset;
			public Int32 ResultOffset {
				get { return resultOffset; }
				set { resultOffset = value; }
			}

			private Boolean onlyDevRooms;
			public Boolean OnlyDevRooms {
				get { return onlyDevRooms; }
				set { onlyDevRooms = value; }
			}

			public void Serialize(Internal.MPB.ProtobufWriter writer, object sizeCacheId) {
				if (RoomType != null) {
					writer.WriteTag(1, WireType.LengthDelimited);
					writer.WriteString(RoomType);
				}
				// Each non-null criterion becomes its own tag-2 record, in list order.
				if (SearchCriteria != null && SearchCriteria.Count > 0) {
					foreach(KeyValueItem val in SearchCriteria) {
						if (val != null) {
							writer.WriteTag(2, WireType.LengthDelimited);
							writer.WriteMessage(val, sizeCacheId);
						}
					}
				}
				// A limit or offset of 0 is not sent, and the reader then gets 0. Non-zero values
				// go as varint Int32.
				if (ResultLimit != 0) {
					writer.WriteTag(3, WireType.Varint);
					writer.WriteInt32(ResultLimit);
				}
				if (ResultOffset != 0) {
					writer.WriteTag(4, WireType.Varint);
					writer.WriteInt32(ResultOffset);
				}
				if (OnlyDevRooms) {
					writer.WriteTag(5, WireType.Varint);
					writer.WriteBool(OnlyDevRooms);
				}
			}
			public void Deserialize(Internal.MPB.ProtobufReader reader) {


				Int32 fieldId; Internal.MPB.WireType wireType;
				while(reader.ReadHeader(out fieldId, out wireType)) {
					switch(fieldId) {
						case 1: {
							if(wireType == WireType.LengthDelimited) {
								RoomType = reader.ReadString();
							} else {
								throw new Internal.MPB.MessageStreamException.InvalidWireTypeException(1, "RoomType");
							}
							break;
						}
						case 2: {
							if(wireType == WireType.LengthDelimited) {
								if(SearchCriteria == null) {
									SearchCriteria = new List<KeyValueItem>();
								}
								SearchCriteria.Add(reader.ReadMessage(new KeyValueItem()));
							} else {
								throw new Internal.MPB.MessageStreamException.InvalidWireTypeException(2, "SearchCriteria");
							}
							break;
						}
						// Fields 3 and 4 must arrive as varints. A length-delimited value for
						// either throws InvalidWireTypeException.
						case 3: {
							if(wireType == WireType.Varint) {
								ResultLimit = reader.ReadInt32();
							} else {
								throw new Internal.MPB.MessageStreamException.InvalidWireTypeException(3, "ResultLimit");
							}
							break;
						}
						case 4: {
							if(wireType == WireType.Varint) {
								ResultOffset = reader.ReadInt32();
							} else {
								throw new Internal.MPB.MessageStreamException.InvalidWireTypeException(4, "ResultOffset");
							}
							break;
						}
						case 5: {
							if(wireType == WireType.Varint) {
								OnlyDevRooms = reader.ReadBool();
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
			/// <summary>
			/// Counts the same five fields under the same conditions as Serialize, cached per
			/// token.
			/// </summary>
			public Int32 CalculateSize(object sizeCacheId) {
				if(cachedSizeId == sizeCacheId) {
					return cachedSize;
				}
				Int32 size = 0;
				if (RoomType != null) {
					size += Internal.MPB.BytesSizeExtensions.GetTagSize(1) + Internal.MPB.BytesSizeExtensions.GetStringSize(RoomType);
				}
				if (SearchCriteria != null && SearchCriteria.Count > 0) {
					foreach(KeyValueItem val in SearchCriteria) {
						if (val != null) {
							size += Internal.MPB.BytesSizeExtensions.GetTagSize(2) + Internal.MPB.BytesSizeExtensions.GetMessageSize(val, sizeCacheId);
						}
					}
				}
				if (ResultLimit != 0) {
					size += Internal.MPB.BytesSizeExtensions.GetTagSize(3) + Internal.MPB.BytesSizeExtensions.GetInt32Size(ResultLimit);
				}
				if (ResultOffset != 0) {
					size += Internal.MPB.BytesSizeExtensions.GetTagSize(4) + Internal.MPB.BytesSizeExtensions.GetInt32Size(ResultOffset);
				}
				// OnlyDevRooms adds bytes only when true, like every flag in these messages.
				if (OnlyDevRooms) {
					size += Internal.MPB.BytesSizeExtensions.GetTagSize(5) + Internal.MPB.BytesSizeExtensions.GetBoolSize(OnlyDevRooms);
				}
				cachedSizeId = sizeCacheId;
				cachedSize = size;
				return size;
			}

		}

		public partial class ListRoomsOutput : Internal.MPB.IMessage {
			/// <summary>
			/// Rooms returned by a listing, one RoomInfoMessage per tag-1 record, in the order
			/// received.
			/// </summary>
			private List<RoomInfoMessage> rooms;
			public List<RoomInfoMessage> Rooms {
				get { return rooms; }
				set { rooms = value; }
			}

			public void Serialize(Internal.MPB.ProtobufWriter writer, object sizeCacheId) {
				// An empty or null Rooms list writes nothing, and a reader then leaves Rooms null.
				if (Rooms != null && Rooms.Count > 0) {
					foreach(RoomInfoMessage val in Rooms) {
						if (val != null) {
							writer.WriteTag(1, WireType.LengthDelimited);
							writer.WriteMessage(val, sizeCacheId);
						}
					}
				}
			}
			/// <summary>
			/// Every tag-1 record appends one room. A known field number with the wrong wire type
			/// throws, and unknown fields are skipped.
			/// </summary>
			public void Deserialize(Internal.MPB.ProtobufReader reader) {


				Int32 fieldId; Internal.MPB.WireType wireType;
				while(reader.ReadHeader(out fieldId, out wireType)) {
					switch(fieldId) {
						case 1: {
							if(wireType == WireType.LengthDelimited) {
								if(Rooms == null) {
									Rooms = new List<RoomInfoMessage>();
								}
								// A new RoomInfoMessage is filled from the record and added. The
								// list is created on the first room, so a reply with no rooms
								// leaves Rooms null.
								Rooms.Add(reader.ReadMessage(new RoomInfoMessage()));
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
