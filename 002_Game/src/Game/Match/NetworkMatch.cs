using System;
using Game.Network;
using UnityEngine;

namespace Game.Match
{
	/// <summary>
	/// A match played in a Photon room on a game server: the matchmaking sets its game id, location
	/// and server address (and the local team) before it starts; at Start the subclass connects
	/// (Connect), the match starts once the room is joined and is left for the menu when the join
	/// fails; the player's mech enters once it has started, other players' actors come in through
	/// the RemoteInstantiate RPC.
	/// </summary>
	public abstract class NetworkMatch : Match, INetworkMatch, ITeamMatch
	{
		public string matchId;

		public string locationName;

		/// <summary>
		/// The player's number in the room it comes back to, or -1.
		/// </summary>
		protected int _actorNr = -1;

		public string serverAddress { get; set; }

		public string MatchId
		{
			get { return matchId; }
			set { matchId = value; }
		}

		public bool isConnected { get; private set; }

		public event Action ConnectedEvent;

		public NetworkMatchStats MatchStats { get; protected set; }

		protected override void Start()
		{
			base.Start();
			Connect();
		}

		/// <summary>
		/// Finds the server and joins the match's room, answering ConnectionFinished.
		/// </summary>
		protected abstract void Connect();

		/// <summary>
		/// The room's join answered: joined, the match is connected and starts; else it is left
		/// for the menu.
		/// </summary>
		protected void ConnectionFinished(NetworkManager.Result result)
		{
			if (result != NetworkManager.Result.Success)
			{
				LeaveMatch("Menu", -1, LeaveMatchReason.leave_from_connection);
				return;
			}

			if (PhotonNetwork.room != null && string.IsNullOrEmpty(serverAddress))
			{
				serverAddress = PhotonNetwork.ServerAddress;
			}
			ConnectionFinished();
			MatchStarted();
			// The player enters with the preset's first mech.
			if (Game.Actor.PlayerActor.instance == null)
			{
				SpawnPlayerMech(0);
			}
		}

		/// <summary>
		/// The match's room is joined: the match counts as connected and says so once.
		/// </summary>
		protected void ConnectionFinished()
		{
			if (isConnected)
			{
				return;
			}
			isConnected = true;
			if (ConnectedEvent != null)
			{
				ConnectedEvent();
			}
		}

		/// <summary>
		/// Another player's actor: the prefab at actorId, put on the team of that index.
		/// </summary>
		[RPC]
		protected virtual void RemoteInstantiate(string actorId, int viewID, int teamIndex, Vector3 position, Quaternion rotation, byte[] instantiateData, byte[] instantiateData2, string pointName)
		{
			InstantiateRemoteActor(actorId, viewID, Team.TeamManager.GetTeamWithIndex(teamIndex), position, rotation, instantiateData, instantiateData2);
		}

		/// <summary>
		/// Makes the remote actor from its prefab with the sender's view id and adds it to the team;
		/// null when there is no such prefab. The instantiate data are the sender's settings of the
		/// actor, read by its network part (NetMech, still out of the build): they are not read here.
		/// </summary>
		protected GameObject InstantiateRemoteActor(string actorId, int viewID, Team.Team team, Vector3 position, Quaternion rotation, byte[] instantiateData, byte[] instantiateData2)
		{
			var prefab = Resources.Load<GameObject>(actorId);
			if (prefab == null)
			{
				Debug.LogWarning("NetworkMatch: no actor prefab " + actorId);
				return null;
			}

			var actorObject = Instantiate(prefab, position, rotation);
			var view = actorObject.GetComponent<PhotonView>();
			if (view != null)
			{
				view.viewID = viewID;
			}
			var member = actorObject.GetComponent<Team.ITeamMember>();
			if (member != null && team != null)
			{
				team.Add(member);
			}
			return actorObject;
		}
	}
}
