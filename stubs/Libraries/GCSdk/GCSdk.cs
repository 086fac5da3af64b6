// Stands in for the GCSdk plugin: the namespace GCSdk, which the game only imports.
namespace GCSdk
{
	/// <summary>
	/// Keeps the namespace in being; the game uses nothing from it.
	/// </summary>
	internal static class NamespaceMarker
	{
	}
}
