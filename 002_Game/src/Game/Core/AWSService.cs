/*
 * Uploads PNG bytes to an S3 bucket with Cognito identity-pool credentials and builds a web link
 * for an uploaded object. Begin must run before UploadPNG or MakeLinkByKey, since it sets the
 * region and creates the client both of them use. End disposes that client and destroys the
 * persistent GameObject. UploadPNG returns a holder at once and reports the outcome later through
 * the callbacks of the asynchronous put.
 */
using System;
using System.IO;
using Amazon;
using Amazon.CognitoIdentity;
using Amazon.S3;
using Amazon.S3.Model;
using UnityEngine;

namespace Game.Core
{
    public class AWSService : Service
    {
        private const string IDENTITY_POOL_ID = "eu-central-1:YOUR-IDENTITY-POOL-ID";
        private const string S3_BUCKET_NAME = "wr-screenshots";

        private const string PNG_CONTENT_TYPE = "image/png";

        private GameObject _managedGO = null;
        private IAmazonS3 _client = null;
        private RegionEndpoint _region = null;

        #region Service
        public override void Begin()
        {
            _region = RegionEndpoint.EUCentral1;
            // The AWS Unity initializer attaches to this object, and DontDestroyOnLoad keeps it
            // alive across scene loads until End destroys it.
            _managedGO = new GameObject("AWSService");
            GameObject.DontDestroyOnLoad(_managedGO);

            UnityInitializer.AttachToGameObject(_managedGO);
            AWSConfigs.HttpClient = AWSConfigs.HttpClientOption.UnityWebRequest;

            // Credentials and client share one region, and MakeLinkByKey reads the same _region
            // when it builds links.
            CognitoAWSCredentials credentials = new CognitoAWSCredentials(IDENTITY_POOL_ID, _region);
            _client = new AmazonS3Client(credentials, _region);
        }

        public override void End()
        {
            _region = null;

            // End assumes Begin has run, because _client would still be null otherwise.
            _client.Dispose();
            _client = null;

            GameObject.Destroy(_managedGO);
            _managedGO = null;
        }
        #endregion

        public Holder UploadPNG(byte[] data, Action<string, string> success, Action failure)
        {
            Stream stream = new MemoryStream(data);

            var request = new PutObjectRequest()
            {
                BucketName = S3_BUCKET_NAME,
                Key = Guid.NewGuid().ToString(),
                InputStream = stream,
                CannedACL = S3CannedACL.Private,
                ContentType = PNG_CONTENT_TYPE
            };

            SimpleHolder holder = new SimpleHolder();
            _client.PutObjectAsync(request, (responseObj) =>
            {
                if (responseObj.Exception == null)
                {
                    // The callbacks only run if Holder.SafeCheck accepts the holder that was
                    // returned to the caller.
                    if (Holder.SafeCheck(holder))
                        success(request.Key, MakeLinkByKey(request.Key));
                }
                else
                {
                    if (Holder.SafeCheck(holder))
                        failure();
                }

                // Release
                Holder.SafeRelease(ref holder);
            });

            return holder;
        }

        public string MakeLinkByKey(string key)
        {
            return string.Format("http://{0}.s3-website.{1}.amazonaws.com/{2}", S3_BUCKET_NAME, _region.SystemName, key);
        }
    }
}
