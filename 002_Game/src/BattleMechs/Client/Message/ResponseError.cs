using System.Xml.Serialization;

namespace BattleMechs.Client.Message
{
	/// <summary>
	/// Values are implicit from zero up to NO_NEXT_LEVEL, so UNKNOWN is 0 and
	/// UPGRADES_COUNT_EXCEEDED is 9; inserting or reordering members above 10 shifts them and
	/// breaks decoding of numeric codes.
	/// </summary>
	public enum ResponseError 
	{
		/// <summary>
		/// Неопределенная ошибка
		/// </summary>
		UNKNOWN,

		/// <summary>
		/// Не найдено
		/// </summary>
		NOT_FOUND,

		/// <summary>
		/// Нет прав на выполнение действия
		/// </summary>
		NOT_AUTHORIZED,

		/// <summary>
		/// Неверный аргумент в запросе
		/// </summary>
		WRONG_ARGUMENT,

		/// <summary>
		/// Версия игры устарела
		/// </summary>
		OLD_VERSION,

		/// <summary>
		/// Денег не хватает
		/// </summary>		
		NOT_ENOUGH_MONEY,

		/// <summary>
		/// Время на подачу лога закончено
		/// </summary>
		LOG_SUBMISSION_TIME_EXCEEDED,

		/// <summary>
		/// Бой еще не просчитан
		/// </summary>
		BATTLE_NOT_YET_CALCULATED,
		
		/// <summary>
		/// Предмет уже прокачивается
		/// </summary>
		ALREADY_IN_UPGRADE,
		
		/// <summary>
		/// Предмет не надо прокачивать, он уже и так максимальный
		/// </summary>
		UPGRADES_COUNT_EXCEEDED,
		
		/// <summary>
		/// Нет следующего уровня
		/// </summary>		
		NO_NEXT_LEVEL = 10,
		
		/// <summary>
		/// Подписки нет, обновить не получится
		/// </summary>
		NO_SUCH_SUBSCRIPTION,

		/// <summary>
		/// Еще не прошло достаточно времени
		/// </summary>
		NOT_ENOUGH_TIME_ELAPSED,

		/// <summary>
		/// Попытка бесплатного ремонта, а количество сделанных бесплатных ремонтов на сегодня уже достигнуто
		/// </summary>
		NOT_ENOUGH_FREE_REPAIRS,

		/// <summary>
		/// Меха сломан, его нельзя выставлять в бой
		/// </summary>
		MECH_BROKEN,
		
		/// <summary>
		/// Игрок не того уровня для успешной подачи лога
		/// </summary>
		PLAYER_LEVEL_LOWER = 15,
		
		/// <summary>
		/// Меха не того уровня
		/// </summary>
		MECH_LEVEL_LOWER = 16,
		
		/// <summary>
		/// Нет такого слота
		/// </summary>
		NO_SUCH_SLOT_NUMBER = 17,

		/// <summary>
		/// Несовпадение подписи
		/// </summary>
		SIGNATURE_MISMATCH = 18,

		/// <summary>
		/// Повторите попытку позже
		/// </summary>
		RETRY_LATER = 19,
		
		/// <summary>
		/// Уже прикреплено
		/// </summary>
		ALREADY_ATTACHED = 20,

		/// <summary>
		/// Действие уже было выполнено
		/// </summary>
		ALREADY_DONE = 21,

		/// <summary>
		/// Действие в данный момент запрещено
		/// </summary>
		FORBIDDEN = 22,

		/// <summary>
		/// Проводятся тех. работы
		/// </summary>
		MAINTENANCE = 23,

		/// <summary>
		/// Аккаунт заблокирован
		/// </summary>
		ACCOUNT_SUSPENDED = 24,

		/// <summary>
		/// Объект находится в неверном состоянии для выполнения данного действия
		/// </summary>
		WRONG_STATE = 25
	}
	
	/// <summary>
	/// XmlRoot on an enum names the element when serialized alone; member names are the XML text,
	/// so renaming a member changes the wire value.
	/// </summary>
	[XmlRoot("store")]
	public enum Store {
		APPLE,

		GOOGLE,

		/// <summary>
		/// UNDEFINED is last, not default; a default Store value is APPLE.
		/// </summary>
		UNDEFINED
	}
	
	[XmlRoot("upgradeType")]
	public enum UpgradeType {
		MECH,
		
		EQUIPMENT,
		
		SYSTEM
	}
}
