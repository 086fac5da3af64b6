/*
 * Shows a mech's passive and active module slots on two fixed arrays of slot buttons, and
 * re-raises any slot click through OnSelect. SetMech fetches each slot type's modules, and
 * SetupSlots fills the buttons in order, locking those whose unlock level exceeds the mech's level
 * product and hiding the surplus buttons. Lock and SetDisabled then act on the whole widget.
 */
using BattleMechs.Client.Message;
using MVCS.Model;
using Solvovel.App.Utils;
using Solvovel.App.Utils.DisposableManagement;
using Solvovel.App.Utils.Extensions;
using strange.extensions.signal.impl;
using UnityEngine;

namespace MVCS.View.MechEquip
{
	public class MechModulesWidget : MonoBehaviour
	{
		[SerializeField] private ModuleSlotButton[] _passiveButtons;
		[SerializeField] private ModuleSlotButton[] _activeButtons;
		[SerializeField] private GameObject _lock;
		[SerializeField] private GameObject _modulesContainer;

		public Signal<ModuleSlotButton> OnSelect = new Signal<ModuleSlotButton>();

		private MechShopMode _mode;

		/// <summary>
		/// Forwards every slot button's click to OnSelect; the subscriptions are tied to this
		/// widget and released by DisposeBy in OnDestroy.
		/// </summary>
		void Awake()
		{
			foreach (var passiveButton in _passiveButtons)
				passiveButton.OnClick.MapListener(OnModuleSelect).DisposeWith(this);

			foreach (var activeButton in _activeButtons)
				activeButton.OnClick.MapListener(OnModuleSelect).DisposeWith(this);
		}

		void OnDestroy()
		{
			this.DisposeBy();
		}

		private void OnModuleSelect(ModuleSlotButton slotButton)
		{
			OnSelect.Dispatch(slotButton);
		}

		public void SetMech(MechFullInfo mech, MechShopMode mode)
		{
			if (mech == null)
				return;

			_mode = mode;

			// Module unlock levels are compared with rank times display level: rank 2 at level 5
			// gives 10, so a slot that unlocks at 12 stays locked.
			int mechLevelForModule = mech.Rank * mech.DisplayLevel;

			var passiveModules = mech.GetModulesByType(ModuleSlotType.PASSIVE, mode != MechShopMode.Depot);
			SetupSlots(passiveModules, _passiveButtons, mechLevelForModule);

			var activeModules = mech.GetModulesByType(ModuleSlotType.ACTIVE, mode != MechShopMode.Depot);
			SetupSlots(activeModules, _activeButtons, mechLevelForModule);
		}

		/// <summary>
		/// Slot i goes to buttons[i], so slots must not outnumber buttons. SetModule runs before
		/// LockByMechLevel because the lock step reads the empty state that SetModule sets.
		/// </summary>
		private void SetupSlots(System.Collections.Generic.List<MechFullInfo.ModuleSlotInfo> slots, ModuleSlotButton[] buttons, int mechLevelForModule)
		{
			int i;
			for (i = 0; i < slots.Count; i++)
			{
				var button = buttons[i];
				var slotInfo = slots[i];

				button.SetSlotNumber(slotInfo.SlotNumber);
				button.SetModule(slotInfo.Module);

				bool isLocked = slotInfo.UnlockLevel > mechLevelForModule;

				button.LockByMechLevel(isLocked, slotInfo.UnlockLevel);
				button.SetDisabled(isLocked || _mode == MechShopMode.Shop);
			}

			for (; i < buttons.Length; i++)
				buttons[i].Hide();
		}

		public void Lock()
		{
			_lock.TrySetActive(true);
			_modulesContainer.TrySetActive(false);
		}

		public void SetDisabled(bool value)
		{
			foreach (var pasiveButton in _passiveButtons)
				pasiveButton.SetDisabled(value);

			foreach (var activeButton in _activeButtons)
				activeButton.SetDisabled(value);
		}
	}
}
