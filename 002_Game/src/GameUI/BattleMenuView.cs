/*
 * A battle menu view that turns its button and slider callbacks into events for a
 * BattleMenuPresenter, which it creates and initialises in Awake. The presenter reads and sets the
 * sensitivity slider through the Sensivity, MinSensivity and MaxSensivity properties. While the
 * menu is shown, a coroutine polls the presenter to keep the change-mech button and its countdown
 * up to date. Hide stops that coroutine.
 */
using System;
using System.Collections;
using Game.Localization;
using Game.Match;
using UI;
using UnityEngine;
using UnityEngine.UI;

namespace GameUI
{
    public class BattleMenuView : BattleView, IBattleMenuView
    {
        /// <summary>
        /// Only used as CheckSpawnAvailableFrequency / 4f, so the polling period is 2 / 4 = 0.5
        /// seconds.
        /// </summary>
        private const int CheckSpawnAvailableFrequency = 2;

        [SerializeField] private Slider _sensivity;
        [SerializeField] private Button _changeMechButton;
        [SerializeField] private Text _changeMechTimer;
        [SerializeField] private Text _leaveBattleTip;
        

        private const string BattleLeaveTipTag = "combat/menu/leave_battle_tip";
        private const string BattleLeaveDuelTipTag = "combat/leave_battle/info/duel";

        private IBattleMenuPresenter _presenter;
        /// <summary>
        /// Kept so Hide can stop the same enumerator that Show started.
        /// </summary>
        private IEnumerator _checkSpawnAvailableRoutine;

        public event EventHandler OnChangeMechClickEvent;
        public event EventHandler OnLeaveClickEvent;
        public event EventHandler OnCloseClickEvent;
        public event EventHandler OnSensivityValueChangeEvent;

        private void Awake()
        {
            // The presenter must exist before Show starts polling, because UpdateChangeMechButton
            // reads it on every tick.
            _presenter = new BattleMenuPresenter(this);
            _presenter.Init();
                
        }
        
        public override void Show()
        {
            base.Show();
            // A new enumerator is created on each Show, so polling starts again from a fresh loop.
            _checkSpawnAvailableRoutine = ChangeMechTimer();
            StartCoroutine(_checkSpawnAvailableRoutine);
        }
        
        public override void Hide()
        {
            base.Hide();
            // The null check lets Hide run safely when Show never ran or Hide was already called.
            if (_checkSpawnAvailableRoutine != null)
            {
                StopCoroutine(_checkSpawnAvailableRoutine);
                _checkSpawnAvailableRoutine = null;
            }
        }
        
        private IEnumerator ChangeMechTimer()
        {
            while(true)
            {
                UpdateChangeMechButton();
                // WaitForSecondsRealtime ignores Time.timeScale, so the countdown keeps refreshing
                // even while game time is paused or slowed.
                yield return new WaitForSecondsRealtime(CheckSpawnAvailableFrequency / 4f);
            }
        }
        
        public float Sensivity
        {
            get { return _sensivity.value; }
            set { _sensivity.value = value; }
        }

        /// <summary>
        /// Setter only; it sets the slider's lower bound.
        /// </summary>
        public float MinSensivity
        {
            set { _sensivity.minValue = value; }
        }

        public float MaxSensivity
        {
            set { _sensivity.maxValue = value; }
        }

        public void OnChangeMechButtonClick()
        {
            if (OnChangeMechClickEvent != null)
                OnChangeMechClickEvent(this, EventArgs.Empty);
        }

        public void OnLeaveButtonClick()
        {
            if (OnLeaveClickEvent != null)
                OnLeaveClickEvent(this, EventArgs.Empty);
        }
        
        public void OnCloseButtonClick()
        {
            if (OnCloseClickEvent != null)
                OnCloseClickEvent(this, EventArgs.Empty);
        }

        /// <summary>
        /// The slider value is not passed on in the event; handlers can read it back through
        /// Sensivity.
        /// </summary>
        public void OnSensivitySliderChange(float value)
        {
            if (OnSensivityValueChangeEvent != null)
                OnSensivityValueChangeEvent.Invoke(this, EventArgs.Empty);
        }

        public void ChangeBattleLeaveTip()
        {
            // Duel matches get their own leave-battle tip key, and every other matchmaking type
            // uses the general tip.
            var battleLeaveTipKey = Match.instance.MmType == MatchMakingType.Duel ? BattleLeaveDuelTipTag : BattleLeaveTipTag; 
            _leaveBattleTip.text = Localization.GetText(battleLeaveTipKey, false);
        }

        /// <summary>
        /// The button is interactable only when spawning is available. The timer text is shown only
        /// when spawning is unavailable and a positive wait remains. For example, a time of 0 while
        /// still unavailable hides the timer and leaves the button disabled.
        /// </summary>
        public void UpdateChangeMechButton()
        {
            var isSpawnAvailable = _presenter.IsSpawnAvailable;
            _changeMechButton.interactable = isSpawnAvailable;
            if (isSpawnAvailable)
            {
                _changeMechTimer.gameObject.SetActive(false);
                return;
            }

            var time = _presenter.TimeToSpawnAvailable;
            if (time > 0)
            {
                _changeMechTimer.gameObject.SetActive(true);
                _changeMechTimer.text = UIUtils.GetStringForSeconds(time);    
            }
            else
            {
                _changeMechTimer.gameObject.SetActive(false);
            }
            
        }
    }
}
