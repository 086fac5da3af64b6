using UnityEngine;

namespace Game.Actor
{
	/// <summary>
	/// A MonoBehaviour part of an actor. It finds or is given its actor, and leaves it when
	/// destroyed.
	/// </summary>
	public abstract class BehaviourActorComponent : MonoBehaviour, IActorComponent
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

		protected virtual void OnDestroy()
		{
			actor = null;
		}
	}
}
