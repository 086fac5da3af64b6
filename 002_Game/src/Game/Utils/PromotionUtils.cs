namespace Game.Utils
{
	/// <summary>
	/// Promotion of mechs and equipment to the next rank: whether the server allows it, and how a
	/// rank is shown in an item's name.
	/// </summary>
	public static class PromotionUtils
	{
		/// <summary>
		/// Name colours of ranks 1, 2, 3 ...; a rank past the end takes the last one.
		/// </summary>
		private static readonly string[] RankColors = { "#FFFFFF", "#8CE63C", "#3CA0E6", "#B45AE6", "#E6A03C" };

		public static bool IsItemPromotionEnabled
		{
			get { return Player.serverCustomParamsData != null && Player.serverCustomParamsData.ItemPromotionEnabled; }
		}

		public static string GetRankNameColorizedString(int rank, string name)
		{
			var index = rank < 1 ? 0 : rank > RankColors.Length ? RankColors.Length - 1 : rank - 1;
			return string.Format("<color={0}>{1}</color>", RankColors[index], name);
		}
	}
}
