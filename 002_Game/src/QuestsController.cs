/*
 * Forwards battle results from the current match logger to Quests.apply while the controller runs.
 * Begin and End attach to and detach from the logger-changed event, and each change reattaches to
 * MatchLogger.info.
 */
using Game.Core;
using Game.Logger;

public class QuestsController : Controller
{
    public override void Begin()
    {
        Subscribe();
    }

    public override void End()
    {
        Unsubscribe();
    }

    private void Subscribe()
    {
        MatchLogger.loggerChanged += OnLoggerChanged;
    }

    private void Unsubscribe()
    {
        MatchLogger.loggerChanged -= OnLoggerChanged;
    }

    private void OnLoggerChanged(IMatchInfo obj)
    {
        // Removing before adding leaves a single handler on the current info, even if the change
        // is reported repeatedly.
        UnSubscribeFromLogger();
        SubscribeToLogger();
    }

    private void SubscribeToLogger()
    {
        if (MatchLogger.info != null)
        {
            MatchLogger.info.battleResultRecievedEvent += OnBattleResultRecieved;
        }
    }

    private void UnSubscribeFromLogger()
    {
        if (MatchLogger.info != null)
        {
            MatchLogger.info.battleResultRecievedEvent -= OnBattleResultRecieved;
        }
    }

    private void OnBattleResultRecieved(BattleResultInfo result)
    {
        Quests.apply(result);
    }
}
