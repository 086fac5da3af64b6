// Stands in for Unity's WWW: a real HTTP request through HttpClient (GET, or POST when there is data); coroutines wait for it.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : CustomYieldInstruction
	{
		private static readonly HttpClient Client = new HttpClient();
		private readonly Task _request;
		private byte[] _bytes = new byte[0];
		private string _error;
		private Dictionary<string, string> _responseHeaders = new Dictionary<string, string>();

		public WWW(string url) : this(url, null, null)
		{
		}

		/// <summary>POSTs the data as a form (application/x-www-form-urlencoded), as Unity does.</summary>
		public WWW(string url, byte[] postData) : this(url, postData, null)
		{
		}

		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			var message = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
			if (postData != null)
			{
				message.Content = new ByteArrayContent(postData);
				message.Content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
			}
			if (headers != null)
			{
				foreach (var pair in headers)
				{
					if (!message.Headers.TryAddWithoutValidation(pair.Key, pair.Value) && message.Content != null)
					{
						message.Content.Headers.Remove(pair.Key);
						message.Content.Headers.TryAddWithoutValidation(pair.Key, pair.Value);
					}
				}
			}
			_request = Send(message);
		}

		private async Task Send(HttpRequestMessage message)
		{
			try
			{
				using (var response = await Client.SendAsync(message).ConfigureAwait(false))
				{
					var body = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
					var headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
					headers["STATUS"] = string.Format("HTTP/{0} {1} {2}", response.Version, (int)response.StatusCode, response.ReasonPhrase);
					foreach (var header in response.Headers)
						headers[header.Key] = string.Join(", ", header.Value);
					foreach (var header in response.Content.Headers)
						headers[header.Key] = string.Join(", ", header.Value);
					_responseHeaders = headers;
					_bytes = body;
					if (!response.IsSuccessStatusCode)
						_error = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
			}
			catch (Exception e)
			{
				_error = e is TaskCanceledException ? "Request timeout" : (e.InnerException ?? e).Message;
			}
		}

		public bool isDone
		{
			get { return _request.IsCompleted; }
		}

		public override bool keepWaiting
		{
			get { return !isDone; }
		}

		/// <summary>The error of a finished request (a failed connection or a status other than 2xx); null when there is none.</summary>
		public string error
		{
			get { return isDone ? _error : null; }
		}

		/// <summary>The headers of a finished answer, names in any case; "STATUS" holds its status line ("HTTP/1.1 200 OK").</summary>
		public Dictionary<string, string> responseHeaders
		{
			get { return isDone ? _responseHeaders : new Dictionary<string, string>(); }
		}

		public byte[] bytes
		{
			get { return isDone ? _bytes : new byte[0]; }
		}

		public string text
		{
			get { return isDone ? Encoding.UTF8.GetString(_bytes) : string.Empty; }
		}
	}
}
