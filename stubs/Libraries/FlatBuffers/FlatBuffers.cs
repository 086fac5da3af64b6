// Stands in for FlatBuffers for C#: the namespace FlatBuffers, which the game only imports.
namespace FlatBuffers
{
	/// <summary>
	/// Keeps the namespace in being; the game uses nothing from it.
	/// </summary>
	internal static class NamespaceMarker
	{
	}
}
