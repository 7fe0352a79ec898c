/*
 * Forwards each login, registration, captcha and password-recovery call to the channel, adapting
 * the channel's reply types to the public ones inside a delegate. The connect and register calls
 * first turn the segment array through PlayerInsight.GetSegments and pass PlayerIO.ClientAPI.
 * Error callbacks go to the channel unchanged. The only state is the channel and factory fixed at
 * construction.
 */
using System.Collections.Generic;

namespace PlayerIOClient.Internal
{
	/// <summary>
	/// QuickConnect over a channel without a token: each successful call builds the user's Client
	/// from the reply through the client factory.
	/// </summary>
	internal class ChannelQuickConnect : QuickConnect
	{
		private Channel channel;
		/// <summary>
		/// Called with the game id and the reply's GameFS redirect map, token, user id, branding
		/// flag, partner id and PlayerInsight state; its result is what successCallback receives.
		/// </summary>
		private ClientFactoryDelegate clientFactory;

		public ChannelQuickConnect(Channel channel, ClientFactoryDelegate clientFactory)
		{
			this.channel = channel;
			this.clientFactory = clientFactory;
		}

		public override void SimpleConnect(string gameId, string usernameOrEmail, string password, string[] playerInsightSegments, Callback<Client> successCallback, Callback<PlayerIOError> errorCallback)
		{
			// The Client is built only inside the null check, so with no successCallback the reply
			// is dropped and the factory is never called.
			channel.SimpleConnect(gameId, usernameOrEmail, password, PlayerInsight.GetSegments(playerInsightSegments), PlayerIO.ClientAPI, null, delegate(Channel.SimpleConnectOutput o) {
				if (successCallback != null) successCallback(clientFactory(gameId, o.GameFSRedirectMap, o.Token, o.UserId, o.ShowBranding, o.PartnerId, o.PlayerInsightState));
			}, errorCallback);
		}

		public override void SimpleGetCaptcha(string gameId, int width, int height, Callback<SimpleGetCaptchaOutput> successCallback, Callback<PlayerIOError> errorCallback)
		{
			channel.SimpleGetCaptcha(gameId, width, height, delegate(Channel.SimpleGetCaptchaOutputMessage o) {
				// Repackages the channel's captcha key and image address into the public
				// SimpleGetCaptchaOutput.
				if (successCallback != null) successCallback(new SimpleGetCaptchaOutput(o.CaptchaKey, o.CaptchaImageUrl));
			}, errorCallback);
		}

		public override void SimpleRegister(string gameId, string username, string password, string email, string captchaKey, string captchaValue, Dictionary<string, string> extraData, string partnerId, string[] playerInsightSegments, Callback<Client> successCallback, Callback<PlayerIORegistrationError> errorCallback)
		{
			// Failures reach errorCallback typed as PlayerIORegistrationError, unlike the other
			// calls here.
			channel.SimpleRegister(gameId, username, password, email, captchaKey, captchaValue, extraData, partnerId, PlayerInsight.GetSegments(playerInsightSegments), PlayerIO.ClientAPI, null, delegate(Channel.SimpleRegisterOutput o) {
				if (successCallback != null) successCallback(clientFactory(gameId, o.GameFSRedirectMap, o.Token, o.UserId, o.ShowBranding, o.PartnerId, o.PlayerInsightState));
			}, errorCallback);
		}

		public override void SimpleRecoverPassword(string gameId, string usernameOrEmail, Callback successCallback, Callback<PlayerIOError> errorCallback)
		{
			// The reply carries nothing to adapt, so both callbacks are handed to the channel as
			// they are, including a null successCallback.
			channel.SimpleRecoverPassword(gameId, usernameOrEmail, successCallback, errorCallback);
		}

		public override void FacebookOAuthConnect(string gameId, string access_token, string partnerId, string[] playerInsightSegments, Callback<Client> successCallback, Callback<PlayerIOError> errorCallback)
		{
			channel.FacebookOAuthConnect(gameId, access_token, partnerId, PlayerInsight.GetSegments(playerInsightSegments), PlayerIO.ClientAPI, null, delegate(Channel.msgAuthWithFacebookOAuthOutput o) {
				if (successCallback != null) successCallback(clientFactory(gameId, o.GameFSRedirectMap, o.Token, o.UserId, o.ShowBranding, o.PartnerId, o.PlayerInsightState));
			}, errorCallback);
		}

		public override void KongregateConnect(string gameId, string userId, string gameAuthToken, string[] playerInsightSegments, Callback<Client> successCallback, Callback<PlayerIOError> errorCallback)
		{
			channel.KongregateConnect(gameId, userId, gameAuthToken, PlayerInsight.GetSegments(playerInsightSegments), PlayerIO.ClientAPI, null, delegate(Channel.CreateLoginFromLoginTokenResponse o) {
				// The partner id given to the factory is null here, where the other connects take
				// it from the reply.
				if (successCallback != null) successCallback(clientFactory(gameId, o.GameFSRedirectMap, o.Token, o.UserId, o.ShowBranding, null, o.PlayerInsightState));
			}, errorCallback);
		}
	}
}
