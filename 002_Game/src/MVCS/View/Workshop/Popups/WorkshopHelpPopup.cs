using GameUI;

namespace MVCS.View.Workshop.Popups
{
	/// <summary>
	/// The workshop's rules, shown from the workshop screen's help button.
	/// </summary>
	public class WorkshopHelpPopup : Window
	{
		public static void Create() =>
			UIUtils.InstantinateElement("UI/Popups/Workshop/WorkshopHelpPopup", null);
	}
}
