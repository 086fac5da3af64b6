/*
 * A Chat of type Squad whose history key comes from the squad id alone, so the static Clean can
 * hand CleanHistory that same key knowing only the id.
 */
using BattleMechs.Client.Api.V1.Communication;

namespace Game.Core
{
	/// <summary>
	/// The chat of the player's squad.
	/// </summary>
	public class SquadChat : Chat
	{
		private readonly string _squadId;

		public SquadChat(SquadChannel channel) : base(channel, ChatType.Squad)
		{
			_squadId = channel.SquadId;
		}

		protected override string HistoryKey
		{
			get { return Key(_squadId); }
		}

		public static void Clean(string squadId)
		{
			CleanHistory(Key(squadId));
		}

		private static string Key(string squadId)
		{
			return "SquadChat" + squadId;
		}
	}
}
