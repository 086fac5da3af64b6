/*
 * Festival paid in the July-4 token currency. It inherits all gacha behaviour, and its empty
 * overrides mean no announcement, start or end-warning popups are shown.
 */
using BattleMechs.Client;
using BattleMechs.Client.Api.V1.Festival;
using BattleMechs.Client.ConfigData;
using BattleMechs.Client.Message;
using Game.Core;
using Game.Core.CoroutineRunning;
using Game.Inbox;
using Game.Mail;
using GameUI;
using UnityEngine;

public class JulyFestival : AbstractGatchaFestival
{
    public JulyFestival()
    {}
    
    public override Price.CurrencyType CurrencyId { get { return Price.CurrencyType.JULY4_TOKEN; } }
    protected override void ShowAnnounce()
    {}

    protected override void ShowBegin()
    {}

    protected override void ShowEndWarning()
    {}
}
