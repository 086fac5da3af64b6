/*
 * Serves scripted HTTP answers on a loopback port. The constructor picks a free port, starts the
 * listener and launches a background loop. For each request, the loop records the method, path and
 * body in Requests, then replies with the current Status, Headers and Body. Those fields are read
 * at reply time, so tests set them before making a call. Dispose stops the listener, which ends
 * the loop.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace Tests.Network
{
	/// <summary>
	/// An HTTP server on 127.0.0.1 that answers every request with the scripted status, headers and
	/// body, and keeps what it was asked (method, path, body).
	/// </summary>
	sealed class LoopbackServer : IDisposable
	{
		public int Status = 200;
		public readonly Dictionary<string, string> Headers = new Dictionary<string, string>();
		public byte[] Body = new byte[0];
		public readonly List<string> Requests = new List<string>();

		readonly HttpListener _listener = new HttpListener();

		public LoopbackServer()
		{
			// Binding port 0 lets the OS choose a free port; the probe is then stopped so
			// HttpListener can take that port.
			var probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			var port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			// Url adds /api, while the prefix is the port's root, so every path under the port is
			// served.
			Url = "http://127.0.0.1:" + port + "/api";
			_listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
			_listener.Start();
			Task.Run(Serve);
		}

		public string Url { get; private set; }

		public string Text
		{
			set { Body = Encoding.UTF8.GetBytes(value); }
		}

		async Task Serve()
		{
			while (_listener.IsListening)
			{
				HttpListenerContext context;
				try
				{
					context = await _listener.GetContextAsync();
				}
				catch (Exception)
				{
					// Any failure to take a request, such as after Stop, ends the loop instead of
					// repeating.
					return;
				}
				string body;
				using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
					body = reader.ReadToEnd();
				// The loop runs on a pool thread while tests read Requests, so adding is done
				// under the list's lock.
				lock (Requests)
					Requests.Add(context.Request.HttpMethod + " " + context.Request.Url.AbsolutePath + " " + body);
				context.Response.StatusCode = Status;
				foreach (var header in Headers)
					context.Response.AddHeader(header.Key, header.Value);
				context.Response.OutputStream.Write(Body, 0, Body.Length);
				context.Response.Close();
			}
		}

		public void Dispose()
		{
			_listener.Stop();
		}
	}
}
