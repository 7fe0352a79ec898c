namespace PlayerIOClient.Internal.MPB {
	/// <summary>
	/// Another name of BytesSizeExtensions that messages use with its namespace, so it can't be a
	/// using alias; it adds nothing.
	/// </summary>
	internal class CodedMessage : BytesSizeExtensions {
	}
}
