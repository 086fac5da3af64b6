/*
 * Settings for one popup button, with defaults of a neutral color, an invalid price meaning no
 * price panel, and the standard button prefab path. The copy constructor lets BaseButtonsForPopup
 * extend OnClick on a copy without touching the caller's object.
 */
using System;

namespace GameUI
{
  public class ButtonForPopupParameters
  {
    public const string DefaultPopupButtonPrefab = "UI/Popups/ButtonForPopup";

    public ButtonDecisionColor Decision = ButtonDecisionColor.Neutral;

    public string Text;

    public Price Price = global::Price.InvalidPrice;

    public string PrefabPath = DefaultPopupButtonPrefab;

    public Action OnClick;

    public ContextActions.IAsyncButtonAction ButtonAction;

    public bool PropagateBehaviorOnHideClick;

    public UISounds Sound;

    public ButtonForPopupParameters()
    {
      
    }
    
    /// <summary>
    /// Every field is copied by assignment, so a field added to this class must also be added here
    /// or copies will drop it.
    /// </summary>
    public ButtonForPopupParameters(ButtonForPopupParameters parameters)
    {
      Text = parameters.Text;
      OnClick = parameters.OnClick;
      ButtonAction = parameters.ButtonAction;
      Decision = parameters.Decision;
      PropagateBehaviorOnHideClick = parameters.PropagateBehaviorOnHideClick;
      PrefabPath = parameters.PrefabPath;
      Price = parameters.Price;
      Sound = parameters.Sound;
    }
  }
}
