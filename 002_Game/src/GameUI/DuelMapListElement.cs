using System;
using UnityEngine;
using UnityEngine.UI;

namespace GameUI
{
	/// <summary>
	/// Row for one map in the duel preferences popup (null: no fixed map); its toggle, in the
	/// popup's group, starts on for the chosen map and reports the map and whether it is now
	/// chosen.
	/// </summary>
	public class DuelMapListElement : MonoBehaviour
	{
		private const string AnyMapLocKey = "duel/duelwindow_randommap";

		[SerializeField]
		private Toggle _toggle;

		[SerializeField]
		private Text _name;

		public string Map { get; private set; }

		public static DuelMapListElement Create(string map, bool isOn, ToggleGroup group, Action<string, bool> onValueChanged)
		{
			DuelMapListElement element = UIUtils.InstantinateElement("UI/ListElements/DuelMapListElement").GetComponent<DuelMapListElement>();
			element.Map = map;
			element._name.text = map ?? Game.Localization.Localization.GetText(AnyMapLocKey, false);
			element._toggle.group = group;
			element._toggle.isOn = isOn;
			element._toggle.onValueChanged.AddListener(state => onValueChanged(map, state));
			return element;
		}
	}
}
