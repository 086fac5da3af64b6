using System;
using BattleMechs.Client.Api.V1.Players;
using BattleMechs.Client.Api.V1.Squads2;
using GameUI;

/// <summary>
/// What a squad list row shows and does (BaseSquadListElement reads and writes it): the player
/// the row offers, where he was found (friend, clan, last battle), his invite state and the
/// row's click.
/// </summary>
public class SquadListElementData : BaseListElementData
{
	public Action<BaseSquadListElement> OnRowClick;

	public ClanPlayerProfileWrapper ClanPlayerProfileWrapperData;

	public Relation ElementType;

	public SocialFriendInfo Friend;

	public PlayerFromLastBattle PlayerFromLastBattleData;

	public string PlayerId;

	public SquadListElementState State;
}
