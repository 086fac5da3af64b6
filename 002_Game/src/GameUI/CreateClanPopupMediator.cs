/*
 * Configures the clan popup for renaming when the player is already in a clan, and for creating a
 * clan otherwise, filling in the caption, initial field values, length limits, button text and
 * price. On OK it checks both fields and the wallet, then sends either a property change or a
 * create command. Success closes the view and failure only stops the spinner. The request holder
 * is released when the mediator is removed.
 */
using BattleMechs.Client.Api;
using BattleMechs.Client.Api.V1.Clans;
using BattleMechs.Client.Message;
using GameUI;
using Game.Core;
using MVCS.Services.Player;
using Solvovel.App.MVCS.Mediation;
using Solvovel.App.Utils.DisposableManagement;
using Solvovel.App.Utils.Extensions;
using Zenject;
using Localization = Game.Localization.Localization;

namespace GameUI
{
public class CreateClanPopupMediator : IMediator
{
    [Inject]
    private ClanService _clanService;
    [Inject]
    private CreateClanPopup _view;

    private Holder _holder;
    /// <summary>
    /// Filled by SetupForEdit or SetupForCreate, and read both for the button label and for the
    /// wallet check.
    /// </summary>
    private Price _submitPrice;

    private const string CaptionCreateTag = "clan/clan_create_dialog_header";
    private const string CaptionEditTag = "clan/clan_name_change_header";
    private const string CreateOkTag = "clan/button_create";
    private const string EditOkTag = "clan/button_rename";

	public void OnRegister()
    {
        if (_clanService.IsClanMember)
            SetupForEdit();
        else
            SetupForCreate();
        // Assigned after setup because the setup methods are what compute _submitPrice.
        _view.OkButtonProperties.Price = _submitPrice;
        // DisposeWith ties the listener's lifetime to the view, so it is removed together with the
        // popup.
        _view.OnOkButton.MapListener(CheckAndSave).DisposeWith(_view);
    }

	public void OnRemove()
    {
        Holder.SafeRelease(ref _holder);
    }

    private void CheckAndSave()
    {
        // Repeats the validity check that drives the button, so a click can never submit invalid
        // values.
        if (!_view.ClanAbbrField.IsValid() || !_view.ClanNameField.IsValid())
            return;
        // If the player cannot afford it, the bank screen opens and no request is sent.
        if (!MenuContext.Wallet.HaveEnoughMoney(_submitPrice))
        {
            MenuContext.CoreGameUI.UIRoot.ScreensManager.ShowScreen(ScreensManager.Screens.Bank);
            return;
        }
        if (_clanService.IsClanMember)
        {
            // A value equal to the current one becomes StringProperty.None(), and a different
            // value is wrapped with With. In effect, only fields the player edited carry a new
            // value.
            var abbreviation = string.Equals(_clanService.GetClanInfo.Abbreviation, _view.ClanAbbrField.GetValue())
                ? StringProperty.None()
                : StringProperty.With(_view.ClanAbbrField.GetValue());
            var name = string.Equals(_clanService.GetClanInfo.Name, _view.ClanNameField.GetValue())
                ? StringProperty.None()
                : StringProperty.With(_view.ClanNameField.GetValue());
            if (abbreviation != null || name != null)
            {
                _view.OkButton.ShowLoading();
                _view.ClanProperties.NewName = name;
                _view.ClanProperties.NewAbbreviation = abbreviation;
                // The holder is stored so that OnRemove can release the pending request.
                _holder = _clanService.GetClanInfo.ChangeClanProperties(_view.ClanProperties, _view.Close,
                    RequestFailed, true);
            }
        }
        else
        {
            _view.OkButton.ShowLoading();
            var serverCommand = new CreateClanCommand
            {
                ClanName = _view.ClanNameField.GetValue(),
                ClanAbbreviation = _view.ClanAbbrField.GetValue(),
                ClanSlogan = string.Empty,
                CountryFlag = _view.SelectCountry.SelectedCountryName,
            };
            _holder = _clanService.CreateClan(serverCommand, _view.Close, RequestFailed);
        }
    }

    private void SetupForEdit()
    {
        _view.SelectCountry.SetCountry(_clanService.GetClanInfo.CountryFlag);
        _view.CaptionText.text = Localization.Localize(CaptionEditTag);
        _view.ClanAbbrField.InitField(_clanService.GetClanInfo.Abbreviation, ClanPropsFieldState.Unchanged, ClanController.ClanSettings.Validation.Abbreviation.MaxLength);
        _view.ClanNameField.InitField(_clanService.GetClanInfo.Name, ClanPropsFieldState.Unchanged, ClanController.ClanSettings.Validation.Name.MaxLength);

        // The country selector is hidden in rename mode, so the country cannot be changed from
        // here.
        _view.SelectCountry.gameObject.SetActive(false);
        _view.OkButtonProperties.Text = Localization.Localize(EditOkTag);
        // The soft and hard amounts from the settings are cast to int, and the last two price
        // components are zero.
        _submitPrice = new Price((int)ClanController.ClanSettings.ChangeNamePrice.Soft,
            (int)ClanController.ClanSettings.ChangeNamePrice.Hard, 0, 0);
    }

    private void SetupForCreate()
    {
        _view.SelectCountry.SetCountry(Player.ServerPlayerData.CountryFlag);
        _view.CaptionText.text = Localization.Localize(CaptionCreateTag);
        // Both fields start empty and Invalid, so OK stays disabled until both hold valid values.
        _view.ClanAbbrField.InitField(string.Empty, ClanPropsFieldState.Invalid, ClanController.ClanSettings.Validation.Abbreviation.MaxLength);
        _view.ClanNameField.InitField(string.Empty, ClanPropsFieldState.Invalid, ClanController.ClanSettings.Validation.Name.MaxLength);

        _view.OkButtonProperties.Text = Localization.Localize(CreateOkTag);
        _submitPrice = new Price((int)ClanController.ClanSettings.CreateClanPrice.Soft,
            (int)ClanController.ClanSettings.CreateClanPrice.Hard, 0, 0);
    }

    /// <summary>
    /// Only the spinner is stopped; the popup stays open so the player can try again.
    /// </summary>
    private void RequestFailed(int status, ResponseError code, ErrorMessage message)
    {
        _view.OkButton.HideLoading();
    }
}
}
