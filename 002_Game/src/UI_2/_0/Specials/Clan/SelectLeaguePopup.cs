/*
 * League-selection popup returned to callers as a promise of a league string. Create instantiates
 * the prefab and gives it a fresh promise. It preselects the starting division's league in the
 * LeagueSelection variable and returns the promise. The list data group is looked up through the
 * link "#dataGroup" on each access. OK dispatches OkButtonClick before base handling.
 */
using BattleMechs.Client;
using BattleMechs.Client.Api.V1.LeagueInternals;
using BattleMechs.Client.Api.V1.Leagues;
using BattleMechs.Client.Message;
using Game;
using Game.Core;
using Game.Localization;
using Solvovel.App.Components.Links.Common;
using Solvovel.App.Utils.DisposableManagement;
using GameUI;
using RSG;
using strange.extensions.context.impl;
using strange.extensions.mediation;
using strange.extensions.signal.impl;
using Scripts.Utils;
using UI_2._0.Specials.Storage;
using UnityEngine;
using UnityEngine.UI;

namespace UI_2._0.Specials.Clan
{
    public class SelectLeaguePopup : WindowLinkView
    {
        public Signal OkButtonClick = new Signal();
        /// <summary>
        /// Create replaces this initial instance, so callers hold the promise made in Create.
        /// </summary>
        public Promise<string> SelectLeagueResult = new Promise<string>();
        
        /// <summary>
        /// Not cached: every read performs the link lookup again.
        /// </summary>
        public LeagueSelectionDataGroup ListContainerDataGroup { get { return @_.RequireLinks<LeagueSelectionDataGroup>("#dataGroup"); } }
        public StringVariable LeagueSelection;

        const string PrefabPath = "UI/Popups/SelectLeaguePopup";

        public static Promise<string> Create(DivisionInfo startSelection)
        {
            var popup = UIUtils.InstantinateElement(PrefabPath, null).GetComponent<SelectLeaguePopup>();
            popup.SelectLeagueResult = new Promise<string>();
            // startSelection must be non-null, and LeagueSelection must already be assigned on the
            // prefab, since it is dereferenced here.
            popup.LeagueSelection.Value = startSelection.League;
            return popup.SelectLeagueResult;
        }

        public override void OnOKButtonClick()
        {
            // Listeners are notified before the base window's own OK handling runs.
            OkButtonClick.Dispatch();
            base.OnOKButtonClick();
        }

    }
}
