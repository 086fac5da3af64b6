using BattleMechs.Common;
using ExitGames.Client.Photon;
using Game.Network;

namespace Game.Mail.DuelMailMessages
{
	/// <summary>
	/// Причина кика с сервера дуэли
	/// </summary>
	public enum KickReason
	{
		/// <summary>
		/// К нам приконнектился другой пир, сообща что у него таакие же данные как у нас
		/// когда мы привезли свои данные. После этого мы принимая сообщение о
		/// присоединении другого пира, дисконнектим нашего предыдущего оппонента
		/// и коннектимся с тем пиром от которого получили сообщение.
		/// </summary>
		ByOtherPeer,
		/// <summary>
		/// Кикаем того кто раньше нас попал на сервер
		/// все просто.
		/// </summary>
		ByLeader
	}
}
