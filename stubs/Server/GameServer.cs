// Stand-in of the game's web services: component status API, promo app list, App Store style lookup, artwork.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Web;

public static class GameServer
{
	public const string DefaultSwitches = "{\"main\":\"1\",\"offerwall\":\"1\",\"featuredapp\":\"1\",\"bannerad\":\"1\",\"iad\":\"0\",\"admob\":\"1\"}";

	// app id -> switches JSON; "0" is what the game sends off iOS
	public static Dictionary<string, string> Switches = new Dictionary<string, string> {
		{ "0", DefaultSwitches },
		{ "com.example.petgame", "{\"main\":\"1\",\"offerwall\":\"1\",\"featuredapp\":\"1\",\"bannerad\":\"1\",\"iad\":\"1\",\"admob\":\"0\"}" },
	};

	// itunesID, bundleID, name, price, has artwork
	public static object[][] Apps = {
		new object[] { "100000001", "com.example.app1", "Puzzle Garden", 0.0, true },
		new object[] { "100000002", "com.example.app2", "Ocean Friends Coloring Book", 0.99, true },
		new object[] { "100000003", "com.example.app3", "Little Chef Kitchen Adventure", 0.0, true },
		new object[] { "100000004", "com.example.app4", "Space Rescue Puppies", 1.99, false },
	};

	static readonly byte[] Png = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAQAAAAECAIAAAAmkwkpAAAAD0lEQVR42mM4gAQYiOMAAKhhJAG8yT2pAAAAAElFTkSuQmCC");

	public static HttpListener Start(int port)
	{
		HttpListener listener = new HttpListener();
		listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
		listener.Start();
		Thread t = new Thread(() => {
			while (listener.IsListening) {
				try { Handle(listener.GetContext(), port); } catch (Exception) { }
			}
		});
		t.IsBackground = true;
		t.Start();
		return listener;
	}

	static object[] Find(string id)
	{
		foreach (object[] a in Apps) if ((string)a[0] == id) return a;
		return null;
	}

	static void Handle(HttpListenerContext ctx, int port)
	{
		string path = ctx.Request.Url.AbsolutePath;
		int code = 200;
		string type = "application/json";
		byte[] body;
		if (path == "/api") {
			string text = null;
			try {
				var form = HttpUtility.ParseQueryString(new StreamReader(ctx.Request.InputStream).ReadToEnd());
				if (form["method"] == "tjcomponents") {
					string appid = JsonDocument.Parse(form["data"]).RootElement.GetProperty("appid").GetString();
					text = Switches.ContainsKey(appid) ? Switches[appid] : DefaultSwitches;
				}
			} catch (Exception) { }
			if (text == null) { code = 400; text = "bad request"; type = "text/plain"; }
			body = Encoding.UTF8.GetBytes(text);
		} else if (path == "/apps") {
			StringBuilder sb = new StringBuilder("<ArrayOfAppData>\n");
			foreach (object[] a in Apps)
				sb.Append("  <AppData><itunesID>" + a[0] + "</itunesID><bundleID>" + a[1] + "</bundleID><group>0</group><name>" + a[2] + "</name><price>" + Price(a) + "</price><thumbnailPath /></AppData>\n");
			body = Encoding.UTF8.GetBytes(sb.Append("</ArrayOfAppData>\n").ToString());
			type = "text/xml";
		} else if (path == "/lookup") {
			// Each result carries only trackName, artworkUrl60, price and currency, with
			// artworkUrl60 pointing at this server; the public iTunes lookup service returns many
			// more fields per result.
			object[] a = Find(ctx.Request.QueryString["id"]);
			// artworkUrl60 and price each end at a comma: the game cuts the text there
			body = Encoding.UTF8.GetBytes(a == null ? "{\"resultCount\":0,\"results\":[]}" :
				"{\"resultCount\":1,\"results\":[{\"trackName\":\"" + a[2] + "\",\"artworkUrl60\":\"http://127.0.0.1:" + port + "/art/" + a[0] + ".png\",\"price\":" + Price(a) + ",\"currency\":\"USD\"}]}");
		} else if (path.StartsWith("/art/") && path.EndsWith(".png")) {
			object[] a = Find(path.Substring(5, path.Length - 9));
			if (a != null && (bool)a[4]) { body = Png; type = "image/png"; }
			else { body = Encoding.UTF8.GetBytes("<!--Thumbnail Not Found-->"); type = "text/html"; }
		} else {
			code = 404; body = Encoding.UTF8.GetBytes("not found"); type = "text/plain";
		}
		ctx.Response.StatusCode = code;
		ctx.Response.ContentType = type;
		ctx.Response.ContentLength64 = body.Length;
		ctx.Response.OutputStream.Write(body, 0, body.Length);
		ctx.Response.Close();
	}

	static string Price(object[] a)
	{
		return ((double)a[3]).ToString(System.Globalization.CultureInfo.InvariantCulture);
	}
}

public static class Program
{
	public static void Main(string[] args)
	{
		int port = args.Length > 0 ? int.Parse(args[0]) : 8085;
		GameServer.Start(port);
		Console.WriteLine("server on http://127.0.0.1:" + port + "/ (Enter stops)");
		if (Console.ReadLine() == null) Thread.Sleep(Timeout.Infinite);
	}
}
