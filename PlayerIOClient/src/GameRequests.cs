using System;
using System.Collections.Generic;

namespace PlayerIOClient {

	/// <summary>
	/// Each abstract operation has a shorter overload that passes null for errorCallback.
	/// </summary>
	public abstract class GameRequests {
		/// <summary>
		/// Game requests for the current user for the current game.
		/// You must call Refresh() to load the waiting requests from server.
		/// If Refresh() has not been called a GameRequestsNotLoaded error is thrown.
		/// </summary>
		public abstract GameRequest[] WaitingRequests { get; }

		/// <summary>
		/// Sends a game request directly to the specified recipients.
		/// </summary>
		/// <param name="requestType">Types can be used to group requests that requires specific data and there for has the same operations available at the receiving side.</param>
		/// <param name="requestData">Data that should be included with the game request.</param>
		/// <param name="recipients">An array of recipient IDs each having the format &lt;service&gt;_&lt;userId&gt; e.g. facebook_123456.</param>
		public abstract void Send(string requestType, Dictionary<string, string> requestData, string[] recipients, Callback successCallback, Callback<PlayerIOError> errorCallback);
		public void Send(string requestType, Dictionary<string, string> requestData, string[] recipients, Callback successCallback) { this.Send(requestType, requestData, recipients, successCallback, null); }

		/// <summary>
		/// Shows a dialog box that the user can use to create a game request.
		/// </summary>
		/// <param name="requestType">Types can be used to group requests that requires specific data and there for has the same operations available at the receiving side.</param>
		/// <param name="requestData">Data that should be included with the game request.</param>
		public abstract void ShowSendDialog(string requestType, Dictionary<string, string> requestData, Callback<GameRequestSendDialogResult> successCallback, Callback<PlayerIOError> errorCallback);
		public void ShowSendDialog(string requestType, Dictionary<string, string> requestData, Callback<GameRequestSendDialogResult> successCallback) { this.ShowSendDialog(requestType, requestData, successCallback, null); }
	
		/// <summary>
		/// After calling Refresh you can access waiting requests via the property <see cref="WaitingRequests"/>.
		/// </summary>
		public abstract void Refresh(Callback successCallback, Callback<PlayerIOError> errorCallback);
		public void Refresh(Callback successCallback) { this.Refresh(successCallback, null); }
		
		/// <summary>
		/// When you have completed a game request you may clear it using this call.
		/// </summary>
		/// <param name="requests">Usually the array of requests is taken directly from <see cref="WaitingRequests"/></param>
		public abstract void Delete(GameRequest[] requests, Callback successCallback, Callback<PlayerIOError> errorCallback);
		public void Delete(GameRequest[] requests, Callback successCallback) { this.Delete(requests, successCallback, null); }
	}
	
	public abstract class GameRequest {
		/// <summary>
		/// Types can be used to group requests that requires specific data and there for has the same operations available at the receiving side.
		/// </summary>
		public abstract string Type { get; }

		/// <summary>
		/// The id of the original sender.
		/// 
		/// The request sender can either be a facebook user or a PlayerIO user.
		/// This is indicated via the service prefix, valid values are facebook_123456 and playerio_1234567.
		/// </summary>
		public abstract string SenderUserId { get; }

		/// <summary>
		/// The creation time.
		/// NOTE: Request will be deleted after 2 weeks.
		/// </summary>
		public abstract System.DateTime Created { get; }

		/// <summary>
		/// Data added to the request by the sender.
		/// </summary>
		public abstract Dictionary<string, string> Data { get; }
	}
	
	namespace Internal {
	/// <summary>
	/// Caches the waiting requests from the last successful Refresh or Delete. The cache is null
	/// until one of them completes.
	/// </summary>
	internal class GameRequests_INTERNAL : GameRequests
	{
		internal Channel Channel;
		private GameRequest[] waitingRequests = null;
		
		public GameRequests_INTERNAL(Channel channel) {
			this.Channel = channel;
		}
		
		public override GameRequest[] WaitingRequests {
			get {
				// Null means never loaded. This is distinct from an empty array, which means a
				// load found no requests.
				if (waitingRequests == null) {
					throw new PlayerIOError(ErrorCode.GameRequestsNotLoaded, "Cannot access requests before Refresh() has been called.");
				}
				return waitingRequests;
			}
		}
		
		public override void Send(string requestType, Dictionary<string, string> requestData, string[] recipients, Callback successCallback, Callback<PlayerIOError> errorCallback) {
			Channel.GameRequestsSend(requestType, requestData, (recipients != null ? new List<string>(recipients) : null), successCallback, errorCallback);
		}
		
		public override void ShowSendDialog(string requestType, Dictionary<string, string> requestData, Callback<GameRequestSendDialogResult> successCallback, Callback<PlayerIOError> errorCallback) {
			
			var input = new Dictionary<string, string>();
			input["requestType"] = requestType;
			// The dialog input is a flat string dictionary, so requestData is packed into a single
			// encoded string.
			input["requestData"] = CrypterOutputStream.EncodeStringDictionary(requestData);
			
			PlayerIODialogs.ShowDialog("sendgamerequest", input, Channel, delegate(Dictionary<string, string> result) {
				// Check for error. If any
				if (result.ContainsKey("error")) {
					if (errorCallback != null) errorCallback(new PlayerIOError(ErrorCode.GeneralError, result["error"]));
					return;
				}
				// Missing "recipients" or "recipientCountExternal" keys, or a non-numeric count,
				// throw inside this dialog callback rather than reaching errorCallback.
				if (successCallback != null) successCallback(new GameRequestSendDialogResult_INTERNAL(
					CrypterOutputStream.DecodeStringArray(result["recipients"]),
					int.Parse(result["recipientCountExternal"])));
			});
		}
		
		public override void Refresh(Callback successCallback, Callback<PlayerIOError> errorCallback) {
			Channel.GameRequestsRefresh(delegate(Channel.GameRequestsRefreshOutput output) {
				read(output.Requests, output.MoreRequestsWaiting);
				if (successCallback != null) successCallback();
			}, errorCallback);
		}
		
		public override void Delete(GameRequest[] requests, Callback successCallback, Callback<PlayerIOError> errorCallback) {
			// The delete response carries the remaining requests, so the cache is replaced just as
			// after Refresh.
			Channel.GameRequestsDelete(convert(requests), delegate (Channel.GameRequestsDeleteOutput output) {
				read(output.Requests, output.MoreRequestsWaiting);
				if (successCallback != null) successCallback();
			}, errorCallback);
		}
		
		/// <summary>
		/// Only GameRequest_INTERNAL instances can be passed; any other subclass fails the cast. A
		/// null array sends an empty id list.
		/// </summary>
		private List<string> convert(GameRequest[] requests) {
			List<string> requestIds = new List<string>();
			if (requests != null) {
				foreach (GameRequest request in requests) {
					requestIds.Add(((GameRequest_INTERNAL)request).Id);
				}
			}
			return requestIds;
		}
		
		/// <summary>
		/// Replaces the cache with the server's list and reports whether any id was absent from the
		/// previous cache. The first load always reports false because there is nothing to compare
		/// against. A null list yields an empty cache.
		/// </summary>
		private bool read(List<Channel.WaitingGameRequest> list, bool moreWaiting) {
			bool newRequestsReceived = false;
			GameRequest[] currentList = new GameRequest[list != null ? list.Count : 0];
			if (list != null) {
				for (int i = 0; i != list.Count; ++i) {
					Channel.WaitingGameRequest item = list[i];
					currentList[i] = new GameRequest_INTERNAL(item);
					// Each check scans the old array, and checking stops once one new id is found.
					// For example, old {a,b} and new {b,c} gives true when c is reached.
					if (waitingRequests != null && !newRequestsReceived && Array.Find(waitingRequests, delegate(GameRequest wr) { return ((GameRequest_INTERNAL)wr).Id == item.Id; }) == null) {
						newRequestsReceived = true;
					}
				}
			}
			// The cache is replaced wholesale, so requests the server no longer returns vanish
			// locally too.
			waitingRequests = currentList;
			return newRequestsReceived;
		}
	}
	
	internal class GameRequest_INTERNAL : GameRequest {
		
		private string type;
		private string senderUserId;
		private System.DateTime created;
		private Dictionary<string, string> data;
		public readonly string Id;

		public override string Type { get { return type; } }

		public override string SenderUserId { get { return senderUserId; } }

		public override System.DateTime Created { get { return created; } }

		public override Dictionary<string, string> Data { get { return data; } }

		public GameRequest_INTERNAL(Channel.WaitingGameRequest request) {
			Id = request.Id;
			type = request.Type;
			senderUserId = request.SenderUserId;
			// created is milliseconds since the Unix epoch in UTC. For example, 86400000 becomes
			// 1970-01-02 00:00 UTC.
			created = fromMilliUnixTime(request.Created);
			data = EncodableDictionaryMessage.Convert(request.Data);
		}

		private static System.DateTime epoch = new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);
		
		private static System.DateTime fromMilliUnixTime(long unixtime) {
			return epoch.AddMilliseconds(unixtime);
		}
	}
	}

	public abstract class GameRequestSendDialogResult {
		/// <summary>
		/// The recipients that was choosen by the user e.g. facebook_1234, facebook_456, facebook_784
		/// </summary>
		public abstract string[] Recipients { get; }

		/// <summary>
		/// The total recipients count choosen by the user.
		/// This count include both Facebook recipients and those invited via a generic link.
		/// </summary>
		public abstract int RecipientCountTotal { get; }

		/// <summary>
		/// The “invite via generic link” recipients count, ie. Facebook recipients without an ids'.
		/// </summary>
		public abstract int RecipientCountExternal { get; }
	}

	namespace Internal {
	internal class GameRequestSendDialogResult_INTERNAL : GameRequestSendDialogResult {
		
		private string[] recipients;
		private int recipientCountExternal;

		public override string[] Recipients { get { return recipients; } }

		/// <summary>
		/// The total is derived, not sent by the server. For example, 3 named recipients plus 2
		/// external gives 5. A null recipients array makes this throw.
		/// </summary>
		public override int RecipientCountTotal { get { return recipients.Length + recipientCountExternal; } }
		
		public override int RecipientCountExternal { get { return recipientCountExternal; } }

		public GameRequestSendDialogResult_INTERNAL(string[] recipients, int recipientCountExternal) {
			this.recipients = recipients;
			this.recipientCountExternal = recipientCountExternal;
		}
	}
	}
}
