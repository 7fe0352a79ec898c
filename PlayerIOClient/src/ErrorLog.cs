/*
 * Routes every error-logging overload to the four-argument WriteError, passing null for any detail
 * that isn't given.
 */
namespace PlayerIOClient {
	public abstract class ErrorLog {
		public abstract void WriteError(string error, string details, string stacktrace, System.Collections.Generic.Dictionary<string, string> extraData);
		public void WriteError(string error) { this.WriteError(error, null, null, null); }
		public void WriteError(string error, System.Exception exception) { this.WriteError(error, exception.Message, exception.StackTrace, null); }
	}
}
