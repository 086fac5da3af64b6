using System;
using GameUI;
using ApiPlayer = BattleMechs.Client.Api.V1.Players.Player;

/// <summary>
/// What a row of the squad and duel player lists shows and does: the player it offers, whether he
/// is invited already, and the invite its button sends.
/// </summary>
public class BasePlayerListElementData : BaseListElementData
{
	public ApiPlayer Player;

	public bool Invited;

	public Action<BasePlayerListElementData> OnInvite;
}
