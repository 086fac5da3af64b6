using System.Collections.Generic;
using UnityEngine;

namespace Game.Actor
{
	/// <summary>
	/// A thing in battle (a mech, a zone, a turret). Its parts are components that join it, and
	/// Iface.FindIface finds them by interface.
	/// </summary>
	public interface IActor
	{
		string name { get; }

		GameObject gameObject { get; }

		Transform root { get; }

		Vector3 position { get; }

		ActorState actorState { get; }

		IList<IActorComponent> components { get; }

		/// <summary>
		/// Starts and activates the actor and its components; later calls do nothing.
		/// </summary>
		void Start();

		void AttachComponent(IActorComponent component);

		void DetachComponent(IActorComponent component);
	}
}
