/*
 * Popup shown when login fails for a suspended account, offering a way to contact support and
 * reloading the player whenever it hides. Create copies the player name out of the error's support
 * meta, prepares the support-desk service for banned users when the error names that desk, and
 * keeps the login error for later. OnContactSupportClick falls back to an email when the service
 * is unavailable, otherwise opens a conversation tagged as a ban case, using the stored support
 * info or loading it first behind a loading splash.
 */
using BattleMechs.Client.Api.V1.Support;
using BattleMechs.Client.Message;
using Game.Core;
using UI.Utils;

namespace GameUI
{
    public class AccountSuspendedPopup : Window
    {
        private const string BanSupportTag = "ban";
        
        private LoginErrorMessage _loginErrorMessage;

        private const string SuspendedPopupPath = "UI/Popups/AccountSuspendedPopup";

        private const string HelpshiftContactLink = "https://support-desk.example/a/app/?s=how-to-contact-us&f=how-to-contact-us&p=web";

        public static void Create(PlayerRequestFailInfo errorCallback)
        {
            // The error may not be a LoginErrorMessage; then _loginErrorMessage stays null and
            // support data is loaded on click instead.
            var loginErrorMessage = errorCallback.ErrorMessage as LoginErrorMessage;
            if (loginErrorMessage != null)
            {
                string metaName; 
                if (HelpshiftMetaExtractor.RetrieveNameFromMeta(loginErrorMessage.supportInfo, out metaName))
                {
                    Player.name = metaName;
                }
                
                // Exact, case-sensitive comparison with the helpdesk name sent in the error.
                if (loginErrorMessage.helpdesk == "Helpshift")
                {
                    MenuContext.HelpshiftService.InitializeForBanned();
                }
            }
            
            AccountSuspendedPopup accountSuspendedPopup = UIUtils.InstantinateElement(SuspendedPopupPath).GetComponent<AccountSuspendedPopup>();
            accountSuspendedPopup._loginErrorMessage = loginErrorMessage;
        }
        

        public void OnContactSupportClick()
        {
            if (!HelpshiftService.IsAvailable())
            {
                ApplicationContext.MailService.SendEmailWithInfo(ApplicationContext.MailService.TitleBan, "",
                    ApplicationContext.MailService.PrefixBan);
                return;
            }
            
            if (_loginErrorMessage != null)
            {
                PlayerSupportInfo supportInfo = _loginErrorMessage.supportInfo;
                MenuContext.HelpshiftService.ShowConversationWithMeta(supportInfo, new[] { BanSupportTag });
            }
            else
            {
                var required = MenuContext.HelpshiftService.LoadMetaAndShowConversation(
                    MenuContext.CoreGameUI.HideLoadingSplash,
                    new string[] { BanSupportTag });
                
                // The splash is shown only when the call returns a non-null object;
                // HideLoadingSplash was passed as the completion callback to take it down.
                if (required != null)
                {
                    MenuContext.CoreGameUI.ShowLoadingSplash(true);
                }
            }
        }

        public override void OnHide()
        {
            // Every way of hiding the popup reloads the player, the same as pressing reload.
            OnReloadClick();
            
            base.OnHide();
        }
        
        public void OnReloadClick()
        {
            Player.Reload();
        }
    }
}
