namespace Game.Mail
{
	/// <summary>
	/// Состояние юзера по отношению к клану
	/// используется для того чтобы отличать выход из клана и 
	/// присоединение к другому клану
	/// </summary>
	public enum MyClanState
	{
		/// <summary>
		/// Получил клан
		/// </summary>
		GotClan,
		/// <summary>
		/// Потерял клан
		/// </summary>
		LeftClan,
	}
}
