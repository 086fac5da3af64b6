/*
 * Displays one module slot: the module's icon and level, an empty state with plus and alarm icons,
 * a lock overlay with a localized required-level tooltip, and a grayscale disabled look. Clicks
 * are re-raised through OnClick with the button itself. SetModule must run before LockByMechLevel,
 * since the lock step reads the empty flag that SetModule stores. Both the lock and the disabled
 * state switch off the no-charge icon.
 */
using Game.Core;
using Game.Localization;
using GameLogic;
using GameUI;
using Solvovel.App.Components;
using Solvovel.App.Components.Links.Common;
using Solvovel.App.Utils.Extensions;
using Rollbar.DiagnosticsExt;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;
using BattleMechs.Client.Message;
using Debug = UnityEngine.Debug;

namespace MVCS.View.MechEquip
{
	public class ModuleSlotButton : MonoBehaviour, ISelectable
	{
		[SerializeField] private Button _btn;
		[SerializeField] private RawImage _moduleImage;
		[SerializeField] private GameObject _moduleIcon;
		[SerializeField] private Text _level;

		[SerializeField] private GameObject _alarmIcon;
		[SerializeField] private GameObject _noChargeIcon;
		[SerializeField] private GameObject _plusIcon;

		[SerializeField] private GameObject _lockedByMechBg;
		[SerializeField] private GameObject _unlockedByMechBg;
		[SerializeField] private GameObject _lockedByMechLevel;
		[SerializeField] private Text _lockedByMechLevelTooltip;

		[SerializeField, Header("Fields for disabled mode in mechs shop")] private ChangeIconById _bg;
		[SerializeField] private Image _levelBg;
		[SerializeField] private GameObject _moduleBg;
		[SerializeField] private Material _grayscaleMaterial;

		/// <summary>
		/// Set by SetEmptyState and read by LockByMechLevel, so that unlocking an empty slot does
		/// not reveal module art.
		/// </summary>
		private bool _isEmpty;

		public readonly Signal<ModuleSlotButton> OnClick = new Signal<ModuleSlotButton>();

		const string EnabledBgSpriteId = "Enabled";
		const string DisabledBgSpriteId = "Disabled";

		private const string RobotLevelRequiredKey = "modules/robot_lvl_req";
		
		public int SlotIndex { get; private set; }
		public IUpgradableItem Item { get; private set; }

		void Awake()
		{
			_btn.onClick.MapListener(() => OnClick.Dispatch(this));
		}

		public void SetSlotNumber(int slotNumber)
		{
			SlotIndex = slotNumber;
		}

		public void SetModule(MechItemMessage module)
		{
			// Re-shows a button that an earlier SetupSlots pass may have hidden with Hide.
			gameObject.TrySetActive(true);

			SetEmptyState(module == null);

			if (module == null)
			{
				Item = null;
				return;
			}

			// Item is replaced by the given module.
			var info = new ModuleFullInfo(module.typeId, module.level, 1);
			Item = info;
			_level.TrySetText(module.level.ToString());
			_moduleImage.GetComponent<RawImage>().texture = module.typeId.GetIconForModuleId();

			ChangeIconById.ChangeOrDisable(module.typeId, _moduleIcon);

			// The no-charge icon appears for an active module when the wallet's module-charge
			// count is below its activation cost: 2 charges against a cost of 3 shows it, while 3
			// charges do not.
			var hardCharge = MenuContext.Wallet.GetCurrencyCount(Price.CurrencyType.MODULE_CHARGE);

			var isEnoughCharge = hardCharge >= info.ActivationCostCharge.Count;

			_noChargeIcon.TrySetActive(info.IsModuleActive && !isEnoughCharge);
		}

		public void Hide()
		{
			gameObject.TrySetActive(false);
		}

		private void SetEmptyState(bool value)
		{
			_isEmpty = value;
			_moduleIcon.TrySetActive(!value);
			_moduleImage.TrySetActive(!value);
			_level.transform.parent.TrySetActive(!value);
			_alarmIcon.TrySetActive(value);
			_plusIcon.TrySetActive(value);
		}

		/// <summary>
		/// Also makes the button non-interactable while locked; the localized tooltip text is
		/// refreshed only when locking.
		/// </summary>
		public void LockByMechLevel(bool setLocked, int level)
		{
			if (setLocked)
				_lockedByMechLevelTooltip.TrySetText(Localization.LocalizeFormat(RobotLevelRequiredKey, level));

			_lockedByMechBg.TrySetActive(setLocked);
			_lockedByMechLevel.TrySetActive(setLocked);
			_btn.interactable = !setLocked;

			_unlockedByMechBg.TrySetActive(!setLocked);
			_moduleImage.TrySetActive(!setLocked && !_isEmpty);
			_moduleIcon.TrySetActive(!setLocked && !_isEmpty);
			_levelBg.TrySetActive(!setLocked && !_isEmpty);

			if (setLocked)
				_noChargeIcon.TrySetActive(false);
		}

		/// <summary>
		/// Swaps in the grayscale material for the image, the icon and the level background, or
		/// clears it with null, and picks the Enabled or Disabled background sprite by id; unlike
		/// locking, it leaves the button interactable.
		/// </summary>
		public void SetDisabled(bool value)
		{
			_moduleImage.material = value ? _grayscaleMaterial : null;
			_moduleIcon.GetComponent<Image>().material = value ? _grayscaleMaterial : null;
			_levelBg.material = value ? _grayscaleMaterial : null;

			ChangeIconById.ChangeOrDisable(value ? DisabledBgSpriteId : EnabledBgSpriteId, _bg.gameObject);

			_moduleBg.TrySetActive(!value);

			if (value)
				_noChargeIcon.TrySetActive(false);
		}

		public void SetSelection(bool isSelected)
		{
		}
	}
}
