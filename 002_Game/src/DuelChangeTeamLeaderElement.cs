/*
 * One selectable row in a list of duel teammates. Create instantiates the row prefab and joins its
 * toggle to a ToggleGroup shared with the other rows. SetDuelSlot fills in the name and level from
 * the slot's profile and stores the selection callback. The callback receives the slot's PlayerId
 * whenever this row's toggle turns on. The row at index 0 starts on and reports itself right away,
 * so the caller has a selection even if the user never clicks.
 */
using System;
using Game.Core;
using Scripts.Utils;
using UnityEngine;
using UnityEngine.UI;
using static DuelSlot;

public class DuelChangeTeamLeaderElement : MonoBehaviour 
{
	[SerializeField]
	private Toggle _toggle;

	[SerializeField]
	private Image _background;

    [SerializeField]
    private Text _name;

    [SerializeField]
    private Text _level;

    private ToggleGroup _group;
    private DuelSlot _duelSlot;
    private Action<string> _onSelect;

    public static DuelChangeTeamLeaderElement Create(ToggleGroup group)
    {
        DuelChangeTeamLeaderElement elem = UIUtils.InstantinateElement("UI/ListElements/ChangeDuelTeamLeaderListElement").GetComponent<DuelChangeTeamLeaderElement>();
        elem._toggle.group = group;

        return elem;
    }

    public void SetDuelSlot(DuelSlot duelSlot, int index, Action<string> onSelect)
    {
        _duelSlot = duelSlot;
		// Indexes 0, 2, 4 get alpha 0.3 and indexes 1, 3, 5 get 0.5, so neighbouring rows
		// alternate in shade.
		SetTransparency(index % 2 == 0);
        
        _toggle.isOn = index == 0;

        _onSelect = onSelect;

        if (_duelSlot.Profile != null)
        {
            // A clan member shows as "[abbreviation] name"; without a clan only the player name is
            // shown.
            _name.text = _duelSlot.Profile.Clan != null ?
            string.Format("[{0}] {1}", _duelSlot.Profile.Clan.Details.Abbreviation, _duelSlot.Profile.Player.Name) :
            _duelSlot.Profile.Player.Name;

            _level.text = duelSlot.Profile.Player.Level.ToString();
        }

        if (_toggle.isOn)
        {
            _onSelect.SafeInvoke(_duelSlot.PlayerId);
        }
    }

    /// <summary>
    /// Only the turn-on transition reports. When the group switches the previous row off, the
    /// caller's selection is not cleared.
    /// </summary>
    public void OnToggledChange(bool state)
    {
        if (state)
        {
            _onSelect.SafeInvoke(_duelSlot.PlayerId);
        }
    }

	private void SetTransparency(bool odd)
	{
		_background.color = new Color(_background.color.r, _background.color.g, _background.color.b, odd ? 0.3f : 0.5f);
	}
}
