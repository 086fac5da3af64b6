/*
 * Contract for an aim target: a point to aim at, a per-shooter check of whether it can be aimed
 * at, and an event raised when its stealth changes.
 */
using Game.Actor;
using System;
using UnityEngine;

namespace Game.Weapon
{
	public interface IAimTarget
	{
		Vector3 AimPoint { get; }
		bool CanBeAimed(IActor shooter);
		event Action<IAimTarget> OnTargetStealthChanged;
	}
}
