namespace PlayerIOClient.Internal
{
	/// <summary>
	/// Where the socket serializer writes a message's bytes.
	/// </summary>
	internal abstract class Output
	{
		/// <summary>
		/// The number of bytes written so far.
		/// </summary>
		public abstract long Position { get; }

		public abstract void Write(byte value);

		public abstract void Write(byte[] bytes, int offset, int count);
	}
}
