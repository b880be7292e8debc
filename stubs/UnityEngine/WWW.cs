// Part of the stand-in of Unity's engine for running the game's scripts outside Unity: WWW as a real HTTP request.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : IDisposable
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(15) };
		/// <summary>
		/// Requests to a listed host go to the mapped host and port instead, a redirect that
		/// Unity's WWW does not make.
		/// </summary>
		public static readonly Dictionary<string, string> HostMap = ReadHostMap();

		readonly Task task;
		byte[] body;
		string err;

		static Dictionary<string, string> ReadHostMap()
		{
			var map = new Dictionary<string, string>();
			string env = Environment.GetEnvironmentVariable("UNITY_WWW_HOSTS");
			if (!string.IsNullOrEmpty(env))
				foreach (string pair in env.Split(','))
				{
					string[] kv = pair.Split(new[] { '=' }, 2);
					if (kv.Length == 2) map[kv[0].Trim()] = kv[1].Trim();
				}
			return map;
		}

		public WWW(string url) : this(url, null, (IDictionary)null) { }

		public WWW(string url, byte[] postData) : this(url, postData, (IDictionary)null) { }

		public WWW(string url, byte[] postData, Hashtable headers) : this(url, postData, (IDictionary)headers) { }

		public WWW(string url, byte[] postData, Dictionary<string, string> headers) : this(url, postData, (IDictionary)headers) { }

		WWW(string url, byte[] postData, IDictionary headers)
		{
			this.url = url;
			var req = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, MapHost(url));
			if (postData != null) req.Content = new ByteArrayContent(postData);
			if (headers != null)
				foreach (DictionaryEntry h in headers)
				{
					string k = h.Key.ToString(), v = h.Value?.ToString();
					if (!req.Headers.TryAddWithoutValidation(k, v) && req.Content != null)
					{
						req.Content.Headers.Remove(k);
						req.Content.Headers.TryAddWithoutValidation(k, v);
					}
				}
			task = Send(req);
		}

		static Uri MapHost(string url)
		{
			var b = new UriBuilder(url);
			if (HostMap.TryGetValue(b.Host, out string to))
			{
				string[] hp = to.Split(':');
				b.Host = hp[0];
				if (hp.Length > 1) b.Port = int.Parse(hp[1]);
			}
			return b.Uri;
		}

		async Task Send(HttpRequestMessage req)
		{
			try
			{
				using (HttpResponseMessage res = await client.SendAsync(req).ConfigureAwait(false))
				{
					body = await res.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
					if (!res.IsSuccessStatusCode) err = (int)res.StatusCode + " " + res.ReasonPhrase;
				}
			}
			catch (Exception e)
			{
				err = e.GetBaseException().Message;
				body = new byte[0];
			}
		}

		// Coroutines yielding on the request wait for its answer here, so a frame sees it complete.
		internal void WaitDone()
		{
			try { task.Wait(TimeSpan.FromSeconds(20)); } catch (AggregateException) { }
		}

		public string url { get; }
		public bool isDone { get { return task.IsCompleted; } }
		public string error { get { return isDone ? err : null; } }
		public byte[] bytes { get { return isDone ? body : new byte[0]; } }
		public string text { get { return isDone ? System.Text.Encoding.UTF8.GetString(body) : ""; } }

		public void Dispose() { }
	}
}
