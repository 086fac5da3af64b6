/*
 * Keeps an actor's energy value, changing it every frame by regenRate and keeping it between zero
 * and maxEnergy. The component runs only while it is registered in UpdateQueue. isEnabled reads
 * that registration, and setting it adds or removes the component and raises enablingEvent with
 * the new state. Being removed from the actor, or the actor deactivating, disables it.
 */
using System;
using Game.Actor;
using Game.Common;
using UnityEngine;

public class ActorEnergyController : ActorComponent, IActorEnergy, IUpdatable
{
	[Serializable]
	public class Config
	{
		public float maxEnergy;
		public float startEnergy;
		public float regenRate;
	}

	public float maxEnergy { get; set; }
	public float energy { get; set; }
	public float regenRate { get; set; }

	/// <summary>
	/// The setter calls Enable or Disable only when the state actually changes, so enablingEvent
	/// never fires twice for the same state.
	/// </summary>
	public bool isEnabled { get { return UpdateQueue.IsUpdating(this); } set {
		if (value)
		{
			if(!isEnabled)
				Enable();
		}
		else if(isEnabled)
			Disable();
	}}

	public event Action<bool, IActorEnergy> enablingEvent;

	public ActorEnergyController(Config config)
	{
		maxEnergy = config.maxEnergy;
		energy = config.startEnergy;
		regenRate = config.regenRate;
	}

	protected virtual void Enable()
	{
		UpdateQueue.AddToUpdateQueue(this);
		if (enablingEvent != null)
			enablingEvent(true, this);
	}
	protected virtual void Disable()
	{
		UpdateQueue.RemoveFromUpdateQueue(this);
		if (enablingEvent != null)
			enablingEvent(false, this);
	}

	#region IUpdatable
	IUpdatable IUpdatable.next { get; set; }

	IUpdatable IUpdatable.prev { get; set; }

	public virtual void DoUpdate()
	{
		// The upper clamp compares against the maximum captured here. For example, energy 95, rate
		// 10, deltaTime 1 and max 100 give 105, which is clamped to 100. A negative rate that
		// drops below zero is clamped to 0.
		var oldMax = maxEnergy;
		var newEnergy = energy + regenRate * Time.deltaTime;
		energy = newEnergy;
		if (oldMax < newEnergy)
			energy = maxEnergy;
		else if (energy < 0)
			energy = 0f;
	}
	#endregion

	#region ActorComponent

	protected override void AddComponent(IActor actor)
	{
		base.AddComponent(actor);
	}

	protected override void RemoveComponent()
	{
		// Leave the update queue before detaching, so DoUpdate is never called on a component
		// without an actor.
		if (isEnabled)
			Disable();
		base.RemoveComponent();
	}

	public override void OnActorDeactivate()
	{
		if (isEnabled)
			Disable();
	}
	#endregion
}
