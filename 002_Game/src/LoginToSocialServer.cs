/*
 * Handles login results: on success it loads the player with null arguments, and a RequestNotFound
 * failure opens sceneForNewPlayer; other failure reasons are ignored.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

public class LoginToSocialServer : MonoBehaviour
{
    public bool useServer = false;
    public string sceneForNewPlayer = "NickNameInputUI";

    private void Start()
    {
    }

    private void OnPlayerLoggedIn()
    {
        Player.Load(null, null);
    }

    private void OnPlayerLoginFailed(PlayerRequestFailReason failedReason)
    {
        if (failedReason == PlayerRequestFailReason.RequestNotFound)
        {
            SceneManager.LoadScene(sceneForNewPlayer);
        }
    }
}
