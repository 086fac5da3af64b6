using Solvovel.App.Components.Links.Common;
using Solvovel.App.Utils.Extensions;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;

namespace MVCS.View.MechEquip
{
	/// <summary>
	/// A robot's weapon slot: the slot's type, the equipment in it (icon and level) or an empty
	/// mark. Clicks are sent with the button.
	/// </summary>
	public class EquipmentSlotButton : MonoBehaviour
	{
		[SerializeField] private Button _btn;
		[SerializeField] private int _slotIndex;
		[SerializeField] private GameObject _equipmentIcon;
		[SerializeField] private GameObject _slotTypeIcon;
		[SerializeField] private Text _level;
		[SerializeField] private GameObject _emptyIcon;
		[SerializeField] private Image _background;
		[SerializeField] private Material _grayscaleMaterial;

		public readonly Signal<EquipmentSlotButton> OnClick = new Signal<EquipmentSlotButton>();

		/// <summary>
		/// The robot's slot the button shows.
		/// </summary>
		public int SlotIndex { get { return _slotIndex; } }

		/// <summary>
		/// The equipment in the slot; null for an empty slot.
		/// </summary>
		public IUpgradableItem Item { get; private set; }

		private void Awake()
		{
			_btn.onClick.MapListener(() => OnClick.Dispatch(this));
		}

		public void Show()
		{
			gameObject.TrySetActive(true);
		}

		public void Hide()
		{
			gameObject.TrySetActive(false);
		}

		/// <summary>
		/// Null shows the slot empty.
		/// </summary>
		public void SetEquip(EquipmentFullInfo equipment)
		{
			Item = equipment;
			var isEmpty = equipment == null;
			_emptyIcon.TrySetActive(isEmpty);
			_equipmentIcon.TrySetActive(!isEmpty);
			_level.TrySetActive(!isEmpty);
			if (isEmpty)
				return;
			ChangeIconById.ChangeOrDisable(equipment.TypeId, _equipmentIcon);
			_level.TrySetText(equipment.DisplayLevel.ToString());
		}

		/// <summary>
		/// Shows the icon of the slot's type (its flag's name).
		/// </summary>
		public void SetSlotType(EquipmentFlags slotType)
		{
			ChangeIconById.Change(slotType.ToString(), _slotTypeIcon);
		}

		/// <summary>
		/// A disabled slot is grey and takes no clicks.
		/// </summary>
		public void SetDisabled(bool value)
		{
			_btn.May(x => x.interactable = !value);
			_background.May(x => x.material = value ? _grayscaleMaterial : null);
		}
	}
}
