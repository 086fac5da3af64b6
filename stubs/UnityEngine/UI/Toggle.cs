// Stands in for Unity's UI Toggle: isOn fires onValueChanged when it changes; in a group, switching one on switches the others off.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class Toggle : Selectable, IPointerClickHandler
	{
		[Serializable]
		public class ToggleEvent : UnityEvent<bool>
		{
		}

		public ToggleEvent onValueChanged = new ToggleEvent();

		[SerializeField]
		private ToggleGroup _group;
		[SerializeField]
		private bool _isOn;

		/// <summary>The group this toggle belongs to; joining while on switches the group's other toggles off.</summary>
		public ToggleGroup group
		{
			get { return _group; }
			set
			{
				if (_group == value)
					return;
				bool active = IsActive();
				if (active && _group != null)
					_group.Unregister(this);
				_group = value;
				if (active && _group != null)
					Join();
			}
		}

		/// <summary>Fires onValueChanged when the value changes; a group that doesn't allow switching off keeps its last toggle on.</summary>
		public bool isOn
		{
			get { return _isOn; }
			set
			{
				if (_isOn == value)
					return;
				bool grouped = _group != null && IsActive();
				if (!value && grouped && !_group.CanSwitchOff(this))
					return;
				_isOn = value;
				if (value && grouped)
					_group.NotifyToggleOn(this);
				onValueChanged.Invoke(value);
			}
		}

		/// <summary>A left click on an active, interactable toggle flips it.</summary>
		public virtual void OnPointerClick(PointerEventData eventData)
		{
			if (eventData.button != PointerEventData.InputButton.Left || !IsActive() || !IsInteractable())
				return;
			isOn = !isOn;
		}

		protected override void OnEnable()
		{
			base.OnEnable();
			if (_group != null)
				Join();
		}

		protected override void OnDisable()
		{
			if (_group != null)
				_group.Unregister(this);
			base.OnDisable();
		}

		private void Join()
		{
			_group.Register(this);
			if (_isOn)
				_group.NotifyToggleOn(this);
		}
	}
}
