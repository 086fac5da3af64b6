/*
 * Registers the device with GCM for push messages, keeps the returned registration id as a static
 * token, and reports it to the game server. GetToken builds a hidden persistent host whose
 * InitInstance wires the GCM callbacks; the registered callback fills _token and starts
 * DeliverPushId. Incoming pushes go through onPushReceived, which files platoon invites in the
 * mail inbox and refreshes player info for inbox or gift messages. StartCheckNotifications needs
 * both the host and the token before its polling coroutine can run.
 */
using UnityEngine;
using System.Collections;
using BattleMechs.Client;
using BattleMechs.Client.RestApiClient;
using System;
using System.Collections.Generic;
using System.Runtime;
using BattleMechs.Client.Message;
using Game.Localization;



public class PushNotificationsController : MonoBehaviour {

    /// <summary>
    /// Holds the GCM registration id; null until the registered callback fires, then reused by
    /// GetToken and DeliverPushId.
    /// </summary>
    private static string _token = null;
    private static PushNotificationsController _instance = null;

    /// <summary>
    /// Handle to the running polling coroutine, kept so it can be stopped; null means it is not
    /// running.
    /// </summary>
    private static IEnumerator _checkNotificationsCoroutine = null;


    /*-------
     * PUBLIC INTERFACE
     * ------*/

    private static void onPushReceived(IDictionary userData) {
        // Pushes addressed to another profile id are dropped; pushes without PROFILE_ID are
        // handled.
        if (userData.Contains("PROFILE_ID") && !Player.id.Equals(userData["PROFILE_ID"])) {
            return;
        }
        if (userData.Contains("PLATOON_INVITE")) {
            string squadId = userData["PLATOON_INVITE"] as string;
            int serverIndex = -1;
            if (userData.Contains("SERVER_INDEX")) {
                // TryParse writes 0 on failure, so an unparseable SERVER_INDEX gives 0, while a
                // missing one keeps -1.
                int.TryParse(userData["SERVER_INDEX"] as string, out serverIndex);
            }
            string senderName = userData.Contains("INVITEE_NAME") ? userData["INVITEE_NAME"] as string : string.Empty;
            DateTime inviteTime;
            if (userData.Contains("TIMESTAMP")) {
                double milliseconds;
                double.TryParse(userData["TIMESTAMP"] as string, out milliseconds);
                // TIMESTAMP is read as milliseconds since the Unix epoch in UTC; 1000 gives
                // 1970-01-01 00:00:01, and an unparseable value gives the epoch itself.
                inviteTime = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddMilliseconds(milliseconds);
            } else {
                inviteTime = ServerTimeUtils.LocalTimeFromServerTime();
            }


            Game.Mail.MailMessenger.AddMessageToInbox(new Game.Mail.InviteMailMessage(squadId, serverIndex, senderName, inviteTime));
        }

        // Inbox or gift pushes reload the light player info; success and failure are both ignored.
        if (userData.Contains("INBOX_ID") || userData.Contains("PURHCASE_GIFT_PREM")) {
            Player.LoadLightInfo(delegate {
            }, delegate(PlayerRequestFailInfo fail) {
            });
        }
    }

    /// <summary>
    /// Set while a GetTokenCoroutine runs so GetToken does not start a second one.
    /// </summary>
    private static bool _tokenAwaiting = false;

    /// <summary>
    /// Returns the cached token at once and passes it to onTokenGet; otherwise starts registration
    /// and returns null, with the token arriving later through the GCM registered callback.
    /// </summary>
    public static String GetToken(float timeout, Action<String> onTokenGet, Action onFail) {


        if (!String.IsNullOrEmpty(_token)) {
            if (onTokenGet != null) {
                onTokenGet(_token);
            }
            return _token;
        }

        // Rebuilds the host on every call made without a token, destroying any earlier one.
        InitInstance();
        
        if (!_tokenAwaiting) {
            _instance.StartCoroutine(_instance.GetTokenCoroutine(timeout, onTokenGet, onFail));

        }
        return null;
    }

    public static bool StartCheckNotifications() {
        if (_instance != null && !String.IsNullOrEmpty(_token)) {
            // The stored handle keeps repeated calls from starting a second loop; true is returned
            // either way.
            if (_checkNotificationsCoroutine == null) {
                _checkNotificationsCoroutine = _instance.CheckNotificationsCoroutine();
                _instance.StartCoroutine(_checkNotificationsCoroutine);
            }
            return true;
        }
        return false;
    }

    public static void StopCheckNotifications() {
        if (_instance != null && _checkNotificationsCoroutine != null) {
            _instance.StopCoroutine(_checkNotificationsCoroutine);
            // Clearing the handle lets a later StartCheckNotifications start a fresh loop.
            _checkNotificationsCoroutine = null;
        }
    }



    /*-------
     * NON PUBLIC INTERFACE
     * ------*/


    static void InitInstance() {
        if (_instance != null) {
            Destroy(_instance.gameObject);
        }

        GameObject gameObj = new GameObject("_PushNotificationsController");
        // Keeps the host and its coroutines alive across scene loads.
        DontDestroyOnLoad(gameObj);
        _instance = gameObj.AddComponent<PushNotificationsController>();



        GCM.Initialize();

        GCM.SetErrorCallback((string errorId) => {
        });

        // Callbacks are set before Register and before delayed notifications are processed, so
        // those messages reach onPushReceived.
        GCM.SetMessageCallback((Dictionary<string, object> table) => {
            onPushReceived(table);
        });

        GCM.SetRegisteredCallback((string registrationId) => {
            // Stores the id before DeliverPushId reads it.
            _token = registrationId;
            _instance.StartCoroutine(DeliverPushId());
        });
        GCM.SetUnregisteredCallback((string registrationId) => {

        });


        GCM.Register(new string[1] { "YOUR_GCM_SENDER_ID" });

        if (GCM.HasDelayedNotifications()) {
            GCM.ProcessDelayedNotifications();
        }
    }

    static void CheckNotifications() {
    }

    #region COROUTINES

    IEnumerator GetTokenCoroutine(float timeout, Action<String> onTokenGet, Action onFail) {
        _tokenAwaiting = true;
        // Reports failure right away; a token is only ever obtained through the registered
        // callback setting _token.
        if (onFail != null) {
            onFail();
        }

        _tokenAwaiting = false;
        yield break;
    }

    void OnDestroy() {
        // Clears the flag when the host is destroyed so a new host can start a token request.
        _tokenAwaiting = false;
    }

    IEnumerator CheckNotificationsCoroutine() {

        // One WaitForSeconds is reused, so the loop polls about three times a second.
        YieldInstruction periodYI = new WaitForSeconds(.33f);
        while (true) {

            yield return periodYI;

            CheckNotifications();
        }
    }

    static IEnumerator DeliverPushId() {
        while (true) {
            // Without a session it waits ten seconds once; the loop ends with yield break, so the
            // attach is tried a single time.
            if (string.IsNullOrEmpty(AbstractResource.SessionId))
                yield return new WaitForSeconds(10f);

            // The id is kept on AbstractResource as well as sent to the server with the current
            // language.
            AbstractResource.PushId = _token;
            PlayerResource.AttachPushId(_token, Localization.language, delegate {
                },
                delegate(int errCode, ResponseError rerr, ErrorMessage emsg) {
                }
            );

            yield break;
        }
    }
    #endregion
}
