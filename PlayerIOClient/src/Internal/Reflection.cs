/*
 * Defines protocol-buffer-style messages and the callers that send them through a channel. Each
 * message writes its set fields as a tag and a value in ascending field order, and leaves defaults
 * out. It reads fields back by number: a known field with the wrong wire type throws, and an
 * unknown field is skipped. Sizes are cached per sizeCacheId, and nested messages get the same id,
 * so one pass shares one set of caches. Each caller copies its public fields into a request and
 * calls Channel.Call with a numeric id. It then either returns the converted reply or, once per
 * instance, hands it to a callback.
 */
using System;
using System.Collections.Generic;
using PlayerIOClient.Internal.MPB;
namespace PlayerIOClient.Internal
{
	public abstract partial class PlayerIOChannel
	{
		public partial class RegistrationError : IMessage
		{
			public string CaptchaError { get { return _captchaError; } set { _captchaError = value; } }
			
			/// <summary>
			/// Writes fields 1 to 6 in order, each as a tag and then its value. A zero ErrorCode or
			/// a null string produces no bytes, so a reader sees that field as absent. sizeCacheId
			/// goes unused because this message has no nested message field.
			/// </summary>
			public void Serialize(MessageWriter writer, object sizeCacheId)
			{
				// Zero counts as the default and is not sent. For example, ErrorCode 0 writes
				// nothing, while 7 writes tag 1 and then the varint 7.
				if (ErrorCode != 0)
				{
					writer.WriteTag(1, MPB.WireType.Varint);
					writer.WriteInt32(ErrorCode);
				}
				// Only null is left out. An empty string passes this check and is written as a tag
				// followed by a zero length.
				if (Message != null)
				{
					writer.WriteTag(2, MPB.WireType.LengthDelimited);
					writer.WriteString(Message);
				}
				if (UsernameError != null)
				{
					writer.WriteTag(3, MPB.WireType.LengthDelimited);
					writer.WriteString(UsernameError);
				}
				if (PasswordError != null)
				{
					writer.WriteTag(4, MPB.WireType.LengthDelimited);
					writer.WriteString(PasswordError);
				}
				if (EmailError != null)
				{
					writer.WriteTag(5, MPB.WireType.LengthDelimited);
					writer.WriteString(EmailError);
				}
				if (CaptchaError != null)
				{
					writer.WriteTag(6, MPB.WireType.LengthDelimited);
					writer.WriteString(CaptchaError);
				}
			}
			/// <summary>
			/// Reads headers until ReadHeader returns false and dispatches on the field number. A
			/// field that is absent keeps the value the object already held. A scalar field seen
			/// twice keeps its last value.
			/// </summary>
			public void Deserialize(MessageReader reader)
			{
				int fieldId;
				MPB.WireType wireType;
				while (reader.ReadHeader(out fieldId, out wireType))
				{
					switch (fieldId)
					{
						case 1:
							if (wireType == MPB.WireType.Varint)
							{
								ErrorCode = reader.ReadInt32();
							}
							else
							{
								// The exception names the field number and the property. Nothing
								// after the bad header is read.
								throw new MPB.ProtocolBuffer.InvalidProtocolBufferNetException(1, "ErrorCode");
							}
							break;
						case 2:
							if (wireType == MPB.WireType.LengthDelimited)
							{
								Message = reader.ReadString();
							}
							else
							{
								throw new MPB.ProtocolBuffer.InvalidProtocolBufferNetException(2, "Message");
							}
							break;
						case 3:
							if (wireType == MPB.WireType.LengthDelimited)
							{
								UsernameError = reader.ReadString();
							}
							else
							{
								throw new MPB.ProtocolBuffer.InvalidProtocolBufferNetException(3, "UsernameError");
							}
							break;
						case 4:
							if (wireType == MPB.WireType.LengthDelimited)
							{
								PasswordError = reader.ReadString();
							}
							else
							{
								throw new MPB.ProtocolBuffer.InvalidProtocolBufferNetException(4, "PasswordError");
							}
							break;
						case 5:
							if (wireType == MPB.WireType.LengthDelimited)
							{
								EmailError = reader.ReadString();
							}
							else
							{
								throw new MPB.ProtocolBuffer.InvalidProtocolBufferNetException(5, "EmailError");
							}
							break;
						case 6:
							if (wireType == MPB.WireType.LengthDelimited)
							{
								CaptchaError = reader.ReadString();
							}
							else
							{
								throw new MPB.ProtocolBuffer.InvalidProtocolBufferNetException(6, "CaptchaError");
							}
							break;
						// Skip uses the wire type to step over the value, so the reader stays
						// aligned on the next header. Senders that add new field numbers can
						// therefore still be read.
						default:
							reader.Skip(fieldId, wireType);
							break;
					}
				}
			}
			/// <summary>
			/// Holds the id instance from the last size computation. It pairs with cachedSize,
			/// which holds the total computed for that id.
			/// </summary>
			private object cachedSizeId = null;
			private int cachedSize = 0;
			/// <summary>
			/// Returns the byte count Serialize would write, adding tag size plus value size for
			/// each field under Serialize's own conditions. The total is cached against
			/// sizeCacheId. Fields must not change between calls that share an id, because the
			/// stored total is returned without looking at them again.
			/// </summary>
			public int CalculateSize(object sizeCacheId)
			{
				// == on object compares references, so only the same id instance returns the
				// cached total.
				if (this.cachedSizeId == sizeCacheId) { return cachedSize; }
				int size = 0;
				if (ErrorCode != 0)
				{
					size += MPB.Serializer.GetTagSize(1) + MPB.Serializer.GetInt32Size(ErrorCode);
				}
				if (Message != null)
				{
					size += MPB.Serializer.GetTagSize(2) + MPB.Serializer.GetStringSize(Message);
				}
				if (UsernameError != null)
				{
					size += MPB.Serializer.GetTagSize(3) + MPB.Serializer.GetStringSize(UsernameError);
				}
				if (PasswordError != null)
				{
					size += MPB.Serializer.GetTagSize(4) + MPB.Serializer.GetStringSize(PasswordError);
				}
				if (EmailError != null)
				{
					size += MPB.Serializer.GetTagSize(5) + MPB.Serializer.GetStringSize(EmailError);
				}
				if (CaptchaError != null)
				{
					size += MPB.Serializer.GetTagSize(6) + MPB.Serializer.GetStringSize(CaptchaError);
				}
				// The cache is written only after the full sum is known.
				this.cachedSizeId = sizeCacheId;
				this.cachedSize = size;
				return size;
			}
		}
		/// <summary>
		/// Base for registration calls. It builds a SimpleRegisterArgs from the public fields,
		/// sends it with id 403, and expects either a SimpleRegisterOutput or a
		/// PlayerIORegistrationError. Subclasses supply Convert, which turns the output into T. Set
		/// the fields before calling, because the request is read from them at call time.
		/// </summary>
		public abstract class UserOrEmailExistsCaller<T>
		{
			/// <summary>
			/// Set by the first CallAsync and never cleared in this class, so an instance serves at
			/// most one asynchronous call.
			/// </summary>
			private bool inUse = false;
			public Reflection Channel;
			public string GameId;
			public string Username;
			public string Password;
			public string Email;
			public string PartnerId;
			public string CaptchaKey;
			public string CaptchaValue;
			public Dictionary<string, string> ExtraData;
			public string ClientAPI;
			public List<string> PlayerInsightSegments;
			public Dictionary<string, string> ClientInfo;
			/// <summary>
			/// Holds the callback passed to CallAsync so that success can hand it the converted
			/// result.
			/// </summary>
			private Callback<T> onSuccess;
			public abstract T Convert(SimpleRegisterOutput output);
			/// <summary>
			/// Synchronous path: the request is built from the current fields and the reply goes
			/// straight through Convert. This path never reads or sets inUse, so it can run any
			/// number of times.
			/// </summary>
			public T Call()
			{
				// Helper.Convert turns the dictionaries into the form the request takes. CallAsync
				// repeats this same argument list, so an edit to one must be made in the other.
				return Convert(Channel.Call<SimpleRegisterArgs, SimpleRegisterOutput, PlayerIORegistrationError>(403, new SimpleRegisterArgs { GameId = this.GameId, Username = this.Username, Password = this.Password, Email = this.Email, CaptchaKey = this.CaptchaKey, CaptchaValue = this.CaptchaValue, ExtraData = Helper.Convert(this.ExtraData), PartnerId = this.PartnerId, PlayerInsightSegments = this.PlayerInsightSegments, ClientAPI = this.ClientAPI, ClientInfo = Helper.Convert(this.ClientInfo) }));
			}
			/// <summary>
			/// Marks the instance as used, stores onSuccess, then starts the call with success as
			/// the completion handler. onError goes to the channel as it is. A second CallAsync on
			/// the same instance throws instead of sending.
			/// </summary>
			public void CallAsync(Callback<T> onSuccess, Callback<PlayerIORegistrationError> onError)
			{
				if (!inUse)
				{
					inUse = true;
					// Stored before the call starts, so success finds it even if the channel
					// completes before Call returns.
					this.onSuccess = onSuccess;
					Channel.Call<SimpleRegisterArgs, SimpleRegisterOutput, PlayerIORegistrationError >(403, new SimpleRegisterArgs { GameId = this.GameId, Username = this.Username, Password = this.Password, Email = this.Email, CaptchaKey = this.CaptchaKey, CaptchaValue = this.CaptchaValue, ExtraData = Helper.Convert(this.ExtraData), PartnerId = this.PartnerId, PlayerInsightSegments = this.PlayerInsightSegments, ClientAPI = this.ClientAPI, ClientInfo = Helper.Convert(this.ClientInfo) }, new Callback<SimpleRegisterOutput >(success), onError);
				}
				else
				{
					throw new Exception("Caller already in use");
				}
			}
			/// <summary>
			/// Convert runs even when onSuccess is null, so any work a subclass does in Convert
			/// happens either way.
			/// </summary>
			private void success(SimpleRegisterOutput output)
			{
				T result = Convert(output);
				if (onSuccess != null) { onSuccess(result); }
			}
		}
		/// <summary>
		/// Request message with two optional strings: field 1 is GameId and field 2 is
		/// UsernameOrEmail.
		/// </summary>
		public class SendPasswordResetMailRequest : IMessage
		{
			private string gameId;
			private string usernameOrEmail;
			public string GameId { get { return gameId; } set { gameId = value; } }
			
			public string UsernameOrEmail { get { return usernameOrEmail; } set { usernameOrEmail = value; } }
			
			/// <summary>
			/// Writes only the non-null fields, field 1 before field 2.
			/// </summary>
			public void Serialize(MessageWriter writer, object sizeCacheId)
			{
				if (GameId != null)
				{
					writer.WriteTag(1, MPB.WireType.LengthDelimited);
					writer.WriteString(GameId);
				}
				if (UsernameOrEmail != null)
				{
					writer.WriteTag(2, MPB.WireType.LengthDelimited);
					writer.WriteString(UsernameOrEmail);
				}
			}
			/// <summary>
			/// Sets the backing fields directly, with the same rules as the other readers: a wrong
			/// wire type throws and unknown numbers are skipped.
			/// </summary>
			public void Deserialize(MessageReader reader)
			{
				int fieldId;
				MPB.WireType wireType;
				while (reader.ReadHeader(out fieldId, out wireType))
				{
					switch (fieldId)
					{
						case 1:
							if (wireType == MPB.WireType.LengthDelimited)
							{
								gameId = reader.ReadString();
							}
							else
							{
								throw new MPB.ProtocolBuffer.InvalidProtocolBufferNetException(1, "GameId");
							}
							break;
						case 2:
							if (wireType == MPB.WireType.LengthDelimited)
							{
								usernameOrEmail = reader.ReadString();
							}
							else
							{
								throw new MPB.ProtocolBuffer.InvalidProtocolBufferNetException(2, "UsernameOrEmail");
							}
							break;
						default:
							reader.Skip(fieldId, wireType);
							break;
					}
				}
			}
			private object cachedSizeId = null;
			private int cachedSize = 0;
			/// <summary>
			/// Example: with GameId "g" and UsernameOrEmail null, the total is GetTagSize(1) plus
			/// GetStringSize("g"), and field 2 adds nothing.
			/// </summary>
			public int CalculateSize(object sizeCacheId)
			{
				if (this.cachedSizeId == sizeCacheId) { return cachedSize; }
				int size = 0;
				if (GameId != null)
				{
					size += MPB.Serializer.GetTagSize(1) + MPB.Serializer.GetStringSize(GameId);
				}
				if (UsernameOrEmail != null)
				{
					size += MPB.Serializer.GetTagSize(2) + MPB.Serializer.GetStringSize(UsernameOrEmail);
				}
				this.cachedSizeId = sizeCacheId;
				this.cachedSize = size;
				return size;
			}
		}
		/// <summary>
		/// Reply message with no fields. Serialize writes nothing, and CalculateSize always returns
		/// 0 once it has computed.
		/// </summary>
		public class SendPasswordResetMailResponse : IMessage
		{
			public void Serialize(MessageWriter writer, object sizeCacheId)
			{
			}
			/// <summary>
			/// Every incoming field is skipped, so any content in the reply is read past and
			/// dropped.
			/// </summary>
			public void Deserialize(MessageReader reader)
			{
				int fieldId;
				MPB.WireType wireType;
				while (reader.ReadHeader(out fieldId, out wireType))
				{
					reader.Skip(fieldId, wireType);
				}
			}
			private object cachedSizeId = null;
			private int cachedSize = 0;
			public int CalculateSize(object sizeCacheId)
			{
				if (this.cachedSizeId == sizeCacheId) { return cachedSize; }
				int size = 0;
				this.cachedSizeId = sizeCacheId;
				this.cachedSize = size;
				return size;
			}
		}
		/// <summary>
		/// Sends a SendPasswordResetMailRequest with id 406. The reply carries no data, so success
		/// only signals completion, and errors arrive as PlayerIOError.
		/// </summary>
		public class SendPasswordResetMailCaller
		{
			private bool inUse = false;
			public Reflection Channel;
			public string GameId;
			public string UsernameOrEmail;
			private Callback onSuccess;
			/// <summary>
			/// The reply from Channel.Call is discarded, so this method only returns after that
			/// call returns.
			/// </summary>
			public void Call()
			{
				Channel.Call<Reflection.SendPasswordResetMailRequest, Reflection.SendPasswordResetMailResponse, PlayerIOError>(406, new Reflection.SendPasswordResetMailRequest { GameId = this.GameId, UsernameOrEmail = this.UsernameOrEmail });
			}
			/// <summary>
			/// Follows the same one-shot rule as the other callers: a second call on this instance
			/// throws.
			/// </summary>
			public void CallAsync(Callback onSuccess, Callback<PlayerIOError> onError)
			{
				if (!inUse)
				{
					inUse = true;
					this.onSuccess = onSuccess;
					Channel.Call<Reflection.SendPasswordResetMailRequest, Reflection.SendPasswordResetMailResponse, PlayerIOError >(406, new Reflection.SendPasswordResetMailRequest { GameId = this.GameId, UsernameOrEmail = this.UsernameOrEmail }, new Callback<Reflection.SendPasswordResetMailResponse>(success), onError);
				}
				else
				{
					throw new Exception("Caller already in use");
				}
			}
			/// <summary>
			/// Ignores the reply object and invokes onSuccess with no arguments if one was given.
			/// </summary>
			private void success(Reflection.SendPasswordResetMailResponse output)
			{
				if (onSuccess != null) { onSuccess(); }
			}
		}
		/// <summary>
		/// Login request with six fields. Fields 4 and 6 repeat, and each element goes on the wire
		/// under its own tag.
		/// </summary>
		public class CreateLoginMessage : IMessage
		{
			private string gameId;
			private string userId;
			private string gameAuthToken;
			private List<string> playerInsightSegments;
			private string clientAPI;
			private List<KeyValueItem> clientInfo;
			public string GameId { get { return gameId; } set { gameId = value; } }
			
			public string UserId { get { return userId; } set { userId = value; } }
			
			public string GameAuthToken { get { return gameAuthToken; } set { gameAuthToken = value; } }
			
			public List<string> PlayerInsightSegments { get { return playerInsightSegments; } set { playerInsightSegments = value; } }
			
			public string ClientAPI { get { return clientAPI; } set { clientAPI = value; } }
			
			public List<KeyValueItem> ClientInfo { get { return clientInfo; } set { clientInfo = value; } }
			
			/// <summary>
			/// Each string is written when it is non-null. For a list, each non-null element
			/// becomes its own tag and value. For example, PlayerInsightSegments ["a", null, "b"]
			/// writes two field-4 entries and reads back as ["a", "b"]. An empty list writes
			/// nothing.
			/// </summary>
			public void Serialize(MessageWriter writer, object sizeCacheId)
			{
				if (GameId != null)
				{
					writer.WriteTag(1, MPB.WireType.LengthDelimited);
					writer.WriteString(GameId);
				}
				if (UserId != null)
				{
					writer.WriteTag(2, MPB.WireType.LengthDelimited);
					writer.WriteString(UserId);
				}
				if (GameAuthToken != null)
				{
					writer.WriteTag(3, MPB.WireType.LengthDelimited);
					writer.WriteString(GameAuthToken);
				}
				if (PlayerInsightSegments != null && PlayerInsightSegments.Count > 0)
				{
					foreach (string element in PlayerInsightSegments)
					{
						if (element != null)
						{
							writer.WriteTag(4, MPB.WireType.LengthDelimited);
							writer.WriteString(element);
						}
					}
				}
				if (ClientAPI != null)
				{
					writer.WriteTag(5, MPB.WireType.LengthDelimited);
					writer.WriteString(ClientAPI);
				}
				if (ClientInfo != null && ClientInfo.Count > 0)
				{
					foreach (KeyValueItem element in ClientInfo)
					{
						if (element != null)
						{
							writer.WriteTag(6, MPB.WireType.LengthDelimited);
							// Passes on the same sizeCacheId, so the nested item's cached size
							// belongs to this same pass.
							writer.WriteMessage(element, sizeCacheId);
						}
					}
				}
			}
			/// <summary>
			/// A repeated field appends: the list is created on its first entry. If no field-4
			/// entries arrive, playerInsightSegments stays null rather than empty. Reading into an
			/// object that already holds a list adds to that list.
			/// </summary>
			public void Deserialize(MessageReader reader)
			{
				int fieldId;
				MPB.WireType wireType;
				while (reader.ReadHeader(out fieldId, out wireType))
				{
					switch (fieldId)
					{
						case 1:
							if (wireType == MPB.WireType.LengthDelimited)
							{
								gameId = reader.ReadString();
							}
							else
							{
								throw new MPB.ProtocolBuffer.InvalidProtocolBufferNetException(1, "GameId");
							}
							break;
						case 2:
							if (wireType == MPB.WireType.LengthDelimited)
							{
								userId = reader.ReadString();
							}
							else
							{
								throw new MPB.ProtocolBuffer.InvalidProtocolBufferNetException(2, "UserId");
							}
							break;
						case 3:
							if (wireType == MPB.WireType.LengthDelimited)
							{
								gameAuthToken = reader.ReadString();
							}
							else
							{
								throw new MPB.ProtocolBuffer.InvalidProtocolBufferNetException(3, "GameAuthToken");
							}
							break;
						case 4:
							if (wireType == MPB.WireType.LengthDelimited)
							{
								if (playerInsightSegments == null) { playerInsightSegments = new List<string>(); }
								playerInsightSegments.Add(reader.ReadString());
							}
							else
							{
								throw new MPB.ProtocolBuffer.InvalidProtocolBufferNetException(4, "PlayerInsightSegments");
							}
							break;
						case 5:
							if (wireType == MPB.WireType.LengthDelimited)
							{
								clientAPI = reader.ReadString();
							}
							else
							{
								throw new MPB.ProtocolBuffer.InvalidProtocolBufferNetException(5, "ClientAPI");
							}
							break;
						case 6:
							if (wireType == MPB.WireType.LengthDelimited)
							{
								if (clientInfo == null) { clientInfo = new List<KeyValueItem>(); }
								// Each nested entry is read into a new KeyValueItem before it is
								// added.
								clientInfo.Add(reader.ReadMessage<KeyValueItem>(new KeyValueItem()));
							}
							else
							{
								throw new MPB.ProtocolBuffer.InvalidProtocolBufferNetException(6, "ClientInfo");
							}
							break;
						default:
							reader.Skip(fieldId, wireType);
							break;
					}
				}
			}
			private object cachedSizeId = null;
			private int cachedSize = 0;
			/// <summary>
			/// Mirrors Serialize. A list adds tag size plus value size for each non-null element,
			/// and a nested item is sized with GetMessageSize under the same id.
			/// </summary>
			public int CalculateSize(object sizeCacheId)
			{
				if (this.cachedSizeId == sizeCacheId) { return cachedSize; }
				int size = 0;
				if (GameId != null)
				{
					size += MPB.Serializer.GetTagSize(1) + MPB.Serializer.GetStringSize(GameId);
				}
				if (UserId != null)
				{
					size += MPB.Serializer.GetTagSize(2) + MPB.Serializer.GetStringSize(UserId);
				}
				if (GameAuthToken != null)
				{
					size += MPB.Serializer.GetTagSize(3) + MPB.Serializer.GetStringSize(GameAuthToken);
				}
				if (PlayerInsightSegments != null && PlayerInsightSegments.Count > 0)
				{
					foreach (string element in PlayerInsightSegments)
					{
						if (element != null)
						{
							size += MPB.Serializer.GetTagSize(4) + MPB.Serializer.GetStringSize(element);
						}
					}
				}
				if (ClientAPI != null)
				{
					size += MPB.Serializer.GetTagSize(5) + MPB.Serializer.GetStringSize(ClientAPI);
				}
				if (ClientInfo != null && ClientInfo.Count > 0)
				{
					foreach (KeyValueItem element in ClientInfo)
					{
						if (element != null)
						{
							size += MPB.Serializer.GetTagSize(6) + MPB.Serializer.GetMessageSize(element, sizeCacheId);
						}
					}
				}
				this.cachedSizeId = sizeCacheId;
				this.cachedSize = size;
				return size;
			}
		}
		/// <summary>
		/// Reply message holding a token, a user id, a flag, a string, and a nested
		/// PlayerInsightState in field 5.
		/// </summary>
		public class CreateLoginFromLoginTokenResponse : IMessage
		{
			private string token;
			private string userId;
			private bool showBranding;
			private string gameFSRedirectMap;
			private PlayerInsightState playerInsightState;
			public string Token { get { return token; } set { token = value; } }
			
			public string UserId { get { return userId; } set { userId = value; } }
			
			public bool ShowBranding { get { return showBranding; } set { showBranding = value; } }
			
			public string GameFSRedirectMap { get { return gameFSRedirectMap; } set { gameFSRedirectMap = value; } }
			
			public PlayerInsightState PlayerInsightState { get { return playerInsightState; } set { playerInsightState = value; } }
			
			public void Serialize(MessageWriter writer, object sizeCacheId)
			{
				if (Token != null)
				{
					writer.WriteTag(1, MPB.WireType.LengthDelimited);
					writer.WriteString(Token);
				}
				if (UserId != null)
				{
					writer.WriteTag(2, MPB.WireType.LengthDelimited);
					writer.WriteString(UserId);
				}
				// A false flag writes no bytes. A new instance starts with showBranding false, so
				// reading into it still gives false.
				if (ShowBranding)
				{
					writer.WriteTag(3, MPB.WireType.Varint);
					writer.WriteBool(ShowBranding);
				}
				if (GameFSRedirectMap != null)
				{
					writer.WriteTag(4, MPB.WireType.LengthDelimited);
					writer.WriteString(GameFSRedirectMap);
				}
				if (PlayerInsightState != null)
				{
					writer.WriteTag(5, MPB.WireType.LengthDelimited);
					// The nested state gets the same sizeCacheId as this message, matching the
					// call in CalculateSize.
					writer.WriteMessage(PlayerInsightState, sizeCacheId);
				}
			}
			public void Deserialize(MessageReader reader)
			{
				int fieldId;
				MPB.WireType wireType;
				while (reader.ReadHeader(out fieldId, out wireType))
				{
					switch (fieldId)
					{
						case 1:
							if (wireType == MPB.WireType.LengthDelimited)
							{
								token = reader.ReadString();
							}
							else
							{
								throw new MPB.ProtocolBuffer.InvalidProtocolBufferNetException(1, "Token");
							}
							break;
						case 2:
							if (wireType == MPB.WireType.LengthDelimited)
							{
								userId = reader.ReadString();
							}
							else
							{
								throw new MPB.ProtocolBuffer.InvalidProtocolBufferNetException(2, "UserId");
							}
							break;
						case 3:
							if (wireType == MPB.WireType.Varint)
							{
								showBranding = reader.ReadBool();
							}
							else
							{
								throw new MPB.ProtocolBuffer.InvalidProtocolBufferNetException(3, "ShowBranding");
							}
							break;
						case 4:
							if (wireType == MPB.WireType.LengthDelimited)
							{
								gameFSRedirectMap = reader.ReadString();
							}
							else
							{
								throw new MPB.ProtocolBuffer.InvalidProtocolBufferNetException(4, "GameFSRedirectMap");
							}
							break;
						case 5:
							if (wireType == MPB.WireType.LengthDelimited)
							{
								// Reads into a fresh PlayerInsightState, which replaces any
								// earlier one instead of merging with it.
								playerInsightState = reader.ReadMessage<PlayerInsightState>(new PlayerInsightState());
							}
							else
							{
								throw new MPB.ProtocolBuffer.InvalidProtocolBufferNetException(5, "PlayerInsightState");
							}
							break;
						default:
							reader.Skip(fieldId, wireType);
							break;
					}
				}
			}
			private object cachedSizeId = null;
			private int cachedSize = 0;
			/// <summary>
			/// Sums tag and value sizes for the fields Serialize writes. The flag adds its size
			/// only when true, and the nested state is sized under the same id.
			/// </summary>
			public int CalculateSize(object sizeCacheId)
			{
				if (this.cachedSizeId == sizeCacheId) { return cachedSize; }
				int size = 0;
				if (Token != null)
				{
					size += MPB.Serializer.GetTagSize(1) + MPB.Serializer.GetStringSize(Token);
				}
				if (UserId != null)
				{
					size += MPB.Serializer.GetTagSize(2) + MPB.Serializer.GetStringSize(UserId);
				}
				if (ShowBranding)
				{
					size += MPB.Serializer.GetTagSize(3) + MPB.Serializer.GetBoolSize(ShowBranding);
				}
				if (GameFSRedirectMap != null)
				{
					size += MPB.Serializer.GetTagSize(4) + MPB.Serializer.GetStringSize(GameFSRedirectMap);
				}
				if (PlayerInsightState != null)
				{
					size += MPB.Serializer.GetTagSize(5) + MPB.Serializer.GetMessageSize(PlayerInsightState, sizeCacheId);
				}
				this.cachedSizeId = sizeCacheId;
				this.cachedSize = size;
				return size;
			}
		}
		/// <summary>
		/// Follows the same pattern as the registration caller. It sends a CreateLoginMessage with
		/// id 412, converts the CreateLoginFromLoginTokenResponse to T, and receives errors as
		/// PlayerIOError.
		/// </summary>
		public abstract class CreateLoginCaller<T>
		{
			/// <summary>
			/// Set on the first CallAsync and never cleared here, so each instance starts at most
			/// one asynchronous call.
			/// </summary>
			private bool inUse = false;
			public Reflection Channel;
			public string GameId;
			public string UserId;
			public string GameAuthToken;
			public List<string> PlayerInsightSegments;
			public string ClientAPI;
			public Dictionary<string, string> ClientInfo;
			private Callback<T> onSuccess;
			public abstract T Convert(Reflection.CreateLoginFromLoginTokenResponse output);
			public T Call()
			{
				// Helper.Convert turns the ClientInfo dictionary into the List<KeyValueItem> that
				// the message property takes. The list of insight segments is passed on as the
				// same reference.
				return Convert(Channel.Call<Reflection.CreateLoginMessage, Reflection.CreateLoginFromLoginTokenResponse, PlayerIOError>(412, new Reflection.CreateLoginMessage { GameId = this.GameId, UserId = this.UserId, GameAuthToken = this.GameAuthToken, PlayerInsightSegments = this.PlayerInsightSegments, ClientAPI = this.ClientAPI, ClientInfo = Helper.Convert(this.ClientInfo) }));
			}
			/// <summary>
			/// Stores onSuccess before starting the call and routes the reply through success.
			/// Calling it a second time throws.
			/// </summary>
			public void CallAsync(Callback<T> onSuccess, Callback<PlayerIOError> onError)
			{
				if (!inUse)
				{
					inUse = true;
					this.onSuccess = onSuccess;
					Channel.Call<Reflection.CreateLoginMessage, Reflection.CreateLoginFromLoginTokenResponse, PlayerIOError >(412, new Reflection.CreateLoginMessage { GameId = this.GameId, UserId = this.UserId, GameAuthToken = this.GameAuthToken, PlayerInsightSegments = this.PlayerInsightSegments, ClientAPI = this.ClientAPI, ClientInfo = Helper.Convert(this.ClientInfo) }, new Callback<Reflection.CreateLoginFromLoginTokenResponse >(success), onError);
				}
				else
				{
					throw new Exception("Caller already in use");
				}
			}
			/// <summary>
			/// Converts first and calls onSuccess only if it is set, so Convert runs even when
			/// there is no callback.
			/// </summary>
			private void success(Reflection.CreateLoginFromLoginTokenResponse output)
			{
				T result = Convert(output);
				if (onSuccess != null) { onSuccess(result); }
			}
		}
		public partial class GameLoginMessage : IMessage
		{
			private string gameId;
			private string userId;
			private string token;
			private List<string> playerInsightSegments;
			private string clientAPI;
			private List<KeyValueItem> clientInfo;
			public string GameId { get { return gameId; } set { gameId = value; } }
			
			public string UserId { get { return userId; } set { userId = value; } }
			
			public string Token { get { return token; } set { token = value; } }
			
			public List<string> PlayerInsightSegments { get { return playerInsightSegments; } set { playerInsightSegments = value; } }
			
			public string ClientAPI { get { return clientAPI; } set { clientAPI = value; } }
			
			public List<KeyValueItem> ClientInfo { get { return clientInfo; } set { clientInfo = value; } }
			
			/// <summary>
			/// Writes the same layout as CreateLoginMessage, except that field 3 holds Token.
			/// Strings are written when non-null, and each non-null list element gets its own tag.
			/// Nested items get the same sizeCacheId.
			/// </summary>
			public void Serialize(MessageWriter writer, object sizeCacheId)
			{
				if (GameId != null)
				{
					writer.WriteTag(1, MPB.WireType.LengthDelimited);
					writer.WriteString(GameId);
				}
				if (UserId != null)
				{
					writer.WriteTag(2, MPB.WireType.LengthDelimited);
					writer.WriteString(UserId);
				}
				if (Token != null)
				{
					writer.WriteTag(3, MPB.WireType.LengthDelimited);
					writer.WriteString(Token);
				}
				if (PlayerInsightSegments != null && PlayerInsightSegments.Count > 0)
				{
					foreach (string element in PlayerInsightSegments)
					{
						if (element != null)
						{
							writer.WriteTag(4, MPB.WireType.LengthDelimited);
							writer.WriteString(element);
						}
					}
				}
				if (ClientAPI != null)
				{
					writer.WriteTag(5, MPB.WireType.LengthDelimited);
					writer.WriteString(ClientAPI);
				}
				if (ClientInfo != null && ClientInfo.Count > 0)
				{
					foreach (KeyValueItem element in ClientInfo)
					{
						if (element != null)
						{
							writer.WriteTag(6, MPB.WireType.LengthDelimited);
							writer.WriteMessage(element, sizeCacheId);
						}
					}
				}
			}
		}
	}
}
