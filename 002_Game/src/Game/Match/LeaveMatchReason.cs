namespace Game.Match
{
	/// <summary>
	/// Причины по которым выходят из матча
	/// </summary>
	public enum LeaveMatchReason
	{
		/// <summary>
		/// Ошибка подсоединения к серверу
		/// </summary>
		leave_from_connection,
		/// <summary>
		/// Не тот матч id.
		/// </summary>
		wrong_matchid,
		/// <summary>
		/// Матч окончен.
		/// </summary>
		match_finished,
		/// <summary>
		/// Leave из игрового UI необходим для сброса состояния матча
		/// </summary>
		leave_gameplayui,
		/// <summary>
		/// Leave server from pause ui
		/// </summary>
		leave_from_pauseui,
		/// <summary>
		/// Сообщение об окончании матча
		/// </summary>
		match_finish_message,
	}
}
