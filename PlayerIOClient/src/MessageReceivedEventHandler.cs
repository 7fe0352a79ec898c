namespace PlayerIOClient
{
    /// <summary>
    /// Represents a method that will handle a Message object.
    /// </summary>
    public delegate void MessageReceivedEventHandler(object sender, Message e);
}
