/*
 * Matchmaking settings that can be edited in the Unity inspector. The defaults are reconnect
 * intervals of 90 and 30, server index -1, five retries and "level" as the player property that
 * holds the level. The server index and both intervals can be changed at runtime; the other values
 * are read-only.
 */
using UnityEngine;
using Game.Network;

[System.Serializable]
public class MatchMakingSettings
{
    [SerializeField] UnityEngine.GameObject matchPrefab;
    [SerializeField] NetworkManager networkManagerServer;
    [SerializeField] float reconnectionInterval = 90.0f;
    [SerializeField] int serverIndex = -1;
    [SerializeField] float reconnectionOnFailInterval = 30.0f;
    [SerializeField] string levelPropertyName = "level";
    [SerializeField] int maxRetries = 5;

    public int ServerIndex { get { return serverIndex; } set { serverIndex = value; } }
    public float ReconnectionInterval { get { return reconnectionInterval; } set { reconnectionInterval = value; } }
    public float ReconnectionOnFailInterval { get { return reconnectionOnFailInterval; } set { reconnectionOnFailInterval = value; } }
    public int MaxRetries { get { return maxRetries; } }
    public string LevelPropertyName { get { return levelPropertyName; } }
    public UnityEngine.GameObject MatchPrefab { get { return matchPrefab; } }
}
