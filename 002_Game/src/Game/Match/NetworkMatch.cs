using System;

namespace Game.Match
{
	/// <summary>
	/// A match played on a game server: the matchmaking sets its game id, location and server
	/// address (and the local team) before it starts; at Start it connects (Connect, the
	/// subclass's way), and ConnectionFinished tells it is in.
	/// </summary>
	public abstract class NetworkMatch : Match, INetworkMatch, ITeamMatch
	{
		public string matchId;

		public string locationName;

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

		protected abstract void Connect();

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
	}
}
