namespace PlayerIOClient.Internal {
public abstract partial class identifier103 {
    public partial class identifier392: PlayerIOClient.Internal.MPB.IMessage {
        /// <summary>
        /// Fields can arrive in any order and be repeated. A repeated string field keeps the last
        /// value read, and list fields collect every occurrence.
        /// </summary>
        public void Deserialize(PlayerIOClient.Internal.MPB.ProtobufReader reader)
        {
            int fieldNumber;
            PlayerIOClient.Internal.MPB.WireType wireType;
            // The loop reads headers until the reader reports no more fields. Unknown field
            // numbers go to Skip, so a sender that adds fields does not break this reader.
            while (reader.ReadHeader(out fieldNumber, out wireType)) {
                switch (fieldNumber) {
                    case 1:
                        // A known field number with an unexpected wire type throws instead of
                        // being skipped. The exception carries the field number and its name for
                        // diagnosis.
                        if (wireType == PlayerIOClient.Internal.MPB.WireType.LengthDelimited) {
                            this.identifier393 = reader.ReadString();
                        } else {
                            throw new PlayerIOClient.Internal.MPB.MessageStreamException.InvalidWireTypeException(1, "Provider");
                        }
                        break;
                    case 2:
                        if (wireType == PlayerIOClient.Internal.MPB.WireType.LengthDelimited) {
                            // The list is created only when the first element arrives. If the
                            // message has no field 2, the list stays null rather than empty.
                            if (((object)(this.identifier394) == (object)null)) {
                                this.identifier394 = new System.Collections.Generic.List<PlayerIOClient.Internal.identifier103.identifier119>();
                            }
                            this.identifier394.Add(reader.ReadMessage<PlayerIOClient.Internal.identifier103.identifier119>(new PlayerIOClient.Internal.identifier103.identifier119()));
                        } else {
                            throw new PlayerIOClient.Internal.MPB.MessageStreamException.InvalidWireTypeException(2, "ProviderArguments");
                        }
                        break;
                    default:
                        reader.Skip(fieldNumber, wireType);
                        break;
                }
            }
        }
        /// <summary>
        /// The cache key is compared by reference identity, not by value. Passing the same token
        /// again returns the stored size even if fields changed in between.
        /// </summary>
        private object cachedSizeId = null;
        private int cachedSize = 0;
        public int CalculateSize(object sizeCacheId)
        {
            // cachedSizeId starts as null, so a first call with a null token matches it. That call
            // returns 0 without measuring anything, which makes null an unusable token.
            if (object.ReferenceEquals(this.cachedSizeId, sizeCacheId)) {
                return cachedSize;
            }
            int sizeofMessage = 0;
            // A null string contributes nothing here, matching the writer, which emits no field
            // for it. An empty string is still counted and written.
            if ((this.identifier393 != null)) {
                sizeofMessage += (PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetTagSize(1) + PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetStringSize(this.identifier393));
            }
            if (((this.identifier394 != null) 
                        && (this.identifier394.Count > 0))) {
                // Null elements are skipped here exactly as the writer skips them. Otherwise the
                // computed size would disagree with the bytes actually written.
                foreach (PlayerIOClient.Internal.identifier103.identifier119 elem in this.identifier394) {
                    if ((elem != null)) {
                        sizeofMessage += (PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetTagSize(2) + PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetMessageSize(elem, sizeCacheId));
                    }
                }
            }
            // The result is stored against this token. Nested messages are measured with the same
            // token, so one serialization pass measures each message only once.
            this.cachedSizeId = sizeCacheId;
            this.cachedSize = sizeofMessage;
            return sizeofMessage;
        }
    }

    /// <summary>
    /// Response carrying a list of provider results and an optional single nested message.
    /// </summary>
    public class identifier395: PlayerIOClient.Internal.MPB.IMessage {
        private System.Collections.Generic.List<PlayerIOClient.Internal.identifier103.identifier119> providerResults;
        private PlayerIOClient.Internal.identifier103.identifier324 vaultContents;
        public System.Collections.Generic.List<PlayerIOClient.Internal.identifier103.identifier119> identifier396 {
            get {
                return this.providerResults;
            }
            set {
                this.providerResults = value;
            }
        }
        public PlayerIOClient.Internal.identifier103.identifier324 identifier397 {
            get {
                return this.vaultContents;
            }
            set {
                this.vaultContents = value;
            }
        }
        /// <summary>
        /// Writes fields in field-number order and omits empty or null fields. The byte count must
        /// equal what CalculateSize returns for the same token.
        /// </summary>
        public void Serialize(PlayerIOClient.Internal.MPB.ProtobufWriter writer, object sizeCacheId)
        {
            if (((this.identifier396 != null) 
                        && (this.identifier396.Count > 0))) {
                foreach (PlayerIOClient.Internal.identifier103.identifier119 elem in this.identifier396) {
                    if ((elem != null)) {
                        writer.WriteTag(1, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
                        writer.WriteMessage(elem, sizeCacheId);
                    }
                }
            }
            // The nested message is written only when it is present. After a round trip, an absent
            // value reads back as null.
            if ((this.identifier397 != null)) {
                writer.WriteTag(2, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
                writer.WriteMessage(this.identifier397, sizeCacheId);
            }
        }
        public void Deserialize(PlayerIOClient.Internal.MPB.ProtobufReader reader)
        {
            int fieldNumber;
            PlayerIOClient.Internal.MPB.WireType wireType;
            while (reader.ReadHeader(out fieldNumber, out wireType)) {
                switch (fieldNumber) {
                    case 1:
                        if (wireType == PlayerIOClient.Internal.MPB.WireType.LengthDelimited) {
                            // The list is lazily created, so a response without field 1 leaves it
                            // null. Callers must not assume it is non-null.
                            if (((object)(this.identifier396) == (object)null)) {
                                this.identifier396 = new System.Collections.Generic.List<PlayerIOClient.Internal.identifier103.identifier119>();
                            }
                            this.identifier396.Add(reader.ReadMessage<PlayerIOClient.Internal.identifier103.identifier119>(new PlayerIOClient.Internal.identifier103.identifier119()));
                        } else {
                            throw new PlayerIOClient.Internal.MPB.MessageStreamException.InvalidWireTypeException(1, "ProviderResults");
                        }
                        break;
                    case 2:
                        if (wireType == PlayerIOClient.Internal.MPB.WireType.LengthDelimited) {
                            // If field 2 appears more than once, only the last occurrence is kept.
                            this.identifier397 = reader.ReadMessage<PlayerIOClient.Internal.identifier103.identifier324>(new PlayerIOClient.Internal.identifier103.identifier324());
                        } else {
                            throw new PlayerIOClient.Internal.MPB.MessageStreamException.InvalidWireTypeException(2, "VaultContents");
                        }
                        break;
                    default:
                        reader.Skip(fieldNumber, wireType);
                        break;
                }
            }
        }
        private object cachedSizeId = null;
        private int cachedSize = 0;
        public int CalculateSize(object sizeCacheId)
        {
            // Same identity-based cache as the other messages: reusing a token after mutating the
            // fields returns a stale size.
            if (object.ReferenceEquals(this.cachedSizeId, sizeCacheId)) {
                return cachedSize;
            }
            int sizeofMessage = 0;
            if (((this.identifier396 != null) 
                        && (this.identifier396.Count > 0))) {
                foreach (PlayerIOClient.Internal.identifier103.identifier119 elem in this.identifier396) {
                    if ((elem != null)) {
                        sizeofMessage += (PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetTagSize(1) + PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetMessageSize(elem, sizeCacheId));
                    }
                }
            }
            if ((this.identifier397 != null)) {
                sizeofMessage += (PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetTagSize(2) + PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetMessageSize(this.identifier397, sizeCacheId));
            }
            this.cachedSizeId = sizeCacheId;
            this.cachedSize = sizeofMessage;
            return sizeofMessage;
        }
    }

    /// <summary>
    /// Wraps call 184 with request type identifier392 and response type identifier395. Subclasses
    /// supply Convert to turn the response into T.
    /// </summary>
    public abstract class identifier398<T> {
        public PlayerIOClient.Internal.identifier103 Channel;
        private bool inUse = false;
        private Callback<T> onSuccess;
        public string Provider;
        public System.Collections.Generic.Dictionary<string, string> ProviderArguments;
        /// <summary>
        /// Convert runs both on the blocking path and on the async success path, so it must not
        /// depend on which path invoked it.
        /// </summary>
        public abstract T Convert(PlayerIOClient.Internal.identifier103.identifier395 output);
        /// <summary>
        /// This is the blocking variant. It does not touch inUse, so it can be used even while an
        /// async call from this instance is pending.
        /// </summary>
        public T Call()
        {
            // The dictionary is converted into the list form at call time. Later edits to
            // ProviderArguments do not affect a call already made.
            return Convert(this.Channel.Call<PlayerIOClient.Internal.identifier103.identifier392, PlayerIOClient.Internal.identifier103.identifier395, PlayerIOError>(184, new PlayerIOClient.Internal.identifier103.identifier392() {identifier393 = Provider, identifier394 = PlayerIOClient.Internal.identifier726.Convert(ProviderArguments)}));
        }
        public void CallAsync(Callback<T> onSuccess, Callback<PlayerIOError> onError)
        {
            // inUse is set before the request is sent and is never cleared within this class. A
            // second CallAsync on the same instance throws, even after the first one completes.
            if ((!this.inUse)) {
                this.inUse = true;
                // The success callback is stored on the instance because the channel is handed
                // only the private success method.
                this.onSuccess = onSuccess;
            Channel.Call<PlayerIOClient.Internal.identifier103.identifier392, PlayerIOClient.Internal.identifier103.identifier395, PlayerIOError>(184, new PlayerIOClient.Internal.identifier103.identifier392() {identifier393 = Provider, identifier394 = PlayerIOClient.Internal.identifier726.Convert(ProviderArguments)}, success, onError);
            } else {
                throw new System.Exception("Caller already in use");
            }
        }
        private void success(PlayerIOClient.Internal.identifier103.identifier395 output)
        {
            // Convert runs even when no success callback was supplied. Any exception it throws
            // surfaces from the response handling, not from CallAsync.
            T converted = Convert(output);
            if ((this.onSuccess != null)) {
                this.onSuccess(converted);
            }
        }
    }

    /// <summary>
    /// Request with a type string, a list of data entries and a list of recipient strings, sent
    /// under call 241.
    /// </summary>
    public class identifier399: PlayerIOClient.Internal.MPB.IMessage {
        private string requestType;
        private System.Collections.Generic.List<PlayerIOClient.Internal.identifier103.identifier119> requestData;
        private System.Collections.Generic.List<string> requestRecipients;
        public string identifier400 {
            get {
                return this.requestType;
            }
            set {
                this.requestType = value;
            }
        }
        public System.Collections.Generic.List<PlayerIOClient.Internal.identifier103.identifier119> identifier401 {
            get {
                return this.requestData;
            }
            set {
                this.requestData = value;
            }
        }
        public System.Collections.Generic.List<string> identifier402 {
            get {
                return this.requestRecipients;
            }
            set {
                this.requestRecipients = value;
            }
        }
        public void Serialize(PlayerIOClient.Internal.MPB.ProtobufWriter writer, object sizeCacheId)
        {
            if ((this.identifier400 != null)) {
                writer.WriteTag(1, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
                writer.WriteString(this.identifier400);
            }
            // An empty list and a null list both produce no bytes, so the receiver cannot tell
            // them apart.
            if (((this.identifier401 != null) 
                        && (this.identifier401.Count > 0))) {
                foreach (PlayerIOClient.Internal.identifier103.identifier119 elem in this.identifier401) {
                    if ((elem != null)) {
                        writer.WriteTag(2, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
                        writer.WriteMessage(elem, sizeCacheId);
                    }
                }
            }
            if (((this.identifier402 != null) 
                        && (this.identifier402.Count > 0))) {
                // Null recipient strings are dropped silently, so the receiver may see fewer
                // recipients than the list holds.
                foreach (string elem in this.identifier402) {
                    if ((elem != null)) {
                        writer.WriteTag(3, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
                        writer.WriteString(elem);
                    }
                }
            }
        }
        public void Deserialize(PlayerIOClient.Internal.MPB.ProtobufReader reader)
        {
            int fieldNumber;
            PlayerIOClient.Internal.MPB.WireType wireType;
            while (reader.ReadHeader(out fieldNumber, out wireType)) {
                switch (fieldNumber) {
                    case 1:
                        if (wireType == PlayerIOClient.Internal.MPB.WireType.LengthDelimited) {
                            this.identifier400 = reader.ReadString();
                        } else {
                            throw new PlayerIOClient.Internal.MPB.MessageStreamException.InvalidWireTypeException(1, "RequestType");
                        }
                        break;
                    case 2:
                        if (wireType == PlayerIOClient.Internal.MPB.WireType.LengthDelimited) {
                            if (((object)(this.identifier401) == (object)null)) {
                                this.identifier401 = new System.Collections.Generic.List<PlayerIOClient.Internal.identifier103.identifier119>();
                            }
                            this.identifier401.Add(reader.ReadMessage<PlayerIOClient.Internal.identifier103.identifier119>(new PlayerIOClient.Internal.identifier103.identifier119()));
                        } else {
                            throw new PlayerIOClient.Internal.MPB.MessageStreamException.InvalidWireTypeException(2, "RequestData");
                        }
                        break;
                    case 3:
                        if (wireType == PlayerIOClient.Internal.MPB.WireType.LengthDelimited) {
                            // Recipients accumulate across repeated field-3 entries, preserving
                            // the order in which they arrived.
                            if (((object)(this.identifier402) == (object)null)) {
                                this.identifier402 = new System.Collections.Generic.List<string>();
                            }
                            this.identifier402.Add(reader.ReadString());
                        } else {
                            throw new PlayerIOClient.Internal.MPB.MessageStreamException.InvalidWireTypeException(3, "RequestRecipients");
                        }
                        break;
                    default:
                        reader.Skip(fieldNumber, wireType);
                        break;
                }
            }
        }
        private object cachedSizeId = null;
        private int cachedSize = 0;
        public int CalculateSize(object sizeCacheId)
        {
            if (object.ReferenceEquals(this.cachedSizeId, sizeCacheId)) {
                return cachedSize;
            }
            int sizeofMessage = 0;
            if ((this.identifier400 != null)) {
                sizeofMessage += (PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetTagSize(1) + PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetStringSize(this.identifier400));
            }
            if (((this.identifier401 != null) 
                        && (this.identifier401.Count > 0))) {
                foreach (PlayerIOClient.Internal.identifier103.identifier119 elem in this.identifier401) {
                    if ((elem != null)) {
                        sizeofMessage += (PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetTagSize(2) + PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetMessageSize(elem, sizeCacheId));
                    }
                }
            }
            // Null recipients must be skipped here the same way Serialize skips them, or the
            // length prefix will be wrong.
            if (((this.identifier402 != null) 
                        && (this.identifier402.Count > 0))) {
                foreach (string elem in this.identifier402) {
                    if ((elem != null)) {
                        sizeofMessage += (PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetTagSize(3) + PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetStringSize(elem));
                    }
                }
            }
            this.cachedSizeId = sizeCacheId;
            this.cachedSize = sizeofMessage;
            return sizeofMessage;
        }
    }

    /// <summary>
    /// Message with no fields. It writes nothing and sizes to 0, but reading still consumes and
    /// skips every field present.
    /// </summary>
    public class identifier403: PlayerIOClient.Internal.MPB.IMessage {
        public void Serialize(PlayerIOClient.Internal.MPB.ProtobufWriter writer, object sizeCacheId)
        {
        }
        public void Deserialize(PlayerIOClient.Internal.MPB.ProtobufReader reader)
        {
            int fieldNumber;
            PlayerIOClient.Internal.MPB.WireType wireType;
            // Every field is skipped rather than rejected, so any content in this message is
            // accepted and ignored.
            while (reader.ReadHeader(out fieldNumber, out wireType)) {
                reader.Skip(fieldNumber, wireType);
            }
        }
        private object cachedSizeId = null;
        private int cachedSize = 0;
        public int CalculateSize(object sizeCacheId)
        {
            if (object.ReferenceEquals(this.cachedSizeId, sizeCacheId)) {
                return cachedSize;
            }
            int sizeofMessage = 0;
            // The zero size is still cached against the token, for consistency with the other
            // messages.
            this.cachedSizeId = sizeCacheId;
            this.cachedSize = sizeofMessage;
            return sizeofMessage;
        }
    }

    /// <summary>
    /// Wraps call 241. The response has no fields, so success carries no value and the callbacks
    /// take no result.
    /// </summary>
    public class identifier404 {
        public PlayerIOClient.Internal.identifier103 Channel;
        private bool inUse = false;
        private Callback onSuccess;
        public string RequestType;
        public System.Collections.Generic.Dictionary<string, string> RequestData;
        public System.Collections.Generic.List<string> RequestRecipients;
        /// <summary>
        /// The blocking form returns nothing. A failure can reach the caller only through whatever
        /// Channel.Call does on error.
        /// </summary>
        public void Call()
        {
            // RecipientList is passed by reference, not converted. If the caller mutates it before
            // serialization, the request changes too.
            this.Channel.Call<PlayerIOClient.Internal.identifier103.identifier399, PlayerIOClient.Internal.identifier103.identifier403, PlayerIOError>(241, new PlayerIOClient.Internal.identifier103.identifier399() {identifier400 = RequestType, identifier401 = PlayerIOClient.Internal.identifier726.Convert(RequestData), identifier402 = RequestRecipients});
        }
        public void CallAsync(Callback onSuccess, Callback<PlayerIOError> onError)
        {
            // The same single-use rule applies as in the other wrappers: after the first
            // CallAsync, inUse stays true.
            if ((!this.inUse)) {
                this.inUse = true;
                this.onSuccess = onSuccess;
            Channel.Call<PlayerIOClient.Internal.identifier103.identifier399, PlayerIOClient.Internal.identifier103.identifier403, PlayerIOError>(241, new PlayerIOClient.Internal.identifier103.identifier399() {identifier400 = RequestType, identifier401 = PlayerIOClient.Internal.identifier726.Convert(RequestData), identifier402 = RequestRecipients}, success, onError);
            } else {
                throw new System.Exception("Caller already in use");
            }
        }
        private void success(PlayerIOClient.Internal.identifier103.identifier403 output)
        {
            if ((this.onSuccess != null)) {
                this.onSuccess();
            }
        }
    }

    /// <summary>
    /// Empty request message sent under call 244. It carries no filter or paging fields.
    /// </summary>
    public class identifier405: PlayerIOClient.Internal.MPB.IMessage {
        public void Serialize(PlayerIOClient.Internal.MPB.ProtobufWriter writer, object sizeCacheId)
        {
        }
        public void Deserialize(PlayerIOClient.Internal.MPB.ProtobufReader reader)
        {
            int fieldNumber;
            PlayerIOClient.Internal.MPB.WireType wireType;
            while (reader.ReadHeader(out fieldNumber, out wireType)) {
                reader.Skip(fieldNumber, wireType);
            }
        }
        private object cachedSizeId = null;
        private int cachedSize = 0;
        public int CalculateSize(object sizeCacheId)
        {
            if (object.ReferenceEquals(this.cachedSizeId, sizeCacheId)) {
                return cachedSize;
            }
            int sizeofMessage = 0;
            this.cachedSizeId = sizeCacheId;
            this.cachedSize = sizeofMessage;
            return sizeofMessage;
        }
    }

    /// <summary>
    /// Response with a list of request entries and a flag, written only when true.
    /// </summary>
    public class identifier406: PlayerIOClient.Internal.MPB.IMessage {
        private System.Collections.Generic.List<PlayerIOClient.Internal.identifier103.identifier409> requests;
        private bool moreRequestsWaiting;
        public System.Collections.Generic.List<PlayerIOClient.Internal.identifier103.identifier409> identifier407 {
            get {
                return this.requests;
            }
            set {
                this.requests = value;
            }
        }
        public bool identifier408 {
            get {
                return this.moreRequestsWaiting;
            }
            set {
                this.moreRequestsWaiting = value;
            }
        }
        public void Serialize(PlayerIOClient.Internal.MPB.ProtobufWriter writer, object sizeCacheId)
        {
            if (((this.identifier407 != null) 
                        && (this.identifier407.Count > 0))) {
                foreach (PlayerIOClient.Internal.identifier103.identifier409 elem in this.identifier407) {
                    if ((elem != null)) {
                        writer.WriteTag(1, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
                        writer.WriteMessage(elem, sizeCacheId);
                    }
                }
            }
            // false is the default and is not written, so a reader that sees no field 2 ends up
            // with false, which keeps the round trip exact.
            if ((this.identifier408 != false)) {
                writer.WriteTag(2, PlayerIOClient.Internal.MPB.WireType.Varint);
                writer.WriteBool(this.identifier408);
            }
        }
        public void Deserialize(PlayerIOClient.Internal.MPB.ProtobufReader reader)
        {
            int fieldNumber;
            PlayerIOClient.Internal.MPB.WireType wireType;
            while (reader.ReadHeader(out fieldNumber, out wireType)) {
                switch (fieldNumber) {
                    case 1:
                        if (wireType == PlayerIOClient.Internal.MPB.WireType.LengthDelimited) {
                            if (((object)(this.identifier407) == (object)null)) {
                                this.identifier407 = new System.Collections.Generic.List<PlayerIOClient.Internal.identifier103.identifier409>();
                            }
                            this.identifier407.Add(reader.ReadMessage<PlayerIOClient.Internal.identifier103.identifier409>(new PlayerIOClient.Internal.identifier103.identifier409()));
                        } else {
                            throw new PlayerIOClient.Internal.MPB.MessageStreamException.InvalidWireTypeException(1, "Requests");
                        }
                        break;
                    case 2:
                        // The flag must arrive as a varint. Any other wire type for field 2
                        // throws.
                        if (wireType == PlayerIOClient.Internal.MPB.WireType.Varint) {
                            this.identifier408 = reader.ReadBool();
                        } else {
                            throw new PlayerIOClient.Internal.MPB.MessageStreamException.InvalidWireTypeException(2, "MoreRequestsWaiting");
                        }
                        break;
                    default:
                        reader.Skip(fieldNumber, wireType);
                        break;
                }
            }
        }
        private object cachedSizeId = null;
        private int cachedSize = 0;
        public int CalculateSize(object sizeCacheId)
        {
            if (object.ReferenceEquals(this.cachedSizeId, sizeCacheId)) {
                return cachedSize;
            }
            int sizeofMessage = 0;
            if (((this.identifier407 != null) 
                        && (this.identifier407.Count > 0))) {
                foreach (PlayerIOClient.Internal.identifier103.identifier409 elem in this.identifier407) {
                    if ((elem != null)) {
                        sizeofMessage += (PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetTagSize(1) + PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetMessageSize(elem, sizeCacheId));
                    }
                }
            }
            if ((this.identifier408 != false)) {
                sizeofMessage += (PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetTagSize(2) + PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetBoolSize(this.identifier408));
            }
            this.cachedSizeId = sizeCacheId;
            this.cachedSize = sizeofMessage;
            return sizeofMessage;
        }
    }

    /// <summary>
    /// A single request entry: three strings, a long and a list of data entries, numbered 1 to 5.
    /// </summary>
    public class identifier409: PlayerIOClient.Internal.MPB.IMessage {
        private string id;
        private string type;
        private string senderUserId;
        private long created;
        private System.Collections.Generic.List<PlayerIOClient.Internal.identifier103.identifier119> data;
        public string identifier410 {
            get {
                return this.id;
            }
            set {
                this.id = value;
            }
        }
        public string identifier411 {
            get {
                return this.type;
            }
            set {
                this.type = value;
            }
        }
        public string identifier412 {
            get {
                return this.senderUserId;
            }
            set {
                this.senderUserId = value;
            }
        }
        public long identifier413 {
            get {
                return this.created;
            }
            set {
                this.created = value;
            }
        }
        public System.Collections.Generic.List<PlayerIOClient.Internal.identifier103.identifier119> identifier414 {
            get {
                return this.data;
            }
            set {
                this.data = value;
            }
        }
        public void Serialize(PlayerIOClient.Internal.MPB.ProtobufWriter writer, object sizeCacheId)
        {
            if ((this.identifier410 != null)) {
                writer.WriteTag(1, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
                writer.WriteString(this.identifier410);
            }
            if ((this.identifier411 != null)) {
                writer.WriteTag(2, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
                writer.WriteString(this.identifier411);
            }
            if ((this.identifier412 != null)) {
                writer.WriteTag(3, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
                writer.WriteString(this.identifier412);
            }
            // A zero value is omitted on the wire and reads back as 0L, so zero cannot be
            // distinguished from an absent value.
            if ((this.identifier413 != 0L)) {
                writer.WriteTag(4, PlayerIOClient.Internal.MPB.WireType.Varint);
                // The value is written as a varint. Negative values are not rejected here, and
                // GetInt64Size decides their encoded length.
                writer.WriteInt64(this.identifier413);
            }
            if (((this.identifier414 != null) 
                        && (this.identifier414.Count > 0))) {
                foreach (PlayerIOClient.Internal.identifier103.identifier119 elem in this.identifier414) {
                    if ((elem != null)) {
                        writer.WriteTag(5, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
                        writer.WriteMessage(elem, sizeCacheId);
                    }
                }
            }
        }
        public void Deserialize(PlayerIOClient.Internal.MPB.ProtobufReader reader)
        {
            int fieldNumber;
            PlayerIOClient.Internal.MPB.WireType wireType;
            while (reader.ReadHeader(out fieldNumber, out wireType)) {
                switch (fieldNumber) {
                    case 1:
                        if (wireType == PlayerIOClient.Internal.MPB.WireType.LengthDelimited) {
                            this.identifier410 = reader.ReadString();
                        } else {
                            throw new PlayerIOClient.Internal.MPB.MessageStreamException.InvalidWireTypeException(1, "Id");
                        }
                        break;
                    case 2:
                        if (wireType == PlayerIOClient.Internal.MPB.WireType.LengthDelimited) {
                            this.identifier411 = reader.ReadString();
                        } else {
                            throw new PlayerIOClient.Internal.MPB.MessageStreamException.InvalidWireTypeException(2, "Type");
                        }
                        break;
                    case 3:
                        if (wireType == PlayerIOClient.Internal.MPB.WireType.LengthDelimited) {
                            // The sender field is a plain string. It is not checked against
                            // anything during reading.
                            this.identifier412 = reader.ReadString();
                        } else {
                            throw new PlayerIOClient.Internal.MPB.MessageStreamException.InvalidWireTypeException(3, "SenderUserId");
                        }
                        break;
                    case 4:
                        if (wireType == PlayerIOClient.Internal.MPB.WireType.Varint) {
                            this.identifier413 = reader.ReadInt64();
                        } else {
                            throw new PlayerIOClient.Internal.MPB.MessageStreamException.InvalidWireTypeException(4, "Created");
                        }
                        break;
                    case 5:
                        if (wireType == PlayerIOClient.Internal.MPB.WireType.LengthDelimited) {
                            if (((object)(this.identifier414) == (object)null)) {
                                this.identifier414 = new System.Collections.Generic.List<PlayerIOClient.Internal.identifier103.identifier119>();
                            }
                            this.identifier414.Add(reader.ReadMessage<PlayerIOClient.Internal.identifier103.identifier119>(new PlayerIOClient.Internal.identifier103.identifier119()));
                        } else {
                            throw new PlayerIOClient.Internal.MPB.MessageStreamException.InvalidWireTypeException(5, "Data");
                        }
                        break;
                    default:
                        reader.Skip(fieldNumber, wireType);
                        break;
                }
            }
        }
        private object cachedSizeId = null;
        private int cachedSize = 0;
        public int CalculateSize(object sizeCacheId)
        {
            if (object.ReferenceEquals(this.cachedSizeId, sizeCacheId)) {
                return cachedSize;
            }
            int sizeofMessage = 0;
            if ((this.identifier410 != null)) {
                sizeofMessage += (PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetTagSize(1) + PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetStringSize(this.identifier410));
            }
            if ((this.identifier411 != null)) {
                sizeofMessage += (PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetTagSize(2) + PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetStringSize(this.identifier411));
            }
            if ((this.identifier412 != null)) {
                sizeofMessage += (PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetTagSize(3) + PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetStringSize(this.identifier412));
            }
            // The zero check must match the one in Serialize, so that the size and the written
            // bytes agree.
            if ((this.identifier413 != 0L)) {
                sizeofMessage += (PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetTagSize(4) + PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetInt64Size(this.identifier413));
            }
            if (((this.identifier414 != null) 
                        && (this.identifier414.Count > 0))) {
                foreach (PlayerIOClient.Internal.identifier103.identifier119 elem in this.identifier414) {
                    if ((elem != null)) {
                        sizeofMessage += (PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetTagSize(5) + PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetMessageSize(elem, sizeCacheId));
                    }
                }
            }
            this.cachedSizeId = sizeCacheId;
            this.cachedSize = sizeofMessage;
            return sizeofMessage;
        }
    }

    /// <summary>
    /// Wraps call 244, which sends an empty request and converts the identifier406 response into T.
    /// </summary>
    public abstract class identifier415<T> {
        public PlayerIOClient.Internal.identifier103 Channel;
        private bool inUse = false;
        private Callback<T> onSuccess;
        public abstract T Convert(PlayerIOClient.Internal.identifier103.identifier406 output);
        public T Call()
        {
            // A new empty request is built per call. The only state here is the channel and the
            // async guard.
            return Convert(this.Channel.Call<PlayerIOClient.Internal.identifier103.identifier405, PlayerIOClient.Internal.identifier103.identifier406, PlayerIOError>(244, new PlayerIOClient.Internal.identifier103.identifier405()));
        }
        public void CallAsync(Callback<T> onSuccess, Callback<PlayerIOError> onError)
        {
            if ((!this.inUse)) {
                this.inUse = true;
                this.onSuccess = onSuccess;
                // inUse is set before sending. A second async call on the same instance throws
                // regardless of the first call's outcome.
                Channel.Call<PlayerIOClient.Internal.identifier103.identifier405, PlayerIOClient.Internal.identifier103.identifier406, PlayerIOError>(244, new PlayerIOClient.Internal.identifier103.identifier405(), success, onError);
            } else {
                throw new System.Exception("Caller already in use");
            }
        }
        private void success(PlayerIOClient.Internal.identifier103.identifier406 output)
        {
            // The response is converted before the callback is checked, so Convert always runs on
            // success.
            T converted = Convert(output);
            if ((this.onSuccess != null)) {
                this.onSuccess(converted);
            }
        }
    }

    /// <summary>
    /// Request listing ids as repeated strings in field 1, sent under call 247.
    /// </summary>
    public class identifier416: PlayerIOClient.Internal.MPB.IMessage {
        private System.Collections.Generic.List<string> requestIds;
        public System.Collections.Generic.List<string> identifier417 {
            get {
                return this.requestIds;
            }
            set {
                this.requestIds = value;
            }
        }
        public void Serialize(PlayerIOClient.Internal.MPB.ProtobufWriter writer, object sizeCacheId)
        {
            if (((this.identifier417 != null) 
                        && (this.identifier417.Count > 0))) {
                // Null ids are skipped. Duplicates are sent as given, since nothing here removes
                // them.
                foreach (string elem in this.identifier417) {
                    if ((elem != null)) {
                        writer.WriteTag(1, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
                        writer.WriteString(elem);
                    }
                }
            }
        }
        public void Deserialize(PlayerIOClient.Internal.MPB.ProtobufReader reader)
        {
            int fieldNumber;
            PlayerIOClient.Internal.MPB.WireType wireType;
            while (reader.ReadHeader(out fieldNumber, out wireType)) {
                switch (fieldNumber) {
                    case 1:
                        if (wireType == PlayerIOClient.Internal.MPB.WireType.LengthDelimited) {
                            if (((object)(this.identifier417) == (object)null)) {
                                this.identifier417 = new System.Collections.Generic.List<string>();
                            }
                            this.identifier417.Add(reader.ReadString());
                        } else {
                            throw new PlayerIOClient.Internal.MPB.MessageStreamException.InvalidWireTypeException(1, "RequestIds");
                        }
                        break;
                    default:
                        reader.Skip(fieldNumber, wireType);
                        break;
                }
            }
        }
        private object cachedSizeId = null;
        private int cachedSize = 0;
        public int CalculateSize(object sizeCacheId)
        {
            if (object.ReferenceEquals(this.cachedSizeId, sizeCacheId)) {
                return cachedSize;
            }
            int sizeofMessage = 0;
            if (((this.identifier417 != null) 
                        && (this.identifier417.Count > 0))) {
                foreach (string elem in this.identifier417) {
                    if ((elem != null)) {
                        sizeofMessage += (PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetTagSize(1) + PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetStringSize(elem));
                    }
                }
            }
            this.cachedSizeId = sizeCacheId;
            this.cachedSize = sizeofMessage;
            return sizeofMessage;
        }
    }

    /// <summary>
    /// Response shaped like identifier406: repeated request entries in field 1 and a flag in field
    /// 2, which defaults to false.
    /// </summary>
    public class identifier418: PlayerIOClient.Internal.MPB.IMessage {
        private System.Collections.Generic.List<PlayerIOClient.Internal.identifier103.identifier409> requests;
        private bool moreRequestsWaiting;
        public System.Collections.Generic.List<PlayerIOClient.Internal.identifier103.identifier409> identifier419 {
            get {
                return this.requests;
            }
            set {
                this.requests = value;
            }
        }
        public bool identifier420 {
            get {
                return this.moreRequestsWaiting;
            }
            set {
                this.moreRequestsWaiting = value;
            }
        }
        public void Serialize(PlayerIOClient.Internal.MPB.ProtobufWriter writer, object sizeCacheId)
        {
            if (((this.identifier419 != null) 
                        && (this.identifier419.Count > 0))) {
                foreach (PlayerIOClient.Internal.identifier103.identifier409 elem in this.identifier419) {
                    if ((elem != null)) {
                        writer.WriteTag(1, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
                        writer.WriteMessage(elem, sizeCacheId);
                    }
                }
            }
            // Only true is written. false is implied by absence.
            if ((this.identifier420 != false)) {
                writer.WriteTag(2, PlayerIOClient.Internal.MPB.WireType.Varint);
                writer.WriteBool(this.identifier420);
            }
        }
        public void Deserialize(PlayerIOClient.Internal.MPB.ProtobufReader reader)
        {
            int fieldNumber;
            PlayerIOClient.Internal.MPB.WireType wireType;
            while (reader.ReadHeader(out fieldNumber, out wireType)) {
                switch (fieldNumber) {
                    case 1:
                        if (wireType == PlayerIOClient.Internal.MPB.WireType.LengthDelimited) {
                            if (((object)(this.identifier419) == (object)null)) {
                                this.identifier419 = new System.Collections.Generic.List<PlayerIOClient.Internal.identifier103.identifier409>();
                            }
                            this.identifier419.Add(reader.ReadMessage<PlayerIOClient.Internal.identifier103.identifier409>(new PlayerIOClient.Internal.identifier103.identifier409()));
                        } else {
                            throw new PlayerIOClient.Internal.MPB.MessageStreamException.InvalidWireTypeException(1, "Requests");
                        }
                        break;
                    case 2:
                        if (wireType == PlayerIOClient.Internal.MPB.WireType.Varint) {
                            this.identifier420 = reader.ReadBool();
                        } else {
                            throw new PlayerIOClient.Internal.MPB.MessageStreamException.InvalidWireTypeException(2, "MoreRequestsWaiting");
                        }
                        break;
                    default:
                        reader.Skip(fieldNumber, wireType);
                        break;
                }
            }
        }
        private object cachedSizeId = null;
        private int cachedSize = 0;
        public int CalculateSize(object sizeCacheId)
        {
            if (object.ReferenceEquals(this.cachedSizeId, sizeCacheId)) {
                return cachedSize;
            }
            int sizeofMessage = 0;
            if (((this.identifier419 != null) 
                        && (this.identifier419.Count > 0))) {
                foreach (PlayerIOClient.Internal.identifier103.identifier409 elem in this.identifier419) {
                    if ((elem != null)) {
                        sizeofMessage += (PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetTagSize(1) + PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetMessageSize(elem, sizeCacheId));
                    }
                }
            }
            if ((this.identifier420 != false)) {
                sizeofMessage += (PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetTagSize(2) + PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetBoolSize(this.identifier420));
            }
            this.cachedSizeId = sizeCacheId;
            this.cachedSize = sizeofMessage;
            return sizeofMessage;
        }
    }

    public abstract partial class identifier421<T> {
        /// <summary>
        /// This wrapper exposes only the blocking Call. onSuccess is declared but nothing here
        /// assigns or reads it.
        /// </summary>
        public PlayerIOClient.Internal.identifier103 Channel;
        private Callback<T> onSuccess;
        public System.Collections.Generic.List<string> RequestIds;
        public abstract T Convert(PlayerIOClient.Internal.identifier103.identifier418 output);
        public T Call()
        {
            // RequestIds is passed by reference. A null or empty list sends a request with no ids
            // at all.
            return Convert(this.Channel.Call<PlayerIOClient.Internal.identifier103.identifier416, PlayerIOClient.Internal.identifier103.identifier418, PlayerIOError>(247, new PlayerIOClient.Internal.identifier103.identifier416() {identifier417 = RequestIds}));
        }
    }
}
}
