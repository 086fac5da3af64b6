/*
 * Popup that shows EULA text that is loaded on request. Create instantiates it and returns a
 * promise, which resolves with Accept when the user accepts. On Start it enters Loading and raises
 * Requested repeatedly with waits taken from a repeater, until SetContents delivers text or the
 * repeater finishes and TimedOut is raised. Listeners such as the mediator do the actual loading.
 */
using System;
using System.Collections;
using Scripts.Utils;
using RSG;
using UnityEngine;
using WWR.UI.Components;

namespace View.Eula
{
    public class EulaContentsPopup : GameUI.WindowLinkView
    {
        /// <summary>
        /// Exactly one of the loading, refresh and contents groups is visible per state.
        /// </summary>
        private enum State {
            Loading,
            TimedOut,
            Ready
        }
        
        private const string PrefabPath = "UI/Popups/Eula/EulaContentsPopup";

        [SerializeField] PooledScrollableText _text;
        [SerializeField] GameObject _loadingGroup;
        [SerializeField] GameObject _refreshGroup;
        [SerializeField] GameObject _contentsGroup;
        
        State _state;
        readonly Promise<EulaUserAction> _promise = new Promise<EulaUserAction>();

        public string Url { get; private set; }
           
        /// <summary>
        /// The URL is stored before Start runs, so the first Requested already sees it.
        /// </summary>
        public static IPromise<EulaUserAction> Create(string manifestUrl)
        {
            var gameObject = UIUtils.InstantinateElement(PrefabPath);
            var popup = gameObject.GetComponent<EulaContentsPopup>();
            popup.Url = manifestUrl;
            return popup._promise;
        }

        public override void Start()
        {
            base.Start();
            Refresh();
        }

        public void AcceptEula()
        {
            _promise.Resolve(EulaUserAction.Accept);
            Close();
        }

        public event Action Requested;
        public event Action TimedOut;
        
        /// <summary>
        /// Supplies the waits between request attempts; it is reset at the start of each loading
        /// run.
        /// </summary>
        readonly Game.Repeater _repeater = new Game.Repeater(1, 2, 4, 8); 

        public void Refresh()
        {
            StartCoroutine(StartLoading());
        }

        public void SetContents(string text)
        {
            // Stopping the loading coroutine keeps its tail from switching the state from Ready to
            // TimedOut.
            StopAllCoroutines();
            SetState(State.Ready);
            _text.SetText(text);
        }

        IEnumerator StartLoading()
        {
            SetState(State.Loading);
            _repeater.Reset();
            // The loop also ends if the state leaves Loading; then the state is set to TimedOut
            // after the loop.
            while (!_repeater.Finished && _state == State.Loading)
            {
                Requested.SafeInvoke();
                yield return new WaitForSeconds(_repeater.NextTimeout());
            }
            // Reached only when the coroutine was not stopped, so the refresh group appears and
            // listeners cancel pending work.
            SetState(State.TimedOut);
            TimedOut.SafeInvoke();
        }

        void SetState(State state)
        {
            _state = state;
            _loadingGroup.SetActive(state == State.Loading);
            _refreshGroup.SetActive(state == State.TimedOut);
            _contentsGroup.SetActive(state == State.Ready);
        }
    }
}
