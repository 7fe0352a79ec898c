/*
 * Builds file URLs for one game, using the URL map that SetMap stored for the game id if there is
 * one, and the default redirect host otherwise.
 */
using System;

namespace PlayerIOClient.Internal {
	internal partial class ChannelGameFS : GameFS {
		private PlayerIOChannel channel;
		private string gameId;

		public ChannelGameFS(PlayerIOChannel channel, string gameId) {
			this.channel = channel;
			this.gameId = gameId;
		}

		/// <summary>
		/// Throws PlayerIOError before any lookup when the path lacks a leading slash; a null path
		/// throws from StartsWith instead.
		/// </summary>
		public override string GetUrl(string path, bool secure) {
			validatePath(path);
			UrlMap urlMap;
			if (urlMaps != null && urlMaps.TryGetValue(gameId, out urlMap)) {
				return urlMap.GetUrl(path, secure);
			}
			return (secure ? "https" : "http") + "://r.playerio.com/r/" + gameId + path;
		}

		private void validatePath(string path) {
			if (!path.StartsWith("/")) {
				throw new PlayerIOError(ErrorCode.GeneralError, "The path given to GameFS.GetUrl(path) must start with a slash, like: '/myfile.swf' or '/folder/file.jpg'");
			}
		}
	}
}
