namespace Game.Resource
{
	/// <summary>
	/// The mech configurators by mech type id (ResourcesInit's actor config provider): where
	/// MechFullInfo finds a mech's own info (IMechInfo) next to the server's balance.
	/// </summary>
	public class ActorConfigProviderAsset : LoadableResourceProviderAsset<MechConfigurator>
	{
	}
}
