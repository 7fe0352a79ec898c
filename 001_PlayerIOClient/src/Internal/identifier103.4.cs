using System;
using System.Collections.Generic;
using PlayerIOClient.Internal.MPB;

namespace PlayerIOClient.Internal {
    public abstract partial class identifier103 {
        public partial class identifier193 : IMessage {
            /// <summary>
            /// The cache is keyed on the identity of sizeCacheId, not on the field values. A new
            /// token object per serialization pass forces a recount. Reusing a token after changing
            /// the list returns the stale size.
            /// </summary>
            public int CalculateSize(object sizeCacheId) {
                if (cachedSizeId == sizeCacheId) return cachedSize;
                int size = 0;
                if (this.identifier194 != null) {
                    int __i = 0;
                    int length = this.identifier194.Count;
                    identifier195 message;
                    while (__i < length) {
                        if ((message = this.identifier194[__i]) != null) {
                            // Each element costs one tag byte plus its length-prefixed body. Null
                            // elements are skipped here and must also be skipped when writing, or
                            // the length prefix written by the parent will not match the bytes
                            // that follow.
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

        public class identifier195 : IMessage {
            public string identifier196{ get; set; }
            public string identifier197{ get; set; }
            public int identifier198{ get; set; }
            public List<identifier103.identifier119> identifier199{ get; set; }
            /// <summary>
            /// Defaults are never written: a null string, a zero count and an empty or null list
            /// all produce no bytes. An empty non-null string is still written. A reader that sees
            /// no tag keeps its own default, so leaving a field unset and setting it to the default
            /// read back the same way.
            /// </summary>
            public void Serialize(ProtobufWriter writer, object sizeCacheId) {
                if (identifier196 != null) {
                    writer.WriteTag(1, WireType.LengthDelimited);
                    writer.WriteString(identifier196);
                }
                if (identifier197 != null) {
                    writer.WriteTag(2, WireType.LengthDelimited);
                    writer.WriteString(identifier197);
                }
                // Zero is treated as "absent" and not sent, so a reader cannot tell an explicit 0
                // from an unset value.
                if (identifier198 != 0) {
                    writer.WriteTag(3, WireType.Varint);
                    writer.WriteInt32(identifier198);
                }
                // Each list element is written as its own tag-4 entry, so list order on the wire
                // follows list order here. Null entries are dropped, which shortens the list the
                // reader rebuilds.
                if (this.identifier199 != null) {
                    int __i = 0;
                    int length = this.identifier199.Count;
                    identifier103.identifier119 message;
                    while (__i < length) {
                        if ((message = this.identifier199[__i]) != null) {
                            writer.WriteTag(4, WireType.LengthDelimited);
                            writer.WriteMessage(message, sizeCacheId);
                        }
                        ++__i;
                    }
                }
            }

            /// <summary>
            /// The reader loops until ReadHeader reports no more headers. A scalar field that
            /// appears twice keeps the last value read. A known field number arriving with the
            /// wrong wire type aborts decoding with an exception naming that field. Field numbers
            /// here are the wire contract and must match the writer.
            /// </summary>
            public void Deserialize(ProtobufReader reader) {
                int fieldNumber;
                WireType wireType;
                while (reader.ReadHeader(out fieldNumber, out wireType)) {
                    switch (fieldNumber) {
                        case 1:
                            if (wireType == WireType.LengthDelimited) {
                                this.identifier196 = reader.ReadString();
                            } else {
                                throw new MessageStreamException.InvalidWireTypeException(1, "Id");
                            }
                            break;
                        case 2:
                            if (wireType == WireType.LengthDelimited) {
                                this.identifier197 = reader.ReadString();
                            } else {
                                throw new MessageStreamException.InvalidWireTypeException(2, "RoomType");
                            }
                            break;
                        case 3:
                            if (wireType == WireType.Varint) {
                                this.identifier198 = reader.ReadInt32();
                            } else {
                                throw new MessageStreamException.InvalidWireTypeException(3, "OnlineUsers");
                            }
                            break;
                        case 4:
                            if (wireType == WireType.LengthDelimited) {
                                // The list is created only when the first element arrives, so a
                                // message with no tag-4 entries leaves it null rather than empty.
                                // Every occurrence appends, so decoding into an already filled
                                // object adds to its existing list.
                                if (this.identifier199 == null) this.identifier199 = new List<identifier103.identifier119>();
                                this.identifier199.Add(reader.ReadMessage(new identifier103.identifier119()));
                            } else {
                                throw new MessageStreamException.InvalidWireTypeException(4, "RoomData");
                            }
                            break;
                        // Unknown field numbers are skipped rather than rejected, so messages
                        // carrying extra fields still decode.
                        default:
                            reader.Skip(fieldNumber, wireType);
                            break;
                    }
                }
            }

            /// <summary>
            /// This must count exactly what Serialize writes, using the same null, zero and false
            /// checks. The writer relies on it for length prefixes of nested messages. The fixed 1
            /// is the tag byte, which holds for field numbers up to 15.
            /// </summary>
            public int CalculateSize(object sizeCacheId) {
                if (cachedSizeId == sizeCacheId) return cachedSize;
                int size = 0;
                if (identifier196 != null) {
                    size += 1 + BytesSizeExtensions.GetStringSize(identifier196);
                }
                if (identifier197 != null) {
                    size += 1 + BytesSizeExtensions.GetStringSize(identifier197);
                }
                if (identifier198 != 0) {
                    size += 1 + BytesSizeExtensions.GetInt32Size(identifier198);
                }
                if (this.identifier199 != null) {
                    int __i = 0;
                    int length = this.identifier199.Count;
                    identifier103.identifier119 message;
                    while (__i < length) {
                        if ((message = this.identifier199[__i]) != null) {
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
        /// Request wrapper for call number 30. The public fields are copied into a fresh request
        /// each time a call is made, so changing them later does not alter a request already sent.
        /// </summary>
        public abstract class identifier200<T> {
            public identifier103 Channel;
            Callback<T> onSuccess;
            bool inUse = false;
            public string RoomType;
            public Dictionary<string, string> SearchCriteria;
            public int ResultLimit;
            public int ResultOffset;
            public bool OnlyDevRooms;

            public abstract T Convert(identifier103.identifier193 output);
            /// <summary>
            /// The blocking path does not check or set inUse. It can be called any number of times,
            /// including while an async call on the same instance is pending.
            /// </summary>
            public T Call() {
                // The dictionary is converted into the repeated message list expected on the wire.
                // Call and CallAsync must use the same call number and build the request
                // identically, or the two paths would send different requests.
                return Convert(Channel.Call<identifier187, identifier193, PlayerIOError>(30, new identifier187 {
                    identifier188 = RoomType,
                    identifier189 = identifier726.Convert(SearchCriteria),
                    identifier190 = ResultLimit,
                    identifier191 = ResultOffset,
                    identifier192 = OnlyDevRooms
                }));
            }
            /// <summary>
            /// An instance serves at most one async call. inUse is set here and never cleared, so a
            /// second CallAsync throws even after the first one has finished. Create a new caller
            /// for each async request.
            /// </summary>
            public void CallAsync(Callback<T> onSuccess, Callback<PlayerIOError> onError) {
                if (!this.inUse) {
                    // The flag is set before the request is sent. If Channel.Call throws
                    // synchronously, the instance stays marked as used.
                    this.inUse = true;
                    this.onSuccess = onSuccess;
                    Channel.Call<identifier187, identifier193, PlayerIOError>(30, new identifier187 {
                        identifier188 = RoomType,
                        identifier189 = identifier726.Convert(SearchCriteria),
                        identifier190 = ResultLimit,
                        identifier191 = ResultOffset,
                        identifier192 = OnlyDevRooms
                    }, success, onError);
                } else {
                    throw new Exception("Caller already in use");
                }
            }
            /// <summary>
            /// Convert runs even when no success callback was given. An exception from Convert
            /// escapes before the callback is invoked.
            /// </summary>
            void success(identifier103.identifier193 output) {
                var __val = Convert(output);
                if (this.onSuccess != null) this.onSuccess(__val);
            }
        }

        /// <summary>
        /// Request message whose fields 1–6 are read back in Deserialize below. The two lists share
        /// one element type but go out under different tags (4 and 5), and that tag is the only
        /// thing that keeps them apart on the wire.
        /// </summary>
        public class identifier201 : IMessage {
            public string identifier202{ get; set; }
            public string identifier203{ get; set; }
            public bool identifier204{ get; set; }
            public List<identifier103.identifier119> identifier205{ get; set; }
            public List<identifier103.identifier119> identifier206{ get; set; }
            public bool identifier207{ get; set; }
            public void Serialize(ProtobufWriter writer, object sizeCacheId) {
                if (identifier202 != null) {
                    writer.WriteTag(1, WireType.LengthDelimited);
                    writer.WriteString(identifier202);
                }
                if (identifier203 != null) {
                    writer.WriteTag(2, WireType.LengthDelimited);
                    writer.WriteString(identifier203);
                }
                // False is the default and is not sent. A reader missing tag 3 or tag 6 gets
                // false.
                if (identifier204 != false) {
                    writer.WriteTag(3, WireType.Varint);
                    writer.WriteBool(identifier204);
                }
                // One loop variable serves both lists. Each loop only reads it after assigning, so
                // sharing it is harmless.
                identifier103.identifier119 message;
                if (this.identifier205 != null) {
                    int __i = 0;
                    int length = this.identifier205.Count;
                    while (__i < length) {
                        if ((message = this.identifier205[__i]) != null) {
                            writer.WriteTag(4, WireType.LengthDelimited);
                            writer.WriteMessage(message, sizeCacheId);
                        }
                        ++__i;
                    }
                }
                if (this.identifier206 != null) {
                    int __i = 0;
                    int length = this.identifier206.Count;
                    while (__i < length) {
                        if ((message = this.identifier206[__i]) != null) {
                            writer.WriteTag(5, WireType.LengthDelimited);
                            writer.WriteMessage(message, sizeCacheId);
                        }
                        ++__i;
                    }
                }
                if (identifier207 != false) {
                    writer.WriteTag(6, WireType.Varint);
                    writer.WriteBool(identifier207);
                }
            }

            /// <summary>
            /// Lists 4 and 5 are filled independently. Elements with either tag may arrive
            /// interleaved, and each keeps its order within its own list.
            /// </summary>
            public void Deserialize(ProtobufReader reader) {
                int fieldNumber;
                WireType wireType;
                while (reader.ReadHeader(out fieldNumber, out wireType)) {
                    switch (fieldNumber) {
                        case 1:
                            if (wireType == WireType.LengthDelimited) {
                                this.identifier202 = reader.ReadString();
                            } else {
                                throw new MessageStreamException.InvalidWireTypeException(1, "RoomId");
                            }
                            break;
                        case 2:
                            if (wireType == WireType.LengthDelimited) {
                                this.identifier203 = reader.ReadString();
                            } else {
                                throw new MessageStreamException.InvalidWireTypeException(2, "RoomType");
                            }
                            break;
                        case 3:
                            if (wireType == WireType.Varint) {
                                this.identifier204 = reader.ReadBool();
                            } else {
                                throw new MessageStreamException.InvalidWireTypeException(3, "Visible");
                            }
                            break;
                        case 4:
                            if (wireType == WireType.LengthDelimited) {
                                if (this.identifier205 == null) this.identifier205 = new List<identifier103.identifier119>();
                                this.identifier205.Add(reader.ReadMessage(new identifier103.identifier119()));
                            } else {
                                throw new MessageStreamException.InvalidWireTypeException(4, "RoomData");
                            }
                            break;
                        case 5:
                            if (wireType == WireType.LengthDelimited) {
                                if (this.identifier206 == null) this.identifier206 = new List<identifier103.identifier119>();
                                this.identifier206.Add(reader.ReadMessage(new identifier103.identifier119()));
                            } else {
                                throw new MessageStreamException.InvalidWireTypeException(5, "JoinData");
                            }
                            break;
                        case 6:
                            if (wireType == WireType.Varint) {
                                this.identifier207 = reader.ReadBool();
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
            /// This must mirror Serialize term for term, including the shared null-element skip for
            /// both lists. Otherwise the enclosing length prefix is wrong.
            /// </summary>
            public int CalculateSize(object sizeCacheId) {
                if (cachedSizeId == sizeCacheId) return cachedSize;
                int size = 0;
                if (identifier202 != null) {
                    size += 1 + BytesSizeExtensions.GetStringSize(identifier202);
                }
                if (identifier203 != null) {
                    size += 1 + BytesSizeExtensions.GetStringSize(identifier203);
                }
                // A bool occupies one tag byte plus one value byte when true, and nothing when
                // false.
                if (identifier204 != false) {
                    size += 1 + BytesSizeExtensions.GetBoolSize(identifier204);
                }
                identifier103.identifier119 message;
                if (this.identifier205 != null) {
                    int __i = 0;
                    int length = this.identifier205.Count;
                    while (__i < length) {
                        if ((message = this.identifier205[__i]) != null) {
                            size += 1 + BytesSizeExtensions.GetMessageSize(message, sizeCacheId);
                        }
                        ++__i;
                    }
                }
                if (this.identifier206 != null) {
                    int __i = 0;
                    int length = this.identifier206.Count;
                    while (__i < length) {
                        if ((message = this.identifier206[__i]) != null) {
                            size += 1 + BytesSizeExtensions.GetMessageSize(message, sizeCacheId);
                        }
                        ++__i;
                    }
                }
                if (identifier207 != false) {
                    size += 1 + BytesSizeExtensions.GetBoolSize(identifier207);
                }
                cachedSizeId = sizeCacheId;
                cachedSize = size;
                return size;
            }
            object cachedSizeId = null;
            int cachedSize = 0;
        }

        /// <summary>
        /// Response message for call number 27. The endpoint list is rebuilt from repeated tag-3
        /// entries and stays null when the response contains none.
        /// </summary>
        public class identifier208 : IMessage {
            public string identifier209{ get; set; }
            public string identifier210{ get; set; }
            public List<identifier103.identifier183> identifier211{ get; set; }
            public void Serialize(ProtobufWriter writer, object sizeCacheId) {
                if (identifier209 != null) {
                    writer.WriteTag(1, WireType.LengthDelimited);
                    writer.WriteString(identifier209);
                }
                if (identifier210 != null) {
                    writer.WriteTag(2, WireType.LengthDelimited);
                    writer.WriteString(identifier210);
                }
                if (this.identifier211 != null) {
                    int __i = 0;
                    int length = this.identifier211.Count;
                    identifier103.identifier183 message;
                    while (__i < length) {
                        if ((message = this.identifier211[__i]) != null) {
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
                                this.identifier209 = reader.ReadString();
                            } else {
                                throw new MessageStreamException.InvalidWireTypeException(1, "RoomId");
                            }
                            break;
                        case 2:
                            if (wireType == WireType.LengthDelimited) {
                                this.identifier210 = reader.ReadString();
                            } else {
                                throw new MessageStreamException.InvalidWireTypeException(2, "JoinKey");
                            }
                            break;
                        case 3:
                            if (wireType == WireType.LengthDelimited) {
                                // This list is created lazily like the others, so callers must
                                // treat a null Endpoints list as "none received".
                                if (this.identifier211 == null) this.identifier211 = new List<identifier103.identifier183>();
                                this.identifier211.Add(reader.ReadMessage(new identifier103.identifier183()));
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
            /// The counted fields must stay in step with Serialize: two optional strings plus one
            /// tag byte and a sized body per non-null endpoint.
            /// </summary>
            public int CalculateSize(object sizeCacheId) {
                if (cachedSizeId == sizeCacheId) return cachedSize;
                int size = 0;
                if (identifier209 != null) {
                    size += 1 + BytesSizeExtensions.GetStringSize(identifier209);
                }
                if (identifier210 != null) {
                    size += 1 + BytesSizeExtensions.GetStringSize(identifier210);
                }
                if (this.identifier211 != null) {
                    int __i = 0;
                    int length = this.identifier211.Count;
                    identifier103.identifier183 message;
                    while (__i < length) {
                        if ((message = this.identifier211[__i]) != null) {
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
        /// Same single-use rule as the listing caller: CallAsync works once per instance, while the
        /// blocking Call is unrestricted.
        /// </summary>
        public abstract class identifier212<T> {
            public identifier103 Channel;
            Callback<T> onSuccess;
            bool inUse = false;
            public string RoomId;
            public string RoomType;
            public bool Visible;
            public Dictionary<string, string> RoomData;
            public Dictionary<string, string> JoinData;
            public bool IsDevRoom;

            public abstract T Convert(identifier103.identifier208 output);
            public T Call() {
                // Both dictionaries are converted separately into their own lists. A null or empty
                // dictionary yields whatever identifier726.Convert returns, and Serialize sends
                // nothing for a null list.
                return Convert(Channel.Call<identifier201, identifier208, PlayerIOError>(27, new identifier201 {
                    identifier202 = RoomId,
                    identifier203 = RoomType,
                    identifier204 = Visible,
                    identifier205 = identifier726.Convert(RoomData),
                    identifier206 = identifier726.Convert(JoinData),
                    identifier207 = IsDevRoom
                }));
            }
            public void CallAsync(Callback<T> onSuccess, Callback<PlayerIOError> onError) {
                if (!this.inUse) {
                    // The flag is set before the request goes out. A synchronous failure in
                    // Channel.Call leaves the instance unusable for further async calls.
                    this.inUse = true;
                    this.onSuccess = onSuccess;
                    Channel.Call<identifier201, identifier208, PlayerIOError>(27, new identifier201 {
                        identifier202 = RoomId,
                        identifier203 = RoomType,
                        identifier204 = Visible,
                        identifier205 = identifier726.Convert(RoomData),
                        identifier206 = identifier726.Convert(JoinData),
                        identifier207 = IsDevRoom
                    }, success, onError);
                } else {
                    throw new Exception("Caller already in use");
                }
            }
            /// <summary>
            /// The conversion happens before the optional callback, so it runs even when onSuccess
            /// is null.
            /// </summary>
            void success(identifier103.identifier208 output) {
                var __val = Convert(output);
                if (this.onSuccess != null) this.onSuccess(__val);
            }
        }

        public partial class SetupArguments : IMessage {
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
            public void Serialize(ProtobufWriter writer, object sizeCacheId) {
                if (ClusterAccessKey != null) {
                    writer.WriteTag(1, WireType.LengthDelimited);
                    writer.WriteString(ClusterAccessKey);
                }
                if (IsDevelopmentServer != false) {
                    writer.WriteTag(2, WireType.Varint);
                    writer.WriteBool(IsDevelopmentServer);
                }
                // Each integer is written with its own tag, one tag per element rather than a
                // single length-prefixed block. A null list writes nothing, while an empty list
                // also writes nothing.
                if (this.Ports != null) {
                    int __i = 0;
                    int length = this.Ports.Count;
                    while (__i < length) {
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
                // Field numbers jump from 5 to 10. These numbers are part of the wire contract and
                // must not be renumbered to close the gap.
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
                // Zero is the unsent default for every unsigned field below, so a reader sees an
                // explicit 0 and an unset value alike.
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
                // Field numbers from 16 upward no longer fit a one-byte tag. Any size count for
                // this message cannot assume a single tag byte for these fields.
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
