using System;
using System.Collections.Generic;
using BattleMechs.Client.Api.V1.Clans;
using Game.Core;

namespace GameUI
{
	/// <summary>
	/// Fetches the profile of an invitation's sender into its Inviter, then hands the invitation
	/// on; a sender whose profile isn't found is not handed on.
	/// </summary>
	public class GetInviterInfoTask<T> where T : UnifiedInviteToSquad
	{
		private readonly T _invitation;
		private readonly Action<T> _onDone;
		private Holder _holder;

		public GetInviterInfoTask(T invitation, Action<T> onDone)
		{
			_invitation = invitation;
			_onDone = onDone;
		}

		public void Execute()
		{
			_holder = ApplicationContext.PlayerProfileStorageService.GetPlayerProfiles(new List<string> { _invitation.ResponsibleId }, OnProfiles);
		}

		private void OnProfiles(Holder holder, List<PlayerProfile> profiles)
		{
			_holder = null;
			PlayerProfile inviter = profiles != null ? profiles.Find(p => p.Player != null && p.Player.Id == _invitation.ResponsibleId) : null;
			if (inviter == null)
				return;
			_invitation.Inviter = inviter;
			_onDone(_invitation);
		}
	}
}
