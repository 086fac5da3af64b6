// Stands in for Unity's ToggleGroup: at most one of its enabled toggles is on, and unless switching off is allowed the last one stays on.
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class ToggleGroup : UIBehaviour
	{
		[SerializeField]
		private bool _allowSwitchOff;
		[NonSerialized]
		private readonly List<Toggle> _toggles = new List<Toggle>();

		/// <summary>Whether the toggle that is on may be switched off, leaving none on.</summary>
		public bool allowSwitchOff
		{
			get { return _allowSwitchOff; }
			set { _allowSwitchOff = value; }
		}

		public bool AnyTogglesOn()
		{
			return _toggles.Exists(t => t.isOn);
		}

		internal void Register(Toggle toggle)
		{
			if (!_toggles.Contains(toggle))
				_toggles.Add(toggle);
		}

		internal void Unregister(Toggle toggle)
		{
			_toggles.Remove(toggle);
		}

		/// <summary>Switches off every other toggle of the group (each fires its event).</summary>
		internal void NotifyToggleOn(Toggle toggle)
		{
			foreach (var other in _toggles.ToArray())
			{
				if (other != toggle && other.isOn)
					other.isOn = false;
			}
		}

		internal bool CanSwitchOff(Toggle toggle)
		{
			return _allowSwitchOff || _toggles.Exists(t => t != toggle && t.isOn);
		}
	}
}
