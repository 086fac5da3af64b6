// Stands in for the Pixel.Chest library: the namespace Pixel.Chest.api, which the game only imports.
namespace Pixel.Chest.api
{
	/// <summary>
	/// Keeps the namespace in being; the game uses nothing from it.
	/// </summary>
	internal static class NamespaceMarker
	{
	}
}
