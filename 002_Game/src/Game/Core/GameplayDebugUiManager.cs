/*
 * Begin loads the GameplayDebugUI scene additively and polls the load every half second on the
 * injected coroutine runner. It then keeps the single SpeedView found among loaded objects for
 * ShowUI and HideUI. End stops a pending poll and drops the view. Show and Hide do nothing while
 * the view is unknown or after it was destroyed.
 */
using Game.Core.Types;
using GameUI;
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

namespace Game.Core
{
    public class GameplayDebugUiManager : Controller
    {
        [WRInject]
        public CoroutineRunner coroutineRunner;

        SpeedView _speedView;

        Coroutine _coroutine;
        public override void Begin()
        {
            AsyncOperation asyncOp = SceneManager.LoadSceneAsync("GameplayDebugUI", LoadSceneMode.Additive);
            // With no operation, nothing is polled and the view stays null.
            if (asyncOp == null)
                return;

            _coroutine = coroutineRunner.Start(Waiting(asyncOp));
        }


        public override void End()
        {
            if (_coroutine != null)
            {
                coroutineRunner.Stop(_coroutine);
                _coroutine = null;
            }

            _speedView = null;
        }

        public void HideUI()
        {
            HideView(_speedView);
        }

        public void ShowUI()
        {
            ShowView(_speedView);
        }

        private IEnumerator Waiting(AsyncOperation asyncOp)
        {
            var waitForHalfSecong = new WaitForSeconds(0.5f);
            while (!asyncOp.isDone)
            {
                yield return waitForHalfSecong;
            }
            // Cleared before OnSceneLoaded so End never stops a finished coroutine.
            _coroutine = null;

            OnSceneLoaded();
        }

        /// <summary>
        /// Returns null for zero or several matches, so only an unambiguous view is used.
        /// </summary>
        private T FindObjectOfType<T>() where T : MonoBehaviour,IGameplayDebugView
        {
            T[] objects = GameObject.FindObjectsOfType<T>();
            if (objects.Length == 0)
            {
                return null;
            }

            if (objects.Length > 1)
            {
                return null;
            }

            return objects[0];
        }

        private void ShowView(IGameplayDebugView view)
        {
            if (view == null)
                return;

            view.Show();
        }

        private void HideView(IGameplayDebugView view)
        {
            if (view == null)
                return;

            view.Hide();
        }

        private void OnSceneLoaded()
        {
            _speedView = FindObjectOfType<SpeedView>();
            if (_speedView != null)
                _speedView.onDestroy = () => _speedView = null;
        }
        
    }
}
