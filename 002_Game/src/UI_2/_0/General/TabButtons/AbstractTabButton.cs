/*
 * Base behaviour for a single tab in a tab strip. Setup fills the index, per-state texts, badge
 * and tutorial arrows from one TabSettings entry. Every state change goes through SwitchState,
 * which applies the look through virtual hooks and then raises onSelect for selection changes.
 * Subclasses change the look by overriding SetSelected, SetUnselected, SetDisabled or SetupButton.
 * Clicks don't change state here: OnClick only reports Index, and the owning widget decides which
 * tab to select.
 */
using BattleMechs.Common.Utils;
using System;
using BattleMechs.Client.Api.V1.Matches;
using BattleMechs.Client.ModelV2;
using FlatBuffers;
using Game.Core;
using Game.Localization;
using UI_2._0.Backoffice.Utils;
using Solvovel.App.Utils.Extensions;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;
using HeurekaGames;
using Scripts.Utils;
using Solvovel.App.Utils.Backoffice.Backgrounds;
using UnityEngine.Assertions;
using BattleMechs.Client.Net.Extensions;

namespace UI_2._0.General.TabButtons
{
    public abstract class AbstractTabButton : MonoBehaviour, ITabButton, TutorialTarget.ITabCallback
    {
        /// <summary>
        /// Raised with true on Selected and false on Unselected; Disabled and Loading raise
        /// nothing.
        /// </summary>
        public event Action<bool> onSelect;
        
        [SerializeField] private Text _tabText;
        [SerializeField] private Button _button;
        [SerializeField] private Sprite _disabledSprite;
        [SerializeField] private CanvasGroup _canvasGroup;
        
        [Header("Optional")]
        [SerializeField] private StickerNotifier _badge;
        [SerializeField] private GameObject _loadingState;
        [SerializeField] private TutorialTarget _tutorialTarget;

        [SerializeField] protected Color _selectedTextColor = Color.white;
        [SerializeField] protected Color _unSelectedTextColor = Color.white;
        [SerializeField] protected Color _disabledTextColor = Color.white;
        
        /// <summary>
        /// Per-state texts, null when the key is empty. Unselected and disabled then fall back to
        /// the selected text.
        /// </summary>
        protected string _selectedText;
        protected string _unselectedText;
        protected string _disabledText;
        
        public TabButtonState State { get; private set; }
        
        public int Index { get; private set; }
        /// <summary>
        /// Carries this tab's Index; the widget subscribes its SelectTab here.
        /// </summary>
        public event Action<int> OnClicked;

        public void OnClick()
        {
            OnClicked.SafeInvoke(Index);
        }

        public void Select()
        {
            SwitchState(TabButtonState.Selected);
        }

        public void Unselect()
        {
            SwitchState(TabButtonState.Unselected);
        }

        public void Disable()
        {
            SwitchState(TabButtonState.Disabled);
        }

        public void ShowLoading()
        {
            SwitchState(TabButtonState.Loading);
        }

        public void SetInteractable(bool interactable)
        {
            // Sets both enabled and interactable. Later state changes rewrite only interactable
            // through SetupButton, so a false enabled keeps a locked tab inert after it is
            // redrawn.
            _button.enabled = _button.interactable = interactable;
        }

        public void SetTransparent(bool isLocked)
        {
            if (_canvasGroup != null)
            {
                // Locked tabs are drawn at half opacity.
                _canvasGroup.alpha = isLocked ? 0.5f : 1f;
            }
        }

        /// <summary>
        /// Must run before the tab is used. It ends in Unselected, which raises onSelect(false).
        /// </summary>
        public void Setup(TabWidgetSettings.TabSettings settings, bool localizeStrings)
        {
            Index = settings.Index;
            _selectedText = TryLocalize(settings.SelectedTextKey, localizeStrings);
            _unselectedText = TryLocalize(settings.UnselectedTextKey, localizeStrings);
            _disabledText = TryLocalize(settings.DisabledTextKey, localizeStrings);
            
            if (_badge != null)
            {
                _badge.BadgeId = settings.Badge;                
            }

            // An empty TutorialId disables the tutorial target. Otherwise the four arrow flags are
            // read from Direction, the id is copied and the target resyncs.
            _tutorialTarget.May(x =>
            {
                if (string.IsNullOrEmpty(settings.TutorialId))
                {
                    _tutorialTarget.enabled = false;
                    return;
                }

                x.down  = settings.Direction.Has(TabWidgetSettings.ArrowDirection.Down);
                x.left  = settings.Direction.Has(TabWidgetSettings.ArrowDirection.Left);
                x.right = settings.Direction.Has(TabWidgetSettings.ArrowDirection.Right);
                x.up    = settings.Direction.Has(TabWidgetSettings.ArrowDirection.Up);
                x.Id    = settings.TutorialId;

                x.SyncState();
            });

            SwitchState(TabButtonState.Unselected);
        }

        private string TryLocalize(string key, bool localizeStrings)
        {
            if (key.IsNullOrEmpty()) return null;
            
            // Localized text is upper-cased. With localization off, the raw key is shown
            // unchanged.
            return localizeStrings ? Localization.Localize(key).ToUpper() : key;
        }

        protected void SwitchState(TabButtonState state)
        {
            // The look is applied and events fire before State is assigned, so onSelect handlers
            // still see the previous State.
            switch (state)
            {
                case TabButtonState.Unselected:
                    SetUnselected();
                    onSelect.SafeInvoke(false);
                    break;
                case TabButtonState.Selected:
                    SetSelected();
                    onSelect.SafeInvoke(true);
                    break;
                case TabButtonState.Disabled:
                    SetDisabled();
                    break;
                // Loading looks like Disabled, and additionally hides the label and shows the
                // loading object when one is assigned.
                case TabButtonState.Loading:
                    SetDisabled();
                    if (_loadingState != null)
                    {
                        SetupLoading();
                    }
                    break;
                // Any other value falls back to the disabled look.
                default: 
                    SetDisabled();
                    break;
            }
            
            State = state;
        }

        protected virtual void SetSelected()
        {
            SetupButton(_selectedText, _selectedTextColor, null, false);
        }

        protected virtual void SetUnselected()
        {
            // Only the unselected state is interactable, so clicking a tab that is already
            // selected or disabled does nothing.
            SetupButton(_unselectedText ?? _selectedText, _unSelectedTextColor, null, true);
        }
        
        protected virtual void SetDisabled()
        {
            SetupButton(_disabledText ?? _selectedText, _disabledTextColor, _disabledSprite, false);
        }

        protected void SetupLoading()
        {
            _tabText.gameObject.SetActive(false);
            _loadingState.TrySetActive(true);
        }
        
        /// <summary>
        /// Shows the label and hides the loading object first, which undoes SetupLoading. A null
        /// sprite clears the button image.
        /// </summary>
        protected virtual void SetupButton(string text, Color color, Sprite sprite, bool interactable)
        {
            _tabText.gameObject.SetActive(true);
            _loadingState.TrySetActive(false);
            _tabText.color = color;
            _tabText.text = text;
            _button.image.sprite = sprite;
            _button.interactable = interactable;
        }

        /// <summary>
        /// Destroys the whole tab GameObject, not only this component.
        /// </summary>
        public void Destroy()
        {
            Destroy(gameObject);
        }
    }
}
