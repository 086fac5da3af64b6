/*
 * Kill-streak badge for the local player, used only when the resurrection service is enabled;
 * otherwise Start hides it and waits for the enable event. It follows the current player actor and
 * listens to that actor's MultiKill player status. Each multi-kill shows "X{streak}" and schedules
 * a blink for the last seconds of the status. The badge resets when the status ends or the actor
 * becomes null.
 */
using System.Collections;
using Game;
using Game.Actor;
using Game.Common;
using Game.Core;
using Game.Mail;
using Game.PlayerStatuses;
using Solvovel.App.Utils.DisposableManagement;
using Solvovel.App.Utils.Extensions;
using UnityEngine;
using UnityEngine.UI;

namespace UI.Battle.Resurrection
{
    public class BonusToken : MatchCurrencyStateDependentHudProvider
    {
        /// <summary>
        /// Seconds before the MultiKill status ends at which blinking starts.
        /// </summary>
        [SerializeField] private int _blinkAnimationDuration = 7;
        [SerializeField] private Text _killStreakSize;
        [SerializeField] private Animator _animator;

        private Coroutine _coroutine;
        private IPlayerStatusManager _actorPlayerStatusManager;
        private IActor _actor;
        private int _killstreak;
        /// <summary>
        /// Last MultiKill active state seen, so only changes between on and off are acted on.
        /// </summary>
        private bool _isKillStreakEffectActive;

        private const string HideTriggerName = "Hide";
        private const string KillStreakTriggerName = "OnKillStreak";
        private const string BlinkParamName = "Blinking";

        protected override bool IsEnabledInThisMatch => MatchContext.ResurrectionService.IsEnabled;

        private void Start()
        {
            if (!IsEnabledInThisMatch)
            {
                // Init runs later from the enable event, which also reactivates the object.
                MatchContext.ResurrectionService.OnResurrectionServiceEnabled.MapListener(Init).DisposeWith(this);
                gameObject.SetActive(false);
                return;
            }

            Init();
        }

        private void Init()
        {
            Subscribe();
            MatchContext.MultiKillService.OnMultiKillHappened += OnKillStreak;
            PlayerActor.InstanceChangedEvent += OnActorChanged;
            // Attaches to whatever actor is current at init time; later swaps arrive through
            // OnActorChanged.
            SubscribeToActor(PlayerActor.instance);
            
            gameObject.SetActive(true);
        }

        private void OnActorChanged(IActor actor)
        {
            // Detaches from the previous status manager first, so one manager is never subscribed
            // twice.
            UnsubscribeFromActor();
            SubscribeToActor(actor);
            if (actor == null)
                ResetKillStreak();

        }

        private void OnKillStreak(IActor actor, short killStreak, short tokenCount)
        {
            // Streak events for other actors are ignored.
            if (actor != PlayerActor.instance)
                return;

            _killstreak = killStreak;

            SetKillStreak();
        }

        private void SubscribeToActor(IActor actor)
        {
            // Only actors that implement IHas<IPlayerStatusManager> are tracked. The handler is
            // then called once to take up the MultiKill state the actor already has.
            if (actor is IHas<IPlayerStatusManager> has)
            {
                _actorPlayerStatusManager = has.iface;
                _actorPlayerStatusManager.Changed += OnPlayerStatusChanged;
                OnPlayerStatusChanged(PlayerStatusType.MultiKill);
            }
        }

        private void UnsubscribeFromActor()
        {
            if (_actorPlayerStatusManager != null)
            {
                _actorPlayerStatusManager.Changed -= OnPlayerStatusChanged;
                _actorPlayerStatusManager = null;
            }
        }

        private void OnPlayerStatusChanged(PlayerStatusType effectType)
        {
            if (effectType != PlayerStatusType.MultiKill)
                return;

            var isKillStreakEffectActive = _actorPlayerStatusManager.IsActive(effectType);

            // Repeat reports of the same state do nothing. Going from active to inactive resets
            // the badge; becoming active only records the new state.
            if (isKillStreakEffectActive == _isKillStreakEffectActive)
                return;

            _isKillStreakEffectActive = isKillStreakEffectActive;

            if (!_isKillStreakEffectActive)
            {
                ResetKillStreak();
            }
        }

        private void ResetKillStreak()
        {
            _killstreak = 0;
            // Sets the hide trigger, stops any pending blink, and clears a KillStreak trigger the
            // Animator has not yet consumed, so the badge does not show again.
            _animator.SetTrigger(HideTriggerName);
            _coroutine.May(StopCoroutine);
            _animator.ResetTrigger(KillStreakTriggerName);
            _animator.SetBool(BlinkParamName, false);
        }

        protected override void OnDestroy()
        {
            UnsubscribeFromActor();

            // Checked because the match's multi-kill service may already be gone while this object
            // is destroyed.
            if (MatchContext.MultiKillService != null)
                MatchContext.MultiKillService.OnMultiKillHappened -= OnKillStreak;

            _coroutine.May(StopCoroutine);
            PlayerActor.InstanceChangedEvent -= OnActorChanged;

            base.OnDestroy();
        }

        private void SetKillStreak()
        {
            _animator.SetBool(BlinkParamName, false);
            _animator.ResetTrigger(HideTriggerName);
            _animator.SetTrigger(KillStreakTriggerName);
            // Shows at least X1, so a streak of 0 is displayed as "X1".
            _killStreakSize.text = $"X{Mathf.Max(1, _killstreak)}";

            // Cancels any earlier blink timer before scheduling a new one for the refreshed
            // status.
            _coroutine.May(StopCoroutine);
            _coroutine = null;
            SetupAnimationCoroutine();
        }

        private void SetupAnimationCoroutine()
        {
            var multiKill = _actorPlayerStatusManager.GetStatusByType(PlayerStatusType.MultiKill);
            var effectEnd = multiKill?.ActiveTo ?? 0;
            // Network time is truncated to whole seconds. With ActiveTo 120, PhotonNetwork.time
            // 100.7 and a duration of 7, the result is 120 − 100 − 7 = 13, so blinking starts 7
            // seconds before the end. A missing status yields 0 and no blink.
            float timeLeft = effectEnd - (int)PhotonNetwork.time - _blinkAnimationDuration;

            if (timeLeft <= 0f)
                return;

            _coroutine = StartCoroutine(AnimationCoroutine(timeLeft));
        }

        private IEnumerator AnimationCoroutine(float time)
        {
            // WaitForSeconds uses scaled game time.
            yield return new WaitForSeconds(time);
            
            _animator.SetBool(BlinkParamName, true);
        }
    }
}
