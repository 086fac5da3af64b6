/*
 * On Awake, replaces the Image sprite with NewBackground, but only while the birthday flag is
 * active and a sprite is assigned.
 */
using UnityEngine;
using UnityEngine.UI;

public class BirthdayBackground : MonoBehaviour {
    public Sprite NewBackground;

    public void Awake() {
        if (BirthdayController.Active && NewBackground != null) {
            GetComponent<Image>().overrideSprite = NewBackground;
        }
    }
}
