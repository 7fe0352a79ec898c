namespace PlayerIOClient {
	/// <summary>
	/// Called with the result of an operation (or with its error).
	/// </summary>
	public delegate void Callback<T>(T value);
}
