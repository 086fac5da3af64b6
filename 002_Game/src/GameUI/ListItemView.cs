/*
 * Base list item that holds typed data and tells single clicks from double clicks. The first
 * OnClick starts a coroutine that waits UIUtils.DoubleClickTime seconds. A second click within
 * that time cancels the wait and raises onDoubleClick instead. If the wait runs out, onClick
 * fires.
 */
using System;
using System.Collections;
using Game.Core;
using UnityEngine;

namespace GameUI
{
    [RequireComponent(typeof(RectTransform))]
    public abstract class ListItemView<D> : MonoBehaviour, IListItemView<D> where D : class
    {
        private D _data;
        private Coroutine _repeatedClickWaiting;

        abstract protected void OnDataChanged();

        public Action<IListItemView<D>> onClick {get; set;}
        public Action<IListItemView<D>> onDoubleClick {get; set;}

        public D Data {
            get { return _data; }
            set {
                // OnDataChanged runs only when the new value is a different reference, so
                // assigning the same object again does nothing.
                if(_data != value) {
                    _data = value;
                    OnDataChanged();
                }
            }
        }

        public Vector2 Size {
            get {
                return GetComponent<RectTransform>().sizeDelta;
            }
        }

        /// <summary>
        /// A pending wait is cancelled on disable, so no delayed single click fires from a hidden
        /// item.
        /// </summary>
        protected virtual void OnDisable() {
            CancelRepeatedClickWaiting();
        }

        private bool RepeatedClickWaiting {
            get {
                return _repeatedClickWaiting != null;
            }
        }

        private void LaunchRepeatedClickWaiting() {
            if(_repeatedClickWaiting == null) {
                // The coroutine runs on the shared CoroutineRunner rather than on this component.
                // It therefore has to be stopped explicitly through CancelRepeatedClickWaiting.
                _repeatedClickWaiting = ApplicationContext.CoroutineRunner.Start(RepeatedClickWaitingCoroutine());
            }
        }

        private void CancelRepeatedClickWaiting() {
            if(_repeatedClickWaiting != null) {
                ApplicationContext.CoroutineRunner.Stop(_repeatedClickWaiting);
                _repeatedClickWaiting = null;
            }
        }

        public void OnClick() {
            if(RepeatedClickWaiting) {
                CancelRepeatedClickWaiting();
                OnDoubleClick();
            }
            else {
                LaunchRepeatedClickWaiting();
            }
        }

        private void OnSingleClick() {
            if(onClick != null) {
                onClick(this);
            }
        }

        private void OnDoubleClick() {
            if(onDoubleClick != null) {
                onDoubleClick(this);
            }
        }

        private IEnumerator RepeatedClickWaitingCoroutine() {
            yield return new WaitForSeconds(UIUtils.DoubleClickTime);
            // The field is cleared before onClick is raised, so a click made inside the handler
            // starts a fresh wait.
            _repeatedClickWaiting = null;
            OnSingleClick();
        }
    }
}
