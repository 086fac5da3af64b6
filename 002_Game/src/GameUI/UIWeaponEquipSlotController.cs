using UnityEngine;
using UnityEngine.UI;

namespace GameUI
{
	/// <summary>
	/// A weapon slot on the hangar's equip slots part: the slot's index on the mech, its size
	/// (slotType) and the weapon in it, named on its label (empty for an empty slot).
	/// </summary>
	public class UIWeaponEquipSlotController : MonoBehaviour
	{
		public enum VisualSlotType
		{
			Light,
			Medium,
			Heavy
		}

		public VisualSlotType slotType;
		public int slotIdx;

		[SerializeField]
		private Text _weaponName;

		private EquipmentFullInfo _equipment;

		public EquipmentFullInfo equipment
		{
			get { return _equipment; }
			set
			{
				_equipment = value;
				if (_weaponName != null)
					_weaponName.text = value != null ? value.Name : string.Empty;
			}
		}

		public void SetVisible(bool visible)
		{
			gameObject.SetActive(visible);
		}
	}
}
