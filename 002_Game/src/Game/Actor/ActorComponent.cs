namespace Game.Actor
{
	/// <summary>
	/// A plain (non-behaviour) part of an actor. Setting actor leaves the old actor and joins the
	/// new one; subclasses hook AddComponent and RemoveComponent.
	/// </summary>
	public abstract class ActorComponent : IActorComponent
	{
		private IActor _actor;

		public IActor actor
		{
			get { return _actor; }
			set
			{
				if (_actor == value)
				{
					return;
				}

				if (_actor != null)
				{
					RemoveComponent();
				}

				if (value != null)
				{
					AddComponent(value);
				}
			}
		}

		protected virtual void AddComponent(IActor actor)
		{
			_actor = actor;
			actor.AttachComponent(this);
		}

		/// <summary>
		/// Overrides use actor before calling the base, which leaves the actor.
		/// </summary>
		protected virtual void RemoveComponent()
		{
			var oldActor = _actor;
			_actor = null;
			oldActor.DetachComponent(this);
		}

		public virtual void OnActorStart()
		{
			// Nothing to prepare by default.
		}

		public virtual void OnActorActivate()
		{
			// Nothing to switch on by default.
		}

		public virtual void OnActorDeactivate()
		{
			// Nothing to switch off by default.
		}
	}
}
