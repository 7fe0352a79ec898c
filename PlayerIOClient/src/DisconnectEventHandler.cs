namespace PlayerIOClient
{
    /// <summary>
    /// Represents a method that will handle the end of a connection, with the reason it ended.
    /// </summary>
    public delegate void DisconnectEventHandler(object sender, string message);
}
