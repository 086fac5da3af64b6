/*
 * Promise-based versions of the resource calls. Each DoGet and DoPost creates an RSG promise and
 * keeps it in _promises until it settles. It runs the request through the base class's Execute,
 * resolving with the answer or rejecting with a ResourceException. Dispose cancels and forgets
 * every promise still kept. The MsgPack helpers create promises that are never added to the list,
 * so Dispose leaves them alone.
 */
using System;
using System.Collections.Generic;
using BattleMechs.Client;
using BattleMechs.Client.Message;
using RSG;
using Scripts.Utils;
using Tasks;
using UnityEngine;

namespace RestClient
{
	public class PromiseResource : AbstractResource, IDisposable
	{
		private readonly List<ICancelable> _promises = new List<ICancelable>();

		public PromiseResource(string folder) : base(folder)
		{
		}

		protected Promise<T> DoGet<T>(string command) where T : class
		{
			return DoGet<T>(command, null);
		}

		protected Promise<T> DoGet<T>(string command, string parameter) where T : class
		{
			Promise<T> promise = Register(new Promise<T>());
			// Finally removes the promise from the list once it resolves or rejects, so only
			// pending requests remain for Dispose.
			promise.Finally(() => Release(promise));
			if (!string.IsNullOrEmpty(parameter))
			{
				// A non-empty parameter becomes an extra path part: command "list" with parameter
				// "7" is requested at _url + "/list/7".
				command = string.Format("{0}/{1}", command, parameter);
			}
			Execute<T, ErrorMessage>(null, string.Format("{0}/{1}", _url, command), "application/xml", null, (retVal) => promise.Resolve(retVal), (status, code, message) => promise.Reject(new ResourceException(status, code, message)));
			return promise;
		}
		
		protected IPromise<T> DoPost<T>(string resource, object paramObject, string contentType = "application/xml", Dictionary<string, string> aditionalHeaders = null) where T : class
		{
			// The object overloads serialize the body to bytes and hand it to the byte[]
			// overloads. The forms without an error type use ErrorMessage.
			var postBody = Serialize(paramObject).GetBytes();
			return DoPost<T, ErrorMessage>(resource, postBody, contentType, aditionalHeaders);
		}

		protected IPromise DoPost(string resource, object paramObject, string contentType = "application/xml", Dictionary<string, string> aditionalHeaders = null)
		{
			var postBody = Serialize(paramObject).GetBytes();
			return DoPost(resource, postBody, contentType, aditionalHeaders);
		}

		protected IPromise<T> DoPost<T, TE>(string resource, object paramObject, string contentType = "application/xml", Dictionary<string, string> aditionalHeaders = null) where T : class where TE : ErrorMessage
		{
			var postBody = Serialize(paramObject).GetBytes();
			return DoPost<T, TE>(resource, postBody, contentType, aditionalHeaders);
		}

		protected IPromise<T> DoPost<T, TE>(string resource, byte[] postBody, string contentType = "application/xml", Dictionary<string, string> aditionalHeaders = null) where T : class where TE : ErrorMessage
		{
			Promise<T> promise = Register<T>(new Promise<T>());
			promise.Finally(() => Release(promise));
			Execute<T, TE>(postBody, $"{_url}/{resource}", contentType, aditionalHeaders, retVal => promise.Resolve(retVal), (s, c, m) => promise.Reject(new ResourceException(s, c, m)));
			return promise;
		}

		protected IPromise DoPost(string resource, byte[] postBody, string contentType = "application/xml", Dictionary<string, string> aditionalHeaders = null)
		{
			// This untyped form resolves with no value once the request succeeds.
			Promise promise = Register(new Promise());
			promise.Finally(() => Release(promise));
			Execute(postBody, $"{_url}/{resource}", contentType, aditionalHeaders, () => promise.Resolve(), (s, c, m) => promise.Reject(new ResourceException(s, c, m)));
			return promise;
		}

		void Release(ICancelable promise)
		{
			_promises.Remove(promise);
		}

		protected Promise<T> Register<T>(Promise<T> promise)
		{
			_promises.Add(promise);
			return promise;
		}

		protected Promise Register(Promise promise)
		{
			_promises.Add(promise);
			return promise;
		}

		public void Dispose()
		{
			// Each kept promise is cancelled and the list is emptied, so later Release calls find
			// nothing to remove.
			_promises.Foreach(x => x.Cancel());
			_promises.Clear();
		}

		protected IPromise<T> DoGetMsgPack<T>(string command, string parameter)
			where T : class
		{
			var result = new Promise<T>();
			DoGetMsgPack<T>(command, parameter, response => result.Resolve(response), (s, c, m) => result.Reject(new ResourceException(s, c, m)));
			return result;
		}

		protected IPromise<T> DoPostMsgPack<T>(string resource, object paramObject)
			where T : class
		{
			var result = new Promise<T>();
			DoPostMsgPack<T>(resource, paramObject, response => result.Resolve(response), (s, c, m) => result.Reject(new ResourceException(s, c, m)));
			return result;
		}
	}

	public class ResourceException : Exception
	{
		/// <summary>
		/// A rejected promise carries the status, error code and error body exactly as the failure
		/// callback supplied them.
		/// </summary>
		public ResponseError Code;
		public int Status;
		public ErrorMessage ErrorMessage;

		public ResourceException(int status, ResponseError code, ErrorMessage message)
		{
			Code = code;
			Status = status;
			ErrorMessage = message;
		}
	}
}
