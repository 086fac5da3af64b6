using Game.Actor;
using Game.Resource;

namespace Game.ActorTools
{
	/// <summary>
	/// An actor that a resource provider makes by id, such as a mech.
	/// </summary>
	public interface IActorResource : IActor, IResource
	{
	}
}
