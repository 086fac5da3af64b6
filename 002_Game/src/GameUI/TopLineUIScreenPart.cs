/*
 * Keeps the top bar's player level, XP bar, workshop-points panel and bank button up to date while
 * the bar is shown. On show it subscribes to the player's currency and parameter events, refreshes
 * once right away, then reapplies the panel flags held in State. Each refresh writes the level and
 * XP fraction straight into the UI. Currency changes are not drawn here: the old and new amounts
 * are posted as mail messages, and the old amounts come from static caches that persist between
 * refreshes.
 */
using UnityEngine;
using Game.UI;
using Game.Mail;
using Game.Platform;
using Game.Utils;
using System;

namespace GameUI 
{
    public class TopLineUIScreenPart : BaseUIScreenPart
    {
        public UnityEngine.UI.Text playerLevelText;
        public SliderFloatValueRange xpProgressBar;

        #region inspector vars
        [SerializeField]
        private UnityEngine.UI.Text debugExpValue;
        [SerializeField]
        private GameObject WpResourcesPanel;
        [SerializeField]
        private GameObject BankButton;
        [BitMask(typeof(TopPanelStates))]
        [SerializeField]
        public TopPanelStates State;
        #endregion

        /// <summary>
        /// Static, so every instance of this bar shares them and they keep their values after a
        /// hide. They start at 0, so the first messages after launch report a change from 0.
        /// </summary>
        static long cachedSoft;
        static int cachedHard;
        static int cachedResearchPoints;

        /// <summary>
        /// The handler runs once by hand after subscribing, so the bar shows current values at once
        /// rather than waiting for the next player event.
        /// </summary>
        protected override void OnShowActions()
        {
            base.OnShowActions();

            SubscribeToEvents();
            OnPlayerParamsChangedEvent();
            SetState(State);
        }

        protected override void OnHideActions()
        {
            // Clears the flags, so a later show passes None to SetState unless State is set again
            // in between.
            State = TopPanelStates.None;
            UnSubscribeFromEvents();
            base.OnHideActions();
        }

        protected override void OnDestroy()
        {
            // Removing the handlers again here means a destroyed bar is not left on the player
            // events. If a hide has already run, the same removal simply repeats.
            OnHideActions();
            base.OnDestroy();
        }

        public void OnBankButtonClick()
        {
            UIScreen.Show(ScreensManager.Screens.Bank, null);
        }

        /// <summary>
        /// The flags in states are bits that hide things. Each element stays visible only while its
        /// bit is clear. The workshop-points panel also needs the laboratory button to be both
        /// visible and accessible.
        /// </summary>
        public void SetState(TopPanelStates states)
        {
            WpResourcesPanel.SetActive(((states & TopPanelStates.NoWorkshopPoints) == 0) && Laboratory.LaboratoryButtonVisible && Laboratory.LaboratoryButtonAccessible);
            BankButton.SetActive((states & TopPanelStates.NoBankButton) == 0);

            State = states;
        }

        #region Events
        private void SubscribeToEvents()
        {
            Player.playerCurrencyChangedEvent += OnPlayerParamsChangedEvent;
            Player.playerParamsChangedEvent += OnPlayerParamsChangedEvent;   
        }

        private void UnSubscribeFromEvents()
        {
            Player.playerCurrencyChangedEvent -= OnPlayerParamsChangedEvent;
            Player.playerParamsChangedEvent -= OnPlayerParamsChangedEvent;   
        }

        private void OnPlayerParamsChangedEvent()
        {
            playerLevelText.text = "" + Player.level;
            // Numerator and denominator are both measured from the previous level's threshold, and
            // the cast makes the division floating-point. For example, prev 100, next 200,
            // experience 150 gives 50 / 100 = 0.5.
            xpProgressBar.value = (float)(Player.experience - Player.experienceForPrevLevel) / (Player.experienceForNextLevel - Player.experienceForPrevLevel);

            // Each message carries the cached previous amount and the current one. This lets the
            // listeners animate the difference.
            MailMessenger.AddMessageToInbox(new CurrencyValueChangedMailMessage(CurrencyAnimator.Type.SILVER, cachedSoft, Player.softMoney));
            MailMessenger.AddMessageToInbox(new CurrencyValueChangedMailMessage(CurrencyAnimator.Type.GOLD, cachedHard, Player.hardMoney));
            MailMessenger.AddMessageToInbox(new CurrencyValueChangedMailMessage(CurrencyAnimator.Type.RESEARCH_POINTS, cachedResearchPoints, Player.researchPoints));

            // The caches are updated only after posting, so the next refresh reports this call's
            // values as the old ones.
            cachedSoft = Player.softMoney;
            cachedHard = Player.hardMoney;
            cachedResearchPoints = Player.researchPoints;
        }
        #endregion
    }
}
