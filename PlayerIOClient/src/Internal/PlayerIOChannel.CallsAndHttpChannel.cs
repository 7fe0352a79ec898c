/*
 * Maps each client operation onto one numbered remote method call, and provides the HTTP transport
 * that carries those calls under Unity. Every operation has a blocking overload, which passes a
 * request message to Call and returns one field of the reply (or the whole reply), and a callback
 * overload, which wraps the caller's success callback so it receives that same value. HttpChannel
 * implements Call by serializing the message, posting it to the endpoint URL with the method
 * number appended as a path segment, and running the exchange as an iterator queued on the Unity
 * message pump. Each reply begins with a header that may carry a new player token, which is stored
 * and sent with later requests, followed by a flag that chooses between decoding the reply and
 * decoding an error. On HttpChannel every blocking overload throws, so only the callback overloads
 * reach the network.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.IO;
using System.Text;
using UnityEngine;
using PlayerIOClient.Internal.MPB;

namespace PlayerIOClient.Internal {

	public abstract partial class PlayerIOChannel {

		/// <summary>
		/// Blocking form: it returns only the reply's State. On HttpChannel it throws before any
		/// request is built, as do all blocking overloads in this file, since they all go through
		/// the same two-argument Call.
		/// </summary>
		public PlayerInsightState PlayerInsightSetSegments(List<string> segments) {
			SetSegmentsOutput result = Call<SetSegmentsArgs, SetSegmentsOutput, PlayerIOError>(304, new SetSegmentsArgs { Segments = segments });
			return result.State;
		}

		public void PlayerInsightSetSegments(List<string> segments, Callback<PlayerInsightState> onSuccess, Callback<PlayerIOError> onError) {
			Callback<SetSegmentsOutput> success = null;
			// A null onSuccess leaves success null rather than wrapping it, so the transport's
			// null check skips the callback and the reply body is never deserialized.
			if (onSuccess != null) success = result => onSuccess(result.State);
			Call<SetSegmentsArgs, SetSegmentsOutput, PlayerIOError>(304, new SetSegmentsArgs { Segments = segments }, success, onError);
		}

		public void PlayerInsightTrackInvitedBy(string invitingUserId, string invitationChannel) {
			// The reply message is discarded; nothing from it reaches the caller.
			Call<AcceptInvitationArgs, AcceptInvitationOutput, PlayerIOError>(307, new AcceptInvitationArgs { InvitingUserId = invitingUserId, InvitationChannel = invitationChannel });
		}

		public void PlayerInsightTrackInvitedBy(string invitingUserId, string invitationChannel, Callback onSuccess, Callback<PlayerIOError> onError) {
			Callback<AcceptInvitationOutput> success = null;
			// The lambda ignores the typed reply, adapting the transport's Callback of the output
			// type to the parameterless Callback the caller supplied.
			if (onSuccess != null) success = result => onSuccess();
			Call<AcceptInvitationArgs, AcceptInvitationOutput, PlayerIOError>(307, new AcceptInvitationArgs { InvitingUserId = invitingUserId, InvitationChannel = invitationChannel }, success, onError);
		}

		public void PlayerInsightTrackEvents(List<IngestMetricEvent> events) {
			// The events list is placed into the message as given; no check for null or empty is
			// made here.
			Call<TrackEventsArgs, TrackEventsOutput, PlayerIOError>(311, new TrackEventsArgs { Events = events });
		}

		public void PlayerInsightTrackEvents(List<IngestMetricEvent> events, Callback onSuccess, Callback<PlayerIOError> onError) {
			Callback<TrackEventsOutput> success = null;
			if (onSuccess != null) success = result => onSuccess();
			Call<TrackEventsArgs, TrackEventsOutput, PlayerIOError>(311, new TrackEventsArgs { Events = events }, success, onError);
		}

		public void PlayerInsightTrackExternalPayment(string currency, int amount) {
			// Currency and amount are sent exactly as passed; the amount is an int and its sign is
			// not checked here.
			Call<CurrencyAmountArgs, CurrencyAmountOutput, PlayerIOError>(314, new CurrencyAmountArgs { Currency = currency, Amount = amount });
		}

		public void PlayerInsightTrackExternalPayment(string currency, int amount, Callback onSuccess, Callback<PlayerIOError> onError) {
			Callback<CurrencyAmountOutput> success = null;
			if (onSuccess != null) success = result => onSuccess();
			Call<CurrencyAmountArgs, CurrencyAmountOutput, PlayerIOError>(314, new CurrencyAmountArgs { Currency = currency, Amount = amount }, success, onError);
		}

		public SocialRefreshOutput SocialRefresh() {
			// Returns the whole reply message rather than one of its fields.
			return Call<SocialRefreshArgs, SocialRefreshOutput, PlayerIOError>(601, new SocialRefreshArgs());
		}

		public void SocialRefresh(Callback<SocialRefreshOutput> onSuccess, Callback<PlayerIOError> onError) {
			Callback<SocialRefreshOutput> success = null;
			// The wrapper passes result through unchanged; a null onSuccess still gives a null
			// success, matching the other overloads.
			if (onSuccess != null) success = result => onSuccess(result);
			Call<SocialRefreshArgs, SocialRefreshOutput, PlayerIOError>(601, new SocialRefreshArgs(), success, onError);
		}

		public List<Profile> SocialLoadProfiles(List<string> userIds) {
			// The reply's Profiles list is returned as it came back from deserialization.
			SocialLoadProfilesOutput result = Call<SocialLoadProfilesArgs, SocialLoadProfilesOutput, PlayerIOError>(604, new SocialLoadProfilesArgs { UserIds = userIds });
			return result.Profiles;
		}

		public void SocialLoadProfiles(List<string> userIds, Callback<List<Profile>> onSuccess, Callback<PlayerIOError> onError) {
			Callback<SocialLoadProfilesOutput> success = null;
			if (onSuccess != null) success = result => onSuccess(result.Profiles);
			Call<SocialLoadProfilesArgs, SocialLoadProfilesOutput, PlayerIOError>(604, new SocialLoadProfilesArgs { UserIds = userIds }, success, onError);
		}

		public void WriteError(string source, string error, string details, string stacktrace, Dictionary<string, string> extraData) {
			// The extraData dictionary is passed through Converters.Convert, and the converted
			// value fills ExtraData; the other fields are copied in as given.
			Call<WriteErrorArgs, WriteErrorOutput, PlayerIOError>(50, new WriteErrorArgs { Source = source, Error = error, Details = details, Stacktrace = stacktrace, ExtraData = Converters.Convert(extraData) });
		}

		public void WriteError(string source, string error, string details, string stacktrace, Dictionary<string, string> extraData, Callback onSuccess, Callback<PlayerIOError> onError) {
			Callback<WriteErrorOutput> success = null;
			if (onSuccess != null) success = result => onSuccess();
			// Conversion of extraData happens here, when the request is built, before Call is
			// reached.
			Call<WriteErrorArgs, WriteErrorOutput, PlayerIOError>(50, new WriteErrorArgs { Source = source, Error = error, Details = details, Stacktrace = stacktrace, ExtraData = Converters.Convert(extraData) }, success, onError);
		}

		public void PartnerPayTrigger(string key, uint count) {
			// Key and count go into the request as given; count is unsigned, so it cannot be
			// negative.
			Call<PartnerPayTriggerArgs, PartnerPayTriggerOutput, PlayerIOError>(200, new PartnerPayTriggerArgs { Key = key, Count = count });
		}

		public void PartnerPayTrigger(string key, uint count, Callback onSuccess, Callback<PlayerIOError> onError) {
			Callback<PartnerPayTriggerOutput> success = null;
			if (onSuccess != null) success = result => onSuccess();
			Call<PartnerPayTriggerArgs, PartnerPayTriggerOutput, PlayerIOError>(200, new PartnerPayTriggerArgs { Key = key, Count = count }, success, onError);
		}

		public void PartnerPaySetTag(string partnerId) {
			// The partner id is the only field of the request.
			Call<PartnerPaySetTagArgs, PartnerPaySetTagOutput, PlayerIOError>(203, new PartnerPaySetTagArgs { PartnerId = partnerId });
		}

		public void PartnerPaySetTag(string partnerId, Callback onSuccess, Callback<PlayerIOError> onError) {
			Callback<PartnerPaySetTagOutput> success = null;
			if (onSuccess != null) success = result => onSuccess();
			Call<PartnerPaySetTagArgs, PartnerPaySetTagOutput, PlayerIOError>(203, new PartnerPaySetTagArgs { PartnerId = partnerId }, success, onError);
		}

		public List<ObjectItem> CreateObjects(List<ObjectNew> objects, bool loadExisting) {
			// loadExisting is sent alongside the objects, and the Objects list from the reply is
			// returned as is.
			ObjectWriteResponse result = Call<ObjectWriteRequest, ObjectWriteResponse, PlayerIOError>(82, new ObjectWriteRequest { Objects = objects, LoadExisting = loadExisting });
			return result.Objects;
		}

		public void CreateObjects(List<ObjectNew> objects, bool loadExisting, Callback<List<ObjectItem>> onSuccess, Callback<PlayerIOError> onError) {
			Callback<ObjectWriteResponse> success = null;
			// Only the reply's Objects list is handed to onSuccess.
			if (onSuccess != null) success = result => onSuccess(result.Objects);
			Call<ObjectWriteRequest, ObjectWriteResponse, PlayerIOError>(82, new ObjectWriteRequest { Objects = objects, LoadExisting = loadExisting }, success, onError);
		}

		public List<ObjectItem> LoadObjects(List<ObjectId> objectIds) {
			// All requested ids travel in a single request.
			ObjectGetResponse result = Call<ObjectGetRequest, ObjectGetResponse, PlayerIOError>(85, new ObjectGetRequest { ObjectIds = objectIds });
			return result.Objects;
		}

		public void LoadObjects(List<ObjectId> objectIds, Callback<List<ObjectItem>> onSuccess, Callback<PlayerIOError> onError) {
			Callback<ObjectGetResponse> success = null;
			if (onSuccess != null) success = result => onSuccess(result.Objects);
			Call<ObjectGetRequest, ObjectGetResponse, PlayerIOError>(85, new ObjectGetRequest { ObjectIds = objectIds }, success, onError);
		}

		public List<string> SaveObjectChanges(LockType lockType, List<ObjectChanges> changesets, bool createIfMissing) {
			// Every changeset goes out in one request together with the lock type and
			// createIfMissing; the reply yields a list of version strings.
			ObjectBulkResponse result = Call<ObjectBulkRequest, ObjectBulkResponse, PlayerIOError>(88, new ObjectBulkRequest { LockType = lockType, Changesets = changesets, CreateIfMissing = createIfMissing });
			return result.Versions;
		}

		public void SaveObjectChanges(LockType lockType, List<ObjectChanges> changesets, bool createIfMissing, Callback<List<string>> onSuccess, Callback<PlayerIOError> onError) {
			Callback<ObjectBulkResponse> success = null;
			// The callback gets the reply's Versions list.
			if (onSuccess != null) success = result => onSuccess(result.Versions);
			Call<ObjectBulkRequest, ObjectBulkResponse, PlayerIOError>(88, new ObjectBulkRequest { LockType = lockType, Changesets = changesets, CreateIfMissing = createIfMissing }, success, onError);
		}

		public void DeleteObjects(List<ObjectId> objectIds) {
			// The reply carries nothing used, so this overload returns nothing.
			Call<DeleteObjectsArgs, DeleteObjectsOutput, PlayerIOError>(91, new DeleteObjectsArgs { ObjectIds = objectIds });
		}

		public void DeleteObjects(List<ObjectId> objectIds, Callback onSuccess, Callback<PlayerIOError> onError) {
			Callback<DeleteObjectsOutput> success = null;
			if (onSuccess != null) success = result => onSuccess();
			Call<DeleteObjectsArgs, DeleteObjectsOutput, PlayerIOError>(91, new DeleteObjectsArgs { ObjectIds = objectIds }, success, onError);
		}

		public ObjectItem LoadMyPlayerObject() {
			// The request message is built with no fields set; the returned value is the reply's
			// PlayerObject.
			LoadMyPlayerObjectOutput result = Call<LoadMyPlayerObjectArgs, LoadMyPlayerObjectOutput, PlayerIOError>(103, new LoadMyPlayerObjectArgs());
			return result.PlayerObject;
		}

		public void LoadMyPlayerObject(Callback<ObjectItem> onSuccess, Callback<PlayerIOError> onError) {
			Callback<LoadMyPlayerObjectOutput> success = null;
			if (onSuccess != null) success = result => onSuccess(result.PlayerObject);
			Call<LoadMyPlayerObjectArgs, LoadMyPlayerObjectOutput, PlayerIOError>(103, new LoadMyPlayerObjectArgs(), success, onError);
		}

		public List<ObjectItem> LoadMatchingObjects(string table, string index, List<Value> indexValue, int limit) {
			// Table, index name, index values and limit go into the request as passed; the limit
			// is not range-checked here.
			LoadMatchingObjectsOutput result = Call<LoadMatchingObjectsArgs, LoadMatchingObjectsOutput, PlayerIOError>(94, new LoadMatchingObjectsArgs { Table = table, Index = index, IndexValue = indexValue, Limit = limit });
			return result.Objects;
		}

		public void LoadMatchingObjects(string table, string index, List<Value> indexValue, int limit, Callback<List<ObjectItem>> onSuccess, Callback<PlayerIOError> onError) {
			Callback<LoadMatchingObjectsOutput> success = null;
			if (onSuccess != null) success = result => onSuccess(result.Objects);
			Call<LoadMatchingObjectsArgs, LoadMatchingObjectsOutput, PlayerIOError>(94, new LoadMatchingObjectsArgs { Table = table, Index = index, IndexValue = indexValue, Limit = limit }, success, onError);
		}

		public List<ObjectItem> LoadIndexRange(string table, string index, List<Value> startIndexValue, List<Value> stopIndexValue, int limit) {
			// Start and stop index value lists are sent as given; the range is not validated on
			// this side.
			LoadIndexRangeOutput result = Call<LoadIndexRangeArgs, LoadIndexRangeOutput, PlayerIOError>(97, new LoadIndexRangeArgs { Table = table, Index = index, StartIndexValue = startIndexValue, StopIndexValue = stopIndexValue, Limit = limit });
			return result.Objects;
		}

		public void LoadIndexRange(string table, string index, List<Value> startIndexValue, List<Value> stopIndexValue, int limit, Callback<List<ObjectItem>> onSuccess, Callback<PlayerIOError> onError) {
			Callback<LoadIndexRangeOutput> success = null;
			if (onSuccess != null) success = result => onSuccess(result.Objects);
			Call<LoadIndexRangeArgs, LoadIndexRangeOutput, PlayerIOError>(97, new LoadIndexRangeArgs { Table = table, Index = index, StartIndexValue = startIndexValue, StopIndexValue = stopIndexValue, Limit = limit }, success, onError);
		}

		public void DeleteIndexRange(string table, string index, List<Value> startIndexValue, List<Value> stopIndexValue) {
			// Same range fields as LoadIndexRange but without a limit, and the reply is discarded.
			Call<DeleteIndexRangeArgs, DeleteIndexRangeOutput, PlayerIOError>(100, new DeleteIndexRangeArgs { Table = table, Index = index, StartIndexValue = startIndexValue, StopIndexValue = stopIndexValue });
		}

		public void DeleteIndexRange(string table, string index, List<Value> startIndexValue, List<Value> stopIndexValue, Callback onSuccess, Callback<PlayerIOError> onError) {
			Callback<DeleteIndexRangeOutput> success = null;
			if (onSuccess != null) success = result => onSuccess();
			Call<DeleteIndexRangeArgs, DeleteIndexRangeOutput, PlayerIOError>(100, new DeleteIndexRangeArgs { Table = table, Index = index, StartIndexValue = startIndexValue, StopIndexValue = stopIndexValue }, success, onError);
		}

		public SimpleConnectOutput SimpleConnect(string gameId, string usernameOrEmail, string password, List<string> playerInsightSegments, string clientAPI, Dictionary<string, string> clientInfo) {
			// The password is placed into the request as given; clientInfo goes through
			// Converters.Convert and the whole reply is returned.
			return Call<SimpleConnectArgs, SimpleConnectOutput, PlayerIOError>(400, new SimpleConnectArgs { GameId = gameId, UsernameOrEmail = usernameOrEmail, Password = password, PlayerInsightSegments = playerInsightSegments, ClientAPI = clientAPI, ClientInfo = Converters.Convert(clientInfo) });
		}

		public void SimpleConnect(string gameId, string usernameOrEmail, string password, List<string> playerInsightSegments, string clientAPI, Dictionary<string, string> clientInfo, Callback<SimpleConnectOutput> onSuccess, Callback<PlayerIOError> onError) {
			Callback<SimpleConnectOutput> success = null;
			if (onSuccess != null) success = result => onSuccess(result);
			// The wrapper forwards the whole reply unchanged.
			Call<SimpleConnectArgs, SimpleConnectOutput, PlayerIOError>(400, new SimpleConnectArgs { GameId = gameId, UsernameOrEmail = usernameOrEmail, Password = password, PlayerInsightSegments = playerInsightSegments, ClientAPI = clientAPI, ClientInfo = Converters.Convert(clientInfo) }, success, onError);
		}

		public SimpleGetCaptchaOutputMessage SimpleGetCaptcha(string gameId, int width, int height) {
			// Width and height are sent as given and the whole reply message is returned.
			return Call<SimpleGetCaptchaArgs, SimpleGetCaptchaOutputMessage, PlayerIOError>(415, new SimpleGetCaptchaArgs { GameId = gameId, Width = width, Height = height });
		}

		public void SimpleGetCaptcha(string gameId, int width, int height, Callback<SimpleGetCaptchaOutputMessage> onSuccess, Callback<PlayerIOError> onError) {
			Callback<SimpleGetCaptchaOutputMessage> success = null;
			if (onSuccess != null) success = result => onSuccess(result);
			Call<SimpleGetCaptchaArgs, SimpleGetCaptchaOutputMessage, PlayerIOError>(415, new SimpleGetCaptchaArgs { GameId = gameId, Width = width, Height = height }, success, onError);
		}

		public SimpleRegisterOutput SimpleRegister(string gameId, string username, string password, string email, string captchaKey, string captchaValue, Dictionary<string, string> extraData, string partnerId, List<string> playerInsightSegments, string clientAPI, Dictionary<string, string> clientInfo) {
			// Unlike the other calls here, this one uses PlayerIORegistrationError as its error
			// type, so a failure reaching onError is a registration error; extraData and
			// clientInfo each go through Converters.Convert.
			return Call<SimpleRegisterArgs, SimpleRegisterOutput, PlayerIORegistrationError>(403, new SimpleRegisterArgs { GameId = gameId, Username = username, Password = password, Email = email, CaptchaKey = captchaKey, CaptchaValue = captchaValue, ExtraData = Converters.Convert(extraData), PartnerId = partnerId, PlayerInsightSegments = playerInsightSegments, ClientAPI = clientAPI, ClientInfo = Converters.Convert(clientInfo) });
		}

		public void SimpleRegister(string gameId, string username, string password, string email, string captchaKey, string captchaValue, Dictionary<string, string> extraData, string partnerId, List<string> playerInsightSegments, string clientAPI, Dictionary<string, string> clientInfo, Callback<SimpleRegisterOutput> onSuccess, Callback<PlayerIORegistrationError> onError) {
			Callback<SimpleRegisterOutput> success = null;
			if (onSuccess != null) success = result => onSuccess(result);
			// With this error type, a transport failure is built as a PlayerIORegistrationError in
			// the HttpChannel iterator.
			Call<SimpleRegisterArgs, SimpleRegisterOutput, PlayerIORegistrationError>(403, new SimpleRegisterArgs { GameId = gameId, Username = username, Password = password, Email = email, CaptchaKey = captchaKey, CaptchaValue = captchaValue, ExtraData = Converters.Convert(extraData), PartnerId = partnerId, PlayerInsightSegments = playerInsightSegments, ClientAPI = clientAPI, ClientInfo = Converters.Convert(clientInfo) }, success, onError);
		}

		public void SimpleRecoverPassword(string gameId, string usernameOrEmail) {
			// The reply is discarded; only failure is observable, through the error path.
			Call<SendPasswordResetMailRequest, SendPasswordResetMailResponse, PlayerIOError>(406, new SendPasswordResetMailRequest { GameId = gameId, UsernameOrEmail = usernameOrEmail });
		}

		public void SimpleRecoverPassword(string gameId, string usernameOrEmail, Callback onSuccess, Callback<PlayerIOError> onError) {
			Callback<SendPasswordResetMailResponse> success = null;
			if (onSuccess != null) success = result => onSuccess();
			Call<SendPasswordResetMailRequest, SendPasswordResetMailResponse, PlayerIOError>(406, new SendPasswordResetMailRequest { GameId = gameId, UsernameOrEmail = usernameOrEmail }, success, onError);
		}

		public CreateLoginFromLoginTokenResponse KongregateConnect(string gameId, string userId, string gameAuthToken, List<string> playerInsightSegments, string clientAPI, Dictionary<string, string> clientInfo) {
			// Returns the whole reply message, like the other connect calls in this file.
			return Call<CreateLoginMessage, CreateLoginFromLoginTokenResponse, PlayerIOError>(412, new CreateLoginMessage { GameId = gameId, UserId = userId, GameAuthToken = gameAuthToken, PlayerInsightSegments = playerInsightSegments, ClientAPI = clientAPI, ClientInfo = Converters.Convert(clientInfo) });
		}

		public void KongregateConnect(string gameId, string userId, string gameAuthToken, List<string> playerInsightSegments, string clientAPI, Dictionary<string, string> clientInfo, Callback<CreateLoginFromLoginTokenResponse> onSuccess, Callback<PlayerIOError> onError) {
			Callback<CreateLoginFromLoginTokenResponse> success = null;
			if (onSuccess != null) success = result => onSuccess(result);
			Call<CreateLoginMessage, CreateLoginFromLoginTokenResponse, PlayerIOError>(412, new CreateLoginMessage { GameId = gameId, UserId = userId, GameAuthToken = gameAuthToken, PlayerInsightSegments = playerInsightSegments, ClientAPI = clientAPI, ClientInfo = Converters.Convert(clientInfo) }, success, onError);
		}

		public msgAuthWithFacebookOAuthOutput FacebookOAuthConnect(string gameId, string accessToken, string partnerId, List<string> playerInsightSegments, string clientAPI, Dictionary<string, string> clientInfo) {
			// partnerId travels with the access token; the whole reply is returned.
			return Call<msgAuthWithFacebookOAuth, msgAuthWithFacebookOAuthOutput, PlayerIOError>(418, new msgAuthWithFacebookOAuth { GameId = gameId, AccessToken = accessToken, PartnerId = partnerId, PlayerInsightSegments = playerInsightSegments, ClientAPI = clientAPI, ClientInfo = Converters.Convert(clientInfo) });
		}

		public void FacebookOAuthConnect(string gameId, string accessToken, string partnerId, List<string> playerInsightSegments, string clientAPI, Dictionary<string, string> clientInfo, Callback<msgAuthWithFacebookOAuthOutput> onSuccess, Callback<PlayerIOError> onError) {
			Callback<msgAuthWithFacebookOAuthOutput> success = null;
			if (onSuccess != null) success = result => onSuccess(result);
			Call<msgAuthWithFacebookOAuth, msgAuthWithFacebookOAuthOutput, PlayerIOError>(418, new msgAuthWithFacebookOAuth { GameId = gameId, AccessToken = accessToken, PartnerId = partnerId, PlayerInsightSegments = playerInsightSegments, ClientAPI = clientAPI, ClientInfo = Converters.Convert(clientInfo) }, success, onError);
		}

		public msgAuthWithSteamOutput SteamConnect(string gameId, string steamAppId, string steamSessionTicket, List<string> playerInsightSegments, string clientAPI, Dictionary<string, string> clientInfo) {
			// App id and session ticket are copied into the request as given.
			return Call<msgAuthWithSteam, msgAuthWithSteamOutput, PlayerIOError>(421, new msgAuthWithSteam { GameId = gameId, SteamAppId = steamAppId, SteamSessionTicket = steamSessionTicket, PlayerInsightSegments = playerInsightSegments, ClientAPI = clientAPI, ClientInfo = Converters.Convert(clientInfo) });
		}

		public void SteamConnect(string gameId, string steamAppId, string steamSessionTicket, List<string> playerInsightSegments, string clientAPI, Dictionary<string, string> clientInfo, Callback<msgAuthWithSteamOutput> onSuccess, Callback<PlayerIOError> onError) {
			Callback<msgAuthWithSteamOutput> success = null;
			if (onSuccess != null) success = result => onSuccess(result);
			Call<msgAuthWithSteam, msgAuthWithSteamOutput, PlayerIOError>(421, new msgAuthWithSteam { GameId = gameId, SteamAppId = steamAppId, SteamSessionTicket = steamSessionTicket, PlayerInsightSegments = playerInsightSegments, ClientAPI = clientAPI, ClientInfo = Converters.Convert(clientInfo) }, success, onError);
		}

		/// <summary>
		/// Protected, so instances are created only through derived classes such as HttpChannel.
		/// </summary>
		protected PlayerIOChannel() {
		}
		
		/// <summary>
		/// Transport that carries each call as an HTTP request through Unity's WWW and reports the
		/// result only through callbacks.
		/// </summary>
		public class HttpChannel : PlayerIOChannel {
			/// <summary>
			/// Base URL; for each request a slash and the method number are appended to it.
			/// </summary>
			private string endpointUrl;
			/// <summary>
			/// Request headers: null until Token is first set, and from then on a table holding
			/// only the playertoken entry.
			/// </summary>
			private Hashtable headers;
			public HttpChannel(string endpointUrl) {
				this.endpointUrl = endpointUrl;
			}

			public override string DeviceId { get; set; }
			
			/// <summary>
			/// The token is stored only inside headers, so reading it goes through that table.
			/// </summary>
			public override string Token {
				get { return headers["playertoken"] as string; }
				// Each set builds a new table, so a token read from a reply header replaces the
				// previous one and drops any other header entry.
				set { headers = new Hashtable(){{"playertoken", value}}; }
			}
			
			private WWW getRequest<A>(int method, IMessage args) {
				try {
					// The request body is the serialized message.
					byte[] data = MPB.Serializer.Serialize(args);
					string url = endpointUrl + "/" + method;
					// For method 85 the URL is endpointUrl followed by "/85". An empty serialized
					// message is replaced by a one-byte array, so the request always carries a
					// body.
					return new WWW(url, data.Length > 0 ? data : new byte[1], headers);
				} catch (Exception ex) {
					Debug.LogError(ex.ToString());
					// Rethrown after logging. getRequest runs in the iterator's first step,
					// outside the try below, so such an exception leaves the iterator and reaches
					// neither callback.
					throw;
				}
			}

		public override O Call<A, O, E>(int method, A args) {
			// Every blocking overload in this file ends here, so on this transport those overloads
			// always throw this error.
			throw new PlayerIOError(ErrorCode.GeneralError,"Synchronous calls are not support with Unity3D, because they would stall the entire unity runtime");
		}

		public override void Call<A,O,E>(int method, A args, Callback<O> success, Callback<E> error) {
			// Calling call only creates the iterator; getRequest does not run until the pump first
			// advances it, and this method returns at once.
			Unity3dMessagePump.Enqueue(call(method, args, success, error));
		}			

		private IEnumerator call<A,O,E>(int method, A args, Callback<O> success, Callback<E> error)
		where A : IMessage, new()
		where O : IMessage, new()
		where E : Exception {
			// The request is created here, on the iterator's first step.
			WWW www = getRequest<A>(method, args);
			yield return www;
			// Any exception below, including one thrown by deserialization or by a caller's
			// callback, is logged and swallowed, so no error callback is called for it.
			try {
				if(www.error == null) {
					using (var responseStream = new MemoryStream(www.bytes)) {
						// readHeader also updates Token when the reply carries one, before either
						// callback runs, so the new token applies even when the reply is an error.
						if (readHeader(responseStream)) {
							if (success != null) {
								// The rest of the stream, after the header bytes, is deserialized
								// as the reply type.
								success(MPB.Serializer.Deserialize<O>(responseStream));
							}
						} else {
							if (error != null) {
								// GetError reads the error of type E from the rest of the stream.
								error(GetError<E>(responseStream));
							}
						}
					}
				} else {
					// A transport-level failure, such as a failed HTTP request, is reported as a
					// general error carrying the engine's error text, as a registration error where
					// the call asks for one. With no error callback, it is only logged.
					if (error != null) {
						// The error is built as a registration error only when E is exactly that
						// type, and otherwise as a PlayerIOError; the as E cast turns it into the
						// callback's type.
						error((typeof(E) == typeof(PlayerIORegistrationError) ? new PlayerIORegistrationError(ErrorCode.GeneralError,www.error,null,null,null,null) : new PlayerIOError(ErrorCode.GeneralError,www.error)) as E);
					} else {
						// With no error callback, the failure is only logged, and the caller gets
						// no signal at all.
						Debug.LogError(new PlayerIOError(ErrorCode.GeneralError,www.error));
					}
				}
			}catch(Exception ex) {
				Debug.LogError(ex.ToString());
			}
		}
			/// <summary>
			/// Consumes the reply header and returns whether the reply is a success. Bytes 01 00 03
			/// 'a' 'b' 'c' 01 give a compound header of length 3, set Token to "abc", and return
			/// true. Bytes 00 01 skip the token and return true. Bytes 00 00 return false.
			/// </summary>
			private bool readHeader(Stream responseStream) {
				var compoundHeader = responseStream.ReadByte() == 1;
				if(compoundHeader) {
					// The length is two bytes, high byte first: 01 2C gives 256 + 44 = 300 bytes
					// of token.
					var headerLength = (ushort)((responseStream.ReadByte() << 8) | responseStream.ReadByte());
					var headerData = new byte[headerLength];
					responseStream.Read(headerData, 0, headerData.Length);
					// Setting Token rebuilds headers, so every later request sends this token.
					Token = Encoding.UTF8.GetString(headerData, 0, headerData.Length);
				}
				// ReadByte returns -1 at the end of the stream, which is not 1, so an empty or
				// truncated reply takes the error branch.
				return responseStream.ReadByte() == 1;
			}
		}
	}
	
}
