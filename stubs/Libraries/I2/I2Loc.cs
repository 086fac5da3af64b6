// Stands in for I2 Localization: the namespace I2.Loc, which the game only imports.
namespace I2.Loc
{
	/// <summary>
	/// Keeps the namespace in being; the game uses nothing from it.
	/// </summary>
	internal static class NamespaceMarker
	{
	}
}
