// Stands in for the LandeDor library: the namespace LandeDor, which the game only imports.
namespace LandeDor
{
	/// <summary>
	/// Keeps the namespace in being; the game uses nothing from it.
	/// </summary>
	internal static class NamespaceMarker
	{
	}
}
