namespace PlayerIOClient
{
    ///<summary>
    /// Provides functions for handling Yahoo!, including fetching profiles, relations, and taking payments.
    /// </summary>
    public abstract class Yahoo
    {
        public abstract YahooProfiles Profiles { get; }

        public abstract YahooPayments Payments { get; }

        public abstract YahooRelations Relations { get; }

        public abstract void Refresh(Callback successCallback, Callback<PlayerIOError> errorCallback);

        /// <summary>
        /// Passes a null error callback, leaving failures to the implementation of the two-argument
        /// Refresh.
        /// </summary>
        public void Refresh(Callback successCallback)
        {
            Refresh(successCallback, null);
        }
    }
}
