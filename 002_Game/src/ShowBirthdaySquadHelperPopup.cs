/*
 * Click handler that opens the birthday squad helper screen each time it is called.
 */
using UnityEngine;

public class ShowBirthdaySquadHelperPopup : MonoBehaviour {
    public void OnClick() {
        BirthdayPopup.CreateFromSquadScreen();
    }
}
