namespace PlayerIOClient.Internal.MPB {
	/// <summary>
	/// An error of the protobuf runtime itself (not of a field's wire type).
	/// </summary>
	internal class ProtobufException : MessageStreamException {
		public ProtobufException(string message) : base(message) {}
		/// <summary>
		/// Messages nested deeper than the reader's recursion limit.
		/// </summary>
		public class RecursionLimitExceeded : ProtobufException {
			public RecursionLimitExceeded(string message) : base(message) {}
		}
	}
}
