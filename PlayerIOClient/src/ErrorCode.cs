namespace PlayerIOClient {
	/// <summary>
	/// The kind of a PlayerIOError. The backend sends the numeric value of a member as the error
	/// code of its error message, and the client casts it back onto this enum, so both sides use
	/// this numbering.
	/// </summary>
	public enum ErrorCode {
		GeneralError,
		InternalError,
		AccessDenied,
		InvalidArgument,
		InvalidAuth,
		UnknownUser,
		InvalidPassword,
		InvalidRegistrationData,
		StaleVersion,
		GameRequestsNotLoaded,
		VaultNotLoaded,
		YahooNotLoaded
	}
}
