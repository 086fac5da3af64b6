/*
 * Tutorial matchmaking screen. It connects to the matchmaker unless server params disable matches
 * with players before bots. It also listens for the bot-match-started mail. Once that mail
 * arrives, the help text changes to the going-to-match message and cancel is ignored.
 */
using UnityEngine;

public class MatchmakingTutorialUI : BaseMatchmakingUI, Game.Mail.IMailSubscriber<BotMatchStartedMailMessage>
{
    protected override void Start()
    {
        base.Start();
        Game.Mail.MailMessenger.Subscribe<BotMatchStartedMailMessage>(this);
           
        if (!Player.serverCustomParamsData.disabledMatchesWithPlayersBeforeBots)
        {
            ConnectMatchmaker();
        }
    }

    public override void OnClickCancel()
    {
        // Canceling is blocked once the match is under way.
        if (!_goingToMatch)
        {
            base.OnClickCancel();
        }
    }

    protected override void OnDestroy()
    {
        // Unsubscribes before base teardown, so no mail reaches a half-destroyed screen.
        Game.Mail.MailMessenger.Unsubscribe<BotMatchStartedMailMessage>(this);
        base.OnDestroy();
    }

    protected override void OnGoingToMatch()
    {
        _goingToMatch = true;
        _helpText.text = Game.Localization.Localization.GetText(_goingToMatchTag);
    }

    public void MailReceived(BotMatchStartedMailMessage message)
    {
        OnGoingToMatch();
    }

    bool _goingToMatch = false;
}
