using System.Collections.Generic;

namespace PlayerIOClient {

	/// <summary>
	/// You can get a hold on the quickconnect object through the <see cref="Client.Quickconnect"/> property.
	/// Quickconnect provides you with a very simple and easy serverside solution for handling of user registration, confirmation and recovery.
	/// </summary>
	public abstract class QuickConnect {

		/// <summary>
		/// Simple connects to Player.IO backend
		/// </summary>
		/// <param name="gameId">The game Id found in the Websites tab in playerio.com</param>
		/// <param name="usernameOrEmail">Username or mail of the user (Case insensitive)</param>
		/// <param name="password">Password of the user (case sensitive)</param>
		/// <param name="playerInsightSegments">The player insight segments that the client identifies itself as a member of; if null the user will have to manually specify them on his first login event.</param>
		public abstract void SimpleConnect(string gameId, string usernameOrEmail, string password, string[] playerInsightSegments, Callback<Client> successCallback, Callback<PlayerIOError> errorCallback);
		/// <summary>
		/// Same as the full overload but passes null for errorCallback.
		/// </summary>
		public void SimpleConnect(string gameId, string usernameOrEmail, string password, string[] playerInsightSegments, Callback<Client> successCallback) { this.SimpleConnect(gameId, usernameOrEmail, password, playerInsightSegments, successCallback, null); }

		/// <summary>
		/// Creates a new captchaKey and a captchaImageUrl which points to that key and contains a random language and random three to four letters.
		/// </summary>
		public abstract void SimpleGetCaptcha(string gameId, int width, int height, Callback<SimpleGetCaptchaOutput> successCallback, Callback<PlayerIOError> errorCallback);
		/// <summary>
		/// width and height are forwarded unchecked as the requested image size.
		/// </summary>
		public void SimpleGetCaptcha(string gameId, int width, int height, Callback<SimpleGetCaptchaOutput> successCallback) { this.SimpleGetCaptcha(gameId, width, height, successCallback, null); }

		/// <summary>
		/// Simple registers to Player.IO backend.
		/// PartnerId is required for registered partners (people doing a revenueshare agreement with Player.IO). For others the field is ignored by the server and should be null.
		/// </summary>
		/// <param name="gameId">The game Id found in the Websites tab in playerio.com</param>
		/// <param name="username">Selected username (max. 15 characters)</param>
		/// <param name="password">Selected password (max. 20 characters)</param>
		/// <param name="email">Optional mail, provide this to facilitate password recovery.</param>
		/// <param name="captchaKey">The captchaKey provided from the captchaImage.</param>
		/// <param name="captchaValue">Value of the the captchaImage the user has created. Keep in mind that the captcha might be represented in diffent languages, so make sure to write the value instead of the server setting it on the translations ex. user writes 'ph' from image and a value 'ph' and translationLanguage 'ene' is written.</param>
		/// <param name="extraData">Provide extra user info, that can later be used for mails or such.</param>
		/// <param name="partnerId">If you have a revenueshare agreeement with Player.IO a Partner Id will be provided that you can send along, else set to null.</param>
		/// <param name="playerInsightSegments">The player insight segments that the client identifies itself as a member of; if null the user will have to manually specify them on his first login event.</param>
		public abstract void SimpleRegister(string gameId, string username, string password, string email, string captchaKey, string captchaValue, Dictionary<string, string> extraData, string partnerId, string[] playerInsightSegments, Callback<Client> successCallback, Callback<PlayerIORegistrationError> errorCallback);
		/// <summary>
		/// Registration failures use PlayerIORegistrationError rather than PlayerIOError, so this
		/// overload passes null of that type.
		/// </summary>
		public void SimpleRegister(string gameId, string username, string password, string email, string captchaKey, string captchaValue, Dictionary<string, string> extraData, string partnerId, string[] playerInsightSegments, Callback<Client> successCallback) { this.SimpleRegister(gameId, username, password, email, captchaKey, captchaValue, extraData, partnerId, playerInsightSegments, successCallback, null); }

		/// <summary>
		/// This will send a passwordmail to the user on the defined username or email (the username defined has to have a email adresse set).
		/// </summary>
		/// <param name="gameId">The game Id found in the Websites tab in playerio.com</param>
		/// <param name="usernameOrEmail">Username or mail of the user (Case insensitive)</param>
		public abstract void SimpleRecoverPassword(string gameId, string usernameOrEmail, Callback successCallback, Callback<PlayerIOError> errorCallback);
		/// <summary>
		/// Passes null for errorCallback, so the caller learns nothing when the address cannot be
		/// resolved.
		/// </summary>
		public void SimpleRecoverPassword(string gameId, string usernameOrEmail, Callback successCallback) { this.SimpleRecoverPassword(gameId, usernameOrEmail, successCallback, null); }

		/// <summary>
		/// Authenticates to Player.IO backend; a new playerio account is created the first time this api is called.
		/// </summary>
		public abstract void FacebookOAuthConnect(string gameId, string access_token, string partnerId, string[] playerInsightSegments, Callback<Client> successCallback, Callback<PlayerIOError> errorCallback);
		/// <summary>
		/// access_token is forwarded as given. partnerId and playerInsightSegments follow the same
		/// rules as in SimpleRegister.
		/// </summary>
		public void FacebookOAuthConnect(string gameId, string access_token, string partnerId, string[] playerInsightSegments, Callback<Client> successCallback) { this.FacebookOAuthConnect(gameId, access_token, partnerId, playerInsightSegments, successCallback, null); }

		/// <summary>
		/// Authenticates to PlayerIO backend. A new playerio account is created the first time this api is called.
		/// </summary>
		public abstract void KongregateConnect(string gameId, string userId, string gameAuthToken, string[] playerInsightSegments, Callback<Client> successCallback, Callback<PlayerIOError> errorCallback);
		/// <summary>
		/// userId and gameAuthToken are forwarded as given, with null for errorCallback.
		/// </summary>
		public void KongregateConnect(string gameId, string userId, string gameAuthToken, string[] playerInsightSegments, Callback<Client> successCallback) { this.KongregateConnect(gameId, userId, gameAuthToken, playerInsightSegments, successCallback, null); }
		
	}
	
	/// <summary>
	/// Results are produced only inside the library, because the constructor is internal and the
	/// setters are private. CaptchaKey must be sent back with the user's answer to SimpleRegister.
	/// </summary>
	public class SimpleGetCaptchaOutput {
		public string CaptchaKey { get; private set; }
		public string CaptchaImageUrl { get; private set; }
		internal SimpleGetCaptchaOutput(string captchaKey, string captchaImageUrl) {
			this.CaptchaKey = captchaKey;
			this.CaptchaImageUrl = captchaImageUrl;
		}
	}
}
