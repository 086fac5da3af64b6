/*
 * This test serializes the state of a locally controlled mech into a PhotonBitStream and reads it
 * into a remote-controlled mech. After one frame the remote is expected to share the owner's speed
 * factor, direction and position, and to raise one responsive event. An OfflineMatch is placed in
 * the scene, and Network gives each mech a fixed role. The static ActorResponsiveStateChange
 * handler is removed in finally so that it outlives this test.
 */
using System;
using Game.Actor;
using Game.ActorNetwork;
using Game.AnimActor;
using Game.Match;
using Game.Network;
using UnityEngine;
using Xunit;

namespace Tests.Abilities
{
	/// <summary>
	/// A remote mech follows the state its owner sends: it walks as the owner walks and is brought
	/// to the owner's position.
	/// </summary>
	public class NetMechDynamicsTests
	{
		private class OfflineMatch : SingleplayerMatch
		{
			/// <summary>
			/// The match reports itself as a single-player match.
			/// </summary>
			public override MatchType matchType
			{
				get { return MatchType.Single; }
			}
		}

		/// <summary>
		/// A mech's network part with a fixed role, whose owner last wrote at the time set.
		/// </summary>
		private class Network : MonoBehaviour, IActorNetwork
		{
			/// <summary>
			/// The role is set once when the mech is built. Handlers added to NetRoleChangedEvent
			/// are dropped, since the role never changes.
			/// </summary>
			public NetRole role;

			public NetRole netRole
			{
				get { return role; }
			}

			public event Action<NetRole, NetRole, IActorNetwork> NetRoleChangedEvent
			{
				add { }
				remove { }
			}

			public float ownerSerializedLocalTime { get; set; }

			public PhotonView photonView
			{
				// No PhotonView exists, so this always gives null.
				get { return null; }
			}
		}

		private static NetMechDynamics MakeMech(string name, NetRole role, out GameObject mech)
		{
			mech = new GameObject(name);
			mech.layer = Game.Utils.TeamLayerUtils.GetTeamLayer(0);
			var actor = mech.AddComponent<Mech>();
			mech.AddComponent<Rigidbody>();
			mech.AddComponent<AnimMotion>();
			mech.AddComponent<Network>().role = role;
			// NetMechDynamics is a plain object. Its actor is assigned before actor.Start.
			var dynamics = new NetMechDynamics { actor = actor };
			actor.Start();
			return dynamics;
		}

		[Fact]
		public void RemoteMechWalksAsTheOwnerAndComesToItsPlace()
		{
			EngineLoop.Reset();
			new GameObject("match").AddComponent<OfflineMatch>();
			var responsive = new System.Collections.Generic.List<bool>();
			Action<IActor, bool> onResponsive = (actor, active) => responsive.Add(active);
			NetMechDynamics.ActorResponsiveStateChange += onResponsive;
			try
			{
				GameObject owner;
				var ownerDynamics = MakeMech("owner", NetRole.LocalControlledOnline, out owner);
				owner.transform.position = new Vector3(100.5f, 20.25f, -30f);
				// The owner moves along +x with a speed factor of 0.5, which the remote must copy.
				owner.GetComponent<AnimMotion>().Move(Vector3.right, 0.5f, 1000f);
				// One frame passes so the owner's motion is in place before it is serialized.
				EngineLoop.RunFrames(1);

				GameObject remote;
				var remoteDynamics = MakeMech("remote", NetRole.RemoteControlled, out remote);
				var stream = new PhotonBitStream();
				// The same stream is written by the owner and then read by the remote.
				ownerDynamics.NetworkSerialize(ref stream, new PhotonMessageInfo());
				remoteDynamics.NetworkDeserialize(ref stream, new PhotonMessageInfo());
				// The received state is stamped with the current time.
				remote.GetComponent<Network>().ownerSerializedLocalTime = Time.time;
				EngineLoop.RunFrames(1);

				var motion = remote.GetComponent<AnimMotion>();
				Assert.True(Mathf.Abs(motion.speedFactor - 0.5f) < 0.001f);
				Assert.True(Vector3.Distance(Vector3.right, motion.moveDirection) < 0.01f);
				Assert.True(Vector3.Distance(owner.transform.position, remote.transform.position) < 0.01f);
				// Exactly one event, with true, is expected for the remote taking up the owner's
				// state.
				Assert.Equal(new[] { true }, responsive);
			}
			finally
			{
				NetMechDynamics.ActorResponsiveStateChange -= onResponsive;
			}
		}
	}
}
