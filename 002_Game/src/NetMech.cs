/*
 * Sets up a mech's networked parts on Awake: dynamics and shooting observers registered under
 * their ActorObservableId slots, plus equipment and damage components. All of this is skipped for
 * a missing or destructed actor. Each part comes from a virtual method, so subclasses can
 * substitute their own.
 */
using Game.ActorNetwork;
using Scripts.Utils;

[UnityEngine.AddComponentMenu("Game/Mech/Net Mech")]
[UnityEngine.RequireComponent(typeof(Mech))]
public class NetMech : ActorNetwork
{
	protected override void Awake()
	{
		base.Awake();

		if (actor != null && actor.actorState != Game.Actor.ActorState.Destructed)
		{
			INetObserver dynamicsObserver = InitNetDynamics();
			SetObserver((int)ActorObservableId.Dynamics, dynamicsObserver);

			InitNetEquipment();

			InitNetDamage();

			INetObserver mechObserver = InitNetShooting();
			SetObserver((int)ActorObservableId.Shooting, mechObserver);
		}
	}

	protected virtual INetObserver InitNetDynamics()
	{
		return new NetMechDynamics
		{
			actor = actor
		};
	}

	protected virtual void InitNetEquipment()
	{
		NetEquipment netEquipment = gameObject.SafeAddComponent<NetEquipment>();
		netEquipment.actor = actor;
	}

	protected virtual void InitNetDamage()
	{
		NetDamage netDamage = gameObject.SafeAddComponent<NetDamage>();
	}

	protected virtual INetObserver InitNetShooting()
	{
		// Sized by the Mech's SlotsCount; the cast requires the actor to be a Mech.
		return new NetShooting(((Mech) actor).SlotsCount)
		{
			actor = actor
		};
	}

	[UnityEngine.RPC]
	protected override void RemoteRegister(int id)
	{
		base.RemoteRegister(id);
	}

	[UnityEngine.RPC]
	protected override void RequestRegistry()
	{
		base.RequestRegistry();
	}
}
