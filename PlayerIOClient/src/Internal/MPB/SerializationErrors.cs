namespace PlayerIOClient.Internal.MPB {
	/// <summary>
	/// Another name of MessageStreamException that messages use with its namespace, so it can't be
	/// a using alias; its nested exceptions are those of MessageStreamException.
	/// </summary>
	internal abstract class SerializationErrors : MessageStreamException {
		private SerializationErrors() : base(null) {}
	}
}
