/*
 * On click, opens the URL that BirthdaySocialNetworkData chose for the player's language.
 */
using UnityEngine;

public class BirthdaySocialButtonAction : MonoBehaviour {
    public BirthdaySocialNetwork SocialNetwork;

    public void OnClick() {
        Application.OpenURL(BirthdayController.SocialNetwork.SocialNetworkUrl);
    }
}
