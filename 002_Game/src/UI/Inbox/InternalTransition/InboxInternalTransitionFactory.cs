/*
 * Maps inbox internal-link strings to transition objects created through the Zenject container,
 * which fills their injected fields. FestivalGachaInternalTransition is one of these transitions.
 * It is available while a Lottery-preset happening is active, and on click it dispatches a signal
 * to show that happening's fixed-list gacha container.
 */
using MVCS.Controller;
using MVCS.Services.Happenings;
using MVCS.Services.Happenings.Containers;
using Zenject;

namespace UI.Inbox.InternalTransition
{
    public class FestivalGachaInternalTransition : IInternalTransition
    {
        [Inject] private ShowLotteryGachaSignal _showLottery;
        [Inject] private IHappeningService _happeningService;

        public bool IsAvailable
        {
            // Available only while an active happening with the Lottery preset exists.
            get { return _happeningService.GetActiveHappeningByPreset<IHappening>(HappeningPreset.Type.Lottery) != null; }
        }
        
        public int RequiredLevel
        {
            get 
            { 
                // Reads the minimum level from the same active Lottery happening that IsAvailable
                // checks.
                var happening = _happeningService.GetActiveHappeningByPreset<IHappening>(HappeningPreset.Type.Lottery);
                return happening.May(x => x.Settings.MinLevel);
            }
        }

        public void OnClick()
        {
            // Asks for the happening as a LuckyHappening. If there is none, or it has no
            // FIXED_LIST_GACHA container, the click does nothing.
            var happening = _happeningService.GetActiveHappeningByPreset<LuckyHappening>(HappeningPreset.Type.Lottery);
            if (happening != null)
            {
                var gachaConfig = happening.GachaContainers.Find(x => x.GachaViewType == "FIXED_LIST_GACHA");
                if (gachaConfig != null)
                {
                    // The signal carries both the happening id and the container id, which
                    // together identify the gacha to show.
                    _showLottery.Dispatch(new LotteryContainerQualifiedId(happening.Settings.Id, gachaConfig.Id));
                }
            }
        }
    }
    
    public class InternalTransitionFactory : IFactory<string, IInternalTransition>
    {
        readonly DiContainer _container;
        
        public InternalTransitionFactory(DiContainer container)
        {
            _container = container;
        }

        public IInternalTransition Create(string internalLink)
		{
        	// Each call builds a new instance. The three quest links share one class and pass
        	// their category string as an extra constructor argument. An unknown link falls
        	// through to null, so callers must handle a null result.
        	switch(internalLink)
		    {
        	    case "battle_mode":  return _container.Instantiate<ToBattleInternalTransition>();
		        case "buffs":        return _container.Instantiate<BuffInternalTransition>();
		        case "clans":        return _container.Instantiate<ClanInternalTransition>();
		        case "gacha":        return _container.Instantiate<GachaInternalTransition>();
		        case "lottery":      return _container.Instantiate<LotteryInternalTransition>();
		        case "offers":       return _container.Instantiate<OfferInternalTransition>();
		        case "quests_bonus": return _container.Instantiate<QuestInternalTransition>(new[]{ "BONUS" });
		        case "quests_daily": return _container.Instantiate<QuestInternalTransition>(new[]{ "DAILY" });
		        case "quests_clan":  return _container.Instantiate<QuestInternalTransition>(new[]{ "CLAN"  });
		        case "workshop":     return _container.Instantiate<WorkshopInternalTransition>();
		        case "leagues":      return _container.Instantiate<LeaguesInternalTransition>();
                case "festival_gacha": return _container.Instantiate<FestivalGachaInternalTransition>();
        	}
        	return null;
		}
    }
}
