/*
 * Button bound to one server-configured transition. SetupData stores the button name and refreshes
 * the button's visibility, label and icon, and a click forwards that name to
 * InternalButtonService.
 */
using BattleMechs.Client.Message;
using Game.Core;
using Game.Localization;
using Solvovel.App.Components.Links.Common;
using Solvovel.App.Utils.Extensions;
using UnityEngine;
using UnityEngine.UI;

public class InternalTransitionButton : MonoBehaviour
{
    [SerializeField] private Text _label;
    [SerializeField] private ChangeIconById _icon;

    private string _name;

    public void SetupData(string name) {
        _name = name;
        RefreshFields();
    }

    public void OnClick() {
        MenuContext.InternalButtonService.OnClick(_name);
    }

    private void RefreshFields() {
        // Visibility is set before the settings check, and IsAvailable is false when no config
        // exists, so an unknown name leaves the button hidden.
        this.TrySetActive(MenuContext.InternalButtonService.IsAvailable(_name));
        var settings = MenuContext.InternalButtonService.GetSettings(_name);
        if(settings == null) {
            return;
        }

        _label.TrySetText(Localization.GetText(settings.TermKey));

        // The icon's active state follows the result ChangeOrDisable returns for the configured
        // icon id.
        var enableIcon = ChangeIconById.ChangeOrDisable(settings.IconId, _icon.gameObject);
        _icon.TrySetActive(enableIcon);
    }
}
