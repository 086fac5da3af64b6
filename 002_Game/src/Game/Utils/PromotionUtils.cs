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

		/// <summary>
		/// How much stronger, in whole percent of its health, the mech gets at the next rank's top
		/// level; 0 when either balance is missing.
		/// </summary>
		public static int GetMechBonus(BattleMechs.Client.Message.balance.MechBalance current, BattleMechs.Client.Message.balance.MechBalance top)
		{
			return current == null || top == null ? 0 : PercentGain(current.HealthPoints, top.HealthPoints);
		}

		/// <summary>
		/// The same for an item, by the damage of a particle.
		/// </summary>
		public static int GetEquipBonus(BattleMechs.Client.Message.balance.EquipBalance current, BattleMechs.Client.Message.balance.EquipBalance top)
		{
			return current == null || top == null ? 0 : PercentGain(current.DamagePerParticle ?? 0, top.DamagePerParticle ?? 0);
		}

		private static int PercentGain(int from, int to)
		{
			return from <= 0 ? 0 : (int)System.Math.Round((to - from) * 100.0 / from);
		}
	}
}
