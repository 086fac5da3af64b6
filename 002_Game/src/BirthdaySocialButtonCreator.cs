/*
 * On Awake, instantiates the button prefab for the network chosen in BirthdaySocialNetworkData and
 * places it on TemplateButton. Facebook is used for any value not listed.
 */
using UnityEngine;

public class BirthdaySocialButtonCreator : MonoBehaviour {
    public RectTransform TemplateButton;
    public GameObject FbButton;
    public GameObject VkButton;
    public GameObject LobiButton;

    public void Awake() {
        GameObject button;
        switch (BirthdayController.SocialNetwork.SocialNetwork) {
        case BirthdaySocialNetwork.Facebook:
            button = Instantiate(FbButton);
            break;
        case BirthdaySocialNetwork.Vk:
            button = Instantiate(VkButton);
            break;
        case BirthdaySocialNetwork.Lobi:
            button = Instantiate(LobiButton);
            break;
        default:
            button = Instantiate(FbButton);
            break;
        }

        // Assigning transform.parent keeps the instance's world position, so the next line moves
        // it onto the template explicitly.
        button.transform.parent = TemplateButton;
        button.transform.position = TemplateButton.position;
    }
}
