// Stand-in for the log upload server: takes the game's multipart POST of the form field `log` on
// a port of this machine (the game reaches it through http_proxy), saves the file and prints the
// query's fields.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;

public static class UploadServer
{
	/// <summary>Arguments: PORT [DIR]; uploads are saved under DIR (default ./uploads).</summary>
	public static void Main(string[] args)
	{
		string dir = Path.GetFullPath(args.Length > 1 ? args[1] : "uploads");
		Directory.CreateDirectory(dir);
		HttpListener listener = new HttpListener();
		listener.Prefixes.Add("http://*:" + args[0] + "/");
		listener.Start();
		Console.WriteLine("upload server on port " + args[0]);
		while (true)
		{
			HttpListenerContext context = listener.GetContext();
			byte[] log = context.Request.HttpMethod == "POST" ? FilePart(context.Request) : null;
			if (log == null)
			{
				context.Response.StatusCode = 400;
			}
			else
			{
				string file = Path.Combine(dir, "log-" + DateTime.Now.ToString("yyyyMMdd-HHmmss-fff") + ".xml");
				File.WriteAllBytes(file, log);
				var query = context.Request.QueryString;
				Console.WriteLine("upload: " + string.Join(" ", query.AllKeys.Select(k => k + "=" + query[k])) + " -> " + file + " (" + log.Length + " bytes)");
			}
			context.Response.Close();
		}
	}

	/// <summary>The content of the multipart part named "log", or null.</summary>
	static byte[] FilePart(HttpListenerRequest request)
	{
		string type = request.ContentType ?? "";
		int at = type.IndexOf("boundary=");
		if (at < 0)
			return null;
		string boundary = "--" + type.Substring(at + 9).Trim('"');
		MemoryStream body = new MemoryStream();
		request.InputStream.CopyTo(body);
		string text = Encoding.Latin1.GetString(body.ToArray());
		foreach (string part in text.Split(boundary))
		{
			int headerEnd = part.IndexOf("\r\n\r\n");
			if (headerEnd < 0 || !(part.Substring(0, headerEnd).Contains("name=log;") || part.Substring(0, headerEnd).Contains("name=\"log\"")))
				continue;
			string content = part.Substring(headerEnd + 4);
			return Encoding.Latin1.GetBytes(content.EndsWith("\r\n") ? content.Substring(0, content.Length - 2) : content);
		}
		return null;
	}
}
