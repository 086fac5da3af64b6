/*
 * Shows four formatted numbers, regular and premium SC and XP, with accept and decline actions.
 * Create loads the prefab, shows it with the onShow action, binds the actions and then fills the
 * texts.
 */
using System;
using ClientCommon;
using ClientCommon.DataStructures;
using ClientCommon.Utils;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using BattleMechs.Client;
using BattleMechs.Client.Message;
using BattleMechs.Client.Message.Battle;
using Game.Localization;
using I2.Loc;
using PhotonView = Photon.PhotonView;

namespace GameUI
{
    public class PromtPremPopup : BasePopupWindow
    {
        public Text regSCText;
        public Text regXPText;
        public Text premSCText;
        public Text premXPText;

        public static PromtPremPopup Create(Action onShow, Action onOkAction, Action onNOkAction, int regSC, int regXP, int premSC, int premXP)
        {
            PromtPremPopup screen = null;
            if (CoreGameUI.LoadUIScreenPart(ref screen, "UI/Popups/PremiumPromtPopup"))
            {
                screen.Show(onShow);
                // onNOkAction is bound twice, filling Bind's last two slots with the same decline
                // action.
                screen.Bind(onOkAction, onNOkAction, onNOkAction);
                screen.SetValues(regSC, regXP, premSC, premXP);
                // Marks the popup unmanaged, and every creation logs this as an error with the
                // popup's name.
                screen._isManaged = false;
                Debug.LogError("Using unmanaged popup = " + screen.name);
            }

            return screen;
        }

        public void SetValues(int regSC, int regXP, int premSC, int premXP)
        {
            regSCText.text = UIUtils.GetFormatedStringForBigValues(regSC);
            regXPText.text = UIUtils.GetFormatedStringForBigValues(regXP);
            premSCText.text = UIUtils.GetFormatedStringForBigValues(premSC);
            premXPText.text = UIUtils.GetFormatedStringForBigValues(premXP);
        }

    }
}
