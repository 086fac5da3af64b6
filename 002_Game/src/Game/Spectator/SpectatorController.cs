/*
 * Keeps a third-person spectator camera locked on a living actor while no local player actor
 * exists, tracking that actor through its IDamageController. Every target change goes through the
 * DamageController setter, which moves the DestructedEvent subscription and derives _actor. When
 * the target is destroyed, the killer or the nearest enemy becomes the new target, and the camera
 * rebinds after a delay. PrevSpectator and NextSpectator step through members along the Team.next
 * ring, and network responsiveness events adopt or drop targets. The parameterless SwitchSpectator
 * writes the camera's bind transform and offset.
 */
using System;
using System.Collections;

using UnityEngine;

using Game.Actor;
using Game.Common;
using Game.Damage;
using Game.Team;
using Game.Match;
using Game.ActorNetwork;
using Game.Utils;

namespace Game.Spectator
{
	public class SpectatorController : MonoBehaviour
	{
		public static SpectatorController instance { get; private set; }

		private IDamageController _damageController;
		private IActor _actor;
		/// <summary>
		/// True while SwitchSpectatorCoroutine waits, so a second destruction in that time starts
		/// no second coroutine; the waiting one binds whatever target is current when it wakes.
		/// </summary>
		private bool _isSpectatorSwitchInProgress;

		[SerializeField] private float _spectatorSwitchDelay;
		/// <summary>
		/// Name or path of a child under the target's root to bind to; when it is empty or not
		/// found, the camera binds to the root with _bindOffset.
		/// </summary>
		[SerializeField] private string _bindGameObjectName;
		[SerializeField] private bool _isBindToTop;
		[SerializeField] private Vector3 _bindOffset;

		protected void Awake()
		{
			if (instance != null)
			{
				Destroy(this);
				return;
			}

			instance = this;
		}

		protected void Start()
		{
			PlayerActor.InstanceChangedEvent += OnPlayerActorChanged;
			// The event may have fired before this subscription, so an existing player actor is
			// picked up directly.
			if (PlayerActor.instance != null)
			{
				OnPlayerActorChanged(PlayerActor.instance);
			}
			NetMechDynamics.ActorResponsiveStateChange += onActorResponsiveStateChange;
		}

		protected void OnDestroy()
		{
			if (ReferenceEquals(instance, this))
			{
				instance = null;
			}
			PlayerActor.InstanceChangedEvent -= OnPlayerActorChanged;
			// Going through the setter drops the DestructedEvent subscription on the tracked
			// controller.
			OnPlayerActorChanged(null);
			NetMechDynamics.ActorResponsiveStateChange -= onActorResponsiveStateChange;
		}

		/// <summary>
		/// Starts one below the target's Index, or at the last member of team 0 when there is no
		/// current team. Below 0 it moves to team.next's last member, at most two hops; for
		/// example, Index 0 in team 0 gives the last member of team 1.
		/// </summary>
		public bool PrevSpectator()
		{
			Team.Team team = null;
			int memberIndex = 0;
			if (DamageController != null)
			{
				ITeamMember teamMember = DamageController.owner as ITeamMember;
				if (teamMember != null)
				{
					team = teamMember.Team;
					if (team != null)
					{
						memberIndex = teamMember.Index - 1;
					}
				}
			}
			if (team == null)
			{
				team = TeamManager.GetTeamWithIndex(0);
				if (team == null)
				{
					return false;
				}
				memberIndex = team.Members.Count - 1;
			}
			if (memberIndex < 0)
			{
				team = team.next;
				if (team == null)
				{
					return false;
				}
				memberIndex = team.Members.Count - 1;
				if (memberIndex < 0)
				{
					team = team.next;
					if (team == null)
					{
						return false;
					}
					memberIndex = team.Members.Count - 1;
					if (memberIndex < 0)
					{
						return false;
					}
				}
			}
			return SwitchSpectator(team, memberIndex);
		}

		/// <summary>
		/// Mirror of PrevSpectator: it starts at Index + 1, and past Count it moves to member 0 of
		/// team.next, at most two hops.
		/// </summary>
		public bool NextSpectator()
		{
			Team.Team team = null;
			int memberIndex = 0;
			if (DamageController != null)
			{
				ITeamMember teamMember = DamageController.owner as ITeamMember;
				if (teamMember != null)
				{
					team = teamMember.Team;
					if (team != null)
					{
						memberIndex = teamMember.Index + 1;
					}
				}
			}
			if (team == null)
			{
				team = TeamManager.GetTeamWithIndex(0);
				if (team == null)
				{
					return false;
				}
				memberIndex = 0;
			}
			if (team.Members.Count <= memberIndex)
			{
				team = team.next;
				if (team == null)
				{
					return false;
				}
				memberIndex = 0;
				if (team.Members.Count <= memberIndex)
				{
					team = team.next;
					if (team == null)
					{
						return false;
					}
					memberIndex = 0;
					if (team.Members.Count <= memberIndex)
					{
						return false;
					}
				}
			}
			return SwitchSpectator(team, memberIndex);
		}

		/// <summary>
		/// Acts only without a local player actor; dropping the tracked target means a later
		/// destruction cannot rebind the camera away from this transform.
		/// </summary>
		public void SetupBindTransform(Transform transform)
		{
			if (PlayerActor.instance != null)
			{
				return;
			}
			DamageController = null;

			ThirdPersonCameraController thirdPersonCameraController = CameraController.instance as ThirdPersonCameraController;
			if (thirdPersonCameraController != null && !object.ReferenceEquals(thirdPersonCameraController.bindTransform, transform))
			{
				thirdPersonCameraController.bindTransform = transform;
			}
		}

		private void OnPlayerActorChanged(IActor actor)
		{
			if (actor != null)
			{
				DamageController = actor.FindIface<IDamageController>();
			}
			else
			{
				DamageController = null;
			}
		}

		private void OnSpectatorDestructed(IDamageController inputDamageController, DamageInfo damageInfo)
		{
			// The new target is tracked at once, but the camera moves only after
			// _spectatorSwitchDelay and is unbound meanwhile, or for good if no target was found.
			IActor nextTarget = NextTarget(damageInfo);
			DamageController = (nextTarget != null)?nextTarget.FindIface<IDamageController>():null;
			if (DamageController != null && !_isSpectatorSwitchInProgress)
			{
				StartCoroutine(SwitchSpectatorCoroutine());
			}
			ThirdPersonCameraController thirdPersonCameraController = CameraController.instance as ThirdPersonCameraController;
			if (thirdPersonCameraController != null) 
			{
				thirdPersonCameraController.bindTransform = null;
			}
		}

		/// <summary>
		/// An IActorRelated causer gives its actor, and a PhotonPlayer causer is looked up by ID
		/// with the result returned as is; other causers or no damage info fall back to
		/// NearestEnemy.
		/// </summary>
		private IActor NextTarget(DamageInfo damageInfo)
		{
			if (damageInfo != null)
			{
				object causer = damageInfo.causer;
				IActorRelated actorRelated = causer as IActorRelated;
				if (actorRelated != null) return actorRelated.actor;
				PhotonPlayer player = causer as PhotonPlayer;
				if (player != null)
				{
					int id = player.ID;
					return ActorNetwork.ActorNetwork.Find(id);
				}
			}		

			return NearestEnemy();
		}

		private IActor NearestEnemy()
		{
			IMatch match = Match.Match.instance;
			if (match == null || match.team == null)
			{
				return null;
			}
			int playerIndex = match.team.index;
			// 1 - index maps team 0 to team 1 and team 1 to team 0, matching TeamManager's two
			// teams.
			Team.Team enemyTeam = TeamManager.GetTeamWithIndex(1 - playerIndex);
			if (enemyTeam == null)
			{
				return null;
			}
			float minDistance = float.MaxValue;
			IActor nearestEnemy = null;
			foreach (ITeamMember enemy in enemyTeam.Members)
			{
				Actor.Actor enemyActor = enemy.FindIface<IActor>() as Actor.Actor;
				if (enemyActor == null)
				{
					continue;
				}
				// Distance is measured from this component's transform; squared values keep the
				// order without a square root.
				float squareDistance = (transform.position - enemyActor.position).sqrMagnitude;
				if (squareDistance < minDistance)
				{
					minDistance = squareDistance;
					nearestEnemy = enemyActor;
				}
			}
			return nearestEnemy;
		}

		private IEnumerator SwitchSpectatorCoroutine()
		{
			_isSpectatorSwitchInProgress = true;
			yield return new WaitForSeconds(_spectatorSwitchDelay);
			_isSpectatorSwitchInProgress = false;
			// If a player actor appeared during the delay, the camera is left to it.
			if (PlayerActor.instance == null)
			{
				SwitchSpectator();
			}
		}

		private bool SwitchSpectator(Team.Team team, int memberIndex)
		{
			IDamageController teammateDamageController = team.Members[memberIndex].FindIface<IDamageController>();
			// A member without a damage controller, or the current target itself, is not a switch.
			// An already destructed controller is cleared by the setter, so true comes back
			// without a rebind.
			if (teammateDamageController != null && !ReferenceEquals(teammateDamageController, DamageController))
            {
				DamageController = teammateDamageController;
				SwitchSpectator();
				return true;
            }

			return false;
		}

		private void SwitchSpectator()
		{
			ThirdPersonCameraController thirdPersonCameraController = CameraController.instance as ThirdPersonCameraController;
			if (thirdPersonCameraController != null && DamageController != null)
			{
				IActor iter = DamageController.owner as IActor;
				if (iter != null)
				{
					Transform root = iter.root;
					if (root != null)
					{
						// A found child wins and leaves bindOffset at its previous value.
						if (!string.IsNullOrEmpty(_bindGameObjectName))
						{
							Transform bindObject = root.Find(_bindGameObjectName);
							if (bindObject != null)
							{
								thirdPersonCameraController.bindTransform = bindObject;
								return;
							}
						}
						float bindOffsetY = _bindOffset.y;
						thirdPersonCameraController.bindTransform = root;
						if (_isBindToTop)
						{
							IVerticalMetrics verticalMetrics = iter.FindIface<IVerticalMetrics>();
							if (verticalMetrics != null)
							{
								float top;
								float bottom;
								verticalMetrics.GetVerticalOffsets(out top, out bottom);
								// Example: _bindOffset (0, 0.5, -2) with top 1.8 gives (0, 2.3,
								// -2).
								bindOffsetY += top;
							}
						}
						thirdPersonCameraController.bindOffset = new Vector3(_bindOffset.x, bindOffsetY, _bindOffset.z);
					}
				}
			}
		}

		private void onActorResponsiveStateChange(IActor actor, bool active)
		{
			// Ignored up to PRE_BATTLE in MatchState order, and handled when there is no Match
			// instance.
			if (Match.Match.instance != null && Match.Match.instance.matchState <= MatchState.PRE_BATTLE)
			{
				return;
			}
			if (active && _actor == null && actor != null)
			{
				DamageController = actor.FindIface<IDamageController>();
				SwitchSpectator();
			}
			else if (ReferenceEquals(_actor, actor))
			{
				// Any other event for the watched actor, active or not, moves on: next member,
				// then previous, then the nearest-enemy path. This branch also runs when both
				// actors are null.
				if (!NextSpectator() && !PrevSpectator())
				{
					OnSpectatorDestructed(null, null);
				}
			}
		}

		/// <summary>
		/// The old controller is unsubscribed first; a null or already destructed value leaves both
		/// fields null, so a non-null _damageController is always subscribed.
		/// </summary>
		private IDamageController DamageController
		{
			get
			{
				return _damageController;
			}
			set
			{
				if (_damageController != null)
				{
					_damageController.DestructedEvent -= OnSpectatorDestructed;
				}
				_damageController = value;
				_actor = (_damageController != null) ? DamageController.owner as IActor : null;
				if (_damageController != null && !_damageController.isDestructed)
				{
					_damageController.DestructedEvent += OnSpectatorDestructed;
				}
				else
				{
					_damageController = null;
					_actor = null;
				}
			}
		}
	}
}
