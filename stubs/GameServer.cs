// Stand-in for the game's server: a small HTTP server on this machine that answers gift.php
// (form fields giftId and giftLang) from a data file of gifts, a line "giftId|giftLang|answer"
// each, where the answer is "currency|amount|text" or "0" for no gift. Not the real server.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading.Tasks;

public class GameServer : IDisposable
{
	readonly HttpListener listener = new HttpListener();
	readonly string giftsFile;

	// _prefix: the server address of the settings file, such as http://127.0.0.1:8391/
	public GameServer(string _prefix, string _giftsFile)
	{
		giftsFile = _giftsFile;
		listener.Prefixes.Add(_prefix);
		listener.Start();
		Task.Run(Serve);
	}

	async Task Serve()
	{
		while (listener.IsListening)
		{
			HttpListenerContext lContext;
			try { lContext = await listener.GetContextAsync(); }
			catch (Exception) { return; }
			string lAnswer = string.Empty;
			if (lContext.Request.Url.AbsolutePath.EndsWith("/gift.php"))
			{
				var lForm = System.Web.HttpUtility.ParseQueryString(new StreamReader(lContext.Request.InputStream).ReadToEnd());
				string lKey = lForm["giftId"] + "|" + lForm["giftLang"] + "|";
				lAnswer = File.ReadLines(giftsFile).Where(l => l.StartsWith(lKey)).Select(l => l.Substring(lKey.Length)).FirstOrDefault() ?? "0";
			}
			else lContext.Response.StatusCode = 404;
			byte[] lBytes = System.Text.Encoding.UTF8.GetBytes(lAnswer);
			lContext.Response.OutputStream.Write(lBytes, 0, lBytes.Length);
			lContext.Response.Close();
		}
	}

	public void Dispose() { listener.Close(); }
}
