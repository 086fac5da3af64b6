namespace Game.Actor
{
	/// <summary>
	/// A part of an actor: joins it when actor is set and hears its start, activation and
	/// deactivation.
	/// </summary>
	public interface IActorComponent : IActorDependent
	{
		new IActor actor { get; set; }

		void OnActorStart();

		void OnActorActivate();

		void OnActorDeactivate();
	}
}
