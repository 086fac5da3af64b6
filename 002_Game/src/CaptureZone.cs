/*
 * Keeps a count per actor of its colliders inside the trigger. It raises onActorEnter when an
 * actor's count leaves zero and onActorExit when the count returns to zero, so an actor touching
 * with three colliders is reported once each way. Colliders whose root object gives no IActor are
 * ignored.
 */
using System;
using System.Collections.Generic;
using Game.Actor;
using Game.Common;
using UnityEngine;

/// <summary>
/// A capture zone's trigger: reports each actor entering and leaving once, however many of its
/// colliders overlap, and shows whose the zone is.
/// </summary>
public class CaptureZone : MonoBehaviour
{
	public enum State
	{
		Neutral,
		Owned,
		Enemy
	}

	/// <summary>
	/// An actor is a key only while its count is one or more.
	/// </summary>
	private readonly Dictionary<IActor, int> _actors = new Dictionary<IActor, int>();

	public event Action<CaptureZone, IActor> onActorEnter;

	public event Action<CaptureZone, IActor> onActorExit;

	public ICaptureZoneController controller { get; set; }

	public State state { get; set; }

	public Vector3 position
	{
		get { return transform.position; }
	}

	private void OnTriggerEnter(Collider collider)
	{
		var actor = Iface.FindIface<IActor>(collider.transform.root.gameObject);
		if (actor == null)
		{
			return;
		}

		int count;
		_actors.TryGetValue(actor, out count);
		_actors[actor] = count + 1;
		if (count == 0 && onActorEnter != null)
		{
			onActorEnter(this, actor);
		}
	}

	private void OnTriggerExit(Collider collider)
	{
		var actor = Iface.FindIface<IActor>(collider.transform.root.gameObject);
		int count;
		// An exit with no recorded entry is dropped, so no count goes below one.
		if (actor == null || !_actors.TryGetValue(actor, out count))
		{
			return;
		}

		if (count > 1)
		{
			_actors[actor] = count - 1;
			return;
		}

		_actors.Remove(actor);
		if (onActorExit != null)
		{
			onActorExit(this, actor);
		}
	}
}
