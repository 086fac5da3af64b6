using System.Collections.Generic;
using Game.Actor;
using Game.Common;
using Game.Weapon;
using UnityEngine;

/// <summary>
/// A bot's pilot on its mech: while the bot is active it runs its behaviours one after another
/// (attack the nearest enemy, keep away from it, wander), walking the mech, turning its turrets
/// toward the followed target and firing the weapons that reach it.
/// </summary>
public class BotMechController : MonoBehaviour
{
	private const float MoveDamping = 5f;

	[SerializeField]
	private int _traceMask = -1;

	[SerializeField]
	private float _turretRotationSpeed = 180f;

	private readonly List<BaseBotBehaviour> _behaviours = new List<BaseBotBehaviour>
	{
		new BotBehaviourAttackSafe(),
		new BotBehaviourKeepDistance(),
		new BotBehaviourMoveRandomDirection()
	};

	private Mech _mech;
	private BaseBotBehaviour _current;
	private int _next;
	private bool _behaviourRunning;
	private BaseBotBehaviour.Target _turretTarget;

	public Mech mech
	{
		get
		{
			if (_mech == null)
			{
				_mech = GetComponent<Mech>();
			}
			return _mech;
		}
	}

	/// <summary>
	/// The layers the bot's sensor looks through.
	/// </summary>
	public int traceMask
	{
		get { return _traceMask; }
	}

	/// <summary>
	/// Enabled, on a live mech in a team.
	/// </summary>
	public bool isBotActive
	{
		get { return enabled && mech != null && mech.actorState == ActorState.Active && mech.Team != null; }
	}

	/// <summary>
	/// The mech's turrets turn toward the target from now on.
	/// </summary>
	public void TurretFollowTarget(BaseBotBehaviour.Target target)
	{
		_turretTarget = target;
	}

	/// <summary>
	/// Each idle weapon whose range reaches the target takes a shot.
	/// </summary>
	public void ShootWeaponInRange(BaseBotBehaviour.Target target)
	{
		var distance = (target.position - transform.position).magnitude;
		foreach (var weapon in GetComponentsInChildren<ShootingWeapon>())
		{
			if (weapon.maxRange >= distance && weapon.scheduledShotCount == 0)
			{
				weapon.scheduledShotCount = 1;
			}
		}
	}

	/// <summary>
	/// The mech walks that way at full speed.
	/// </summary>
	public void MoveToDirection(Vector3 direction)
	{
		var motion = Iface.FindIface<IMotion>(mech);
		if (motion != null)
		{
			motion.Move(direction, 1f, MoveDamping);
		}
	}

	private void Update()
	{
		if (!isBotActive)
		{
			if (_behaviourRunning)
			{
				_current.StopBehaviour();
			}
			return;
		}

		if (_turretTarget != null)
		{
			TurnTurrets(_turretTarget.position);
		}

		if (!_behaviourRunning)
		{
			StartNextBehaviour();
		}
	}

	private void StartNextBehaviour()
	{
		_current = _behaviours[_next];
		_next = (_next + 1) % _behaviours.Count;
		_behaviourRunning = true;
		// A behaviour lets go of its controller when it ends: set it up again for each run.
		_current.Setup(this);
		_current.Start(OnBehaviourEnded);
	}

	private void OnBehaviourEnded()
	{
		_behaviourRunning = false;
		_turretTarget = null;
	}

	private void TurnTurrets(Vector3 target)
	{
		foreach (var turret in GetComponentsInChildren<Turret>())
		{
			var toTarget = target - turret.transform.position;
			toTarget.y = 0f;
			if (toTarget.sqrMagnitude > 0f)
			{
				turret.transform.rotation = Quaternion.RotateTowards(turret.transform.rotation, Quaternion.LookRotation(toTarget),
					_turretRotationSpeed * Time.deltaTime);
			}
		}
	}
}
