/*
 * Drives the inbox news carousel, which combines a list view of slides, a toggle strip (the news
 * switch) and left and right buttons. Start loads the news for the current language and appends
 * one extra slot that becomes a final slide of tiles. It then subscribes to slide clicks and
 * focuses the important news, if there is one. A selection change in the list or the switch is
 * copied into the other. When the list settles on a new slide, the buttons are updated and the
 * view is logged and marked read. OnDestroy removes every subscription made in Awake and Start and
 * releases the support loading holder.
 */
using System;
using System.Collections.Generic;
using Game.Core;
using Scripts.Utils;
using UnityEngine;
using UnityEngine.UI;

namespace Game.Inbox.UI
{
    public class InboxView : MonoBehaviour
    {
        [SerializeField] private NewsListView _newsListView;
        [SerializeField] private NewsSwitch _newsSwitch;

        /// <summary>
        /// Inspector-set pairs of tile id and URL, searched by OnTileClick; a tile id with no entry
        /// does nothing.
        /// </summary>
        [SerializeField] private List<Link> _links = null;
        [SerializeField] private Button _lftButton;
        [SerializeField] private Button _rhtButton;

        private News _viewedNews;
        /// <summary>
        /// Last slide index handled by OnStopOnSlide; it starts at -1 so the first stop always
        /// counts as a change.
        /// </summary>
        private int _slideIndex = -1;
        private SlideWithTiles _slideWithTiles;
        /// <summary>
        /// Holder returned by Helpshift meta loading in OnSupportClick, released in OnDestroy.
        /// </summary>
        private Core.Holder _supportLoadingMetaHolder;


        private const string NewsActionClick = "click";
        /// <summary>
        /// Format for tile click analytics, e.g. tile id "support" becomes "click_support".
        /// </summary>
        private const string NewsActionClickTile = "click_{0}";
        private const string NewsActionShow = "show";

        private const string SupportTileId = "support";

        private void Awake() {
            _newsSwitch.onToggleIndexChanged += OnSwitchToggleIndexChanged;

            _newsListView.onSelectedItemChanged += OnNewsListSelectedItemChanged;
            _newsListView.onScrollLaunched += OnScrollLaunched;
            _newsListView.onScrollFinished += OnScrollFinished;
            _newsListView.onFocusFinished += OnStopOnSlide;
        }



        private void Start() {
            var newsList = MenuContext.NewsManager.GetNewsToShow(Localization.Localization.Language);
            // The appended null reserves a last slot that is turned into the tiles slide below,
            // which is why the loops here and in OnDestroy stop at Count - 1.
            newsList.Add(null);
            _newsListView.UpdateItems(newsList);

            var items = _newsListView.Items;
            for (var i = 0; i < items.Count - 1; i++) {
                var slide = items[i].GetView<NewsSlide>();
                if (slide != null) {
                    slide.onClick += OnNewsClick;
                }
            }
            var lastSlide = items[items.Count - 1];
            lastSlide.SetSlideWithTiles();
            _slideWithTiles = lastSlide.GetView<SlideWithTiles>();
            _slideWithTiles.onTileClick += OnTileClick;

            _newsSwitch.SetToggleCount(newsList.Count);
            // With no important id the first slide is focused; otherwise focus goes to the
            // position of the news whose id matches, e.g. a match on the third entry gives 2.
            var focusIndex = string.IsNullOrEmpty(MenuContext.NewsManager.ImportantNewsId)
                             ? 0
                             : newsList.FindIndex(x => x != null && string.Equals(x.Id, MenuContext.NewsManager.ImportantNewsId));
            _newsSwitch.ToggleIndex = focusIndex;
            // A count of 1 means only the tiles slide exists, so the switch is hidden.
            _newsSwitch.gameObject.SetActive(newsList.Count > 1);
        }

        private void OnDestroy() {
            if (_slideWithTiles != null) {
                _slideWithTiles.onTileClick -= OnTileClick;
            }
            // Mirrors the subscriptions made in Start, skipping the last slot as well.
            var items = _newsListView.Items;
            for (var i = 0; i < items.Count - 1; i++) {
                var slide = items[i].GetView<NewsSlide>();
                if (slide != null) {
                    slide.onClick -= OnNewsClick;
                }
            }

            _newsListView.onSelectedItemChanged -= OnNewsListSelectedItemChanged;
            _newsListView.onScrollLaunched -= OnScrollLaunched;
            _newsListView.onScrollFinished -= OnScrollFinished;
            _newsListView.onFocusFinished -= OnStopOnSlide;

            _newsSwitch.onToggleIndexChanged -= OnSwitchToggleIndexChanged;

            _supportLoadingMetaHolder.SafeRelease();
        }


        /// <summary>
        /// Keeps an index within the list, e.g. with 4 items -1 becomes 0 and 4 becomes 3.
        /// </summary>
        private int ClampNewsListIndex(int index) {
            return Math.Min(Math.Max(index, 0), _newsListView.Items.Count - 1);
        }



        private void MarkNewsAsRead(News news) {
            MenuContext.NewsManager.MarkNewsAsRead(news);
        }

        /// <summary>
        /// The left button is hidden on the first slide and the right button on the last slide.
        /// </summary>
        private void UpdateButtonsVisibility() {
            var slideIndex = _newsListView.SelectedItemIndex;
            var slideCount = _newsListView.Items.Count;
            _lftButton.gameObject.SetActive(slideIndex > 0);
            _rhtButton.gameObject.SetActive(slideIndex < slideCount - 1);
        }

        private void OpenUrl(string url) {
            Application.OpenURL(url);
        }



        /// <summary>
        /// Clicks are ignored mid-scroll; on the first slide the clamp returns the same index, so
        /// no refocus happens.
        /// </summary>
        public void OnLftButtonClick() {
            if(_newsListView.Scrolling) {
                return;
            }
            var toggleIndex = ClampNewsListIndex(_newsListView.SelectedItemIndex - 1);
            if(toggleIndex != _newsListView.SelectedItemIndex) {
                _newsListView.FocusOn(toggleIndex);
            }
        }

        public void OnRhtButtonClick() {
            if(_newsListView.Scrolling) {
                return;
            }
            var toggleIndex = ClampNewsListIndex(_newsListView.SelectedItemIndex + 1);
            if(toggleIndex != _newsListView.SelectedItemIndex) {
                _newsListView.FocusOn(toggleIndex);
            }
        }



        private void OnNewsListSelectedItemChanged() {
            var selectedItemIndex = _newsListView.SelectedItemIndex;
            // The selected index is only copied while it is within the switch's toggles. The
            // handler is detached around the assignment so that setting ToggleIndex cannot call
            // back into FocusOn on the list.
            if(selectedItemIndex < _newsSwitch.ToggleCount) {
                _newsSwitch.onToggleIndexChanged -= OnSwitchToggleIndexChanged;
                _newsSwitch.ToggleIndex = selectedItemIndex;
                _newsSwitch.onToggleIndexChanged += OnSwitchToggleIndexChanged;
            }
        }

        private void OnSwitchToggleIndexChanged(Switch sender, int prevToggleIndex) {
            // After focusing the list, the stop handling runs right away instead of waiting for
            // onFocusFinished.
            _newsListView.FocusOn(sender.ToggleIndex, false);
            OnStopOnSlide();
        }

        private void OnScrollLaunched() {
            // Clicks on the switch are not tracked while the list scrolls and are tracked again in
            // OnScrollFinished.
            _newsSwitch.ClickTracking = false;
        }

        private void OnScrollFinished() {
            _newsSwitch.ClickTracking = true;
        }

        private void OnStopOnSlide() {
            var slideIndex = _newsListView.SelectedItemIndex;
            // Only a change of slide counts, so stopping again on the same slide does not log or
            // mark it a second time.
            if (_slideIndex != slideIndex) {
                UpdateButtonsVisibility();
                _slideIndex = slideIndex;
                OnNewsViewed(_slideIndex);
            }
        }

        private void OnNewsViewed(int slideIndex) {
            // The tiles slide is reset on every new slide.
            _slideWithTiles.Reset();
            var slot = _newsListView.Items[slideIndex];
            var slide = slot.GetView<SlideWithTiles>();
            // A news slide is logged with its id and creation time and then marked read. The tiles
            // slide is logged under a fixed name with time 0.
            if (slide == null) {
                AnalyticsUtils.OnNewsAction(NewsActionShow, slot.News.Id, slot.News.CreatedAt);
                MarkNewsAsRead(slot.News);
            }
            else {
                AnalyticsUtils.OnNewsAction(NewsActionShow, "standart_window", 0);
            }
        }

        private string MakeClickTileAction(string tileId) {
            return string.Format(NewsActionClickTile, tileId);
        }

        private void OnTileClick(string tileId) {
            // Every tile click is logged first. The support tile then goes to OnSupportClick, and
            // any other tile opens its configured link.
            AnalyticsUtils.OnNewsAction(MakeClickTileAction(tileId), "standart_window", 0);
            if (tileId == SupportTileId) {
                OnSupportClick();
            }
            else {
                var pairIndex = _links.FindIndex((pair) => pair.tileId == tileId);
                if(pairIndex != -1) {
                    var link = _links[pairIndex].link;
                    OpenUrl(link);
                }
            }
        }

        private void OnSupportClick() {
            // When Helpshift is available, the loading splash is shown only if a holder came back,
            // and the callback hides it again. Otherwise a web help page opens.
            if (HelpshiftService.IsAvailable()) {
                _supportLoadingMetaHolder = MenuContext.HelpshiftService.LoadMetaAndShowFaq(() => MenuContext.CoreGameUI.HideLoadingSplash());
                if (_supportLoadingMetaHolder != null) {
                    MenuContext.CoreGameUI.ShowLoadingSplash();
                }
            } else {
                Application.OpenURL("https://help.example/a/war-robots/?p=web");
            }
        }

        private void OnNewsClick(string newsId, string url, long createdAt) {
            // Slide clicks are always logged, but a URL is opened only when it is non-empty.
            AnalyticsUtils.OnNewsAction(NewsActionClick, newsId, createdAt);
            if (!string.IsNullOrEmpty(url)) {
                OpenUrl(url);
            }
        }


        /// <summary>
        /// Serializable so that Unity can show and save the list of links in the inspector.
        /// </summary>
        [Serializable]
        private class Link
        {
            public string tileId;
            public string link;
        }
    }
}
