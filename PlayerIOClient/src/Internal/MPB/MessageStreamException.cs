/*
 * Declares a family of exceptions nested under one base type. A wire-type error builds its text
 * from a field number and a message type, several subclasses only forward those arguments, and
 * three more types take a caller-supplied message.
 */
using System;

namespace PlayerIOClient.Internal.MPB {
    internal class MessageStreamException : Exception {
		/// <summary>
		/// Internal, so only code in this assembly creates the base type directly; every nested
		/// type chains its text through here.
		/// </summary>
		internal MessageStreamException(string message): base(message) {}
    	/// <summary>
    	/// Formats its message from the tag number and the name of the message type being read, so
    	/// both appear in the text.
    	/// </summary>
    	public class InvalidWireTypeException: MessageStreamException {
			public InvalidWireTypeException(int fieldNumber, String messageType) : base("Unable to read message; Tag " + fieldNumber + " was of wrong wiretype. Are you sure you can deserialize the stream as a " + messageType + "?") {}
		}
		/// <summary>
		/// Other names of InvalidWireTypeException that the messages throw.
		/// </summary>
		public class ProtocolBufferException: InvalidWireTypeException { public ProtocolBufferException(int fieldNumber, String messageType) : base(fieldNumber, messageType) {} }
		/// <summary>
		/// These types, like ProtocolBufferException, only forward their arguments, so catching
		/// InvalidWireTypeException also catches all six.
		/// </summary>
		public class InvalidProtocolBufferNetException: InvalidWireTypeException { public InvalidProtocolBufferNetException(int fieldNumber, String messageType) : base(fieldNumber, messageType) {} }
		public class ValueDeserializationException: InvalidWireTypeException { public ValueDeserializationException(int fieldNumber, String messageType) : base(fieldNumber, messageType) {} }
		public class FieldCorruptInvalidTypeException: InvalidWireTypeException { public FieldCorruptInvalidTypeException(int fieldNumber, String messageType) : base(fieldNumber, messageType) {} }
		public class InvalidWireType: InvalidWireTypeException { public InvalidWireType(int fieldNumber, String messageType) : base(fieldNumber, messageType) {} }
		public class InvalidProtocolDataException: InvalidWireTypeException { public InvalidProtocolDataException(int fieldNumber, String messageType) : base(fieldNumber, messageType) {} }
		/// <summary>
		/// Unlike the wire-type group, this type and the two below take their full message text
		/// from the caller.
		/// </summary>
		public class InvalidMessageException: MessageStreamException {
			public InvalidMessageException(String message) : base(message) {}
		}
		public class TruncatedMessageException: MessageStreamException {
			public TruncatedMessageException(String message) : base(message) {}
		}
		public class MalformedMessageException: MessageStreamException {
			public MalformedMessageException(String message) : base(message) {}
		}
    }
}
