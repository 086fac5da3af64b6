/*
 * One row of the active-buffs list. Setup fills in the personal and clan percentages and picks the
 * icon and tint from the buff kind's name.
 */
using System;
using BattleMechs.Client.Message.Buff;
using UnityEngine;
using UnityEngine.UI;
using WWR.UI.Components;

namespace GameUI
{
    public class ActiveBuffsListElement : MonoBehaviour
    {
        [SerializeField]
        private GameObject _icon;
        [SerializeField]
        private TintSwitcher _color;
        [SerializeField]
        private GameObject _personalPanel;
        [SerializeField]
        private Text _personalPercent;
        [SerializeField]
        private GameObject _clanPanel;
        [SerializeField]
        private Text _clanPercent;

        private const string PercentageFormat = "{0}%";

        public void Setup(ClientBuffInfo info)
        {
            // Only the magnitude is shown, so a Personal value of -15 displays as 15%.
            _personalPercent.text = string.Format(PercentageFormat, Math.Abs(info.Personal));
            // Each panel is hidden when its value is zero.
            _personalPanel.SetActive(info.Personal != 0);
            _clanPercent.text = string.Format(PercentageFormat, Math.Abs(info.Clan));
            _clanPanel.SetActive(info.Clan != 0);
            // The enum name of Kind is the lookup key for both the icon and the tint.
            ChangeIconById.Change(info.Kind.ToString(), _icon);
            _color.SetTint(info.Kind.ToString(), null);
        }
    }
}
