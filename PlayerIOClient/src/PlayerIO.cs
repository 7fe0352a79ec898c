using System;
using System.Collections.Generic;
using PlayerIOClient.Internal;

namespace PlayerIOClient {
	/// <summary>
	/// The entry point of the library: QuickConnect, Connect and Authenticate sign a user in and
	/// hand back the user's Client. Calls go by HTTP to the API address, which the environment
	/// variable PLAYERIO_API_URL sets (read on each call); without it, the backend stand-in on
	/// the loopback address, DefaultApiUrl.
	/// </summary>
	public static class PlayerIO {
		/// <summary>
		/// The name of the environment variable that holds the API address.
		/// </summary>
		public const string ApiUrlVariable = "PLAYERIO_API_URL";
		/// <summary>
		/// The API address when the variable is not set.
		/// </summary>
		public const string DefaultApiUrl = "http://127.0.0.1:18650/api";
		/// <summary>
		/// How this library names itself to the backend (the clientAPI of the connect calls, and
		/// the source of its error reports).
		/// </summary>
		internal const string ClientAPI = "unity3d";

		/// <summary>
		/// The API address in use: the calls are POSTed to "ApiUrl/methodId".
		/// </summary>
		public static string ApiUrl {
			get {
				string url = Environment.GetEnvironmentVariable(ApiUrlVariable);
				return string.IsNullOrEmpty(url) ? DefaultApiUrl : url.TrimEnd('/');
			}
		}

		/// <summary>
		/// Simple users (username and password), Facebook and Kongregate sign-in.
		/// </summary>
		public static QuickConnect QuickConnect {
			get { return new ChannelQuickConnect(new PlayerIOChannel.HttpChannel(ApiUrl), createClient); }
		}

		/// <summary>
		/// Connects a user of the game by an auth value computed from the game's shared secret.
		/// </summary>
		public static void Connect(string gameId, string connectionId, string userId, string auth, string partnerId, string[] playerInsightSegments, Callback<Client> successCallback, Callback<PlayerIOError> errorCallback) {
			new PlayerIOChannel.HttpChannel(ApiUrl).Connect(gameId, connectionId, userId, auth, partnerId, Internal.PlayerInsight.GetSegments(playerInsightSegments), ClientAPI, null, delegate(PlayerIOChannel.RenewedHeaders o) {
				if (successCallback != null) successCallback(createClient(gameId, o.GameFSRedirectMap, o.Token, o.UserId, o.ShowBranding, o.PartnerId, o.PlayerInsightState));
			}, errorCallback);
		}

		/// <summary>
		/// Authenticates a user through the connection's authentication arguments (by connection
		/// type: userId and auth, or a third party's token).
		/// </summary>
		public static void Authenticate(string gameId, string connectionId, Dictionary<string, string> authenticationArguments, string[] playerInsightSegments, Callback<Client> successCallback, Callback<PlayerIOError> errorCallback) {
			new PlayerIOChannel.HttpChannel(ApiUrl).Authenticate(gameId, connectionId, authenticationArguments, Internal.PlayerInsight.GetSegments(playerInsightSegments), ClientAPI, null, delegate(PlayerIOChannel.AuthenticateOutput o) {
				if (successCallback != null) successCallback(createClient(gameId, o.GameFSRedirectMap, o.Token, o.UserId, o.ShowBranding, null, o.PlayerInsightState));
			}, errorCallback);
		}

		/// <summary>
		/// The ClientFactoryDelegate of the connect calls: the Client gets its own channel that
		/// carries the token, and the game's GameFS map is set.
		/// </summary>
		private static Client createClient(string gameId, string gameFSRedirectMap, string token, string connectUserId, bool showBranding, string partnerId, PlayerIOChannel.PlayerInsightState playerInsightState) {
			var channel = new PlayerIOChannel.HttpChannel(ApiUrl);
			channel.Token = token;
			ChannelGameFS.SetMap(gameId, gameFSRedirectMap);
			return new Unity3dClient(channel, gameId, connectUserId, showBranding, partnerId, playerInsightState);
		}
	}
}
