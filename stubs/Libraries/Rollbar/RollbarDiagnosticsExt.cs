// Stands in for the Rollbar notifier: the namespace Rollbar.DiagnosticsExt, which the game only imports.
namespace Rollbar.DiagnosticsExt
{
	/// <summary>
	/// Keeps the namespace in being; the game uses nothing from it.
	/// </summary>
	internal static class NamespaceMarker
	{
	}
}
