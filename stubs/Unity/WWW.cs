// Stand-in for UnityEngine.WWW and WWWForm: file:// addresses are read from disk, others go out
// through HttpClient (which follows the http_proxy setting); a form is posted as multipart data.
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWWForm
	{
		internal readonly MultipartFormDataContent content = new MultipartFormDataContent();

		public void AddBinaryData(string fieldName, byte[] contents, string fileName, string mimeType)
		{
			ByteArrayContent part = new ByteArrayContent(contents);
			part.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue(mimeType);
			content.Add(part, fieldName, fileName);
		}
	}

	public class WWW
	{
		static readonly HttpClient client = new HttpClient();
		internal readonly Task task;
		public byte[] bytes;
		public string error;

		public WWW(string url) : this(url, null) { }

		public WWW(string url, WWWForm form)
		{
			task = Task.Run(async () =>
			{
				try
				{
					if (url.StartsWith("file://"))
					{
						bytes = File.ReadAllBytes("/" + url.Substring("file://".Length).TrimStart('/'));
						return;
					}
					HttpResponseMessage response = form == null ? await client.GetAsync(url) : await client.PostAsync(url, form.content);
					bytes = await response.Content.ReadAsByteArrayAsync();
					if (!response.IsSuccessStatusCode)
						error = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
				catch (Exception e)
				{
					error = e.Message;
				}
			});
		}

		public bool isDone { get { return task.IsCompleted; } }

		/// <summary>Form-encodes a value: a space becomes '+', other reserved characters %XX.</summary>
		public static string EscapeURL(string s) { return WebUtility.UrlEncode(s); }
	}
}
