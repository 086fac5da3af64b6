/*
 * Drives the events leaderboard screen. On show it fills event tabs from Player.serverEventsData,
 * requests ratings for started events, caching them in _top by event id, selects the first tab and
 * builds the reward pages for each event. _activeIndexInfoElement selects which event's
 * leaderboard and rewards are shown, and _rewardPage selects the reward tier. It also serves the
 * active event's top entries to the list as an IDataProvider. The back button is disabled once a
 * match starts.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Game.Localization;

namespace GameUI
{
    public class BestPilotUIScreenPart : BaseUIScreenPart, IDataProvider
    {
        private const string _captionOperationTag = "EVENTS";
        private const string _noActiveTag = "N/A";
        private const string _eventInfoTag = "Event info";
        private const string _rewardsTag = "REWARDS FOR POSITION";
        private const string _levelTag = "Lv.";

        public Button backButton;

        [SerializeField]
        private Text _captionOperationText;

        [SerializeField]
        private Text _backText;

        [SerializeField]
        private BestPilotInfoElement[] _infoElements;

        [SerializeField]
        private DynamicScrollableList _list;

        [SerializeField]
        private BestPilotListElement _me;

        [SerializeField]
        private Transform _parentRewardPage;

        [SerializeField]
        private GameObject _elementRewardPage;

        [SerializeField]
        private GameObject[] _expObjects;

        [SerializeField]
        private GameObject[] _hcObjects;

        [SerializeField]
        private GameObject[] _scObjects;

        [SerializeField]
        private Text _expText;

        [SerializeField]
        private Text _hcText;

        [SerializeField]
        private Text _scText;

        [SerializeField]
        private Text _itemsText;

        [SerializeField]
        private Text _rewardCaptionText;

        [SerializeField]
        private Text _rewardPlaceText;

        /// <summary>
        /// Ratings keyed by event id, filled by asynchronous callbacks and cleared on each FillTop.
        /// </summary>
        private Dictionary<string, BattleMechs.Client.Message.EventRatingMessage> _top = new Dictionary<string, BattleMechs.Client.Message.EventRatingMessage>();

        /// <summary>
        /// One array per shown tab, each holding at least one Reward; stays null until FillRewards
        /// runs.
        /// </summary>
        private Reward[][] _rewards;

        private int _rewardPage;

        private int _activeIndexInfoElement;

        /// <summary>
        /// Page-indicator objects: the scene template first, followed by clones added on demand and
        /// reused across events.
        /// </summary>
        private List<GameObject> _rewardPages;

        private StartMatchScreenPart _startMatch;

        public void OnBackButtonClick()
        {
            Game.Core.MenuContext.CoreGameUI.UIRoot.ScreensManager.ShowScreen(ScreensManager.Screens.Garage);
        }

        public void OnQuestionButtonClick()
        {
            UniversalPopup.CreateSimple(Localization.GetText(_captionOperationTag), Localization.GetText(_eventInfoTag, false));
        }

        /// <summary>
        /// Changing tabs redraws the leaderboard and resets to the first reward page; the tab icons
        /// are updated on every call.
        /// </summary>
        public void OnInfoElementClick(int index)
        {
            if (index != _activeIndexInfoElement)
            {
                _activeIndexInfoElement = index;
                ShowTopCurrent();
                _rewardPage = 0;
                ShowRewardCurrent();
            }

            for (int i = 0; i < _infoElements.Length; ++i)
            {
                _infoElements[i].SetState(i == index);
            }
        }

        /// <summary>
        /// Past the last tier the page is clamped and nothing is redrawn. With 3 tiers on page 2, a
        /// click gives 3, which is reset to 2.
        /// </summary>
        public void OnNextRewardClick()
        {
            _rewardPage++;
            if (_rewardPage >= _rewards[_activeIndexInfoElement].Length)
            {
                _rewardPage = _rewards[_activeIndexInfoElement].Length - 1;
                return;
            }

            ShowRewardCurrent();
        }

        public void OnPrevRewardClick()
        {
            _rewardPage--;
            if (_rewardPage < 0)
            {
                _rewardPage = 0;
                return;
            }

            ShowRewardCurrent();
        }

        protected override void Start()
        {
            base.Start();
            _captionOperationText.text = Localization.GetText(_captionOperationTag);
        }

        protected override void OnShowActions()
        {
            base.OnShowActions();

            // Found once and cached; OnScreenShowed and OnHideActions use it without a null check.
            if (_startMatch == null)
            {
                _startMatch = FindObjectOfType<StartMatchScreenPart>();
            }

            // The index is set to 0 first, so OnInfoElementClick(0) below only updates icons.
            // FillRewards runs last and draws page 0 itself.
            _activeIndexInfoElement = 0;
            FillInfoElements();
            FillTop();
            OnInfoElementClick(0);
            FillRewards();
        }

        public override void OnScreenShowed()
        {
            base.OnScreenShowed();
            // Removed again in OnHideActions, so each show adds exactly one handler.
            _startMatch.onMatchStart += OnMatchStart;
        }

        protected override void OnHideActions()
        {
            _startMatch.onMatchStart -= OnMatchStart;

            _list.Clear();
            _activeIndexInfoElement = 0;
            base.OnHideActions();
        }

        public void OnMatchStart()
        {
            // This class never sets the button back to interactable.
            backButton.interactable = false;
        }

        private void FillInfoElements()
        {
            // Capped by both the tab count and the event count; the same cap sizes _rewards and
            // the ratings requests.
            int elemsCount = Mathf.Min(_infoElements.Length, Player.serverEventsData.events.Count);
            for (int i = 0; i < elemsCount; ++i)
            {
                var infoElement = _infoElements[i];
                var elem = Player.serverEventsData.events[i];
                var name = string.IsNullOrEmpty(elem.name) ? "EMPTY!" : elem.name;

                infoElement.Show(true);
                float startTime = ServerTimeUtils.GetDeltaTimeInSec(elem.startTime);
                float endTime = ServerTimeUtils.GetDeltaTimeInSec(elem.endTime);
                // A positive delta is treated as a time not yet reached. Example: start -3600 and
                // end 7200 means the event is running, with a 7200 s countdown to its end.
                if (endTime > 0)
                {
                    if (startTime > 0)
                    {
                        infoElement.SetInfo(name, startTime, false);
                        continue;
                    }
                    else
                    {
                        infoElement.SetInfo(name, endTime, true);
                    }
                }
                else
                {
                    infoElement.SetInfo(name);
                }
            }
        }

        private void FillTop()
        {
            int elemsCount = Mathf.Min(_infoElements.Length, Player.serverEventsData.events.Count);

            _top.Clear();
            for (int i = 0; i < elemsCount; ++i)
            {
                var elem = Player.serverEventsData.events[i];
                var eventId = elem.id;
                // Events that have not started get no ratings request, so their tab shows only the
                // placeholder "me" row.
                if (ServerTimeUtils.GetDeltaTimeInSec(elem.startTime) > 0.0f)
                {
                    continue;
                }

                // eventId is captured per iteration. Each response is cached under its own event
                // but redraws whichever tab is active, so responses may arrive in any order.
                Player.GetEventRatings(eventId, delegate(BattleMechs.Client.Message.EventRatingMessage element)
                {
                    _top[eventId] = element;
                    ShowTopCurrent();
                });
            }
        }

        private void ShowTopCurrent()
        {
            if (Player.serverEventsData.events.Count <= _activeIndexInfoElement)
            {
                return;
            }

            _list.Clear();
            // Default player row with place "N/A" and score 0, kept unless the player appears
            // among the neighbours with a positive place.
            _me.Set(Localization.GetText(_noActiveTag), Player.name, 0);

            var eventId = Player.serverEventsData.events[_activeIndexInfoElement].id;
            if (_top != null && _top.ContainsKey(eventId))
            {
                if (_top[eventId].top != null)
                {
                    var index = 0;
                    foreach (var el in _top[eventId].top)
                    {
                        _list.AddElement(new BestPilotListElement.Data(index, el.place.ToString(), el.player.name, el.scores), false);
                        index++;
                    }
                }

                if (_top[eventId].neighbours != null)
                {
                    foreach (var el in _top[eventId].neighbours)
                    {
                        // The search stops at the player's entry; a place of 0 or less leaves the
                        // default row.
                        if (el.player.playerId == Player.id)
                        {
                            if (el.place > 0)
                            {
                                _me.Set(el.place.ToString(), el.player.name, el.scores);
                            }

                            return;
                        }
                    }
                }
            }
        }

        private void FillRewards()
        {
            int elemsCount = Mathf.Min(_infoElements.Length, Player.serverEventsData.events.Count);

            _rewards = new Reward[elemsCount][];

            for (int i = 0; i < elemsCount; ++i)
            {
                var elem = Player.serverEventsData.events[i];
                if (elem != null && elem.rewards != null && elem.rewards.Count > 0)
                {
                    _rewards[i] = new Reward[elem.rewards.Count];

                    for (int j = 0; j < elem.rewards.Count; ++j)
                    {
                        int exp = 0;
                        int hc = 0;
                        int sc = 0;
                        string tempString = string.Empty;

                        // Sums exp, hard and soft currency over all sub-rewards. Every typed
                        // non-currency reward is appended to the item text as type, level tag and
                        // level, with ", " before each item after the first.
                        if (elem.rewards[j].rewards != null && elem.rewards[j].rewards.Count > 0)
                        {
                            for (int reward = 0; reward < elem.rewards[j].rewards.Count; ++reward)
                            {
                                exp += elem.rewards[j].rewards[reward].exp;
                                hc += elem.rewards[j].rewards[reward].hard;
                                sc += elem.rewards[j].rewards[reward].soft;

                                if (!string.IsNullOrEmpty(elem.rewards[j].rewards[reward].type) &&
                                    elem.rewards[j].rewards[reward].rewardType != "CURRENCY")
                                {
                                    var separator = string.IsNullOrEmpty(tempString) ? string.Empty : ", ";
                                    tempString += string.Format("{0} {1} {2} {3}", separator, elem.rewards[j].rewards[reward].type, Localization.GetText(_levelTag, false), elem.rewards[j].rewards[reward].level);
                                }
                            }
                        }

                        // The place caption reads "from - to", with a toPlace of 0 or less shown
                        // as ∞, e.g. 11 and 0 give "11 - ∞". Zero totals become empty strings, so
                        // their icon groups are hidden.
                        _rewards[i][j] =
                            new Reward(elem.name,
                            Localization.GetText(_rewardsTag) + " " + elem.rewards[j].fromPlace + " - " + (elem.rewards[j].toPlace > 0 ? elem.rewards[j].toPlace.ToString() : "∞"),
                            exp > 0 ? UIUtils.GetFormatedStringForBigValues(exp) : string.Empty,
                            hc > 0 ? UIUtils.GetFormatedStringForBigValues(hc) : string.Empty,
                            sc > 0 ? UIUtils.GetFormatedStringForBigValues(sc) : string.Empty,
                            tempString
                            );
                    }
                }
                else
                {
                    // Placeholder tier for events without rewards; null amounts and empty texts
                    // hide every reward group.
                    _rewards[i] = new Reward[1];
                    _rewards[i][0] =
                            new Reward(string.Empty,
                            string.Empty,
                            null,
                            null,
                            null,
                            string.Empty
                            );
                }
            }

            _rewardPage = 0;
            ShowRewardCurrent();
        }

        private void ShowRewardCurrent()
        {
            // Lazily seeded with the scene template as the first page.
            if (_rewardPages == null)
            {
                _rewardPages = new List<GameObject>();
                _rewardPages.Add(_elementRewardPage);
            }

            if (_rewards == null || _rewards.Length == 0)
            {
                return;
            }

            // Clones are added until the count matches the tier count, e.g. 4 tiers with 1 page
            // adds 3. Pages are never destroyed, only deactivated.
            if (_rewards[_activeIndexInfoElement].Length > _rewardPages.Count)
            {
                int newObjects = _rewards[_activeIndexInfoElement].Length - _rewardPages.Count;
                for (int i = 0; i < newObjects; ++i)
                {
                    var newObject = UnityEngine.Object.Instantiate(_elementRewardPage);
                    if (newObject != null)
                    {
                        newObject.transform.SetParent(_parentRewardPage);
                        // SetParent keeps world scale by default, so local scale is reset to match
                        // the template.
                        newObject.transform.localScale = Vector3.one;
                        _rewardPages.Add(newObject);
                    }
                }
            }
            else if (_rewards[_activeIndexInfoElement].Length < _rewardPages.Count)
            {
                for (int i = _rewards[_activeIndexInfoElement].Length; i < _rewardPages.Count; ++i)
                {
                    _rewardPages[i].SetActive(false);
                }
            }

            for (int page = 0; page < _rewardPages.Count; page++)
            {
                _rewardPages[page].SetActive(page < _rewards[_activeIndexInfoElement].Length);

                // Highlights only the current page's indicator.
                var icon = page == _rewardPage ? "active" : "passive";
                ChangeIconById.Change(icon, _rewardPages[page]);
            }

            if (_rewards[_activeIndexInfoElement][_rewardPage] != null)
            {
                SetRewardExpHcSc(_expObjects, !string.IsNullOrEmpty(_rewards[_activeIndexInfoElement][_rewardPage].exp), _rewards[_activeIndexInfoElement][_rewardPage].exp, _expText);
                SetRewardExpHcSc(_hcObjects, !string.IsNullOrEmpty(_rewards[_activeIndexInfoElement][_rewardPage].hc), _rewards[_activeIndexInfoElement][_rewardPage].hc, _hcText);
                SetRewardExpHcSc(_scObjects, !string.IsNullOrEmpty(_rewards[_activeIndexInfoElement][_rewardPage].sc), _rewards[_activeIndexInfoElement][_rewardPage].sc, _scText);

                if (string.IsNullOrEmpty(_rewards[_activeIndexInfoElement][_rewardPage].items))
                {
                    _itemsText.gameObject.SetActive(false);
                }
                else
                {
                    _itemsText.gameObject.SetActive(true);
                    _itemsText.text = _rewards[_activeIndexInfoElement][_rewardPage].items;
                }

                _rewardCaptionText.text = _rewards[_activeIndexInfoElement][_rewardPage].name;
                _rewardPlaceText.text = _rewards[_activeIndexInfoElement][_rewardPage].place;
            }
        }

        /// <summary>
        /// Shows or hides the whole icon group; the text is set even when the group is hidden.
        /// </summary>
        private void SetRewardExpHcSc(GameObject[] objects, bool active, string value, Text text)
        {
            for (int i = 0; i < objects.Length; ++i)
            {
                objects[i].SetActive(active);
            }

            text.text = value;
        }

        /// <summary>
        /// Empty: the list gets its rows from ShowTopCurrent adding elements directly.
        /// </summary>
        public void RegisterDataUpdatedCallback(Action<int, int> onDataUpdated)
        {
        }

        /// <summary>
        /// Builds the row for a top entry of the active event, or null when IsDataPresent fails.
        /// </summary>
        public BaseListElementData GetData(int index)
        {
            if (!IsDataPresent(index))
            {
                return null;
            }

            var eventId = Player.serverEventsData.events[_activeIndexInfoElement].id;
            return new BestPilotListElement.Data(index, _top[eventId].top[index].place.ToString(), _top[eventId].top[index].player.name, _top[eventId].top[index].scores);
        }

        /// <summary>
        /// True only when the active event's ratings have arrived and index lies within its top
        /// list.
        /// </summary>
        public bool IsDataPresent(int index)
        {
            if (Player.serverEventsData.events.Count <= _activeIndexInfoElement)
            {
                return false;
            }

            var eventId = Player.serverEventsData.events[_activeIndexInfoElement].id;
            if (_top != null && _top.ContainsKey(eventId))
            {
                if (_top[eventId].top != null)
                {
                    return index >= 0 && index < _top[eventId].top.Count;
                }
            }

            return false;
        }

        /// <summary>
        /// Always false: the whole top list comes in a single ratings response.
        /// </summary>
        public bool TryToLoadMoreData(int sign, int start, Action finished)
        {
            return false;
        }

        /// <summary>
        /// Display strings for one reward tier; a null or empty exp, hc or sc hides that icon
        /// group, and empty items hides the items text.
        /// </summary>
        public class Reward
        {
            public string name;
            public string place;
            public string exp;
            public string hc;
            public string sc;
            public string items;

            public Reward(string setName, string setPlace, string setExp, string setHc, string setSc, string setItems)
            {
                name = setName;
                place = setPlace;
                exp = setExp;
                hc = setHc;
                sc = setSc;
                items = setItems;
            }
        }
    }
}
