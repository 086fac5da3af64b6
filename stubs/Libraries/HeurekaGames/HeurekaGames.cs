// Stands in for Heureka Games' Unity tools: the namespace HeurekaGames, which the game only imports.
namespace HeurekaGames
{
	/// <summary>
	/// Keeps the namespace in being; the game uses nothing from it.
	/// </summary>
	internal static class NamespaceMarker
	{
	}
}
