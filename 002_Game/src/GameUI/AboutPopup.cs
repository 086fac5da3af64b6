/*
 * About window that fills its caption and info text from localization tags, adds a single button
 * labelled from the close tag, and then scrolls the text from top to bottom by itself. The scroll
 * runs in Update at scrollSpeed normalized units per second.
 */
using Game.Localization;
using UnityEngine;
using UnityEngine.UI;

namespace GameUI
{
  public class AboutPopup : Window
  {
    #region Static methods
    public static AboutPopup Create()
    {
      AboutPopup popup = UIUtils.InstantinateElement("UI/Popups/AboutPopup").GetComponent<AboutPopup>();
      return popup;
    }
    #endregion

    #region Instance fields and properties
    public BaseButtonsForPopup buttons;
    public ScrollRect textScroll;
    #endregion

    #region Instance methods
    public float scrollSpeed = 1.0f;
    
    public override void Start()
    {
      base.Start();

      // A normalized y of 1 is the top of a ScrollRect, so the text starts at its beginning.
      textScroll.normalizedPosition = Vector2.one;
      _captionText.text = Localization.GetText(_captionTag, isDry: true);
      _infoText.text = Localization.GetText(_infoTag, isDry: true);
      buttons.AddButton(
        new ButtonForPopupParameters
        {
          Text = Localization.GetText(_closeTag, isDry: true),
        }
          );
    }

    private void Update()
    {
      // Each frame y drops by scrollSpeed times the frame time while it is above 0; with the
      // default speed of 1 the text scrolls through in about one second whatever its length.
      if (textScroll.normalizedPosition.y > 0)
      {
        textScroll.normalizedPosition = new Vector2(textScroll.normalizedPosition.x, textScroll.normalizedPosition.y - scrollSpeed * Time.deltaTime);
      }
    }
    #endregion

    [SerializeField] private Text _captionText;
    [SerializeField] private Text _infoText;
    [SerializeField] private Text _closeText;

    private const string _captionTag = "About";
    private const string _infoTag = "About_info";
    private const string _closeTag = "CLOSE";
  }
}
