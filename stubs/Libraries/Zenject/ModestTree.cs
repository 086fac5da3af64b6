// Stands in for Zenject's ModestTree namespace, which the game only imports.
namespace ModestTree
{
	internal static class NamespaceMarker
	{
	}
}
