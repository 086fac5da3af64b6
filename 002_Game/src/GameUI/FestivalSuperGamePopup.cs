/*
 * Loads the festival super game popup prefab and returns its component; Create neither parents nor
 * shows it.
 */
using Game.UI;
using UnityEngine;
using Solvovel.App.Components.Links.Common;
using Solvovel.App.Utils.Extensions;
using UI;
using Solvovel.App.Utils;
using Game.Core;
using Game.Localization;
using Game.Hud;
using BattleMechs.Client.Config;

namespace GameUI
{
    public class FestivalSuperGamePopup : Window
    {
        public static FestivalSuperGamePopup Create()
        {
            var ui = UIUtils.InstantinateElement("UI/Popups/FestivalSuperGamePopup").GetComponent<FestivalSuperGamePopup>();
            return ui;
        }
    }
}
