/*
 * Defines protocol-buffer style request, response and error messages that travel over a
 * PlayerIOChannel, plus a Caller that drives one request. Each message class keeps three members
 * in step: Serialize writes a tag and value per set field, Deserialize reads tags back until the
 * reader runs out, and CalculateSize adds up the same fields and caches the total per sizeCacheId
 * object. Caller<T> copies its public header fields into a CachedHeaders and sends it as method 10
 * on Channel. The RenewedHeaders reply goes through the abstract Convert, either returned directly
 * or handed to a callback.
 */
using System;
using System.Collections.Generic;
using System.Text;

using PlayerIOClient.Internal.MPB;

namespace PlayerIOClient.Internal
{
    using PlayerIO = PlayerIOChannel;
    using Message = Converters;
    #pragma warning disable 1591, 0169

	public abstract partial class PlayerIOChannel
	{
		/// <summary>
		/// Request message that Caller builds: eight optional fields on wire numbers 1 to 8, of
		/// which 6 and 8 are repeated. GameId is stored in applicationIdField and goes out as field
		/// 1.
		/// </summary>
		public class CachedHeaders : MessageBase
		{
			private string applicationIdField;

			private string connectionIdField;

			private string userIdField;

			private string authField;

			private string partnerIdField;

			/// <summary>
			/// Repeated field 6. Every element becomes its own tag and string pair on the wire
			/// rather than one packed block.
			/// </summary>
			private System.Collections.Generic.List<string> playerInsightSegmentsField;

			private string clientAPIField;

			/// <summary>
			/// Repeated field 8, holding embedded ClientInfo_Entry messages, each length-delimited
			/// under its own tag.
			/// </summary>
			private System.Collections.Generic.List<ClientInfo_Entry> clientInfoField;

			public string GameId
			{
				get
				{
					return this.applicationIdField;
				}
				set
				{
					this.applicationIdField = value;
				}
			}

			public string ConnectionId
			{
				get
				{
					return this.connectionIdField;
				}
				set
				{
					this.connectionIdField = value;
				}
			}

			public string UserId
			{
				get
				{
					return this.userIdField;
				}
				set
				{
					this.userIdField = value;
				}
			}

			public string Auth
			{
				get
				{
					return this.authField;
				}
				set
				{
					this.authField = value;
				}
			}

			public string PartnerId
			{
				get
				{
					return this.partnerIdField;
				}
				set
				{
					this.partnerIdField = value;
				}
			}

			public List<string> PlayerInsightSegments
			{
				get { return playerInsightSegmentsField; }
				set { playerInsightSegmentsField = value; }
			}

			public string ClientAPI
			{
				get
				{
					return this.clientAPIField;
				}
				set
				{
					this.clientAPIField = value;
				}
			}

			public List<ClientInfo_Entry> ClientInfo
			{
				get
				{
					return this.clientInfoField;
				}
				set
				{
					this.clientInfoField = value;
				}
			}

        /// <summary>
        /// Fields are written in ascending field-number order. A null string is left out entirely,
        /// so a reader starting from a fresh object keeps that property null. The same sizeCacheId
        /// is passed down to nested messages.
        /// </summary>
        public void Serialize(Writer writer, object sizeCacheId)
        {
            if (GameId != null) {
                writer.WriteTag(1, WireType.LengthDelimited);
                writer.WriteString(GameId);
            }
            if (ConnectionId != null) {
                writer.WriteTag(2, WireType.LengthDelimited);
                writer.WriteString(ConnectionId);
            }
            if (UserId != null) {
                writer.WriteTag(3, WireType.LengthDelimited);
                writer.WriteString(UserId);
            }
            if (Auth != null) {
                writer.WriteTag(4, WireType.LengthDelimited);
                writer.WriteString(Auth);
            }
            if (PartnerId != null) {
                writer.WriteTag(5, WireType.LengthDelimited);
                writer.WriteString(PartnerId);
            }
            // Null entries are dropped without error, so the list ["a", null, "b"] goes out as two
            // tag-6 records and reads back as ["a", "b"]. An empty or null list writes nothing.
            if (PlayerInsightSegments != null && PlayerInsightSegments.Count > 0)
                foreach (string val in PlayerInsightSegments)
                    if (val != null) {
                        writer.WriteTag(6, WireType.LengthDelimited);
                        writer.WriteString(val);
                    }

            if (ClientAPI != null) {
                writer.WriteTag(7, WireType.LengthDelimited);
                writer.WriteString(ClientAPI);
            }
            // Same rule as the segments: each non-null entry is written as a nested message under
            // tag 8, and null entries are skipped.
            if (ClientInfo != null && ClientInfo.Count > 0)
                foreach (ClientInfo_Entry val in ClientInfo)
                    if (val != null) {
                        writer.WriteTag(8, WireType.LengthDelimited);
                        writer.WriteMessage(val, sizeCacheId);
                    }
        }

        /// <summary>
        /// Loops until ReadHeader returns false. A known field number arriving with the wrong wire
        /// type throws a ProtocolBufferException carrying the number and property name. Unknown
        /// field numbers are skipped rather than rejected.
        /// </summary>
        public void Deserialize(Reader reader)
        {
            int fieldNumber;
            WireType wireType;

            while (reader.ReadHeader(out fieldNumber, out wireType))
            switch (fieldNumber) {
                // For single-valued fields a later occurrence overwrites an earlier one, so if tag
                // 1 appears twice, the last GameId wins.
                case 1: if (wireType == WireType.LengthDelimited) GameId = reader.ReadString();
                else throw new ProtocolBuffer.ProtocolBufferException(1, "GameId"); break;
                case 2: if (wireType == WireType.LengthDelimited) ConnectionId = reader.ReadString();
                else throw new ProtocolBuffer.ProtocolBufferException(2, "ConnectionId"); break;
                case 3: if (wireType == WireType.LengthDelimited) UserId = reader.ReadString();
                else throw new ProtocolBuffer.ProtocolBufferException(3, "UserId"); break;
                case 4: if (wireType == WireType.LengthDelimited) Auth = reader.ReadString();
                else throw new ProtocolBuffer.ProtocolBufferException(4, "Auth"); break;
                case 5: if (wireType == WireType.LengthDelimited) PartnerId = reader.ReadString();
                else throw new ProtocolBuffer.ProtocolBufferException(5, "PartnerId"); break;
                case 6:
                    {
                        if (wireType == WireType.LengthDelimited) {
                            // The list is created only on the first element, and elements are
                            // appended. Deserializing into an object that already holds segments
                            // keeps the old ones ahead of the new.
                            if (PlayerInsightSegments == null) PlayerInsightSegments = new System.Collections.Generic.List<string>();
                            PlayerInsightSegments.Add(reader.ReadString());
                        } else throw new ProtocolBuffer.ProtocolBufferException(6, "PlayerInsightSegments");
                        break;
                    }
                case 7: if (wireType == WireType.LengthDelimited) ClientAPI = reader.ReadString();
                else throw new ProtocolBuffer.ProtocolBufferException(7, "ClientAPI"); break;
                case 8:
                    {
                        if (wireType == WireType.LengthDelimited) {
                            if (ClientInfo == null) ClientInfo = new System.Collections.Generic.List<ClientInfo_Entry>();
                            // Each entry is read into a fresh ClientInfo_Entry and appended, in
                            // wire order.
                            ClientInfo.Add(reader.ReadMessage<ClientInfo_Entry>(new ClientInfo_Entry()));
                        } else throw new ProtocolBuffer.ProtocolBufferException(8, "ClientInfo");
                        break;
                    }
                default: reader.Skip(fieldNumber, wireType); break;
            }
        }

        /// <summary>
        /// Remembers which sizeCacheId object the cached total was computed for; compared by
        /// reference in CalculateSize.
        /// </summary>
        object cachedSizeId = null;
        int cachedSize = 0;

        /// <summary>
        /// Must test the same conditions as Serialize, field by field, or the reported size will
        /// not equal the number of bytes actually written. Each present field adds its tag size
        /// plus its payload size.
        /// </summary>
        public int CalculateSize(object sizeCacheId)
        {
            // A repeat call with the same sizeCacheId object returns the stored total without
            // looking at the fields. After changing any field, pass a new object, or the stale
            // size comes back.
            if (cachedSizeId == sizeCacheId) return cachedSize;

            int size = 0;
            if (GameId != null)
                size += SizeUtil.GetTagSize(1) + SizeUtil.GetStringSize(GameId);
            if (ConnectionId != null)
                size += SizeUtil.GetTagSize(2) + SizeUtil.GetStringSize(ConnectionId);
            if (UserId != null)
                size += SizeUtil.GetTagSize(3) + SizeUtil.GetStringSize(UserId);
            if (Auth != null)
                size += SizeUtil.GetTagSize(4) + SizeUtil.GetStringSize(Auth);
            if (PartnerId != null)
                size += SizeUtil.GetTagSize(5) + SizeUtil.GetStringSize(PartnerId);
            if (PlayerInsightSegments != null && PlayerInsightSegments.Count > 0)
                foreach (string val in PlayerInsightSegments)
                    if (val != null)
                        size += SizeUtil.GetTagSize(6) + SizeUtil.GetStringSize(val);
            if (ClientAPI != null)
                size += SizeUtil.GetTagSize(7) + SizeUtil.GetStringSize(ClientAPI);
            if (ClientInfo != null && ClientInfo.Count > 0)
                foreach (ClientInfo_Entry val in ClientInfo)
                    if (val != null)
                        size += SizeUtil.GetTagSize(8) + SizeUtil.GetMessageSize(val, sizeCacheId);

            // The key and total are stored together so the next call with this key can return
            // early.
            cachedSizeId = sizeCacheId;
            cachedSize = size;
            return size;
        }

        }

		/// <summary>
		/// Message of two optional strings, Key as field 1 and Value as field 2.
		/// </summary>
		public class KeyValueItem : MessageBase
		{
			private string keyField;

			private string valueField;

			public string Key
			{
				get
				{
					return this.keyField;
				}
				set
				{
					this.keyField = value;
				}
			}

			public string Value
			{
				get
				{
					return this.valueField;
				}
				set
				{
					this.valueField = value;
				}
			}

        /// <summary>
        /// Either string is written only when it is non-null, so a pair with a null Value sends
        /// just the key.
        /// </summary>
        public void Serialize(Writer writer, object sizeCacheId)
        {
            if (Key != null) {
                writer.WriteTag(1, WireType.LengthDelimited);
                writer.WriteString(Key);
            }
            if (Value != null) {
                writer.WriteTag(2, WireType.LengthDelimited);
                writer.WriteString(Value);
            }
        }

        /// <summary>
        /// Reads Key and Value; a wrong wire type on either throws, and any other field number is
        /// skipped.
        /// </summary>
        public void Deserialize(Reader reader)
        {
            int fieldNumber;
            WireType wireType;

            while (reader.ReadHeader(out fieldNumber, out wireType))
            switch (fieldNumber) {
                case 1: if (wireType == WireType.LengthDelimited) Key = reader.ReadString();
                else throw new ProtocolBuffer.ProtocolBufferException(1, "Key"); break;
                case 2: if (wireType == WireType.LengthDelimited) Value = reader.ReadString();
                else throw new ProtocolBuffer.ProtocolBufferException(2, "Value"); break;
                default: reader.Skip(fieldNumber, wireType); break;
            }
        }

        object cachedSizeId = null;
        int cachedSize = 0;

        /// <summary>
        /// Worked case under standard protocol buffer encoding: Key "ab" with Value null gives one
        /// tag byte for field 1 plus one length byte and two data bytes, so 4.
        /// </summary>
        public int CalculateSize(object sizeCacheId)
        {
            if (cachedSizeId == sizeCacheId) return cachedSize;

            int size = 0;
            if (Key != null)
                size += SizeUtil.GetTagSize(1) + SizeUtil.GetStringSize(Key);
            if (Value != null)
                size += SizeUtil.GetTagSize(2) + SizeUtil.GetStringSize(Value);

            cachedSizeId = sizeCacheId;
            cachedSize = size;
            return size;
        }

        }

		/// <summary>
		/// Reply message that Caller receives from channel method 10 and passes to Convert.
		/// </summary>
		public class RenewedHeaders : MessageBase
		{
			private string tokenField;

			private string userIdField;

			/// <summary>
			/// Written only when true; a message without field 3 reads back as false.
			/// </summary>
			private bool showBrandingField;

			private string gameFSRedirectMapField;

			private string partnerIdField;

			private PlayerInsightState playerInsightStateField;

			public string Token
			{
				get
				{
					return this.tokenField;
				}
				set
				{
					this.tokenField = value;
				}
			}

			public string UserId
			{
				get
				{
					return this.userIdField;
				}
				set
				{
					this.userIdField = value;
				}
			}

			public bool ShowBranding
			{
				get
				{
					return this.showBrandingField;
				}
				set
				{
					this.showBrandingField = value;
				}
			}

			public string GameFSRedirectMap
			{
				get
				{
					return this.gameFSRedirectMapField;
				}
				set
				{
					this.gameFSRedirectMapField = value;
				}
			}

			public string PartnerId
			{
				get
				{
					return this.partnerIdField;
				}
				set
				{
					this.partnerIdField = value;
				}
			}

			public PlayerInsightState PlayerInsightState
			{
				get
				{
					return this.playerInsightStateField;
				}
				set
				{
					this.playerInsightStateField = value;
				}
			}

        public void Serialize(Writer writer, object sizeCacheId)
        {
            if (Token != null) {
                writer.WriteTag(1, WireType.LengthDelimited);
                writer.WriteString(Token);
            }
            if (UserId != null) {
                writer.WriteTag(2, WireType.LengthDelimited);
                writer.WriteString(UserId);
            }
            // False is the default, so skipping it loses nothing: absent on the wire, the reader
            // keeps false. True goes out as a varint.
            if (ShowBranding != false) {
                writer.WriteTag(3, WireType.Varint);
                writer.WriteBool(ShowBranding);
            }
            if (GameFSRedirectMap != null) {
                writer.WriteTag(4, WireType.LengthDelimited);
                writer.WriteString(GameFSRedirectMap);
            }
            if (PartnerId != null) {
                writer.WriteTag(5, WireType.LengthDelimited);
                writer.WriteString(PartnerId);
            }
            if (PlayerInsightState != null) {
                writer.WriteTag(6, WireType.LengthDelimited);
                writer.WriteMessage(PlayerInsightState, sizeCacheId);
            }
        }

        public void Deserialize(Reader reader)
        {
            int fieldNumber;
            WireType wireType;

            while (reader.ReadHeader(out fieldNumber, out wireType))
            switch (fieldNumber) {
                case 1: if (wireType == WireType.LengthDelimited) Token = reader.ReadString();
                else throw new ProtocolBuffer.ProtocolBufferException(1, "Token"); break;
                case 2: if (wireType == WireType.LengthDelimited) UserId = reader.ReadString();
                else throw new ProtocolBuffer.ProtocolBufferException(2, "UserId"); break;
                // A boolean must arrive as a varint; any other wire type for field 3 throws.
                case 3: if (wireType == WireType.Varint) ShowBranding = reader.ReadBool();
                else throw new ProtocolBuffer.ProtocolBufferException(3, "ShowBranding"); break;
                case 4: if (wireType == WireType.LengthDelimited) GameFSRedirectMap = reader.ReadString();
                else throw new ProtocolBuffer.ProtocolBufferException(4, "GameFSRedirectMap"); break;
                case 5: if (wireType == WireType.LengthDelimited) PartnerId = reader.ReadString();
                else throw new ProtocolBuffer.ProtocolBufferException(5, "PartnerId"); break;
                // A second occurrence of field 6 replaces the earlier PlayerInsightState instead
                // of merging into it, because each read starts from a new instance.
                case 6: if (wireType == WireType.LengthDelimited) PlayerInsightState = reader.ReadMessage<PlayerInsightState>(new PlayerInsightState());
                else throw new ProtocolBuffer.ProtocolBufferException(6, "PlayerInsightState"); break;
                default: reader.Skip(fieldNumber, wireType); break;
            }
        }

        object cachedSizeId = null;
        int cachedSize = 0;

        public int CalculateSize(object sizeCacheId)
        {
            if (cachedSizeId == sizeCacheId) return cachedSize;

            int size = 0;
            if (Token != null)
                size += SizeUtil.GetTagSize(1) + SizeUtil.GetStringSize(Token);
            if (UserId != null)
                size += SizeUtil.GetTagSize(2) + SizeUtil.GetStringSize(UserId);
            // Kept conditional on true so the size matches Serialize, which skips false.
            if (ShowBranding != false)
                size += SizeUtil.GetTagSize(3) + SizeUtil.GetBoolSize(ShowBranding);
            if (GameFSRedirectMap != null)
                size += SizeUtil.GetTagSize(4) + SizeUtil.GetStringSize(GameFSRedirectMap);
            if (PartnerId != null)
                size += SizeUtil.GetTagSize(5) + SizeUtil.GetStringSize(PartnerId);
            if (PlayerInsightState != null)
                size += SizeUtil.GetTagSize(6) + SizeUtil.GetMessageSize(PlayerInsightState, sizeCacheId);

            cachedSizeId = sizeCacheId;
            cachedSize = size;
            return size;
        }

        }

		/// <summary>
		/// Nested message in RenewedHeaders: an online-player count as field 1 and a repeated list
		/// of ClientInfo_Entry as field 2.
		/// </summary>
		public class PlayerInsightState : MessageBase
		{
			private int playersOnlineField;

			private System.Collections.Generic.List<ClientInfo_Entry> segmentsField;

			public int PlayersOnline
			{
				get
				{
					return this.playersOnlineField;
				}
				set
				{
					this.playersOnlineField = value;
				}
			}

			public System.Collections.Generic.List<ClientInfo_Entry> Segments
			{
				get
				{
					return this.segmentsField;
				}
				set
				{
					this.segmentsField = value;
				}
			}

        public void Serialize(Writer writer, object sizeCacheId)
        {
            // Zero is the default and is not written; it reads back as zero because the field
            // keeps its default.
            if (PlayersOnline != 0) {
                writer.WriteTag(1, WireType.Varint);
                writer.WriteInt32(PlayersOnline);
            }
            // Null entries in Segments are skipped; each other entry becomes its own tag-2 nested
            // message.
            if (Segments != null && Segments.Count > 0)
                foreach (ClientInfo_Entry val in Segments)
                    if (val != null) {
                        writer.WriteTag(2, WireType.LengthDelimited);
                        writer.WriteMessage(val, sizeCacheId);
                    }
        }

        public void Deserialize(Reader reader)
        {
            int fieldNumber;
            WireType wireType;

            while (reader.ReadHeader(out fieldNumber, out wireType))
            switch (fieldNumber) {
                case 1: if (wireType == WireType.Varint) PlayersOnline = reader.ReadInt32();
                else throw new ProtocolBuffer.ProtocolBufferException(1, "PlayersOnline"); break;
                case 2:
                    {
                        if (wireType == WireType.LengthDelimited) {
                            if (Segments == null) Segments = new System.Collections.Generic.List<ClientInfo_Entry>();
                            // Segments is created on first use and appended to, as in
                            // CachedHeaders.
                            Segments.Add(reader.ReadMessage<ClientInfo_Entry>(new ClientInfo_Entry()));
                        } else throw new ProtocolBuffer.ProtocolBufferException(2, "Segments");
                        break;
                    }
                default: reader.Skip(fieldNumber, wireType); break;
            }
        }

        object cachedSizeId = null;
        int cachedSize = 0;

        public int CalculateSize(object sizeCacheId)
        {
            if (cachedSizeId == sizeCacheId) return cachedSize;

            int size = 0;
            // Sizes only the fields Serialize writes, so a zero count contributes nothing.
            if (PlayersOnline != 0)
                size += SizeUtil.GetTagSize(1) + SizeUtil.GetInt32Size(PlayersOnline);
            if (Segments != null && Segments.Count > 0)
                foreach (ClientInfo_Entry val in Segments)
                    if (val != null)
                        size += SizeUtil.GetTagSize(2) + SizeUtil.GetMessageSize(val, sizeCacheId);

            cachedSizeId = sizeCacheId;
            cachedSize = size;
            return size;
        }

        }

		/// <summary>
		/// Error reply carrying a numeric code as field 1 and text as field 2.
		/// </summary>
		public class ErrorMessage : MessageBase
		{
			private int errorCodeField;

			private string messageField;

			public int ErrorCode
			{
				get
				{
					return this.errorCodeField;
				}
				set
				{
					this.errorCodeField = value;
				}
			}

			public string Message
			{
				get
				{
					return this.messageField;
				}
				set
				{
					this.messageField = value;
				}
			}

        public void Serialize(Writer writer, object sizeCacheId)
        {
            // A code of 0 is omitted, so on the reading side a zero code and an absent code look
            // the same.
            if (ErrorCode != 0) {
                writer.WriteTag(1, WireType.Varint);
                writer.WriteInt32(ErrorCode);
            }
            if (Message != null) {
                writer.WriteTag(2, WireType.LengthDelimited);
                writer.WriteString(Message);
            }
        }

        public void Deserialize(Reader reader)
        {
            int fieldNumber;
            WireType wireType;

            while (reader.ReadHeader(out fieldNumber, out wireType))
            switch (fieldNumber) {
                case 1: if (wireType == WireType.Varint) ErrorCode = reader.ReadInt32();
                else throw new ProtocolBuffer.ProtocolBufferException(1, "ErrorCode"); break;
                case 2: if (wireType == WireType.LengthDelimited) Message = reader.ReadString();
                else throw new ProtocolBuffer.ProtocolBufferException(2, "Message"); break;
                default: reader.Skip(fieldNumber, wireType); break;
            }
        }

        object cachedSizeId = null;
        int cachedSize = 0;

        /// <summary>
        /// Uses the same per-key caching as the other messages; reuse of a key after changing
        /// ErrorCode or Message returns the earlier total.
        /// </summary>
        public int CalculateSize(object sizeCacheId)
        {
            if (cachedSizeId == sizeCacheId) return cachedSize;

            int size = 0;
            if (ErrorCode != 0)
                size += SizeUtil.GetTagSize(1) + SizeUtil.GetInt32Size(ErrorCode);
            if (Message != null)
                size += SizeUtil.GetTagSize(2) + SizeUtil.GetStringSize(Message);

            cachedSizeId = sizeCacheId;
            cachedSize = size;
            return size;
        }

        }

    /// <summary>
    /// Drives one header-renewal request: a subclass supplies Convert to turn the RenewedHeaders
    /// reply into T, and the caller sets Channel and the header fields before Call or CallAsync.
    /// </summary>
    public abstract class Caller<T>
    {
        /// <summary>
        /// Must be set before Call or CallAsync; with null, the Channel.Call line throws a
        /// NullReferenceException.
        /// </summary>
        public PlayerIO Channel;
        /// <summary>
        /// Held between CallAsync and the success handler, which reads it when the reply arrives.
        /// </summary>
        Callback<T> onSuccess;

        /// <summary>
        /// Header values are copied into a new CachedHeaders at every call, so changes made between
        /// calls take effect on the next one.
        /// </summary>
        public string GameId;
        public string ConnectionId;
        public string UserId;
        public string Auth;
        public string PartnerId;
        public List<string> PlayerInsightSegments;
        public string ClientAPI;
        /// <summary>
        /// Kept as a dictionary here and turned into the message's entry list by Message.Convert at
        /// call time.
        /// </summary>
        public Dictionary<string, string> ClientInfo;

        /// <summary>
        /// Subclasses map the reply to their result type; both Call and the async success path go
        /// through it.
        /// </summary>
        public abstract T Convert(RenewedHeaders output);

        /// <summary>
        /// Blocking form: builds the request, waits on Channel.Call for the reply and returns the
        /// converted result. It does not check or set inUse.
        /// </summary>
        public T Call()
        {
            PlayerIO.CachedHeaders input = new PlayerIO.CachedHeaders();
            input.GameId = GameId;
            input.ConnectionId = ConnectionId;
            input.UserId = UserId;
            input.Auth = Auth;
            input.PartnerId = PartnerId;
            // The list reference itself is assigned, so the request and this Caller share one list
            // object and changes made to it before sending show up in the request.
            input.PlayerInsightSegments = PlayerInsightSegments;
            input.ClientAPI = ClientAPI;
            input.ClientInfo = Message.Convert(ClientInfo);

            // Method id 10, with CachedHeaders as the request type, RenewedHeaders as the reply
            // type and PlayerIOError as the error type.
            RenewedHeaders output = Channel.Call<PlayerIO.CachedHeaders, PlayerIO.RenewedHeaders, PlayerIOError>(10, input);
            return Convert(output);
        }

        /// <summary>
        /// Set by the first CallAsync and never cleared in this class, so one instance accepts a
        /// single async call.
        /// </summary>
        bool inUse = false;

        /// <summary>
        /// Non-blocking form: stores onSuccess, builds the same request as Call and lets the
        /// channel report back. A second call on the same instance throws, even after the first has
        /// finished.
        /// </summary>
        public void CallAsync(Callback<T> onSuccess, Callback<PlayerIOError> onError)
        {
            if (!inUse)
            {
                inUse = true;
                this.onSuccess = onSuccess;

                PlayerIO.CachedHeaders input = new PlayerIO.CachedHeaders();
                input.GameId = GameId;
                input.ConnectionId = ConnectionId;
                input.UserId = UserId;
                input.Auth = Auth;
                input.PartnerId = PartnerId;
                input.PlayerInsightSegments = PlayerInsightSegments;
                input.ClientAPI = ClientAPI;
                input.ClientInfo = Message.Convert(ClientInfo);

                // The private success method is registered instead of onSuccess, so Convert runs
                // before the caller's callback sees anything; onError goes to the channel
                // unchanged.
                Channel.Call<PlayerIO.CachedHeaders, PlayerIO.RenewedHeaders, PlayerIOError>(10, input, success, onError);
            }
            else
            {
                // Raised before any request is built, so a refused second call sends nothing.
                throw new Exception("Caller already in use");
            }

        }

        /// <summary>
        /// Converts the reply first, then passes the result on. Convert still runs when onSuccess
        /// is null, and the result is then discarded.
        /// </summary>
        void success(RenewedHeaders output)
        {
            T result = Convert(output);
            if (onSuccess != null)
            {
                onSuccess(result);
            }
        }
    }

		public partial class ConnectionInfo : MessageBase
		{
			/// <summary>
			/// Plain data holder with an id, name, type, string segments and two lists of
			/// ClientInfo_Entry: Properties and Attributes.
			/// </summary>
			private string idField;

			private string nameField;

			private System.Collections.Generic.List<ClientInfo_Entry> propertiesField;

			private System.Collections.Generic.List<string> segmentsField;

			private string typeField;

			private System.Collections.Generic.List<ClientInfo_Entry> attributesField;

			public string Id
			{
				get
				{
					return this.idField;
				}
				set
				{
					this.idField = value;
				}
			}

			public string Name
			{
				get
				{
					return this.nameField;
				}
				set
				{
					this.nameField = value;
				}
			}

			public System.Collections.Generic.List<ClientInfo_Entry> Properties
			{
				get
				{
					return this.propertiesField;
				}
				set
				{
					this.propertiesField = value;
				}
			}

			public System.Collections.Generic.List<string> Segments
			{
				get
				{
					return this.segmentsField;
				}
				set
				{
					this.segmentsField = value;
				}
			}

			public string Type
			{
				get
				{
					return this.typeField;
				}
				set
				{
					this.typeField = value;
				}
			}

			public System.Collections.Generic.List<ClientInfo_Entry> Attributes
			{
				get
				{
					return this.attributesField;
				}
				set
				{
					this.attributesField = value;
				}
			}
		}
}

	    #pragma warning restore 1591
}
