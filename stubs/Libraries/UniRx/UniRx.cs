// Stands in for UniRx (Reactive Extensions for Unity): the namespace UniRx, which the game only imports.
namespace UniRx
{
	/// <summary>
	/// Keeps the namespace in being; the game uses nothing from it.
	/// </summary>
	internal static class NamespaceMarker
	{
	}
}
