using System;
using System.Collections.Generic;
using BattleMechs.Client.Message;
using Game.Core;
using Scripts.Utils;
using UnityEngine;

namespace BattleMechs.Client.Tasks
{
	/// <summary>
	/// One HTTP request through WWW: a GET without a body, a POST with one. A transport failure or
	/// an error status reports the HTTP status; a 200 whose body is an error message reports 200.
	/// Nothing is delivered once the holder is released.
	/// </summary>
	public class WWWBaseTask : global::Tasks.BaseTask
	{
		/// <summary>
		/// Headers that carry the session of AbstractResource on every request.
		/// </summary>
		public const string SessionIdHeader = "X-SESSION-ID";
		public const string PlayerIdHeader = "X-PLAYER-ID";

		protected readonly Holder _holder;
		private readonly Action _onSuccess;
		private readonly ErrorCallback _onError;
		private bool _answered;
		private readonly string _url;
		private readonly byte[] _postData;
		private readonly string _contentType;
		private readonly Dictionary<string, string> _additionalHeaders;

		public WWWBaseTask(Holder holder, Action onSuccess, ErrorCallback onError, string url, byte[] postData, string contentType, Dictionary<string, string> aditionalHeaders)
		{
			_holder = holder;
			_onSuccess = onSuccess;
			_onError = onError;
			_url = url;
			_postData = postData;
			_contentType = contentType;
			_additionalHeaders = aditionalHeaders;
		}

		protected WWW Www { get; private set; }

		public override void Begin()
		{
			var headers = _additionalHeaders != null ? new Dictionary<string, string>(_additionalHeaders) : new Dictionary<string, string>();
			if (_postData != null && !string.IsNullOrEmpty(_contentType))
				headers["Content-Type"] = _contentType;
			if (!string.IsNullOrEmpty(AbstractResource.SessionId))
				headers[SessionIdHeader] = AbstractResource.SessionId;
			if (!string.IsNullOrEmpty(AbstractResource.PlayerId))
				headers[PlayerIdHeader] = AbstractResource.PlayerId;
			Www = new WWW(_url, _postData, headers);
		}

		public override void Update()
		{
			if (IsEnd() || !Www.isDone)
				return;
			_answered = true;
			Finish();
		}

		/// <summary>
		/// Delivers the answer: the manager ends finished tasks after its pass over them, so a
		/// callback may add the next request. A broken task delivers nothing.
		/// </summary>
		public override void End()
		{
			if (_answered && Holder.SafeCheck(_holder))
			{
				if (!string.IsNullOrEmpty(Www.error))
				{
					ErrorMessage error = ReadError(Www.text);
					CallOnError(Status, ParseCode(error), error);
				} else
				{
					ProcessValidRequest();
				}
			}
			_answered = false;
			Www = null;
		}

		/// <summary>
		/// The status of the answer ("HTTP/1.1 404 Not Found" gives 404); 0 when no answer came.
		/// </summary>
		protected int Status
		{
			get
			{
				string statusLine;
				if (Www.responseHeaders == null || !Www.responseHeaders.TryGetValue("STATUS", out statusLine))
					return 0;
				string[] parts = statusLine.Split(' ');
				int status;
				return parts.Length > 1 && int.TryParse(parts[1], out status) ? status : 0;
			}
		}

		/// <summary>
		/// A body that is an error message is a failure with status 200; anything else is success.
		/// </summary>
		protected virtual void ProcessValidRequest()
		{
			ErrorMessage error = ReadError(Www.text);
			if (error != null)
				CallOnError(200, ParseCode(error), error);
			else
				_holder.SafeDeliver(() => _onSuccess.SafeInvoke());
		}

		protected virtual ErrorMessage ReadError(string body)
		{
			return (ErrorMessage)AbstractResource.Deserialize<ErrorMessage>(body);
		}

		/// <summary>
		/// The error's code as a ResponseError; UNKNOWN when there is none or it isn't one.
		/// </summary>
		protected static ResponseError ParseCode(ErrorMessage error)
		{
			ResponseError code;
			if (error == null || string.IsNullOrEmpty(error.code) || !Enum.TryParse(error.code, out code))
				return ResponseError.UNKNOWN;
			return code;
		}

		protected void CallOnError(int status, ResponseError code, ErrorMessage error)
		{
			_holder.SafeDeliver(() => _onError.SafeInvoke(status, code, error));
		}
	}
}
