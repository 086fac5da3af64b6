/*
 * Turns on matchmakerControllerOnServer once the player has loaded. If the player is already
 * loaded at Start this happens at once; otherwise a handler waits for playerLoadedEvent.
 */
using UnityEngine;

public class ServerMatchingSwitcher : MonoBehaviour {

    public GameObject matchmakerControllerOnServer;

    void Start() {
        if (Player.isLoaded) {
            Setup();
        }
        else {
            Player.playerLoadedEvent += OnPlayerLoaded;
        }
    }
    /// <summary>
    /// Unsubscribes before Setup, so Setup runs once per event subscription.
    /// </summary>
    private void OnPlayerLoaded() {
        Player.playerLoadedEvent -= OnPlayerLoaded;
        Setup();
    }

    /// <summary>
    /// Removes the handler if the object is destroyed before the player loads.
    /// </summary>
    private void OnDestroy() {
        Player.playerLoadedEvent -= OnPlayerLoaded;
    }

    private void Setup() {
        matchmakerControllerOnServer.SetActive(true);
    }
}
