using System.Collections.Generic;
using BattleMechs.Client;
using BattleMechs.Client.Message;
using Game.Core;
using Game.Mail;
using UnityEngine;

/// <summary>
/// Keeps the player's active proposals (proposal/active), fetched when the player loads. A
/// proposal that appears is told by ProposalActivateMailMessage, one that goes by
/// ProposalDeactivateMailMessage; the current promo is the first active proposal marked as a
/// promo, and its change is told by CurrentPromoChangedMailMessage.
/// </summary>
public class PromoController : Service
{
	/// <summary>
	/// One proposal, shown to the player between its playerStartShow and playerEndShow (server
	/// times in milliseconds).
	/// </summary>
	public class Promo
	{
		public Promo(ProposalMessage message)
		{
			Message = message;
		}

		public ProposalMessage Message { get; private set; }

		public string Id
		{
			get { return Message.id; }
		}

		/// <summary>
		/// Whole seconds left until the proposal stops being shown, or -1 when it has no end or
		/// the end has passed.
		/// </summary>
		public long GetCountdown()
		{
			if (Message.playerEndShow <= 0)
			{
				return -1;
			}
			long left = Message.playerEndShow - ServerTimeUtils.currentServerTime;
			return left >= 0 ? left / 1000 : -1;
		}
	}

	private readonly List<Promo> _promos = new List<Promo>();
	private Holder _holder;

	public Promo CurrentPromo { get; private set; }

	public override void Begin()
	{
		Player.playerLoadedEvent += Fetch;
		if (Player.isLoaded)
		{
			Fetch();
		}
	}

	public override void End()
	{
		Player.playerLoadedEvent -= Fetch;
		Holder.SafeRelease(ref _holder);
	}

	/// <summary>
	/// Asks the server for the active proposals; a failed fetch keeps the ones known.
	/// </summary>
	public void Fetch()
	{
		Holder.SafeRelease(ref _holder);
		_holder = RestApiClient.ProposalResource.Active(Apply,
			(status, code, message) => Debug.LogWarning("[PromoController] proposals not fetched: " + code));
	}

	/// <summary>
	/// Takes the server's active proposals: known ones keep their Promo, new ones are told as
	/// activated, missing ones as deactivated.
	/// </summary>
	private void Apply(AllProposalsMessage message)
	{
		var proposals = message != null && message.proposals != null ? message.proposals : new List<ProposalMessage>();
		var next = new List<Promo>();
		foreach (var proposal in proposals)
		{
			Promo known = _promos.Find(p => p.Id == proposal.id);
			next.Add(known ?? new Promo(proposal));
			if (known == null)
			{
				MailMessenger.AddMessageToInbox(new ProposalActivateMailMessage(next[next.Count - 1]));
			}
		}
		foreach (var promo in _promos)
		{
			if (!next.Contains(promo))
			{
				MailMessenger.AddMessageToInbox(new ProposalDeactivateMailMessage(promo));
			}
		}
		_promos.Clear();
		_promos.AddRange(next);

		Promo current = _promos.Find(p => p.Message.isPromo);
		if (current != CurrentPromo)
		{
			CurrentPromo = current;
			MailMessenger.AddMessageToInbox(new CurrentPromoChangedMailMessage(current));
		}
	}
}
