using System;

namespace Game.Actor
{
	/// <summary>
	/// Writes the current state of an actor event as bytes, for peers that join later.
	/// </summary>
	public delegate void ActorEventStateSerializer(ref byte[] args);

	/// <summary>
	/// Numbered events of an actor (a jump, a stealth) run on every copy of the actor: executing one
	/// runs its action on each copy with the same bytes, and a copy can ask for an event's state.
	/// </summary>
	public interface IActorEventsController
	{
		void AddEvent(int index, Action<IActor, byte[]> action, ActorEventStateSerializer serializer);

		void RemoveEvent(int index, Action<IActor, byte[]> action, ActorEventStateSerializer serializer, Action<byte[]> deserializer);

		void ExecuteActorEvent(int index, byte[] args);

		/// <summary>
		/// The answer, the bytes the event's serializer wrote, goes to the deserializer.
		/// </summary>
		void RequestState(int index, Action<byte[]> deserializer);
	}
}
