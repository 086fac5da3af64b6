/*
 * On Awake, keeps the object visible only when the birthday flag equals ShowOnBirthday, so the
 * same component can mark event-only or normal-only logos.
 */
using UnityEngine;

public class BirthdayLogo : MonoBehaviour {
    public bool ShowOnBirthday = true;

    public void Awake() {
        gameObject.SetActive(BirthdayController.Active == ShowOnBirthday);
    }
}
