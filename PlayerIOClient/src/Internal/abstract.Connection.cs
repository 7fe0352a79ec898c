using System;
using System.Security.Cryptography;

namespace PlayerIOClient.Internal
{
    /// <summary>
    /// Counts received messages and hands them to GotMessage.
    /// </summary>
    internal abstract class ServerConnection :Context
    {

        #region On some important message

        /// <summary>
        ///  Called when we got a message
        ///  You should check handlers here.
        /// </summary>
        public abstract void GotMessage(Message message);

        /// <summary>
        /// The message is counted before dispatch, so it is counted even when the handler fails.
        /// Exceptions from GotMessage are logged and swallowed, so one failing handler does not
        /// stop later messages.
        /// </summary>
        internal void SafeFireGotMessage(Message message)
        {
            Counters.Received(0, 1);
            try
            {
                GotMessage(message);
            }catch(Exception e)
            {
                LogWarn("Unhandled exception in GotMessage()", e);
            }
        }


        #endregion
    }
}
