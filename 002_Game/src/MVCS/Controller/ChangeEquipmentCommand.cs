using GameUI;
using MVCS.Services;
using Solvovel.App.MVCS.Commands;
using Zenject;

namespace MVCS.Controller
{
	/// <summary>
	/// Opens the weapon list for a robot's slot (ChangeEquipmentSignal): the slot, its robot the
	/// garage's selected one when the signal names none, is handed to the list's mediator through
	/// the shared slot info (ChangingSlot) before the list's screen is shown.
	/// </summary>
	public class ChangeEquipmentCommand : ICommand
	{
		/// <summary>
		/// The id of the shared slot info that the weapon list shows.
		/// </summary>
		public const string ChangingSlot = "ChangeEquipment.ChangingSlot";

		[Inject]
		private EquipmentSlotInfo _slot;

		[Inject(Id = ChangingSlot)]
		private EquipmentSlotInfo _changing;

		[Inject]
		private IScreenManager _screenManager;

		public void Execute()
		{
			_changing.Mech = _slot.Mech ?? Game.Core.MenuContext.CoreGameUI.GarageSelectedMech;
			_changing.SlotId = _slot.SlotId;
			_screenManager.ShowScreen(ScreensManager.Screens.WeaponEquipment);
		}
	}
}
