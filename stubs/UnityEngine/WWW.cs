// Stand-in for the Unity 4 engine's WWW: a real HTTP GET (or POST with a body) through HttpClient,
// so the standard http_proxy setting, or WWW.proxy, points the code's *.example hosts at a server.
// The download runs on a worker; isDone, text, bytes, error and texture are read on the main thread.
using System;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public sealed class WWW : IDisposable
	{
		static HttpClient client;
		static IWebProxy clientProxy;

		/// <summary>The proxy every request goes through; null takes http_proxy from the environment.</summary>
		public static IWebProxy proxy;

		readonly Task<byte[]> task;
		string failure;
		Texture2D tex;
		public readonly string url;

		public WWW(string url) : this(url, null) { }

		public WWW(string url, byte[] postData)
		{
			this.url = url;
			task = Fetch(url, postData);
		}

		static HttpClient Client()
		{
			if (client == null || clientProxy != proxy) {
				HttpClientHandler handler = new HttpClientHandler();
				if (proxy != null) { handler.Proxy = proxy; handler.UseProxy = true; }
				client = new HttpClient(handler) { Timeout = TimeSpan.FromSeconds(30) };
				clientProxy = proxy;
			}
			return client;
		}

		async Task<byte[]> Fetch(string address, byte[] postData)
		{
			try {
				HttpResponseMessage r = postData == null ? await Client().GetAsync(address).ConfigureAwait(false)
					: await Client().PostAsync(address, new ByteArrayContent(postData)).ConfigureAwait(false);
				byte[] body = await r.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
				if (!r.IsSuccessStatusCode) failure = (int)r.StatusCode + " " + r.ReasonPhrase;
				return body;
			} catch (Exception e) {
				failure = e.GetBaseException().Message;
				return new byte[0];
			}
		}

		public bool isDone { get { return task.IsCompleted; } }
		public float progress { get { return isDone ? 1f : 0f; } }
		public string error { get { return isDone ? failure : null; } }
		public byte[] bytes { get { return isDone ? task.Result : new byte[0]; } }
		public string text { get { return isDone ? Encoding.UTF8.GetString(task.Result) : ""; } }

		/// <summary>A blank texture standing for the downloaded image, of the image's size when it is a PNG (else 2x2).</summary>
		public Texture2D texture {
			get {
				if (tex == null) {
					byte[] b = bytes;
					bool png = b.Length >= 24 && b[1] == 'P' && b[2] == 'N' && b[3] == 'G';
					tex = png ? new Texture2D(BigEndian(b, 16), BigEndian(b, 20)) { name = url } : new Texture2D(2, 2) { name = url };
				}
				return tex;
			}
		}

		static int BigEndian(byte[] b, int at) { return b[at] << 24 | b[at + 1] << 16 | b[at + 2] << 8 | b[at + 3]; }

		public void LoadImageIntoTexture(Texture2D t) { }
		public void Dispose() { }

		public static string EscapeURL(string s) { return s == null ? null : WebUtility.UrlEncode(s); }
		public static string UnEscapeURL(string s) { return s == null ? null : WebUtility.UrlDecode(s); }
	}
}
