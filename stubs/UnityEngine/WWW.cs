// Stand-in for the Unity engine's WWW and WWWForm: file:// reads the file, http:// is requested before the constructor returns.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
	public class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
		public void AddField(string fieldName, int value) { AddField(fieldName, value.ToString()); }
	}

	public class WWW
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };
		public string url { get; private set; }
		public byte[] bytes { get; private set; }
		public string error { get; private set; }
		/// <summary>
		/// Always true here because the constructor finishes all reading before it returns, unlike
		/// Unity, where a request runs in the background.
		/// </summary>
		public bool isDone { get { return true; } }
		public void Dispose() { }
		public string text { get { return bytes == null ? "" : Encoding.UTF8.GetString(bytes).TrimStart('\uFEFF'); } }
		public Texture2D texture
		{
			get
			{
				// No pixels are loaded here, only a size, unlike Unity, which decodes the image.
				Texture2D t = new Texture2D(8, 8);
				if (bytes != null && bytes.Length >= 24 && bytes[1] == 'P' && bytes[2] == 'N' && bytes[3] == 'G')
				{
					t.width = bytes[16] << 24 | bytes[17] << 16 | bytes[18] << 8 | bytes[19];
					t.height = bytes[20] << 24 | bytes[21] << 16 | bytes[22] << 8 | bytes[23];
				}
				return t;
			}
		}

		public WWW(string url) : this(url, null) { }
		public WWW(string url, WWWForm form)
		{
			this.url = url;
			bytes = new byte[0];
			try
			{
				if (url.StartsWith("file://")) bytes = File.ReadAllBytes(url.Substring(7));
				else if (url.StartsWith("http://") || url.StartsWith("https://")) Request(form);
				else error = "<url> malformed";
			}
			catch (Exception e) { error = e.Message; }
		}

		// The device stand-in reaches this machine only: any other host answers as when offline.
		void Request(WWWForm form)
		{
			if (!new Uri(url).IsLoopback) { error = "Couldn't resolve host " + new Uri(url).Host; return; }
			HttpRequestMessage req = new HttpRequestMessage(form == null ? HttpMethod.Get : HttpMethod.Post, url);
			if (form != null) req.Content = new FormUrlEncodedContent(form.fields);
			using (HttpResponseMessage resp = client.Send(req))
			{
				MemoryStream ms = new MemoryStream();
				resp.Content.ReadAsStream().CopyTo(ms);
				bytes = ms.ToArray();
				if (!resp.IsSuccessStatusCode) error = (int)resp.StatusCode + " " + resp.ReasonPhrase;
			}
		}
	}
}
