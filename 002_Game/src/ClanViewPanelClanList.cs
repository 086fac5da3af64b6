/*
 * Shows a clan list panel with two modes: a filtered top-clans rating by country and league, or a
 * name search once the input reaches the configured minimum length. DoRefresh works as a small
 * state machine. It hides every state panel, clears both row lists, then acts on _state. The
 * asynchronous request callbacks set _state to a result state and call DoRefresh again to show it.
 * Each result state resets _state to Refresh after showing its panel, so the next refresh fetches
 * again. Country and league selection changes also force a Refresh pass.
 */
using System.Collections.Generic;
using BattleMechs.Client;
using BattleMechs.Client.Api.V1.Clans;
using BattleMechs.Client.Api.V1.Leagues;
using BattleMechs.Client.Message;
using Game.Core;
using Game.Localization;
using Solvovel.App.Components.Links;
using Scripts.Utils;
using UnityEngine;
using UnityEngine.UI;

public class ClanViewPanelClanList : ClanViewPanelElementListBase
{
	/// <summary>
	/// Result states drive which panel DoRefresh shows; every state except Refresh is consumed by
	/// one DoRefresh call.
	/// </summary>
	private enum ClanListPanelState
	{
		None,
		Refresh,
		EmptyList,
		FoundClan,
		ClanNotFound,
		Error,
	}

	/// <summary>
	/// Handles of pending server requests, kept so OnDestroy can release them.
	/// </summary>
	private Holder _topHolder;
	private Holder _searchHolder;
	private Holder _leagueDivisionsHolder;

	[SerializeField]
	protected InputField _searchInput;

	[SerializeField]
	protected Button _searchButton;

	[SerializeField]
	protected Button _clearSearchButton;

	[SerializeField]
	private GameObject _emptyStatePanel;

	[SerializeField]
	private GameObject _clanNotFoundStatePanel;

	[SerializeField]
	private GameObject _clanFoundStatePanel;

	[SerializeField]
	private GameObject _errorStatePanel;

	[SerializeField]
	private GameObject _emptyListPanel;

	[SerializeField]
	private GameObject _loadingPanel;

	[SerializeField]
	private Text _nothingFoundFirstLine;

	[SerializeField]
	private ClanUtils.SelectCountryWidget _selectCountry;

	[SerializeField]
	private ClanUtils.SelectLeagueWidget _selectLeague;

	private const string SearchResultAnalyticsSource = "SearchResult";

	private const string ClanRatingAnalyticsSource = "ClanRating";

	private const string NothingFoundOnYourRequestTag = "clan/search_no_matches_1";

	private const int MaxAmount = 100;

	private const int RatingDistanceWithoutSeparator = 1;

	/// <summary>
	/// Rows of the top-clans list, bound once in Awake and refilled in place on each refresh.
	/// </summary>
	private readonly List<ClanListElementData> _clanData = new List<ClanListElementData>();

	private readonly List<ClanListElementData> _searchResult = new List<ClanListElementData>(0);

	/// <summary>
	/// Starts as Refresh so the first DoRefresh call fetches data rather than showing a result
	/// panel.
	/// </summary>
	private ClanListPanelState _state = ClanListPanelState.Refresh;

	/// <summary>
	/// Resolves tagged child objects; its root is set in Awake, so the data-group properties below
	/// are usable only after Awake.
	/// </summary>
	private readonly LinkNode _ = new LinkNode();

	private ClanListDataGroup ListContainerDataGroup
	{
		get
		{
			return _.RequireLinks<ClanListDataGroup>("#dataGroup");
		}
	}

	private ClanListDataGroup SearchResultContainerDataGroup
	{
		get
		{
			return _.RequireLinks<ClanListDataGroup>("#searchResultDataGroup");
		}
	}

	private void Awake()
	{
		// Must run before the data-group properties are read at the end of Awake.
		_.SetRoot(base.transform);
		// The input length limit follows the server's clan-name validation only when clan settings
		// are loaded.
		if (ClanController.ClanSettings != null)
		{
			_searchInput.characterLimit = ClanController.ClanSettings.Validation.Name.MaxLength;
		}
		_selectCountry.SetCountry(Player.ServerPlayerData.CountryFlag);
		_selectCountry.OnCountrySelected += OnCountrySelected;
		ListContainerDataGroup.SetData(_clanData);
		SearchResultContainerDataGroup.SetData(_searchResult);
	}

	private void OnEnable()
	{
		// Without clan membership or an available clan league, the league filter is cleared. A
		// member with no league chosen loads divisions so OnLeaguesLoaded can preselect one.
		if (!MenuContext.ClanController.IsClanMember || !MenuContext.LeagueManager.IsClanLeagueAvailable)
		{
			_selectLeague.SetLeague(null);
		}
		else if (_selectLeague.SelectedLeague == null && MenuContext.ClanController.IsClanMember)
		{
			_leagueDivisionsHolder = MenuContext.LeagueManager.GetDivisions(OnLeaguesLoaded, OnError);
		}
	}

	private void OnLeaguesLoaded(DivisionsConfig config)
	{
		// Defaults to the last clan division in the list, replaced by the player's own clan
		// division when membership and its league position are known.
		List<DivisionInfo> list = MenuContext.LeagueManager.Leagues[LeagueManager.LeagueType.Clan];
		DivisionInfo league = list[list.Count - 1];
		if (MenuContext.ClanController.IsClanMember && MenuContext.ClanController.MyClanInstance.ClanLeaguePosition != null && MenuContext.ClanController.MyClanInstance.ClanLeaguePosition.Division != null)
		{
			league = MenuContext.ClanController.MyClanInstance.ClanLeaguePosition.Division;
		}
		_selectLeague.SetLeague(league);
	}

	private void OnCountrySelected(string country)
	{
		_state = ClanListPanelState.Refresh;
		DoRefresh();
	}

	public void OnLeagueSelected(DivisionInfo league)
	{
		_state = ClanListPanelState.Refresh;
		DoRefresh();
	}

	private void OnDestroy()
	{
		_leagueDivisionsHolder.SafeRelease();
		_topHolder.SafeRelease();
		_searchHolder.SafeRelease();
		_selectCountry.OnCountrySelected -= OnCountrySelected;
	}

	public override void DoRefresh()
	{
		_selectCountry.gameObject.SetActive(false);
		_selectLeague.SetVisible(false);
		_emptyStatePanel.SetActive(false);
		_emptyListPanel.SetActive(false);
		_clanNotFoundStatePanel.SetActive(false);
		_clanFoundStatePanel.SetActive(false);
		_errorStatePanel.SetActive(false);
		_loadingPanel.SetActive(false);
		_clanData.Clear();
		_searchResult.Clear();
		// Rebinds the emptied lists so stale rows disappear before the new request completes.
		ListContainerDataGroup.SetData(_clanData);
		SearchResultContainerDataGroup.SetData(_searchResult);
		switch (_state)
		{
		case ClanListPanelState.Refresh:
		{
			bool isSearch = _searchInput != null && _searchInput.text.Length >= ClanController.ClanSettings.MinSearchStringLength;
			// A clan member with no clan league available and no search text gets the empty list
			// with filters, and no request is sent.
			if (!isSearch && MenuContext.ClanController.IsClanMember && !MenuContext.LeagueManager.IsClanLeagueAvailable)
			{
				_emptyListPanel.gameObject.SetActive(true);
				_selectCountry.gameObject.SetActive(true);
				_selectLeague.SetVisible(true);
				_state = ClanListPanelState.Refresh;
				break;
			}
			// Loading and empty-state panels stay up until GetTopClans or SearchByName reports
			// back.
			_loadingPanel.SetActive(true);
			_emptyStatePanel.SetActive(true);
			if (isSearch)
			{
				SearchByName(_searchInput.text);
			}
			else
			{
				GetTopClans();
			}
			break;
		}
		case ClanListPanelState.FoundClan:
			_clanFoundStatePanel.SetActive(true);
			_state = ClanListPanelState.Refresh;
			break;
		case ClanListPanelState.ClanNotFound:
		{
			_clanNotFoundStatePanel.SetActive(true);
			// The typed text goes through UIUtils.EscapeRichTextTags before being placed, colored
			// white, into the localized no-matches message.
			string clanName = UIUtils.EscapeRichTextTags(_searchInput.text);
			_nothingFoundFirstLine.text = string.Format(Localization.Localize("clan/search_no_matches_1"), FontColor.GetWhite(clanName));
			_state = ClanListPanelState.Refresh;
			break;
		}
		case ClanListPanelState.Error:
			_errorStatePanel.SetActive(true);
			_state = ClanListPanelState.Refresh;
			break;
		case ClanListPanelState.EmptyList:
			_emptyListPanel.gameObject.SetActive(true);
			_selectCountry.gameObject.SetActive(true);
			_selectLeague.SetVisible(true);
			_state = ClanListPanelState.Refresh;
			break;
		}
	}

	private void GetTopClans()
	{
		// No selected league is sent as an empty league name.
		string leagueName = ((_selectLeague.SelectedLeague != null) ? _selectLeague.SelectedLeague.League : string.Empty);
		_topHolder = MenuContext.ClanController.GetTopFiltered(_selectCountry.SelectedCountryName, leagueName, delegate(List<ClanPositionInTop> result)
		{
			if (result != null)
			{
				// When the player is not a clan member, -1 is compared against clan ids.
				// centerIndex stays 0 unless a row matches.
				long myClanId = (MenuContext.ClanController.IsClanMember ? MenuContext.ClanController.MyClanInstance.Id : (-1));
				int centerIndex = 0;
				int previousRating = 0;
				for (int i = 0; i < result.Count; i++)
				{
					if (result[i].Clan.Id == myClanId)
					{
						centerIndex = i;
					}
					ClanPositionInTop clanPositionInTop = result[i];
					// A row gets a separator when its rating jumps more than one past the previous
					// row. For ratings 1, 2, 5, only the row with 5 is separated, since 5-2=3.
					// previousRating starts at 0, so a first rating of 1 is not separated but a
					// first rating of 3 is.
					bool isSeparated = clanPositionInTop.Rating - previousRating > 1;
					_clanData.Add(AddRowToList(clanPositionInTop.Clan, clanPositionInTop.Rating, i, "ClanRating", isSeparated));
					previousRating = clanPositionInTop.Rating;
				}
				_loadingPanel.SetActive(false);
				_selectCountry.gameObject.SetActive(true);
				_selectLeague.SetVisible(true);
				ListContainerDataGroup.SetData(_clanData);
				// Scrolls so the player's own clan row is in view.
				ListContainerDataGroup.CenterOn(centerIndex);
			}
			else
			{
				// A null result shows the EmptyList state. A non-null empty result takes the
				// branch above instead, leaving the list empty with the filters shown.
				_state = ClanListPanelState.EmptyList;
				DoRefresh();
			}
		}, OnError);
	}

	private void SearchByName(string clanNamePart)
	{
		_searchHolder = MenuContext.ClanController.GetClanList(0, 100, clanNamePart, null, delegate(List<Clan> success)
		{
			if (success != null && success.Count > 0)
			{
				// DoRefresh runs before the rows are added, because it clears _searchResult.
				// Adding rows first would wipe them.
				_state = ClanListPanelState.FoundClan;
				DoRefresh();
				for (int i = 0; i < success.Count; i++)
				{
					Clan clan = success[i];
					// Search rows show the clan's league rating as their place, or none when the
					// clan has no league position.
					int? placeInList = ((clan.LeaguePosition != null) ? new int?(clan.LeaguePosition.Rating) : null);
					_searchResult.Add(AddRowToList(clan, placeInList, i, "SearchResult", false));
				}
				SearchResultContainerDataGroup.SetData(_searchResult);
			}
			else
			{
				_state = ClanListPanelState.ClanNotFound;
				DoRefresh();
			}
		}, OnError);
	}

	private void OnError(int status, ResponseError code, ErrorMessage message)
	{
		// Any request failure, including the divisions load from OnEnable, ends in the error
		// panel.
		_state = ClanListPanelState.Error;
		DoRefresh();
	}

	public void OnPanelButtonClick()
	{
		// An empty box only focuses the input. Otherwise the current state is refreshed, which
		// searches when the text is long enough.
		if (string.IsNullOrEmpty(_searchInput.text))
		{
			_searchInput.Select();
		}
		else
		{
			DoRefresh();
		}
	}

	public void OnInputChange()
	{
		// Empty text keeps the button active and hides the clear button. Non-empty text shorter
		// than MinSearchStringLength disables the search button.
		if (_searchInput.text.Length == 0)
		{
			_searchButton.interactable = true;
			_clearSearchButton.gameObject.SetActive(false);
			return;
		}
		_clearSearchButton.gameObject.SetActive(true);
		if (_searchInput.text.Length >= ClanController.ClanSettings.MinSearchStringLength)
		{
			_searchButton.interactable = true;
		}
		else
		{
			_searchButton.interactable = false;
		}
	}

	public void OnChangeButtonClick()
	{
		_searchInput.text = string.Empty;
		_searchInput.Select();
	}

	public void OnCancelButtonClick()
	{
		// Clearing the text makes the next refresh load the top list instead of a search.
		_state = ClanListPanelState.Refresh;
		_searchInput.text = string.Empty;
		DoRefresh();
	}

	/// <summary>
	/// Builds one clan row whose click opens the clan through the base class's OnClanClick; source
	/// tags which list the click came from.
	/// </summary>
	private ClanListElementData AddRowToList(Clan clan, int? placeInList, int index, string source, bool isSeparated)
	{
		ClanListElementData clanListElementData = new ClanListElementData();
		clanListElementData.ClanData = new ClanProfileWrapper(clan);
		clanListElementData.ElementType = ClanListElementType.ClanList;
		clanListElementData.OnRowClick = OnClanClick;
		clanListElementData.Source = source;
		clanListElementData.index = index;
		clanListElementData.PlaceInList = placeInList;
		clanListElementData.IsSeparated = isSeparated;
		return clanListElementData;
	}
}
