/*
 * Sends a squad invitation through the REST friend resource and passes the outcome to optional
 * callbacks. On failure the error is logged and converted with RestClientUtils.GetFailInfo before
 * onFail is called.
 */
using Game.Core;

using UnityEngine;
using BattleMechs.Client;
using BattleMechs.Client.Api;
using Game.UI;
using BattleMechs.Client.Api.V1.Friends;

public static class GameSocial
{
    public static void InvitePlayerInSquad(string serverPlayerId, string squadId, int serverIndex, System.Action onSuccess, System.Action<PlayerRequestFailInfo> onFail)
    {
        RestApiClient.FriendResource.InviteIntoPlatoon(serverPlayerId, squadId, serverIndex,
        () =>
        {        
            if (onSuccess != null)
            {
                onSuccess();
            }
        },
        (errCode, rerr, emsg) =>
        {
            Debug.LogError("InvitePlayerInSquad failed err="+rerr.ToString());            
            if (onFail != null) onFail(RestClientUtils.GetFailInfo(errCode, rerr, emsg));            
        });
    }
}
