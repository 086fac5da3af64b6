/*
 * Switches a remote actor's rigidbody between simulated and kinematic depending on how close it is
 * to the local player. OnActorActivate disables the component when a prerequisite is missing, then
 * calls Init either immediately or once the match starts. Init tracks the local player through
 * SetPlayer, which computes the switch distance and enables the per-frame LateUpdate.
 */
using Game.Actor;
using Game.Common;
using Game.Match;
using UnityEngine;

namespace Game.ActorNetwork
{
	public class RemoteActorPhysicsController : BehaviourActorComponent
	{
		[SerializeField] private float _minSwitchDistance = 50f;

		[SerializeField, Utils.BitMaskAttribute(typeof (MatchType))]
		private MatchType _matchTypeMask;

		private Rigidbody _rigidbody;
		private float _actorSpeed;
		private MechDynamics _actorDynamics;
		private float _switchDistance;
		private IActor _player;

		public override void OnActorActivate()
		{
			base.OnActorActivate();

			_rigidbody = Iface.FindIface<Rigidbody>(actor);
			Mech mEch = Iface.FindIface<Mech>(actor);
			_actorDynamics = Iface.FindIface<MechDynamics>(actor);

			IMatch match = Match.Match.instance;
			if (_rigidbody == null || mEch == null || _actorDynamics == null || match == null || !match.RemoteActorPhysicsControllerOn || (match.matchType & _matchTypeMask) == 0)
			{
				enabled = false;
				return;
			}

			_actorSpeed = mEch.AverageSpeed;

			if (Match.Match.instance.matchState != MatchState.NotStarted)
			{
				Init();
			}
			else
			{
				Match.Match.instance.MatchStartedEvent += Init;
			}
		}

		protected override void OnDestroy()
		{
			PlayerActor.InstanceChangedEvent -= SetPlayer;
			if (Match.Match.instance != null)
				Match.Match.instance.MatchStartedEvent -= Init;

			if (_rigidbody != null)
				SetPhysics(true);

			base.OnDestroy();
		}

		/// <summary>
		/// Stays off until SetPlayer enables it, so LateUpdate never runs before the rigidbody and
		/// dynamics are found.
		/// </summary>
		private void Awake()
		{
			enabled = false;
		}

		private void LateUpdate()
		{
			// Airborne actors always simulate; grounded ones turn kinematic when no player is
			// known or the player is at or beyond the switch distance.
			if (_actorDynamics.isGrounded)
			{
				if (_player == null)
				{
					SetPhysics(false);
				}
				else
				{
					float distance = (_rigidbody.position - _player.position).sqrMagnitude;
					bool SwitcherTemp = distance < _switchDistance;
					SetPhysics(SwitcherTemp);
				}
			}
			else
			{
				SetPhysics(true);
			}
		}

		private void Init()
		{
			SetPlayer(PlayerActor.instance);
			PlayerActor.InstanceChangedEvent += SetPlayer;
			Match.Match.instance.MatchStartedEvent -= Init;
		}

		private void SetPhysics(bool enable)
		{
			_rigidbody.isKinematic = !enable;
			_rigidbody.useGravity = enable;
		}

		private void SetPlayer(IActor player)
		{
			_player = player;
			// Disabled, with physics restored, when the local player is this actor itself.
			enabled = _player != actor;

			if (enabled)
			{
				if (_player != null)
				{
					Mech playerMech = Iface.FindIface<Mech>(_player);
					float playerSpeed = playerMech.AverageSpeed;
					float combineSpeed = playerSpeed + _actorSpeed;
					// The threshold is the larger of the summed average speeds and
					// _minSwitchDistance, squared to compare with sqrMagnitude. Speeds 30 and 25
					// give 55, stored as 3025; speeds 20 and 10 fall back to 50, stored as 2500.
					_switchDistance = combineSpeed > _minSwitchDistance ? combineSpeed : _minSwitchDistance;
					_switchDistance *= _switchDistance;
				}

				LateUpdate();
			}
			else SetPhysics(true);
		}
	}
}
