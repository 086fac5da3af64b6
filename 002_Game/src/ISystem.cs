using Game.Resource;

/// <summary>
/// A mech system (armor, damage resist ...) made from its resource id and kept in the actor's
/// ISystemCollection.
/// </summary>
public interface ISystem : IResource
{
}
