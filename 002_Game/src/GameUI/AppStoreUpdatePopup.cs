/*
 * Popup whose OK button opens the client store URL taken from the current build configuration.
 */
using UnityEngine;

namespace GameUI
{
  public class AppStoreUpdatePopup : Window
  {
    #region Static methods
    public static AppStoreUpdatePopup Create()
    {
      return UIUtils.InstantinateElement("UI/Popups/AppStoreUpdatePopup").GetComponent<AppStoreUpdatePopup>();
    }
    #endregion

    #region Instance methods
    public override void OnOKButtonClick()
    {
      Application.OpenURL(BuildSettings.BuildInfo.CurrentConfig.ClientStoreUrl);
    }
    #endregion
  }
}
