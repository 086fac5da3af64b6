/*
 * A Chat of type Duel whose history key is built from the duel id alone, so the static Clean can
 * reach that same history with no chat instance.
 */
using BattleMechs.Client.Api.V1.Communication;

namespace Game.Core
{
	/// <summary>
	/// The chat of the player's duel.
	/// </summary>
	public class DuelChat : Chat
	{
		private readonly string _duelId;

		public DuelChat(DuelChannel channel) : base(channel, ChatType.Duel)
		{
			_duelId = channel.DuelId;
		}

		protected override string HistoryKey
		{
			get { return Key(_duelId); }
		}

		public static void Clean(string duelId)
		{
			CleanHistory(Key(duelId));
		}

		private static string Key(string duelId)
		{
			return "DuelChat" + duelId;
		}
	}
}
