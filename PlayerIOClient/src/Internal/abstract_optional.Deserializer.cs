namespace PlayerIOClient.Internal
{
    /// <summary>
    /// Deserializes messages in a specific protocol.
    /// </summary>
    internal abstract class Deserializer
    {
        /// <summary>
        /// An exception thrown here makes the binary and websocket receive path log it and
        /// disconnect.
        /// </summary>
        public abstract void Deserialize(byte[] bytes, int start, int count, ServerConnection messageHandler);
    }
}
