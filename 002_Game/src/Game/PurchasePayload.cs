namespace Game
{
	/// <summary>
	/// What a store purchase carries besides the product: the clanmate who gets it (empty: the
	/// buyer), the battle it was offered after and the screen it was bought from.
	/// </summary>
	public class PurchasePayload
	{
		public readonly string ClanmateId;
		public readonly string BattleId;
		public readonly string Source;

		public PurchasePayload(string clanmateId, string source) : this(clanmateId, string.Empty, source)
		{
		}

		public PurchasePayload(string clanmateId, string battleId, string source)
		{
			ClanmateId = clanmateId;
			BattleId = battleId;
			Source = source;
		}

		/// <summary>
		/// The payload as the store carries it, e.g. "clanmate=;battle=b1;source=popup".
		/// </summary>
		public override string ToString()
		{
			return string.Format("clanmate={0};battle={1};source={2}", ClanmateId, BattleId, Source);
		}
	}
}
