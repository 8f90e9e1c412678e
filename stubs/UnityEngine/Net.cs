// Stands in for Unity's WWW and WWWForm: a real HTTP request through one HttpClient, which honours the standard
// http_proxy setting; a POST of the form's fields when given a WWWForm, a GET otherwise.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }
	}

	public class WWW : YieldInstruction
	{
		static readonly HttpClient s_Client = new HttpClient();
		internal static int pending;	// requests on their way

		byte[] m_Bytes;
		string m_Error;
		volatile bool m_Done;

		public WWW(string url) : this(url, null) { }

		public WWW(string url, WWWForm form)
		{
			Interlocked.Increment(ref pending);
			Task.Run(async () =>
			{
				try
				{
					HttpResponseMessage r = form == null ? await s_Client.GetAsync(url)
						: await s_Client.PostAsync(url, new FormUrlEncodedContent(form.fields));
					m_Bytes = await r.Content.ReadAsByteArrayAsync();
					if (!r.IsSuccessStatusCode) m_Error = (int)r.StatusCode + " " + r.ReasonPhrase;
				}
				catch (Exception ex) { m_Error = ex.GetBaseException().Message; }
				Interlocked.Decrement(ref pending);
				m_Done = true;
			});
		}

		public bool isDone { get { return m_Done; } }
		public string error { get { return m_Done ? m_Error : null; } }
		public byte[] bytes { get { return m_Done && m_Bytes != null ? m_Bytes : new byte[0]; } }
		public string text { get { return Encoding.UTF8.GetString(bytes); } }

		internal override bool keepWaiting { get { return !m_Done; } }
	}
}
