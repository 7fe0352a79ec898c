/*
 * Encodes and decodes the protocol-buffer requests and replies for two sign-in calls, and drives
 * each call over a PlayerIOChannel. One call takes an OAuth access token; the other takes a Steam
 * app id and a session ticket. Each message class writes its set fields in ascending field-number
 * order, and reads them back in a loop that dispatches on field number and checks the wire type.
 * It also measures its encoded length, caching the result per cacheId object. The abstract caller
 * classes copy their public input fields into a fresh request and hand it to the channel, either
 * blocking or with callbacks, then pass the decoded reply through the subclass's Convert to
 * produce the caller's result type.
 */
using System;
using System.Collections.Generic;
using PlayerIOClient.Internal;
using PlayerIOClient.Internal.MPB;

namespace PlayerIOClient.Internal
{
    using Message = MPB.IMessage;
    public abstract partial class PlayerIOChannel
    {
        public partial class msgAuthWithFacebookOAuth : Message
        {
            #region fromProto

            /// <summary>
            /// Reads fields until the reader reports no further header. A field number seen more
            /// than once overwrites a single-valued property but appends to a list. Field numbers
            /// outside 1 to 6 are skipped rather than rejected.
            /// </summary>
            public void Deserialize(Reader reader)
            {
                // Set by ReadHeader on each pass of the loop to the field number and wire type of
                // the next encoded field.
                int fieldNo;
                Wire fieldWire;
                // The loop ends when ReadHeader returns false, so the fields may arrive in any
                // order and any subset of them.
                while (reader.ReadHeader(out fieldNo, out fieldWire))
                    switch (fieldNo)
                    {
                        case 1:
                            // Strings travel length-delimited. Any other wire type for field 1
                            // means the sender's layout disagrees with this class, so decoding
                            // stops with an exception naming the field.
                            if (fieldWire == Wire.LengthDelimited)
                                GameId = reader.ReadString();
                            else throw new ProtocolBufferException(1, "GameId");
                            break;
                        case 2:
                            if (fieldWire == Wire.LengthDelimited)
                                AccessToken = reader.ReadString();
                            else throw new ProtocolBufferException(2, "AccessToken");
                            break;
                        case 3:
                            if (fieldWire == Wire.LengthDelimited)
                                PartnerId = reader.ReadString();
                            else throw new ProtocolBufferException(3, "PartnerId");
                            break;
                        case 4:
                            if (fieldWire == Wire.LengthDelimited)
                            {
                                // The list is created only when the first element arrives, so a
                                // message with no field 4 leaves PlayerInsightSegments null. If a
                                // list is already set, decoded items are appended to it.
                                if (PlayerInsightSegments == null)
                                    PlayerInsightSegments = new System.Collections.Generic.List<System.String>();
                                // Each occurrence of field 4 carries one string, so three tagged
                                // entries become a three-item list in the order they were
                                // received.
                                PlayerInsightSegments.Add(reader.ReadString());
                            }
                            else throw new ProtocolBufferException(4, "PlayerInsightSegments");
                            break;
                        case 5:
                            if (fieldWire == Wire.LengthDelimited)
                                ClientAPI = reader.ReadString();
                            else throw new ProtocolBufferException(5, "ClientAPI");
                            break;
                        case 6:
                            if (fieldWire == Wire.LengthDelimited)
                            {
                                if (ClientInfo == null)
                                    ClientInfo = new System.Collections.Generic.List<msgClientInfoEntry>();
                                // Each field 6 occurrence holds one nested entry message.
                                // ReadMessage fills the fresh instance passed in, and the result
                                // is appended.
                                ClientInfo.Add(reader.ReadMessage<msgClientInfoEntry>(new msgClientInfoEntry()));
                            }
                            else throw new ProtocolBufferException(6, "ClientInfo");
                            break;
                        default:
                            // Skipping consumes the unknown field's bytes according to its wire
                            // type, keeping the reader aligned on the next header.
                            reader.Skip(fieldNo, fieldWire);
                            break;
                    }
            }
            /// <summary>
            /// Sums tag size plus payload size for each present field, skipping null strings, null
            /// or empty lists and null list elements. The total is remembered against cacheId.
            /// </summary>
            public int CalculateSize(object cacheId)
            {
                // The cache key is compared by reference. The stored total is returned even if
                // properties changed after it was computed, so a different cacheId object is
                // needed to remeasure. A null cacheId on a fresh instance matches the initial null
                // key and yields 0 without walking the fields.
                if (cachedSizeId == cacheId)
                    return cachedSize;

                int size = 0;
                if (GameId != null)
                    size += SizeCalculator.GetTagSize(1) + SizeCalculator.GetStringSize(GameId);
                if (AccessToken != null)
                    size += SizeCalculator.GetTagSize(2) + SizeCalculator.GetStringSize(AccessToken);
                if (PartnerId != null)
                    size += SizeCalculator.GetTagSize(3) + SizeCalculator.GetStringSize(PartnerId);
                // Each non-null element costs its own tag plus string. For segments ["a", null,
                // "b"], two tag-and-string pairs are added and the null element contributes
                // nothing.
                if (PlayerInsightSegments != null && PlayerInsightSegments.Count > 0)
                    for (int i = 0; i < PlayerInsightSegments.Count; i++)
                        if (PlayerInsightSegments[i] != null)
                            size += SizeCalculator.GetTagSize(4) + SizeCalculator.GetStringSize(PlayerInsightSegments[i]);
                if (ClientAPI != null)
                    size += SizeCalculator.GetTagSize(5) + SizeCalculator.GetStringSize(ClientAPI);
                // Nested entries are measured with the same cacheId, so an entry already measured
                // under this key reuses its stored size.
                if (ClientInfo != null && ClientInfo.Count > 0)
                    for (int i = 0; i < ClientInfo.Count; i++)
                        if (ClientInfo[i] != null)
                            size += SizeCalculator.GetTagSize(6) + SizeCalculator.GetMessageSize(ClientInfo[i], cacheId);
                // The key and total are stored together so the next call with this same object
                // takes the early return above.
                cachedSizeId = cacheId;
                cachedSize = size;
                return cachedSize;
            }
            /// <summary>
            /// Identity of the last cacheId measured. It starts null, paired with cachedSize
            /// starting at 0.
            /// </summary>
            private object cachedSizeId = null;
            private int cachedSize = 0;
            #endregion
        }

        /// <summary>
        /// Reply to the OAuth sign-in, with seven fields numbered 1 to 7. Serialize, Deserialize
        /// and CalculateSize must all use the same number for a given field, and those numbers must
        /// match the peer's layout.
        /// </summary>
        public class msgAuthWithFacebookOAuthOutput : Message
        {
            #region fromProto

            string _token = default(System.String);
            string _userId = default(System.String);
            /// <summary>
            /// Starts false, which is also the value left in place when field 3 is absent from
            /// decoded input.
            /// </summary>
            bool _showBranding = false;
            string _gameFSRedirectMap = default(System.String);
            string _facebookUserId = default(System.String);
            string _partnerId = default(System.String);
            /// <summary>
            /// Nested reply message. It stays null unless field 7 is decoded or the property is
            /// assigned.
            /// </summary>
            msg_PlayerInsightState _playerInsightState = default(msg_PlayerInsightState);

            public string Token
            {
                get { return _token; }
                set { _token = value; }
            }
            public string UserId
            {
                get { return _userId; }
                set { _userId = value; }
            }
            public bool ShowBranding
            {
                get { return _showBranding; }
                set { _showBranding = value; }
            }
            public string GameFSRedirectMap
            {
                get { return _gameFSRedirectMap; }
                set { _gameFSRedirectMap = value; }
            }
            public string FacebookUserId
            {
                get { return _facebookUserId; }
                set { _facebookUserId = value; }
            }
            public string PartnerId
            {
                get { return _partnerId; }
                set { _partnerId = value; }
            }
            public msg_PlayerInsightState PlayerInsightState
            {
                get { return _playerInsightState; }
                set { _playerInsightState = value; }
            }

            /// <summary>
            /// Writes each set field as a tag followed by its payload, in ascending field-number
            /// order. Null strings, a null nested message and a false ShowBranding are left out
            /// entirely.
            /// </summary>
            public void Serialize(Writer writer, object cacheId)
            {
                if (_token != null)
                {
                    writer.WriteTag(1, Wire.LengthDelimited);
                    writer.WriteString(_token);
                }
                if (_userId != null)
                {
                    writer.WriteTag(2, Wire.LengthDelimited);
                    writer.WriteString(_userId);
                }
                // Only true is written. False is the decoded default, so omitting it still
                // round-trips to the same value.
                if (_showBranding)
                {
                    writer.WriteTag(3, Wire.Varint);
                    writer.WriteBool(_showBranding);
                }
                if (_gameFSRedirectMap != null)
                {
                    writer.WriteTag(4, Wire.LengthDelimited);
                    writer.WriteString(_gameFSRedirectMap);
                }
                if (_facebookUserId != null)
                {
                    writer.WriteTag(5, Wire.LengthDelimited);
                    writer.WriteString(_facebookUserId);
                }
                if (_partnerId != null)
                {
                    writer.WriteTag(6, Wire.LengthDelimited);
                    writer.WriteString(_partnerId);
                }
                // The cacheId is passed on so the nested message is handled under the same key
                // that CalculateSize gives GetMessageSize.
                if (_playerInsightState != null)
                {
                    writer.WriteTag(7, Wire.LengthDelimited);
                    writer.WriteMessage(_playerInsightState, cacheId);
                }
            }
            /// <summary>
            /// Mirror of Serialize: each field number maps back to the same backing field. A
            /// repeated single-valued field keeps the last value read.
            /// </summary>
            public void Deserialize(Reader reader)
            {
                int fieldNo;
                Wire fieldWire;
                while (reader.ReadHeader(out fieldNo, out fieldWire))
                    switch (fieldNo)
                    {
                        case 1:
                            if (fieldWire == Wire.LengthDelimited)
                                _token = reader.ReadString();
                            else throw new ProtocolBufferException(1, "Token");
                            break;
                        case 2:
                            if (fieldWire == Wire.LengthDelimited)
                                _userId = reader.ReadString();
                            else throw new ProtocolBufferException(2, "UserId");
                            break;
                        case 3:
                            // Booleans are varint-encoded; any other wire type for field 3 throws
                            // instead of being guessed at.
                            switch (fieldWire)
                            {
                                case Wire.Varint:
                                    _showBranding = reader.ReadBool();
                                    break;
                                default:
                                    throw new ProtocolBufferException(3, "ShowBranding");
                            }
                            break;
                        case 4:
                            if (fieldWire == Wire.LengthDelimited)
                                _gameFSRedirectMap = reader.ReadString();
                            else throw new ProtocolBufferException(4, "GameFSRedirectMap");
                            break;
                        case 5:
                            if (fieldWire == Wire.LengthDelimited)
                                _facebookUserId = reader.ReadString();
                            else throw new ProtocolBufferException(5, "FacebookUserId");
                            break;
                        case 6:
                            if (fieldWire == Wire.LengthDelimited)
                                _partnerId = reader.ReadString();
                            else throw new ProtocolBufferException(6, "PartnerId");
                            break;
                        case 7:
                            // A second field 7 replaces the earlier nested message rather than
                            // merging with it.
                            if (fieldWire == Wire.LengthDelimited)
                                _playerInsightState = reader.ReadMessage<msg_PlayerInsightState>(new msg_PlayerInsightState());
                            else throw new ProtocolBufferException(7, "PlayerInsightState");
                            break;
                        // Unknown field numbers, such as 8, are stepped over so extra fields from
                        // the sender do not stop decoding.
                        default:
                            reader.Skip(fieldNo, fieldWire);
                            break;
                    }
            }
            /// <summary>
            /// Totals the encoded length using exactly the conditions of Serialize, so the figure
            /// matches what Serialize writes for the same state.
            /// </summary>
            public int CalculateSize(object cacheId)
            {
                if (cachedSizeId == cacheId)
                    return cachedSize;

                int size = 0;
                if (_token != null)
                    size += SizeCalculator.GetTagSize(1) + SizeCalculator.GetStringSize(_token);
                if (_userId != null)
                    size += SizeCalculator.GetTagSize(2) + SizeCalculator.GetStringSize(_userId);
                // Counted only when true, matching Serialize, which writes nothing for false.
                if (_showBranding)
                    size += SizeCalculator.GetTagSize(3) + SizeCalculator.GetBoolSize(_showBranding);
                if (_gameFSRedirectMap != null)
                    size += SizeCalculator.GetTagSize(4) + SizeCalculator.GetStringSize(_gameFSRedirectMap);
                if (_facebookUserId != null)
                    size += SizeCalculator.GetTagSize(5) + SizeCalculator.GetStringSize(_facebookUserId);
                if (_partnerId != null)
                    size += SizeCalculator.GetTagSize(6) + SizeCalculator.GetStringSize(_partnerId);
                if (_playerInsightState != null)
                    size += SizeCalculator.GetTagSize(7) + SizeCalculator.GetMessageSize(_playerInsightState, cacheId);
                // Stores the total under this key. Later calls with the same object return it
                // without recomputing, even after edits.
                cachedSizeId = cacheId;
                cachedSize = size;
                return cachedSize;
            }
            /// <summary>
            /// Reference of the last key measured; the initial null pairs with the initial size of
            /// 0.
            /// </summary>
            private object cachedSizeId = null;
            private int cachedSize = 0;
            #endregion
        }

        /// <summary>
        /// Base for the token sign-in call. A subclass supplies Convert; the user sets Channel and
        /// the public input fields, then runs Call or CallAsync.
        /// </summary>
        public abstract class CallerMessageAuthWithFacebookOAuth<T>
        {
            #region constructor And Methods

            /// <summary>
            /// Set by CallAsync and not cleared anywhere in this class, so each instance starts at
            /// most one asynchronous call. Call neither checks nor sets it.
            /// </summary>
            bool inUse = false;
            /// <summary>
            /// Must be assigned before Call or CallAsync, since both send through it.
            /// </summary>
            public PlayerIOChannel Channel;
            /// <summary>
            /// Stored by CallAsync so that success can invoke it once the reply arrives.
            /// </summary>
            Callback<T> onSuccess;

            // input fields
            public string GameId;
            public string AccessToken;
            public string PartnerId;
            public System.Collections.Generic.List<System.String> PlayerInsightSegments;
            public string ClientAPI;
            /// <summary>
            /// Key-value pairs. ClientInfoConverter turns them into the list of msgClientInfoEntry
            /// messages the request carries.
            /// </summary>
            public System.Collections.Generic.Dictionary<string, string> ClientInfo;
            #endregion

            // this one converts to the output
            public abstract T Convert(msgAuthWithFacebookOAuthOutput output);

            #region async and blocking calls

            /// <summary>
            /// Blocking form: builds the request from the current input fields, waits for the
            /// channel to return the decoded reply, and returns Convert's result.
            /// </summary>
            public T Call()
            {
                // A new request is built on every call, so changing the input fields between calls
                // changes what is sent next.
                msgAuthWithFacebookOAuth input = new msgAuthWithFacebookOAuth();
                input.GameId = GameId;
                input.AccessToken = AccessToken;
                input.PartnerId = PartnerId;
                input.PlayerInsightSegments = PlayerInsightSegments;
                input.ClientAPI = ClientAPI;
                input.ClientInfo = ClientInfoConverter.Convert(ClientInfo);
                // The reply is converted inside this method, so an exception thrown by Convert
                // reaches the caller of Call directly.
                return Convert(Channel.Call<msgAuthWithFacebookOAuth, msgAuthWithFacebookOAuthOutput, PlayerIOError>(418, input));
            }

            /// <summary>
            /// Non-blocking form. The reply is routed to success, which converts it and invokes
            /// onSuccess; onError is given straight to the channel and never passes through this
            /// class.
            /// </summary>
            public void CallAsync(Callback<T> onSuccess, Callback<PlayerIOError> onError)
            {
                // The guard is checked before anything is built, so a rejected second call leaves
                // the stored callback and the pending request untouched.
                if (!inUse)
                {
                    // Marked before the request is built, so a second CallAsync on this instance
                    // throws even if the first has not completed.
                    inUse = true;
                    // Kept in a field because success, not this method, delivers the converted
                    // result.
                    this.onSuccess = onSuccess;
                    msgAuthWithFacebookOAuth input = new msgAuthWithFacebookOAuth();
                    input.GameId = GameId;
                    input.AccessToken = AccessToken;
                    input.PartnerId = PartnerId;
                    input.PlayerInsightSegments = PlayerInsightSegments;
                    input.ClientAPI = ClientAPI;
                    input.ClientInfo = ClientInfoConverter.Convert(ClientInfo);
                    // The call returns here without waiting; the result arrives later through
                    // success.
                    Channel.Call<msgAuthWithFacebookOAuth, msgAuthWithFacebookOAuthOutput, PlayerIOError>(418, input, success, onError);
                }
                else
                    throw new System.Exception("Caller already in use");
            }


            /// <summary>
            /// Channel completion handler. It converts first and then calls onSuccess if one was
            /// given, so Convert still runs when onSuccess is null.
            /// </summary>
            void success(msgAuthWithFacebookOAuthOutput output)
            {
                T returnValue = Convert(output);
                if (onSuccess != null)
                    onSuccess(returnValue);
            }
            #endregion
        }
        /// <summary>
        /// Steam sign-in request with six fields numbered 1 to 6. Fields 4 and 6 are repeated and
        /// encoded as one tagged entry per non-null list element.
        /// </summary>
        public class msgAuthWithSteam : Message
        {
            #region fromProto

            string _gameId = default(System.String);
            string _steamAppId = default(System.String);
            string _steamSessionTicket = default(System.String);
            /// <summary>
            /// Null until assigned, or until the first field-4 entry is decoded.
            /// </summary>
            System.Collections.Generic.List<System.String> _playerInsightSegments = default(System.Collections.Generic.List<System.String>);
            string _clientAPI = default(System.String);
            /// <summary>
            /// Null until assigned, or until the first field-6 entry is decoded. The caller class
            /// fills it through ClientInfoConverter.
            /// </summary>
            System.Collections.Generic.List<msgClientInfoEntry> _clientInfo = default(System.Collections.Generic.List<msgClientInfoEntry>);

            public string GameId
            {
                get { return _gameId; }
                set { _gameId = value; }
            }
            public string SteamAppId
            {
                get { return _steamAppId; }
                set { _steamAppId = value; }
            }
            public string SteamSessionTicket
            {
                get { return _steamSessionTicket; }
                set { _steamSessionTicket = value; }
            }
            public System.Collections.Generic.List<System.String> PlayerInsightSegments
            {
                get { return _playerInsightSegments; }
                set { _playerInsightSegments = value; }
            }
            public string ClientAPI
            {
                get { return _clientAPI; }
                set { _clientAPI = value; }
            }
            public System.Collections.Generic.List<msgClientInfoEntry> ClientInfo
            {
                get { return _clientInfo; }
                set { _clientInfo = value; }
            }

            /// <summary>
            /// Emits fields in ascending number order and skips null strings. For the two lists, a
            /// null or empty list emits nothing, and null elements inside a list are skipped one by
            /// one.
            /// </summary>
            public void Serialize(Writer writer, object cacheId)
            {
                if (_gameId != null)
                {
                    writer.WriteTag(1, Wire.LengthDelimited);
                    writer.WriteString(_gameId);
                }
                if (_steamAppId != null)
                {
                    writer.WriteTag(2, Wire.LengthDelimited);
                    writer.WriteString(_steamAppId);
                }
                if (_steamSessionTicket != null)
                {
                    writer.WriteTag(3, Wire.LengthDelimited);
                    writer.WriteString(_steamSessionTicket);
                }
                // For segments ["x", null, "y"], two tag-and-string pairs are written, each with
                // field number 4.
                if (_playerInsightSegments != null && _playerInsightSegments.Count > 0)
                    for (int i = 0; i < _playerInsightSegments.Count; i++)
                        if (_playerInsightSegments[i] != null)
                        {
                            writer.WriteTag(4, Wire.LengthDelimited);
                            writer.WriteString(_playerInsightSegments[i]);
                        }
                if (_clientAPI != null)
                {
                    writer.WriteTag(5, Wire.LengthDelimited);
                    writer.WriteString(_clientAPI);
                }
                if (_clientInfo != null && _clientInfo.Count > 0)
                    for (int i = 0; i < _clientInfo.Count; i++)
                        if (_clientInfo[i] != null)
                        {
                            writer.WriteTag(6, Wire.LengthDelimited);
                            // Passes cacheId so the entry is sized under the same key this
                            // message's CalculateSize used.
                            writer.WriteMessage(_clientInfo[i], cacheId);
                        }
            }
            /// <summary>
            /// Reads until no header remains. Single-valued fields take the last value seen, and
            /// the two list fields accumulate in arrival order.
            /// </summary>
            public void Deserialize(Reader reader)
            {
                int fieldNo;
                Wire fieldWire;
                while (reader.ReadHeader(out fieldNo, out fieldWire))
                    switch (fieldNo)
                    {
                        case 1:
                            if (fieldWire == Wire.LengthDelimited)
                                _gameId = reader.ReadString();
                            else throw new ProtocolBufferException(1, "GameId");
                            break;
                        case 2:
                            if (fieldWire == Wire.LengthDelimited)
                                _steamAppId = reader.ReadString();
                            else throw new ProtocolBufferException(2, "SteamAppId");
                            break;
                        case 3:
                            if (fieldWire == Wire.LengthDelimited)
                                _steamSessionTicket = reader.ReadString();
                            else throw new ProtocolBufferException(3, "SteamSessionTicket");
                            break;
                        case 4:
                            if (fieldWire == Wire.LengthDelimited)
                            {
                                // Created lazily on the first element. If the list was already
                                // set, decoded strings are added to the existing list.
                                if (_playerInsightSegments == null)
                                    _playerInsightSegments = new System.Collections.Generic.List<System.String>();
                                _playerInsightSegments.Add(reader.ReadString());
                            }
                            else throw new ProtocolBufferException(4, "PlayerInsightSegments");
                            break;
                        case 5:
                            if (fieldWire == Wire.LengthDelimited)
                                _clientAPI = reader.ReadString();
                            else throw new ProtocolBufferException(5, "ClientAPI");
                            break;
                        case 6:
                            if (fieldWire == Wire.LengthDelimited)
                            {
                                if (_clientInfo == null)
                                    _clientInfo = new System.Collections.Generic.List<msgClientInfoEntry>();
                                // A new entry instance is filled for each occurrence of field 6
                                // and appended.
                                _clientInfo.Add(reader.ReadMessage<msgClientInfoEntry>(new msgClientInfoEntry()));
                            }
                            else throw new ProtocolBufferException(6, "ClientInfo");
                            break;
                        // Skipping keeps the reader positioned on the next header for field
                        // numbers above 6.
                        default:
                            reader.Skip(fieldNo, fieldWire);
                            break;
                    }
            }
            /// <summary>
            /// Uses the same inclusion rules as Serialize, so the total equals the byte count
            /// Serialize writes for this state.
            /// </summary>
            public int CalculateSize(object cacheId)
            {
                // Same reference-keyed cache as the other messages: changes made after measuring
                // are not seen until a different cacheId object is used.
                if (cachedSizeId == cacheId)
                    return cachedSize;

                int size = 0;
                if (_gameId != null)
                    size += SizeCalculator.GetTagSize(1) + SizeCalculator.GetStringSize(_gameId);
                if (_steamAppId != null)
                    size += SizeCalculator.GetTagSize(2) + SizeCalculator.GetStringSize(_steamAppId);
                if (_steamSessionTicket != null)
                    size += SizeCalculator.GetTagSize(3) + SizeCalculator.GetStringSize(_steamSessionTicket);
                if (_playerInsightSegments != null && _playerInsightSegments.Count > 0)
                    for (int i = 0; i < _playerInsightSegments.Count; i++)
                        if (_playerInsightSegments[i] != null)
                            size += SizeCalculator.GetTagSize(4) + SizeCalculator.GetStringSize(_playerInsightSegments[i]);
                if (_clientAPI != null)
                    size += SizeCalculator.GetTagSize(5) + SizeCalculator.GetStringSize(_clientAPI);
                // Each non-null entry adds its tag plus its nested size, measured with the same
                // cacheId so nested caches line up with this one.
                if (_clientInfo != null && _clientInfo.Count > 0)
                    for (int i = 0; i < _clientInfo.Count; i++)
                        if (_clientInfo[i] != null)
                            size += SizeCalculator.GetTagSize(6) + SizeCalculator.GetMessageSize(_clientInfo[i], cacheId);
                cachedSizeId = cacheId;
                cachedSize = size;
                return cachedSize;
            }
            private object cachedSizeId = null;
            private int cachedSize = 0;
            #endregion
        }

        /// <summary>
        /// Steam sign-in reply. It has no Facebook user id field, so PartnerId is field 5 and
        /// PlayerInsightState is field 6, one lower than in the OAuth reply.
        /// </summary>
        public class msgAuthWithSteamOutput : Message
        {
            #region fromProto

            string _token = default(System.String);
            string _userId = default(System.String);
            /// <summary>
            /// Defaults to false, which Serialize omits and Deserialize leaves unchanged when field
            /// 3 is absent.
            /// </summary>
            bool _showBranding = false;
            string _gameFSRedirectMap = default(System.String);
            string _partnerId = default(System.String);
            msg_PlayerInsightState _playerInsightState = default(msg_PlayerInsightState);

            public string Token
            {
                get { return _token; }
                set { _token = value; }
            }
            public string UserId
            {
                get { return _userId; }
                set { _userId = value; }
            }
            public bool ShowBranding
            {
                get { return _showBranding; }
                set { _showBranding = value; }
            }
            public string GameFSRedirectMap
            {
                get { return _gameFSRedirectMap; }
                set { _gameFSRedirectMap = value; }
            }
            public string PartnerId
            {
                get { return _partnerId; }
                set { _partnerId = value; }
            }
            public msg_PlayerInsightState PlayerInsightState
            {
                get { return _playerInsightState; }
                set { _playerInsightState = value; }
            }

            /// <summary>
            /// Writes set fields in ascending order. A false ShowBranding, null strings and a null
            /// nested message produce no bytes.
            /// </summary>
            public void Serialize(Writer writer, object cacheId)
            {
                if (_token != null)
                {
                    writer.WriteTag(1, Wire.LengthDelimited);
                    writer.WriteString(_token);
                }
                if (_userId != null)
                {
                    writer.WriteTag(2, Wire.LengthDelimited);
                    writer.WriteString(_userId);
                }
                if (_showBranding)
                {
                    writer.WriteTag(3, Wire.Varint);
                    writer.WriteBool(_showBranding);
                }
                if (_gameFSRedirectMap != null)
                {
                    writer.WriteTag(4, Wire.LengthDelimited);
                    writer.WriteString(_gameFSRedirectMap);
                }
                // Field 5 here, whereas the OAuth reply sends PartnerId as field 6, so the two
                // reply classes are not interchangeable on the wire.
                if (_partnerId != null)
                {
                    writer.WriteTag(5, Wire.LengthDelimited);
                    writer.WriteString(_partnerId);
                }
                if (_playerInsightState != null)
                {
                    writer.WriteTag(6, Wire.LengthDelimited);
                    writer.WriteMessage(_playerInsightState, cacheId);
                }
            }
            /// <summary>
            /// Decodes the layout Serialize writes. It throws ProtocolBufferException when a known
            /// field arrives with an unexpected wire type.
            /// </summary>
            public void Deserialize(Reader reader)
            {
                int fieldNo;
                Wire fieldWire;
                while (reader.ReadHeader(out fieldNo, out fieldWire))
                    switch (fieldNo)
                    {
                        case 1:
                            if (fieldWire == Wire.LengthDelimited)
                                _token = reader.ReadString();
                            else throw new ProtocolBufferException(1, "Token");
                            break;
                        case 2:
                            if (fieldWire == Wire.LengthDelimited)
                                _userId = reader.ReadString();
                            else throw new ProtocolBufferException(2, "UserId");
                            break;
                        // Only a varint is accepted for the boolean; a length-delimited field 3
                        // throws.
                        case 3:
                            switch (fieldWire)
                            {
                                case Wire.Varint:
                                    _showBranding = reader.ReadBool();
                                    break;
                                default:
                                    throw new ProtocolBufferException(3, "ShowBranding");
                            }
                            break;
                        case 4:
                            if (fieldWire == Wire.LengthDelimited)
                                _gameFSRedirectMap = reader.ReadString();
                            else throw new ProtocolBufferException(4, "GameFSRedirectMap");
                            break;
                        case 5:
                            if (fieldWire == Wire.LengthDelimited)
                                _partnerId = reader.ReadString();
                            else throw new ProtocolBufferException(5, "PartnerId");
                            break;
                        // A later field 6 replaces the earlier nested message instead of merging
                        // into it.
                        case 6:
                            if (fieldWire == Wire.LengthDelimited)
                                _playerInsightState = reader.ReadMessage<msg_PlayerInsightState>(new msg_PlayerInsightState());
                            else throw new ProtocolBufferException(6, "PlayerInsightState");
                            break;
                        // Field numbers above 6 are consumed and ignored, keeping the reader
                        // aligned.
                        default:
                            reader.Skip(fieldNo, fieldWire);
                            break;
                    }
            }
            /// <summary>
            /// Measures with the same conditions as Serialize and caches the total against cacheId
            /// by reference.
            /// </summary>
            public int CalculateSize(object cacheId)
            {
                if (cachedSizeId == cacheId)
                    return cachedSize;

                int size = 0;
                if (_token != null)
                    size += SizeCalculator.GetTagSize(1) + SizeCalculator.GetStringSize(_token);
                if (_userId != null)
                    size += SizeCalculator.GetTagSize(2) + SizeCalculator.GetStringSize(_userId);
                // Counted only when true, matching Serialize, which emits nothing for false.
                if (_showBranding)
                    size += SizeCalculator.GetTagSize(3) + SizeCalculator.GetBoolSize(_showBranding);
                if (_gameFSRedirectMap != null)
                    size += SizeCalculator.GetTagSize(4) + SizeCalculator.GetStringSize(_gameFSRedirectMap);
                if (_partnerId != null)
                    size += SizeCalculator.GetTagSize(5) + SizeCalculator.GetStringSize(_partnerId);
                if (_playerInsightState != null)
                    size += SizeCalculator.GetTagSize(6) + SizeCalculator.GetMessageSize(_playerInsightState, cacheId);
                // Remembered under this key; later calls with the same object skip the field walk.
                cachedSizeId = cacheId;
                cachedSize = size;
                return cachedSize;
            }
            private object cachedSizeId = null;
            private int cachedSize = 0;
            #endregion
        }

        /// <summary>
        /// Base for the Steam sign-in call. Set Channel, GameId, SteamAppId, SteamSessionTicket and
        /// the other inputs, supply Convert in a subclass, then run Call or CallAsync.
        /// </summary>
        public abstract class CallerMessageAuthWithSteam<T>
        {
            #region constructor And Methods

            /// <summary>
            /// Guards CallAsync only. Once set it stays set within this class, so the instance
            /// accepts one asynchronous call.
            /// </summary>
            bool inUse = false;
            public PlayerIOChannel Channel;
            /// <summary>
            /// Written only by CallAsync and read only by success.
            /// </summary>
            Callback<T> onSuccess;

            // input fields
            public string GameId;
            public string SteamAppId;
            public string SteamSessionTicket;
            public System.Collections.Generic.List<System.String> PlayerInsightSegments;
            public string ClientAPI;
            /// <summary>
            /// Converted through ClientInfoConverter into the entry list assigned to the request's
            /// ClientInfo.
            /// </summary>
            public System.Collections.Generic.Dictionary<string, string> ClientInfo;
            #endregion

            // this one converts to the output
            public abstract T Convert(msgAuthWithSteamOutput output);

            #region async and blocking calls

            /// <summary>
            /// Blocking form: builds a new request from the fields as they are now and returns the
            /// converted reply.
            /// </summary>
            public T Call()
            {
                msgAuthWithSteam input = new msgAuthWithSteam();
                input.GameId = GameId;
                input.SteamAppId = SteamAppId;
                input.SteamSessionTicket = SteamSessionTicket;
                input.PlayerInsightSegments = PlayerInsightSegments;
                input.ClientAPI = ClientAPI;
                input.ClientInfo = ClientInfoConverter.Convert(ClientInfo);
                // Waits for the decoded reply and returns Convert's result. inUse is neither
                // checked nor set here, so Call remains usable after CallAsync has been started.
                return Convert(Channel.Call<msgAuthWithSteam, msgAuthWithSteamOutput, PlayerIOError>(421, input));
            }

            /// <summary>
            /// Asynchronous form: starts the request and returns. The reply reaches success, and
            /// errors go from the channel directly to onError.
            /// </summary>
            public void CallAsync(Callback<T> onSuccess, Callback<PlayerIOError> onError)
            {
                if (!inUse)
                {
                    // Set before the request is sent, so a second CallAsync made from a callback
                    // or another path on this instance throws.
                    inUse = true;
                    this.onSuccess = onSuccess;
                    msgAuthWithSteam input = new msgAuthWithSteam();
                    input.GameId = GameId;
                    input.SteamAppId = SteamAppId;
                    input.SteamSessionTicket = SteamSessionTicket;
                    input.PlayerInsightSegments = PlayerInsightSegments;
                    input.ClientAPI = ClientAPI;
                    input.ClientInfo = ClientInfoConverter.Convert(ClientInfo);
                    // success is bound to this instance, so the onSuccess stored just above is the
                    // one that receives the converted result.
                    Channel.Call<msgAuthWithSteam, msgAuthWithSteamOutput, PlayerIOError>(421, input, success, onError);
                }
                else
                    throw new System.Exception("Caller already in use");
            }


            /// <summary>
            /// Converts the reply and forwards it. The null check on onSuccess lets CallAsync be
            /// started without a success callback.
            /// </summary>
            void success(msgAuthWithSteamOutput output)
            {
                T returnValue = Convert(output);
                if (onSuccess != null)
                    onSuccess(returnValue);
            }
            #endregion
        }
    }
}
