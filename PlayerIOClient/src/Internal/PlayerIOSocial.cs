/*
 * Adapts a channel to the YahooProfiles and YahooProfile types: YahooImpl opens profile dialogs
 * and loads profiles through its Connection, and wraps each returned Connection.Profile in a
 * YahooProfileImpl. MyProfile is unavailable until Refreshed has stored a profile, so Refreshed
 * must be called before MyProfile is read. YahooProfileImpl copies a profile's values once, at
 * construction, and turns its millisecond timestamp into a UTC DateTime.
 */
using System.Collections.Generic;
using PlayerIOClient.Internal;

namespace PlayerIOClient.Internal
{
    using Connection = PlayerIOChannel;
    using PlayerIO = Yahoo_optional;
    class YahooImpl : YahooProfiles
    {
        internal Connection Channel;
        private PlayerIO yahoo;

        /// <summary>
        /// Null until Refreshed runs, and MyProfile throws a YahooNotLoaded PlayerIOError while it
        /// is null.
        /// </summary>
        private YahooProfile myProfile;

        #region YahooProfiles

        /// <summary>
        /// The profile of the currently logged in user.
        /// </summary>
        public override YahooProfile MyProfile
        {
            get
            {
                if (myProfile == null)
                {
                    throw new PlayerIOError(ErrorCode.YahooNotLoaded, "Cannot access profile before Yahoo has loaded. Please call client.Yahoo.Refresh() first.");
                }
                return myProfile;
            }
        }

        #endregion YahooProfiles

        public YahooImpl(Connection channel, PlayerIO yahoo)
        {
            Channel = channel;
            this.yahoo = yahoo;
        }

        internal void Refreshed(YahooProfile myProfile)
        {
            this.myProfile = myProfile;
        }

        #region Profiles

        public override void ShowProfile(string userId, Callback closedCallback)
        {
            // Sends the userId as the dialog's only argument. The dialog's result o is ignored,
            // and closedCallback, if given, runs with no arguments when ShowDialog invokes the
            // lambda.
            PlayerIO.ShowDialog("profile", new Dictionary<string, string>() { { "userId", userId } }, Channel, o =>
            {
                if (closedCallback != null)
                    closedCallback();
            });
        }

        public override void LoadProfiles(string[] userIds, Callback<YahooProfile[]> successCallback, Callback<PlayerIOError> errorCallback)
        {
            // With no successCallback, nothing is requested and errorCallback is never called.
            // userIds must be non-null whenever successCallback is set, because its Length is
            // read.
            if (successCallback != null)
            {
                // An empty id list skips the channel and succeeds at once with an empty array.
                // Otherwise each returned profile is wrapped in a YahooProfileImpl.
                if (userIds.Length > 0)
                    Channel.SocialLoadProfiles(new List<string>(userIds), profiles => successCallback(profiles.ConvertToArray(p => new YahooProfileImpl(p))), errorCallback);
                else
                    successCallback(new YahooProfile[] { });
            }
        }

        #endregion Profiles

    }
    class YahooProfileImpl : YahooProfile
    {
        #region YahooProfile

        private string userId;
        public override string UserId
        {
            get
            {
                return userId;
            }
        }

        private string displayName;
        public override string DisplayName
        {
            get
            {
                return displayName;
            }
        }

        private string avatarUrl;
        public override string AvatarUrl
        {
            get
            {
                return avatarUrl;
            }
        }

        private System.DateTime lastOnline;
        public override System.DateTime LastOnline
        {
            get
            {
                return lastOnline;
            }
        }

        private string countryCode;
        public override string CountryCode
        {
            get
            {
                return countryCode;
            }
        }

        #endregion YahooProfile

        internal YahooProfileImpl(Connection.Profile profile)
        {
            this.userId = profile.UserId;
            this.displayName = profile.DisplayName;
            this.avatarUrl = profile.AvatarUrl;
            this.lastOnline = fromMilliUnixTime(profile.LastOnline);
            this.countryCode = profile.CountryCode;
        }

        /// <summary>
        /// Unix epoch in UTC. fromMilliUnixTime adds milliseconds to it, so 86,400,000 gives
        /// 1970-01-02 00:00 UTC and negative values give earlier times.
        /// </summary>
        static System.DateTime epoch = new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);
        static System.DateTime fromMilliUnixTime(long unixtime)
        {
            return epoch.AddMilliseconds((double)unixtime);
        }

        /// <summary>
        /// Formats as DisplayName/CountryCode/LastOnline. A null CountryCode leaves an empty middle
        /// part, because null concatenates as an empty string.
        /// </summary>
        public override string ToString()
        {
            return DisplayName + "/" + CountryCode + "/" + LastOnline;
        }

    }
}
