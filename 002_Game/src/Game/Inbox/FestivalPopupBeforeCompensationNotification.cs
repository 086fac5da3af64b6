using GameUI;

namespace Game.Inbox
{
	/// <summary>
	/// A finished festival whose unspent currency is compensated: the festival, the history record
	/// of its compensation and the currency left.
	/// </summary>
	public class FestivalPopupBeforeCompensationNotification : FestivalPopupNotification
	{
		public FestivalPopupBeforeCompensationNotification(string id, string historyId, long currencyValue)
			: base(FestivalPopupMode.Finish)
		{
			Id = id;
			HistoryId = historyId;
			CurrencyValue = currencyValue;
		}

		public string Id { get; private set; }

		public string HistoryId { get; private set; }

		public long CurrencyValue { get; private set; }
	}
}
