/*
 * Abstract base for an ability's charge display. Subclasses draw charge counts and turn elapsed
 * reload time into a progress value, while this class runs the reload animation as a coroutine.
 * ShowChargeReloading restarts the coroutine, which writes ReloadingValue into _reloadingProgress
 * every frame until the duration has passed, then calls ReloadingEnd.
 */
using System.Collections;
using Game.Core;
using Game.Mail;
using Game.UI;
using UnityEngine;

public abstract class AbilityChargeView : MonoBehaviour
{
    [SerializeField]
    protected GameObject _reloadingPanel;

    [SerializeField]
    protected ImageFloatValueRange _reloadingProgress;

    protected Coroutine _reloadingCoroutine;

    public abstract void SetMaxCharges(int maxCharges);

    public abstract void SetCharges(int charges);

    protected abstract float ReloadingValue(float currentTime, float startTime, float duration);

    public bool ReloadingUpdating { get; set; }

    public virtual void ShowChargeReloading(float duration)
    {
        // A running reload is stopped first, so only one coroutine writes to the progress image.
        if (_reloadingCoroutine != null)
        {
            StopCoroutine(_reloadingCoroutine);
            _reloadingCoroutine = null;
        }

        _reloadingPanel.SetActive(true);
        ReloadingUpdating = true;
        _reloadingCoroutine = StartCoroutine(Reloading(duration));
    }

    protected virtual void ReloadingEnd()
    {

    }

    private IEnumerator Reloading(float duration)
    {
        float startTime = Time.realtimeSinceStartup;
        float currentTime = Time.realtimeSinceStartup;
        float endTime = Time.realtimeSinceStartup + duration;

        while (currentTime < endTime)
        {
            _reloadingProgress.floatValue = ReloadingValue(currentTime, startTime, duration);
            float prevTime = Time.realtimeSinceStartup;
            yield return null;
            // Time is added only while ReloadingUpdating is true. A pause therefore makes the
            // reload end later by the length of the pause.
            if (ReloadingUpdating)
            {
                currentTime += Time.realtimeSinceStartup - prevTime;
            }
        }
        ReloadingEnd();
        _reloadingCoroutine = null;
    }
}
