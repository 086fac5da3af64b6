/*
 * Builds a default Play Games client configuration at Start, initializes the platform with it,
 * then activates it.
 */
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

public class InitGooglePlayGames : MonoBehaviour
{
    void 
    Start()
    {
	PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().Build();
        PlayGamesPlatform.InitializeInstance(config);
        PlayGamesPlatform.Activate();
    }
}
