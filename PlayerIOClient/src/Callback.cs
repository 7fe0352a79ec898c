namespace PlayerIOClient {
	/// <summary>
	/// Called when an operation without a result has finished.
	/// </summary>
	public delegate void Callback();
}
