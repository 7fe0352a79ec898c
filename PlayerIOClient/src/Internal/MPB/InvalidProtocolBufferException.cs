namespace PlayerIOClient.Internal.MPB {
	/// <summary>
	/// Bytes that are not a valid protocol buffers message (a zero tag, a bad wire type, a
	/// negative length, a mismatched end tag). Its InvalidWireTypeException is the one of
	/// MessageStreamException.
	/// </summary>
	internal class InvalidProtocolBufferException : ProtobufException {
		public InvalidProtocolBufferException(string message) : base(message) {}
	}
}
