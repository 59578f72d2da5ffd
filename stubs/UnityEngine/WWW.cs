// Stand-in for Unity's WWW and JsonUtility (the engine is not on this machine): a GET through HttpClient that completes at once; JSON through System.Text.Json.
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace UnityEngine
{
	public sealed class WWW : IDisposable
	{
		static readonly HttpClient s_Client = new HttpClient { Timeout = TimeSpan.FromSeconds(15) };
		byte[] m_Bytes = new byte[0];

		public WWW(string url)
		{
			this.url = url;
			try
			{
				if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase)) m_Bytes = File.ReadAllBytes(new Uri(url).LocalPath);
				else
				{
					using (HttpResponseMessage response = s_Client.GetAsync(url).GetAwaiter().GetResult())
					{
						m_Bytes = response.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
						if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
					}
				}
			}
			catch (Exception e) { error = e.Message; }
		}
		public string url { get; private set; }
		/// <summary>
		/// Always true here, because the constructor blocks; Unity's WWW downloads asynchronously
		/// and sets isDone later.
		/// </summary>
		public bool isDone { get { return true; } }
		public string error { get; private set; }
		public byte[] bytes { get { return m_Bytes; } }
		public string text { get { return Encoding.UTF8.GetString(m_Bytes); } }
		public void Dispose() { }
		public static string EscapeURL(string s) { return WebUtility.UrlEncode(s); }
	}

	public static class JsonUtility
	{
		static readonly JsonSerializerOptions s_Options = new JsonSerializerOptions { IncludeFields = true, NumberHandling = JsonNumberHandling.AllowReadingFromString };
		public static T FromJson<T>(string json) { return JsonSerializer.Deserialize<T>(json, s_Options); }
	}
}
