/*
 * Inbox slide that shows its workshop button only when the workshop is supported and enabled, and
 * whose button action opens the workshop screen.
 */
using Game.Core;
using GameUI;
using GameUI.ScreensManager;
using Solvovel.App.Utils.Extensions;
using UnityEngine;

namespace Game.Inbox.UI
{
    public class ToWorkshopSlide : YouTubeSlide
    {
        [SerializeField]
        private GameObject _workshopButton;

        protected override void Awake()
        {
            base.Awake();

            // Both flags must be true; if either is false, the button stays hidden.
            var isVisible = MenuContext.Workshop.IsWorkshopSupported && MenuContext.Workshop.IsWorkshopEnabled;
            _workshopButton.TrySetActive(isVisible);
        }

        public void GotoWorkshop()
        {
            UIScreen.Show(Screens.Workshop, null);
        }
    }
}
