using System;
using System.Collections.Generic;
using System.Collections;
using System.IO;
using System.Text;
using UnityEngine;
using PlayerIOClient.Internal.MPB;

namespace PlayerIOClient.Internal {

	public abstract partial class identifier103 {

		/// <summary>
		/// Each API operation comes as a pair. The first form returns the result directly, and the
		/// second takes callbacks. Both send the same numeric method id and the same message, so
		/// changing one without the other makes them diverge. Each pair also fixes which response
		/// field is handed back to the caller.
		/// </summary>
		public identifier129 PlayerInsightSetSegments(List<string> segments) {
			identifier428 result = Call<identifier426, identifier428, PlayerIOError>(304, new identifier426 { Segments = segments });
			return result.State;
		}

		public void PlayerInsightSetSegments(List<string> segments, Callback<identifier129> onSuccess, Callback<PlayerIOError> onError) {
			// The success callback is only wrapped when one was given, and it unwraps the single
			// result field. A null success is passed on as null, so the response is then ignored
			// rather than parsed.
			Callback<identifier428> success = null;
			if (onSuccess != null) success = result => onSuccess(result.State);
			Call<identifier426, identifier428, PlayerIOError>(304, new identifier426 { Segments = segments }, success, onError);
		}

		public void PlayerInsightTrackInvitedBy(string invitingUserId, string invitationChannel) {
			Call<identifier431, identifier434, PlayerIOError>(307, new identifier431 { InvitingUserId = invitingUserId, InvitationChannel = invitationChannel });
		}

		public void PlayerInsightTrackInvitedBy(string invitingUserId, string invitationChannel, Callback onSuccess, Callback<PlayerIOError> onError) {
			Callback<identifier434> success = null;
			// These operations return no data. The response message is received and parsed, but
			// only completion is reported.
			if (onSuccess != null) success = result => onSuccess();
			Call<identifier431, identifier434, PlayerIOError>(307, new identifier431 { InvitingUserId = invitingUserId, InvitationChannel = invitationChannel }, success, onError);
		}

		public void PlayerInsightTrackEvents(List<identifier438> events) {
			Call<identifier436, identifier441, PlayerIOError>(311, new identifier436 { Events = events });
		}

		public void PlayerInsightTrackEvents(List<identifier438> events, Callback onSuccess, Callback<PlayerIOError> onError) {
			Callback<identifier441> success = null;
			if (onSuccess != null) success = result => onSuccess();
			Call<identifier436, identifier441, PlayerIOError>(311, new identifier436 { Events = events }, success, onError);
		}

		public void PlayerInsightTrackExternalPayment(string currency, int amount) {
			Call<identifier443, identifier446, PlayerIOError>(314, new identifier443 { Currency = currency, Amount = amount });
		}

		public void PlayerInsightTrackExternalPayment(string currency, int amount, Callback onSuccess, Callback<PlayerIOError> onError) {
			Callback<identifier446> success = null;
			if (onSuccess != null) success = result => onSuccess();
			Call<identifier443, identifier446, PlayerIOError>(314, new identifier443 { Currency = currency, Amount = amount }, success, onError);
		}

		public identifier449 SocialRefresh() {
			return Call<identifier448, identifier449, PlayerIOError>(601, new identifier448());
		}

		public void SocialRefresh(Callback<identifier449> onSuccess, Callback<PlayerIOError> onError) {
			Callback<identifier449> success = null;
			// Here the whole response object is the result, so the wrapper passes it through
			// unchanged.
			if (onSuccess != null) success = result => onSuccess(result);
			Call<identifier448, identifier449, PlayerIOError>(601, new identifier448(), success, onError);
		}

		public List<identifier453> SocialLoadProfiles(List<string> userIds) {
			identifier462 result = Call<identifier460, identifier462, PlayerIOError>(604, new identifier460 { identifier461 = userIds });
			return result.identifier463;
		}

		public void SocialLoadProfiles(List<string> userIds, Callback<List<identifier453>> onSuccess, Callback<PlayerIOError> onError) {
			Callback<identifier462> success = null;
			if (onSuccess != null) success = result => onSuccess(result.identifier463);
			Call<identifier460, identifier462, PlayerIOError>(604, new identifier460 { identifier461 = userIds }, success, onError);
		}

		public void WriteError(string source, string error, string details, string stacktrace, Dictionary<string, string> extraData) {
			// The extra data dictionary is converted into the message's key/value form before
			// sending. The same conversion is used for client info in the connect calls.
			Call<identifier465, identifier471, PlayerIOError>(50, new identifier465 { identifier466 = source, identifier467 = error, identifier468 = details, identifier469 = stacktrace, identifier470 = identifier726.Convert(extraData) });
		}

		public void WriteError(string source, string error, string details, string stacktrace, Dictionary<string, string> extraData, Callback onSuccess, Callback<PlayerIOError> onError) {
			Callback<identifier471> success = null;
			if (onSuccess != null) success = result => onSuccess();
			Call<identifier465, identifier471, PlayerIOError>(50, new identifier465 { identifier466 = source, identifier467 = error, identifier468 = details, identifier469 = stacktrace, identifier470 = identifier726.Convert(extraData) }, success, onError);
		}

		public void PartnerPayTrigger(string key, uint count) {
			Call<identifier473, identifier476, PlayerIOError>(200, new identifier473 { identifier474 = key, identifier475 = count });
		}

		public void PartnerPayTrigger(string key, uint count, Callback onSuccess, Callback<PlayerIOError> onError) {
			Callback<identifier476> success = null;
			if (onSuccess != null) success = result => onSuccess();
			Call<identifier473, identifier476, PlayerIOError>(200, new identifier473 { identifier474 = key, identifier475 = count }, success, onError);
		}

		public void PartnerPaySetTag(string partnerId) {
			Call<identifier478, identifier480, PlayerIOError>(203, new identifier478 { identifier479 = partnerId });
		}

		public void PartnerPaySetTag(string partnerId, Callback onSuccess, Callback<PlayerIOError> onError) {
			Callback<identifier480> success = null;
			if (onSuccess != null) success = result => onSuccess();
			Call<identifier478, identifier480, PlayerIOError>(203, new identifier478 { identifier479 = partnerId }, success, onError);
		}

		public List<identifier491> CreateObjects(List<identifier485> objects, bool loadExisting) {
			identifier489 result = Call<identifier482, identifier489, PlayerIOError>(82, new identifier482 { Objects = objects, LoadExisting = loadExisting });
			return result.Objects;
		}

		public void CreateObjects(List<identifier485> objects, bool loadExisting, Callback<List<identifier491>> onSuccess, Callback<PlayerIOError> onError) {
			Callback<identifier489> success = null;
			if (onSuccess != null) success = result => onSuccess(result.Objects);
			Call<identifier482, identifier489, PlayerIOError>(82, new identifier482 { Objects = objects, LoadExisting = loadExisting }, success, onError);
		}

		public List<identifier491> LoadObjects(List<identifier499> objectIds) {
			identifier502 result = Call<identifier497, identifier502, PlayerIOError>(85, new identifier497 { ObjectIds = objectIds });
			return result.Objects;
		}

		public void LoadObjects(List<identifier499> objectIds, Callback<List<identifier491>> onSuccess, Callback<PlayerIOError> onError) {
			Callback<identifier502> success = null;
			if (onSuccess != null) success = result => onSuccess(result.Objects);
			Call<identifier497, identifier502, PlayerIOError>(85, new identifier497 { ObjectIds = objectIds }, success, onError);
		}

		public List<string> SaveObjectChanges(identifier517 lockType, List<identifier509> changesets, bool createIfMissing) {
			identifier515 result = Call<identifier505, identifier515, PlayerIOError>(88, new identifier505 { LockType = lockType, Changesets = changesets, CreateIfMissing = createIfMissing });
			return result.identifier516;
		}

		public void SaveObjectChanges(identifier517 lockType, List<identifier509> changesets, bool createIfMissing, Callback<List<string>> onSuccess, Callback<PlayerIOError> onError) {
			Callback<identifier515> success = null;
			if (onSuccess != null) success = result => onSuccess(result.identifier516);
			Call<identifier505, identifier515, PlayerIOError>(88, new identifier505 { LockType = lockType, Changesets = changesets, CreateIfMissing = createIfMissing }, success, onError);
		}

		public void DeleteObjects(List<identifier499> objectIds) {
			Call<identifier519, identifier521, PlayerIOError>(91, new identifier519 { identifier520 = objectIds });
		}

		public void DeleteObjects(List<identifier499> objectIds, Callback onSuccess, Callback<PlayerIOError> onError) {
			Callback<identifier521> success = null;
			if (onSuccess != null) success = result => onSuccess();
			Call<identifier519, identifier521, PlayerIOError>(91, new identifier519 { identifier520 = objectIds }, success, onError);
		}

		public identifier491 LoadMyPlayerObject() {
			identifier524 result = Call<identifier523, identifier524, PlayerIOError>(103, new identifier523());
			return result.identifier525;
		}

		public void LoadMyPlayerObject(Callback<identifier491> onSuccess, Callback<PlayerIOError> onError) {
			Callback<identifier524> success = null;
			if (onSuccess != null) success = result => onSuccess(result.identifier525);
			Call<identifier523, identifier524, PlayerIOError>(103, new identifier523(), success, onError);
		}

		public List<identifier491> LoadMatchingObjects(string table, string index, List<identifier336> indexValue, int limit) {
			identifier532 result = Call<identifier527, identifier532, PlayerIOError>(94, new identifier527 { identifier528 = table, identifier529 = index, identifier530 = indexValue, identifier531 = limit });
			return result.identifier533;
		}

		public void LoadMatchingObjects(string table, string index, List<identifier336> indexValue, int limit, Callback<List<identifier491>> onSuccess, Callback<PlayerIOError> onError) {
			Callback<identifier532> success = null;
			if (onSuccess != null) success = result => onSuccess(result.identifier533);
			Call<identifier527, identifier532, PlayerIOError>(94, new identifier527 { identifier528 = table, identifier529 = index, identifier530 = indexValue, identifier531 = limit }, success, onError);
		}

		public List<identifier491> LoadIndexRange(string table, string index, List<identifier336> startIndexValue, List<identifier336> stopIndexValue, int limit) {
			identifier541 result = Call<identifier535, identifier541, PlayerIOError>(97, new identifier535 { identifier536 = table, identifier537 = index, identifier538 = startIndexValue, identifier539 = stopIndexValue, identifier540 = limit });
			return result.identifier542;
		}

		public void LoadIndexRange(string table, string index, List<identifier336> startIndexValue, List<identifier336> stopIndexValue, int limit, Callback<List<identifier491>> onSuccess, Callback<PlayerIOError> onError) {
			Callback<identifier541> success = null;
			if (onSuccess != null) success = result => onSuccess(result.identifier542);
			Call<identifier535, identifier541, PlayerIOError>(97, new identifier535 { identifier536 = table, identifier537 = index, identifier538 = startIndexValue, identifier539 = stopIndexValue, identifier540 = limit }, success, onError);
		}

		public void DeleteIndexRange(string table, string index, List<identifier336> startIndexValue, List<identifier336> stopIndexValue) {
			Call<identifier544, identifier549, PlayerIOError>(100, new identifier544 { identifier545 = table, identifier546 = index, identifier547 = startIndexValue, identifier548 = stopIndexValue });
		}

		public void DeleteIndexRange(string table, string index, List<identifier336> startIndexValue, List<identifier336> stopIndexValue, Callback onSuccess, Callback<PlayerIOError> onError) {
			Callback<identifier549> success = null;
			if (onSuccess != null) success = result => onSuccess();
			Call<identifier544, identifier549, PlayerIOError>(100, new identifier544 { identifier545 = table, identifier546 = index, identifier547 = startIndexValue, identifier548 = stopIndexValue }, success, onError);
		}

		public identifier558 SimpleConnect(string gameId, string usernameOrEmail, string password, List<string> playerInsightSegments, string clientAPI, Dictionary<string, string> clientInfo) {
			return Call<identifier551, identifier558, PlayerIOError>(400, new identifier551 { identifier552 = gameId, identifier553 = usernameOrEmail, identifier554 = password, identifier555 = playerInsightSegments, identifier556 = clientAPI, identifier557 = identifier726.Convert(clientInfo) });
		}

		public void SimpleConnect(string gameId, string usernameOrEmail, string password, List<string> playerInsightSegments, string clientAPI, Dictionary<string, string> clientInfo, Callback<identifier558> onSuccess, Callback<PlayerIOError> onError) {
			Callback<identifier558> success = null;
			if (onSuccess != null) success = result => onSuccess(result);
			Call<identifier551, identifier558, PlayerIOError>(400, new identifier551 { identifier552 = gameId, identifier553 = usernameOrEmail, identifier554 = password, identifier555 = playerInsightSegments, identifier556 = clientAPI, identifier557 = identifier726.Convert(clientInfo) }, success, onError);
		}

		public identifier570 SimpleGetCaptcha(string gameId, int width, int height) {
			return Call<identifier566, identifier570, PlayerIOError>(415, new identifier566 { identifier567 = gameId, identifier568 = width, identifier569 = height });
		}

		public void SimpleGetCaptcha(string gameId, int width, int height, Callback<identifier570> onSuccess, Callback<PlayerIOError> onError) {
			Callback<identifier570> success = null;
			if (onSuccess != null) success = result => onSuccess(result);
			Call<identifier566, identifier570, PlayerIOError>(415, new identifier566 { identifier567 = gameId, identifier568 = width, identifier569 = height }, success, onError);
		}

		public identifier586 SimpleRegister(string gameId, string username, string password, string email, string captchaKey, string captchaValue, Dictionary<string, string> extraData, string partnerId, List<string> playerInsightSegments, string clientAPI, Dictionary<string, string> clientInfo) {
			// Registration is the only call here whose error type is PlayerIORegistrationError.
			// The error path can then carry registration-specific details, while every other call
			// uses PlayerIOError.
			return Call<identifier574, identifier586, PlayerIORegistrationError>(403, new identifier574 { identifier575 = gameId, identifier576 = username, identifier577 = password, identifier578 = email, identifier579 = captchaKey, identifier580 = captchaValue, identifier581 = identifier726.Convert(extraData), identifier582 = partnerId, identifier583 = playerInsightSegments, identifier584 = clientAPI, identifier585 = identifier726.Convert(clientInfo) });
		}

		public void SimpleRegister(string gameId, string username, string password, string email, string captchaKey, string captchaValue, Dictionary<string, string> extraData, string partnerId, List<string> playerInsightSegments, string clientAPI, Dictionary<string, string> clientInfo, Callback<identifier586> onSuccess, Callback<PlayerIORegistrationError> onError) {
			Callback<identifier586> success = null;
			if (onSuccess != null) success = result => onSuccess(result);
			Call<identifier574, identifier586, PlayerIORegistrationError>(403, new identifier574 { identifier575 = gameId, identifier576 = username, identifier577 = password, identifier578 = email, identifier579 = captchaKey, identifier580 = captchaValue, identifier581 = identifier726.Convert(extraData), identifier582 = partnerId, identifier583 = playerInsightSegments, identifier584 = clientAPI, identifier585 = identifier726.Convert(clientInfo) }, success, onError);
		}

		public void SimpleRecoverPassword(string gameId, string usernameOrEmail) {
			Call<identifier601, identifier604, PlayerIOError>(406, new identifier601 { GameId = gameId, UsernameOrEmail = usernameOrEmail });
		}

		public void SimpleRecoverPassword(string gameId, string usernameOrEmail, Callback onSuccess, Callback<PlayerIOError> onError) {
			Callback<identifier604> success = null;
			if (onSuccess != null) success = result => onSuccess();
			Call<identifier601, identifier604, PlayerIOError>(406, new identifier601 { GameId = gameId, UsernameOrEmail = usernameOrEmail }, success, onError);
		}

		public identifier613 KongregateConnect(string gameId, string userId, string gameAuthToken, List<string> playerInsightSegments, string clientAPI, Dictionary<string, string> clientInfo) {
			return Call<identifier606, identifier613, PlayerIOError>(412, new identifier606 { GameId = gameId, UserId = userId, GameAuthToken = gameAuthToken, PlayerInsightSegments = playerInsightSegments, ClientAPI = clientAPI, ClientInfo = identifier726.Convert(clientInfo) });
		}

		public void KongregateConnect(string gameId, string userId, string gameAuthToken, List<string> playerInsightSegments, string clientAPI, Dictionary<string, string> clientInfo, Callback<identifier613> onSuccess, Callback<PlayerIOError> onError) {
			Callback<identifier613> success = null;
			if (onSuccess != null) success = result => onSuccess(result);
			Call<identifier606, identifier613, PlayerIOError>(412, new identifier606 { GameId = gameId, UserId = userId, GameAuthToken = gameAuthToken, PlayerInsightSegments = playerInsightSegments, ClientAPI = clientAPI, ClientInfo = identifier726.Convert(clientInfo) }, success, onError);
		}

		public identifier627 FacebookOAuthConnect(string gameId, string accessToken, string partnerId, List<string> playerInsightSegments, string clientAPI, Dictionary<string, string> clientInfo) {
			return Call<identifier620, identifier627, PlayerIOError>(418, new identifier620 { GameId = gameId, AccessToken = accessToken, PartnerId = partnerId, PlayerInsightSegments = playerInsightSegments, ClientAPI = clientAPI, ClientInfo = identifier726.Convert(clientInfo) });
		}

		public void FacebookOAuthConnect(string gameId, string accessToken, string partnerId, List<string> playerInsightSegments, string clientAPI, Dictionary<string, string> clientInfo, Callback<identifier627> onSuccess, Callback<PlayerIOError> onError) {
			Callback<identifier627> success = null;
			if (onSuccess != null) success = result => onSuccess(result);
			Call<identifier620, identifier627, PlayerIOError>(418, new identifier620 { GameId = gameId, AccessToken = accessToken, PartnerId = partnerId, PlayerInsightSegments = playerInsightSegments, ClientAPI = clientAPI, ClientInfo = identifier726.Convert(clientInfo) }, success, onError);
		}

		public identifier643 SteamConnect(string gameId, string steamAppId, string steamSessionTicket, List<string> playerInsightSegments, string clientAPI, Dictionary<string, string> clientInfo) {
			return Call<identifier636, identifier643, PlayerIOError>(421, new identifier636 { GameId = gameId, SteamAppId = steamAppId, SteamSessionTicket = steamSessionTicket, PlayerInsightSegments = playerInsightSegments, ClientAPI = clientAPI, ClientInfo = identifier726.Convert(clientInfo) });
		}

		public void SteamConnect(string gameId, string steamAppId, string steamSessionTicket, List<string> playerInsightSegments, string clientAPI, Dictionary<string, string> clientInfo, Callback<identifier643> onSuccess, Callback<PlayerIOError> onError) {
			Callback<identifier643> success = null;
			if (onSuccess != null) success = result => onSuccess(result);
			Call<identifier636, identifier643, PlayerIOError>(421, new identifier636 { GameId = gameId, SteamAppId = steamAppId, SteamSessionTicket = steamSessionTicket, PlayerInsightSegments = playerInsightSegments, ClientAPI = clientAPI, ClientInfo = identifier726.Convert(clientInfo) }, success, onError);
		}

		protected identifier103() {
		}
		
		/// <summary>
		/// This is the HTTP transport. Every call becomes a POST of the serialized message to the
		/// endpoint, followed by the player token header once one is known.
		/// </summary>
		public class identifier105 : identifier103 {
			private string endpointUrl;
			private Hashtable headers;
			public identifier105(string endpointUrl) {
				this.endpointUrl = endpointUrl;
			}

			public override string DeviceId { get; set; }
			
			public override string Token {
				// This getter reads from the table the setter creates, so it expects the token to
				// have been set at least once.
				get { return headers["playertoken"] as string; }
				// The setter builds a new Hashtable that holds only the token. Any previous
				// headers are dropped rather than merged.
				set { headers = new Hashtable(){{"playertoken", value}}; }
			}
			
			/// <summary>
			/// A serialization failure is logged to the Unity console and then rethrown unchanged,
			/// so it propagates out of the coroutine step that builds the request.
			/// </summary>
			private WWW getRequest<A>(int method, IMessage args) {
				try {
					byte[] data = identifier796.Serialize(args);
					// The method number is appended as the last path segment. For example, method
					// 304 goes to "<endpoint>/304".
					string url = endpointUrl + "/" + method;
					// A zero-length serialized message is replaced by a single zero byte. A
					// request with a body is still sent, in the same form as one that carries
					// arguments.
					return new WWW(url, data.Length > 0 ? data : new byte[1], headers);
				} catch (Exception ex) {
					Debug.LogError(ex.ToString());
					throw;
				}
			}

		public override O Call<A, O, E>(int method, A args) {
			// This runs inside the engine's single coroutine loop. Waiting for the response here
			// would block every frame. Every overload without callbacks therefore ends in this
			// exception for this transport.
			throw new PlayerIOError(ErrorCode.GeneralError,"Synchronous calls are not support with Unity3D, because they would stall the entire unity runtime");
		}

		public override void Call<A,O,E>(int method, A args, Callback<O> success, Callback<E> error) {
			// This only queues the coroutine, so no network work starts here. Callbacks run later
			// on the loop that drains the queue, never before this method returns.
			identifier19.Enqueue(call(method, args, success, error));
		}			

		/// <summary>
		/// This coroutine yields once until the request completes, then parses the response on the
		/// same loop. Exceptions raised while parsing, or thrown inside the caller's callbacks, are
		/// logged and not rethrown. A failure in user code therefore does not stop the coroutine
		/// loop.
		/// </summary>
		private IEnumerator call<A,O,E>(int method, A args, Callback<O> success, Callback<E> error)
		where A : IMessage, new()
		where O : IMessage, new()
		where E : Exception {
			WWW www = getRequest<A>(method, args);
			yield return www;
			try {
				if(www.error == null) {
					using (var responseStream = new MemoryStream(www.bytes)) {
						// The header has to be consumed before deserializing. The token update in
						// it happens whether or not the call succeeded.
						if (readHeader(responseStream)) {
							// A null success callback means the response body is never
							// deserialized.
							if (success != null) {
								success(identifier796.Deserialize<O>(responseStream));
							}
						} else {
							if (error != null) {
								error(GetError<E>(responseStream));
							}
						}
					}
				} else {
					// A transport-level failure, such as a failed HTTP request, is reported as a
					// general error carrying the engine's error text. With no error callback, it
					// is only logged.
					if (error != null) {
						error((new PlayerIOError(ErrorCode.GeneralError,www.error)) as E);
					} else {
						Debug.LogError(new PlayerIOError(ErrorCode.GeneralError,www.error));
					}
				}
			}catch(Exception ex) {
				Debug.LogError(ex.ToString());
			}
		}
			/// <summary>
			/// Reads the framing prefix of a response. If the first byte is 1, a compound header
			/// follows: a two-byte big-endian length, then that many UTF-8 bytes, which become the
			/// new player token. The next byte is the outcome flag, and the rest of the stream is
			/// either the response message or an error message. For example, the bytes 01 00 03 'a'
			/// 'b' 'c' 01 mean the token becomes "abc" and the call succeeded.
			/// </summary>
			private bool readHeader(Stream responseStream) {
				var compoundHeader = responseStream.ReadByte() == 1;
				if(compoundHeader) {
					// The high byte comes first. For example, 0x01 then 0x2C gives (1 << 8) | 44 =
					// 300 header bytes. Because of the ushort cast, the header can be at most
					// 65535 bytes long.
					var headerLength = (ushort)((responseStream.ReadByte() << 8) | responseStream.ReadByte());
					var headerData = new byte[headerLength];
					responseStream.Read(headerData, 0, headerData.Length);
					// The server can renew the token on any response. Assigning through the
					// property replaces the whole header table, so the next request carries the
					// new token.
					Token = Encoding.UTF8.GetString(headerData, 0, headerData.Length);
				}
				// A 1 means the remaining bytes deserialize as the output type. Any other value,
				// including -1 at end of stream, sends the caller down the error path.
				return responseStream.ReadByte() == 1;
			}
		}
	}
	
}
