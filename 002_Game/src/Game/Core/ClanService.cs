using System;
using BattleMechs.Client;
using BattleMechs.Client.Api.V1.Clans;
using Scripts.Utils;

namespace Game.Core
{
	/// <summary>
	/// The clan calls of the menu's mediators: the player's clan, as ClanController keeps it, and
	/// the founding of a new one.
	/// </summary>
	public class ClanService
	{
		public bool IsClanMember
		{
			get { return ClanController.Instance != null && ClanController.Instance.IsClanMember; }
		}

		/// <summary>
		/// The player's clan; null while he is in none.
		/// </summary>
		public MyClan GetClanInfo
		{
			get { return ClanController.Instance != null ? ClanController.Instance.MyClanInstance : null; }
		}

		/// <summary>
		/// Asks the server to found the clan. Once it has, the creation price is taken from the
		/// wallet, the player's new clan is loaded into ClanController, and then onSuccess runs.
		/// Releasing the holder drops the answers.
		/// </summary>
		public Holder CreateClan(CreateClanCommand command, Action onSuccess, ErrorCallback onError)
		{
			var holder = new SimpleHolder();
			ErrorCallback failed = (status, code, message) => holder.SafeDeliver(() => onError.SafeInvoke(status, code, message));
			RestApiClient.ClanResource.CreateClan(command, () =>
			{
				GetClanSettingsResponse settings = ClanController.ClanSettings;
				MyClan.Charge(MyClan.ToPrice(settings != null ? settings.CreateClanPrice : null));
				if (holder.SafeCheck())
				{
					ClanController.Instance.UpdateMyClanDetails(() => holder.SafeDeliver(onSuccess.SafeInvoke), failed);
				}
			}, failed);
			return holder;
		}
	}
}
