/*
 * Hosts three tab panels (my, friends, top) and shows at most one of them at a time. On show it
 * opens the My panel, listens for tab selection, disables every tab and requests the divisions
 * list. The tabs are enabled only after that request succeeds. A failure shows an error popup that
 * is wired to the back handler. On hide it releases the request, stops listening and resets the
 * mode.
 */
using BattleMechs.Client;
using BattleMechs.Client.Api.V1.Leagues;
using Game.Core;
using Scripts.Utils;
using UI_2._0.General.TabButtons;
using UnityEngine;
using UnityEngine.Events;

namespace GameUI
{
    public class LeagueScreenPart : BaseUIScreenPart
    {
        [Header("Screen Tabs")]
        [SerializeField] private BaseUIScreenPart _myPanel;
        [SerializeField] private BaseUIScreenPart _friendsPanel;
        [SerializeField] private BaseUIScreenPart _topPanel;

        [SerializeField] private TabsWidget _modeTabController;
        
        /// <summary>
        /// The values double as tab indices in the tabs widget. None means no panel is chosen, so
        /// the first SetMode with a real mode always passes the equality check.
        /// </summary>
        private enum ScreenMode
        {
            None = -1,
            My = 0,
            Friends,
            Top
        }

        private Holder _getDivisionsHolder;

        private ScreenMode _screenMode = ScreenMode.None;

        protected override void OnShowActions()
        {
            base.OnShowActions();

            SetMode(ScreenMode.My);
            Subscribe();
            // The tabs stay disabled until the divisions arrive, so the user cannot switch panels
            // before league data is loaded.
            DisableAllTabs();
            _getDivisionsHolder = MenuContext.LeagueManager.GetDivisions(GetDivisionsListSuccess, GetDivisionsListFail);
        }

        protected override void OnHideActions()
        {
            _getDivisionsHolder.SafeRelease();
            Unsubscribe();
            // The tabs are hidden with the screen, so the next show shows and loads My again.
            _myPanel.Hide();
            _friendsPanel.Hide();
            _topPanel.Hide();
            _screenMode = ScreenMode.None;
            base.OnHideActions();
        }

        private void Subscribe()
        {
            _modeTabController.OnTabSelected.AddListener(OnTabChanged);
        }

        private void Unsubscribe()
        {
            _modeTabController.OnTabSelected.RemoveListener(OnTabChanged);
        }

        private void GetDivisionsListSuccess(DivisionsConfig divisions)
        {
            EnableAllTabs();
            // Selecting My after SetMode(My) has already run in OnShowActions does no harm. If the
            // selection reaches OnTabChanged, SetMode returns early because the mode is already
            // My.
            _modeTabController.SelectTab((int)ScreenMode.My);
        }

        private void DisableAllTabs()
        {
            _modeTabController.DisableTab((int)ScreenMode.My);
            _modeTabController.DisableTab((int)ScreenMode.Friends); 
            _modeTabController.DisableTab((int)ScreenMode.Top); 
        }

        private void EnableAllTabs()
        {
            _modeTabController.EnableTab((int)ScreenMode.My);
            _modeTabController.EnableTab((int)ScreenMode.Friends);
            _modeTabController.EnableTab((int)ScreenMode.Top);
        }
        
        private void GetDivisionsListFail(int code, BattleMechs.Client.Message.ResponseError responseError, BattleMechs.Client.Message.ErrorMessage message)
        {
            string text = Game.Localization.Localization.GetText("league/error_league_server_out", false);
            // OnBackButtonClicked is handed to the popup as its callback, which leads back to the
            // previous screen.
            ErrorPopup.Create(text, OnBackButtonClicked, string.Empty);
        }

        public void OnBackButtonClicked()
        {
            MenuContext.CoreGameUI.UIRoot.ScreensManager.ShowPrevScreen(true);
        }

        private void OnTabChanged(int index)
        {
            SetMode((ScreenMode)index);
        }

        private void SetMode(ScreenMode mode)
        {
            // Choosing the current tab again does nothing, so a panel that is already showing is
            // not shown again.
            if (_screenMode == mode)
            {
                return;
            }

            _screenMode = mode;

            // Each case shows one panel and hides the other two. None matches no case, so it
            // changes no panel.
            switch (mode)
            {
                case ScreenMode.My:
                    _myPanel.Show(null);
                    _friendsPanel.Hide();
                    _topPanel.Hide();
                    break;
                case ScreenMode.Friends:
                    _myPanel.Hide();
                    _friendsPanel.Show(null);
                    _topPanel.Hide();
                    break;
                case ScreenMode.Top:
                    _myPanel.Hide();
                    _friendsPanel.Hide();
                    _topPanel.Show(null);
                    break;
            }
        }
    }
}
