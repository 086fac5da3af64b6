// Stands in for the AWS Mobile SDK for Unity's S3 client (Amazon.S3, Amazon.S3.Model): a put calls back with an error on a later frame; nothing is uploaded.
using System;
using System.IO;
using Amazon.CognitoIdentity;
using Amazon.S3.Model;

namespace Amazon.S3
{
	public enum S3CannedACL
	{
		Private,
	}

	public interface IAmazonS3 : IDisposable
	{
		void PutObjectAsync(PutObjectRequest request, AmazonServiceCallback<PutObjectRequest, PutObjectResponse> callback);
	}

	public class AmazonS3Client : IAmazonS3
	{
		private readonly CognitoAWSCredentials _credentials;
		private readonly RegionEndpoint _region;
		private bool _disposed;

		public AmazonS3Client(CognitoAWSCredentials credentials, RegionEndpoint region)
		{
			_credentials = credentials;
			_region = region;
		}

		/// <summary>
		/// The callback runs from the dispatcher UnityInitializer attached, with an exception: the
		/// identity pool gives no credentials here.
		/// </summary>
		public void PutObjectAsync(PutObjectRequest request, AmazonServiceCallback<PutObjectRequest, PutObjectResponse> callback)
		{
			if (_disposed)
				throw new ObjectDisposedException(GetType().Name);
			if (!UnityMainThreadDispatcher.Attached)
				throw new InvalidOperationException("UnityInitializer.AttachToGameObject must be called first");
			var error = new IOException(string.Format("Unable to get credentials from identity pool {0} in {1}: no AWS service is reachable, {2}/{3} was not uploaded",
				_credentials.IdentityPoolId, _region.SystemName, request.BucketName, request.Key));
			UnityMainThreadDispatcher.Dispatch(() => callback(new AmazonServiceResult<PutObjectRequest, PutObjectResponse>(request, null, error)));
		}

		public void Dispose()
		{
			_disposed = true;
		}
	}
}

namespace Amazon.S3.Model
{
	public class PutObjectRequest
	{
		public string BucketName { get; set; }
		public string Key { get; set; }
		public Stream InputStream { get; set; }
		public string ContentType { get; set; }
		public S3CannedACL CannedACL { get; set; }
	}

	/// <summary>
	/// What a successful put returns; none succeeds here.
	/// </summary>
	public class PutObjectResponse
	{
	}
}
