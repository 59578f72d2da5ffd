// Stand-in for the game's servers (the ad-config URL and the web service), which are not on this
// machine: one small HTTP server on 127.0.0.1. Each service adds its paths to Routes.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

public sealed partial class GameServer : IDisposable
{
	readonly HttpListener listener = new HttpListener();
	readonly Thread thread;

	/// <summary>Handlers by path: query and body in, JSON text out.</summary>
	readonly Dictionary<string, Func<NameValueCollection, string>> Routes = new Dictionary<string, Func<NameValueCollection, string>>();

	/// <summary>http://127.0.0.1:port (no trailing slash).</summary>
	public readonly string BaseUrl;

	/// <summary>Starts on a free port of 127.0.0.1, or on the given one.</summary>
	public GameServer(int port = 0)
	{
		if (port == 0)
		{
			var probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
		}
		BaseUrl = "http://127.0.0.1:" + port;
		AddAdConfigRoutes();
		AddWebServiceRoutes();
		listener.Prefixes.Add(BaseUrl + "/");
		listener.Start();
		thread = new Thread(Serve) { IsBackground = true };
		thread.Start();
	}

	// Each service's file adds its paths (ad config: AdConfig.cs; web service: WebService.cs).
	partial void AddAdConfigRoutes();
	partial void AddWebServiceRoutes();

	void Serve()
	{
		while (listener.IsListening)
		{
			HttpListenerContext context;
			try { context = listener.GetContext(); }
			catch (Exception) { return; }
			string answer;
			int status = 200;
			Func<NameValueCollection, string> route;
			lock (Routes)
			{
				if (Routes.TryGetValue(context.Request.Url.AbsolutePath, out route))
				{
					NameValueCollection query = new NameValueCollection(context.Request.QueryString);
					if (context.Request.HasEntityBody)
						using (var reader = new StreamReader(context.Request.InputStream))
							query.Add(System.Web.HttpUtility.ParseQueryString(reader.ReadToEnd()));
					answer = route(query);
				}
				else
				{
					status = 404;
					answer = "";
				}
			}
			byte[] bytes = Encoding.UTF8.GetBytes(answer);
			context.Response.StatusCode = status;
			context.Response.ContentType = "application/json";
			context.Response.OutputStream.Write(bytes, 0, bytes.Length);
			context.Response.Close();
		}
	}

	public void Dispose()
	{
		listener.Close();
	}
}
