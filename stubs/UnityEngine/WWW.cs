// Stand-in for Unity's WWW and WWWForm over real HTTP (System.Net.Http). The request is made when
// the WWW is created, so it is done by the time a coroutine yields it.
using System;
using System.Collections;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
	public class WWWForm
	{
		public Hashtable headers { get; } = new Hashtable();
	}

	public class WWW
	{
		static readonly HttpClient s_Client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

		public string url { get; }
		public string error { get; private set; }
		public byte[] bytes { get; private set; } = new byte[0];
		public bool isDone { get; private set; }
		public string text { get { return Encoding.UTF8.GetString(bytes); } }

		public WWW(string url) : this(url, null, null) { }

		/// <summary>
		/// The WWW_REDIRECT setting (environment variable) "FROM=TO" sends requests whose address
		/// starts with FROM to TO instead, e.g. to a server stand-in on this machine.
		/// </summary>
		static string Redirect(string url)
		{
			string setting = Environment.GetEnvironmentVariable("WWW_REDIRECT");
			int eq = string.IsNullOrEmpty(setting) ? -1 : setting.IndexOf('=');
			if (eq > 0 && url.StartsWith(setting.Substring(0, eq), StringComparison.Ordinal)) return setting.Substring(eq + 1) + url.Substring(eq);
			return url;
		}

		public WWW(string url, byte[] postData, Hashtable headers)
		{
			this.url = url;
			url = Redirect(url);
			try
			{
				HttpRequestMessage request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
				if (postData != null)
				{
					request.Content = new ByteArrayContent(postData);
					foreach (DictionaryEntry h in headers ?? new Hashtable())
					{
						string key = h.Key.ToString();
						if (key == "Content-Length") continue;
						if (!request.Headers.TryAddWithoutValidation(key, h.Value.ToString()))
							request.Content.Headers.TryAddWithoutValidation(key, h.Value.ToString());
					}
				}
				HttpResponseMessage response = s_Client.Send(request);
				bytes = response.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
				if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
			}
			catch (Exception e)
			{
				error = e.Message;
			}
			isDone = true;
		}

		public void LoadImageIntoTexture(Texture2D tex) { tex.LoadImage(bytes); }
	}
}
