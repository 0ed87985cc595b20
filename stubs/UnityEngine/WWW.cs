// Stand-in for Unity's WWW: posts with HttpClient, only through the proxy that the WWW_PROXY setting names; without it the request fails at once.
using System;
using System.Collections;
using System.Net;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
	public class WWW
	{
		/// <summary>The environment variable that names the proxy every request goes through.</summary>
		public const string ProxySetting = "WWW_PROXY";

		private volatile bool done;

		public bool isDone { get { return done; } }
		public string error { get; private set; }
		public string text { get; private set; } = "";

		public WWW(string url, byte[] postData, Hashtable headers)
		{
			string proxy = Environment.GetEnvironmentVariable(ProxySetting);
			if (string.IsNullOrEmpty(proxy))
			{
				Finish(null, "no proxy: set " + ProxySetting + " to send " + url);
				return;
			}
			var client = new HttpClient(new HttpClientHandler { Proxy = new WebProxy(proxy), UseProxy = true }) { Timeout = TimeSpan.FromSeconds(10) };
			var content = new ByteArrayContent(postData ?? new byte[0]);
			if (headers != null && headers["Content-Type"] is string type) content.Headers.TryAddWithoutValidation("Content-Type", type);
			client.PostAsync(url, content).ContinueWith(task =>
			{
				try
				{
					HttpResponseMessage response = task.Result;
					string body = response.Content.ReadAsStringAsync().Result;
					Finish(body, response.IsSuccessStatusCode ? null : (int)response.StatusCode + " " + response.ReasonPhrase);
				}
				catch (Exception e) { Finish(null, e.GetBaseException().Message); }
				finally { client.Dispose(); }
			});
		}

		private void Finish(string body, string failure)
		{
			text = body ?? "";
			error = failure;
			done = true;
		}

		/// <summary>Form encoding: a space becomes '+', other reserved characters %XX.</summary>
		public static string EscapeURL(string s) { return WebUtility.UrlEncode(s); }
	}
}
