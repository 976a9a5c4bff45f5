// Stand-in for UnityEngine.WWW: a real HTTP request (System.Net.Http) that completes in the
// background. Response headers come as the engine gives them: upper-case names and a "STATUS"
// entry holding the status line.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public sealed class WWW
	{
		private static readonly HttpClient client = new HttpClient();

		private volatile bool done;
		private byte[] body = new byte[0];
		private string failure;
		private Dictionary<string, string> headers = new Dictionary<string, string>();

		public WWW(string url) : this(url, null, null)
		{
		}

		/// <summary>
		/// Posts postData when it is given, otherwise gets the url; each header entry is sent as a
		/// request header.
		/// </summary>
		public WWW(string url, byte[] postData, Hashtable headers)
		{
			var uri = new Uri(url);
			string redirect;
			if (Host.redirects.TryGetValue(uri.Host, out redirect))
				uri = new Uri(uri.Scheme + "://" + redirect + uri.PathAndQuery);
			var request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, uri);
			if (postData != null)
				request.Content = new ByteArrayContent(postData);
			if (headers != null)
				foreach (DictionaryEntry entry in headers)
					if (!request.Headers.TryAddWithoutValidation(entry.Key.ToString(), entry.Value.ToString()) && request.Content != null)
						request.Content.Headers.TryAddWithoutValidation(entry.Key.ToString(), entry.Value.ToString());
			Task.Run(() => Send(request));
		}

		private async Task Send(HttpRequestMessage request)
		{
			try
			{
				using (var response = await client.SendAsync(request))
				{
					var received = new Dictionary<string, string>();
					received["STATUS"] = "HTTP/" + response.Version.ToString(2) + " " + (int)response.StatusCode + " " + response.ReasonPhrase;
					foreach (var header in response.Headers)
						received[header.Key.ToUpperInvariant()] = string.Join(", ", header.Value);
					foreach (var header in response.Content.Headers)
						received[header.Key.ToUpperInvariant()] = string.Join(", ", header.Value);
					body = await response.Content.ReadAsByteArrayAsync();
					if (!response.IsSuccessStatusCode)
						failure = (int)response.StatusCode + " " + response.ReasonPhrase;
					headers = received;
				}
			}
			catch (Exception e)
			{
				failure = e.InnerException != null ? e.InnerException.Message : e.Message;
			}
			finally
			{
				done = true;
			}
		}

		public bool isDone
		{
			get { return done; }
		}

		/// <summary>Null on success; the status or the network failure otherwise.</summary>
		public string error
		{
			get { return done ? failure : null; }
		}

		public byte[] bytes
		{
			get { return done ? body : new byte[0]; }
		}

		/// <summary>The downloaded image as a texture (its size from the PNG header).</summary>
		public Texture2D texture
		{
			get { return Texture2D.FromImage(bytes); }
		}

		public Dictionary<string, string> responseHeaders
		{
			get { return done ? headers : new Dictionary<string, string>(); }
		}
	}
}
