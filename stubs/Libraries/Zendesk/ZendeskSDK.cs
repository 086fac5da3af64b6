// Stands in for the Zendesk Support SDK for Unity (ZendeskSDK): no support desk is reachable here, so requests and uploads answer with an error.
using System;
using System.Collections;

namespace ZendeskSDK
{
	public class ZDKConfig
	{
		private static readonly ZDKConfig _instance = new ZDKConfig();

		public static ZDKConfig Instance
		{
			get { return _instance; }
		}

		internal static bool Initialized { get; private set; }

		internal static bool Authenticated { get; private set; }

		public void InitializeWithAppId(string appId, string zendeskUrl, string clientId)
		{
			Initialized = !string.IsNullOrEmpty(appId) && !string.IsNullOrEmpty(zendeskUrl) && !string.IsNullOrEmpty(clientId);
		}

		/// <summary>
		/// Sets the anonymous identity that requests are filed under.
		/// </summary>
		public static void AuthenticateAnonymousIdentity(string name, string email)
		{
			Authenticated = !string.IsNullOrEmpty(email);
		}
	}

	/// <summary>
	/// A support request to file.
	/// </summary>
	public class ZDKCreateRequest
	{
		public ZDKCreateRequest(string email, string subject, string requestDescription, string[] tags)
		{
			Email = email;
			Subject = subject;
			RequestDescription = requestDescription;
			Tags = tags;
		}

		public string Email { get; private set; }

		public string Subject { get; private set; }

		public string RequestDescription { get; private set; }

		public string[] Tags { get; private set; }

		/// <summary>
		/// Tokens of uploaded attachments.
		/// </summary>
		public string[] Attachments { get; set; }
	}

	public static class ZDKRequestProvider
	{
		/// <summary>
		/// Calls back with an error: the request can't reach a support desk.
		/// </summary>
		public static void CreateRequest(ZDKCreateRequest request, Action<Hashtable, ZDKError> callback)
		{
			callback(null, ZDKError.Unreachable());
		}
	}

	public static class ZDKUploadProvider
	{
		/// <summary>
		/// Calls back with an error: nothing is uploaded.
		/// </summary>
		public static void UploadAttachment(string attachment, string filename, string contentType, Action<Hashtable, ZDKError> callback)
		{
			callback(null, ZDKError.Unreachable());
		}
	}

	public class ZDKError
	{
		public ZDKError(string description)
		{
			Description = description;
		}

		public string Description { get; private set; }

		public override string ToString()
		{
			return Description;
		}

		/// <summary>
		/// Why a call failed: the SDK set up or not, there is no desk to reach.
		/// </summary>
		internal static ZDKError Unreachable()
		{
			if (!ZDKConfig.Initialized)
				return new ZDKError("Zendesk SDK is not initialized");
			if (!ZDKConfig.Authenticated)
				return new ZDKError("No identity is set");
			return new ZDKError("Zendesk is not reachable");
		}
	}
}
