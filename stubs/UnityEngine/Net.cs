// Stand-in of the Unity engine: WWW and WWWForm, real HTTP done at once (the request is done when constructed).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;

namespace UnityEngine {
	public class WWWForm {
		internal List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
	}

	public class WWW {
		static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		public string url, error;
		public byte[] bytes = new byte[0];
		public WWW(string url) : this(url, null) { }
		public WWW(string url, WWWForm form) {
			this.url = url;
			try {
				var rq = new HttpRequestMessage(form == null ? HttpMethod.Get : HttpMethod.Post, url);
				if (form != null) rq.Content = new FormUrlEncodedContent(form.fields);
				using (var rs = http.Send(rq)) {
					var m = new MemoryStream();
					rs.Content.ReadAsStream().CopyTo(m);
					bytes = m.ToArray();
					if (!rs.IsSuccessStatusCode) error = (int)rs.StatusCode + " " + rs.ReasonPhrase;
				}
			} catch (Exception e) { error = e.Message; }
		}
		public string text { get { return Encoding.UTF8.GetString(bytes); } }
		public Texture2D texture { get { var t = new Texture2D(2, 2); t.LoadImage(bytes); return t; } }
	}
}
