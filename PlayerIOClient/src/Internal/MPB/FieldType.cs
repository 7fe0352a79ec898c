namespace PlayerIOClient.Internal.MPB {
    /// <summary>
    /// The type of a message field. This is used to determine how to serialize and deserialize the message field.
    /// </summary>
    enum FieldType {
        /// <summary>
        /// Values come from declaration order, 0 to 14; inserting or reordering members shifts
        /// every later code.
        /// </summary>
        Double,
        Float,
        Int32,
        Int64,
        UInt32,
        UInt64,
        SInt32,
        SInt64,
        Fixed32,
        Fixed64,
        SFixed32,
        SFixed64,
        Bool,
        String,
        Bytes
    }
}
