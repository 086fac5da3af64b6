// Stands in for TinyFSM (a finite-state-machine library): the namespace TinyFSM, which the game only imports.
namespace TinyFSM
{
	/// <summary>
	/// Keeps the namespace in being; the game uses nothing from it.
	/// </summary>
	internal static class NamespaceMarker
	{
	}
}
