// Stands in for Unity namespaces that the game only imports (using) and takes nothing from.
namespace UnityEngine.Assertions
{
	/// <summary>Holds the namespace in place.</summary>
	internal static class NamespaceHolder
	{
	}
}

namespace UnityEngine.Rendering
{
	/// <summary>Holds the namespace in place.</summary>
	internal static class NamespaceHolder
	{
	}
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
	/// <summary>Holds the namespace in place.</summary>
	internal static class NamespaceHolder
	{
	}
}

namespace UnityEngine.Advertisements
{
	/// <summary>Holds the namespace in place.</summary>
	internal static class NamespaceHolder
	{
	}
}

namespace UnityEngine.UI.Extensions
{
	/// <summary>Holds the namespace in place.</summary>
	internal static class NamespaceHolder
	{
	}
}
