namespace Game.Weapon
{
	/// <summary>
	/// Shots still scheduled for a weapon and the server time of the schedule.
	/// </summary>
	public struct Shots
	{
		public int count;
		public int serverShotTime;
	}
}
