/*
 * Drives a tabbed clan screen in which each tab index is cast directly to a ClanScreenState, and
 * each state rebuilds the clan view panel from its own prefab list. On show, it resets the state
 * to Null, hooks the clan controller's OnMyClanUpdated event and the tab clicks, starts a
 * clan-details request, and hides the tab bar. OnMyClanUpdated then writes the shared role, slogan
 * and country variables and, when needed, resets the tab settings (no clan, member or officer) and
 * opens the first tab. A failed request or a hangar connection-loss message switches to
 * ClanInfoLoadingError and shows a refresh panel, which a later successful load or clan update
 * hides again.
 */
using System;
using Game;
using Game.Core;
using Game.Localization;
using Game.Mail;
using GameUI;
using UI_2._0.General.TabButtons;
using UnityEngine;
using UnityEngine.UI;

public class ClanScreenPart : BaseUIScreenPart, IMailSubscriber<HangarClientConnectionLost>
{
    [SerializeField] private TabsWidget _tabWidget;
    [SerializeField] private ClanViewPanel _clanViewPanel;
    /// <summary>
    /// Load-failure panel, shown only in the ClanInfoLoadingError state.
    /// </summary>
    [SerializeField] private GameObject _refreshPanel;

    /// <summary>
    /// Prefab name lists handed to _clanViewPanel.RebuildScreen, one list per tab state in
    /// SwitchScreenState.
    /// </summary>
    [SerializeField] private string[] _noClan_ClanListPrefabs;
    [SerializeField] private string[] _noClan_RequestsPrefabs;

    [SerializeField] private string[] _myClanPrefabs;

    [SerializeField] private string[] _clanRatingPrefabs;

    [SerializeField] private string[] _clanInvitationsPrefabs;

    [SerializeField] private string[] _searchPlayersPrefabs;

    /// <summary>
    /// Shared variables filled by OnMyClanUpdated; for a player with no clan they become
    /// ClanRole.None, the localized empty-slogan text and an empty country.
    /// </summary>
    [SerializeField] private ClanDetails.ClanRoleVariable _clanRole;
    [SerializeField] private StringVariable _clanSlogan;
    [SerializeField] private StringVariable _clanCountry;
    /// <summary>
    /// While the screen is shown, dispatching this event jumps to the FindPlayer tab.
    /// </summary>
    [SerializeField] private PersistentEvent _findPilotsEvent;

    /// <summary>
    /// OnMyClanUpdated picks one of these: no clan, a plain member, or an officer (any role above
    /// ClanRole.Member).
    /// </summary>
    [SerializeField] private TabWidgetSettings _noClanTabSettings;
    [SerializeField] private TabWidgetSettings _memberTabSettings;
    [SerializeField] private TabWidgetSettings _officerTabSettings;

    /// <summary>
    /// Non-null while an UpdateMyClanDetails request is pending; both callbacks clear it and
    /// OnHideActions releases it.
    /// </summary>
    private Holder _updateClanDetailsHolder;

    public void OnBackButtonClicked()
    {
        MenuContext.CoreGameUI.UIRoot.ScreensManager.ShowPrevScreen();
    }

    /// <summary>
    /// Null means no tab content has been built yet, which forces the next OnMyClanUpdated to reset
    /// the tabs.
    /// </summary>
    private ClanScreenState _currentClanScreenState = ClanScreenState.Null;
    
    
    /// <summary>
    /// The first six ordinals double as tab indices, so their order must match the tab widget.
    /// OnMyClanUpdated compares ordinals: NoClanClanList (0) and NoClanClanRequests (1) are the
    /// no-clan tabs, and MyClan (2) to FindPlayer (5) are the member tabs. Null (6) and
    /// ClanInfoLoadingError (7) are never tabs.
    /// </summary>
    public enum ClanScreenState { NoClanClanList, NoClanClanRequests, MyClan, ClanRating, InvitesAndRequests, FindPlayer, Null, ClanInfoLoadingError}

    //=================================================================================
    //life cycle
    protected override void OnShowActions()
    {
        _currentClanScreenState = ClanScreenState.Null;
        // Subscribing before the request starts matters, because outside the error case the
        // success callback redraws nothing. The first tab is picked only when the controller
        // raises OnMyClanUpdated.
        subscribeToComponets();
        RefreshClanDetails();
        
        _tabWidget.gameObject.SetActive(false);    //hide while no information to avoid graphical glitch

        //while main hangar conection lost - popup
        MailMessenger.Subscribe<HangarClientConnectionLost>(this);

        // Removed again in OnHideActions, so the event only switches tabs on a visible screen.
        _findPilotsEvent.Dispatched += SetFindPlayersTab;
        base.OnShowActions();
    }

    protected override void OnHideActions()
    {
        unsubscribeFromComponets();
        // Dropping the pending request means the next show starts a fresh one instead of being
        // blocked by the guard in RefreshClanDetails.
        Holder.SafeRelease(ref _updateClanDetailsHolder);

        MailMessenger.Unsubscribe<HangarClientConnectionLost>(this);
        _findPilotsEvent.Dispatched -= SetFindPlayersTab;
        base.OnHideActions();
    }

    public void RefreshClanDetails()
    {
        // Repeated calls, such as clicking the MyClan tab several times, are ignored until the
        // current request answers.
        if (_updateClanDetailsHolder != null) return;   //loading information
        
        _updateClanDetailsHolder = MenuContext.ClanController.UpdateMyClanDetails(
            OnSuccessLoadingClanDetails, OnErrorLoadingClanDetails
        );
    }

    private void OnSuccessLoadingClanDetails()
    {
        // Clearing the holder lets the next RefreshClanDetails start a new request.
        _updateClanDetailsHolder = null;

        // Only recovery from the failure panel is handled here; redraw true forces the tab
        // settings and the first tab to be rebuilt.
        if (_currentClanScreenState == ClanScreenState.ClanInfoLoadingError)
        {
            _currentClanScreenState = ClanScreenState.Null;
            _refreshPanel.SetActive(false); //hide loading failure panel
            OnMyClanUpdated(MenuContext.ClanController.IsClanMember, true);
        }
    }

    private void OnErrorLoadingClanDetails(int status, BattleMechs.Client.Message.ResponseError code, BattleMechs.Client.Message.ErrorMessage message)
    {
        _updateClanDetailsHolder = null;
        // Every error shows the same panel; status, code and message are not used.
        ShowConnectionDownPanel();
    }

    private void ShowConnectionDownPanel()
    {
        // A mail message or a late callback that arrives while the screen is inactive leaves the
        // panels untouched.
        if (gameObject == null || !isActiveAndEnabled) return;
        _currentClanScreenState = ClanScreenState.ClanInfoLoadingError;
        
        _refreshPanel.SetActive(true);               //show loading failure panel
        _tabWidget.gameObject.SetActive(false);     //deactivate top panel
        _clanViewPanel.HideAll();                //deactivate all
    }

    /// <summary>
    /// A lost hangar connection is treated exactly like a failed details load.
    /// </summary>
    public void MailReceived(HangarClientConnectionLost connectionLostMessage)
    {
        ShowConnectionDownPanel();
    }

    //=================================================================================
    //listeners
    private void subscribeToComponets()
    {
        MenuContext.ClanController.OnMyClanUpdated += OnMyClanUpdated;
        _tabWidget.OnTabSelected.AddListener(onTabClick);
    }
    
    private  void unsubscribeFromComponets()
    {
        // The controller is null-checked here because hiding can happen after it is gone.
        if (MenuContext.ClanController != null)
        {
            MenuContext.ClanController.OnMyClanUpdated -= OnMyClanUpdated;
        }
        _tabWidget.OnTabSelected.RemoveListener(onTabClick);
    }

    /// <summary>
    /// Re-selecting the current tab does nothing; switching to MyClan also asks for fresh clan
    /// details.
    /// </summary>
    private void onTabClick(int index)
    {
        ClanScreenState newState = (ClanScreenState)index;
        if (newState == _currentClanScreenState)
        {
            return;
        }
        
        SwitchScreenState(newState);

        if (newState == ClanScreenState.MyClan) RefreshClanDetails();
    }
    
    //=================================================================================
    //logic
    private void SetFirstTab(bool clanMember)
    {
        if (clanMember)
        {
            _tabWidget.SelectTab((int)ClanScreenState.MyClan);
            SwitchScreenState(ClanScreenState.MyClan);
        }
        else
        {
            _tabWidget.SelectTab((int)ClanScreenState.NoClanClanList);
            SwitchScreenState(ClanScreenState.NoClanClanList);
        }
    }

    private void SetFindPlayersTab()
    {
        _tabWidget.SelectTab((int)ClanScreenState.FindPlayer);
        SwitchScreenState(ClanScreenState.FindPlayer);
    }
    
    /// <summary>
    /// Example with redraw false and a member on ClanRating (3): the state is neither Null nor
    /// below MyClan (2), so only the left panel is refreshed. A non-member on MyClan (2) is above
    /// NoClanClanRequests (1), so the no-clan tabs are rebuilt. A non-member on NoClanClanRequests
    /// stays where they are.
    /// </summary>
    private void OnMyClanUpdated(bool isClanMember, bool redraw)
    {
        if (_currentClanScreenState == ClanScreenState.ClanInfoLoadingError)
        { // if loading dangling failure panel - hide it
            _currentClanScreenState = ClanScreenState.Null;
            _refreshPanel.SetActive(false);
            _tabWidget.gameObject.SetActive(true);
        }

        if (isClanMember)
        {
            MyClan md = MenuContext.ClanController.MyClanInstance;
            _clanRole.Value = md.MyRole;
            _clanSlogan.Value = md.Slogan;
            _clanCountry.Value = md.CountryFlag;
            
            // Null (6) is not below MyClan, so it needs its own check to force the first build.
            if (redraw || _currentClanScreenState == ClanScreenState.Null || _currentClanScreenState < ClanScreenState.MyClan)
            {
                bool officer = md.MyRole > ClanRole.Member;
                if (officer)
                {
                    // Officers also reload the clan's invites and requests before their tab set is
                    // applied.
                    md.UpdateClanInvitesAndRequestsUnified();
                    _tabWidget.ResetSettings(_officerTabSettings);
                }
                else _tabWidget.ResetSettings(_memberTabSettings);

                SetFirstTab(true);

                if (officer)
                {
                    MenuContext.FacebookService.AdditionalCheckLinking();
                }

            }else if (_currentClanScreenState == ClanScreenState.MyClan)
            {
                // A member already on MyClan gets that tab rebuilt in place with the new data.
                SwitchScreenState(_currentClanScreenState);
            }
            else if (_currentClanScreenState == ClanScreenState.ClanRating) //left has to be refreshed
            {
                _clanViewPanel.LeftPanel.DoRefresh();
            }
        }
        else
        {
            _clanRole.Value = ClanRole.None;
            _clanSlogan.Value = Localization.Localize(EmptySloganTag);
            _clanCountry.Value = string.Empty;
            
            if (redraw || _currentClanScreenState == ClanScreenState.Null || _currentClanScreenState > ClanScreenState.NoClanClanRequests)
            {
                // Without a clan, the player's own invites and requests are reloaded for the
                // no-clan tabs.
                MenuContext.ClanController.UpdateMyInvitesAndRequestsUnified();
                
                _tabWidget.ResetSettings(_noClanTabSettings);
                SetFirstTab(false);
            }
        }
        
    }

    /// <summary>
    /// Each case rebuilds the panel and then refreshes only the sub-panels that its prefabs use.
    /// Only NoClanClanList and MyClan set up the left-panel button. The state is stored even for
    /// Null or ClanInfoLoadingError, which match no case and leave the panel as it is.
    /// </summary>
    private void SwitchScreenState(ClanScreenState screenState)
    {
        switch (screenState)
        {
            case ClanScreenState.NoClanClanList:
                _clanViewPanel.RebuildScreen(_noClan_ClanListPrefabs);
                // Creating a clan is possible only from the configured minimum player level; the
                // button shows the hard-currency price alone.
                _clanViewPanel.LeftPanel.Button.Button.interactable = Player.level >= ClanController.ClanSettings.CreateClanMinLevel;

                _clanViewPanel.LeftPanel.Button.Set(new ButtonForPopupParameters
                {
                    Text = Localization.GetText(CreateTag), 
                    Price = new Price(0, (int)ClanController.ClanSettings.CreateClanPrice.Hard), 
                    OnClick = OnCreateClanButtonClick
                });
                
               
                _clanViewPanel.LeftPanel.DoRefresh();
                _clanViewPanel.MiddlePanel.DoRefresh();
                
                break;
            
            case ClanScreenState.NoClanClanRequests:
                _clanViewPanel.RebuildScreen( _noClan_RequestsPrefabs);
                _clanViewPanel.MiddlePanel.DoRefresh();
                
                break;
            
            case ClanScreenState.MyClan:
                _clanViewPanel.RebuildScreen( _myClanPrefabs);
                
                _clanViewPanel.LeftPanel.Button.Set(new ButtonForPopupParameters
                {
                    Text = Localization.GetText(MenuClanTag),
                    OnClick = OnCallClanMenuClick
                });
 
                _clanViewPanel.LeftPanel.DoRefresh();
                _clanViewPanel.MiddlePanel.DoRefresh();
                
                break;
            
            case ClanScreenState.ClanRating:
                _clanViewPanel.RebuildScreen(_clanRatingPrefabs);
                _clanViewPanel.LeftPanel.DoRefresh();
                _clanViewPanel.MiddlePanel.DoRefresh();
                break;
            
            case ClanScreenState.InvitesAndRequests:
                _clanViewPanel.RebuildScreen(_clanInvitationsPrefabs);
                _clanViewPanel.MiddlePanel.DoRefresh();
                break;
            
            case ClanScreenState.FindPlayer:
                _clanViewPanel.RebuildScreen(_searchPlayersPrefabs);
                _clanViewPanel.MiddlePanel.DoRefresh();
                break;
        }

        _currentClanScreenState = screenState;
    }

    //=================================================================================
    //popups
    private const string CreateTag = "clan/button_create";
    private const string MenuClanTag = "clan/button_clan_menu";

    /// <summary>
    /// The wallet check uses both the soft and the hard parts of the price; a shortfall opens the
    /// Bank screen instead of the creation popup.
    /// </summary>
    private static void OnCreateClanButtonClick()
    {
        Price bPrize = new Price((int)ClanController.ClanSettings.CreateClanPrice.Soft,
            (int)ClanController.ClanSettings.CreateClanPrice.Hard);
        
        if (MenuContext.Wallet.HaveEnoughMoney(bPrize))
        {
            CreateClanPopup.Create();
        }
        else
        {
            MenuContext.CoreGameUI.UIRoot.ScreensManager.ShowScreen(ScreensManager.Screens.Bank);
        }
    }

    private const string EmptySloganTag = "clan/clan_motto_empty_field";

    private static void OnCallClanMenuClick()
    {
        ClanMenuPopup.Create();
    }
}
