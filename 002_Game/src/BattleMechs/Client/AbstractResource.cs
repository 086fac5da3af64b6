/*
 * Base class for the REST resources: each instance builds a base URL from the shared API URL and
 * an optional folder, and its protected helpers turn a resource name and a parameter object into a
 * queued request. DoSendRequest either hands the folder-prefixed name to the hangar client, when
 * photonProxyEnabled is set, or falls through to DoPost or DoGet. Those helpers XML-serialize the
 * body, build the full URL and call Execute, which adds a WWW task to the shared task manager and
 * returns a SimpleHolder at once. The MsgPack variants first try MsgPack headers and fall back to
 * plain requests when the server answers 406. Static members hold the identity and session state
 * shared by all resources.
 */
using BattleMechs.Client.Exceptions;
using BattleMechs.Client.Message;
using BattleMechs.Client.Tasks;
using FromSvod;
using Game.Core;
using Game.Mail;
using Game.Push;
using Game.Tutorials;
using ICSharpCode.SharpZipLib.GZip;
using Scripts.Client;
using Scripts.Utils;
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using UnityEngine;

namespace BattleMechs.Client
{
	public class AbstractResource
	{
		/// <summary>
		/// Raised from CatchAdditionalData for each typed success result that is an
		/// AbstractMessage.
		/// </summary>
		public static event Action<AbstractMessage> OnResponse;

		public static string IdentityType;
		public static string IdentityId;
		public static string IdentityTicket;
		public static string PushId;

		/// <summary>
		/// Either API_URL alone or API_URL plus "/folder"; every request path is appended to it
		/// after another slash.
		/// </summary>
		protected string _url;
		private string _folder;

		/// <summary>
		/// Example: folder "battle" gives "{API_URL}/battle", so DoPost("x", ...) targets
		/// "{API_URL}/battle/x"; a null or empty folder leaves the URL as API_URL.
		/// </summary>
		public AbstractResource(string folder)
		{
			_folder = folder;
			if (!string.IsNullOrEmpty(_folder))
			{
				_url = string.Format("{0}/{1}", RestApiClient.API_URL, _folder);
			} else
			{
				_url = RestApiClient.API_URL;
			}
		}

        /// <summary>
        /// Static, so switching it changes the route of every later request from every resource.
        /// </summary>
        public static bool photonProxyEnabled { get; set; }

		/// <summary>
		/// The proxy path gets only the folder-prefixed resource name, for example
		/// "battle/video-ad", not the full URL; without the proxy this overload always posts,
		/// whatever paramObject is.
		/// </summary>
		protected Holder DoSendRequest(string resource, object paramObject, Action onSuccess, ErrorCallback onError)
		{
			if(photonProxyEnabled)
			{
				string requestResource = string.IsNullOrEmpty(_folder) ? resource : _folder + "/" + resource;
				return (ApplicationContext.HangarClient).Request(requestResource, paramObject, onSuccess, onError, false);
			} else
			{
				return DoPost(resource, paramObject, onSuccess, onError);
			}
		}

		/// <summary>
		/// Without the proxy, a null paramObject selects a GET and any other value a POST of its
		/// XML form.
		/// </summary>
		protected Holder DoSendRequest<T>(string resource, object paramObject, Action<T> onSuccess, ErrorCallback onError)
			where T : class
		{
			if(photonProxyEnabled)
			{
				string requestResource = string.IsNullOrEmpty(_folder) ? resource : _folder + "/" + resource;
				return (ApplicationContext.HangarClient).Request<T>(requestResource, paramObject, onSuccess, onError, false);
			}

			if(paramObject != null)
			{
				return DoPost<T>(resource, paramObject, onSuccess, onError);
			} else
			{
				return DoGet<T>(resource, onSuccess, onError);
			}
		}


		protected string Folder { get { return _folder; } }
		public static string PlayerId { get { return _playerId; } set { _playerId = value; } }
		public static string SessionId { get { return _sessionId; } set { _sessionId = value; } }
		/// <summary>
		/// Authorisation is judged only by SessionId being non-empty.
		/// </summary>
		public static bool IsAuthorised { get { return !string.IsNullOrEmpty(SessionId); } }
		private static string _playerId;
		private static string _sessionId;
		public static Store Store = Store.GooglePlay;

		protected Holder DoGet<T>(string command, Action<T> action, ErrorCallback onError) where T : class
		{
			return DoGet<T>(command, null, action, onError);
		}

		protected Holder DoGet<T>(string command, string parameter, Action<T> action, ErrorCallback onError) where T : class
		{
			return DoGet<T>(command, parameter, null, action, onError);
		}

		/// <summary>
		/// With MsgPack globally off this is a plain GET. Otherwise it asks with MsgPack headers; a
		/// 406 answer turns MsgPack off for the whole client and retries once with plain headers,
		/// passing the caller's onError directly, so a second failure is not retried. Success from
		/// either attempt goes through this method's own holder, so the caller keeps one holder
		/// across the retry.
		/// </summary>
		protected Holder DoGetMsgPack<T>(string command, string parameter, Action<T> action, ErrorCallback onError)
			where T : class
		{
			if(!RestApiClient.MsgPackEnabled)
				return DoGet<T>(command, parameter, action, onError);

			SimpleHolder holder = new SimpleHolder();
			Action<T> onSuccess = (v) => holder.SafeDeliver(() => action.SafeInvoke(v));

			DoGet<T>(command, parameter, MsgPackContent.RequestHeaders, onSuccess, (status, code, message) =>
			{
				if(status == 406)
				{
					RestApiClient.ForceDisableMsgPack();
					DoGet<T>(command, parameter, onSuccess, onError);
				} else
				{
					onError.SafeInvoke(status, code, message);
				}
			});
			return holder;
		}

		/// <summary>
		/// Same flow as DoGetMsgPack for POST: the body is still the XML from Serialize, and only
		/// the extra headers differ between the two attempts.
		/// </summary>
		protected Holder DoPostMsgPack<T>(string resource, object paramObject, Action<T> action, ErrorCallback onError)
			where T: class
		{
			if(!RestApiClient.MsgPackEnabled)
				return DoPost<T>(resource, paramObject, action, onError);

			SimpleHolder holder = new SimpleHolder();
			Action<T> onSuccess = (v) => holder.SafeDeliver(() => action.SafeInvoke(v));
			DoPost<T>(resource, paramObject, MsgPackContent.RequestHeaders, onSuccess, (status, code, message) =>
			{
				if(status == 406)
				{
					RestApiClient.ForceDisableMsgPack();
					DoPost<T>(resource, paramObject, onSuccess, onError);
				} else
				{
					onError.SafeInvoke(status, code, message);
				}
			});
			return holder;
		}

		/// <summary>
		/// Example: command "profile" and parameter "42" give "{_url}/profile/42"; an empty
		/// parameter leaves "{_url}/profile". The body passed to Execute is null.
		/// </summary>
		protected Holder DoGet<T>(string command, string parameter, Dictionary<string, string> additionalHeaders, Action<T> action, ErrorCallback onError) where T : class
		{
			if(!string.IsNullOrEmpty(parameter)) command = string.Format("{0}/{1}", command, parameter);
			return Execute<T, ErrorMessage>(null, string.Format("{0}/{1}", _url, command), "application/xml", additionalHeaders, action, onError);
		}

		protected Holder DoPost<T>(string resource, object paramObject, Action<T> action, ErrorCallback onError)
			where T : class
		{
			byte[] body = Serialize(paramObject).GetBytes();
			return Execute<T, ErrorMessage>(body, string.Format("{0}/{1}", _url, resource), "application/xml", null, action, onError);
		}

		protected Holder DoPost<T>(string resource, object paramObject, Dictionary<string, string> additionalHeaders, Action<T> action, ErrorCallback onError)
			where T : class
		{
			byte[] body = Serialize(paramObject).GetBytes();
			return Execute<T, ErrorMessage>(body, string.Format("{0}/{1}", _url, resource), "application/xml", additionalHeaders, action, onError);
		}

		/// <summary>
		/// TE is handed to the task as the error message type in place of ErrorMessage.
		/// </summary>
		protected Holder DoPost<T, TE>(string resource, object paramObject, Action<T> action, ErrorCallback onError)
			where T : class
			where TE : ErrorMessage
		{
			byte[] body = Serialize(paramObject).GetBytes();
			return Execute<T, TE>(body, string.Format("{0}/{1}", _url, resource), "application/xml", null, action, onError);
		}

		/// <summary>
		/// Builds a WWWBaseTask, which takes no result type, so CatchAdditionalData is not
		/// attached.
		/// </summary>
		protected Holder DoPost(string resource, object paramObject, Action action, ErrorCallback onError)
		{
			byte[] body = Serialize(paramObject).GetBytes();
			return Execute(body, string.Format("{0}/{1}", _url, resource), "application/xml", null, action, onError);
		}

		/// <summary>
		/// Sends the caller's raw bytes with the caller's content type; nothing is serialized here.
		/// </summary>
		protected Holder DoPost<T>(string resource, byte[] postBody, string contentType, Dictionary<string, string> aditionalHeaders, Action<T> action, ErrorCallback onError)
			where T : class
		{
			return Execute<T, ErrorMessage>(postBody, string.Format("{0}/{1}", _url, resource), contentType, aditionalHeaders, action, onError);
		}

		/// <summary>
		/// The two checks are independent, so a message that is both an AbstractMessage and an
		/// INotificationMessage fires OnResponse and can also add one inbox mail holding all of its
		/// notifications.
		/// </summary>
		private void CatchAdditionalData<T>(T data)
		{
			if(data is AbstractMessage)
			{
				OnResponse.SafeInvoke(data as AbstractMessage);
			}

			INotificationMessage notMsg = data as INotificationMessage;
			if (notMsg != null)
			{
				var list = notMsg.GetNotifications();
				if (list != null && list.Count > 0)
				{
					MailMessenger.AddMessageToInbox(new TriggeredOfferMailMessage(list));
				}
			}
		}

		protected Holder Execute<T, TE>(byte[] body, string url, string contentType, Dictionary<string, string> aditionalHeaders, Action<T> onSuccess, ErrorCallback onError)
			where T : class
			where TE : ErrorMessage
		{
            // Delegate combination puts CatchAdditionalData after the caller's handler; if
            // onSuccess was null, it becomes the only handler.
            onSuccess += CatchAdditionalData;

			SimpleHolder holder = new SimpleHolder();
			ApplicationContext.TasksManager.Add(new WWWTask<T, TE>(holder, onSuccess, onError, url,  body, contentType, aditionalHeaders));
			return holder;
		}

		protected Holder Execute(byte[] body, string url, string contentType, Dictionary<string, string> aditionalHeaders, Action onSuccess, ErrorCallback onError)
		{
			SimpleHolder holder = new SimpleHolder();
			ApplicationContext.TasksManager.Add(new WWWBaseTask(holder, onSuccess, onError, url, body, contentType, aditionalHeaders));
			return holder;
		}

		protected void CallOnError(ErrorCallback onError, int status, ResponseError error, ErrorMessage errorMessage)
		{
			if(onError != null) onError(status, error, errorMessage);
		}

		/// <summary>
		/// subject must not be null, because its runtime type picks the serializer. Mapping the
		/// empty prefix to the empty namespace keeps the xmlns:xsi and xmlns:xsd attributes off the
		/// root element.
		/// </summary>
		public static string Serialize(object subject)
		{
			XmlSerializer tSerializer = new XmlSerializer(subject.GetType());
			XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
			ns.Add("", "");
			// Utf8StringWriter makes the XML declaration say utf-8 rather than the utf-16 a plain
			// StringWriter reports.
			using(StringWriter sw = new Utf8StringWriter())
			{
				tSerializer.Serialize(sw, subject, ns);
				return sw.ToString();
			}
		}

		/// <summary>
		/// Deserialize the specified input.
		/// </summary>
		/// <param name="input">Input.</param>
		/// <typeparam name="T">The 1st type parameter.</typeparam>
		public static object Deserialize<T>(string input)
		{
			object result = null;
			// When T is string, the raw input is returned without parsing.
			if(typeof(T) == typeof(string)) return input;
			if(input.Length == 0) return result;
			try
			{
				Type serType = typeof(T);
				XmlSerializer tSerializer = new XmlSerializer(serType);
				using(StringReader sr = new StringReader(input))
				{
					using(XmlReader reader = XmlReader.Create(sr))
					{
						// If the root element does not match T, result stays null; any exception
						// while parsing also gives null, so callers cannot tell bad XML from a
						// wrong type.
						if(tSerializer.CanDeserialize(reader))
						{
							result = tSerializer.Deserialize(reader);
						}
					}
				}
			} catch(Exception)
			{
			}
			return result;
		}

		/// <summary>
		/// Gunzips the bytes and decodes them as UTF-8 in 2048-byte chunks until a read returns 0.
		/// </summary>
		private string Decompress(byte[] dataIn)
		{
			byte[] decompressed = dataIn;
			MemoryStream ms = new MemoryStream(decompressed);
			GZipInputStream gzia = new GZipInputStream(ms);
			byte[] asyncTransferBuffer = new byte[2048];
			char[] asyncTransferCharBuffer = new char[2048];
			Decoder d = Encoding.UTF8.GetDecoder();
			StringBuilder transferredData = new StringBuilder();
			while(true)
			{
				int byteCount = gzia.Read(asyncTransferBuffer, 0, asyncTransferBuffer.Length);
				if(byteCount == 0)
					break;
				// The same Decoder is kept across reads, so a multi-byte character split between
				// two chunks is completed on the next call instead of being garbled.
				int charCount = d.GetChars(asyncTransferBuffer, 0, byteCount, asyncTransferCharBuffer, 0);
				transferredData.Append(asyncTransferCharBuffer, 0, charCount);
			}
			return transferredData.ToString();
		}
	}

	/// <summary>
	/// Only the reported Encoding changes, which the XML declaration reflects; the text is still
	/// held as a .NET string.
	/// </summary>
	public class Utf8StringWriter : StringWriter
	{
		public override Encoding Encoding { get { return Encoding.UTF8; } }
	}
}
