// Stands in for UnityEngine.WWW and WWWForm: a request to a host stood in for in-process (WWW.LocalHost, set by
// stubs/GameServer) is answered there; any other goes through HttpClient and, with no network, completes with an error.
// Frames don't run in real time, so a request is complete by the first time the game asks (isDone waits for it).
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : IDisposable
	{
		/// <summary>(url, form fields or null) -> answer text, or null when that host is not stood in for.</summary>
		public static Func<string, Dictionary<string, string>, string> LocalHost;

		static readonly HttpClient s_client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		readonly Task<byte[]> m_task;
		string m_error;
		byte[] m_bytes;

		public string url { get; private set; }

		public WWW(string url) : this(url, (WWWForm)null) { }
		public WWW(string url, WWWForm form)
		{
			this.url = url;
			var fields = form == null ? null : form.m_fields;
			string local = LocalHost == null ? null : LocalHost(url, fields);
			if (local != null) { m_bytes = System.Text.Encoding.UTF8.GetBytes(local); return; }
			m_task = Fetch(url, fields);
		}

		static async Task<byte[]> Fetch(string url, Dictionary<string, string> fields)
		{
			using (var answer = fields == null ? await s_client.GetAsync(url) : await s_client.PostAsync(url, new FormUrlEncodedContent(fields)))
			{
				answer.EnsureSuccessStatusCode();
				return await answer.Content.ReadAsByteArrayAsync();
			}
		}

		public bool isDone
		{
			get
			{
				if (m_bytes != null || m_error != null) return true;
				// Frames don't run in real time: a request completes by the first time the game asks after it.
				Wait();
				if (m_task.IsFaulted || m_task.IsCanceled)
				{
					var e = m_task.Exception == null ? null : m_task.Exception.GetBaseException();
					m_error = e == null ? "Request timed out" : e.Message;
				}
				else m_bytes = m_task.Result;
				return true;
			}
		}
		void Wait() { try { m_task?.Wait(); } catch (AggregateException) { } }

		public float progress { get { return isDone ? 1f : 0f; } }
		public string error { get { return isDone ? m_error : null; } }
		public byte[] bytes { get { return isDone ? m_bytes ?? new byte[0] : new byte[0]; } }
		public string text { get { return isDone && m_bytes != null ? System.Text.Encoding.UTF8.GetString(m_bytes) : ""; } }
		public Texture2D texture { get { return new Texture2D(); } }
		public AssetBundle assetBundle { get { return isDone && m_error == null ? new AssetBundle() : null; } }
		public void LoadImageIntoTexture(Texture2D texture) { }
		public void Dispose() { }

		public static string EscapeURL(string s) { return Uri.EscapeDataString(s ?? ""); }
		public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }
	}

	public class WWWForm
	{
		internal readonly Dictionary<string, string> m_fields = new Dictionary<string, string>();
		public void AddField(string fieldName, string value) { m_fields[fieldName] = value; }
		public void AddField(string fieldName, int i) { m_fields[fieldName] = i.ToString(System.Globalization.CultureInfo.InvariantCulture); }
	}
}
