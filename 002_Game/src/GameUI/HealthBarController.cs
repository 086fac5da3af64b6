using Game.Damage;
using UnityEngine;
using UnityEngine.UI;

namespace GameUI
{
	/// <summary>
	/// Fills a bar with the hp share of the damage controller it is given; with none, or once that
	/// controller is destructed, the bar is hidden.
	/// </summary>
	public class HealthBarController : MonoBehaviour
	{
		[SerializeField] Image _fill;
		[SerializeField] GameObject _root;

		IDamageController _damageController;

		public void SetDamageController(IDamageController damageController)
		{
			if (_damageController == damageController)
			{
				return;
			}
			Unsubscribe();
			_damageController = damageController;
			if (_damageController != null)
			{
				_damageController.HPChangedEvent += OnHPChanged;
				_damageController.DestructedEvent += OnHPChanged;
			}
			UpdateView();
		}

		void OnDestroy()
		{
			Unsubscribe();
		}

		void Unsubscribe()
		{
			if (_damageController != null)
			{
				_damageController.HPChangedEvent -= OnHPChanged;
				_damageController.DestructedEvent -= OnHPChanged;
			}
		}

		void OnHPChanged(IDamageController damageController, DamageInfo damageInfo)
		{
			UpdateView();
		}

		void UpdateView()
		{
			var visible = _damageController != null && !_damageController.isDestructed;
			var root = _root != null ? _root : gameObject;
			root.SetActive(visible);
			if (visible && _fill != null)
			{
				var maxHP = _damageController.maxHP;
				_fill.fillAmount = maxHP > 0f ? Mathf.Clamp01(_damageController.hp / maxHP) : 0f;
			}
		}
	}
}
