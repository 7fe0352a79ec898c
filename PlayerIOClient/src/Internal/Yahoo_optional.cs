/*
 * Holds one Channel and builds the profile, relation and payment objects once in the constructor,
 * giving each the same channel and a reference back to this instance. Refresh asks the channel for
 * fresh social data and pushes it into the profiles and relations before telling the caller.
 * ShowDialog is a static helper that hands a named dialog and its arguments, with the channel's
 * token, to Unity3dMonoJoe.
 */
using System.Collections.Generic;

namespace PlayerIOClient.Internal
{
    ///<summary>
    /// Provides functions for handling Yahoo!, including fetching profiles, relations, and taking payments.
    /// 
    /// The Yahoo! class is not accesed directly. You access relevant instances through <see cref="Client.Yahoo"/>.
    /// </summary>
    internal class Yahoo_optional : PlayerIOClient.Yahoo
    {
        internal Channel Channel;

        YahooProfiles_Impl profiles;
        YahooRelations_Impl relations;
        YahooPayments_Impl payments;

        public override YahooProfiles Profiles
        {
            get { return profiles; }
        }

        public override YahooPayments Payments
        {
            get { return payments; }
        }

        public override YahooRelations Relations
        {
            get { return relations; }
        }

        public Yahoo_optional(Channel channel)
        {
            Channel = channel;

            // Profiles, relations and payments are created here and nowhere else in this class, so
            // the three getters return these same objects for the life of the instance.
            profiles = new YahooProfiles_Impl(Channel, this);
            relations = new YahooRelations_Impl(Channel, this);
            payments = new YahooPayments_Impl(Channel, this);
        }

        public override void Refresh(Callback successCallback, Callback<PlayerIOError> errorCallback)
        {
            // The error callback goes straight to the channel, while the success path updates
            // local state first, so successCallback runs only after the profiles and relations
            // hold the new data.
            Channel.SocialRefresh(delegate(Channel.SocialRefreshOutput content)
            {
                refreshed(content);
                if (successCallback != null)
                {
                    successCallback();
                }
            }, errorCallback);
        }

        void refreshed(Channel.SocialRefreshOutput content)
        {
            // Only the profiles and relations take the refreshed content; the payments object is
            // not touched.
            profiles.Refreshed(new YahooProfile_Impl(content.MyProfile));
            relations.Refreshed(content);
        }

        internal static void ShowDialog(string dialog, Dictionary<string, string> arguments, Channel channel, Callback<Dictionary<string, string>> callback)
        {
            // Wrapping the callback lets callers pass null without the dialog code ever invoking a
            // null delegate.
            Unity3dMonoJoe.ShowDialog(dialog, arguments, channel.Token, delegate(Dictionary<string, string> result)
            {
                if (callback != null)
                {
                    callback(result);
                }
            });
        }
    }
}
