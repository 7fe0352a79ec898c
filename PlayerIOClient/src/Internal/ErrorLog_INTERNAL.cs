using System.Diagnostics;

namespace PlayerIOClient.Internal
{
	
	/// <summary>
	/// Sends error reports to the server tagged with the source given at construction.
	/// </summary>
	internal class ErrorLog_INTERNAL : ErrorLog {
		
		private string source;
		private Channel channel;
		
		public ErrorLog_INTERNAL(Channel channel, string source) {
			this.channel = channel;
			this.source = source;
		}
		
		public override void WriteError(string error, string details, string stacktrace, System.Collections.Generic.Dictionary<string, string> extraData) {
			// Reporting never throws into the caller. Synchronous exceptions are swallowed, and
			// asynchronous failures only reach debug output, since no success callback is passed.
			try {
				channel.WriteError(source, error, details, stacktrace, extraData, null, delegate(PlayerIOError err) {
					// Not too much we can do if an error occour when reporting an error.
					System.Diagnostics.Debug.WriteLine("Unable to write error to Player.IO: " + err.ToString());
				});
			} catch {}
		}
	}
}
