// Stands in for the AWS Mobile SDK for Unity (Amazon, Amazon.CognitoIdentity): set-up types; no AWS service is reachable here.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Amazon
{
	public sealed class RegionEndpoint
	{
		public static readonly RegionEndpoint EUCentral1 = new RegionEndpoint("eu-central-1");

		private RegionEndpoint(string systemName)
		{
			SystemName = systemName;
		}

		public string SystemName { get; private set; }
	}

	public static class AWSConfigs
	{
		public enum HttpClientOption
		{
			UnityWebRequest,
		}

		public static HttpClientOption HttpClient { get; set; }
	}

	/// <summary>
	/// Puts the SDK's main-thread dispatcher on a game object; service callbacks run from its Update.
	/// </summary>
	public static class UnityInitializer
	{
		public static void AttachToGameObject(GameObject gameObject)
		{
			if (!gameObject.GetComponent<UnityMainThreadDispatcher>())
				gameObject.AddComponent<UnityMainThreadDispatcher>();
		}
	}

	internal class UnityMainThreadDispatcher : MonoBehaviour
	{
		private static readonly Queue<Action> Pending = new Queue<Action>();

		internal static bool Attached
		{
			get { return FindObjectOfType<UnityMainThreadDispatcher>(); }
		}

		internal static void Dispatch(Action action)
		{
			Pending.Enqueue(action);
		}

		private void Update()
		{
			for (int count = Pending.Count; count > 0; count--)
				Pending.Dequeue()();
		}
	}

	/// <summary>
	/// Called with a service call's outcome.
	/// </summary>
	public delegate void AmazonServiceCallback<TRequest, TResponse>(AmazonServiceResult<TRequest, TResponse> responseObject);

	public class AmazonServiceResult<TRequest, TResponse>
	{
		public AmazonServiceResult(TRequest request, TResponse response, Exception exception)
		{
			Request = request;
			Response = response;
			Exception = exception;
		}

		public TRequest Request { get; private set; }

		public TResponse Response { get; private set; }

		/// <summary>
		/// Null when the call succeeded.
		/// </summary>
		public Exception Exception { get; private set; }
	}
}

namespace Amazon.CognitoIdentity
{
	/// <summary>
	/// Credentials of an identity pool; no identity is ever obtained here.
	/// </summary>
	public class CognitoAWSCredentials
	{
		public CognitoAWSCredentials(string identityPoolId, RegionEndpoint region)
		{
			IdentityPoolId = identityPoolId;
			Region = region;
		}

		public string IdentityPoolId { get; private set; }

		public RegionEndpoint Region { get; private set; }
	}
}
