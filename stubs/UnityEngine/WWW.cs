// Stand-in for Unity's WWW: fetches file:// and loopback http:// (127.x, localhost) addresses,
// synchronously, so it is done when constructed; any other address gives an error, as a host that
// can't be reached does. A coroutine may yield it.
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;

namespace UnityEngine {
	public sealed class WWW : IDisposable {
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		public string url { get; private set; }
		public byte[] bytes { get; private set; } = new byte[0];
		public string error { get; private set; }
		public bool isDone { get { return true; } }
		public string text { get { return new UTF8Encoding(false).GetString(bytes).TrimStart('\uFEFF'); } }

		public WWW(string url) {
			this.url = url;
			Uri uri;
			if (!Uri.TryCreate(url, UriKind.Absolute, out uri)) { error = "Malformed URL: " + url; return; }
			try {
				if (uri.IsFile) {
					if (File.Exists(uri.LocalPath)) bytes = File.ReadAllBytes(uri.LocalPath);
					else error = "Couldn't open file " + uri.LocalPath;
				} else if (uri.Scheme != "http" && uri.Scheme != "https") {
					error = "Unsupported protocol: " + uri.Scheme;
				} else if (!loopback(uri.Host)) {
					error = "Couldn't resolve host '" + uri.Host + "': only loopback addresses can be reached";
				} else {
					using (HttpResponseMessage response = client.GetAsync(uri).GetAwaiter().GetResult()) {
						bytes = response.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
						if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
					}
				}
			} catch (Exception e) {
				error = (e is HttpRequestException && e.InnerException != null ? e.InnerException : e).Message;
			}
		}
		static bool loopback(string host) {
			IPAddress address;
			return host.Equals("localhost", StringComparison.OrdinalIgnoreCase) || (IPAddress.TryParse(host.Trim('[', ']'), out address) && IPAddress.IsLoopback(address));
		}
		public void Dispose() { }
	}
}
