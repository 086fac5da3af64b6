/*
 * Sets up how one mode-selection entry looks, based on a QueueModel. SetupStyle applies the
 * background icon, stores the model and then fills in the title and the badges. SetEnabled
 * switches between the active and inactive panels, grays out the background, retints the frame and
 * text, and shows a localized reason when the entry is locked. When enabling, SetEnabled reads the
 * stored model's colour scheme, so SetupStyle has to run before it.
 */
using MVCS.Services.Modes;
using Solvovel.App.Components.Links.Common;
using Solvovel.App.Utils.Extensions;
using UnityEngine;
using UnityEngine.UI;
using WWR.UI.Components;

public class ChooseModeElementStyle : MonoBehaviour
{
    [SerializeField]
    private Image _background;

    [SerializeField]
    private TintSwitcher _frameImage;

    [SerializeField]
    private Text _title;

    [SerializeField]
    private Material _grayscaleMaterial;

    [SerializeField]
    private TextTintSwitcher _textTint;

    [Header("Active state")]

    [SerializeField]
    private GameObject _leagueScoreDisabled;

    [SerializeField]
    private GameObject _isNew;
    
    [SerializeField]
    private GameObject _isSkirmish;

    [SerializeField]
    private GameObject _activePanel;

    [Header("Inactive state")]

    [SerializeField]
    private GameObject _inactivePanel;

    [SerializeField]
    private Text _inactiveText;

    /// <summary>
    /// Set by SetupStyle. RefreshData always reads it, and SetEnabled reads it only on the enabled
    /// branch.
    /// </summary>
    private QueueModel _model;
    private const string DefaultStyleKey = "default";
    private const string InactiveStyleKey = "inactive";

    private const string LockedForSquadKey = "modes/popup_not_available_for_platoon";
    private const string ExpiredKey = "modes/modeended";

    public void SetupStyle(QueueModel model)
    {
        // Uses the model parameter, not the field, so the icon is set before the model is stored.
        ChangeIconById.Change(model.PictureId, DefaultStyleKey, _background.gameObject);
        _model = model;
        RefreshData();
    }

    public void SetEnabled(bool isEnabled, GameUI.ChooseModeElement.LockReason reason)
    {
        _inactivePanel.TrySetActive(!isEnabled);
        _activePanel.TrySetActive(isEnabled);

        // A null material puts the Image back on its default UI material. The grayscale material
        // is used only while the entry is disabled.
        _background.material = isEnabled ? null : _grayscaleMaterial;

        if (_frameImage != null)
        {
            _frameImage.SetTint(isEnabled ? _model.ColorScheme : InactiveStyleKey);
        }

        if (_textTint != null)
        {
            _textTint.SetTint(isEnabled ? _model.ColorScheme : InactiveStyleKey);
        }

        if (!isEnabled)
        {
            // Only the Expired and DisabledForSquad reasons pick a localization key. Any other
            // reason leaves the key empty.
            var key = string.Empty;

            switch (reason)
            {
                case GameUI.ChooseModeElement.LockReason.Expired:
                    key = ExpiredKey;
                    break;
                case GameUI.ChooseModeElement.LockReason.DisabledForSquad:
                    key = LockedForSquadKey;
                    break;
            }

            _inactiveText.TrySetText(Game.Localization.Localization.GetText(key));
        }
    }

    private void RefreshData()
    {
        if (_frameImage != null)
        {
            _frameImage.SetTint(_model.ColorScheme);
        }

        // The title always shows upper-case.
        _title.TrySetText(ModeNamingUtils.QueueTitle(_model).ToUpper());

        _leagueScoreDisabled.TrySetActive(!_model.QueueParams.LeagueScoresEnabled);

        // The New badge and the Skirmish badge depend on the same sandbox check, in opposite ways.
        // A sandbox queue shows only the Skirmish badge, and a non-sandbox queue can show only the
        // New badge.
        _isNew.TrySetActive(_model.QueueParams.NewEnabled && _model.GameType != BattleMechs.Client.Api.V1.Matchmaking2.GameType.GAME_TYPE_SANDBOX);
        _isSkirmish.TrySetActive(_model.GameType == BattleMechs.Client.Api.V1.Matchmaking2.GameType.GAME_TYPE_SANDBOX);
    }
}
