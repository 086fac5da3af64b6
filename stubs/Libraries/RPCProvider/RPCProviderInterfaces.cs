// Stands in for the RPCProvider library: the namespace RPCProvider.Interfaces, which the game only imports.
namespace RPCProvider.Interfaces
{
	/// <summary>
	/// Keeps the namespace in being; the game uses nothing from it.
	/// </summary>
	internal static class NamespaceMarker
	{
	}
}
