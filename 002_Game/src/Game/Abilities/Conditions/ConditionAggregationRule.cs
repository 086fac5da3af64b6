namespace Game.Abilities.Conditions
{
	/// <summary>
	/// Rule to calculate condition value from values of all included conditions
	/// </summary>
	public enum ConditionAggregationRule : byte
	{
		/// <summary>
		/// Condition is true if all conditions are true
		/// </summary>
		AllTrue,
		
		/// <summary>
		/// Condition is true if all conditions are false
		/// </summary>
		AllFalse,
		
		/// <summary>
		/// Condition is true if at least one of conditions is true
		/// </summary>
		AtLeastOneTrue,

		/// <summary>
		/// Condition is true if at least one of conditions is false
		/// </summary>
		AtLeastOneFalse
	}
}
