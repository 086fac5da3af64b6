// Stands in for the IntegrationSocialNetwork plugin: the namespace IntegrationSocialNetwork, which the game only imports.
namespace IntegrationSocialNetwork
{
	/// <summary>
	/// Keeps the namespace in being; the game uses nothing from it.
	/// </summary>
	internal static class NamespaceMarker
	{
	}
}
