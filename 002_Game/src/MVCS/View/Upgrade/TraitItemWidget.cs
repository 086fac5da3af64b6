/*
 * Shows one trait as a name, an icon, a value text, a delta text and two fill bars, and animates
 * changes between them. SetData only queues the data. Update applies every queued entry in order,
 * and each application stops the running coroutines, so only the newest entry's animations keep
 * going. The TraitCommand on the data decides whether the bars and the value are set at once or
 * animated, and which Animator state is sent. Normalize scales values into bar fill using the
 * data's min and max.
 */
using System.Collections;
using System.Collections.Generic;
using GameUI.UI;
using Game.Localization;
using UnityEngine;
using UnityEngine.UI;

namespace MVCS.View.Upgrade {
    public class TraitItemWidget : MonoBehaviour {
        /// <summary>
        /// The integer values are written to the TraitState animator parameter, so their order must
        /// match the states set up in the Animator.
        /// </summary>
        private enum AnimatorState {
            Idle,
            Advanced,
            InProgress,
            Maximized
        }

        private static readonly int StateParameter = Animator.StringToHash("TraitState");
        private static readonly int ChangeStateTrigger = Animator.StringToHash("ChangeState");
        
        [SerializeField]
        private Animator _animator;
        
        [SerializeField]
        private Text _traitNameText;
        
        [SerializeField]
        private FormattedText _valueText;
        
        [SerializeField]
        private FormattedText _deltaText;
        
        [SerializeField]
        private GameObject _deltaGlow;

        [SerializeField]
        private Image _traitIcon;

        [SerializeField]
        private Image _currentBar;
        
        [SerializeField]
        private Image _nextBar;

        [SerializeField]
        private TraitPresetCollection _presets;
        
        /// <summary>
        /// Fraction of MinValue used as the bar's zero point, so a trait at its minimum still shows
        /// part of a bar.
        /// </summary>
        [SerializeField]
        private float _startValueOffset = 0.4f;

        [SerializeField]
        private float _advanceDuration = 0.5f;
            
        /// <summary>
        /// Data waits here until the next Update, which runs only while the object is active, so no
        /// animation starts on an inactive widget.
        /// </summary>
        private readonly Queue<TraitData> _unuppliedData = new Queue<TraitData>();
        
        public void SetData(TraitData data) {
            _unuppliedData.Enqueue(data);
        }

        private void Update() {
            while (_unuppliedData.Count > 0) {
                ApplyData(_unuppliedData.Dequeue());
            }
        }

        private void ApplyData(TraitData data) {
            StopAllCoroutines();

            var preset = _presets.Find(data.Type);
            var unit = preset != null && !string.IsNullOrEmpty(preset.Unit)
                            ? Localization.GetText(preset.Unit, true)
                            : string.Empty;

            _traitIcon.sprite = preset != null ? preset.Icon : null;
            _traitNameText.text = preset != null ? Localization.GetText(preset.Name, false) : string.Empty;

            bool isFloat = preset != null && preset.IsFloat;
            
            float currentValue = Normalize(data.Value, data.MinValue, data.MaxValue);
            float nextValue = Normalize(data.NextValue, data.MinValue, data.MaxValue);
            // Compares raw values rather than normalized ones, and uses Approximately to tolerate
            // float rounding.
            bool maximized = Mathf.Approximately(data.Value, data.MaxValue);

            SetValue(data.Value, unit, isFloat);

            // Set animates both bars from their current fill and shows the gain. Progress and
            // Advance set the bars at once, and Advance also counts the value text up.
            switch (data.Command) {
                case TraitCommand.Init:
                    SetBars(currentValue, nextValue);
                    SetAnimatorState(maximized ? AnimatorState.Maximized : AnimatorState.Idle);
                    break;
                
                case TraitCommand.Set:
                    StartCoroutine(AdvanceBars(currentValue, nextValue, maximized));
                    SetDelta(data.Value, data.NextValue, unit, isFloat);
                    SetAnimatorState(maximized ? AnimatorState.Maximized : AnimatorState.Idle);
                    break;
                
                case TraitCommand.Progress:
                    SetBars(currentValue, nextValue);
                    SetDelta(data.Value, data.NextValue, unit, isFloat);
                    SetAnimatorState(maximized ? AnimatorState.Maximized : AnimatorState.InProgress);
                    break;

                case TraitCommand.Advance:
                    SetBars(currentValue, nextValue);
                    StartCoroutine(AdvanceValue(data.Value, data.NextValue, unit, isFloat));
                    SetAnimatorState(maximized ? AnimatorState.Maximized : AnimatorState.Advanced);
                    break;
                
                case TraitCommand.ForceMax:
                    SetBars(1f, 1f);
                    SetAnimatorState(AnimatorState.Maximized);
                    break;
            }
        }

        /// <summary>
        /// Example with min 10, max 20 and offset 0.4: min becomes 4 and the range 16, so value 10
        /// fills 0.375 and value 20 fills 1. A zero or negative range returns 0 instead of
        /// dividing.
        /// </summary>
        private float Normalize(float value, float min, float max) {
            min = min * _startValueOffset;
            var range = max - min;
            return  range > 0f ? (value - min) / range : 0;
        }

        private void SetDelta(float current, float next, string unit, bool isFloat) {
            // A negative gain is clamped to zero, which also hides the delta text and the glow.
            var delta = Mathf.Max(next - current, 0f);
            
            _deltaText.Apply(UIUtils.GetFormattedStringForTraitValue(delta, isFloat), unit);
            
            var deltaVisible = delta > 0f;

            _deltaGlow.SetActive(deltaVisible);
            _deltaText.gameObject.SetActive(deltaVisible);
        }

        private void SetBars(float current, float next) {
            _currentBar.fillAmount = current;
            _nextBar.fillAmount = next;
        }

        private IEnumerator AdvanceBars(float current, float next, bool maximized) {
            yield return AnimateBar(_currentBar, current);

            // At the maximum, the next bar jumps straight to its value instead of animating, and
            // the state is sent again once the current bar has finished.
            if (maximized) {
                SetAnimatorState(AnimatorState.Maximized);
                _nextBar.fillAmount = next;
            } else {
                yield return AnimateBar(_nextBar, next);
            }
        }
        
        private IEnumerator AnimateBar(Image bar, float target) {
            var remainTime = _advanceDuration;
            var currentValue = bar.fillAmount;
            // Speed is linear from the starting fill: going from 0.2 to 0.6 over 0.5 s moves 0.8
            // per second. The last assignment snaps to the exact target, because the final frame's
            // step can overshoot or fall short.
            var speed = (target - currentValue) / _advanceDuration;
            
            while (remainTime > 0f) {
                bar.fillAmount = currentValue;
                currentValue += speed * Time.deltaTime;
                remainTime -= Time.deltaTime;
                yield return null;
            }
            
            bar.fillAmount = target;
        }

        /// <summary>
        /// Counts the value text from current to next at constant speed while the remaining gain
        /// shrinks each frame. At the end it shows next and restores the full gain measured from
        /// current.
        /// </summary>
        private IEnumerator AdvanceValue(float current, float next, string unit, bool isFloat) {
            var remainTime = _advanceDuration;
            var speed = (next - current) / _advanceDuration;
            var currentValue = current;
            
            while (remainTime > 0f) {
                SetValue(currentValue, unit, isFloat);
                SetDelta(currentValue, next, unit, isFloat);
                currentValue += speed * Time.deltaTime;
                remainTime -= Time.deltaTime;
                yield return null;
            }
            
            SetValue(next, unit, isFloat);
            SetDelta(current, next, unit, isFloat);
        }

        private void SetValue(float value, string unit, bool isFloat) {
            _valueText.Apply(UIUtils.GetFormattedStringForTraitValue(value, isFloat), unit);
        }
        
        private void SetAnimatorState(AnimatorState state) {
            // The integer is set before the trigger, so the transition fired by ChangeState reads
            // the new state.
            _animator.SetInteger(StateParameter, (int)state);
            _animator.SetTrigger(ChangeStateTrigger);
        }
    }
}
