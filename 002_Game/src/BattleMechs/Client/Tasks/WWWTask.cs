using System;
using System.Collections.Generic;
using BattleMechs.Client.Message;
using Game.Core;
using RestClient;

namespace BattleMechs.Client.Tasks
{
	/// <summary>
	/// An HTTP request whose answer is read as T: "X-DATA: NO" gives null, "X-ZIPPED: YES" a gzipped
	/// body, a MessagePack content type a MessagePack body, anything else XML (RawResponse holds these
	/// rules; T = RawResponse gets the answer unread). A body that isn't T is read as the error type
	/// TE and reported with status 200.
	/// </summary>
	public class WWWTask<T, TE> : WWWBaseTask
		where T : class
		where TE : ErrorMessage
	{
		private readonly Action<T> _onSuccessWithData;

		public WWWTask(Holder holder, Action<T> onSuccess, ErrorCallback onError, string url, byte[] postData, string contentType, Dictionary<string, string> aditionalHeaders)
			: base(holder, null, onError, url, postData, contentType, aditionalHeaders)
		{
			_onSuccessWithData = onSuccess ?? (a => { });
		}

		protected override void ProcessValidRequest()
		{
			if (Header("X-DATA") == "NO")
			{
				_holder.SafeDeliver(() => _onSuccessWithData(null));
				return;
			}

			var response = new RawResponse(Www.bytes, Header("Content-Type"), Header("X-ZIPPED") == "YES");
			string message = response.Text;
			// A RawResponse asked for is the answer as it came, unless its body is an error message.
			T received = response as T ?? response.Read<T>();
			ErrorMessage error = received == null || received is RawResponse ? ReadError(message) : null;
			if (received != null && error == null)
			{
				_holder.SafeDeliver(() => _onSuccessWithData(received));
			} else
			{
				CallOnError(200, ParseCode(error), error);
			}
		}

		protected override ErrorMessage ReadError(string body)
		{
			return (ErrorMessage)AbstractResource.Deserialize<TE>(body) ?? base.ReadError(body);
		}

		private string Header(string name)
		{
			string value;
			return Www.responseHeaders != null && Www.responseHeaders.TryGetValue(name, out value) ? value : null;
		}
	}
}
