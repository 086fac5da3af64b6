// Stands in for the WatchService plugin: the namespaces WatchService and WatchService.Ios, which the game only imports.
namespace WatchService.Ios
{
	/// <summary>
	/// Keeps the namespace in being; the game uses nothing from it.
	/// </summary>
	internal static class NamespaceMarker
	{
	}
}
