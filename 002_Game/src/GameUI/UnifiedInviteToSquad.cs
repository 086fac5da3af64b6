using System;
using BattleMechs.Client.Api.V1.Clans;

namespace GameUI
{
	/// <summary>
	/// A squad invite as the invitation controllers show it, whichever mail brought it: who sent it,
	/// the squad, the master server to join it on and when it runs out. Inviter is filled in once
	/// the sender's profile is fetched.
	/// </summary>
	public class UnifiedInviteToSquad
	{
		public UnifiedInviteToSquad(string responsibleId, string squadId, string serverAddress, int serverPort, DateTime actualTo)
		{
			ResponsibleId = responsibleId;
			SquadId = squadId;
			ServerAddress = serverAddress;
			ServerPort = serverPort;
			ActualTo = actualTo;
		}

		public UnifiedInviteToSquad(string responsibleId, string serverAddress, int serverPort, DateTime actualTo, string squadId)
			: this(responsibleId, squadId, serverAddress, serverPort, actualTo)
		{
		}

		public string ResponsibleId { get; private set; }

		public string SquadId { get; private set; }

		public string ServerAddress { get; private set; }

		public int ServerPort { get; private set; }

		public DateTime ActualTo { get; private set; }

		/// <summary>
		/// An invite to a squad of the squads API (v2) names its squad, so it can be rejected on the
		/// server; an older invite has no squad id.
		/// </summary>
		public bool ApiV2
		{
			get { return !string.IsNullOrEmpty(SquadId); }
		}

		public PlayerProfile Inviter { get; set; }
	}
}
