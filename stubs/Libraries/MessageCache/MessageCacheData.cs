// Stands in for the MessageCache library: the namespace MessageCache.Data, which the game only imports.
namespace MessageCache.Data
{
	/// <summary>
	/// Keeps the namespace in being; the game uses nothing from it.
	/// </summary>
	internal static class NamespaceMarker
	{
	}
}
