using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using BattleMechs.Client.Message;
using Game.Core;
using ICSharpCode.SharpZipLib.GZip;
using MessagePack;

namespace BattleMechs.Client.Tasks
{
	/// <summary>
	/// An HTTP request whose answer is read as T: "X-DATA: NO" gives null, "X-ZIPPED: YES" a gzipped
	/// body, a MessagePack content type a MessagePack body, anything else XML. A body that isn't T is
	/// read as the error type TE and reported with status 200.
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

			string message = Header("X-ZIPPED") == "YES" ? Decompress(Www.bytes) : Www.text;
			T received = IsMsgPack ? ReadMsgPack() : (T)AbstractResource.Deserialize<T>(message);
			if (received != null)
			{
				_holder.SafeDeliver(() => _onSuccessWithData(received));
			} else
			{
				ErrorMessage error = ReadError(message);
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

		private bool IsMsgPack
		{
			get
			{
				string contentType = Header("Content-Type");
				return contentType != null && contentType.StartsWith(MsgPackContent.ContentType, StringComparison.OrdinalIgnoreCase);
			}
		}

		/// <summary>
		/// Null when the body isn't a T in MessagePack.
		/// </summary>
		private T ReadMsgPack()
		{
			try
			{
				return MessagePackSerializer.Deserialize<T>(Www.bytes, MsgPackContent.Resolver);
			} catch (Exception)
			{
				return null;
			}
		}

		private static string Decompress(byte[] data)
		{
			using (var unzipper = new GZipInputStream(new MemoryStream(data)))
			using (var reader = new StreamReader(unzipper, Encoding.UTF8))
			{
				return reader.ReadToEnd();
			}
		}
	}
}
