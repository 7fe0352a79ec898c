/*
 * Defines protocol-buffer-style messages for typed property values, array updates, id lists and
 * amount-with-reason requests. It also defines three abstract call helpers that send those
 * messages through a PlayerIOChannel and turn the replies into a type chosen by a subclass. Each
 * message writes a field only when it differs from its default. Each reads fields back in any
 * order, skips unknown ones, and caches its computed size against a token object. Value holds
 * lists of ArrayUpdate and PropertyUpdate, and ArrayUpdate holds a Value, so sizing and writing
 * recurse through that tree and pass the same token down. The call helpers copy their public
 * fields into a fresh argument message, pass it to Channel.Call with a fixed number, and run the
 * subclass's Convert on the reply.
 */
#pragma warning disable 1591


#region Designer generated code


using System;
using System.Collections.Generic;
using PlayerIOClient.Internal.MPB;
namespace PlayerIOClient.Internal {
    public abstract partial class PlayerIOChannel
    {
        public partial class PropertyUpdate : IMessage
        {
            /// <summary>
            /// Token of the last CalculateSize pass. It is compared by reference, so a stored size
            /// is reused only when the very same object is passed again.
            /// </summary>
            private object cachedSizeId = null;
            private int cachedSize = 0;

            /// <summary>
            /// Adds Name as string field 1 and Value as nested message field 2, skipping whichever
            /// is null. It forwards the same token so the nested Value caches its own size under
            /// it, and stores the total with the token before returning.
            /// </summary>
            public int CalculateSize(object sizeCacheId)
            {
                // A repeat call with the same token returns the stored size without looking at the
                // properties again. Properties changed after sizing are not reflected until a
                // different token object is passed.
                if (cachedSizeId == sizeCacheId)
                    return cachedSize;

                int size = 0;
                if (Name != null)
                    size += ProtocolParser.GetTagSize(1) + ProtocolParser.GetStringSize(Name);
                if (Value != null)
                    size += ProtocolParser.GetTagSize(2) + ProtocolParser.GetMessageSize(Value, sizeCacheId);

                cachedSizeId = sizeCacheId;
                cachedSize = size;
                return size;
            }

        }

        /// <summary>
        /// A tagged property value. ValueType says which kind it carries and the scalar properties
        /// hold the payload. The two lists let a value contain array elements and named object
        /// properties, and each of those carries its own Value.
        /// </summary>
        public class Value : IMessage
        {
            public PlayerIOChannel.PropertyType ValueType { get; set; }
            public string String { get; set; }

            public int Int { get; set; }

            public uint UInt { get; set; }

            public long Long { get; set; }

            public bool Bool { get; set; }

            public float Float { get; set; }

            public double Double { get; set; }

            public byte[] ByteArray { get; set; }

            public long DateTime { get; set; }

            public List<PlayerIOChannel.ArrayUpdate> ArrayProperties { get; set; }

            public List<PlayerIOChannel.PropertyUpdate> ObjectProperties { get; set; }

            /// <summary>
            /// Writes fields 1 through 12 in numeric order, each only when it is away from its
            /// default, using the wire type Deserialize expects for that field. The conditions here
            /// must stay identical to those in CalculateSize, or the computed size will not match
            /// the bytes written.
            /// </summary>
            public void Serialize(IWriter writer, object sizeCacheId)
            {
                // ValueType is omitted when it equals PropertyType.String. A reader that finds no
                // field 1 leaves ValueType at whatever the fresh object held.
                if (ValueType != PlayerIOChannel.PropertyType.String)
                {
                    writer.WriteTag(1, WireType.Varint);
                    writer.WriteInt32((int)ValueType);
                }
                if (String != null)
                {
                    writer.WriteTag(2, WireType.LengthDelimited);
                    writer.WriteString(String);
                }
                // Zero numbers are not written, so a Value whose Int is 0 reads back the same as
                // one whose Int was never set; the same holds for UInt, Long and DateTime.
                if (Int != 0)
                {
                    writer.WriteTag(3, WireType.Varint);
                    writer.WriteInt32(Int);
                }
                if (UInt != 0)
                {
                    writer.WriteTag(4, WireType.Varint);
                    writer.WriteUInt32(UInt);
                }
                if (Long != 0)
                {
                    writer.WriteTag(5, WireType.Varint);
                    writer.WriteInt64(Long);
                }
                // Only true is written; false is the default and needs no field.
                if (Bool)
                {
                    writer.WriteTag(6, WireType.Varint);
                    writer.WriteBool(Bool);
                }
                // This uses floating equality, so negative zero counts as zero and is omitted,
                // while NaN compares unequal to 0 and is written.
                if (Float != 0)
                {
                    writer.WriteTag(7, WireType.Fixed32);
                    writer.WriteFloat(Float);
                }
                if (Double != 0)
                {
                    writer.WriteTag(8, WireType.Fixed64);
                    writer.WriteDouble(Double);
                }
                // The test is for null, not length, so an empty array is still written as a field
                // 9 entry and reads back as an empty array.
                if (ByteArray != null)
                {
                    writer.WriteTag(9, WireType.LengthDelimited);
                    writer.WriteBytes(ByteArray);
                }
                if (DateTime != 0)
                {
                    writer.WriteTag(10, WireType.Varint);
                    writer.WriteInt64(DateTime);
                }
                // Each non-null element gets its own field 11 entry and null elements are skipped.
                // For example, a list [a, null, b] writes two entries and reads back as a
                // two-element list.
                if (ArrayProperties != null)
                    foreach (var item in ArrayProperties)
                        if (item != null)
                        {
                            writer.WriteTag(11, WireType.LengthDelimited);
                            writer.WriteMessage(item, sizeCacheId);
                        }
                // Object properties go out as repeated field 12 entries under the same
                // null-skipping rule. The token is passed down so each nested PropertyUpdate is
                // sized under it.
                if (ObjectProperties != null)
                    foreach (var item in ObjectProperties)
                        if (item != null)
                        {
                            writer.WriteTag(12, WireType.LengthDelimited);
                            writer.WriteMessage(item, sizeCacheId);
                        }
            }

            /// <summary>
            /// Reads headers until the reader reports none are left, dispatching on field number.
            /// Fields may arrive in any order, and a singular field seen twice keeps the last value
            /// read. Each recognised field must carry the wire type Serialize uses for it;
            /// otherwise InvalidProtocolDataException is thrown with that field's number and name.
            /// </summary>
            public void Deserialize(IReader reader)
            {
                int field;
                WireType wire;
                // ReadHeader returns false once the message ends, so an empty payload leaves every
                // property at its initial value.
                while (reader.ReadHeader(out field, out wire))
                {
                    switch (field)
                    {
                        case 1:
                            if (wire == WireType.Varint)
                                ValueType = (PlayerIOChannel.PropertyType)reader.ReadInt32();
                            else
                                throw new MessageProtocol.InvalidProtocolDataException(1, "ValueType");
                            break;
                        case 2:
                            if (wire == WireType.LengthDelimited)
                                String = reader.ReadString();
                            else
                                throw new MessageProtocol.InvalidProtocolDataException(2, "String");
                            break;
                        case 3:
                            if (wire == WireType.Varint)
                                Int = reader.ReadInt32();
                            else
                                throw new MessageProtocol.InvalidProtocolDataException(3, "Int");
                            break;
                        case 4:
                            if (wire == WireType.Varint)
                                UInt = reader.ReadUInt32();
                            else
                                throw new MessageProtocol.InvalidProtocolDataException(4, "UInt");
                            break;
                        case 5:
                            if (wire == WireType.Varint)
                                Long = reader.ReadInt64();
                            else
                                throw new MessageProtocol.InvalidProtocolDataException(5, "Long");
                            break;
                        case 6:
                            if (wire == WireType.Varint)
                                Bool = reader.ReadBool();
                            else
                                throw new MessageProtocol.InvalidProtocolDataException(6, "Bool");
                            break;
                        case 7:
                            if (wire == WireType.Fixed32)
                                Float = reader.ReadFloat();
                            else
                                throw new MessageProtocol.InvalidProtocolDataException(7, "Float");
                            break;
                        case 8:
                            if (wire == WireType.Fixed64)
                                Double = reader.ReadDouble();
                            else
                                throw new MessageProtocol.InvalidProtocolDataException(8, "Double");
                            break;
                        case 9:
                            if (wire == WireType.LengthDelimited)
                                ByteArray = reader.ReadBytes();
                            else
                                throw new MessageProtocol.InvalidProtocolDataException(9, "ByteArray");
                            break;
                        case 10:
                            if (wire == WireType.Varint)
                                DateTime = reader.ReadInt64();
                            else
                                throw new MessageProtocol.InvalidProtocolDataException(10, "DateTime");
                            break;
                        case 11:
                            // The list is created on the first matching entry and then appended
                            // to. If no entries arrive the list stays null rather than empty, and
                            // reading into an object whose list already holds items adds to it.
                            if (wire == WireType.LengthDelimited)
                            {
                                if (ArrayProperties == null)
                                    ArrayProperties = new List<PlayerIOChannel.ArrayUpdate>();
                                // Each entry is read into a new ArrayUpdate, which in turn reads
                                // its nested Value, so nesting depth follows the data.
                                ArrayProperties.Add(reader.ReadMessage<PlayerIOChannel.ArrayUpdate>(new PlayerIOChannel.ArrayUpdate()));
                            }
                            else
                                throw new MessageProtocol.InvalidProtocolDataException(11, "ArrayProperties");
                            break;
                        case 12:
                            if (wire == WireType.LengthDelimited)
                            {
                                if (ObjectProperties == null)
                                    ObjectProperties = new List<PlayerIOChannel.PropertyUpdate>();
                                ObjectProperties.Add(reader.ReadMessage<PlayerIOChannel.PropertyUpdate>(new PlayerIOChannel.PropertyUpdate()));
                            }
                            else
                                throw new MessageProtocol.InvalidProtocolDataException(12, "ObjectProperties");
                            break;
                        // Unknown field numbers are skipped by wire type instead of failing, so
                        // data carrying extra fields still loads.
                        default:
                            reader.Skip(field, wire);
                            break;
                    }
                }
            }

            /// <summary>
            /// Last computed size and the token it belongs to, used the same way as in
            /// PropertyUpdate.
            /// </summary>
            private object cachedSizeId = null;
            private int cachedSize = 0;

            /// <summary>
            /// Sums tag size plus payload size for every field Serialize would write, under the
            /// same conditions. For example, a Value with ValueType left at String, a non-null
            /// String and Bool true counts only fields 2 and 6. Each list entry adds its tag plus
            /// its own message size, computed under the same token.
            /// </summary>
            public int CalculateSize(object sizeCacheId)
            {
                if (cachedSizeId == sizeCacheId)
                    return cachedSize;

                int size = 0;
                if (ValueType != PlayerIOChannel.PropertyType.String)
                    size += ProtocolParser.GetTagSize(1) + ProtocolParser.GetInt32Size((int)ValueType);
                if (String != null)
                    size += ProtocolParser.GetTagSize(2) + ProtocolParser.GetStringSize(String);
                if (Int != 0)
                    size += ProtocolParser.GetTagSize(3) + ProtocolParser.GetInt32Size(Int);
                if (UInt != 0)
                    size += ProtocolParser.GetTagSize(4) + ProtocolParser.GetUInt32Size(UInt);
                if (Long != 0)
                    size += ProtocolParser.GetTagSize(5) + ProtocolParser.GetInt64Size(Long);
                if (Bool)
                    size += ProtocolParser.GetTagSize(6) + ProtocolParser.GetBoolSize(Bool);
                if (Float != 0)
                    size += ProtocolParser.GetTagSize(7) + ProtocolParser.GetFloatSize(Float);
                if (Double != 0)
                    size += ProtocolParser.GetTagSize(8) + ProtocolParser.GetDoubleSize(Double);
                if (ByteArray != null)
                    size += ProtocolParser.GetTagSize(9) + ProtocolParser.GetBytesSize(ByteArray);
                if (DateTime != 0)
                    size += ProtocolParser.GetTagSize(10) + ProtocolParser.GetInt64Size(DateTime);
                if (ArrayProperties != null)
                    foreach (var item in ArrayProperties)
                        if (item != null)
                            size += ProtocolParser.GetTagSize(11) + ProtocolParser.GetMessageSize(item, sizeCacheId);
                if (ObjectProperties != null)
                    foreach (var item in ObjectProperties)
                        if (item != null)
                            size += ProtocolParser.GetTagSize(12) + ProtocolParser.GetMessageSize(item, sizeCacheId);

                // The total is cached only after the whole sum, and by then the nested items have
                // already cached their own sizes under this token.
                cachedSizeId = sizeCacheId;
                cachedSize = size;
                return size;
            }

        }

        /// <summary>
        /// Pairs a position with the Value stored there. Index 0 is not written and reads back as 0
        /// because the property starts at 0.
        /// </summary>
        public class ArrayUpdate : IMessage
        {
            public int Index { get; set; }

            public PlayerIOChannel.Value Value { get; set; }

            /// <summary>
            /// Writes Index as varint field 1 when nonzero and Value as a nested message in field 2
            /// when non-null, passing the token on.
            /// </summary>
            public void Serialize(IWriter writer, object sizeCacheId)
            {
                if (Index != 0)
                {
                    writer.WriteTag(1, WireType.Varint);
                    writer.WriteInt32(Index);
                }
                if (Value != null)
                {
                    writer.WriteTag(2, WireType.LengthDelimited);
                    writer.WriteMessage(Value, sizeCacheId);
                }
            }

            /// <summary>
            /// Works like Value.Deserialize. A Varint field 1 sets Index, a LengthDelimited field 2
            /// reads a fresh Value that replaces any earlier one, a wrong wire type throws, and
            /// unknown fields are skipped.
            /// </summary>
            public void Deserialize(IReader reader)
            {
                int field;
                WireType wire;
                while (reader.ReadHeader(out field, out wire))
                {
                    switch (field)
                    {
                        case 1:
                            if (wire == WireType.Varint)
                                Index = reader.ReadInt32();
                            else
                                throw new MessageProtocol.InvalidProtocolDataException(1, "Index");
                            break;
                        case 2:
                            if (wire == WireType.LengthDelimited)
                                Value = reader.ReadMessage<PlayerIOChannel.Value>(new PlayerIOChannel.Value());
                            else
                                throw new MessageProtocol.InvalidProtocolDataException(2, "Value");
                            break;
                        default:
                            reader.Skip(field, wire);
                            break;
                    }
                }
            }

            private object cachedSizeId = null;
            private int cachedSize = 0;

            /// <summary>
            /// For example, Index 3 with a Value counts tag 1 plus the varint size of 3, then tag 2
            /// plus the nested Value's size. Index 0 with a null Value gives 0.
            /// </summary>
            public int CalculateSize(object sizeCacheId)
            {
                if (cachedSizeId == sizeCacheId)
                    return cachedSize;

                int size = 0;
                if (Index != 0)
                    size += ProtocolParser.GetTagSize(1) + ProtocolParser.GetInt32Size(Index);
                if (Value != null)
                    size += ProtocolParser.GetTagSize(2) + ProtocolParser.GetMessageSize(Value, sizeCacheId);

                cachedSizeId = sizeCacheId;
                cachedSize = size;
                return size;
            }

        }

        /// <summary>
        /// Base for a request that sends LastVersion in a PayVaultRefreshArgs under number 163 and
        /// turns the PayVaultRefreshOutput reply into T through the subclass's Convert. Channel
        /// must be assigned before either call method is used.
        /// </summary>
        public abstract class LastVersionCall<T>
        {
            public PlayerIOChannel Channel;
            private Callback<T> onSuccess;
            public string LastVersion;

            public abstract T Convert(PlayerIOChannel.PayVaultRefreshOutput output);

            /// <summary>
            /// The synchronous path feeds the reply returned by Channel.Call straight into Convert.
            /// It neither checks nor sets inUse, so one instance can use it repeatedly.
            /// </summary>
            public T Call()
            {
                return Convert(Channel.Call<PlayerIOChannel.PayVaultRefreshArgs, PlayerIOChannel.PayVaultRefreshOutput, PlayerIOError>(163, new PlayerIOChannel.PayVaultRefreshArgs { LastVersion = LastVersion }));
            }

            /// <summary>
            /// Builds the argument message from LastVersion at the moment of the call, remembers
            /// onSuccess, and routes the reply through the private success method. onError goes to
            /// the channel directly, so errors never pass through Convert.
            /// </summary>
            public void CallAsync(Callback<T> onSuccess, Callback<PlayerIOError> onError)
            {
                // This class never clears inUse, so each instance accepts a single CallAsync. Any
                // later one throws, even after the first has completed.
                if (!inUse)
                {
                    inUse = true;
                    this.onSuccess = onSuccess;
                    Channel.Call<PlayerIOChannel.PayVaultRefreshArgs, PlayerIOChannel.PayVaultRefreshOutput, PlayerIOError>(163, new PlayerIOChannel.PayVaultRefreshArgs { LastVersion = LastVersion }, success, onError);
                }
                else
                    throw new Exception("Caller already in use");
            }

            private bool inUse = false;

            /// <summary>
            /// Convert runs even when onSuccess is null; the converted result is then passed on
            /// only if a callback was given.
            /// </summary>
            private void success(PlayerIOChannel.PayVaultRefreshOutput output)
            {
                T message = Convert(output);
                if (onSuccess != null)
                    onSuccess(message);
            }
		}

        /// <summary>
        /// Carries a list of id strings as repeated string field 1. Null entries are dropped when
        /// writing and sizing, and a null or empty list writes nothing, which reads back as a null
        /// Ids list.
        /// </summary>
        public class IdsArgs : IMessage
        {
            public List<string> Ids { get; set; }

            public void Serialize(IWriter writer, object sizeCacheId)
            {
                if (Ids != null)
                    foreach (var item in Ids)
                        if (item != null)
                        {
                            writer.WriteTag(1, WireType.LengthDelimited);
                            writer.WriteString(item);
                        }
            }

            /// <summary>
            /// Each LengthDelimited field 1 appends one string, creating the list on first use; any
            /// other wire type on field 1 throws, and other fields are skipped.
            /// </summary>
            public void Deserialize(IReader reader)
            {
                int field;
                WireType wire;
                while (reader.ReadHeader(out field, out wire))
                {
                    switch (field)
                    {
                        case 1:
                            if (wire == WireType.LengthDelimited)
                            {
                                if (Ids == null)
                                    Ids = new List<string>();
                                Ids.Add(reader.ReadString());
                            }
                            else
                                throw new MessageProtocol.InvalidProtocolDataException(1, "Ids");
                            break;
                        default:
                            reader.Skip(field, wire);
                            break;
                    }
                }
            }

            private object cachedSizeId = null;
            private int cachedSize = 0;

            /// <summary>
            /// For example, Ids ["a", null, "bc"] counts two field 1 entries, each its tag size
            /// plus its string size; the null is left out, just as in Serialize.
            /// </summary>
            public int CalculateSize(object sizeCacheId)
            {
                if (cachedSizeId == sizeCacheId)
                    return cachedSize;

                int size = 0;
                if (Ids != null)
                    foreach (var item in Ids)
                        if (item != null)
                            size += ProtocolParser.GetTagSize(1) + ProtocolParser.GetStringSize(item);

                cachedSizeId = sizeCacheId;
                cachedSize = size;
                return size;
            }

        }

        /// <summary>
        /// A reply holding one PayVaultContents as nested message field 1. A null VaultContents
        /// writes nothing, and when the field is missing it stays null after reading.
        /// </summary>
        public class IdsOutput : IMessage
        {
            public PlayerIOChannel.PayVaultContents VaultContents { get; set; }

            public void Serialize(IWriter writer, object sizeCacheId)
            {
                if (VaultContents != null)
                {
                    writer.WriteTag(1, WireType.LengthDelimited);
                    writer.WriteMessage(VaultContents, sizeCacheId);
                }
            }

            public void Deserialize(IReader reader)
            {
                int field;
                WireType wire;
                while (reader.ReadHeader(out field, out wire))
                {
                    switch (field)
                    {
                        case 1:
                            if (wire == WireType.LengthDelimited)
                                VaultContents = reader.ReadMessage<PlayerIOChannel.PayVaultContents>(new PlayerIOChannel.PayVaultContents());
                            else
                                throw new MessageProtocol.InvalidProtocolDataException(1, "VaultContents");
                            break;
                        default:
                            reader.Skip(field, wire);
                            break;
                    }
                }
            }

            private object cachedSizeId = null;
            private int cachedSize = 0;

            /// <summary>
            /// Counts field 1 only when VaultContents is set and forwards the token so the nested
            /// contents cache their own size.
            /// </summary>
            public int CalculateSize(object sizeCacheId)
            {
                if (cachedSizeId == sizeCacheId)
                    return cachedSize;

                int size = 0;
                if (VaultContents != null)
                    size += ProtocolParser.GetTagSize(1) + ProtocolParser.GetMessageSize(VaultContents, sizeCacheId);

                cachedSizeId = sizeCacheId;
                cachedSize = size;
                return size;
            }

        }

        /// <summary>
        /// Follows the same pattern as LastVersionCall, but sends the Ids list under number 166 and
        /// converts an IdsOutput. A new IdsArgs is built on each call around the current Ids
        /// reference.
        /// </summary>
        public abstract class IdsCall<T>
        {
            public PlayerIOChannel Channel;
            private Callback<T> onSuccess;
            public List<string> Ids;

            public abstract T Convert(PlayerIOChannel.IdsOutput output);

            public T Call()
            {
                return Convert(Channel.Call<PlayerIOChannel.IdsArgs, PlayerIOChannel.IdsOutput, PlayerIOError>(166, new PlayerIOChannel.IdsArgs { Ids = Ids }));
            }

            /// <summary>
            /// Single use, like the other call helpers: inUse is set here and never cleared, so a
            /// second CallAsync on this instance throws.
            /// </summary>
            public void CallAsync(Callback<T> onSuccess, Callback<PlayerIOError> onError)
            {
                if (!inUse)
                {
                    inUse = true;
                    this.onSuccess = onSuccess;
                    Channel.Call<PlayerIOChannel.IdsArgs, PlayerIOChannel.IdsOutput, PlayerIOError>(166, new PlayerIOChannel.IdsArgs { Ids = Ids }, success, onError);
                }
                else
                    throw new Exception("Caller already in use");
            }

            private bool inUse = false;

            /// <summary>
            /// Converts the reply before checking for a callback, then hands the result to
            /// onSuccess if one was given.
            /// </summary>
            private void success(PlayerIOChannel.IdsOutput output)
            {
                T message = Convert(output);
                if (onSuccess != null)
                    onSuccess(message);
            }
		}

        /// <summary>
        /// Amount is written as unsigned varint field 1 only when nonzero, and Reason as string
        /// field 2 only when not null. An empty Reason is still written because the test is for
        /// null.
        /// </summary>
        public class AmountReasonArgs : IMessage
        {
            public uint Amount { get; set; }

            public string Reason { get; set; }

            public void Serialize(IWriter writer, object sizeCacheId)
            {
                if (Amount != 0)
                {
                    writer.WriteTag(1, WireType.Varint);
                    writer.WriteUInt32(Amount);
                }
                if (Reason != null)
                {
                    writer.WriteTag(2, WireType.LengthDelimited);
                    writer.WriteString(Reason);
                }
            }

            /// <summary>
            /// A Varint field 1 sets Amount, a LengthDelimited field 2 sets Reason, a mismatched
            /// wire type on either throws, and other fields are skipped.
            /// </summary>
            public void Deserialize(IReader reader)
            {
                int field;
                WireType wire;
                while (reader.ReadHeader(out field, out wire))
                {
                    switch (field)
                    {
                        case 1:
                            if (wire == WireType.Varint)
                                Amount = reader.ReadUInt32();
                            else
                                throw new MessageProtocol.InvalidProtocolDataException(1, "Amount");
                            break;
                        case 2:
                            if (wire == WireType.LengthDelimited)
                                Reason = reader.ReadString();
                            else
                                throw new MessageProtocol.InvalidProtocolDataException(2, "Reason");
                            break;
                        default:
                            reader.Skip(field, wire);
                            break;
                    }
                }
            }

            private object cachedSizeId = null;
            private int cachedSize = 0;

            /// <summary>
            /// For example, Amount 0 with Reason null gives size 0, and Serialize then writes no
            /// bytes. Amount 5 with Reason "x" counts both fields.
            /// </summary>
            public int CalculateSize(object sizeCacheId)
            {
                if (cachedSizeId == sizeCacheId)
                    return cachedSize;

                int size = 0;
                if (Amount != 0)
                    size += ProtocolParser.GetTagSize(1) + ProtocolParser.GetUInt32Size(Amount);
                if (Reason != null)
                    size += ProtocolParser.GetTagSize(2) + ProtocolParser.GetStringSize(Reason);

                cachedSizeId = sizeCacheId;
                cachedSize = size;
                return size;
            }

        }

        /// <summary>
        /// Same shape as IdsOutput: one optional PayVaultContents in nested field 1, left null when
        /// absent.
        /// </summary>
        public class AmountReasonOutput : IMessage
        {
            public PlayerIOChannel.PayVaultContents VaultContents { get; set; }

            public void Serialize(IWriter writer, object sizeCacheId)
            {
                if (VaultContents != null)
                {
                    writer.WriteTag(1, WireType.LengthDelimited);
                    writer.WriteMessage(VaultContents, sizeCacheId);
                }
            }

            public void Deserialize(IReader reader)
            {
                int field;
                WireType wire;
                while (reader.ReadHeader(out field, out wire))
                {
                    switch (field)
                    {
                        case 1:
                            if (wire == WireType.LengthDelimited)
                                VaultContents = reader.ReadMessage<PlayerIOChannel.PayVaultContents>(new PlayerIOChannel.PayVaultContents());
                            else
                                throw new MessageProtocol.InvalidProtocolDataException(1, "VaultContents");
                            break;
                        default:
                            reader.Skip(field, wire);
                            break;
                    }
                }
            }

            private object cachedSizeId = null;
            private int cachedSize = 0;

            public int CalculateSize(object sizeCacheId)
            {
                if (cachedSizeId == sizeCacheId)
                    return cachedSize;

                int size = 0;
                if (VaultContents != null)
                    size += ProtocolParser.GetTagSize(1) + ProtocolParser.GetMessageSize(VaultContents, sizeCacheId);

                cachedSizeId = sizeCacheId;
                cachedSize = size;
                return size;
            }

        }

        /// <summary>
        /// Sends Amount and Reason under number 169 and converts the AmountReasonOutput reply. Both
        /// public fields are copied into a new AmountReasonArgs at each call, so changing them
        /// after a call has been issued does not alter that request.
        /// </summary>
        public abstract class AmountReasonCall<T>
        {
            public PlayerIOChannel Channel;
            private Callback<T> onSuccess;
            public uint Amount;
            public string Reason;

            public abstract T Convert(PlayerIOChannel.AmountReasonOutput output);

            public T Call()
            {
                return Convert(Channel.Call<PlayerIOChannel.AmountReasonArgs, PlayerIOChannel.AmountReasonOutput, PlayerIOError>(169, new PlayerIOChannel.AmountReasonArgs { Amount = Amount, Reason = Reason }));
            }

            /// <summary>
            /// Single use: once inUse is set, a further CallAsync on this instance throws, while
            /// the synchronous Call stays usable.
            /// </summary>
            public void CallAsync(Callback<T> onSuccess, Callback<PlayerIOError> onError)
            {
                if (!inUse)
                {
                    inUse = true;
                    this.onSuccess = onSuccess;
                    Channel.Call<PlayerIOChannel.AmountReasonArgs, PlayerIOChannel.AmountReasonOutput, PlayerIOError>(169, new PlayerIOChannel.AmountReasonArgs { Amount = Amount, Reason = Reason }, success, onError);
                }
                else
                    throw new Exception("Caller already in use");
            }

            private bool inUse = false;

            /// <summary>
            /// Runs Convert on the reply first, then passes the result to onSuccess only if one was
            /// supplied.
            /// </summary>
            private void success(PlayerIOChannel.AmountReasonOutput output)
            {
                T message = Convert(output);
                if (onSuccess != null)
                    onSuccess(message);
            }
		}

        public partial class PayVaultDebitArgs : IMessage
        {
            public uint Amount { get; set; }

            public string Reason { get; set; }
        }
    }

}




#endregion
