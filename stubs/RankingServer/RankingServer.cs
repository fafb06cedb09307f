/*
 * A small working replacement for the web ranking service that the session end posts scores to,
 * written for this project. It serves HTTP on 127.0.0.1 at a given port (0: a free one), records
 * the fields of each form posted to it, and answers each request with OK.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;

public sealed class RankingServer : IDisposable
{
	readonly HttpListener listener = new HttpListener();
	readonly List<NameValueCollection> forms = new List<NameValueCollection>();
	readonly Action<string> log;

	/// <summary>The address to post to.</summary>
	public readonly string url;

	public RankingServer(int port = 0, Action<string> log = null)
	{
		this.log = log;
		if (port == 0)
		{
			TcpListener free = new TcpListener(IPAddress.Loopback, 0);
			free.Start();
			port = ((IPEndPoint)free.LocalEndpoint).Port;
			free.Stop();
		}
		url = "http://127.0.0.1:" + port + "/";
		listener.Prefixes.Add(url);
		listener.Start();
		listener.BeginGetContext(serve, null);
	}

	/// <summary>The forms received so far, in order.</summary>
	public List<NameValueCollection> received
	{
		get { lock (forms) return new List<NameValueCollection>(forms); }
	}

	void serve(IAsyncResult result)
	{
		HttpListenerContext context;
		try
		{
			context = listener.EndGetContext(result);
			listener.BeginGetContext(serve, null);
		}
		catch (Exception)
		{
			return;
		}
		string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
		NameValueCollection form = System.Web.HttpUtility.ParseQueryString(body);
		lock (forms) forms.Add(form);
		if (log != null) log("RankingServer: " + context.Request.HttpMethod + " " + context.Request.Url.AbsolutePath + " " + body);
		byte[] reply = Encoding.UTF8.GetBytes("OK");
		context.Response.ContentType = "text/plain; charset=utf-8";
		context.Response.OutputStream.Write(reply, 0, reply.Length);
		context.Response.Close();
	}

	public void Dispose()
	{
		listener.Close();
	}
}
