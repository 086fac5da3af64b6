/*
 * Creates and tracks a popup's buttons, loading each from a prefab under this object and
 * equalizing their heights once they start. InstantiateButton copies the parameters, wires the
 * click to an async action when one is given, optionally behind a confirm dialog, and registers
 * OnButtonStarted, which runs SyncButtonsSize after new buttons appear. The async action shows a
 * loading state on its button, keeps the returned holder for release on destroy and closes the
 * parent Window on success when the action asks for it. Index-based helpers look buttons up with
 * GetSafe.
 */
using System;
using System.Collections.Generic;
using Game.Core;
using Game.Localization;
using Solvovel.App.Utils.Extensions;
using Scripts.Utils;
using UnityEngine;

namespace GameUI
{
  public class BaseButtonsForPopup : MonoBehaviour
  {
    /// <summary>
    /// Buttons in creation order; the index arguments of SetTimer, ResetButtonParameters and the
    /// other helpers refer to this order.
    /// </summary>
    private readonly List<ButtonForPopup> _buttonList = new List<ButtonForPopup>(UsualButtonCount);
    /// <summary>
    /// Cleared when a button is added and set by SyncButtonsSize, so heights are synced once per
    /// batch of new buttons rather than on every Start.
    /// </summary>
    private bool _buttonSizeSynced;
    private const int UsualButtonCount = 2;
    private Window _parentPopup;
    private Holder _holder;

    protected virtual void Awake()
    {
      // Nearest Window up the hierarchy, closed by async actions whose ShouldPopupClose is set.
      _parentPopup = GetComponentInParent<Window>();
    }

    protected void OnDestroy()
    {
      Holder.SafeRelease(ref _holder);
    }

    public virtual ButtonForPopup AddButton(ButtonForPopupParameters parameters)
    {
      return InstantiateButton(parameters);
    }
    
    public virtual void SetTimer(int index, float second, Action OnStop)
    {
      ButtonForPopup button = _buttonList.GetSafe(index);
      button.May(x => x.SetTimer(second, OnStop));
    }
    
    public bool TryGetButtonByIndex(int index, out ButtonForPopup button)
    {
      button = _buttonList.GetSafe(index);
      return button != null;
    }
    
    protected virtual ButtonForPopup InstantiateButton(ButtonForPopupParameters parameters)
    {
      // Works on a copy so the caller's parameters object keeps its own OnClick when the action
      // click is appended below.
      var toDescruct = new ButtonForPopupParameters(parameters);
      
      string prefabPath = toDescruct.PrefabPath;
      ButtonForPopup popup = null;

      // Loaded with this object as parent; when loading fails nothing is added to the list.
      if (MenuContext.CoreGameUI.LoadUIPrefab(ref popup, prefabPath, null, gameObject.transform))
      {
          _buttonSizeSynced = false;
          popup.OnStarted += OnButtonStarted;
          if (toDescruct.ButtonAction != null)
          {
              // Delegates combine, so the action click runs after any OnClick already given.
              toDescruct.OnClick += BuildOnClickFor(popup, toDescruct.ButtonAction);
          }

          popup.Set(toDescruct);
          popup.gameObject.SetActive(true);
          _buttonList.Add(popup);
      }

      if (popup != null)
      {
          popup.name = popup.name.SafeRemoveCloneSubstring();
          // The name becomes the instance name after SafeRemoveCloneSubstring followed by the
          // button text.
          popup.name += parameters.Text;
      }

      return popup;
    }

    protected Action BuildOnClickFor(ButtonForPopup button, ContextActions.IAsyncButtonAction action)
    {
        Action OnConfirmed = () =>
        {
            button.ShowLoading();
            // The holder from Execute is kept so OnDestroy can release it; success hides loading
            // and may close the parent, failure only hides loading.
            _holder = action.Execute(() =>
            {
                button.HideLoading();
                if (action.ShouldPopupClose)
                {
                    _parentPopup.Close();
                }
            }, button.HideLoading);
        };
        
        // Confirmable actions first show a dialog whose OK runs OnConfirmed and whose Cancel has
        // no click action.
        if (action.IsConfirmable)
        {
            return () => UniversalPopup.Create(new UniversalPopupParameters
            {
                MainText = action.ConfirmText,
                HideButton = true,
                DialogType = UniversalPopupParameters.PopupType.DialogWithoutResources,
                Buttons = new ButtonForPopupParameters[]
                {
                    new ButtonForPopupParameters
                    {
                        Text = Localization.GetText("Cancel", isDry: true),
                        Sound = UISounds.Cancel
                    },
                    new ButtonForPopupParameters
                    {
                        Text = Localization.GetText("OK", isDry: true),
                        Decision = ButtonDecisionColor.Neutral,
                        OnClick = OnConfirmed,
                        Sound = UISounds.Click
                    }
                }
            });
        }
        return OnConfirmed;
    }
    
    public void ResetButtonParameters(int buttonIndex, ButtonForPopupParameters parameters)
    {
        ButtonForPopup button = _buttonList.GetSafe(buttonIndex);
        if (button != null)
        {
            button.Set(parameters);
            SyncButtonsSize();
        }
    }

    public void TryShowOrHideLoading(int buttonIndex, bool show)
    {
      ButtonForPopup button = _buttonList.GetSafe(buttonIndex);
      button.May(x => x.ToggleLoading(show));
    }

    private void SyncButtonsSize()
    {
        // To recalculate content size filtration in order to apply that on button rect
        Canvas.ForceUpdateCanvases();
        
        // Heights are read after the forced canvas update so fitter-driven sizes are current; a
        // result of 0 leaves every button as it is.
        var maxHeight = GetMaxButtonSize();
        if (maxHeight > 0)
        {
            for (var i = 0; i < _buttonList.Count; ++i)
            {
                if (_buttonList[i].Button != null)
                {
                    // ForceHeight turns off the button's content size fitter, so later layout
                    // passes do not undo the forced height.
                    _buttonList[i].ForceHeight(maxHeight);
                }
            }
        }

        _buttonSizeSynced = true;
    }

    private float GetMaxButtonSize()
    {
        // Tallest rect height among buttons that have a Button; buttons without one are skipped.
        float maxHeight = 0;
        for (int i = 0; i < _buttonList.Count; ++i)
        {
            if(_buttonList[i].Button == null) continue;
            
            var rect = _buttonList[i].Button.transform as RectTransform;
            if (rect.rect.height > maxHeight)
            {
                maxHeight = rect.rect.height;
            }
        }

        return maxHeight;
    }
    
    public virtual void Clear()
    {
      if (_buttonList == null)
        return;
      // Destroy takes effect at the end of the frame, but the list is emptied at once, so new
      // buttons start again at index 0.
      foreach (ButtonForPopup button in _buttonList)
        Destroy(button.gameObject);
      _buttonList.Clear();
    }

    protected virtual void OnButtonStarted()
    {
        // Called by each new button's Start; only the first call after buttons were added resyncs.
        if (!_buttonSizeSynced)
        {
            SyncButtonsSize();
        }
    }
  }
}
