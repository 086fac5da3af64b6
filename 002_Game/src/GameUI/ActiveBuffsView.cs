/*
 * Active-buffs popup view. It creates its presenter in Awake, raises OnCancelClickEvent from the
 * cancel button and the back action, and rebuilds the scroll list from a template child.
 */
using System;
using BattleMechs.Client.Message.Buff;
using UnityEngine;

namespace GameUI
{
    public class ActiveBuffsView : BattleView, IActiveBuffsView
    {
        [SerializeField]
        private RectTransform _scrollContent;
        /// <summary>
        /// Template row kept under _scrollContent. It is cloned once per buff and never destroyed.
        /// </summary>
        [SerializeField]
        private GameObject _initial;

        private IBattlePresenter _presenter;

        public event EventHandler OnCancelClickEvent;

        private void Awake()
        {
            _presenter = new ActiveBuffsPresenter(this);
            _presenter.Init();
        }

        public void OnCancelButtonClick()
        {
            if (OnCancelClickEvent != null)
            {
                OnCancelClickEvent(this, EventArgs.Empty);
            }
        }

        public void FillList(ClientBuffInfo[] buffs)
        {
            // Null leaves the existing rows in place, while an empty array clears them.
            if (buffs == null)
            {
                return;
            }

            // Unity's Destroy takes effect at the end of the frame, so the old rows still exist
            // while the new ones are added.
            foreach (Transform child in _scrollContent)
            {
                if (child.gameObject != _initial)
                {
                    Destroy(child.gameObject);
                }
            }

            for (int i = 0; i < buffs.Length; i++)
            {
                GameObject t = Instantiate(_initial, _scrollContent, false);
                // Clones are activated because the template is hidden after the first fill. A
                // clone without ActiveBuffsListElement is destroyed.
                t.SetActive(true);
                t.name = "item-" + i;
                ActiveBuffsListElement el = t.GetComponent<ActiveBuffsListElement>();

                if (el != null)
                {
                    el.Setup(buffs[i]);
                }
                else
                {
                    Destroy(t);
                }
            }

            // The template is hidden only after cloning, so it never shows up as a row.
            _initial.SetActive(false);
        }

        public override void HandleBackClick()
        {
            OnCancelButtonClick();
        }
    }
}
