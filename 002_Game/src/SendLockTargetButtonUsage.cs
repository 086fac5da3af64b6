/*
 * At match end, while Photon is connected, sends the lock-target button click count to the server.
 * The count goes as a reliable custom operation 106 under parameter key 1.
 */
using Game.Match;
using UnityEngine;
using System.Collections.Generic;

public class SendLockTargetButtonUsage : MonoBehaviour
{
    public const byte LockTargetButtonUsageCountParameter = 1;

    private void Start()
    {
        // It subscribes only if a match already exists at Start. Otherwise no report is sent.
        if (Match.instance != null)
        {
            Match.instance.MatchFinishedEvent += OnMatchFinished;
        }
    }
    private void OnDestroy()
    {
        if (Match.instance != null)
        {
            Match.instance.MatchFinishedEvent -= OnMatchFinished;
        }
    }
    private void OnMatchFinished(MatchState newMatchState, MatchState prevMatchState)
    {
        if (PhotonNetwork.connected)
        {
            Dictionary<byte, object> parameters = null;
            parameters = new Dictionary<byte, object>()
            {
                {LockTargetButtonUsageCountParameter, LockTargetUI.countClickButtonLock},
            };
            // The third argument requests reliable delivery.
            PhotonNetwork.networkingPeer.OpCustom(106, parameters, true);
        }
    }
}
