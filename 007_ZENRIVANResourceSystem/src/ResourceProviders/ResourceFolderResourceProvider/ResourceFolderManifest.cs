/*
 * Maps asset keys to Resources paths; DefaultPath names where the manifest file is expected.
 */
using System.Collections.Generic;

namespace ZENRIVAN.ResourceSystem.ResourceProviders.ResourceFolderResourceProvider
{
    public class ResourceFolderManifest : Dictionary<string, string>
    {
        public const string DefaultPath = "Assets/Resources/RS.ResourceFolder.manifest";
    }
}
