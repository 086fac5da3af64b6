using System.Collections.Generic;
using BattleMechs.Client.Message.Popup;

namespace Game.Offers
{
	/// <summary>
	/// A server popup that shows offers: its message, the offers it names (by sourceIds, or the
	/// older offerIds) and how many of its windows are open now.
	/// </summary>
	public class Popup
	{
		public Popup(PopupMessage message, List<IOffer> offers)
		{
			Message = message;
			Offers = offers;
		}

		public PopupMessage Message { get; private set; }

		public string Id
		{
			get { return Message.id; }
		}

		/// <summary>
		/// The banner that picks the popup's prefab; null when the message has no art.
		/// </summary>
		public string BannerId
		{
			get { return Message.Art != null ? Message.Art.BannerId : null; }
		}

		public List<IOffer> Offers { get; private set; }

		/// <summary>
		/// The popup's windows shown now: raised by a window's show, lowered by its hide.
		/// </summary>
		public int ShownCount { get; set; }

		/// <summary>
		/// Marked once the player has seen it (the server is told too).
		/// </summary>
		public bool Read { get; set; }
	}
}
