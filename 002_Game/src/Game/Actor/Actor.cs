using System.Collections.Generic;
using Game.Common;
using Game.Damage;
using UnityEngine;

namespace Game.Actor
{
	/// <summary>
	/// The actor behaviour on an object's root. Start starts, then activates, its components; when
	/// its damage controller is destructed the actor turns Destructed and deactivates them.
	/// </summary>
	public class Actor : MonoBehaviour, IActor
	{
		private readonly List<IActorComponent> _components = new List<IActorComponent>();
		private System.Collections.ObjectModel.ReadOnlyCollection<IActorComponent> _readOnlyComponents;
		private IDamageController _damageController;

		public Transform root
		{
			get { return transform; }
		}

		public Vector3 position
		{
			get { return transform.position; }
		}

		public ActorState actorState { get; private set; }

		public IList<IActorComponent> components
		{
			get { return _readOnlyComponents ?? (_readOnlyComponents = _components.AsReadOnly()); }
		}

		/// <summary>
		/// Also Unity's Start message, so a caller's earlier call and the engine's call start the
		/// actor once.
		/// </summary>
		public void Start()
		{
			if (actorState != ActorState.Inactive)
			{
				return;
			}

			// The parts of its object that nothing gave an actor are its own (not those under
			// another actor).
			foreach (var part in GetComponentsInChildren<BehaviourActorComponent>(true))
			{
				if (part.actor == null && part.GetComponentInParent<Actor>() == this)
				{
					part.actor = this;
				}
			}

			// Components that join while others start are started by this loop too.
			for (int i = 0; i < _components.Count; i++)
			{
				_components[i].OnActorStart();
			}

			actorState = ActorState.Active;

			_damageController = Iface.FindIface<IDamageController>(this);
			if (_damageController != null)
			{
				_damageController.DestructedEvent += OnDestructed;
			}

			var started = _components.ToArray();
			for (int i = 0; i < started.Length; i++)
			{
				started[i].OnActorActivate();
			}
		}

		/// <summary>
		/// A component that joins an active actor is started and activated at once.
		/// </summary>
		public void AttachComponent(IActorComponent component)
		{
			if (_components.Contains(component))
			{
				return;
			}

			_components.Add(component);
			if (actorState == ActorState.Active)
			{
				component.OnActorStart();
				component.OnActorActivate();
			}
		}

		public void DetachComponent(IActorComponent component)
		{
			_components.Remove(component);
		}

		private void OnDestructed(IDamageController damageController, DamageInfo damageInfo)
		{
			damageController.DestructedEvent -= OnDestructed;
			_damageController = null;
			actorState = ActorState.Destructed;

			var active = _components.ToArray();
			for (int i = 0; i < active.Length; i++)
			{
				active[i].OnActorDeactivate();
			}
		}

		protected virtual void OnDestroy()
		{
			if (_damageController != null)
			{
				_damageController.DestructedEvent -= OnDestructed;
				_damageController = null;
			}

			// Each component leaves through its own actor setter, which detaches it from the list.
			var attached = _components.ToArray();
			for (int i = 0; i < attached.Length; i++)
			{
				attached[i].actor = null;
			}
		}
	}
}
