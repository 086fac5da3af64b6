/*
 * Badge counter that shows a count label and background while the count for BadgeId is positive,
 * and hides both otherwise. It subscribes to BadgeUpdatedMessage in Awake and unsubscribes in
 * OnDestroy. Start reads the current count from BadgesUpdateService only if no message has arrived
 * yet.
 */
using Game.Core;
using Game.Mail;
using UnityEngine;
using UnityEngine.UI;


public class StickerNotifier : MonoBehaviour, IMailSubscriber<BadgeUpdatedMessage>
{
    [SerializeField]
    private Text _countLabel;

    [SerializeField]
    private Image _background;

    public BadgeID BadgeId = BadgeID.Clan;
    /// <summary>
    /// The value -1 means no count has been received; Start checks for it.
    /// </summary>
    private int _count = -1;

    private void Hide()
    {
        _countLabel.enabled = false;
        _background.enabled = false;
    }

    private void Show()
    {
        _countLabel.text = UIUtils.GetStringWithUpperLimit(_count);
        _countLabel.enabled = true;
        _background.enabled = true;
    }


    private void Awake()
    {
        MailMessenger.Subscribe<BadgeUpdatedMessage>(this);
        // The badge stays hidden until a count above zero is applied.
        Hide();
    }

    private void Start()
    {
        if (_count < 0)
        {
            Apply(MenuContext.BadgesUpdateService.GetCountByBadgeId(BadgeId));
        }
    }

    private void OnDestroy()
    { 
        MailMessenger.Unsubscribe<BadgeUpdatedMessage>(this);
    }

    private void Apply(int count)
    {
        _count = count;
        if (_count > 0)
            Show();
        else
            Hide();
    }

    public void MailReceived(BadgeUpdatedMessage message)
    {
        // Messages for other badge ids are ignored.
        if (message.badgeID == BadgeId)
            Apply(message.value);
    }
}
