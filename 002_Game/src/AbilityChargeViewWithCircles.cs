/*
 * Circle-style charge display. Each ChargeView pairs a background, shown for every slot below the
 * maximum, with a fill image shown for each charge held. Reload progress is plain elapsed seconds
 * against a max equal to the duration. The panel hides when the reload ends or the charges reach
 * the maximum, and gaining a charge posts an ability-ready sound message.
 */
using System;
using Game.Core;
using Game.Mail;
using Game.UI;
using UnityEngine;
using UnityEngine.UI;

public class AbilityChargeViewWithCircles : AbilityChargeView
{
    [Serializable]
    private struct ChargeView
    {
        public Image Background;
        public Image Charge;
    }

    [SerializeField]
    private ChargeView[] _chargeViews;

    private int _maxCharges;
    private int _chargesCount;

    public override void SetMaxCharges(int maxCharges)
    {
        for (int i = 0; i < _chargeViews.Length; ++i)
        {
            _chargeViews[i].Background.enabled = (i < maxCharges);
        }

        _maxCharges = maxCharges;
        // Starting the count at the maximum means a first SetCharges at or below it plays no
        // sound.
        _chargesCount = maxCharges;
    }

    public override void SetCharges(int charges)
    {
        for (int i = 0; i < _chargeViews.Length; ++i)
        {
            _chargeViews[i].Charge.enabled = i < charges;
        }

        if (charges >= _maxCharges)
        {
            _reloadingPanel.SetActive(false);
        }

        // Only a rise over the last count triggers the sound. A drop or a repeated value does not.
        if (_chargesCount < charges)
        {
            Game.Mail.MailMessenger.AddMessageToInbox(new PlaySoundMailMessage(BattleSoundType.AbilityIsReady));
        }
        _chargesCount = charges;
    }

    public override void ShowChargeReloading(float duration)
    {
        // Setting max to the duration lets the raw seconds from ReloadingValue fill the image
        // exactly at the end.
        _reloadingProgress.max = duration;
        base.ShowChargeReloading(duration);
    }

    protected override float ReloadingValue(float currentTime, float startTime, float duration)
    {
        return (currentTime - startTime);
    }

    protected override void ReloadingEnd()
    {
        _reloadingPanel.SetActive(false);
    }
}
