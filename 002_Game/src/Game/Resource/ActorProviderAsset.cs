namespace Game.Resource
{
	/// <summary>
	/// The battle's mech prefabs by mech type id (ResourcesInit's actor provider): what
	/// ResourceProvider&lt;IActorResource&gt; makes a mech from.
	/// </summary>
	public class ActorProviderAsset : LoadableResourceProviderAsset<Game.ActorTools.IActorResource>
	{
	}
}
