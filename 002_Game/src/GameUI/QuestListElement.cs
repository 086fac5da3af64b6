namespace GameUI
{
	/// <summary>
	/// A row of the quest list.
	/// </summary>
	public class QuestListElement : BaseListElement
	{
		/// <summary>
		/// The currency a quest pays its reward in.
		/// </summary>
		public enum RewardType
		{
			Silver,
			Gold,
			RP
		}
	}
}
