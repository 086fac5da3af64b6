using System;
using BattleMechs.Client.Api.V1.Matchmaking2;
using UnityEngine;
using UnityEngine.UI;

namespace GameUI
{
	/// <summary>
	/// Row for one game mode in the duel preferences popup (null: no fixed mode); its toggle,
	/// in the popup's group, reports the mode and whether it is now chosen.
	/// </summary>
	public class DuelModeListElement : MonoBehaviour
	{
		private const string AnyModeLocKey = "duel/duelwindow_randommode";

		[SerializeField]
		private Toggle _toggle;

		[SerializeField]
		private Text _name;

		public GameMode? Mode { get; private set; }

		public static DuelModeListElement Create(GameMode? mode, ToggleGroup group, Action<GameMode?, bool> onValueChanged)
		{
			DuelModeListElement element = UIUtils.InstantinateElement("UI/ListElements/DuelModeListElement").GetComponent<DuelModeListElement>();
			element.Mode = mode;
			element._name.text = mode.HasValue ? mode.Value.ToString() : Game.Localization.Localization.GetText(AnyModeLocKey, false);
			element._toggle.group = group;
			element._toggle.onValueChanged.AddListener(state => onValueChanged(mode, state));
			return element;
		}
	}
}
