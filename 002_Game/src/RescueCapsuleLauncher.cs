/*
 * Launches a rescue capsule when its own actor is destructed. The launch position and capsule
 * prefab come from the inspector or, where left at zero or null, from MechBinds. A capsule can
 * spawn only if a prefab was found. The destruction handler is attached only while the actor is
 * active.
 */
using Game.Actor;
using Game.Common;
using Game.Damage;
using Game.Team;
using UnityEngine;

public class RescueCapsuleLauncher : BehaviourActorComponent, Game.MechBinds.IMechBindsDependant
{
	[Header("MechBinds section")]
	[SerializeField, Tooltip("If (null) try get MechBinds.rescueCapsoleLaunchLocalPos value.")]
	public Vector3 _launchLocalPosition;

	[SerializeField, Tooltip("If (null) try get MechBinds.rescueCapsulePrefab value.")]
	public GameObject _rescueCapsulePrefab;

	public void UpdateBinds(Game.MechBinds binds)
	{
		if (binds == null)
			return;
		// A zero vector counts as unset, so a launch point exactly at the local origin is always
		// replaced by the binds value.
		if (_launchLocalPosition == Vector3.zero)
			_launchLocalPosition = binds.RescueCapsoleLaunchLocalPos;
		if (_rescueCapsulePrefab == null)
			_rescueCapsulePrefab = binds.RescueCapsulePrefab;
	}

	private void Awake()
	{
		Game.MechBinds binds = Game.MechBinds.GetMechBinds(gameObject);
		UpdateBinds(binds);

		if (_rescueCapsulePrefab != null)
		{
			IActor iActor = Iface.FindIface<IActor>(gameObject);
			if (iActor != null && iActor.actorState != ActorState.Destructed)
				actor = iActor;
		}
	}

	public override void OnActorActivate()
	{
		IDamageController iDamageController = Iface.FindIface<IDamageController>(actor);
		iDamageController.DestructedEvent += OnDestructed;

		base.OnActorActivate();
	}

	public override void OnActorDeactivate()
	{
		IDamageController iDamageController = Iface.FindIface<IDamageController>(actor);
		iDamageController.DestructedEvent -= OnDestructed;

		base.OnActorDeactivate();
	}

	protected override void RemoveComponent()
	{
		// Unsubscribes from the damage controller if the actor is still active, so the handler
		// does not outlive the component.
		if (actor.actorState == ActorState.Active)
			OnActorDeactivate();

		base.RemoveComponent();
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();

		_rescueCapsulePrefab = null;
	}

	private void OnDestructed(IDamageController inputDamageController, DamageInfo damageInfo)
	{
		ITeamMember iTeamMember = inputDamageController.owner as ITeamMember;
		if (iTeamMember == actor && _rescueCapsulePrefab != null)
		{
			// Spawns only when there is no damage info or its causer is not a damage controller. A
			// cached instance is preferred; if the cache returns nothing or not a RescueCapsule,
			// no capsule is launched.
			if (damageInfo is null || !(damageInfo.causer is IDamageController))
			{
				Game.ObjectCache.CachedObject.Cache cache = Game.ObjectCache.ObjectCacheManager.instance.GetCache(_rescueCapsulePrefab);
				RescueCapsule rescueCapsule = cache != null
					? cache.TryRetainObject() as RescueCapsule
					: Instantiate(_rescueCapsulePrefab).GetComponent<RescueCapsule>();

				Team team = Game.Match.Match.instance.team;
				bool isWinner = false;
				// Winner means the actor's root is on the layer of the match team.
				if (team != null && actor.root != null)
					isWinner = (actor.root.gameObject.layer == team.layer);

				if (rescueCapsule != null)
					rescueCapsule.Activate(transform.TransformPoint(_launchLocalPosition), actor, isWinner);
			}
		}
	}
}
