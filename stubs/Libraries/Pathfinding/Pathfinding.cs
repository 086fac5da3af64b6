// Stands in for the A* Pathfinding Project's bundled JsonFx: the namespace Pathfinding.Serialization.JsonFx, which the game only imports.
namespace Pathfinding.Serialization.JsonFx
{
	/// <summary>
	/// Keeps the namespace in being; the game uses nothing from it.
	/// </summary>
	internal static class NamespaceMarker
	{
	}
}
