namespace PlayerIOClient.Internal.MPB {
    /// <summary>
    /// Used to determine how to serialize and deserialize the fields in a message.
    /// </summary>
    /// <remarks>
    /// The different wire types are convered here: http://code.google.com/apis/protocolbuffers/docs/encoding.html
    /// They're basically compressed bit representations of the type of a field.
    /// The values are predefined by Google and cannot be changed.
    /// </remarks>
    public enum WireType : uint {
        /// <summary>
        /// These fill the low three bits of a protocol buffers field key: key = (fieldNumber
        /// &lt;&lt; 3) | wireType. For example, field 1 as Varint gives 8, and field 2 as
        /// LengthDelimited gives 18.
        /// </summary>
        Varint = 0,
        Fixed64 = 1,
        LengthDelimited = 2,
        StartGroup = 3,
        EndGroup = 4,
        Fixed32 = 5
    }
}
