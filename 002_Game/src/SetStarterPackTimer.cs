/*
 * Shows the current promo's countdown in a UI Text and refreshes it once a second. The object
 * hides itself if the countdown is already negative at Start. Once the countdown turns negative an
 * empty string is shown, and when the loop ends, because there is no text component or no current
 * promo, the parent object is deactivated.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using Game.Core;

public class SetStarterPackTimer : MonoBehaviour
{
    [SerializeField] private Text timer;

    bool noTimer;

    private void Start()
    {
        if (MenuContext.PromoController.CurrentPromo.GetCountdown() < 0)
        {
            gameObject.SetActive(false);
            return;
        }
        // With no Text assigned in the inspector, a Text on the same object is used.
        if (timer == null )
        {
            timer = GetComponent<Text>();
        }

        noTimer = timer == null;
        StartCoroutine(StartCount());
    }

    void OnEnable()
    {
        StartCoroutine(StartCount());
    }

    void OnDisable()
    {
        StopCoroutine(StartCount());
    }

    private IEnumerator StartCount()
    {
        var promo = MenuContext.PromoController.CurrentPromo;
        while (!noTimer && promo!=null)
        {
            timer.text = promo.GetCountdown()>=0 ? UIUtils.GetStringForSeconds(promo.GetCountdown()) : string.Empty;
            yield return new WaitForSeconds(1f);
        }

        gameObject.transform.parent.gameObject.SetActive(false);
    }
}
