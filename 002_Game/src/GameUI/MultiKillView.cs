/*
 * Reacts to the match's multi-kill events for the local player. It shows the localized caption for
 * the streak with a fade-in animation and plays a sound picked by streak size. It subscribes in
 * Awake and unsubscribes in OnDestroy.
 */
using Game.Core;
using Game.Actor;
using Game.Localization;
using Solvovel.App.Utils.Extensions;
using UnityEngine;
using UnityEngine.UI;

namespace GameUI
{
    public class MultiKillView : MonoBehaviour
    {
        [SerializeField] private Animator _animator;
        [SerializeField] private Text _series;
        
        [SerializeField] private AudioSource _audio;
        [SerializeField] private AudioClip[] _clips;

        private const string FadeInAnimationName = "FadeIn";

        private void Awake()
        {
            MatchContext.MultiKillService.OnMultiKillHappened += MultiKillHappened;
        }

        private void OnDestroy()
        {
            MatchContext.MultiKillService.May(x => x.OnMultiKillHappened -= MultiKillHappened);
        }

        private void MultiKillHappened(IActor actor, short streakSize, short tokens)
        {
            // Multi-kills by other actors are ignored.
            if (actor == PlayerActor.instance)
            {
                SetText(Localization.GetText(MatchContext.MultiKillService.GetLocKeyForStreak(streakSize), true));
                
                // The streak is clamped to 1..clip count and then made zero-based. With 3 clips,
                // streak 1 plays clip 0, streak 5 plays clip 2, and a streak of 0 also plays clip
                // 0.
                _audio.clip = _clips[Mathf.Clamp(streakSize, 1, _clips.Length) - 1];
                _audio.Play();
            }
        }

        private void SetText(string value)
        {
            UIUtils.SetValueToText(_series, value);
            // Layer -1 plays the first state named FadeIn that the Animator finds.
            _animator.Play(FadeInAnimationName, -1);
        }
    }
}
