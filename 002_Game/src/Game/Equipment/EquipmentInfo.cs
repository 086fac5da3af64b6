using UnityEngine;

namespace Game.Equipment
{
	/// <summary>
	/// An equipment's own info (IEquipmentInfo) for the hangar and the shop, on its configurator
	/// prefab (Equipment/Configs): its name and description keys, the slots it suits where the
	/// server's balance gives none, and what it asks of a mech's energy and weight.
	/// </summary>
	public class EquipmentInfo : MonoBehaviour, IEquipmentInfo
	{
		[SerializeField]
		private string _equipmentName;

		[SerializeField]
		private string _equipmentDesc;

		[SerializeField]
		private EquipmentFlags _suitFlags;

		[SerializeField]
		private float _energyRequirements;

		[SerializeField]
		private float _weightRequirements;

		public string GetEquipmentName()
		{
			return _equipmentName;
		}

		public string GetEquipmentDesc()
		{
			return _equipmentDesc;
		}

		public EquipmentFlags GetSuitFlags()
		{
			return _suitFlags;
		}

		public float GetEnergyRequirements()
		{
			return _energyRequirements;
		}

		public float GetWeightRequirements()
		{
			return _weightRequirements;
		}
	}
}
