using System.Collections.Generic;
using System.IO;
using System.Text;

namespace PlayerIOClient.Internal
{
	/// <summary>
	/// HTTP on a room socket: the request that Connection_optional reads when the first byte is
	/// 'G' (a GET, or a WebSocket upgrade). Its reply is an HttpResult.
	/// </summary>
	internal static class Http
	{
		/// <summary>
		/// An HTTP request read from raw bytes: the request line, the headers (names in lower
		/// case) and the body (Content-Length bytes, or the 8 key bytes of an old-style
		/// WebSocket upgrade).
		/// </summary>
		internal class Request
		{
			private readonly MemoryStream data = new MemoryStream();
			private int headerEnd = -1;

			public string Method { get; private set; }
			public string Resource { get; private set; }
			public Dictionary<string, string> Headers { get; private set; }
			public Stream Body { get; private set; }

			public Request()
			{
				Headers = new Dictionary<string, string>();
			}

			/// <summary>
			/// Adds received bytes; true once the request is complete.
			/// </summary>
			public bool AddBytes(byte[] buffer, int start, int count)
			{
				data.Write(buffer, start, count);
				byte[] all = data.GetBuffer();
				int length = (int)data.Length;
				if (headerEnd < 0) {
					for (int i = 0; i + 3 < length && headerEnd < 0; i++)
						if (all[i] == '\r' && all[i + 1] == '\n' && all[i + 2] == '\r' && all[i + 3] == '\n') headerEnd = i + 4;
					if (headerEnd < 0) return false;
					string[] lines = Encoding.UTF8.GetString(all, 0, headerEnd - 4).Split(new[] { "\r\n" }, System.StringSplitOptions.None);
					string[] requestLine = lines[0].Split(' ');
					Method = requestLine[0];
					Resource = requestLine.Length > 1 ? requestLine[1] : "/";
					for (int i = 1; i < lines.Length; i++) {
						int colon = lines[i].IndexOf(':');
						if (colon > 0) Headers[lines[i].Substring(0, colon).Trim().ToLowerInvariant()] = lines[i].Substring(colon + 1).Trim();
					}
				}
				string contentLength;
				int bodyLength = Headers.TryGetValue("content-length", out contentLength) ? int.Parse(contentLength) : Headers.ContainsKey("sec-websocket-key1") ? 8 : 0;
				if (length - headerEnd < bodyLength) return false;
				Body = new MemoryStream(all, headerEnd, bodyLength, false);
				return true;
			}
		}
	}
}
