using System;
using Game.Damage;
using UnityEngine;

namespace Game.Weapon
{
	/// <summary>
	/// The shields of one tag that an actor carries. Health is the part of their HP left (0 to 1)
	/// over the shields still up; ShieldStateChanged fires whenever a shield's HP changes or it
	/// falls.
	/// </summary>
	public class EnergyShieldSystem : MonoBehaviour
	{
		[SerializeField]
		private string _shieldTag;

		[SerializeField]
		private DamageController[] _shields = new DamageController[0];

		public string ShieldTag
		{
			get { return _shieldTag; }
		}

		public int EnabledShieldsCount { get; private set; }

		public float Health { get; private set; }

		public event Action<EnergyShieldSystem> ShieldStateChanged;

		private void Awake()
		{
			foreach (DamageController shield in _shields)
			{
				shield.HPChangedEvent += OnShieldChanged;
				shield.DestructedEvent += OnShieldChanged;
			}

			Recount();
		}

		private void OnDestroy()
		{
			foreach (DamageController shield in _shields)
			{
				shield.HPChangedEvent -= OnShieldChanged;
				shield.DestructedEvent -= OnShieldChanged;
			}
		}

		private void OnShieldChanged(IDamageController shield, DamageInfo damageInfo)
		{
			Recount();
			if (ShieldStateChanged != null)
			{
				ShieldStateChanged(this);
			}
		}

		/// <summary>
		/// A shield is up while it is active and not destructed; with none up, Health is 0.
		/// </summary>
		private void Recount()
		{
			int count = 0;
			float hp = 0f;
			float maxHP = 0f;
			foreach (DamageController shield in _shields)
			{
				if (shield.isDestructed || !shield.gameObject.activeInHierarchy)
				{
					continue;
				}

				count++;
				hp += shield.hp;
				maxHP += shield.maxHP;
			}

			EnabledShieldsCount = count;
			Health = maxHP > 0f ? hp / maxHP : 0f;
		}
	}
}
