/*
 * Derives a cache key and hash code from a download URL: the URL's path, without its leading
 * slash, becomes ContentKey, and the query parameter named by HashCodeParam becomes HashCode.
 */
using System;
using ZENRIVAN.Common.Extensions;
using ZENRIVAN.ResourceSystem.Common;

namespace ZENRIVAN.ResourceSystem.ResourceProviders.ExternalResourceProvider.Infrastructure
{
    public class ExternalContent : CustomLoadableContent
    {
        public ExternalContent(string downloadUrl) : base(null, downloadUrl, null)
        {
            try
            {
                var uri = new Uri(downloadUrl);
                var hashCode = uri.GetUrlParam(HashCodeParam);
                var contentKey = uri.LocalPath;
                if (contentKey.StartsWith("/"))
                {
                    contentKey = contentKey.Substring(1);
                }
                ContentKey = contentKey;
                HashCode = hashCode;
            }
            catch (Exception exception)
            {
                throw new Exception(string.Format("Can't get url path and version code from url '{0}' : {1}", downloadUrl, exception.Message), exception);
            }
        }
    }
}
