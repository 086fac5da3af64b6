using BattleMechs.Client.Api.V1.Players;

namespace GameUI
{
	/// <summary>
	/// A player who may join a clan, with the clan's minimal league rating for candidates.
	/// </summary>
	public class ClanCandidateWrapper
	{
		public ClanCandidateWrapper(Player candidate, int candidateMinimalRating)
		{
			Candidate = candidate;
			CandidateMinimalRating = candidateMinimalRating;
		}

		public Player Candidate { get; private set; }

		public int CandidateMinimalRating { get; private set; }
	}
}
