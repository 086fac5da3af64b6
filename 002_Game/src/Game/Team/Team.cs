/*
 * Holds one team's members in a list where each member's Index is its slot, keeping Index, Team
 * and the DestructedEvent subscription in step. A member whose damage controller is destroyed is
 * removed, and memberRemovedEvent gets the damage info. next links teams into the ring TeamManager
 * builds.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using Game.ActorNetwork;
using Game.Common;
using Game.Damage;

namespace Game.Team
{
	public class Team
	{
		public readonly int index;

		public event Action<ITeamMember, Team> memberAddedEvent;
		public event Action<ITeamMember, int, Team, DamageInfo> memberRemovedEvent;

		private readonly List<ITeamMember> _members = new List<ITeamMember>();

		public Team(int index, int layer)
		{
			this.index = index;
			this.layer = layer;
		}

		public int layer { get; private set; }

		public Team next { get; set; }

		public System.Collections.ObjectModel.ReadOnlyCollection<ITeamMember> Members 
		{
			get
			{
				return _members.AsReadOnly();
			}
		}

		/// <summary>
		/// Leaving the old team uses RemoveMember, so that team fires no removed event; re-adding a
		/// member of this team moves it to the end.
		/// </summary>
		public void Add(ITeamMember member)
		{
			if (member.Team != null)
			{
				member.Team.RemoveMember(member);
			}
			if (member.Index >= 0)
			{
				return;
			}
			_members.Add(member);
			member.Index = _members.Count - 1;

			IDamageController damageController = member.FindIface<IDamageController>();
			if (damageController != null)
			{
				damageController.DestructedEvent += MemberDestructed;
			}
			
			member.SetTeam(this);
			if (memberAddedEvent != null)
			{
				memberAddedEvent(member, this);
			}
		}

		public void Remove(ITeamMember member)
		{
			Remove(member, null);
		}

		private void Remove(ITeamMember member, DamageInfo damageInfo)
		{
			int indexInTeam = member.Index;
			if (indexInTeam < 0)
			{
				return;
			}
			RemoveMember(member);
			member.SetTeam(null);
			if (memberRemovedEvent != null)
			{
				memberRemovedEvent(member, indexInTeam, this, damageInfo);
			}
		}

		private void RemoveMember(ITeamMember member)
		{
			if (member.Index < 0)
			{
				return;
			}
			// Swap-with-last: removing A from [A,B,C] leaves [C,B] with C.Index 0, so others'
			// indices can change. When the member is last, its Index = -1 is written after
			// lastMember's and wins.
			int lastIndex = _members.Count - 1;
			ITeamMember lastMember = _members[lastIndex];
			_members[member.Index] = lastMember;
			_members.RemoveAt(lastIndex);
			lastMember.Index = member.Index;
			member.Index = -1;

			IDamageController damageController = member.FindIface<IDamageController>();
			if (damageController != null)
			{
				damageController.DestructedEvent -= MemberDestructed;
			}
		}

		private void MemberDestructed(IDamageController damageController, DamageInfo damageInfo)
		{
			Remove(damageController.owner as ITeamMember, damageInfo);
		}

		/// <summary>
		/// Taking from the end avoids swaps; no memberRemovedEvent is raised.
		/// </summary>
		public void Clear()
		{
			while (_members.Count > 0)
			{
				ITeamMember member = _members[_members.Count - 1];
				RemoveMember(member);
				member.SetTeam(null);
			}
			_members.Clear();
		}
	}
}
