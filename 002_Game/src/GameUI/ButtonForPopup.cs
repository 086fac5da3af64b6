/*
 * One popup button: applies a ButtonForPopupParameters to its label, color, optional price panel,
 * click action and sound, and can switch to a loading state or run a countdown on its label. Awake
 * finds the child Button, which the height helpers rely on; Start raises OnStarted so the owning
 * button list can equalize heights. ForceHeight disables the content size fitter to pin a height,
 * and Set re-enables it for the next layout pass.
 */
using System;
using Solvovel.App.Utils.Extensions;
using UnityEngine;
using UnityEngine.UI;

namespace GameUI
{
  public class ButtonForPopup : MonoBehaviour
  {
    [SerializeField] private ChangeIconById _button;
    [SerializeField] private TimerUpgrade _text;
    [SerializeField] private GameObject _pricePanel;
    [SerializeField] private ChangeIconById _priceImage;
    [SerializeField] private Text _priceText;
    [SerializeField] private GameObject _loadingAnimationObject;
    [SerializeField] private SoundOnButtonClick _sound;

    /// <summary>
    /// When set, Set copies the inner button's height into this object's LayoutElement min height
    /// so the parent layout reserves the same space.
    /// </summary>
    public bool InheritContentSize;
    
    /// <summary>
    /// Lets ToggleLoading bring the price panel back only for buttons that have a price.
    /// </summary>
    private bool _hasPrice;
    private ContentSizeFitter _contentSizeFitter;
    public Action OnClick;
    public Action OnStarted;
    public Button Button { get; private set; }

    #region Content Size Filtration

    private void SetEnabledContentSizeFitter(bool enable)
    {
        if (Button == null)
        {
            return;
        }
        
        if (_contentSizeFitter == null)
        {
            // Looked up once and cached for later calls.
            _contentSizeFitter = Button.GetComponent<ContentSizeFitter>();
        }
        _contentSizeFitter.May(x => x.enabled = enable);
    }

    public void ForceHeight(float height)
    {
        SetEnabledContentSizeFitter(false);
        var rect = Button.transform as RectTransform;
        rect.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, height);
    }

    #endregion
    
    public void Awake()
    {
        Button = gameObject.GetComponentInChildren<Button>();
    }

    public void Start()
    {
        OnStarted?.Invoke();
    }

    public void OnClickButton()
    {
        if (OnClick != null)
        {
            OnClick();
        }
    }

    public void Set(ButtonForPopupParameters parameters)
    {
        SetEnabledContentSizeFitter(true);

        if (string.IsNullOrEmpty(parameters.Text))
        {
            // Empty or null text hides the label rather than showing a blank one.
            _text.TrySetActive(false);
        }
        else
        {
            _text.gameObject.SetActive(true);
            _text.SetTextAndStopCountdown(parameters.Text);
        }

        // A priced button needs a valid price and both price widgets; it is colored Blue if asked,
        // otherwise Good, and its icon id depends on whether the price includes HARD currency.
        if (parameters.Price.IsValid && _priceText != null && _priceImage != null)
        {
            setButtonColor(parameters.Decision == ButtonDecisionColor.Blue ? parameters.Decision : ButtonDecisionColor.Good);
            ChangeIconById.Change(parameters.Price.Has(Price.CurrencyType.HARD) ? "hc" : "sc", _priceImage.gameObject);
            _priceText.text = UIUtils.ToPriceViewString(parameters.Price, string.Empty);
            _hasPrice = true;
            setActivePricePanel(true);
         }
         else
         {
             setButtonColor(parameters.Decision);
             _hasPrice = false;
             setActivePricePanel(false);
         }

        // A null OnClick keeps the previous handler, so Set cannot clear a click action.
        if (parameters.OnClick != null)
        {
            OnClick = parameters.OnClick;
        }

        if (_sound != null)
        {
            _sound.soundToPlay = parameters.Sound;
        }

        if (InheritContentSize)
        {
            GetComponent<LayoutElement>().minHeight = _button.GetComponent<RectTransform>().sizeDelta.y;
        }
    }

    public void ToggleLoading(bool show)
    {
      // Without a loading object the call changes nothing, not even interactability.
      if (_loadingAnimationObject != null)
      {
        _loadingAnimationObject.SetActive(show);
        Button.interactable = !show;
        // The price panel comes back when loading ends only for priced buttons.
        setActivePricePanel(_hasPrice && !show);
        _text.gameObject.SetActive(!show);
      }
    }
    
    public void ShowLoading()
    {
      ToggleLoading(true);
    }

    public void HideLoading()
    {
      ToggleLoading(false);
    }
    
    public void SetTimer(float second, Action OnStop )
    {
        _text.gameObject.SetActive(true);
        _text.Show(second, OnStop);
    }

    public void SetPrice(int price)
    {
      // Zero or negative prices show empty text.
      _priceText.text = price > 0 ? UIUtils.GetFormatedStringForBigValues(price) : string.Empty;
    }
    
    public void SetText(string value)
    {
      // Writes into the price text, not the label.
      _priceText.text = value;
    }
    
    public float GetTimer()
    {
      return _text.Seconds;
    }
    
    public void Reset()
    {
      _text.Reset();
    }
    
    private void setButtonColor(ButtonDecisionColor decision)
    {
      if (_button != null)
      {
        // The enum's name, such as Neutral, is the icon id used to recolor the button.
        ChangeIconById.Change(decision.ToString("G"), _button.gameObject);
      }
    }
    
    private void setActivePricePanel(bool activate)
    {
        if (_pricePanel == null)
        {
            return;
        }

        _pricePanel.SetActive(activate);
    }
  }
}
