/*
 * Defines the protobuf messages for listing rooms and for creating or joining a room, plus generic
 * call wrappers that send them through a PlayerIOChannel. Each message writes only its non-default
 * fields, each under its own tag. It reads fields back in any order and skips unknown numbers. It
 * computes its encoded size with a cache keyed by a token object, so a writer can ask for nested
 * message sizes repeatedly without recounting. ListRoomsCall and CreateJoinRoomCall copy their
 * public fields into an args message and turn dictionaries into KeyValueItem lists with
 * Converters.Convert. They then invoke the channel with a method number and pass the output
 * through the subclass's Convert, either returning it or handing it to a success callback.
 */
using System;
using System.Collections.Generic;
using PlayerIOClient.Internal.MPB;

namespace PlayerIOClient.Internal {
    public abstract partial class PlayerIOChannel {
        public partial class ListRoomsOutput : IMessage {
            /// <summary>
            /// Sums one key byte plus the nested message size for every non-null room entry; null
            /// entries add nothing and an empty or null Rooms list gives 0. The result is stored
            /// against sizeCacheId so repeated calls with the same token reuse it.
            /// </summary>
            public int CalculateSize(object sizeCacheId) {
                // The token is compared by reference. The same token returns the stored size even
                // if Rooms changed since, so a fresh token is needed after any mutation. Because
                // cachedSizeId starts as null, a null token on a fresh instance returns 0 here
                // without counting anything.
                if (cachedSizeId == sizeCacheId) return cachedSize;
                int size = 0;
                if (this.Rooms != null) {
                    int __i = 0;
                    int length = this.Rooms.Count;
                    RoomInfoMessage message;
                    while (__i < length) {
                        if ((message = this.Rooms[__i]) != null) {
                            // The 1 is the key byte for field 1: fields 1 to 15 encode their key
                            // in a single byte. Forwarding the same token lets each nested
                            // RoomInfoMessage answer from its own cache.
                            size += 1 + BytesSizeExtensions.GetMessageSize(message, sizeCacheId);
                        }
                        ++__i;
                    }
                }
                // Token and size are written together, so the check at the top never pairs a token
                // with a size from another computation.
                cachedSizeId = sizeCacheId;
                cachedSize = size;
                return size;
            }
            /// <summary>
            /// Last token seen by CalculateSize; null until the first computation.
            /// </summary>
            object cachedSizeId = null;
            int cachedSize = 0;
        }

        /// <summary>
        /// One room as it appears in a listing: id, type, online user count and a repeated
        /// key/value data list, on fields 1 to 4.
        /// </summary>
        public class RoomInfoMessage : IMessage {
            public string Id{ get; set; }
            public string RoomType{ get; set; }
            public int OnlineUsers{ get; set; }
            public List<PlayerIOChannel.KeyValueItem> RoomData{ get; set; }
            /// <summary>
            /// Writes only non-default fields: null strings, an OnlineUsers of 0 and null list
            /// entries produce no bytes. A reader then sees the default, so 0 users and an absent
            /// count look the same. CalculateSize must count exactly these same fields for its
            /// total to match what is written here.
            /// </summary>
            public void Serialize(ProtobufWriter writer, object sizeCacheId) {
                if (Id != null) {
                    // Under protobuf's key layout (field << 3 | wire type), this key is (1 << 3) |
                    // 2 = 10, which fits in one byte.
                    writer.WriteTag(1, WireType.LengthDelimited);
                    writer.WriteString(Id);
                }
                if (RoomType != null) {
                    writer.WriteTag(2, WireType.LengthDelimited);
                    writer.WriteString(RoomType);
                }
                // Example: OnlineUsers = 0 is skipped entirely, while OnlineUsers = 5 writes key
                // 24, that is (3 << 3) | 0, followed by the varint 5.
                if (OnlineUsers != 0) {
                    writer.WriteTag(3, WireType.Varint);
                    writer.WriteInt32(OnlineUsers);
                }
                if (this.RoomData != null) {
                    int __i = 0;
                    int length = this.RoomData.Count;
                    PlayerIOChannel.KeyValueItem message;
                    // Each entry becomes its own field-4 record, so the list is repeated rather
                    // than packed. The same sizeCacheId is forwarded so the nested sizes can come
                    // from their caches.
                    while (__i < length) {
                        if ((message = this.RoomData[__i]) != null) {
                            writer.WriteTag(4, WireType.LengthDelimited);
                            writer.WriteMessage(message, sizeCacheId);
                        }
                        ++__i;
                    }
                }
            }

            /// <summary>
            /// Reads key/value records until ReadHeader reports no more. Fields may arrive in any
            /// order, and a scalar field seen twice keeps the last value read. A known field with
            /// the wrong wire type throws InvalidWireTypeException, while unknown field numbers are
            /// passed over.
            /// </summary>
            public void Deserialize(ProtobufReader reader) {
                int fieldNumber;
                WireType wireType;
                while (reader.ReadHeader(out fieldNumber, out wireType)) {
                    switch (fieldNumber) {
                        case 1:
                            if (wireType == WireType.LengthDelimited) {
                                this.Id = reader.ReadString();
                            } else {
                                throw new MessageStreamException.InvalidWireTypeException(1, "Id");
                            }
                            break;
                        case 2:
                            if (wireType == WireType.LengthDelimited) {
                                this.RoomType = reader.ReadString();
                            } else {
                                throw new MessageStreamException.InvalidWireTypeException(2, "RoomType");
                            }
                            break;
                        case 3:
                            if (wireType == WireType.Varint) {
                                this.OnlineUsers = reader.ReadInt32();
                            } else {
                                throw new MessageStreamException.InvalidWireTypeException(3, "OnlineUsers");
                            }
                            break;
                        case 4:
                            if (wireType == WireType.LengthDelimited) {
                                // The list is created on the first field-4 record, so a message
                                // with no room data leaves RoomData null rather than empty. Later
                                // records append to it and never replace earlier ones.
                                if (this.RoomData == null) this.RoomData = new List<PlayerIOChannel.KeyValueItem>();
                                this.RoomData.Add(reader.ReadMessage(new PlayerIOChannel.KeyValueItem()));
                            } else {
                                throw new MessageStreamException.InvalidWireTypeException(4, "RoomData");
                            }
                            break;
                        default:
                            // Skip consumes the value according to its wire type, so the next
                            // ReadHeader starts at a record boundary.
                            reader.Skip(fieldNumber, wireType);
                            break;
                    }
                }
            }

            /// <summary>
            /// Mirrors Serialize field by field: each present field costs one key byte plus its
            /// encoded value. For example, OnlineUsers = 5 adds 1 + GetInt32Size(5), and
            /// OnlineUsers = 0 adds nothing. It is cached per token the same way as
            /// ListRoomsOutput.
            /// </summary>
            public int CalculateSize(object sizeCacheId) {
                if (cachedSizeId == sizeCacheId) return cachedSize;
                int size = 0;
                if (Id != null) {
                    size += 1 + BytesSizeExtensions.GetStringSize(Id);
                }
                if (RoomType != null) {
                    size += 1 + BytesSizeExtensions.GetStringSize(RoomType);
                }
                if (OnlineUsers != 0) {
                    size += 1 + BytesSizeExtensions.GetInt32Size(OnlineUsers);
                }
                if (this.RoomData != null) {
                    int __i = 0;
                    int length = this.RoomData.Count;
                    PlayerIOChannel.KeyValueItem message;
                    while (__i < length) {
                        if ((message = this.RoomData[__i]) != null) {
                            size += 1 + BytesSizeExtensions.GetMessageSize(message, sizeCacheId);
                        }
                        ++__i;
                    }
                }
                cachedSizeId = sizeCacheId;
                cachedSize = size;
                return size;
            }
            /// <summary>
            /// Reference-compared token paired with cachedSize; while the token stays the same, the
            /// stored size is returned unchanged.
            /// </summary>
            object cachedSizeId = null;
            int cachedSize = 0;
        }

        /// <summary>
        /// Base for a rooms-listing request. Callers fill the public fields, then use Call for a
        /// blocking result or CallAsync for a callback, and the subclass picks the result type T
        /// through Convert.
        /// </summary>
        public abstract class ListRoomsCall<T> {
            public PlayerIOChannel Channel;
            /// <summary>
            /// Success callback saved by CallAsync and invoked later from success.
            /// </summary>
            Callback<T> onSuccess;
            /// <summary>
            /// Set by CallAsync and cleared nowhere in this class, so one instance can start only
            /// one asynchronous call. Call never checks it.
            /// </summary>
            bool inUse = false;
            public string RoomType;
            public Dictionary<string, string> SearchCriteria;
            public int ResultLimit;
            public int ResultOffset;
            public bool OnlyDevRooms;

            /// <summary>
            /// Turns the raw listing into the caller's result type; it runs on both the blocking
            /// path and the callback path.
            /// </summary>
            public abstract T Convert(PlayerIOChannel.ListRoomsOutput output);
            /// <summary>
            /// Sends method 30 through the channel and converts the output. SearchCriteria is
            /// turned into a KeyValueItem list by Converters.Convert, and anything Channel.Call
            /// throws passes through uncaught.
            /// </summary>
            public T Call() {
                return Convert(Channel.Call<ListRoomsArgs, ListRoomsOutput, PlayerIOError>(30, new ListRoomsArgs {
                    RoomType = RoomType,
                    SearchCriteria = Converters.Convert(SearchCriteria),
                    ResultLimit = ResultLimit,
                    ResultOffset = ResultOffset,
                    OnlyDevRooms = OnlyDevRooms
                }));
            }
            /// <summary>
            /// Marks the instance in use before sending and stores onSuccess. It then gives the
            /// channel this.success instead of onSuccess, so Convert runs before the caller sees a
            /// result, while onError goes straight to the channel.
            /// </summary>
            public void CallAsync(Callback<T> onSuccess, Callback<PlayerIOError> onError) {
                if (!this.inUse) {
                    this.inUse = true;
                    this.onSuccess = onSuccess;
                    Channel.Call<ListRoomsArgs, ListRoomsOutput, PlayerIOError>(30, new ListRoomsArgs {
                        RoomType = RoomType,
                        SearchCriteria = Converters.Convert(SearchCriteria),
                        ResultLimit = ResultLimit,
                        ResultOffset = ResultOffset,
                        OnlyDevRooms = OnlyDevRooms
                    }, success, onError);
                } else {
                    // Reached on any second CallAsync on the same instance, before any request is
                    // built or sent.
                    throw new Exception("Caller already in use");
                }
            }
            /// <summary>
            /// Channel-side success handler: it converts first, then invokes the stored callback
            /// only if one was given, so a null onSuccess still runs Convert.
            /// </summary>
            void success(PlayerIOChannel.ListRoomsOutput output) {
                var __val = Convert(output);
                if (this.onSuccess != null) this.onSuccess(__val);
            }
        }

        /// <summary>
        /// Request for creating or joining a room, on fields 1 to 6. RoomData and JoinData share
        /// the KeyValueItem type but use field numbers 4 and 5, which keeps them distinct on the
        /// wire.
        /// </summary>
        public class CreateJoinRoomArgs : IMessage {
            public string RoomId{ get; set; }
            public string RoomType{ get; set; }
            public bool Visible{ get; set; }
            public List<PlayerIOChannel.KeyValueItem> RoomData{ get; set; }
            public List<PlayerIOChannel.KeyValueItem> JoinData{ get; set; }
            public bool IsDevRoom{ get; set; }
            /// <summary>
            /// Same omission rules as RoomInfoMessage: null strings, false booleans and null list
            /// entries write nothing. A reader therefore cannot tell Visible = false or IsDevRoom =
            /// false from an absent field.
            /// </summary>
            public void Serialize(ProtobufWriter writer, object sizeCacheId) {
                if (RoomId != null) {
                    writer.WriteTag(1, WireType.LengthDelimited);
                    writer.WriteString(RoomId);
                }
                if (RoomType != null) {
                    writer.WriteTag(2, WireType.LengthDelimited);
                    writer.WriteString(RoomType);
                }
                if (Visible != false) {
                    writer.WriteTag(3, WireType.Varint);
                    writer.WriteBool(Visible);
                }
                // One variable serves both list loops, since each loop assigns it before reading
                // it.
                PlayerIOChannel.KeyValueItem message;
                if (this.RoomData != null) {
                    int __i = 0;
                    int length = this.RoomData.Count;
                    while (__i < length) {
                        if ((message = this.RoomData[__i]) != null) {
                            writer.WriteTag(4, WireType.LengthDelimited);
                            writer.WriteMessage(message, sizeCacheId);
                        }
                        ++__i;
                    }
                }
                if (this.JoinData != null) {
                    int __i = 0;
                    int length = this.JoinData.Count;
                    while (__i < length) {
                        if ((message = this.JoinData[__i]) != null) {
                            writer.WriteTag(5, WireType.LengthDelimited);
                            writer.WriteMessage(message, sizeCacheId);
                        }
                        ++__i;
                    }
                }
                // The field-6 key is (6 << 3) | 0 = 48, a single byte, written only when IsDevRoom
                // is true.
                if (IsDevRoom != false) {
                    writer.WriteTag(6, WireType.Varint);
                    writer.WriteBool(IsDevRoom);
                }
            }

            /// <summary>
            /// The inverse of Serialize, with the same rules as RoomInfoMessage.Deserialize: any
            /// field order, last value wins for scalars, lists created on first use and appended
            /// to, a wrong wire type throws, and unknown fields are skipped.
            /// </summary>
            public void Deserialize(ProtobufReader reader) {
                int fieldNumber;
                WireType wireType;
                while (reader.ReadHeader(out fieldNumber, out wireType)) {
                    switch (fieldNumber) {
                        case 1:
                            if (wireType == WireType.LengthDelimited) {
                                this.RoomId = reader.ReadString();
                            } else {
                                throw new MessageStreamException.InvalidWireTypeException(1, "RoomId");
                            }
                            break;
                        case 2:
                            if (wireType == WireType.LengthDelimited) {
                                this.RoomType = reader.ReadString();
                            } else {
                                throw new MessageStreamException.InvalidWireTypeException(2, "RoomType");
                            }
                            break;
                        case 3:
                            if (wireType == WireType.Varint) {
                                this.Visible = reader.ReadBool();
                            } else {
                                throw new MessageStreamException.InvalidWireTypeException(3, "Visible");
                            }
                            break;
                        case 4:
                            if (wireType == WireType.LengthDelimited) {
                                // Field-4 records go to RoomData and field-5 records to JoinData;
                                // both hold KeyValueItem, so exchanging these cases would swap the
                                // two sets without any error.
                                if (this.RoomData == null) this.RoomData = new List<PlayerIOChannel.KeyValueItem>();
                                this.RoomData.Add(reader.ReadMessage(new PlayerIOChannel.KeyValueItem()));
                            } else {
                                throw new MessageStreamException.InvalidWireTypeException(4, "RoomData");
                            }
                            break;
                        case 5:
                            if (wireType == WireType.LengthDelimited) {
                                if (this.JoinData == null) this.JoinData = new List<PlayerIOChannel.KeyValueItem>();
                                this.JoinData.Add(reader.ReadMessage(new PlayerIOChannel.KeyValueItem()));
                            } else {
                                throw new MessageStreamException.InvalidWireTypeException(5, "JoinData");
                            }
                            break;
                        case 6:
                            if (wireType == WireType.Varint) {
                                this.IsDevRoom = reader.ReadBool();
                            } else {
                                throw new MessageStreamException.InvalidWireTypeException(6, "IsDevRoom");
                            }
                            break;
                        default:
                            reader.Skip(fieldNumber, wireType);
                            break;
                    }
                }
            }

            /// <summary>
            /// Counts exactly the fields Serialize writes. The booleans add 1 + GetBoolSize only
            /// when true, and each non-null list entry adds a key byte plus its message size, with
            /// RoomData and JoinData counted separately.
            /// </summary>
            public int CalculateSize(object sizeCacheId) {
                if (cachedSizeId == sizeCacheId) return cachedSize;
                int size = 0;
                if (RoomId != null) {
                    size += 1 + BytesSizeExtensions.GetStringSize(RoomId);
                }
                if (RoomType != null) {
                    size += 1 + BytesSizeExtensions.GetStringSize(RoomType);
                }
                if (Visible != false) {
                    size += 1 + BytesSizeExtensions.GetBoolSize(Visible);
                }
                PlayerIOChannel.KeyValueItem message;
                if (this.RoomData != null) {
                    int __i = 0;
                    int length = this.RoomData.Count;
                    while (__i < length) {
                        if ((message = this.RoomData[__i]) != null) {
                            size += 1 + BytesSizeExtensions.GetMessageSize(message, sizeCacheId);
                        }
                        ++__i;
                    }
                }
                if (this.JoinData != null) {
                    int __i = 0;
                    int length = this.JoinData.Count;
                    while (__i < length) {
                        if ((message = this.JoinData[__i]) != null) {
                            size += 1 + BytesSizeExtensions.GetMessageSize(message, sizeCacheId);
                        }
                        ++__i;
                    }
                }
                if (IsDevRoom != false) {
                    size += 1 + BytesSizeExtensions.GetBoolSize(IsDevRoom);
                }
                cachedSizeId = sizeCacheId;
                cachedSize = size;
                return size;
            }
            object cachedSizeId = null;
            int cachedSize = 0;
        }

        /// <summary>
        /// Reply to a create/join request: the room id, a join key string and a repeated list of
        /// server endpoints, on fields 1 to 3.
        /// </summary>
        public class CreateJoinRoomOutput : IMessage {
            public string RoomId{ get; set; }
            public string JoinKey{ get; set; }
            public List<PlayerIOChannel.ServerEndpointMessage> Endpoints{ get; set; }
            public void Serialize(ProtobufWriter writer, object sizeCacheId) {
                if (RoomId != null) {
                    writer.WriteTag(1, WireType.LengthDelimited);
                    writer.WriteString(RoomId);
                }
                if (JoinKey != null) {
                    writer.WriteTag(2, WireType.LengthDelimited);
                    writer.WriteString(JoinKey);
                }
                if (this.Endpoints != null) {
                    int __i = 0;
                    int length = this.Endpoints.Count;
                    PlayerIOChannel.ServerEndpointMessage message;
                    while (__i < length) {
                        if ((message = this.Endpoints[__i]) != null) {
                            writer.WriteTag(3, WireType.LengthDelimited);
                            writer.WriteMessage(message, sizeCacheId);
                        }
                        ++__i;
                    }
                }
            }

            public void Deserialize(ProtobufReader reader) {
                int fieldNumber;
                WireType wireType;
                while (reader.ReadHeader(out fieldNumber, out wireType)) {
                    switch (fieldNumber) {
                        case 1:
                            if (wireType == WireType.LengthDelimited) {
                                this.RoomId = reader.ReadString();
                            } else {
                                throw new MessageStreamException.InvalidWireTypeException(1, "RoomId");
                            }
                            break;
                        case 2:
                            if (wireType == WireType.LengthDelimited) {
                                this.JoinKey = reader.ReadString();
                            } else {
                                throw new MessageStreamException.InvalidWireTypeException(2, "JoinKey");
                            }
                            break;
                        case 3:
                            if (wireType == WireType.LengthDelimited) {
                                // Endpoints stays null when the reply carries no field-3 records,
                                // so readers must allow for null as well as for an empty list.
                                if (this.Endpoints == null) this.Endpoints = new List<PlayerIOChannel.ServerEndpointMessage>();
                                this.Endpoints.Add(reader.ReadMessage(new PlayerIOChannel.ServerEndpointMessage()));
                            } else {
                                throw new MessageStreamException.InvalidWireTypeException(3, "Endpoints");
                            }
                            break;
                        default:
                            reader.Skip(fieldNumber, wireType);
                            break;
                    }
                }
            }

            /// <summary>
            /// Same pattern as the other size methods: one key byte per present string or endpoint,
            /// plus its encoded size, cached against the reference-compared token.
            /// </summary>
            public int CalculateSize(object sizeCacheId) {
                if (cachedSizeId == sizeCacheId) return cachedSize;
                int size = 0;
                if (RoomId != null) {
                    size += 1 + BytesSizeExtensions.GetStringSize(RoomId);
                }
                if (JoinKey != null) {
                    size += 1 + BytesSizeExtensions.GetStringSize(JoinKey);
                }
                if (this.Endpoints != null) {
                    int __i = 0;
                    int length = this.Endpoints.Count;
                    PlayerIOChannel.ServerEndpointMessage message;
                    while (__i < length) {
                        if ((message = this.Endpoints[__i]) != null) {
                            size += 1 + BytesSizeExtensions.GetMessageSize(message, sizeCacheId);
                        }
                        ++__i;
                    }
                }
                cachedSizeId = sizeCacheId;
                cachedSize = size;
                return size;
            }
            object cachedSizeId = null;
            int cachedSize = 0;
        }

        /// <summary>
        /// Same pattern as ListRoomsCall, but it sends method 27 with CreateJoinRoomArgs, and the
        /// subclass's Convert shapes CreateJoinRoomOutput into T.
        /// </summary>
        public abstract class CreateJoinRoomCall<T> {
            public PlayerIOChannel Channel;
            Callback<T> onSuccess;
            bool inUse = false;
            public string RoomId;
            public string RoomType;
            /// <summary>
            /// Sent only when true; false leaves field 3 out of the request.
            /// </summary>
            public bool Visible;
            public Dictionary<string, string> RoomData;
            public Dictionary<string, string> JoinData;
            public bool IsDevRoom;

            public abstract T Convert(PlayerIOChannel.CreateJoinRoomOutput output);
            public T Call() {
                // Both dictionaries are converted separately into their own lists. A null or empty
                // dictionary yields whatever Converters.Convert returns, and Serialize sends
                // nothing for a null list.
                return Convert(Channel.Call<CreateJoinRoomArgs, CreateJoinRoomOutput, PlayerIOError>(27, new CreateJoinRoomArgs {
                    RoomId = RoomId,
                    RoomType = RoomType,
                    Visible = Visible,
                    RoomData = Converters.Convert(RoomData),
                    JoinData = Converters.Convert(JoinData),
                    IsDevRoom = IsDevRoom
                }));
            }
            /// <summary>
            /// Same one-shot guard and callback routing as ListRoomsCall.CallAsync. inUse is set
            /// before the channel call, so the instance stays marked even if that call throws.
            /// </summary>
            public void CallAsync(Callback<T> onSuccess, Callback<PlayerIOError> onError) {
                if (!this.inUse) {
                    this.inUse = true;
                    this.onSuccess = onSuccess;
                    Channel.Call<CreateJoinRoomArgs, CreateJoinRoomOutput, PlayerIOError>(27, new CreateJoinRoomArgs {
                        RoomId = RoomId,
                        RoomType = RoomType,
                        Visible = Visible,
                        RoomData = Converters.Convert(RoomData),
                        JoinData = Converters.Convert(JoinData),
                        IsDevRoom = IsDevRoom
                    }, success, onError);
                } else {
                    throw new Exception("Caller already in use");
                }
            }
            /// <summary>
            /// Runs Convert on the reply, then calls the stored callback if it is not null.
            /// </summary>
            void success(PlayerIOChannel.CreateJoinRoomOutput output) {
                var __val = Convert(output);
                if (this.onSuccess != null) this.onSuccess(__val);
            }
        }

        public partial class SetupArguments : IMessage {
            /// <summary>
            /// Field numbers jump from 5 to 10 after Version. A reader matches on these numbers,
            /// not on the order of the properties.
            /// </summary>
            public string ClusterAccessKey{ get; set; }
            public bool IsDevelopmentServer{ get; set; }
            public List<int> Ports{ get; set; }
            public string MachineName{ get; set; }
            public string Version{ get; set; }
            public string MachineId{ get; set; }
            public string os{ get; set; }
            public string cpu{ get; set; }
            public uint cpuCores{ get; set; }
            public uint cpuLogicalCores{ get; set; }
            public uint cpuAddressWidth{ get; set; }
            public uint cpuMaxClockSpeed{ get; set; }
            public uint ramMegabytes{ get; set; }
            public uint ramSpeed{ get; set; }
            /// <summary>
            /// Writes each non-default property under its field number, omitting nulls, false and
            /// zero. Ports elements are written without a per-element check, since an int cannot be
            /// null, so every element, including 0, is sent.
            /// </summary>
            public void Serialize(ProtobufWriter writer, object sizeCacheId) {
                if (ClusterAccessKey != null) {
                    writer.WriteTag(1, WireType.LengthDelimited);
                    writer.WriteString(ClusterAccessKey);
                }
                if (IsDevelopmentServer != false) {
                    writer.WriteTag(2, WireType.Varint);
                    writer.WriteBool(IsDevelopmentServer);
                }
                if (this.Ports != null) {
                    int __i = 0;
                    int length = this.Ports.Count;
                    while (__i < length) {
                        // Each port is written as its own field-3 varint record rather than
                        // packed, so a null or empty list writes nothing at all.
                        int element = this.Ports[__i];
                        writer.WriteTag(3, WireType.Varint);
                        writer.WriteInt32(element);
                        ++__i;
                    }
                }
                if (MachineName != null) {
                    writer.WriteTag(4, WireType.LengthDelimited);
                    writer.WriteString(MachineName);
                }
                if (Version != null) {
                    writer.WriteTag(5, WireType.LengthDelimited);
                    writer.WriteString(Version);
                }
                if (MachineId != null) {
                    writer.WriteTag(10, WireType.LengthDelimited);
                    writer.WriteString(MachineId);
                }
                if (os != null) {
                    writer.WriteTag(11, WireType.LengthDelimited);
                    writer.WriteString(os);
                }
                if (cpu != null) {
                    writer.WriteTag(12, WireType.LengthDelimited);
                    writer.WriteString(cpu);
                }
                // The uint fields use WriteUInt32 and are skipped when 0, so a reader cannot tell
                // an unset count from a real zero.
                if (cpuCores != (uint) 0) {
                    writer.WriteTag(13, WireType.Varint);
                    writer.WriteUInt32(cpuCores);
                }
                if (cpuLogicalCores != (uint) 0) {
                    writer.WriteTag(14, WireType.Varint);
                    writer.WriteUInt32(cpuLogicalCores);
                }
                if (cpuAddressWidth != (uint) 0) {
                    writer.WriteTag(15, WireType.Varint);
                    writer.WriteUInt32(cpuAddressWidth);
                }
                // From field 16 on, the key (16 << 3) | 0 = 128 no longer fits in one varint byte.
                // These keys therefore take two bytes, unlike the one-byte keys for fields 1 to
                // 15, and any size count for this message has to allow for that.
                if (cpuMaxClockSpeed != (uint) 0) {
                    writer.WriteTag(16, WireType.Varint);
                    writer.WriteUInt32(cpuMaxClockSpeed);
                }
                if (ramMegabytes != (uint) 0) {
                    writer.WriteTag(17, WireType.Varint);
                    writer.WriteUInt32(ramMegabytes);
                }
                if (ramSpeed != (uint) 0) {
                    writer.WriteTag(18, WireType.Varint);
                    writer.WriteUInt32(ramSpeed);
                }
            }
        }
    }
}
