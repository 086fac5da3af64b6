/*
 * Popup for editing a clan's minimum candidate rating. Create sets both the old and new values to
 * the current rating. OnEndEdit normalises the input, and OK sends a change only when the value
 * differs, showing a loading splash meanwhile. Success shows a confirmation popup and closes this
 * one; failure shows an error and leaves it open.
 */
using BattleMechs.Client.Api;
using BattleMechs.Client.Api.V1.Clans;
using BattleMechs.Client.Message;
using Game.Core;
using GameUI;
using MVCS.Services.Player;
using UnityEngine;
using UnityEngine.UI;
using Localization = Game.Localization.Localization;
using Window = GameUI.Window;

public class SetMinRatingPopup : Window
{
    [SerializeField] private InputField _ratingInput;

    private const string PrefabPath = "UI/Popups/SetMinRatingPopup";
    private const string FailedChanging = "clan/rating_change_error";
    private int _newMinRating;
    private int _oldMinRating;
    private ChangeClanPropertiesCommand _clanProperties;

    public static SetMinRatingPopup Create(ChangeClanPropertiesCommand clanProperties, int oldMinRating)
    {
        var popup = UIUtils.InstantinateElement(PrefabPath).GetComponent<SetMinRatingPopup>();
        popup._clanProperties = clanProperties;
        // The new value starts equal to the old one, so pressing OK without editing just closes
        // the popup.
        popup._newMinRating = oldMinRating;
        popup._oldMinRating = oldMinRating;
        popup._ratingInput.text = oldMinRating.ToString();
        return popup;
    }

    public void OnEndEdit()
    {
        int parsedRating;
        if (int.TryParse(_ratingInput.text, out parsedRating))
        {
            _newMinRating = parsedRating;
            // Negative numbers are clamped, so "-50" becomes 0. Text that does not parse, such as
            // "abc", reverts to the last accepted value.
            if (_newMinRating < 0)
                _newMinRating = 0;
            _ratingInput.text = _newMinRating.ToString();
        }
        else
        {
            _ratingInput.text = _newMinRating.ToString();
        }
    }

    public override void OnOKButtonClick()
    {
        if (_newMinRating != _oldMinRating)
        {
            MenuContext.CoreGameUI.ShowLoadingSplash(true);
            // Only the minimum-rating field is set; all other fields of the command stay as they
            // were passed to Create.
            _clanProperties.NewCandidateMinimalRating = (IntProperty) _newMinRating;
            MenuContext.ClanController.MyClanInstance.ChangeClanProperties(_clanProperties, OnChangePropertiesSuccess, 
                OnChangePropertiesFailed, false);
        }
        else
        {
            base.OnOKButtonClick();
        }
    }

    private void OnChangePropertiesSuccess()
    {
        MenuContext.CoreGameUI.HideLoadingSplash();
        // Uses the input text, which OnEndEdit has already rewritten to the accepted number.
        MinRatingChangedPopup.Create(_ratingInput.text);
        base.OnOKButtonClick();
    }

    private void OnChangePropertiesFailed(int status, ResponseError code, ErrorMessage message)
    {
        ClanErrorPopup.Create(Localization.Localize(FailedChanging));
        MenuContext.CoreGameUI.HideLoadingSplash();
    }
}
