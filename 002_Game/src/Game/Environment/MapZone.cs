/*
 * A trigger volume that tracks which actors are inside it, counting how many of each actor's
 * colliders overlap it. ActorEnter fires on an actor's first overlap. ActorExit fires when the
 * count drops to zero or when the actor is destructed. On entry the zone subscribes to the actor's
 * damage controller, so destruction removes the actor even without a trigger exit.
 */
using System;
using System.Collections.Generic;
using Game.Actor;
using Game.Common;
using Game.Damage;
using Scripts.Utils;
using UnityEngine;

namespace Game.Environment
{
	public class MapZone : Actor.Actor
	{
		public event Action<MapZone, IActor> ActorEnter;
		public event Action<MapZone, IActor> ActorExit;

		[SerializeField] private string _id;

		/// <summary>
		/// The value is the number of the actor's colliders currently inside the trigger.
		/// </summary>
		private readonly Dictionary<IActor, int> _actors = new Dictionary<IActor, int>();

		public string Id => _id;

		public bool HasActor(IActor actor)
		{
			return actor != null && _actors.ContainsKey(actor);
		}

		private void OnTriggerEnter(Collider collider)
		{
			// Looking up from the root GameObject makes colliders on separate child parts count
			// toward the same actor.
			var actor = Iface.FindIface<IActor>(collider.transform.root.gameObject);
			if (actor == null)
			{
				return;
			}

			if (_actors.TryGetValue(actor, out var counter))
			{
				// For example, two colliders entering give a count of 2. One exiting leaves 1 and
				// raises no event, and the second exiting reaches 0 and raises ActorExit.
				_actors[actor] = ++counter;
			}
			else
			{
				var damageController = Iface.FindIface<IDamageController>(actor);
				if (damageController != null)
				{
					damageController.DestructedEvent += OnActorDestructed;
				}

				_actors.Add(actor, 1);
				ActorEnter.SafeInvoke(this, actor);
			}
		}

		private void OnTriggerExit(Collider collider)
		{
			var actor = Iface.FindIface<IActor>(collider.transform.root.gameObject);
            if (actor == null)
            {
                return;
            }

			// Exits from actors that are not tracked, for example ones already removed on
			// destruction, are ignored.
			if (!_actors.TryGetValue(actor, out var counter))
			{
				return;
			}

			counter--;
			if (counter == 0)
            {
				RemoveActor(actor);
            }
			else
            {
				_actors[actor] = counter;
			}
		}

		private void OnActorDestructed(IDamageController damageController, DamageInfo damageInfo)
		{
			if (damageController.owner is IActor actor)
			{
				RemoveActor(actor);
			}
		}

		private void RemoveActor(IActor actor)
		{
			// Remove returns false for an actor that is already gone, which stops a second
			// ActorExit and a second unsubscribe.
			if (!_actors.Remove(actor))
			{
				return;
			}

			var damageController = Iface.FindIface<IDamageController>(actor);
			if (damageController != null)
			{
				damageController.DestructedEvent -= OnActorDestructed;
			}

			ActorExit.SafeInvoke(this, actor);
		}
	}
}
