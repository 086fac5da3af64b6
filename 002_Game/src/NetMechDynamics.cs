/*
 * Synchronizes a mech's position, velocity and movement input over the network. The owner packs
 * them into a bit stream in NetworkSerialize. On other clients NetworkDeserialize stores the
 * received state and drives motion. DoLateUpdate, queued only while the role is RemoteControlled,
 * pulls the rigidbody toward that state each frame. After _unresponsiveLatency seconds without
 * updates the actor is marked unresponsive, which can take it out of its team and is announced
 * through ActorResponsiveStateChange.
 */
using System;
using Scripts.Utils;
using Game.ActorNetwork;
using Game.Actor;
using Game.Network;
using Game.Common;
using Game.Team;
using Game.Damage;
using Scripts.Utils.Debug;
using UnityEngine;
using Team = Game.Team.Team;

public class NetMechDynamics : ActorComponent, INetObserver, ILateUpdatable
{
	public static event Action<IActor, bool> ActorResponsiveStateChange;

	private const float MaxSyncLatency = 0.5f;
	private const float InvMaxSyncLatency = 1f / MaxSyncLatency;
	private const float PositionLerpFactor = 0.15f;
	private const float VelocityLerpFactor = 0.15f;
	private const float MaxExtrapolationSqrVertSpeed = 13f * 13f;
	private const float MaxExtrapolationSqrSpeed = 50f * 50f;
	/// <summary>
	/// With zero server velocity the speed terms in DoLateUpdate multiply to exactly one: 2500 *
	/// 169 * ExtrapolationFactor.
	/// </summary>
	private const float ExtrapolationFactor = 1f / (MaxExtrapolationSqrSpeed * MaxExtrapolationSqrVertSpeed);
	private const float MinSpeed = 0.05f;

	public static Vector3 unresponsiveGuard = new Vector3(0f, -8000f, 0f);

	private float _unresponsiveLatency = 3f;
	private Vector3 _unresponsivePosition = new Vector3(0f, -10000f, 0f);
	private float _moveVectorDamping = 7.5f;

	private bool _isResponsive;
	private bool _isRemoved;

	private Vector3 _serverPosition;
	private Vector3 _serverVelocity;

	private Rigidbody _rigidbody;
	private IMotion _motion;
	private IActorNetwork _actorNetwork;

	/// <summary>
	/// Every assignment runs OnResponsiveStateChange, even with an unchanged value; DoLateUpdate
	/// assigns only on transitions.
	/// </summary>
	private bool isResponsive
	{
		get { return _isResponsive; }
		set
		{
			_isResponsive = value;
			OnResponsiveStateChange(actor, value);
		}
	}

	public override void OnActorStart()
	{
		_rigidbody = (actor as IPhysical).rigidbody;
		_motion = Iface.FindIface<IMotion>(actor);

		_actorNetwork = Iface.FindIface<IActorNetwork>(actor);
		_actorNetwork.NetRoleChangedEvent += OnNetRoleChanged;

		// A role assigned before this subscription raised no event, so the handler is called here
		// with Uninitialized as the old role.
		NetRole netRole = _actorNetwork.netRole;
		if (netRole != NetRole.Uninitialized)
			OnNetRoleChanged(netRole, NetRole.Uninitialized, _actorNetwork);
	}

	public override void OnActorDeactivate()
	{
		UpdateQueue.RemoveFromLateUpdateQueue(this);
	}

	protected override void RemoveComponent()
	{
		UpdateQueue.RemoveFromLateUpdateQueue(this);

		_rigidbody = null;
		_motion = null;

		if (_actorNetwork != null)
		{
			_actorNetwork.NetRoleChangedEvent -= OnNetRoleChanged;
			_actorNetwork = null;
		}

		base.RemoveComponent();
	}

	ILateUpdatable ILateUpdatable.next { get; set; }
	ILateUpdatable ILateUpdatable.prev { get; set; }

	public void DoLateUpdate()
	{
		float latency = Time.time - _actorNetwork.ownerSerializedLocalTime;
		if (latency > _unresponsiveLatency)
		{
			// Handled once per silence. With server-side damage the actor is only stopped in
			// place; otherwise it is moved to _unresponsivePosition with zero velocity.
			if (isResponsive)
			{
				isResponsive = false;
				if (Game.Match.Match.instance.DamageCalculatedOnServer)
				{
					_rigidbody.velocity = Vector3.zero;
					_motion.speedFactor = 0f;
				}
				else
				{
					actor.root.position = _unresponsivePosition;
					_rigidbody.velocity = Vector3.zero;
				}
			}
		}
		else
		{
			if (!isResponsive)
			{
				// The first frame after recovering snaps to the received position instead of
				// blending.
				_rigidbody.MovePosition(_serverPosition);
				isResponsive = true;
			}
			else
			{
				Vector3 position = _rigidbody.position;
				Vector3 offset = _serverPosition - position;

				float maxTime = 0.1f;
				// Latency is clamped to ±0.1 s before extrapolating. Example at 0.1 with zero
				// velocity: lerpFactor is (0.5-0.1)*2 = 0.8 and the speed terms give 1, so the
				// target lies 0.08 s of server velocity past _serverPosition.
				latency = latency > maxTime ? maxTime : latency < -maxTime ? -maxTime : latency;

				if (latency < MaxSyncLatency)
				{
					float lerpFactor = (MaxSyncLatency - latency) * 2f;
					float sqrSpeed = _serverVelocity.x * _serverVelocity.x + _serverVelocity.z * _serverVelocity.z;
					latency *= (MaxExtrapolationSqrSpeed - sqrSpeed) * (MaxExtrapolationSqrVertSpeed - _serverVelocity.y) * ExtrapolationFactor * lerpFactor;

					offset.x += _serverVelocity.x * latency;
					offset.y += _serverVelocity.y * latency;
					offset.z += _serverVelocity.z * latency;
				}

				// Each frame covers 15% of the remaining gap in position and in velocity, so
				// corrections are spread over frames instead of jumping.
				_rigidbody.MovePosition(position + offset * PositionLerpFactor);
				_rigidbody.velocity += (_serverVelocity - _rigidbody.velocity) * VelocityLerpFactor;
			}
		}
	}

	protected virtual void OnNetRoleChanged(NetRole newRole, NetRole oldRole, IActorNetwork actorNetwork)
	{
		if (newRole == NetRole.RemoteControlled)
		{
			// Seeding from the current position keeps the first blend from pulling the actor
			// toward a stale or zero position.
			_serverPosition = _rigidbody.position;
			_serverVelocity = Vector3.zero;

			UpdateQueue.AddToLateUpdateQueue(this);
		}
		else
		{
			UpdateQueue.RemoveFromLateUpdateQueue(this);
		}
	}

	public virtual void NetworkSerialize(ref PhotonBitStream stream, PhotonMessageInfo info)
	{
		Vector3 position = _rigidbody.position;
		// Position components go out as the top 21, 22 and 21 bits of BitConverter32.ToUint, with
		// y keeping one bit more. NetworkDeserialize shifts them back, so the dropped low bits
		// return as zero. Field order and bit widths must match NetworkDeserialize exactly.
		stream.SendNext(BitConverter32.ToUint(position.x) >> 11, 21);
		stream.SendNext(BitConverter32.ToUint(position.y) >> 10, 22);
		stream.SendNext(BitConverter32.ToUint(position.z) >> 11, 21);
		
		Vector3 velocity = _rigidbody.velocity;
		
		Vector3 moveDir;
		
		float speedFactor = _motion.speedFactor;
		// Movement input is sent as direction times speedFactor, or zero below MinSpeed; direction
		// (0.6, 0.8) at speed 0.5 goes out as (0.3, 0.4).
		if (speedFactor < MinSpeed)
		{
			moveDir = Vector3.zero;
		}
		else
		{
			moveDir = _motion.moveDirection;
			moveDir.x *= speedFactor;
			moveDir.z *= speedFactor;
		}

		stream.SendNext(FloatConvert.ToUint(velocity.x, -64f, 0.0078125f, 13), 13);
		stream.SendNext(FloatConvert.ToUint(velocity.y, -64f, 0.0078125f, 12), 12);
		stream.SendNext(FloatConvert.ToUint(velocity.z, -64f, 0.0078125f, 13), 13);
		
		stream.SendNext(FloatConvert.ToUint(moveDir.x, -1f, 0.5f, 13), 13);
		stream.SendNext(FloatConvert.ToUint(moveDir.z, -1f, 0.5f, 13), 13);
	}

	public virtual void NetworkDeserialize(ref PhotonBitStream stream, PhotonMessageInfo info)
	{
		_serverPosition.x = BitConverter32.ToFloat(stream.RecieveNext(21) << 11);
		_serverPosition.y = BitConverter32.ToFloat(stream.RecieveNext(22) << 10);
		_serverPosition.z = BitConverter32.ToFloat(stream.RecieveNext(21) << 11);

		_serverVelocity.x = FloatConvert.FromUint(stream.RecieveNext(13), -64f, 128f, 13);
		_serverVelocity.y = FloatConvert.FromUint(stream.RecieveNext(12), -64f, 128f, 12);
		_serverVelocity.z = FloatConvert.FromUint(stream.RecieveNext(13), -64f, 128f, 13);

		Vector3 moveDir = new Vector3(FloatConvert.FromUint(stream.RecieveNext(13), -1f, 2f, 13), 0f, FloatConvert.FromUint(stream.RecieveNext(13), -1f, 2f, 13));
		float squareMagnitude = moveDir.x * moveDir.x + moveDir.z * moveDir.z;
		// The magnitude is split back out: (0.3, 0.4) becomes direction (0.6, 0.8) with speed 0.5
		// for Move, while anything under 0.05 stops the motion instead.
		if (squareMagnitude > 0.05f * 0.05f)
		{
			float mag = Mathf.Sqrt(squareMagnitude);

			float invLength = 1f / mag;
			moveDir.x *= invLength;
			moveDir.z *= invLength;

			_motion.Move(moveDir, mag, _moveVectorDamping);
		}
		else _motion.speedFactor = 0f;
	}

	private void OnResponsiveStateChange(IActor actor, bool active)
	{
		// Only when damage is computed on clients does responsiveness change team membership.
		// _isRemoved keeps removes and adds strictly alternating, so a first activation of a
		// never-removed actor adds nothing.
		if (!Game.Match.Match.instance.DamageCalculatedOnServer)
		{
			ITeamMember teamMember = actor as ITeamMember;
			int layer = (actor as Game.Actor.Actor).gameObject.layer;
			Team team = TeamManager.GetTeamWithLayer(layer);

			if (active && _isRemoved)
			{
				_isRemoved = false;
				team.Add(teamMember);
			}
			else if (!active && !_isRemoved)
			{
				_isRemoved = true;
				team.Remove(teamMember);
			}
		}

		ActorResponsiveStateChange.Invoke(actor, _isResponsive);
	}
}
