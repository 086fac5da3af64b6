/*
 * Describes the manifest as loadable content under one fixed key, given either a download URL
 * combined with its hash code or the two separately.
 */
using ZENRIVAN.ResourceSystem.Common;

namespace ZENRIVAN.ResourceSystem.ResourceProviders.ManifestResourceProvider.Infrastructure
{
	public class ResourceSystemManifestContent : CustomLoadableContent
	{
		public const string ResourceSystemManifestContentKey = "RS.Manifest.data";
		
		public ResourceSystemManifestContent(string downloadUrlWithHashCode)
			: base(ResourceSystemManifestContentKey, downloadUrlWithHashCode)
		{

		}
		
		public ResourceSystemManifestContent(string downloadUrl, string hashCode)
			: base(ResourceSystemManifestContentKey, downloadUrl, hashCode)
		{

		}
	}
}
