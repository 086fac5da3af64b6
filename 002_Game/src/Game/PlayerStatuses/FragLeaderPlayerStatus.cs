namespace Game.PlayerStatuses
{
	/// <summary>
	/// A top place in the match's frag table: the place (1 = leader) and the frags behind it.
	/// </summary>
	public class FragLeaderPlayerStatus : IPlayerStatus
	{
		public FragLeaderPlayerStatus(int place, int frags, uint activeTo)
		{
			Place = place;
			Frags = frags;
			ActiveTo = activeTo;
		}

		public PlayerStatusType Type { get { return PlayerStatusType.FragLeader; } }

		public uint ActiveTo { get; private set; }

		public int Place { get; private set; }

		public int Frags { get; private set; }
	}
}
