namespace PlayerIOClient.Internal.MPB {
    /// <summary>
    /// The messages built by this framework all need to implement this protocol.
    /// You shouldn't need to implement this yourself unless you're building another message generator.
    /// </summary>
    public interface IMessage {
        /// <summary>
        /// Serializes the message to a writer.
        /// </summary>
        void Serialize(Writer writer, object sizeCacheId);

        /// <summary>
        /// Deserializes the message from the stream.
        /// </summary>
        void Deserialize(Reader reader);

        /// <summary>
        /// Returns the required size cache size required by this message and its children.
        /// </summary>
        int CalculateSize(object cacheId);
    }
}
