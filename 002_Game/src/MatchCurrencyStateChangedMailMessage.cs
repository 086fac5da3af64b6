/*
 * Mail message that carries four state snapshots: spawn panel, match and actor, active module, and
 * resurrection. HUD currency widgets use these to decide whether to show. It is sent as an
 * immediate notification, with an id that GenMessageId builds from the type's full name.
 */
using Core;
using Game.Mail;
using UI.Battle.BattleCurrency;


public class MatchCurrencyStateChangedMailMessage : MailMessage
{
    public MatchCurrencyStateChangedMailMessage(SpawnPanelStatusForCurrency panelState, MatchAndActorStatusForCurrency actorState, ActiveModuleStatusForCurrency moduleState, ResurrectionServiceState resurrectionState) : base(StorageType.IMMEDIATE_NOTIFICATION, GenMessageId(typeof(MatchCurrencyStateChangedMailMessage).ToString()))
    {
        ActorState = actorState;
        PanelState = panelState;
        ModuleState = moduleState;
        ResurrectionState = resurrectionState;
    }

    /// <summary>
    /// Private setters fix all four states at construction.
    /// </summary>
    public MatchAndActorStatusForCurrency ActorState { get; private set; }
    public SpawnPanelStatusForCurrency PanelState { get; private set; }
    public ActiveModuleStatusForCurrency ModuleState { get; private set; }

    public ResurrectionServiceState ResurrectionState { get; private set; }
}
