/*
 * Sends app state to Crashlytics as custom keys. The build number is always sent; while enabled,
 * so are the current screen, the loaded scene, the created and shown dialogs, the user id and name
 * after garage updates, and the time of the last resource release request. A quality setting
 * decides whether the service is enabled: Begin and each QualityChangedMail for
 * CrashlyticsServiceProperties call ApplySettings, which turns the other subscriptions on or off
 * only when the state changes. SetKey and SetUser run only while CRASHLYTICS_ENABLED is defined at
 * the top of this file.
 */
#define CRASHLYTICS_ENABLED

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using Fabric.Crashlytics;
using Game.LOD;
using Game.Mail;
using GameUI;
using PS.Log;
using UnityEngine.SceneManagement;

namespace Game.Core
{
    public class CrashlyticsService : Service, 
        IMailSubscriber<PlayerGarageMessageUpdated>, IMailSubscriber<ScreenChangedMessage>, 
        IMailSubscriber<DialogStateUpdatedMessage>, IMailSubscriber<QualityChangedMail>
    {
        private const string BuildNumberKey = "buildNumber";
        private const string ScreenKey = "screen";
        private const string SceneIndexKey = "sceneIndex";
        private const string SceneNameKey = "sceneName";
        private const string CreatedDialogsKey = "createdDialogs";
        private const string ShownDialogsKey = "shownDialogs";
        private const string ResourceReleaseRequestKey = "resourceReleaseRequest";

        /// <summary>
        /// Dialogs seen through lifecycle mail. A dialog stays in each list until its DESTROYED
        /// message arrives or it is dropped as null.
        /// </summary>
        private readonly List<DialogBehaviour> _createdDialogs = new List<DialogBehaviour>();
        private readonly List<DialogBehaviour> _shownDialogs = new List<DialogBehaviour>();

        private bool _enabled;

        /// <summary>
        /// Because of the Conditional attribute, calls to this method are compiled only when the
        /// CRASHLYTICS_ENABLED symbol is defined.
        /// </summary>
        [System.Diagnostics.Conditional("CRASHLYTICS_ENABLED")]
        private void SetKey(string key, string value)
        {
            Crashlytics.SetKeyValue(key, value);
        }

        [System.Diagnostics.Conditional("CRASHLYTICS_ENABLED")]
        private void SetUser(string id, string name)
        {
            Crashlytics.SetUserIdentifier(id);
            Crashlytics.SetUserName(name);
        }

        public override void Begin()
        {
            ApplySettings();

            MailMessenger.Subscribe<QualityChangedMail>(this);
            // The build number is set whether or not the service is enabled.
            SetKey(BuildNumberKey, Diagnostics.NativeUtils.GetBuildId());
        }

        public override void End()
        {
            // Disables only when enabled, so unsubscribing does not run twice.
            if (_enabled)
                Disable();

            MailMessenger.Unsubscribe<QualityChangedMail>(this);
        }
        
        public void MailReceived(PlayerGarageMessageUpdated message)
        {
            SetUser(Player.id, Player.name);
        }

        public void MailReceived(ScreenChangedMessage message)
        {
            SetKey(ScreenKey, message.NewScreen.name);
        }

        public void MailReceived(DialogStateUpdatedMessage message)
        {
            var dialog = message.UpdatedDialog;

            switch (message.State)
            {
                case DialogStateUpdatedMessage.DialogState.CREATED:
                    // The Contains check keeps out duplicate entries and avoids a redundant key
                    // update when a CREATED message repeats.
                    if (!_createdDialogs.Contains(dialog))
                    {
                        _createdDialogs.Add(dialog);
                        UpdateDialogListInfo(CreatedDialogsKey, _createdDialogs);
                    }
                    break;

                case DialogStateUpdatedMessage.DialogState.SHOWN:
                    if (!_shownDialogs.Contains(dialog))
                    {
                        _shownDialogs.Add(dialog);
                        UpdateDialogListInfo(ShownDialogsKey, _shownDialogs);
                    }
                    break;

                case DialogStateUpdatedMessage.DialogState.DESTROYED:
                    // A destroyed dialog is removed from both lists, and each affected key is
                    // rewritten.
                    if (_createdDialogs.Contains(dialog))
                    {
                        _createdDialogs.Remove(dialog);
                        UpdateDialogListInfo(CreatedDialogsKey, _createdDialogs);
                    }

                    if (_shownDialogs.Contains(dialog))
                    {
                        _shownDialogs.Remove(dialog);
                        UpdateDialogListInfo(ShownDialogsKey, _shownDialogs);
                    }
                    break;
            }
        }

        public void MailReceived(QualityChangedMail message)
        {
            // Reacts only when the changed properties belong to this service.
            if (message.props is CrashlyticsServiceProperties)
                ApplySettings();
        }

        private void ApplySettings()
        {
            var p = ApplicationContext.QualityService.GetQualityProperties<CrashlyticsServiceProperties>();
            // Acts only when the desired state differs from the current one, so subscriptions are
            // never added twice.
            if (_enabled != p.CrashlyticsService)
            {
                if (p.CrashlyticsService)
                    Enable();
                else
                    Disable();
            }
        }

        private void Enable()
        {
            MailMessenger.Subscribe<PlayerGarageMessageUpdated>(this);
            MailMessenger.Subscribe<ScreenChangedMessage>(this);
            MailMessenger.Subscribe<DialogStateUpdatedMessage>(this);

            SceneManager.sceneLoaded += OnSceneLoaded;

            ApplicationContext.MemoryUseTracker.OnResourceReleaseRequestEvent += OnResourceReleaseRequest;

            _enabled = true;
        }

        private void Disable()
        {
            MailMessenger.Unsubscribe<PlayerGarageMessageUpdated>(this);
            MailMessenger.Unsubscribe<ScreenChangedMessage>(this);
            MailMessenger.Unsubscribe<DialogStateUpdatedMessage>(this);

            SceneManager.sceneLoaded -= OnSceneLoaded;

            ApplicationContext.MemoryUseTracker.OnResourceReleaseRequestEvent -= OnResourceReleaseRequest;

            _enabled = false;
        }

        private void OnSceneLoaded(Scene scene, LoadSceneMode mode)
        {
            SetKey(SceneIndexKey, scene.buildIndex.ToString());
            SetKey(SceneNameKey, scene.name);
        }

        private void UpdateDialogListInfo(string key, List<DialogBehaviour> dialogBehaviours)
        {
            // Drops null entries first, so the name lookups below skip them and do not write them
            // into the key.
            dialogBehaviours.RemoveAll(obj => obj == null);

            if (dialogBehaviours.Count == 0)
            {
                // With no dialogs left, the key is cleared to an empty string.
                SetKey(key, string.Empty);
                return;
            }

            // Joins the parent window names with ';'. Windows named Shop and Settings give
            // "Shop;Settings".
            var sb = new StringBuilder(dialogBehaviours[0].ParentWindow.name);
            for (var i = 1; i < dialogBehaviours.Count; i++)
                sb.AppendFormat(";{0}", dialogBehaviours[i].ParentWindow.name);

            SetKey(key, sb.ToString());
        }

        private void OnResourceReleaseRequest()
        {
            // Records the current UTC time, formatted with the invariant culture so the format
            // does not depend on the device locale.
            SetKey(ResourceReleaseRequestKey, DateTime.UtcNow.ToString(CultureInfo.InvariantCulture));
        }
    }
}
