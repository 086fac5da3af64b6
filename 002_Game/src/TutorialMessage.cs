/*
 * Shows a localized tutorial hint with at most one pointer graphic (hand, motion arrow or fire
 * arrow), chosen by the hint key. It hides the hint either at once or after a fade animation. Each
 * Show helper turns the other two graphics off before enabling its own. Hide is called by name
 * through Invoke, so StandartShow cancels any pending delayed hide before showing the next hint.
 */
using Game.Localization;
using UnityEngine;
using UnityEngine.UI;

public class TutorialMessage : MonoBehaviour
{
    [SerializeField] private Text       label = null;
    [SerializeField] private GameObject parent = null;
    [SerializeField] private GameObject hand = null;
    [SerializeField] private GameObject arrowMotion = null;
    [SerializeField] private GameObject arrowFire = null;
    [SerializeField] private Animation  hide = null;

    private void Start()
    {
        Hide();
    }

    private void OnDestroy()
    {
        label       = null;
        parent      = null;
        hand        = null;
        arrowMotion = null;
        arrowFire   = null;
        hide        = null;
    }

    public void StandartShow(string text)
    {
        // Without this, a hide scheduled by StandartHide would close the new hint within two
        // seconds.
        CancelInvoke("Hide");

        // A null or empty key hides the panel instead.
        if (string.IsNullOrEmpty(text))
        {
            Hide();
            return;
        }

        // The key is localized for the label but compared in its raw form to pick the graphic.
        label.text = Localization.GetText(text, false);
        parent.SetActive(true);

        if (text == "TutorMotion")
        {
            ShowArrowMotion(true);
        }
        else if (text == "TutorRotation")
        {
            ShowHand(true);
        }
        else if (text == "TutorFire" || text == "TutorFireKill")
        {
            ShowArrowFire(true);
        }
        else
        {
            // Unknown keys show only the text.
            HideAllElements();
        }
    }

    public void StandartHide()
    {
        hide.Play();
        // The two-second delay lets the animation play before the panel is deactivated; the string
        // must match the method name Hide.
        Invoke("Hide", 2.0f);
    }

    private void Hide()
    {
        parent.SetActive(false);
        HideAllElements();
    }

    private void HideAllElements()
    {
        ShowHand(false);
        ShowArrowMotion(false);
        ShowArrowFire(false);
    }

    private void ShowHand(bool show)
    {
        if (show)
        {
            ShowArrowMotion(false);
            ShowArrowFire(false);
            hand.SetActive(true);
        }
        else
        {
            hand.SetActive(false);
        }
    }

    private void ShowArrowMotion(bool show)
    {
        if (show)
        {
            ShowArrowFire(false);
            ShowHand(false);
            arrowMotion.SetActive(true);
        }
        else
        {
            arrowMotion.SetActive(false);
        }
    }

    private void ShowArrowFire(bool show)
    {
        if (show)
        {
            ShowArrowMotion(false);
            ShowHand(false);
            arrowFire.SetActive(true);
        }
        else
        {
            arrowFire.SetActive(false);
        }
    }
}
