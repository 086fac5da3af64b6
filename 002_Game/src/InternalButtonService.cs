/*
 * Connects server-configured buttons to transitions. GetSettings finds the button's config by name
 * in the server custom params. The config's InternalLink is then a key into a fixed table of
 * transitions. IsAvailable and OnClick both follow this path, returning false or doing nothing
 * when the config or the transition is missing.
 */
using System.Collections.Generic;
using BattleMechs.Client.Message;
using Game.Core;

public class InternalButtonService : Service
{
    /// <summary>
    /// Keys are the InternalLink values; the three quest entries share one class and differ only by
    /// the tab they open.
    /// </summary>
    private Dictionary<string, IInternalTransition> _transitions = new Dictionary<string, IInternalTransition>() {
        {"battle_mode", new ToBattleInternalTransition()},
        {"buffs", new BuffInternalTransition()},
        {"clans", new ClanInternalTransition()},
        {"gacha", new GachaInternalTransition()},
        {"lottery", new LotteryInternalTransition()},
        {"offers", new OfferInternalTransition()},
        {"quests_bonus", new QuestInternalTransition("BONUS")},
        {"quests_daily", new QuestInternalTransition("DAILY")},
        {"quests_clan", new QuestInternalTransition("CLAN")},
        {"workshop", new WorkshopInternalTransition()},
        {"leagues", new LeaguesInternalTransition()},
    };

    public ButtonSettingsMessage GetSettings(string buttonName) {
        // Returns the first config whose Name equals buttonName, or null when none matches.
        var settings = Player.serverCustomParamsData.ButtonSettings.Find((ButtonSettingsMessage s) => string.Equals(buttonName, s.Name));
        return settings;
    }

    public bool IsAvailable(string buttonName) {
        var config = GetSettings(buttonName);
        if(config == null) {
            return false;
        }
        var transition = ResolveTransition(config.InternalLink);
        return transition != null && transition.IsAvailable;
    }

    public void OnClick(string buttonName) {
        var config = GetSettings(buttonName);
        if(config == null) {
            return;
        }
        var transition = ResolveTransition(config.InternalLink);
        if(transition != null) {
            transition.OnClick();
        }
    }

    public IInternalTransition ResolveTransition(string transitionType) {
        IInternalTransition trans;
        // An unknown key leaves trans null; a null key makes Dictionary.TryGetValue throw
        // ArgumentNullException.
        _transitions.TryGetValue(transitionType, out trans);
        return trans;
    }
}
