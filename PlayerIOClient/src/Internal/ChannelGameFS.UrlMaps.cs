/*
 * Keeps a table of URL maps per game id, which SetMap fills from a pipe-separated string. UrlMap
 * parses that string into base URLs and path redirects, which its GetUrl uses to rewrite a
 * requested path.
 */
using System.Collections.Generic;

namespace PlayerIOClient.Internal {
	partial class ChannelGameFS {
		private static Dictionary<string, UrlMap> urlMaps = null;
		/// <summary>
		/// Replaces any earlier map for the same game id; the lock guards creation of the shared
		/// table.
		/// </summary>
		internal static void SetMap(string gameId, string map) {
			lock (typeof(ChannelGameFS)) {
				if (urlMaps == null) urlMaps = new Dictionary<string, UrlMap>();
				urlMaps[gameId] = new UrlMap(map);
			}
		}

	    private class UrlMap {
	    	private string baseUrl;
	    	private string secureBaseUrl;
	    	private Dictionary<string, string> map = null;

			public UrlMap(string redirectMap) {
				string[] parts = (redirectMap ?? "").Split('|');
				map = new Dictionary<string, string>(parts.Length / 2);
				// Reads key/value pairs; an odd trailing item is skipped, and a null or empty map
				// yields no pairs.
				for (int i = 0; i + 1 < parts.Length; i += 2) {
					switch (parts[i]) {
						case "alltoredirect": case "cdnmap":
							baseUrl = parts[i + 1];
							continue;
						case "alltoredirectsecure": case "cdnmapsecure":
							secureBaseUrl = parts[i + 1];
							continue;
					}
					map[parts[i]] = parts[i + 1];
				}
			}

			/// <summary>
			/// Example: map "cdnmap|B|/a.swf|/v2/a.swf" turns "/a.swf" into "B/v2/a.swf"; an unset
			/// base concatenates as null, leaving just the path.
			/// </summary>
			public string GetUrl(string path, bool secure) {
				if (map == null) return (secure ? secureBaseUrl : baseUrl) + path;
				string redirect;
				if (map.TryGetValue(path, out redirect)) return (secure ? secureBaseUrl : baseUrl) + redirect;
				return (secure ? secureBaseUrl : baseUrl) + path;
			}
		}
	}
}
