/*
 * Keeps a set of tab buttons in step with one selected index. Start subscribes to each button's
 * click event and marks CurrentTabIndex (0 by default) as selected. While activate is true, a
 * click raises onTabClicked, raises onTabChanged only when the index differs from the current one,
 * then selects it. Selecting clears every button's mark and then marks the buttons whose index
 * field matches. Select, enable and disable find buttons by their index field, while GetTab and
 * ShowTab use array position.
 */
using System;
using GameUI;
using UnityEngine;
using Scripts.Utils;

namespace GameUI
{
    [Obsolete]
    public class BaseTabController : MonoBehaviour
    {
        /// <summary>
        /// Start and most loops dereference every element without a check, so entries must be
        /// non-null; only UnSubscribeFromEvents skips nulls.
        /// </summary>
        public BaseTabButton[] tabButtons;

        /// <summary>
        /// When false, clicks neither raise events nor change selection, but the public select,
        /// enable and show methods still work.
        /// </summary>
        public bool activate = true;

        /// <summary>
        /// Raised on every accepted click, including a click on the tab that is already selected.
        /// </summary>
        public event Action<int> onTabClicked;
        public event Action<int> onTabChanged;

        /// <summary>
        /// Set only by MakeTabSelected, which doesn't check the value, so it can hold an index no
        /// button carries.
        /// </summary>
        public int CurrentTabIndex { get; private set; }

        protected virtual void Start()
        {
            SubscribeToEvents();
            MakeTabSelected(CurrentTabIndex);
        }

        protected virtual void OnDestroy()
        {
            UnSubscribeFromEvents();
        }

        protected virtual void SubscribeToEvents()
        {
            for (int i = 0; i < tabButtons.Length; i++)
            {
                tabButtons[i].onClicked += OnTabClicked;
            }
        }

        protected virtual void UnSubscribeFromEvents()
        {
            for (int i = 0; i < tabButtons.Length; i++)
            {
                // During OnDestroy some buttons may already be destroyed, and Unity's overloaded
                // null check lets the loop skip them.
                if (tabButtons[i] != null)
                {
                    tabButtons[i].onClicked -= OnTabClicked;
                }
            }
        }

        protected virtual void OnTabClicked(int index)
        {
            if (activate)
            {
                onTabClicked.SafeInvoke(index);
                // Runs before SelectTab updates CurrentTabIndex, so it compares against the old
                // index: with tab 1 current, clicking 2 raises it and clicking 1 does not.
                onTabChanged.SafeInvokeCondition((index != CurrentTabIndex), index);
                SelectTab(index);
            }
        }

        public virtual BaseTabButton GetTab(int index)
        {
            // Bounds check by array position; SelectTab, DisableTab and EnableTab check the
            // buttons' index fields instead, so the two kinds of index must match for all methods
            // to agree.
            if (index < 0 || index >= tabButtons.Length)
            {
                return null;
            }

            return tabButtons[index];
        }

        public virtual void MakeTabSelected(int index)
        {
            // The index is stored first, and all marks are cleared before marking, so only the
            // matching buttons end up selected.
            CurrentTabIndex = index;
            MarkAllUnSelected();
            MarkButtonSelected(index);
        }

        protected virtual void MarkButtonSelected(int index)
        {
            for (int i = 0; i < tabButtons.Length; i++)
            {
                // Matches on the button's own index field, not its array position; two buttons
                // with the same index would both be marked.
                if (tabButtons[i].index == index)
                {
                    tabButtons[i].MarkSelected();
                }
            }
        }

        protected virtual void MarkAllUnSelected()
        {
            for (int i = 0; i < tabButtons.Length; i++)
            {
                tabButtons[i].MarkUnSelected();
            }
        }

        public virtual void DisableAllTabs()
        {
            for (int i = 0; i < tabButtons.Length; i++)
            {
                // Each DisableTab call also re-applies the current selection, so this happens once
                // per button.
                DisableTab(tabButtons[i].index);
            }
        }

        public virtual void HideAllTabs()
        {
            for (int i = 0; i < tabButtons.Length; i++)
            {
                tabButtons[i].Hide();
            }
        }

        public virtual void SelectTab(int index)
        {
            if (index < 0 || !TabExists(index))
            {
                return;
            }

            MakeTabSelected(index);
        }

        public virtual void ShowTab(int index)
        {
            if (index < 0 || index >= tabButtons.Length)
            {
                return;
            }

            tabButtons[index].Show();
        }

        public virtual void DisableTab(int index)
        {
            if(index < 0 || !TabExists(index))
            {
                return;
            }

            // TabExists has already confirmed a match, so Find returns a button; only the first
            // one with this index changes.
            Array.Find(tabButtons, btn => btn.index == index).Enable(false);
            // Redraws the selection marks for the current tab after the enabled state has changed.
            MakeTabSelected(CurrentTabIndex);
        }

        public virtual void EnableTab(int index)
        {
            if (index < 0 || !TabExists(index))
            {
                return;
            }

            Array.Find(tabButtons, btn => btn.index == index).Enable(true);
            MakeTabSelected(CurrentTabIndex);
        }

        bool TabExists(int index)
        {
            foreach (var btn in tabButtons)
                if (btn.index == index)
                    return true;
            
            return false;
        }

        public void EnableAndShowTab(int index)
        {
            EnableTab(index);
            // EnableTab finds the button by its index field and ShowTab by array position, so both
            // act on the same button only when the two agree.
            ShowTab(index);
        }
    }
}
