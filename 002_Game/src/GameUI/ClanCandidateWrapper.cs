namespace GameUI
{
	/// <summary>
	/// A player who may join a clan, with the clan's minimal league rating for candidates.
	/// </summary>
	public class ClanCandidateWrapper
	{
		public ClanCandidateWrapper(BattleMechs.Client.Api.V1.Players.Player candidate, int candidateMinimalRating)
		{
			Candidate = candidate;
			CandidateMinimalRating = candidateMinimalRating;
		}

		/// <summary>
		/// The player as a candidate of the clan.
		/// </summary>
		public ClanCandidateWrapper(BattleMechs.Client.Api.V1.Clans.Clan clan, BattleMechs.Client.Api.V1.Players.Player candidate)
		{
			Clan = clan;
			Candidate = candidate;
		}

		public BattleMechs.Client.Api.V1.Clans.Clan Clan { get; private set; }

		public BattleMechs.Client.Api.V1.Players.Player Candidate { get; private set; }

		public int CandidateMinimalRating { get; private set; }
	}
}
