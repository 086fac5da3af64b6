/*
 * Popup telling the user about a EULA-related response error. Create picks its localized message
 * from the error code and returns a promise. The promise resolves with RequestContents when the
 * user asks to read the EULA and with Accept when they accept; the popup closes in both cases.
 */
using BattleMechs.Client.Message;
using GameUI;
using Solvovel.App.Utils.Extensions;
using RSG;
using UnityEngine;

namespace View.Eula
{
    public class EulaNotificationPopup : Window
    {
        private const string PrefabPath = "UI/Popups/Eula/EulaNotificationPopup";

        [SerializeField] LocalizationForUGUI _info;
        Promise<EulaUserAction> _promise = new Promise<EulaUserAction>();
        
        public static IPromise<EulaUserAction> Create(ResponseError code)
        {
            var gameObject = UIUtils.InstantinateElement(PrefabPath);
            var popup = gameObject.GetComponent<EulaNotificationPopup>();
            // The key is "eula/" plus the code's enum name in lowercase, so a code named Foo uses
            // "eula/foo".
            popup._info.May(t => t.Key = string.Format("eula/{0}", code.ToString().ToLowerInvariant()));
            return popup._promise;
        }

        public void ReadEula()
        {
            HandleUserAction(EulaUserAction.RequestContents);
        }

        public void AcceptEula()
        {
            HandleUserAction(EulaUserAction.Accept);
        }

        void HandleUserAction(EulaUserAction action)
        {
            // The window is closed before the promise resolves.
            Close();
            _promise.Resolve(action);
        }
    }
}
