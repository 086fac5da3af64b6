using GameUI;

namespace MVCS.View.Workshop.Popups
{
	/// <summary>
	/// The workshop's rules, shown from the workshop screen's help button; the conversion's, from
	/// the conversion screen's.
	/// </summary>
	public class WorkshopHelpPopup : Window
	{
		public static void Create() =>
			UIUtils.InstantinateElement("UI/Popups/Workshop/WorkshopHelpPopup", null);

		public static void CreateConversionPopup() =>
			UIUtils.InstantinateElement("UI/Popups/Workshop/ConversionHelpPopup", null);
	}
}
