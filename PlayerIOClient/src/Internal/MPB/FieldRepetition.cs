namespace PlayerIOClient.Internal.MPB
{
    /// <summary>
    /// The type of a message repeation. This is used to determine how to serialize and deserialize the message field.
    /// </summary>
    enum FieldRepetition
    {
        /// <summary>
        /// Implicit values 0 to 2 follow declaration order.
        /// </summary>
        Optional,
        Repeated,
        Required
    }
}
