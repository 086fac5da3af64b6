namespace GameUI
{
	/// <summary>
	/// What a level-up row shows: the level up with its money, a currency reward, a mech or an
	/// equipment item.
	/// </summary>
	public class LevelUpElementData
	{
		public Player.LevelUpInfo LevelUp { get; private set; }

		public Price Reward { get; private set; }

		public MechFullInfo Mech { get; private set; }

		public EquipmentFullInfo Equipment { get; private set; }

		public LevelUpElementData(Player.LevelUpInfo levelUp)
		{
			LevelUp = levelUp;
		}

		public LevelUpElementData(Price reward)
		{
			Reward = reward;
		}

		public LevelUpElementData(MechFullInfo mech)
		{
			Mech = mech;
		}

		public LevelUpElementData(EquipmentFullInfo equipment)
		{
			Equipment = equipment;
		}

		/// <summary>
		/// True when the row has something to show.
		/// </summary>
		public bool isValid()
		{
			return LevelUp != null || Reward != null || Mech != null || Equipment != null;
		}
	}
}
