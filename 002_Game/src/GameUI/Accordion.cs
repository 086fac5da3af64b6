using System;
using UnityEngine;
using UnityEngine.UI;

namespace GameUI
{
	/// <summary>
	/// The squad and duel screens' tabs of the player list: one toggle a source (friends, clan,
	/// last battle, in PlayerList.FillingStrategy order); switching one on tells the screen.
	/// </summary>
	public class Accordion : MonoBehaviour
	{
		[SerializeField] private Toggle[] _buttons;

		public event Action<PlayerList.FillingStrategy> OnButtonToggled;

		private bool _switching;

		private void Awake()
		{
			for (int i = 0; i < _buttons.Length; i++)
			{
				int index = i;
				_buttons[i].onValueChanged.AddListener(isOn =>
				{
					if (isOn && !_switching)
						Toggled(index);
				});
			}
		}

		/// <summary>
		/// Switches this tab on (the others off) and tells the screen, even if it was on already.
		/// </summary>
		public void ForceToggleButton(int index, bool isOn)
		{
			_switching = true;
			_buttons[index].isOn = isOn;
			_switching = false;
			if (isOn)
				Toggled(index);
		}

		private void Toggled(int index)
		{
			_switching = true;
			for (int i = 0; i < _buttons.Length; i++)
				if (i != index)
					_buttons[i].isOn = false;
			_switching = false;
			if (OnButtonToggled != null)
				OnButtonToggled((PlayerList.FillingStrategy)index);
		}
	}
}
