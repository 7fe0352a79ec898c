/*
 * Builds the protobuf request and reply messages for the channel's captcha and registration calls,
 * and wraps two of those calls in caller objects. A caller copies its public fields into a fresh
 * args message and hands it to Channel.Call with a numeric method id: 400 for the connect caller
 * and 415 for the captcha caller. The decoded reply then goes through the subclass's Convert to
 * produce T. Every message class follows one pattern: Serialize writes each set field under a
 * fixed tag, Deserialize loops over tags, and CalculateSize sums tag and value sizes, caching the
 * total per sizeCacheId. On the async path, the caller keeps the success callback in a field until
 * the reply arrives.
 */
namespace PlayerIOClient.Internal
{
	/// <summary>
	/// Provides login and Recaptcha APIs for accessing the PlayerIO service.
	/// </summary>
	public abstract partial class PlayerIOChannel
	{
		/// <summary>
		/// Generic base-class for ConnectPlayerIO commands.
		/// </summary>
		/// <typeparam name="T">Return type of 'Call' method.</typeparam>
		public abstract partial class SimpleConnectCaller<T>
		{
			/// <summary>
			/// Set by CallAsync before the request is sent. While it is true, CallAsync throws
			/// instead of starting a second request that would overwrite the stored onSuccess. Call
			/// neither reads nor sets it.
			/// </summary>
			private bool inUse;

			/// <summary>
			/// Call the method. Method your UI-thread if you do this.
			/// </summary>
			/// <returns>The return value from the method.</returns>
			/// <exception cref="PlayerIOError">if an error occurred during execution of the method.</exception>
			public T Call()
			{
				// The blocking path builds the same args as CallAsync but does not check inUse, so
				// it can run while an async request is pending. ClientInfo is passed through
				// Converters.Convert before it goes into the message. The reply, from method 400,
				// is handed straight to Convert.
				return Convert(Channel.Call<SimpleConnectArgs,SimpleConnectOutput,PlayerIOError>(400,new SimpleConnectArgs
				{
					GameId = GameId,
					UsernameOrEmail = UsernameOrEmail,
					Password = Password,
					PlayerInsightSegments = PlayerInsightSegments,
					ClientAPI = ClientAPI,

					ClientInfo = Converters.Convert(ClientInfo)
				}));
			}

			/// <summary>
			/// Calls the method.
			/// </summary>
			/// <param name="onSuccess">Called upon successfull execution with the return value of the method.</param>
			/// <param name="onError">Called if an error occured and the method could not be executed.</param>
			public void CallAsync(Callback<T> onSuccess,Callback<PlayerIOError> onError)
			{
				// The flag is tested and set before the channel call, so the onSuccess stored next
				// belongs to this request only.
				if(inUse == false)
				{
					inUse = true;
					// The delegate is kept in a field because the channel reports success to the
					// private success method, which has no other way to reach it. onError is
					// passed straight to the channel, so errors reach the caller without going
					// through Convert.
					this.onSuccess = onSuccess;
					// Uses the same method id and field copy as Call. A successful reply is routed
					// to success rather than returned.
					Channel.Call<SimpleConnectArgs,SimpleConnectOutput,PlayerIOError>(400,new SimpleConnectArgs
					{
						GameId = GameId,
						UsernameOrEmail = UsernameOrEmail,
						Password = Password,
						PlayerInsightSegments = PlayerInsightSegments,
						ClientAPI = ClientAPI,

					ClientInfo = Converters.Convert(ClientInfo)
					},success,onError);
				}
				else throw new System.Exception("Caller already in use");
			}

			/// <summary>
			/// Convert runs before the null check, so it runs, and can throw, even when no callback
			/// was given; in that case the result is simply dropped.
			/// </summary>
			private void success(SimpleConnectOutput output)
			{
				T result = Convert(output);
				if(onSuccess!=null)
					onSuccess(result);
			}
		}

		/// <summary>
		/// A Request a Recaptcha message. Message name is 'RequestRecaptchaChallenge'.
		/// </summary>
		public class SimpleGetCaptchaArgs : PlayerIOClient.Internal.MPB.IMessage
		{
			#region Properties
			/// <summary>
			/// Wire field 1. A null GameId is left out of both Serialize and CalculateSize.
			/// </summary>
			private string gameId;
			public string GameId
			{
				get { return gameId; }
				set { gameId = value; }
			}

			/// <summary>
			/// Wire field 2, sent as a varint. Zero counts as unset and is not written, so a reader
			/// gets 0 whether it was sent or not.
			/// </summary>
			private int width;
			public int Width
			{
				get { return width; }
				set { width = value; }
			}

			/// <summary>
			/// Wire field 3, handled the same way as Width, including leaving out zero.
			/// </summary>
			private int height;
			public int Height
			{
				get { return height; }
				set { height = value; }
			}
			#endregion

			#region Implementation of IPBMessage
			/// <summary>
			/// Writes fields in tag order 1, 2, 3. The conditions that skip a field mirror those in
			/// CalculateSize, so the size computed beforehand matches the bytes actually written.
			/// </summary>
			public void Serialize(PlayerIOClient.Internal.MPB.ProtobufWriter writer, System.Object sizeCacheId)
			{
				if (GameId != null) {
					writer.WriteTag(1, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
					writer.WriteString(GameId);
				}

				if (Width != 0) {
					writer.WriteTag(2, PlayerIOClient.Internal.MPB.WireType.Varint);
					writer.WriteInt32(Width);
				}

				if (Height != 0) {
					writer.WriteTag(3, PlayerIOClient.Internal.MPB.WireType.Varint);
					writer.WriteInt32(Height);
				}
			}

			/// <summary>
			/// Reads headers until ReadHeader returns false. A known field number that arrives with
			/// the wrong wire type throws InvalidWireTypeException naming the field. If a number
			/// repeats, the last value wins. Fields absent from the stream keep whatever value the
			/// instance already held.
			/// </summary>
			public void Deserialize(PlayerIOClient.Internal.MPB.ProtobufReader reader)
			{
				int number;
				PlayerIOClient.Internal.MPB.WireType type;

				while (reader.ReadHeader(out number, out type)) {
					switch (number) {
						case 1:
							if (type == PlayerIOClient.Internal.MPB.WireType.LengthDelimited) {
								GameId = reader.ReadString();
							} else {
								throw new PlayerIOClient.Internal.MPB.MessageStreamException.InvalidWireTypeException(1, "GameId");
							}
							break;

						case 2:
							if (type == PlayerIOClient.Internal.MPB.WireType.Varint) {
								Width = reader.ReadInt32();
							} else {
								throw new PlayerIOClient.Internal.MPB.MessageStreamException.InvalidWireTypeException(2, "Width");
							}
							break;

						case 3:
							if (type == PlayerIOClient.Internal.MPB.WireType.Varint) {
								Height = reader.ReadInt32();
							} else {
								throw new PlayerIOClient.Internal.MPB.MessageStreamException.InvalidWireTypeException(3, "Height");
							}
							break;

						default:
							reader.Skip(number,type);//For better forward compatibility with added fields.
							break;
					}
				}
			}

			/// <summary>
			/// Holds the identity of the last size pass and is compared by reference. Because it
			/// starts as null, a first call with a null sizeCacheId returns the initial 0 without
			/// computing anything.
			/// </summary>
			private System.Object cachedSizeId = null;
			private int cachedSize = 0;
			/// <summary>
			/// Adds a tag size plus a value size for each field that Serialize would write. For
			/// example, with GameId set, Width 200 and Height 0, the total is GetTagSize(1) +
			/// GetStringSize(GameId) + GetTagSize(2) + GetInt32Size(200), and Height adds nothing.
			/// </summary>
			public int CalculateSize(System.Object sizeCacheId)
			{
				// A hit returns the stored total, even if properties changed after it was stored.
				// A new size only appears when a different sizeCacheId is passed.
				if (this.cachedSizeId == sizeCacheId) {//Message and wrappers (singular and repeated) are not cached.
					return this.cachedSize;
				}

				int size = 0;
				if (GameId != null) {
					size += (PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetTagSize(1) + PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetStringSize(GameId));
				}

				if (Width != 0) {
					size += (PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetTagSize(2) + PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetInt32Size(Width));
				}

				if (Height != 0) {
					size += (PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetTagSize(3) + PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetInt32Size(Height));
				}

				// The total is stored only after it is fully summed, so a later call with the same
				// id reuses this value instead of walking the fields again.
				this.cachedSizeId = sizeCacheId;
				this.cachedSize = size;
				return size;
			}
			#endregion
		}

		/// <summary>
		/// A Recaptcha challenge response message. Message name is 'RequestRecaptchaChallengeReply'.
		/// </summary>
		public class SimpleGetCaptchaOutputMessage : PlayerIOClient.Internal.MPB.IMessage
		{
			#region Properties
			/// <summary>
			/// Wire field 1 of the reply, a string. It is left out when null.
			/// </summary>
			private string captchaKey;
			public string CaptchaKey
			{
				get { return captchaKey; }
				set { captchaKey = value; }
			}

			/// <summary>
			/// Wire field 2 of the reply, a string. It is left out when null.
			/// </summary>
			private string captchaImageUrl;
			public string CaptchaImageUrl
			{
				get { return captchaImageUrl; }
				set { captchaImageUrl = value; }
			}
			#endregion

			#region Implementation of IPBMessage
			/// <summary>
			/// Writes CaptchaKey and then CaptchaImageUrl, skipping whichever is null. The checks
			/// match CalculateSize so the length prefix stays correct.
			/// </summary>
			public void Serialize(PlayerIOClient.Internal.MPB.ProtobufWriter writer, System.Object sizeCacheId)
			{
				if (CaptchaKey != null) {
					writer.WriteTag(1, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
					writer.WriteString(CaptchaKey);
				}

				if (CaptchaImageUrl != null) {
					writer.WriteTag(2, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
					writer.WriteString(CaptchaImageUrl);
				}
			}

			/// <summary>
			/// Same loop as the request message. Both fields must arrive length-delimited,
			/// otherwise the read throws, and unknown fields are skipped.
			/// </summary>
			public void Deserialize(PlayerIOClient.Internal.MPB.ProtobufReader reader)
			{
				int number;
				PlayerIOClient.Internal.MPB.WireType type;

				while (reader.ReadHeader(out number, out type)) {
					switch (number) {
						case 1:
							if (type == PlayerIOClient.Internal.MPB.WireType.LengthDelimited) {
								CaptchaKey = reader.ReadString();
							} else {
								throw new PlayerIOClient.Internal.MPB.MessageStreamException.InvalidWireTypeException(1, "CaptchaKey");
							}
							break;

						case 2:
							if (type == PlayerIOClient.Internal.MPB.WireType.LengthDelimited) {
								CaptchaImageUrl = reader.ReadString();
							} else {
								throw new PlayerIOClient.Internal.MPB.MessageStreamException.InvalidWireTypeException(2, "CaptchaImageUrl");
							}
							break;

						default:
							reader.Skip(number,type);//For better forward compatibility with added fields.
							break;
					}
				}
			}

			private System.Object cachedSizeId = null;
			private int cachedSize = 0;
			/// <summary>
			/// Sums only the non-null strings. A reply with both fields null has size 0.
			/// </summary>
			public int CalculateSize(System.Object sizeCacheId)
			{
				if (this.cachedSizeId == sizeCacheId) {//Message and wrappers (singular and repeated) are not cached.
					return this.cachedSize;
				}

				int size = 0;
				if (CaptchaKey != null) {
					size += (PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetTagSize(1) + PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetStringSize(CaptchaKey));
				}

				if (CaptchaImageUrl != null) {
					size += (PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetTagSize(2) + PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetStringSize(CaptchaImageUrl));
				}

				this.cachedSizeId = sizeCacheId;
				this.cachedSize = size;
				return size;
			}
			#endregion
		}

		/// <summary>
		/// Generic base-class for ConnectPlayerIO commands.
		/// </summary>
		/// <typeparam name="T">Return type of 'Call' method.</typeparam>
		public abstract class SimpleGetCaptchaCaller<T>
		{
			/// <summary>
			/// Nothing in this class clears the flag after it is set, so each instance serves at
			/// most one CallAsync and a second one throws. Create a new caller for each async
			/// request.
			/// </summary>
			private bool inUse;
			
			/// <summary>
			/// The channel that performs the request. It must be assigned before Call or CallAsync,
			/// because both dereference it directly.
			/// </summary>
			public PlayerIOChannel Channel;

			/// <summary>
			/// Written by CallAsync and read by success when the reply arrives. It may be null, in
			/// which case the converted result is discarded.
			/// </summary>
			private Callback<T> onSuccess;

			/// <summary>
			/// GameId, Width and Height are copied into a new args message at call time, so
			/// changing them later does not affect a request already sent.
			/// </summary>
			public string GameId;

			/// <summary>
			/// A Width or Height of 0 is not put on the wire, as the args Serialize shows.
			/// </summary>
			public int Width;

			public int Height;

			/// <summary>
			/// The subclass maps the decoded reply to T. Both Call and the async success path go
			/// through it.
			/// </summary>
			public abstract T Convert(SimpleGetCaptchaOutputMessage output);

			/// <summary>
			/// Call the method. Method your UI-thread if you do this.
			/// </summary>
			/// <returns>The return value from the method.</returns>
			/// <exception cref="PlayerIOError">if an error occurred during execution of the method.</exception>
			public T Call()
			{
				// Sends method 415 and blocks until the reply arrives. It does not touch inUse, so
				// it can run on an instance that has already used CallAsync.
				return Convert(Channel.Call<SimpleGetCaptchaArgs,SimpleGetCaptchaOutputMessage,PlayerIOError>(415,new SimpleGetCaptchaArgs
				{
					GameId = GameId,
					Width = Width,
					Height = Height,
				}));
			}

			/// <summary>
			/// Calls the method.
			/// </summary>
			/// <param name="onSuccess">Called upon successfull execution with the return value of the method.</param>
			/// <param name="onError">Called if an error occured and the method could not be executed.</param>
			public void CallAsync(Callback<T> onSuccess,Callback<PlayerIOError> onError)
			{
				// Only the first async use passes this check, because inUse is never reset in this
				// class.
				if(inUse == false)
				{
					inUse = true;
					this.onSuccess = onSuccess;
					// Same method id and fields as Call. The reply goes to success, and errors go
					// to onError unchanged.
					Channel.Call<SimpleGetCaptchaArgs,SimpleGetCaptchaOutputMessage,PlayerIOError>(415,new SimpleGetCaptchaArgs
					{
						GameId = GameId,
						Width = Width,
						Height = Height,
					},success,onError);
				}
				else throw new System.Exception("Caller already in use");
			}

			/// <summary>
			/// Converts first and then calls back only if a callback was supplied.
			/// </summary>
			private void success(SimpleGetCaptchaOutputMessage output)
			{
				T result = Convert(output);
				if(onSuccess!=null)
					onSuccess(result);
			}
		}

		/// <summary>
		/// A login message. Message name is 'Login'.
		/// </summary>
		public class SimpleRegisterArgs : PlayerIOClient.Internal.MPB.IMessage
		{
			#region Properties
			/// <summary>
			/// Tags 1 to 4 carry GameId, Username, Password and Email as strings. Each is left out
			/// when null.
			/// </summary>
			private string gameId;
			public string GameId
			{
				get { return gameId; }
				set { gameId = value; }
			}

			private string username;
			public string Username
			{
				get { return username; }
				set { username = value; }
			}

			private string password;
			public string Password
			{
				get { return password; }
				set { password = value; }
			}

			private string email;
			public string Email
			{
				get { return email; }
				set { email = value; }
			}

			/// <summary>
			/// CaptchaKey and CaptchaValue are tags 6 and 7, while tag 5 belongs to ExtraData.
			/// Serialize writes ExtraData after them, so the byte order does not follow tag
			/// numbers. Deserialize accepts fields in any order.
			/// </summary>
			private string captchaKey;
			public string CaptchaKey
			{
				get { return captchaKey; }
				set { captchaKey = value; }
			}

			private string captchaValue;
			public string CaptchaValue
			{
				get { return captchaValue; }
				set { captchaValue = value; }
			}

			/// <summary>
			/// A repeated field, tag 5, with one nested message per item. Deserialize creates the
			/// list only when the first item arrives.
			/// </summary>
			private System.Collections.Generic.List<PlayerIOChannel.KeyValueItem> extraData;
			public System.Collections.Generic.List<PlayerIOChannel.KeyValueItem> ExtraData
			{
				get { return extraData; }
				set { extraData = value; }
			}

			/// <summary>
			/// Tag 8, a string. It is left out when null.
			/// </summary>
			private string partnerId;
			public string PartnerId { // PartnerId
				get { return partnerId; }
				set { partnerId = value; }
			}

			/// <summary>
			/// A repeated string field, tag 9, with one tag written per non-null entry.
			/// </summary>
			private System.Collections.Generic.List<string> playerInsightSegments;
			public System.Collections.Generic.List<string> PlayerInsightSegments
			{
				get { return playerInsightSegments; }
				set { playerInsightSegments = value; }
			}

			/// <summary>
			/// Tag 10, a string. It is left out when null.
			/// </summary>
			private string clientAPI;
			public string ClientAPI
			{
				get { return clientAPI; }
				set { clientAPI = value; }
			}

			/// <summary>
			/// A repeated nested-message field, tag 11, encoded like ExtraData.
			/// </summary>
			private System.Collections.Generic.List<PlayerIOChannel.KeyValueItem> clientInfo;
			public System.Collections.Generic.List<PlayerIOChannel.KeyValueItem> ClientInfo
			{
				get { return clientInfo; }
				set { clientInfo = value; }
			}
			#endregion

			#region Implementation of IPBMessage
			/// <summary>
			/// Writes each set scalar under its tag. For the three lists, a null or empty list
			/// writes nothing, and each non-null element gets its own tag. Nested messages receive
			/// the same sizeCacheId, so their length prefixes come from the sizes cached in the
			/// matching CalculateSize pass.
			/// </summary>
			public void Serialize(PlayerIOClient.Internal.MPB.ProtobufWriter writer, System.Object sizeCacheId)
			{
				if (GameId != null) {
					writer.WriteTag(1, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
					writer.WriteString(GameId);
				}

				if (Username != null) {
					writer.WriteTag(2, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
					writer.WriteString(Username);
				}

				if (Password != null) {
					writer.WriteTag(3, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
					writer.WriteString(Password);
				}

				if (Email != null) {
					writer.WriteTag(4, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
					writer.WriteString(Email);
				}

				if (CaptchaKey != null) {
					writer.WriteTag(6, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
					writer.WriteString(CaptchaKey);
				}

				if (CaptchaValue != null) {
					writer.WriteTag(7, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
					writer.WriteString(CaptchaValue);
				}

				// Null items are skipped here and in CalculateSize alike, which keeps the written
				// bytes equal to the computed size.
				if (ExtraData != null && ExtraData.Count > 0) {
					PlayerIOChannel.KeyValueItem element;
					foreach (PlayerIOChannel.KeyValueItem element_loopVar in ExtraData) {
						element = element_loopVar;
						if (element != null) {
							writer.WriteTag(5, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
							writer.WriteMessage(element, sizeCacheId);
						}
					}
				}

				if (PartnerId != null) {
					writer.WriteTag(8, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
					writer.WriteString(PartnerId);
				}

				// Each segment is written as a separate tag-9 string rather than as one packed
				// block.
				if (PlayerInsightSegments != null && PlayerInsightSegments.Count > 0) {
					string element;
					foreach (string element_loopVar in PlayerInsightSegments) {
						element = element_loopVar;
						if (element != null) {
							writer.WriteTag(9, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
							writer.WriteString(element);
						}
					}
				}

				if (ClientAPI != null) {
					writer.WriteTag(10, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
					writer.WriteString(ClientAPI);
				}

				if (ClientInfo != null && ClientInfo.Count > 0) {
					PlayerIOChannel.KeyValueItem element;
					foreach (PlayerIOChannel.KeyValueItem element_loopVar in ClientInfo) {
						element = element_loopVar;
						if (element != null) {
							writer.WriteTag(11, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
							writer.WriteMessage(element, sizeCacheId);
						}
					}
				}
			}

			/// <summary>
			/// Scalar fields are replaced by the last value read. Repeated fields append, so
			/// reading into an instance that already has lists adds to them. A list stays null when
			/// no element of that field is in the stream, rather than becoming empty.
			/// </summary>
			public void Deserialize(PlayerIOClient.Internal.MPB.ProtobufReader reader)
			{
				int number;
				PlayerIOClient.Internal.MPB.WireType type;

				while (reader.ReadHeader(out number, out type)) {
					switch (number) {
						case 1:
							if (type == PlayerIOClient.Internal.MPB.WireType.LengthDelimited) {
								GameId = reader.ReadString();
							} else {
								throw new PlayerIOClient.Internal.MPB.MessageStreamException.InvalidWireTypeException(1, "GameId");
							}
							break;

						case 2:
							if (type == PlayerIOClient.Internal.MPB.WireType.LengthDelimited) {
								Username = reader.ReadString();
							} else {
								throw new PlayerIOClient.Internal.MPB.MessageStreamException.InvalidWireTypeException(2, "Username");
							}
							break;

						case 3:
							if (type == PlayerIOClient.Internal.MPB.WireType.LengthDelimited) {
								Password = reader.ReadString();
							} else {
								throw new PlayerIOClient.Internal.MPB.MessageStreamException.InvalidWireTypeException(3, "Password");
							}
							break;

						case 4:
							if (type == PlayerIOClient.Internal.MPB.WireType.LengthDelimited) {
								Email = reader.ReadString();
							} else {
								throw new PlayerIOClient.Internal.MPB.MessageStreamException.InvalidWireTypeException(4, "Email");
							}
							break;

						case 6:
							if (type == PlayerIOClient.Internal.MPB.WireType.LengthDelimited) {
								CaptchaKey = reader.ReadString();
							} else {
								throw new PlayerIOClient.Internal.MPB.MessageStreamException.InvalidWireTypeException(6, "CaptchaKey");
							}
							break;

						case 7:
							if (type == PlayerIOClient.Internal.MPB.WireType.LengthDelimited) {
								CaptchaValue = reader.ReadString();
							} else {
								throw new PlayerIOClient.Internal.MPB.MessageStreamException.InvalidWireTypeException(7, "CaptchaValue");
							}
							break;

						case 5:
							if (type == PlayerIOClient.Internal.MPB.WireType.LengthDelimited) {
								// The list is created lazily, on the first tag-5 item only.
								if (ExtraData == null) {
									ExtraData = new System.Collections.Generic.List<PlayerIOChannel.KeyValueItem>();
								}
								// Each item is decoded into a fresh KeyValueItem, so no instance
								// is shared between entries.
								ExtraData.Add(reader.ReadMessage<PlayerIOChannel.KeyValueItem>(new PlayerIOChannel.KeyValueItem()));
							} else {
								throw new PlayerIOClient.Internal.MPB.MessageStreamException.InvalidWireTypeException(5, "ExtraData");
							}
							break;

						case 8:
							if (type == PlayerIOClient.Internal.MPB.WireType.LengthDelimited) {
								PartnerId = reader.ReadString();
							} else {
								throw new PlayerIOClient.Internal.MPB.MessageStreamException.InvalidWireTypeException(8, "PartnerId");
							}
							break;

						case 9:
							if (type == PlayerIOClient.Internal.MPB.WireType.LengthDelimited) {
								// The list is created on the first tag-9 string only.
								if (PlayerInsightSegments == null) {
									PlayerInsightSegments = new System.Collections.Generic.List<string>();
								}
								PlayerInsightSegments.Add(reader.ReadString());
							} else {
								throw new PlayerIOClient.Internal.MPB.MessageStreamException.InvalidWireTypeException(9, "PlayerInsightSegments");
							}
							break;

						case 10:
							if (type == PlayerIOClient.Internal.MPB.WireType.LengthDelimited) {
								ClientAPI = reader.ReadString();
							} else {
								throw new PlayerIOClient.Internal.MPB.MessageStreamException.InvalidWireTypeException(10, "ClientAPI");
							}
							break;

						case 11:
							if (type == PlayerIOClient.Internal.MPB.WireType.LengthDelimited) {
								// The list is created on the first tag-11 item only.
								if (ClientInfo == null) {
									ClientInfo = new System.Collections.Generic.List<PlayerIOChannel.KeyValueItem>();
								}
								ClientInfo.Add(reader.ReadMessage<PlayerIOChannel.KeyValueItem>(new PlayerIOChannel.KeyValueItem()));
							} else {
								throw new PlayerIOClient.Internal.MPB.MessageStreamException.InvalidWireTypeException(11, "ClientInfo");
							}
							break;

						default:
							reader.Skip(number,type);//For better forward compatibility with added fields.
							break;
					}
				}
			}

			private System.Object cachedSizeId = null;
			private int cachedSize = 0;
			/// <summary>
			/// Uses the same skip rules as Serialize. For example, ExtraData holding one item and
			/// one null adds GetTagSize(5) + GetMessageSize(item, sizeCacheId) once; the null adds
			/// nothing. Nested sizes are computed with the same sizeCacheId, so they can be cached
			/// for the write that follows.
			/// </summary>
			public int CalculateSize(System.Object sizeCacheId)
			{
				if (this.cachedSizeId == sizeCacheId) {//Message and wrappers (singular and repeated) are not cached.
					return this.cachedSize;
				}

				int size = 0;
				if (GameId != null) {
					size += (PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetTagSize(1) + PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetStringSize(GameId));
				}

				if (Username != null) {
					size += (PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetTagSize(2) + PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetStringSize(Username));
				}

				if (Password != null) {
					size += (PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetTagSize(3) + PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetStringSize(Password));
				}

				if (Email != null) {
					size += (PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetTagSize(4) + PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetStringSize(Email));
				}

				if (CaptchaKey != null) {
					size += (PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetTagSize(6) + PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetStringSize(CaptchaKey));
				}

				if (CaptchaValue != null) {
					size += (PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetTagSize(7) + PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetStringSize(CaptchaValue));
				}

				// Both the list and each element are checked for null so that the sum matches
				// exactly what Serialize emits.
				if (ExtraData != null && ExtraData.Count > 0) {
					PlayerIOChannel.KeyValueItem element;
					foreach (PlayerIOChannel.KeyValueItem element_loopVar in ExtraData) {
						element = element_loopVar;
						if (element != null) {
							size += (PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetTagSize(5) + PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetMessageSize(element, sizeCacheId));
						}
					}
				}

				if (PartnerId != null) {
					size += (PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetTagSize(8) + PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetStringSize(PartnerId));
				}

				if (PlayerInsightSegments != null && PlayerInsightSegments.Count > 0) {
					string element;
					foreach (string element_loopVar in PlayerInsightSegments) {
						element = element_loopVar;
						if (element != null) {
							size += (PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetTagSize(9) + PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetStringSize(element));
						}
					}
				}

				if (ClientAPI != null) {
					size += (PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetTagSize(10) + PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetStringSize(ClientAPI));
				}

				if (ClientInfo != null && ClientInfo.Count > 0) {
					PlayerIOChannel.KeyValueItem element;
					foreach (PlayerIOChannel.KeyValueItem element_loopVar in ClientInfo) {
						element = element_loopVar;
						if (element != null) {
							size += (PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetTagSize(11) + PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetMessageSize(element, sizeCacheId));
						}
					}
				}

				// Storing the total here lets the Serialize pass that follows with the same id
				// skip the recount.
				this.cachedSizeId = sizeCacheId;
				this.cachedSize = size;
				return size;
			}
			#endregion
		}

		/// <summary>
		/// A login feedback message. Message name is 'LoginReply'.
		/// </summary>
		public class SimpleRegisterOutput : PlayerIOClient.Internal.MPB.IMessage
		{
			#region Properties
			/// <summary>
			/// Tags 1 and 2 carry Token and UserId as strings. Each is left out when null.
			/// </summary>
			private string token;
			public string Token
			{
				get { return token; }
				set { token = value; }
			}

			private string userId;
			public string UserId
			{
				get { return userId; }
				set { userId = value; }
			}

			/// <summary>
			/// Tag 3, a varint bool. Only true is written, so a missing field decodes as false.
			/// </summary>
			private bool showBranding;
			public bool ShowBranding
			{
				get { return showBranding; }
				set { showBranding = value; }
			}

			/// <summary>
			/// Tag 4, a string. It is left out when null.
			/// </summary>
			private string gameFSRedirectMap;
			public string GameFSRedirectMap
			{
				get { return gameFSRedirectMap; }
				set { gameFSRedirectMap = value; }
			}

			/// <summary>
			/// Tag 5 in this reply, which differs from tag 8 used for PartnerId in the args
			/// message.
			/// </summary>
			private string partnerId;
			public string PartnerId
			{
				get { return partnerId; }
				set { partnerId = value; }
			}

			/// <summary>
			/// Tag 6, a nested message. It is written only when not null.
			/// </summary>
			private PlayerIOChannel.PlayerInsightState playerInsightState;
			public PlayerIOChannel.PlayerInsightState PlayerInsightState
			{
				get { return playerInsightState; }
				set { playerInsightState = value; }
			}
			#endregion

			#region Implementation of IPBMessage
			/// <summary>
			/// Writes tags 1 to 6 in order, skipping null strings, a false ShowBranding and a null
			/// PlayerInsightState. The nested state gets the shared sizeCacheId so its length
			/// prefix matches CalculateSize.
			/// </summary>
			public void Serialize(PlayerIOClient.Internal.MPB.ProtobufWriter writer, System.Object sizeCacheId)
			{
				if (Token != null) {
					writer.WriteTag(1, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
					writer.WriteString(Token);
				}

				if (UserId != null) {
					writer.WriteTag(2, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
					writer.WriteString(UserId);
				}

				if (ShowBranding != false) {
					writer.WriteTag(3, PlayerIOClient.Internal.MPB.WireType.Varint);
					writer.WriteBool(ShowBranding);
				}

				if (GameFSRedirectMap != null) {
					writer.WriteTag(4, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
					writer.WriteString(GameFSRedirectMap);
				}

				if (PartnerId != null) {
					writer.WriteTag(5, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
					writer.WriteString(PartnerId);
				}

				if (PlayerInsightState != null) {
					writer.WriteTag(6, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
					writer.WriteMessage(PlayerInsightState, sizeCacheId);
				}
			}

			/// <summary>
			/// Each known field must arrive with its declared wire type or the read throws. Unknown
			/// tags are skipped.
			/// </summary>
			public void Deserialize(PlayerIOClient.Internal.MPB.ProtobufReader reader)
			{
				int number;
				PlayerIOClient.Internal.MPB.WireType type;

				while (reader.ReadHeader(out number, out type)) {
					switch (number) {
						case 1:
							if (type == PlayerIOClient.Internal.MPB.WireType.LengthDelimited) {
								Token = reader.ReadString();
							} else {
								throw new PlayerIOClient.Internal.MPB.MessageStreamException.InvalidWireTypeException(1, "Token");
							}
							break;

						case 2:
							if (type == PlayerIOClient.Internal.MPB.WireType.LengthDelimited) {
								UserId = reader.ReadString();
							} else {
								throw new PlayerIOClient.Internal.MPB.MessageStreamException.InvalidWireTypeException(2, "UserId");
							}
							break;

						case 3:
							if (type == PlayerIOClient.Internal.MPB.WireType.Varint) {
								ShowBranding = reader.ReadBool();
							} else {
								throw new PlayerIOClient.Internal.MPB.MessageStreamException.InvalidWireTypeException(3, "ShowBranding");
							}
							break;

						case 4:
							if (type == PlayerIOClient.Internal.MPB.WireType.LengthDelimited) {
								GameFSRedirectMap = reader.ReadString();
							} else {
								throw new PlayerIOClient.Internal.MPB.MessageStreamException.InvalidWireTypeException(4, "GameFSRedirectMap");
							}
							break;

						case 5:
							if (type == PlayerIOClient.Internal.MPB.WireType.LengthDelimited) {
								PartnerId = reader.ReadString();
							} else {
								throw new PlayerIOClient.Internal.MPB.MessageStreamException.InvalidWireTypeException(5, "PartnerId");
							}
							break;

						case 6:
							if (type == PlayerIOClient.Internal.MPB.WireType.LengthDelimited) {
								// A tag-6 field decodes into a new PlayerInsightState and replaces
								// any earlier one instead of merging into it.
								PlayerInsightState = reader.ReadMessage<PlayerIOChannel.PlayerInsightState>(new PlayerIOChannel.PlayerInsightState());
							} else {
								throw new PlayerIOClient.Internal.MPB.MessageStreamException.InvalidWireTypeException(6, "PlayerInsightState");
							}
							break;

						default:
							reader.Skip(number,type);//For better forward compatibility with added fields.
							break;
					}
				}
			}

			private System.Object cachedSizeId = null;
			private int cachedSize = 0;
			/// <summary>
			/// Sums a tag plus a value size for each field that Serialize would write. ShowBranding
			/// counts only when true, and the nested state is sized with the same sizeCacheId.
			/// </summary>
			public int CalculateSize(System.Object sizeCacheId)
			{
				if (this.cachedSizeId == sizeCacheId) {//Message and wrappers (singular and repeated) are not cached.
					return this.cachedSize;
				}

				int size = 0;
				if (Token != null) {
					size += (PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetTagSize(1) + PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetStringSize(Token));
				}

				if (UserId != null) {
					size += (PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetTagSize(2) + PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetStringSize(UserId));
				}

				if (ShowBranding != false) {
					size += (PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetTagSize(3) + PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetBoolSize(ShowBranding));
				}

				if (GameFSRedirectMap != null) {
					size += (PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetTagSize(4) + PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetStringSize(GameFSRedirectMap));
				}

				if (PartnerId != null) {
					size += (PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetTagSize(5) + PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetStringSize(PartnerId));
				}

				if (PlayerInsightState != null) {
					size += (PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetTagSize(6) + PlayerIOClient.Internal.MPB.BytesSizeExtensions.GetMessageSize(PlayerInsightState, sizeCacheId));
				}

				this.cachedSizeId = sizeCacheId;
				this.cachedSize = size;
				return size;
			}
			#endregion
		}

		/// <summary>
		/// The error of SimpleRegister (403): a code, a message and one message per refused field.
		/// </summary>
		public partial class RegistrationError : PlayerIOClient.Internal.MPB.IMessage
		{
			#region Properties
			/// <summary>
			/// These are plain backing fields behind pass-through properties. Nothing here
			/// validates, trims or converts the values.
			/// </summary>
			private int _errorCode;
			public int ErrorCode
			{
				get { return _errorCode; }
				set { _errorCode = value; }
			}

			private string _message;
			public string Message
			{
				get { return _message; }
				set { _message = value; }
			}

			private string _usernameError;
			public string UsernameError
			{
				get { return _usernameError; }
				set { _usernameError = value; }
			}

			private string _passwordError;
			public string PasswordError
			{
				get { return _passwordError; }
				set { _passwordError = value; }
			}

			private string _emailError;
			public string EmailError
			{
				get { return _emailError; }
				set { _emailError = value; }
			}

			private string _captchaError;

			#endregion
		}
	}
}
