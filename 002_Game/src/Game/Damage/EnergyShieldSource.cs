using UnityEngine;

namespace Game.Damage
{
	/// <summary>
	/// An equipment prefab's energy shield: its full HP and how much it restores per second.
	/// </summary>
	public class EnergyShieldSource : MonoBehaviour
	{
		[SerializeField]
		private float _maxHp;

		[SerializeField]
		private float _restoreRate;

		public float MaxHp
		{
			get { return _maxHp; }
		}

		public float RestoreRate
		{
			get { return _restoreRate; }
		}
	}
}
