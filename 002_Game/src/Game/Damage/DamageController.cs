using System;
using Game.Actor;
using Game.Common;
using UnityEngine;

namespace Game.Damage
{
	/// <summary>
	/// Keeps the HP of its owner (by default the actor on its root). Positive damage lowers HP and
	/// destructs at zero; negative damage heals up to maxHP and HealLimit.
	/// </summary>
	public class DamageController : MonoBehaviour, IDamageController
	{
		[SerializeField]
		private float _maxHP;

		[SerializeField]
		private bool _isShield;

		private static int _lastDamageProcessId;

		private object _owner;
		private float _hp;
		private float _healLimit = float.MaxValue;
		private bool _isDestructed;

		protected virtual void Awake()
		{
			_hp = _maxHP;
		}

		/// <summary>
		/// Until it is set, the owner is the actor on this object's root.
		/// </summary>
		public object owner
		{
			get { return _owner ?? (_owner = Iface.FindIface<IActor>(transform.root.gameObject)); }
			set { _owner = value; }
		}

		/// <summary>
		/// HP moves by the same amount as the maximum, so a full-health owner stays full.
		/// </summary>
		public float maxHP
		{
			get { return _maxHP; }
			set
			{
				_hp = Mathf.Clamp(_hp + value - _maxHP, 0f, value);
				_maxHP = value;
			}
		}

		public float HealLimit
		{
			get { return _healLimit; }
			set
			{
				_healLimit = value;
				if (HealLimitChanged != null)
				{
					HealLimitChanged(this, value);
				}
			}
		}

		public float hp
		{
			get { return _hp; }
		}

		/// <summary>
		/// HP as a part of the maximum, 0 to 1.
		/// </summary>
		public float health
		{
			get { return _maxHP > 0f ? _hp / _maxHP : 0f; }
		}

		public float damageScale { get; set; } = 1f;

		public float HealScale { get; set; } = 1f;

		public bool isDestructed
		{
			get { return _isDestructed; }
		}

		public int damageProcessId { get; set; }

		/// <summary>
		/// A new id for one burst of damage; ids count up from 1, so the hits of one burst share it.
		/// </summary>
		public static int GenDamageProcessId()
		{
			return ++_lastDamageProcessId;
		}

		public bool IsShield
		{
			get { return _isShield; }
		}

		public event Action<IDamageController, DamageInfo> WillHPChangeEvent;

		public event Action<IDamageController, DamageInfo> HPChangedEvent;

		public event Action<IDamageController, DamageInfo> Damaged;

		public event Action<IDamageController, DamageInfo> Healed;

		public event Action<IDamageController, float> HealLimitChanged;

		public event Action<IDamageController, DamageInfo> DestructedEvent;

		/// <summary>
		/// Applies a server-computed change as it is: no WillHPChangeEvent, no scales.
		/// </summary>
		public DamageResult InflictServerHpAffect(DamageInfo damageInfo)
		{
			if (damageInfo.damage < 0f)
			{
				return Heal(damageInfo, -damageInfo.damage);
			}

			return Damage(damageInfo, damageInfo.damage);
		}

		public DamageResult InflictServerDamage(DamageInfo damageInfo)
		{
			return Damage(damageInfo, Mathf.Abs(damageInfo.damage));
		}

		public DamageResult InflictServerHeal(DamageInfo healInfo)
		{
			return Heal(healInfo, Mathf.Abs(healInfo.damage));
		}

		/// <summary>
		/// WillHPChangeEvent handlers may change the amount first; the result is then scaled by
		/// damageScale or HealScale.
		/// </summary>
		public DamageResult AffectHp(DamageInfo damageInfo)
		{
			if (_isDestructed)
			{
				return DamageResult.Ignored;
			}

			if (WillHPChangeEvent != null)
			{
				WillHPChangeEvent(this, damageInfo);
			}

			if (damageInfo.damage < 0f)
			{
				return Heal(damageInfo, -damageInfo.damage * HealScale);
			}

			return Damage(damageInfo, damageInfo.damage * damageScale);
		}

		public void Destruct(DamageInfo damageInfo)
		{
			if (_isDestructed)
			{
				return;
			}

			_hp = 0f;
			_isDestructed = true;
			if (DestructedEvent != null)
			{
				DestructedEvent(this, damageInfo);
			}
		}

		private DamageResult Damage(DamageInfo damageInfo, float amount)
		{
			if (_isDestructed || amount <= 0f)
			{
				return DamageResult.Ignored;
			}

			_hp = Mathf.Max(0f, _hp - amount);
			if (HPChangedEvent != null)
			{
				HPChangedEvent(this, damageInfo);
			}

			if (Damaged != null)
			{
				Damaged(this, damageInfo);
			}

			if (_hp <= 0f)
			{
				Destruct(damageInfo);
				return DamageResult.Destructed;
			}

			return DamageResult.Damaged;
		}

		/// <summary>
		/// Heals up to the lower of maxHP and HealLimit; an owner already there is not healed.
		/// </summary>
		private DamageResult Heal(DamageInfo healInfo, float amount)
		{
			float limit = Mathf.Min(_maxHP, _healLimit);
			if (_isDestructed || amount <= 0f || limit <= _hp)
			{
				return DamageResult.Ignored;
			}

			_hp = Mathf.Min(limit, _hp + amount);
			if (HPChangedEvent != null)
			{
				HPChangedEvent(this, healInfo);
			}

			if (Healed != null)
			{
				Healed(this, healInfo);
			}

			return DamageResult.Healed;
		}
	}
}
