/*
 * Plays the red envelope opening through three state objects that share one Animation, particle
 * holder and fader. In Awake the controller instantiates the envelope prefab far below the scene,
 * sends its two renderers' output to raw images, builds the states and starts in the reset state.
 * ChangeAnimationState finishes the current state, stopping its coroutine and hiding the fader,
 * before beginning the next one. The open and skip states both end by stopping the animation and
 * calling OnAnimationCompleted. That dispatches OnComplete and resolves the promise from
 * StartAnimation, while the reset state only rewinds to the first frame.
 */
using System.Collections;
using Game;
using Game.Validation;
using Solvovel.App.Utils;
using Solvovel.App.Utils.Extensions;
using RSG;
using Scripts.Utils;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;

namespace MVCS.View.Gacha.NewGacha.Widgets
{
    public abstract class GachaAnimationState
    {
        /// <summary>
        /// Taken from the Animation's default clip in the constructor; every state acts on that
        /// clip alone.
        /// </summary>
        protected readonly string AnimationName;
        protected readonly Animation _animation;
        protected readonly float _animationLength;
        protected Coroutine _coroutine;
        protected GameObject _particleHolder;
        protected GameObject _fader;

        public abstract void Begin();

        protected GachaAnimationState(Animation animation, GameObject particleHolder, GameObject fader)
        {
            _animation = animation;
            AnimationName = _animation.clip.name;
            // Length at speed 1; the open state divides it by its speed coefficient.
            _animationLength = _animation[AnimationName].length;
            _particleHolder = particleHolder;
            _fader = fader;
        }

        public void Finish()
        {
            _coroutine.TryStop();
            // Hides the fader for every state; only the open state turns it on.
            _fader.SetActive(false);
        }
    }

    public sealed class OpenAnimationState : GachaAnimationState
    {
        private readonly System.Action _onFinish;
        private readonly OpenAnimationParams _openAnimationParams;

        public OpenAnimationState(OpenAnimationParams openAnimationParams, System.Action onFinish, Animation animation,
            GameObject particleHolder, GameObject fader) :
            base(animation, particleHolder, fader)
        {
            _onFinish = onFinish;
            _openAnimationParams = openAnimationParams;
        }

        public override void Begin()
        {
            //This check prevent restart animation when after clicked on screen
            if (_animation.isPlaying)
                return;

            _fader.SetActive(true);

            // With a 2 second clip and a coefficient of 0.8, the clip plays at 0.8 speed and the
            // wait below lasts 2 / 0.8 = 2.5 seconds, matching its scaled duration.
            _animation[AnimationName].speed = _openAnimationParams.SpeedCoeffic;
            _animation.Play();
            _coroutine = CoroutineUtils.Reset(WaitAnimation(), _coroutine);
        }

        private IEnumerator WaitAnimation()
        {
            yield return new WaitForSeconds(_animationLength / _openAnimationParams.SpeedCoeffic);
            _animation.Stop();
            _onFinish.SafeInvoke();
        }
    }

    public sealed class SkipAnimationState : GachaAnimationState
    {
        private readonly System.Action _onFinish;

        public SkipAnimationState(System.Action onFinish, Animation animation, GameObject particleHolder,
            GameObject fader) : base(animation, particleHolder, fader)
        {
            _onFinish = onFinish;
        }

        public override void Begin()
        {
            // Playing first makes the time and speed set below act on a running clip.
            if (!_animation.isPlaying)
                _animation.Play();

            // Jumps straight to the end at normal speed; one frame later the clip is stopped and
            // completion is reported, as in the open state.
            _animation[AnimationName].time = _animationLength;
            _animation[AnimationName].speed = 1;
            _coroutine = CoroutineUtils.Reset(ForceFinish(), _coroutine);
        }

        private IEnumerator ForceFinish()
        {
            yield return new WaitForEndOfFrame();
            _animation.Stop();
            _onFinish.SafeInvoke();
        }
    }

    public sealed class ResetAnimationState : GachaAnimationState
    {
        public ResetAnimationState(Animation animation, GameObject particleHolder, GameObject fader) : base(animation,
            particleHolder, fader)
        {
        }

        public override void Begin()
        {
            if (!_animation.isPlaying)
                _animation.Play();
            // Time 0 at speed 0 holds the clip on its first frame. After one frame it is stopped
            // and the speed goes back to 1.
            _animation[AnimationName].time = 0;
            _animation[AnimationName].speed = 0;
            _coroutine = CoroutineUtils.Reset(WaitOneFrame(), _coroutine);
            _particleHolder.SetActive(true);
        }

        private IEnumerator WaitOneFrame()
        {
            yield return new WaitForEndOfFrame();
            _animation.Stop();
            _animation[AnimationName].speed = 1;
        }
    }

    public sealed class NewGachaAnimationController : MonoBehaviour
    {
        [SerializeField, ExpectNotNull] private RedEnvelopData _redEnvelopPrefab;
        [SerializeField, ExpectNotNull] private RawImage _rawImage;
        [SerializeField, ExpectNotNull] private RawImage _rawImageForFirework;
        [SerializeField, ExpectNotNull] private GameObject _fader;
        public readonly Signal OnComplete = new Signal();

        private Animation _animation;

        private GachaAnimationState _curState;
        private SkipAnimationState _skipAnimationState;
        private OpenAnimationState _openAnimationState;
        private ResetAnimationState _resetAnimationState;
        private Promise _animationPromise;
        private RedEnvelopData _envelopeData;


        private void Awake()
        {
            // Placed 1000 units below the origin; it is seen only through the raw images its
            // renderers draw into.
            _envelopeData = Instantiate(_redEnvelopPrefab, new Vector3(0, -1000, 0), Quaternion.identity);
            _animation = _envelopeData.GetAnimation();
            _rawImage.TrySetActive(true);
            _rawImageForFirework.TrySetActive(true);
            
            _envelopeData.GetEnvelopeRenderer().uiTexSprite = _rawImage;
            _envelopeData.GetFireworkRenderer().uiTexSprite = _rawImageForFirework;
            
            _fader.SetActive(false);

            GameObject particleHolder = _envelopeData.GetParticleHolder();
            particleHolder.SetActive(true);

            _resetAnimationState = new ResetAnimationState(_animation, particleHolder, _fader);
            _openAnimationState = new OpenAnimationState(_envelopeData.GetOpenAnimationParams(), OnAnimationCompleted,
                _animation, particleHolder, _fader);
            _skipAnimationState = new SkipAnimationState(OnAnimationCompleted, _animation, particleHolder, _fader);
            // Sets _curState to the reset state, so the envelope starts closed.
            ResetAnimation();
        }

        public IPromise StartAnimation()
        {
            // Repeated calls during an open return the same promise; each new open creates a fresh
            // one.
            if (_curState == _openAnimationState)
                return _animationPromise;
            _animationPromise = new Promise();
            ChangeAnimationState(_openAnimationState);
            return _animationPromise;
        }

        private void OnDestroy()
        {
            // The envelope was instantiated as a separate root object, so it has to be destroyed
            // here; it would not go with this component.
            _curState?.Finish();
            if (_envelopeData && _envelopeData.gameObject)
                Destroy(_envelopeData.gameObject);
        }

        public void ForceComplete()
        {
            if (_curState == _skipAnimationState)
                return;

            ChangeAnimationState(_skipAnimationState);
        }

        public void ResetAnimation()
        {
            if (_curState == _resetAnimationState)
                return;
            ChangeAnimationState(_resetAnimationState);
        }

        private void OnAnimationCompleted()
        {
            OnComplete.Dispatch();
            // OnComplete is dispatched before the promise resolves, so the mediator's completion
            // handler runs before the open chain can continue.
            _animationPromise.Resolve();
        }

        private void ChangeAnimationState(GachaAnimationState newState)
        {
            _curState?.Finish();
            _curState = newState;
            _curState.Begin();
        }
    }
}
