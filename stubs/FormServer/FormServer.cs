// Stand-in for the online form that the quiz posts its results to: listens on 127.0.0.1 at the
// port it is given, decodes each posted form, prints its fields and answers 200.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;

public static class FormServer
{
	public static void Main(string[] args)
	{
		HttpListener listener = new HttpListener();
		listener.Prefixes.Add("http://127.0.0.1:" + int.Parse(args[0]) + "/");
		listener.Start();
		Console.WriteLine("Form stand-in listening on http://127.0.0.1:" + args[0] + "/");
		while (true)
		{
			HttpListenerContext context = listener.GetContext();
			Console.WriteLine(context.Request.HttpMethod + " " + context.Request.Url.AbsolutePath);
			foreach ((string name, string value) in Decode(new StreamReader(context.Request.InputStream).ReadToEnd()))
				Console.WriteLine("  " + name + " = " + value);
			context.Response.StatusCode = 200;
			context.Response.Close();
		}
	}

	// The fields of a url-encoded form, in order.
	public static List<(string name, string value)> Decode(string form)
	{
		return form.Split('&', StringSplitOptions.RemoveEmptyEntries).Select(field => field.Split('=', 2))
			.Select(pair => (Unescape(pair[0]), pair.Length > 1 ? Unescape(pair[1]) : "")).ToList();
	}

	static string Unescape(string text)
	{
		return Uri.UnescapeDataString(text.Replace('+', ' '));
	}
}
