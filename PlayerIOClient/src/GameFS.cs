namespace PlayerIOClient {
	/// <summary>
	/// Addresses of the game's files in GameFS. Paths start with a slash, like "/folder/file.jpg".
	/// </summary>
	public abstract class GameFS {
		/// <summary>
		/// The address of the file at path; secure selects https.
		/// </summary>
		public abstract string GetUrl(string path, bool secure);
		/// <summary>
		/// The plain http address of the file at path.
		/// </summary>
		public string GetUrl(string path) { return GetUrl(path, false); }
	}
}
