namespace PlayerIOClient {
	/// <summary>
	/// A failed SimpleRegister: the error code and message, and a message for each registration
	/// field that was refused (null when that field was fine).
	/// </summary>
	public class PlayerIORegistrationError : PlayerIOError {
		public string UsernameError { get; private set; }
		public string PasswordError { get; private set; }
		public string EmailError { get; private set; }
		public string CaptchaError { get; private set; }

		public PlayerIORegistrationError(ErrorCode errorCode, string message, string usernameError, string passwordError, string emailError, string captchaError) : base(errorCode, message) {
			UsernameError = usernameError;
			PasswordError = passwordError;
			EmailError = emailError;
			CaptchaError = captchaError;
		}
	}
}
