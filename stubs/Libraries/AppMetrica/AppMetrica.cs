// Stands in for the AppMetrica analytics SDK: the namespace AppMetrica, which the game only imports.
namespace AppMetrica
{
	/// <summary>
	/// Keeps the namespace in being; the game uses nothing from it.
	/// </summary>
	internal static class NamespaceMarker
	{
	}
}
