/*
 * Copies matchmaking settings from server custom params into the ServerBasedMatchmaker. If the
 * params are not loaded yet, it waits for playerLoadedEvent, applies them once, and unsubscribes.
 */
using BattleMechs.Client;
using BattleMechs.Client.Message;

using UnityEngine;

public class MatchmakerConfigurator_server : MonoBehaviour {
    [SerializeField]
    private ServerBasedMatchmaker _matchmaker;

    private void Awake() {
        CustomParamsMessage data = Player.serverCustomParamsData;
        if (data == null) {
            Player.playerLoadedEvent += OnPlayerLoadedEvent;
            return;
        }

        Setup();
    }

    private void OnDestroy() {
        Player.playerLoadedEvent -= OnPlayerLoadedEvent;
    }

    private void Setup() {
        CustomParamsMessage data = Player.serverCustomParamsData;

        // Only positive counts replace the matchmaker's existing value. The server index accepts
        // -1 and above, so -1 is copied but -2 leaves the current value.
        if (0 < data.minPlayerCount) {
            _matchmaker.minPlayerCount = data.minPlayerCount;
        }

        if (-2 < data.serverIndex) {
            _matchmaker.serverIndex = data.serverIndex;
        }

        // The intervals arrive as doubles and are narrowed to float; zero or negative values are
        // skipped.
        if (0d < data.reconnectionInterval) {
            _matchmaker.reconnectionInterval = (float) data.reconnectionInterval;
        }

        if (0d < data.reconnectionOnFailInterval) {
            _matchmaker.reconnectionOnFailInterval = (float) data.reconnectionOnFailInterval;
        }
    }

    private void OnPlayerLoadedEvent() {
        Setup();
        Player.playerLoadedEvent -= OnPlayerLoadedEvent;
    }
}
