namespace GameUI
{
	/// <summary>
	/// What a level-up row shows: a currency reward, a mech or an equipment item.
	/// </summary>
	public class LevelUpElementData
	{
		public Price Reward { get; private set; }

		public MechFullInfo Mech { get; private set; }

		public EquipmentFullInfo Equipment { get; private set; }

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
			return Reward != null || Mech != null || Equipment != null;
		}
	}
}
