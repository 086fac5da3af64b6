/*
 * Web task that turns a valid HTTP response into a typed result. An X-DATA header of NO means
 * there is no body, so success gets default(T); otherwise the body, gunzipped when X-ZIPPED is
 * YES, is deserialized to T. A result goes to the success callback only while the holder passes
 * SafeCheck, and message results are also fired as resource events; a failed parse is reread as an
 * ErrorMessage and reported through CallOnError.
 */
using System;
using System.Collections.Generic;
using System.Text;

using UnityEngine;

using ICSharpCode.SharpZipLib.GZip;

using BattleMechs.Client;
using BattleMechs.Client.Message;

using Game.Core;
using Scripts.Utils;

namespace Tasks
{
	public class WWWTask<T> : WWWBaseTask
	{
		private readonly Action<T> _onSuccessWithData;

		public WWWTask(Holder holder, Action<T> onSuccess, ErrorCallback onError, string url, byte[] postData, string contentType, Dictionary<string, string> aditionalHeaders) :
			base(holder, null, onError, url, postData, contentType, aditionalHeaders)
		{
			// A null success callback becomes a no-op, so later invocations need no null check.
			_onSuccessWithData = onSuccess ?? (a => { });
		}

		protected override void ProcessValidRequest()
		{
			string isX_DataResponse;
			Www.responseHeaders.TryGetValue( "X-DATA", out isX_DataResponse );

			if("NO" == isX_DataResponse)
			{
				//Nobody can expect some useful data, if it doesn't exist
				if(_holder.SafeCheck())
				{
					_onSuccessWithData.Invoke(default(T));
				}
			}
			else
			{
				string isResponseUzipped;
				Www.responseHeaders.TryGetValue( "X-ZIPPED", out isResponseUzipped );

			string message;

			if( "YES" == isResponseUzipped )
			{
				message = Decompress( Www.bytes );
			}
			else
			{
				message = Www.text;
			}

			object receivedObj = Deserialize<T>( message );
			if( receivedObj != null )
			{
				if(_holder.SafeCheck())
				{
					_onSuccessWithData( (T)receivedObj );
				}
				if( receivedObj is AbstractMessage )
				{
					AbstractResource.fireEvent( (AbstractMessage)receivedObj );
				}
			}
			else
			{
				// A body that is not a T is tried as an error message; an unknown or null code
				// keeps UNKNOWN_ERROR, since Enum.Parse failures are ArgumentExceptions, and the
				// error is reported with status 200.
				var errorMsg = (ErrorMessage)Deserialize<ErrorMessage>(message);
				var errorCode = ResponseError.UNKNOWN_ERROR;
				if(null != errorMsg)
				{
					try
					{
						errorCode = (ResponseError)Enum.Parse(typeof(ResponseError), errorMsg.code);
					}
					catch(ArgumentException)
					{
					}
				}
				CallOnError( 200, errorCode, errorMsg );
			}

			}
		}

		private static string Decompress( byte[] dataIn )
		{
			byte[] data = dataIn;

			var inStream = new System.IO.MemoryStream( data );
			var unzipper = new GZipInputStream( inStream );
			var buffer = new byte[2048];
			var buffer2 = new char[2048];
			var dec = Encoding.UTF8.GetDecoder();

			var answer = new StringBuilder();
			while( true )
			{
				var len = unzipper.Read( buffer, 0, buffer.Length );
				if( len == 0 )
				{
					break;
				}
				// The stateful decoder carries UTF-8 sequences split across 2048-byte chunks into
				// the next call.
				var count = dec.GetChars( buffer, 0, len, buffer2, 0 );
				answer.Append( buffer2, 0, count );
			}
			string uncompressedStr = answer.ToString();

			return uncompressedStr;
		}
	}
}
