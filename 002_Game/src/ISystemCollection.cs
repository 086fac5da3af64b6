/// <summary>
/// Adds adding a system and removing one by index to an observable, read-only collection of systems
/// that also implements Game.Actor.IActorDependent.
/// </summary>
public interface ISystemCollection : Game.Actor.IActorDependent, Game.Common.IObservableCollection<ISystem>, Game.Common.IReadOnlyCollection<ISystem>
{
  void Add( ISystem system );
  void Remove( int index );
}
