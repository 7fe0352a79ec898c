/*
 * Defines protobuf-style request and response messages for call ids 184, 241, 244 and 247 on the
 * PlayerIOChannel, plus caller objects that build a request from their public fields, send it
 * through Channel.Call and hand the response on. The message classes implement IMessage through
 * three cooperating methods: CalculateSize measures the encoded form and caches the result per
 * sizeCacheId, Serialize writes fields in field-number order, and Deserialize reads tagged fields
 * until the reader reports no more headers. Fields at their default (null strings, null or empty
 * lists, false, zero) are neither measured nor written, and the size code and the writer test the
 * same conditions so the two agree. The callers offer a blocking Call and, for most, a one-shot
 * CallAsync that routes the response through a private success method before invoking the user's
 * callback.
 */
namespace PlayerIOClient.Internal {
public abstract partial class PlayerIOChannel {
    public partial class PayVaultUsePaymentInfoArgs: PlayerIOClient.Internal.MPB.IMessage {
        /// <summary>
        /// Reads fields until ReadHeader returns false. Field 1 sets Provider, so if it appears
        /// twice the later string wins; field 2 appends one KeyValueItem per occurrence. Unknown
        /// field numbers are skipped, while a known field arriving with any wire type other than
        /// LengthDelimited throws InvalidWireTypeException naming that field. Nothing is cleared
        /// first: fields absent from the input keep what the object already held, and an existing
        /// ProviderArguments list is appended to rather than replaced.
        /// </summary>
        public void Deserialize(PlayerIOClient.Internal.MPB.ProtobufReader reader)
        {
            int fieldNumber;
            PlayerIOClient.Internal.MPB.WireType wireType;
            while (reader.ReadHeader(out fieldNumber, out wireType)) {
                switch (fieldNumber) {
                    case 1:
                        if (wireType == PlayerIOClient.Internal.MPB.WireType.LengthDelimited) {
                            this.Provider = reader.ReadString();
                        } else {
                            throw new PlayerIOClient.Internal.MPB.MessageStreamException.InvalidWireTypeException(1, "Provider");
                        }
                        break;
                    case 2:
                        if (wireType == PlayerIOClient.Internal.MPB.WireType.LengthDelimited) {
                            // The list is created only when the first field-2 entry arrives, so
                            // input without arguments leaves ProviderArguments null rather than
                            // empty.
                            if (((object)(this.ProviderArguments) == (object)null)) {
                                this.ProviderArguments = new System.Collections.Generic.List<PlayerIOClient.Internal.PlayerIOChannel.KeyValueItem>();
                            }
                            // Each entry gets its own new KeyValueItem passed into ReadMessage,
                            // and whatever ReadMessage returns is appended.
                            this.ProviderArguments.Add(reader.ReadMessage<PlayerIOClient.Internal.PlayerIOChannel.KeyValueItem>(new PlayerIOClient.Internal.PlayerIOChannel.KeyValueItem()));
                        } else {
                            throw new PlayerIOClient.Internal.MPB.MessageStreamException.InvalidWireTypeException(2, "ProviderArguments");
                        }
                        break;
                    default:
                        // Unknown field numbers go to Skip with their wire type so the loop
                        // resumes at the next header instead of failing.
                        reader.Skip(fieldNumber, wireType);
                        break;
                }
            }
        }
        /// <summary>
        /// Compared by reference, not by Equals. It starts null, so a call with a null sizeCacheId
        /// on a fresh instance takes the early return and yields cachedSize 0 without measuring
        /// anything.
        /// </summary>
        private object cachedSizeId = null;
        /// <summary>
        /// Only meaningful while cachedSizeId matches the id passed in; holds the last sum computed
        /// for that id.
        /// </summary>
        private int cachedSize = 0;
        /// <summary>
        /// Sums tag size plus payload size for each field that has a value. The result is
        /// remembered against sizeCacheId, so after changing any field the caller must use a new id
        /// object, otherwise the old size comes back. Example: if Provider measures 1 for its tag
        /// and 4 for the string, and two arguments each measure 1 + 10, the total is 5 + 11 + 11 =
        /// 27.
        /// </summary>
        public int CalculateSize(object sizeCacheId)
        {
            if (object.ReferenceEquals(this.cachedSizeId, sizeCacheId)) {
                return cachedSize;
            }
            int sizeofMessage = 0;
            if ((this.Provider != null)) {
                sizeofMessage += (PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetTagSize(1) + PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetStringSize(this.Provider));
            }
            // A null or empty list adds nothing; null elements inside it are skipped and add
            // nothing either.
            if (((this.ProviderArguments != null) 
                        && (this.ProviderArguments.Count > 0))) {
                foreach (PlayerIOClient.Internal.PlayerIOChannel.KeyValueItem elem in this.ProviderArguments) {
                    if ((elem != null)) {
                        // The same sizeCacheId is passed down to GetMessageSize for each nested
                        // item.
                        sizeofMessage += (PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetTagSize(2) + PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetMessageSize(elem, sizeCacheId));
                    }
                }
            }
            // Stored only after the full sum, so a repeated call with this id returns cachedSize
            // directly.
            this.cachedSizeId = sizeCacheId;
            this.cachedSize = sizeofMessage;
            return sizeofMessage;
        }
    }

    /// <summary>
    /// Response for call 184: field 1 holds repeated KeyValueItem results, field 2 a nested
    /// PayVaultContents. Both default to null, and a null or empty ProviderResults is not written
    /// at all.
    /// </summary>
    public class PayVaultUsePaymentInfoOutput: PlayerIOClient.Internal.MPB.IMessage {
        private System.Collections.Generic.List<PlayerIOClient.Internal.PlayerIOChannel.KeyValueItem> providerResults;
        private PlayerIOClient.Internal.PlayerIOChannel.PayVaultContents vaultContents;
        public System.Collections.Generic.List<PlayerIOClient.Internal.PlayerIOChannel.KeyValueItem> ProviderResults {
            get {
                return this.providerResults;
            }
            set {
                this.providerResults = value;
            }
        }
        public PlayerIOClient.Internal.PlayerIOChannel.PayVaultContents VaultContents {
            get {
                return this.vaultContents;
            }
            set {
                this.vaultContents = value;
            }
        }
        /// <summary>
        /// Writes ProviderResults before VaultContents, field 1 then field 2, each item as a
        /// LengthDelimited nested message with sizeCacheId passed to WriteMessage. Null items are
        /// left out, so the count read back can be smaller than ProviderResults.Count: a list [a,
        /// null, b] goes out as two field-1 entries.
        /// </summary>
        public void Serialize(PlayerIOClient.Internal.MPB.ProtobufWriter writer, object sizeCacheId)
        {
            if (((this.ProviderResults != null) 
                        && (this.ProviderResults.Count > 0))) {
                foreach (PlayerIOClient.Internal.PlayerIOChannel.KeyValueItem elem in this.ProviderResults) {
                    if ((elem != null)) {
                        writer.WriteTag(1, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
                        writer.WriteMessage(elem, sizeCacheId);
                    }
                }
            }
            // A null VaultContents writes no field 2, so a reader starting fresh leaves its own
            // VaultContents null.
            if ((this.VaultContents != null)) {
                writer.WriteTag(2, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
                writer.WriteMessage(this.VaultContents, sizeCacheId);
            }
        }
        /// <summary>
        /// Field 1 entries are appended to ProviderResults, creating the list on the first one;
        /// field 2 replaces VaultContents with a newly read PayVaultContents, so a repeated field 2
        /// keeps only the last. A wrong wire type on either field throws; other field numbers are
        /// skipped.
        /// </summary>
        public void Deserialize(PlayerIOClient.Internal.MPB.ProtobufReader reader)
        {
            int fieldNumber;
            PlayerIOClient.Internal.MPB.WireType wireType;
            while (reader.ReadHeader(out fieldNumber, out wireType)) {
                switch (fieldNumber) {
                    case 1:
                        if (wireType == PlayerIOClient.Internal.MPB.WireType.LengthDelimited) {
                            if (((object)(this.ProviderResults) == (object)null)) {
                                this.ProviderResults = new System.Collections.Generic.List<PlayerIOClient.Internal.PlayerIOChannel.KeyValueItem>();
                            }
                            this.ProviderResults.Add(reader.ReadMessage<PlayerIOClient.Internal.PlayerIOChannel.KeyValueItem>(new PlayerIOClient.Internal.PlayerIOChannel.KeyValueItem()));
                        } else {
                            throw new PlayerIOClient.Internal.MPB.MessageStreamException.InvalidWireTypeException(1, "ProviderResults");
                        }
                        break;
                    case 2:
                        if (wireType == PlayerIOClient.Internal.MPB.WireType.LengthDelimited) {
                            this.VaultContents = reader.ReadMessage<PlayerIOClient.Internal.PlayerIOChannel.PayVaultContents>(new PlayerIOClient.Internal.PlayerIOChannel.PayVaultContents());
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
        /// <summary>
        /// Reference of the id used for the cached size; null initially, so a null id on a fresh
        /// instance returns 0 unmeasured.
        /// </summary>
        private object cachedSizeId = null;
        private int cachedSize = 0;
        /// <summary>
        /// Mirrors Serialize: each non-null result adds tag size plus nested size, and
        /// VaultContents adds its own when set. With ProviderResults [a, null, b] where a and b
        /// measure 6 and 8 and each tag measures 1, the list adds 7 + 9 = 16 and the null entry
        /// adds nothing.
        /// </summary>
        public int CalculateSize(object sizeCacheId)
        {
            if (object.ReferenceEquals(this.cachedSizeId, sizeCacheId)) {
                return cachedSize;
            }
            int sizeofMessage = 0;
            if (((this.ProviderResults != null) 
                        && (this.ProviderResults.Count > 0))) {
                foreach (PlayerIOClient.Internal.PlayerIOChannel.KeyValueItem elem in this.ProviderResults) {
                    if ((elem != null)) {
                        sizeofMessage += (PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetTagSize(1) + PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetMessageSize(elem, sizeCacheId));
                    }
                }
            }
            if ((this.VaultContents != null)) {
                sizeofMessage += (PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetTagSize(2) + PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetMessageSize(this.VaultContents, sizeCacheId));
            }
            this.cachedSizeId = sizeCacheId;
            this.cachedSize = sizeofMessage;
            return sizeofMessage;
        }
    }

    /// <summary>
    /// Wraps call 184 with request type PayVaultUsePaymentInfoArgs and response type PayVaultUsePaymentInfoOutput. Subclasses
    /// supply Convert to turn the response into T.
    /// </summary>
    public abstract class PayVaultUsePaymentInfoCall<T> {
        /// <summary>
        /// Must be set before Call or CallAsync; both dereference it.
        /// </summary>
        public PlayerIOClient.Internal.PlayerIOChannel Channel;
        /// <summary>
        /// Set before the request is sent and not cleared anywhere in this class, so each instance
        /// handles a single CallAsync.
        /// </summary>
        private bool inUse = false;
        /// <summary>
        /// Kept from CallAsync until the response arrives so success can forward the converted
        /// result.
        /// </summary>
        private Callback<T> onSuccess;
        public string Provider;
        /// <summary>
        /// Turned into the KeyValueItem list form by Converters.Convert each time a request is
        /// built.
        /// </summary>
        public System.Collections.Generic.Dictionary<string, string> ProviderArguments;
        /// <summary>
        /// Implemented by subclasses; used on the synchronous path with the value Channel.Call
        /// returns and on the asynchronous path from success.
        /// </summary>
        public abstract T Convert(PlayerIOClient.Internal.PlayerIOChannel.PayVaultUsePaymentInfoOutput output);
        /// <summary>
        /// Builds the request from Provider and ProviderArguments as they are at the moment of the
        /// call, sends it as call 184 and returns Convert of the response. Nothing here catches, so
        /// whatever Channel.Call throws reaches the caller unchanged.
        /// </summary>
        public T Call()
        {
            return Convert(this.Channel.Call<PlayerIOClient.Internal.PlayerIOChannel.PayVaultUsePaymentInfoArgs, PlayerIOClient.Internal.PlayerIOChannel.PayVaultUsePaymentInfoOutput, PlayerIOError>(184, new PlayerIOClient.Internal.PlayerIOChannel.PayVaultUsePaymentInfoArgs() {Provider = Provider, ProviderArguments = PlayerIOClient.Internal.Converters.Convert(ProviderArguments)}));
        }
        /// <summary>
        /// Builds the same request as Call but hands success and onError to Channel.Call. The inUse
        /// check comes first, so a second CallAsync on the same instance throws before anything is
        /// sent; onSuccess is stored before the request goes out so it is in place when success
        /// runs.
        /// </summary>
        public void CallAsync(Callback<T> onSuccess, Callback<PlayerIOError> onError)
        {
            if ((!this.inUse)) {
                this.inUse = true;
                this.onSuccess = onSuccess;
            Channel.Call<PlayerIOClient.Internal.PlayerIOChannel.PayVaultUsePaymentInfoArgs, PlayerIOClient.Internal.PlayerIOChannel.PayVaultUsePaymentInfoOutput, PlayerIOError>(184, new PlayerIOClient.Internal.PlayerIOChannel.PayVaultUsePaymentInfoArgs() {Provider = Provider, ProviderArguments = PlayerIOClient.Internal.Converters.Convert(ProviderArguments)}, success, onError);
            } else {
                // A plain System.Exception thrown to the caller, not a PlayerIOError, so onError
                // never sees this case.
                throw new System.Exception("Caller already in use");
            }
        }
        /// <summary>
        /// Completion path for CallAsync: converts the response with Convert, then calls onSuccess
        /// if one was given. Convert runs even when onSuccess is null, so an exception from it
        /// propagates to whoever invokes success either way.
        /// </summary>
        private void success(PlayerIOClient.Internal.PlayerIOChannel.PayVaultUsePaymentInfoOutput output)
        {
            T converted = Convert(output);
            if ((this.onSuccess != null)) {
                this.onSuccess(converted);
            }
        }
    }

    /// <summary>
    /// Request for call 241: a RequestType string in field 1, repeated KeyValueItem data in field 2
    /// and repeated recipient strings in field 3, all LengthDelimited.
    /// </summary>
    public class GameRequestsSendArgs: PlayerIOClient.Internal.MPB.IMessage {
        private string requestType;
        private System.Collections.Generic.List<PlayerIOClient.Internal.PlayerIOChannel.KeyValueItem> requestData;
        private System.Collections.Generic.List<string> requestRecipients;
        public string RequestType {
            get {
                return this.requestType;
            }
            set {
                this.requestType = value;
            }
        }
        public System.Collections.Generic.List<PlayerIOClient.Internal.PlayerIOChannel.KeyValueItem> RequestData {
            get {
                return this.requestData;
            }
            set {
                this.requestData = value;
            }
        }
        public System.Collections.Generic.List<string> RequestRecipients {
            get {
                return this.requestRecipients;
            }
            set {
                this.requestRecipients = value;
            }
        }
        /// <summary>
        /// Writes fields 1, 2 and 3 in that order. A null RequestType writes nothing, and null
        /// entries in either list are dropped, so a recipients list ["a", null, "b"] goes out as
        /// two field-3 strings.
        /// </summary>
        public void Serialize(PlayerIOClient.Internal.MPB.ProtobufWriter writer, object sizeCacheId)
        {
            if ((this.RequestType != null)) {
                writer.WriteTag(1, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
                writer.WriteString(this.RequestType);
            }
            if (((this.RequestData != null) 
                        && (this.RequestData.Count > 0))) {
                foreach (PlayerIOClient.Internal.PlayerIOChannel.KeyValueItem elem in this.RequestData) {
                    if ((elem != null)) {
                        writer.WriteTag(2, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
                        writer.WriteMessage(elem, sizeCacheId);
                    }
                }
            }
            if (((this.RequestRecipients != null) 
                        && (this.RequestRecipients.Count > 0))) {
                foreach (string elem in this.RequestRecipients) {
                    if ((elem != null)) {
                        writer.WriteTag(3, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
                        writer.WriteString(elem);
                    }
                }
            }
        }
        /// <summary>
        /// Field 1 overwrites RequestType, so the last occurrence wins; fields 2 and 3 each append,
        /// creating their list on first use, so a field missing from the input leaves its list as
        /// it was, null on a fresh object. Any of the three arriving with a wire type other than
        /// LengthDelimited throws.
        /// </summary>
        public void Deserialize(PlayerIOClient.Internal.MPB.ProtobufReader reader)
        {
            int fieldNumber;
            PlayerIOClient.Internal.MPB.WireType wireType;
            while (reader.ReadHeader(out fieldNumber, out wireType)) {
                switch (fieldNumber) {
                    case 1:
                        if (wireType == PlayerIOClient.Internal.MPB.WireType.LengthDelimited) {
                            this.RequestType = reader.ReadString();
                        } else {
                            throw new PlayerIOClient.Internal.MPB.MessageStreamException.InvalidWireTypeException(1, "RequestType");
                        }
                        break;
                    case 2:
                        if (wireType == PlayerIOClient.Internal.MPB.WireType.LengthDelimited) {
                            if (((object)(this.RequestData) == (object)null)) {
                                this.RequestData = new System.Collections.Generic.List<PlayerIOClient.Internal.PlayerIOChannel.KeyValueItem>();
                            }
                            this.RequestData.Add(reader.ReadMessage<PlayerIOClient.Internal.PlayerIOChannel.KeyValueItem>(new PlayerIOClient.Internal.PlayerIOChannel.KeyValueItem()));
                        } else {
                            throw new PlayerIOClient.Internal.MPB.MessageStreamException.InvalidWireTypeException(2, "RequestData");
                        }
                        break;
                    case 3:
                        if (wireType == PlayerIOClient.Internal.MPB.WireType.LengthDelimited) {
                            if (((object)(this.RequestRecipients) == (object)null)) {
                                this.RequestRecipients = new System.Collections.Generic.List<string>();
                            }
                            // Recipients are plain strings, read directly with ReadString rather
                            // than as nested messages.
                            this.RequestRecipients.Add(reader.ReadString());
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
        /// <summary>
        /// Adds, per present field, the tag size and payload size, skipping the same nulls
        /// Serialize skips. Example: RequestType measuring 1 + 6, no RequestData, and two
        /// recipients measuring 1 + 4 each give 7 + 0 + 10 = 17. The cached result is reused for
        /// the same sizeCacheId object even if the lists changed since.
        /// </summary>
        public int CalculateSize(object sizeCacheId)
        {
            if (object.ReferenceEquals(this.cachedSizeId, sizeCacheId)) {
                return cachedSize;
            }
            int sizeofMessage = 0;
            if ((this.RequestType != null)) {
                sizeofMessage += (PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetTagSize(1) + PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetStringSize(this.RequestType));
            }
            if (((this.RequestData != null) 
                        && (this.RequestData.Count > 0))) {
                foreach (PlayerIOClient.Internal.PlayerIOChannel.KeyValueItem elem in this.RequestData) {
                    if ((elem != null)) {
                        sizeofMessage += (PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetTagSize(2) + PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetMessageSize(elem, sizeCacheId));
                    }
                }
            }
            if (((this.RequestRecipients != null) 
                        && (this.RequestRecipients.Count > 0))) {
                foreach (string elem in this.RequestRecipients) {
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
    /// Empty response for call 241: it writes nothing, measures 0 bytes, and Deserialize skips
    /// every field it is given.
    /// </summary>
    public class GameRequestsSendOutput: PlayerIOClient.Internal.MPB.IMessage {
        public void Serialize(PlayerIOClient.Internal.MPB.ProtobufWriter writer, object sizeCacheId)
        {
        }
        public void Deserialize(PlayerIOClient.Internal.MPB.ProtobufReader reader)
        {
            int fieldNumber;
            PlayerIOClient.Internal.MPB.WireType wireType;
            // Each header is followed by Skip so the reader moves past fields this type does not
            // define.
            while (reader.ReadHeader(out fieldNumber, out wireType)) {
                reader.Skip(fieldNumber, wireType);
            }
        }
        private object cachedSizeId = null;
        private int cachedSize = 0;
        /// <summary>
        /// Always yields 0; the id is still stored, so a repeat with the same id takes the early
        /// return.
        /// </summary>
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
    /// Caller for call 241 with no result to convert: Call returns nothing and the async success
    /// callback takes no arguments.
    /// </summary>
    public class GameRequestsSendCall {
        /// <summary>
        /// Must be set before Call or CallAsync.
        /// </summary>
        public PlayerIOClient.Internal.PlayerIOChannel Channel;
        /// <summary>
        /// Set on the first CallAsync and not cleared in this class; a second CallAsync on this
        /// instance throws.
        /// </summary>
        private bool inUse = false;
        private Callback onSuccess;
        public string RequestType;
        /// <summary>
        /// Converted with Converters.Convert when the request is built, whereas RequestRecipients
        /// goes into GameRequestsSendArgs as the same list object, not a copy.
        /// </summary>
        public System.Collections.Generic.Dictionary<string, string> RequestData;
        public System.Collections.Generic.List<string> RequestRecipients;
        /// <summary>
        /// Sends the request and discards the GameRequestsSendOutput that Channel.Call returns,
        /// since that type carries no fields.
        /// </summary>
        public void Call()
        {
            this.Channel.Call<PlayerIOClient.Internal.PlayerIOChannel.GameRequestsSendArgs, PlayerIOClient.Internal.PlayerIOChannel.GameRequestsSendOutput, PlayerIOError>(241, new PlayerIOClient.Internal.PlayerIOChannel.GameRequestsSendArgs() {RequestType = RequestType, RequestData = PlayerIOClient.Internal.Converters.Convert(RequestData), RequestRecipients = RequestRecipients});
        }
        /// <summary>
        /// Same one-shot rule as the other callers: inUse is checked and set, the callback stored,
        /// then the request is sent with success and onError as completion handlers.
        /// </summary>
        public void CallAsync(Callback onSuccess, Callback<PlayerIOError> onError)
        {
            if ((!this.inUse)) {
                this.inUse = true;
                this.onSuccess = onSuccess;
            Channel.Call<PlayerIOClient.Internal.PlayerIOChannel.GameRequestsSendArgs, PlayerIOClient.Internal.PlayerIOChannel.GameRequestsSendOutput, PlayerIOError>(241, new PlayerIOClient.Internal.PlayerIOChannel.GameRequestsSendArgs() {RequestType = RequestType, RequestData = PlayerIOClient.Internal.Converters.Convert(RequestData), RequestRecipients = RequestRecipients}, success, onError);
            } else {
                throw new System.Exception("Caller already in use");
            }
        }
        /// <summary>
        /// The output is ignored; a response only triggers onSuccess, and a null onSuccess makes
        /// completion a no-op.
        /// </summary>
        private void success(PlayerIOClient.Internal.PlayerIOChannel.GameRequestsSendOutput output)
        {
            if ((this.onSuccess != null)) {
                this.onSuccess();
            }
        }
    }

    /// <summary>
    /// Empty request for call 244: nothing is written, the size is 0, and every incoming field is
    /// skipped.
    /// </summary>
    public class GameRequestsRefreshArgs: PlayerIOClient.Internal.MPB.IMessage {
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
        /// <summary>
        /// Returns 0 on every path; the id is still stored, so a repeat with the same id takes the
        /// early return.
        /// </summary>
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
    /// Response for call 244: field 1 lists WaitingGameRequest entries as nested messages, field 2
    /// is a Varint boolean that appears on the wire only when true.
    /// </summary>
    public class GameRequestsRefreshOutput: PlayerIOClient.Internal.MPB.IMessage {
        private System.Collections.Generic.List<PlayerIOClient.Internal.PlayerIOChannel.WaitingGameRequest> requests;
        /// <summary>
        /// Defaults to false; a false value is never written, so a reader cannot tell an explicit
        /// false from a missing field.
        /// </summary>
        private bool moreRequestsWaiting;
        public System.Collections.Generic.List<PlayerIOClient.Internal.PlayerIOChannel.WaitingGameRequest> Requests {
            get {
                return this.requests;
            }
            set {
                this.requests = value;
            }
        }
        public bool MoreRequestsWaiting {
            get {
                return this.moreRequestsWaiting;
            }
            set {
                this.moreRequestsWaiting = value;
            }
        }
        /// <summary>
        /// Writes each non-null request as field 1, then field 2 only when MoreRequestsWaiting is
        /// true. With two requests and true the output holds three tagged fields; with an empty
        /// list and false it is zero bytes.
        /// </summary>
        public void Serialize(PlayerIOClient.Internal.MPB.ProtobufWriter writer, object sizeCacheId)
        {
            if (((this.Requests != null) 
                        && (this.Requests.Count > 0))) {
                foreach (PlayerIOClient.Internal.PlayerIOChannel.WaitingGameRequest elem in this.Requests) {
                    if ((elem != null)) {
                        writer.WriteTag(1, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
                        writer.WriteMessage(elem, sizeCacheId);
                    }
                }
            }
            // When the flag is false nothing is written, and on reading an absent field 2 leaves
            // the property at its current value, false on a fresh object.
            if ((this.MoreRequestsWaiting != false)) {
                writer.WriteTag(2, PlayerIOClient.Internal.MPB.WireType.Varint);
                writer.WriteBool(this.MoreRequestsWaiting);
            }
        }
        /// <summary>
        /// Appends field-1 requests to Requests, creating the list on the first, and sets
        /// MoreRequestsWaiting from a Varint field 2. Field 2 under any other wire type throws
        /// rather than being skipped; unknown field numbers are skipped.
        /// </summary>
        public void Deserialize(PlayerIOClient.Internal.MPB.ProtobufReader reader)
        {
            int fieldNumber;
            PlayerIOClient.Internal.MPB.WireType wireType;
            while (reader.ReadHeader(out fieldNumber, out wireType)) {
                switch (fieldNumber) {
                    case 1:
                        if (wireType == PlayerIOClient.Internal.MPB.WireType.LengthDelimited) {
                            if (((object)(this.Requests) == (object)null)) {
                                this.Requests = new System.Collections.Generic.List<PlayerIOClient.Internal.PlayerIOChannel.WaitingGameRequest>();
                            }
                            this.Requests.Add(reader.ReadMessage<PlayerIOClient.Internal.PlayerIOChannel.WaitingGameRequest>(new PlayerIOClient.Internal.PlayerIOChannel.WaitingGameRequest()));
                        } else {
                            throw new PlayerIOClient.Internal.MPB.MessageStreamException.InvalidWireTypeException(1, "Requests");
                        }
                        break;
                    case 2:
                        if (wireType == PlayerIOClient.Internal.MPB.WireType.Varint) {
                            this.MoreRequestsWaiting = reader.ReadBool();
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
        /// <summary>
        /// Each non-null request adds its tag plus nested message size, and a true flag adds the
        /// field-2 tag plus bool size. The sum is kept for the current sizeCacheId; with two
        /// requests measuring 1 + 20 and 1 + 30 and a true flag measuring 1 + 1, the result is 21 +
        /// 31 + 2 = 54.
        /// </summary>
        public int CalculateSize(object sizeCacheId)
        {
            if (object.ReferenceEquals(this.cachedSizeId, sizeCacheId)) {
                return cachedSize;
            }
            int sizeofMessage = 0;
            if (((this.Requests != null) 
                        && (this.Requests.Count > 0))) {
                foreach (PlayerIOClient.Internal.PlayerIOChannel.WaitingGameRequest elem in this.Requests) {
                    if ((elem != null)) {
                        sizeofMessage += (PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetTagSize(1) + PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetMessageSize(elem, sizeCacheId));
                    }
                }
            }
            if ((this.MoreRequestsWaiting != false)) {
                sizeofMessage += (PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetTagSize(2) + PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetBoolSize(this.MoreRequestsWaiting));
            }
            this.cachedSizeId = sizeCacheId;
            this.cachedSize = sizeofMessage;
            return sizeofMessage;
        }
    }

    /// <summary>
    /// One waiting request as carried in the refresh and delete responses: string Id, Type and
    /// SenderUserId in fields 1 to 3, a long Created in field 4 as a Varint, and repeated
    /// KeyValueItem Data in field 5.
    /// </summary>
    public class WaitingGameRequest: PlayerIOClient.Internal.MPB.IMessage {
        private string id;
        private string type;
        private string senderUserId;
        /// <summary>
        /// A value of 0 is treated as absent: it is neither measured nor written, and a message
        /// without field 4 leaves the current value in place.
        /// </summary>
        private long created;
        private System.Collections.Generic.List<PlayerIOClient.Internal.PlayerIOChannel.KeyValueItem> data;
        public string Id {
            get {
                return this.id;
            }
            set {
                this.id = value;
            }
        }
        public string Type {
            get {
                return this.type;
            }
            set {
                this.type = value;
            }
        }
        public string SenderUserId {
            get {
                return this.senderUserId;
            }
            set {
                this.senderUserId = value;
            }
        }
        public long Created {
            get {
                return this.created;
            }
            set {
                this.created = value;
            }
        }
        public System.Collections.Generic.List<PlayerIOClient.Internal.PlayerIOChannel.KeyValueItem> Data {
            get {
                return this.data;
            }
            set {
                this.data = value;
            }
        }
        /// <summary>
        /// Writes fields 1 to 5 in order, leaving out null strings, a zero Created and a null or
        /// empty Data list. Null Data items are dropped one by one, so the item count read back can
        /// be lower than Data.Count.
        /// </summary>
        public void Serialize(PlayerIOClient.Internal.MPB.ProtobufWriter writer, object sizeCacheId)
        {
            if ((this.Id != null)) {
                writer.WriteTag(1, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
                writer.WriteString(this.Id);
            }
            if ((this.Type != null)) {
                writer.WriteTag(2, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
                writer.WriteString(this.Type);
            }
            if ((this.SenderUserId != null)) {
                writer.WriteTag(3, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
                writer.WriteString(this.SenderUserId);
            }
            // Written with WriteInt64 under the Varint wire type; Deserialize reads it back with
            // ReadInt64 after checking for that same wire type.
            if ((this.Created != 0L)) {
                writer.WriteTag(4, PlayerIOClient.Internal.MPB.WireType.Varint);
                writer.WriteInt64(this.Created);
            }
            if (((this.Data != null) 
                        && (this.Data.Count > 0))) {
                foreach (PlayerIOClient.Internal.PlayerIOChannel.KeyValueItem elem in this.Data) {
                    if ((elem != null)) {
                        writer.WriteTag(5, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
                        writer.WriteMessage(elem, sizeCacheId);
                    }
                }
            }
        }
        /// <summary>
        /// Fields 1 to 4 each overwrite their property, so duplicates keep the last value; field 5
        /// appends to Data, creating the list on the first item. Each known field checks its wire
        /// type, LengthDelimited for the strings and Data and Varint for Created, and a mismatch
        /// throws with that field's name.
        /// </summary>
        public void Deserialize(PlayerIOClient.Internal.MPB.ProtobufReader reader)
        {
            int fieldNumber;
            PlayerIOClient.Internal.MPB.WireType wireType;
            while (reader.ReadHeader(out fieldNumber, out wireType)) {
                switch (fieldNumber) {
                    case 1:
                        if (wireType == PlayerIOClient.Internal.MPB.WireType.LengthDelimited) {
                            this.Id = reader.ReadString();
                        } else {
                            throw new PlayerIOClient.Internal.MPB.MessageStreamException.InvalidWireTypeException(1, "Id");
                        }
                        break;
                    case 2:
                        if (wireType == PlayerIOClient.Internal.MPB.WireType.LengthDelimited) {
                            this.Type = reader.ReadString();
                        } else {
                            throw new PlayerIOClient.Internal.MPB.MessageStreamException.InvalidWireTypeException(2, "Type");
                        }
                        break;
                    case 3:
                        if (wireType == PlayerIOClient.Internal.MPB.WireType.LengthDelimited) {
                            this.SenderUserId = reader.ReadString();
                        } else {
                            throw new PlayerIOClient.Internal.MPB.MessageStreamException.InvalidWireTypeException(3, "SenderUserId");
                        }
                        break;
                    case 4:
                        if (wireType == PlayerIOClient.Internal.MPB.WireType.Varint) {
                            this.Created = reader.ReadInt64();
                        } else {
                            throw new PlayerIOClient.Internal.MPB.MessageStreamException.InvalidWireTypeException(4, "Created");
                        }
                        break;
                    case 5:
                        if (wireType == PlayerIOClient.Internal.MPB.WireType.LengthDelimited) {
                            if (((object)(this.Data) == (object)null)) {
                                this.Data = new System.Collections.Generic.List<PlayerIOClient.Internal.PlayerIOChannel.KeyValueItem>();
                            }
                            this.Data.Add(reader.ReadMessage<PlayerIOClient.Internal.PlayerIOChannel.KeyValueItem>(new PlayerIOClient.Internal.PlayerIOChannel.KeyValueItem()));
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
        /// <summary>
        /// Sums the five fields under the same conditions Serialize uses. Example: Id measuring 1 +
        /// 9, Type 1 + 5, no SenderUserId, Created 1 + 5 and one Data item 1 + 12 gives 10 + 6 + 0
        /// + 6 + 13 = 35.
        /// </summary>
        public int CalculateSize(object sizeCacheId)
        {
            if (object.ReferenceEquals(this.cachedSizeId, sizeCacheId)) {
                return cachedSize;
            }
            int sizeofMessage = 0;
            if ((this.Id != null)) {
                sizeofMessage += (PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetTagSize(1) + PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetStringSize(this.Id));
            }
            if ((this.Type != null)) {
                sizeofMessage += (PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetTagSize(2) + PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetStringSize(this.Type));
            }
            if ((this.SenderUserId != null)) {
                sizeofMessage += (PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetTagSize(3) + PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetStringSize(this.SenderUserId));
            }
            // Uses the same nonzero test as Serialize; if the two conditions drifted apart, the
            // measured size would disagree with the bytes written.
            if ((this.Created != 0L)) {
                sizeofMessage += (PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetTagSize(4) + PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetInt64Size(this.Created));
            }
            if (((this.Data != null) 
                        && (this.Data.Count > 0))) {
                foreach (PlayerIOClient.Internal.PlayerIOChannel.KeyValueItem elem in this.Data) {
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
    /// Wraps call 244, which sends an empty request and converts the GameRequestsRefreshOutput response into T.
    /// </summary>
    public abstract class GameRequestsRefreshCall<T> {
        /// <summary>
        /// Must be set before Call or CallAsync; both dereference it.
        /// </summary>
        public PlayerIOClient.Internal.PlayerIOChannel Channel;
        /// <summary>
        /// One-shot flag for CallAsync: set before the request and not cleared in this class.
        /// </summary>
        private bool inUse = false;
        /// <summary>
        /// Kept from CallAsync until success runs.
        /// </summary>
        private Callback<T> onSuccess;
        /// <summary>
        /// Supplied by subclasses to turn the refresh response into T.
        /// </summary>
        public abstract T Convert(PlayerIOClient.Internal.PlayerIOChannel.GameRequestsRefreshOutput output);
        /// <summary>
        /// Sends a new empty GameRequestsRefreshArgs as call 244 and returns Convert of the
        /// response; no request fields depend on the caller's state.
        /// </summary>
        public T Call()
        {
            return Convert(this.Channel.Call<PlayerIOClient.Internal.PlayerIOChannel.GameRequestsRefreshArgs, PlayerIOClient.Internal.PlayerIOChannel.GameRequestsRefreshOutput, PlayerIOError>(244, new PlayerIOClient.Internal.PlayerIOChannel.GameRequestsRefreshArgs()));
        }
        /// <summary>
        /// Checks and sets inUse, stores onSuccess, then sends call 244 with success and onError as
        /// completion handlers; a second call on this instance throws System.Exception before
        /// sending.
        /// </summary>
        public void CallAsync(Callback<T> onSuccess, Callback<PlayerIOError> onError)
        {
            if ((!this.inUse)) {
                this.inUse = true;
                this.onSuccess = onSuccess;
                Channel.Call<PlayerIOClient.Internal.PlayerIOChannel.GameRequestsRefreshArgs, PlayerIOClient.Internal.PlayerIOChannel.GameRequestsRefreshOutput, PlayerIOError>(244, new PlayerIOClient.Internal.PlayerIOChannel.GameRequestsRefreshArgs(), success, onError);
            } else {
                throw new System.Exception("Caller already in use");
            }
        }
        /// <summary>
        /// Runs Convert even when onSuccess is null, then forwards the converted value if a
        /// callback was given.
        /// </summary>
        private void success(PlayerIOClient.Internal.PlayerIOChannel.GameRequestsRefreshOutput output)
        {
            T converted = Convert(output);
            if ((this.onSuccess != null)) {
                this.onSuccess(converted);
            }
        }
    }

    /// <summary>
    /// Request for call 247 carrying only a repeated list of request id strings in field 1.
    /// </summary>
    public class GameRequestsDeleteArgs: PlayerIOClient.Internal.MPB.IMessage {
        private System.Collections.Generic.List<string> requestIds;
        public System.Collections.Generic.List<string> RequestIds {
            get {
                return this.requestIds;
            }
            set {
                this.requestIds = value;
            }
        }
        /// <summary>
        /// Each non-null id becomes one field-1 string; a null or empty list produces an empty
        /// message.
        /// </summary>
        public void Serialize(PlayerIOClient.Internal.MPB.ProtobufWriter writer, object sizeCacheId)
        {
            if (((this.RequestIds != null) 
                        && (this.RequestIds.Count > 0))) {
                foreach (string elem in this.RequestIds) {
                    if ((elem != null)) {
                        writer.WriteTag(1, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
                        writer.WriteString(elem);
                    }
                }
            }
        }
        /// <summary>
        /// Appends each field-1 string to RequestIds, creating the list on the first; with no field
        /// 1 the list stays as it was, null on a fresh object. A field 1 with a non-LengthDelimited
        /// wire type throws.
        /// </summary>
        public void Deserialize(PlayerIOClient.Internal.MPB.ProtobufReader reader)
        {
            int fieldNumber;
            PlayerIOClient.Internal.MPB.WireType wireType;
            while (reader.ReadHeader(out fieldNumber, out wireType)) {
                switch (fieldNumber) {
                    case 1:
                        if (wireType == PlayerIOClient.Internal.MPB.WireType.LengthDelimited) {
                            if (((object)(this.RequestIds) == (object)null)) {
                                this.RequestIds = new System.Collections.Generic.List<string>();
                            }
                            this.RequestIds.Add(reader.ReadString());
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
        /// <summary>
        /// Three ids measuring 1 + 5 each give 18; null ids add nothing, as in Serialize.
        /// </summary>
        public int CalculateSize(object sizeCacheId)
        {
            if (object.ReferenceEquals(this.cachedSizeId, sizeCacheId)) {
                return cachedSize;
            }
            int sizeofMessage = 0;
            if (((this.RequestIds != null) 
                        && (this.RequestIds.Count > 0))) {
                foreach (string elem in this.RequestIds) {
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
    /// Response shaped like GameRequestsRefreshOutput: repeated request entries in field 1 and a flag in field
    /// 2, which defaults to false.
    /// </summary>
    public class GameRequestsDeleteOutput: PlayerIOClient.Internal.MPB.IMessage {
        private System.Collections.Generic.List<PlayerIOClient.Internal.PlayerIOChannel.WaitingGameRequest> requests;
        private bool moreRequestsWaiting;
        public System.Collections.Generic.List<PlayerIOClient.Internal.PlayerIOChannel.WaitingGameRequest> Requests {
            get {
                return this.requests;
            }
            set {
                this.requests = value;
            }
        }
        public bool MoreRequestsWaiting {
            get {
                return this.moreRequestsWaiting;
            }
            set {
                this.moreRequestsWaiting = value;
            }
        }
        /// <summary>
        /// Writes each non-null request as a nested field-1 message, then the field-2 bool only
        /// when it is true; an empty list with false yields zero bytes.
        /// </summary>
        public void Serialize(PlayerIOClient.Internal.MPB.ProtobufWriter writer, object sizeCacheId)
        {
            if (((this.Requests != null) 
                        && (this.Requests.Count > 0))) {
                foreach (PlayerIOClient.Internal.PlayerIOChannel.WaitingGameRequest elem in this.Requests) {
                    if ((elem != null)) {
                        writer.WriteTag(1, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
                        writer.WriteMessage(elem, sizeCacheId);
                    }
                }
            }
            if ((this.MoreRequestsWaiting != false)) {
                writer.WriteTag(2, PlayerIOClient.Internal.MPB.WireType.Varint);
                writer.WriteBool(this.MoreRequestsWaiting);
            }
        }
        /// <summary>
        /// Field 1 appends to Requests, creating the list on the first entry; field 2 sets the flag
        /// from a Varint. Either field under the wrong wire type throws, and unknown field numbers
        /// are skipped.
        /// </summary>
        public void Deserialize(PlayerIOClient.Internal.MPB.ProtobufReader reader)
        {
            int fieldNumber;
            PlayerIOClient.Internal.MPB.WireType wireType;
            while (reader.ReadHeader(out fieldNumber, out wireType)) {
                switch (fieldNumber) {
                    case 1:
                        if (wireType == PlayerIOClient.Internal.MPB.WireType.LengthDelimited) {
                            if (((object)(this.Requests) == (object)null)) {
                                this.Requests = new System.Collections.Generic.List<PlayerIOClient.Internal.PlayerIOChannel.WaitingGameRequest>();
                            }
                            this.Requests.Add(reader.ReadMessage<PlayerIOClient.Internal.PlayerIOChannel.WaitingGameRequest>(new PlayerIOClient.Internal.PlayerIOChannel.WaitingGameRequest()));
                        } else {
                            throw new PlayerIOClient.Internal.MPB.MessageStreamException.InvalidWireTypeException(1, "Requests");
                        }
                        break;
                    case 2:
                        if (wireType == PlayerIOClient.Internal.MPB.WireType.Varint) {
                            this.MoreRequestsWaiting = reader.ReadBool();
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
        /// <summary>
        /// Each non-null request adds its tag plus nested size and a true flag adds tag plus bool
        /// size, with the result cached against sizeCacheId by reference.
        /// </summary>
        public int CalculateSize(object sizeCacheId)
        {
            if (object.ReferenceEquals(this.cachedSizeId, sizeCacheId)) {
                return cachedSize;
            }
            int sizeofMessage = 0;
            if (((this.Requests != null) 
                        && (this.Requests.Count > 0))) {
                foreach (PlayerIOClient.Internal.PlayerIOChannel.WaitingGameRequest elem in this.Requests) {
                    if ((elem != null)) {
                        sizeofMessage += (PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetTagSize(1) + PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetMessageSize(elem, sizeCacheId));
                    }
                }
            }
            if ((this.MoreRequestsWaiting != false)) {
                sizeofMessage += (PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetTagSize(2) + PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetBoolSize(this.MoreRequestsWaiting));
            }
            this.cachedSizeId = sizeCacheId;
            this.cachedSize = sizeofMessage;
            return sizeofMessage;
        }
    }

    public abstract partial class GameRequestsDeleteCall<T> {
        /// <summary>
        /// Must be set before Call, which dereferences it.
        /// </summary>
        public PlayerIOClient.Internal.PlayerIOChannel Channel;
        private Callback<T> onSuccess;
        /// <summary>
        /// Passed into GameRequestsDeleteArgs as the same list object, not a copy.
        /// </summary>
        public System.Collections.Generic.List<string> RequestIds;
        /// <summary>
        /// Supplied by subclasses to turn the delete response into T.
        /// </summary>
        public abstract T Convert(PlayerIOClient.Internal.PlayerIOChannel.GameRequestsDeleteOutput output);
        /// <summary>
        /// Builds the delete request from RequestIds as they are at call time, sends it as call 247
        /// and returns Convert of the GameRequestsDeleteOutput; nothing here catches, so failures
        /// from Channel.Call reach the caller.
        /// </summary>
        public T Call()
        {
            return Convert(this.Channel.Call<PlayerIOClient.Internal.PlayerIOChannel.GameRequestsDeleteArgs, PlayerIOClient.Internal.PlayerIOChannel.GameRequestsDeleteOutput, PlayerIOError>(247, new PlayerIOClient.Internal.PlayerIOChannel.GameRequestsDeleteArgs() {RequestIds = RequestIds}));
        }
    }
}
}
