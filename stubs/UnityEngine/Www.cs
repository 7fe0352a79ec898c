// Stands in for the Unity 4 engine (UnityEngine): WWW (real HTTP through HttpClient, file:// reads), AssetBundle and Caching (of the device's downloads).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	/// <summary>Starts its request at construction on a background task: POST when there is post data, else GET.
	/// error is null on success, the status ("403 Forbidden") on a non-2xx answer, the message on a transport failure.
	/// responseHeaders has upper-case names and the status line under "STATUS", as Unity 4.</summary>
	public sealed class WWW : IDisposable
	{
		static readonly HttpClient http = new HttpClient();
		readonly string requestUrl;
		volatile bool done;
		string err;
		byte[] data = new byte[0];
		Dictionary<string, string> headers = new Dictionary<string, string>();
		Texture2D tex;
		AssetBundle bundle;

		public WWW(string url) : this(url, null, (Hashtable)null) { }
		public WWW(string url, byte[] postData, Hashtable headers) : this(url, postData, headers, -1) { }
		WWW(string url, byte[] postData, Hashtable headers, int cacheVersion)
		{
			requestUrl = url;
			this.cacheVersion = cacheVersion;
			var h = new List<KeyValuePair<string, string>>();
			if (headers != null) foreach (DictionaryEntry e in headers) h.Add(new KeyValuePair<string, string>(e.Key.ToString(), e.Value == null ? "" : e.Value.ToString()));
			Task.Run(() => Fetch(url, postData, h));
		}

		async Task Fetch(string url, byte[] postData, List<KeyValuePair<string, string>> requestHeaders)
		{
			var got = new Dictionary<string, string>();
			try {
				if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase)) {
					string path = Uri.UnescapeDataString(url.Substring(7));
					if (File.Exists(path)) data = File.ReadAllBytes(path);
					else err = "Couldn't open file " + path;
					return;
				}
				using (var req = new HttpRequestMessage(postData != null ? HttpMethod.Post : HttpMethod.Get, url)) {
					if (postData != null) {
						req.Content = new ByteArrayContent(postData);
						req.Content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
					}
					foreach (var p in requestHeaders) {
						if (req.Content != null && p.Key.StartsWith("Content-", StringComparison.OrdinalIgnoreCase)) {
							req.Content.Headers.Remove(p.Key);
							req.Content.Headers.TryAddWithoutValidation(p.Key, p.Value);
						} else req.Headers.TryAddWithoutValidation(p.Key, p.Value);
					}
					using (HttpResponseMessage res = await http.SendAsync(req).ConfigureAwait(false)) {
						string status = (int)res.StatusCode + " " + res.ReasonPhrase;
						got["STATUS"] = "HTTP/" + res.Version + " " + status;
						foreach (var p in res.Headers) got[p.Key.ToUpperInvariant()] = string.Join(", ", p.Value);
						foreach (var p in res.Content.Headers) got[p.Key.ToUpperInvariant()] = string.Join(", ", p.Value);
						data = await res.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
						if (!res.IsSuccessStatusCode) err = status;
					}
				}
			} catch (Exception e) {
				Exception inner = e;
				while (inner.InnerException != null) inner = inner.InnerException;
				err = inner.Message;
			} finally {
				headers = got;
				if (err == null && cacheVersion >= 0) Caching.Add(url, cacheVersion);
				done = true;
			}
		}

		public string url { get { return requestUrl; } }
		public bool isDone { get { return done; } }
		public float progress { get { return done ? 1f : 0f; } }
		public string error { get { return done ? err : null; } }
		public byte[] bytes { get { return done ? data : new byte[0]; } }
		public string text {
			get {
				byte[] b = bytes;
				int skip = b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF ? 3 : 0;
				return Encoding.UTF8.GetString(b, skip, b.Length - skip);
			}
		}
		public Dictionary<string, string> responseHeaders { get { return done ? headers : new Dictionary<string, string>(); } }
		/// <summary>A blank texture (images are not decoded).</summary>
		public Texture2D texture { get { return tex ?? (tex = new Texture2D(8, 8)); } }
		public Texture2D textureNonReadable { get { return texture; } }
		/// <summary>An AssetBundle over the bytes when the download succeeded, else null.</summary>
		public AssetBundle assetBundle {
			get {
				if (!done || err != null) return null;
				return bundle ?? (bundle = new AssetBundle(requestUrl, data));
			}
		}
		public void Dispose() { }
		/// <summary>From the cache when cached (the bytes are fetched again: the cache keeps no copy); a successful download is cached.</summary>
		public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url, null, null, version); }
		readonly int cacheVersion;
	}

	/// <summary>Holds no real assets: its main asset is the resource registered (EngineLoop.RegisterResource) under the
	/// bundle's url or its file name without extension; Load(name) gives the resource registered under name;
	/// LoadAll gives the main asset and the resources registered under "&lt;bundle name&gt;/...".</summary>
	public sealed class AssetBundle : Object
	{
		readonly string bundleName, bundleUrl;
		internal readonly byte[] bytes;
		internal AssetBundle(string url, byte[] data)
		{
			bundleUrl = url; bytes = data;
			string file = url;
			int q = file.IndexOf('?');
			if (q >= 0) file = file.Substring(0, q);
			bundleName = Path.GetFileNameWithoutExtension(file);
			name = bundleName;
		}
		public Object mainAsset { get { return Resources.Load(bundleUrl) ?? Resources.Load(bundleName); } }
		public Object Load(string name, Type type) { return Resources.Load(name, type); }
		public Object[] LoadAll()
		{
			Type type = typeof(Object);
			var list = new List<Object>();
			Object main = mainAsset;
			if (main != null && type.IsInstanceOfType(main)) list.Add(main);
			foreach (Object o in Resources.LoadAll(bundleName + "/")) if (type.IsInstanceOfType(o) && !list.Contains(o)) list.Add(o);
			return TypedArray(list, type);
		}
		public void Unload(bool unloadAllLoadedObjects) { DestroyImmediate(this); }
	}

	/// <summary>The cache of WWW.LoadFromCacheOrDownload, kept in the device's folder (Caching.txt): a url and version are cached once their download succeeded.</summary>
	public sealed class Caching
	{
		Caching() { }
		static string file { get { return Path.Combine(Application.device, "Caching.txt"); } }
		public static bool IsVersionCached(string url, int version) { lock (typeof(Caching)) return File.Exists(file) && Array.IndexOf(File.ReadAllLines(file), version + " " + url) >= 0; }
		internal static void Add(string url, int version) { lock (typeof(Caching)) { Directory.CreateDirectory(Application.device); File.AppendAllText(file, version + " " + url + "\n"); } }
	}
}
