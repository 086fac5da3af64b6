using System;
using BattleMechs.Client.Api.V1.Clans;
using Game.Core;

/// <summary>
/// Keeps the current player's clan (MyClanInstance) and tells listeners when it changes. The
/// running instance is reachable as Instance and as MenuContext.ClanController.
/// </summary>
public class ClanController : Service
{
	public static ClanController Instance { get; private set; }

	/// <summary>
	/// Raised with (is a clan member, redraw) after the clan is applied.
	/// </summary>
	public event Action<bool, bool> OnMyClanUpdated;

	/// <summary>
	/// Null while the player is in no clan.
	/// </summary>
	public MyClan MyClanInstance { get; private set; }

	public bool IsClanMember
	{
		get { return MyClanInstance != null; }
	}

	/// <summary>
	/// True once the clan (or its absence) has been applied at least once.
	/// </summary>
	public bool IsInited { get; private set; }

	public override void Begin()
	{
		Instance = this;
	}

	public override void End()
	{
		if (Instance == this)
		{
			Instance = null;
		}
	}

	public bool HasMembersExceptMe()
	{
		return IsClanMember && MyClanInstance.HasMembersExceptMe;
	}

	/// <summary>
	/// Takes the clan the server sent for the player (null: no clan) and tells the listeners.
	/// </summary>
	public void ApplyMyClan(ClanWithParticipants details, string myPlayerId)
	{
		MyClanInstance = details == null ? null : new MyClan(details, myPlayerId);
		IsInited = true;
		if (OnMyClanUpdated != null)
		{
			OnMyClanUpdated(IsClanMember, true);
		}
	}
}
