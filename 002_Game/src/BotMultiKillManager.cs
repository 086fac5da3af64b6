/*
 * Tracks bot kill streaks during a match. It hooks the destruction event of every member of teams
 * 0 and 1, treats each destruction caused by a weapon as a kill for that weapon's actor, and
 * passes the streak size, kill time and next-kill window to the match's multi-kill service. Kill
 * times are milliseconds since Start, and the recorder is only created in Start.
 */
using System.Collections.ObjectModel;
using Game.Actor;
using Game.Common;
using Game.Damage;
using Game.Core;
using Game.Match.BotMatch;
using Game.Team;
using Game.Weapon;
using JetBrains.Annotations;
using UnityEngine;

public sealed class BotMultiKillManager : MonoBehaviour
{
	[NotNull]
	public static readonly int[] DefaultTimeouts = new int[]
	{
		int.MaxValue,
		80000,
		60000,
		45000,
		30000
	};

	private MultiKillRecorder _multiKillRecorder;

	private IKillTimeProvider _killTimeProvider;

	private float _startTime;

	[SerializeField]
	private int[] _killTimeouts = DefaultTimeouts;

	private void Awake()
	{
		// Start runs only once the component is enabled, so with this server flag off no team
		// events are hooked.
		base.enabled = Player.serverCustomParamsData.BotMultikillEnabled;
		// An empty array falls back to the defaults so the provider always has an entry to read.
		if (_killTimeouts.Length == 0)
		{
			_killTimeouts = DefaultTimeouts;
		}
		_killTimeProvider = new KillTimeProvider(_killTimeouts);
	}

	private void Start()
	{
		// Members already on a team are hooked here, and later arrivals are hooked through the
		// added event.
		for (int i = 0; i < 2; i++)
		{
			Team team = TeamManager.GetTeamWithIndex(i);
			System.Collections.ObjectModel.ReadOnlyCollection<ITeamMember> members = team.Members;
			team.memberAddedEvent += OnTeamMemberAdded;
			team.memberRemovedEvent += OnTeamMemberRemoved;
			for (int j = 0; j < members.Count; j++)
			{
				OnTeamMemberAdded(members[j], team);
			}
		}
		_startTime = Time.time;
		_multiKillRecorder = new MultiKillRecorder(_killTimeProvider);
	}

	private void OnDestroy()
	{
		for (int i = 0; i < 2; i++)
		{
			Team team = TeamManager.GetTeamWithIndex(i);
			System.Collections.ObjectModel.ReadOnlyCollection<ITeamMember> members = team.Members;
			team.memberAddedEvent -= OnTeamMemberAdded;
			team.memberRemovedEvent -= OnTeamMemberRemoved;
			for (int j = 0; j < members.Count; j++)
			{
				// Unhooks current members; the handler does not use the index or the damage info.
				OnTeamMemberRemoved(members[j], -1, team, null);
			}
		}
	}

	private void OnTeamMemberAdded(ITeamMember member, Team team)
	{
		IDamageController damageController = Iface.FindIface<IDamageController>(member);
		// The Equals(null) check also skips an object that reports itself equal to null, as a
		// destroyed Unity object does.
		if (damageController != null && !damageController.Equals(null))
		{
			damageController.DestructedEvent += OnRobotDestroyed;
		}
	}

	private void OnTeamMemberRemoved(ITeamMember member, int index, Team team, DamageInfo damageInfo)
	{
		IDamageController damageController = Iface.FindIface<IDamageController>(member);
		if (damageController != null && !damageController.Equals(null))
		{
			damageController.DestructedEvent -= OnRobotDestroyed;
		}
	}

	private void OnRobotDestroyed(IDamageController damageController, DamageInfo damageInfo)
	{
		if (damageController == null)
		{
			return;
		}
		IActor victim = damageController.owner as IActor;
		// The victim's own streak is cleared before the attacker is credited.
		_multiKillRecorder.RobotDestroyed(victim);
		if (damageInfo == null)
		{
			return;
		}
		IWeapon weapon = damageInfo.causer as IWeapon;
		if (weapon == null)
		{
			return;
		}
		IActor attacker = weapon.actor;
		if (attacker == null)
		{
			return;
		}
		// Elapsed seconds are truncated to milliseconds, e.g. 12.3456 s after Start gives 12345.
		int killTime = (int)((Time.time - _startTime) * 1000f);
		_multiKillRecorder.RegisterKill(attacker, killTime);
		MatchContext.MultiKillService.HandleKill(attacker, new HandleKillData(_multiKillRecorder.GetStreakSize(attacker), killTime, _multiKillRecorder.GetTimeForKill(attacker), 0));
	}
}
