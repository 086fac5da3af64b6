using System;
using System.Collections.Generic;
using BattleMechs.Client;
using BattleMechs.Client.Api.V1.Clans;
using Game.Core;
using Scripts.Utils;

/// <summary>
/// The current player's clan with its roster, as ClanController keeps it. Answers who is in it and
/// which role the current player holds.
/// </summary>
public class MyClan : Clan
{
	private readonly string _myPlayerId;

	public MyClan(ClanWithParticipants details, string myPlayerId)
	{
		_myPlayerId = myPlayerId;
		Id = details.Id;
		Name = details.Name;
		Abbreviation = details.Abbreviation;
		Slogan = details.Slogan;
		Score = details.Score;
		Place = details.Place;
		CountryFlag = details.CountryFlag;
		CandidateMinimalRating = details.CandidateMinimalRating;
		ClanLeaguePosition = details.LeaguePosition;
		Participants = details.Participants ?? new List<ClanParticipant>();
		ParticipantsCount = Participants.Count;
		ClanParticipant owner = Participants.Find(x => x.RoleId == ClanRoleUtils.OwnerRoleId);
		Owner = owner != null ? owner.Player : null;
		RequestsAndInvites = new ClanInvitesAndRequests(new List<ClanInviteRequestUnified>());
	}

	public List<ClanParticipant> Participants { get; private set; }

	/// <summary>
	/// The clan's invites to players and players' requests to it, requests first, as of the last
	/// UpdateClanInvitesAndRequestsUnified.
	/// </summary>
	public ClanInvitesAndRequests RequestsAndInvites { get; private set; }

	/// <summary>
	/// The clan's standing in the clan league, as its details came; null outside the league.
	/// </summary>
	public BattleMechs.Client.Api.V1.Leagues.ClanLeaguePosition ClanLeaguePosition { get; private set; }

	/// <summary>
	/// None while the current player is not on the roster.
	/// </summary>
	public ClanRole MyRole
	{
		get
		{
			ClanParticipant me = FindParticipant(_myPlayerId);
			return me == null ? ClanRole.None : me.RoleId.GetPlayerRole();
		}
	}

	/// <summary>
	/// True when someone besides the current player is on the roster.
	/// </summary>
	public bool HasMembersExceptMe
	{
		get { return Participants.Exists(x => x.Player != null && x.Player.Id != _myPlayerId); }
	}

	public bool IsPlayerClanMember(string playerId)
	{
		return FindParticipant(playerId) != null;
	}

	/// <summary>
	/// The member's clan profile, or null when the player is not in this clan.
	/// </summary>
	public ClanPlayerProfileWrapper GetClanMemberById(string playerId)
	{
		ClanParticipant participant = FindParticipant(playerId);
		return participant == null ? null : new ClanPlayerProfileWrapper(new ClanMember(participant));
	}

	public string CountryFlag { get; private set; }

	/// <summary>
	/// The league score below which a player's request to join is not listed to the officers.
	/// </summary>
	public int CandidateMinimalRating { get; private set; }

	/// <summary>
	/// What a new country costs, by the clan rules; invalid while they are unknown.
	/// </summary>
	public Price ChangeCountryPrice
	{
		get { return ToPrice(ClanController.ClanSettings == null ? null : ClanController.ClanSettings.ChangeCountryPrice); }
	}

	/// <summary>
	/// Asks the server to change the properties the command names. On success they are kept here,
	/// and a paid change (a new name or abbreviation, a new country) takes its price from the wallet,
	/// as the server took it from the player's account.
	/// </summary>
	public Holder ChangeClanProperties(ChangeClanPropertiesCommand command, Action onSuccess, ErrorCallback onError, bool paid)
	{
		return RestApiClient.ClanResource.ChangeProperties(command, () =>
		{
			if (paid)
			{
				Charge(PriceOf(command));
			}
			Apply(command);
			onSuccess.SafeInvoke();
		}, onError);
	}

	/// <summary>
	/// Gives the member a role; the roster shows it once the server has agreed.
	/// </summary>
	public Holder UpdateClanMemberRole(string playerId, ClanRole role, Action onSuccess, ErrorCallback onError)
	{
		return RestApiClient.ClanResource.AssignRole(playerId, role.GetRoleId(), () =>
		{
			ClanParticipant participant = FindParticipant(playerId);
			if (participant != null)
			{
				participant.RoleId = role.GetRoleId();
			}
			onSuccess.SafeInvoke();
		}, onError);
	}

	/// <summary>
	/// Fetches the clan's requests and invites, and replaces RequestsAndInvites once both have
	/// come. A failed fetch calls its own error callback and leaves the list as it was.
	/// </summary>
	public Holder UpdateClanInvitesAndRequestsUnified(Action onSuccess = null, ErrorCallback onRequestsError = null, ErrorCallback onInvitesError = null)
	{
		var holder = new SimpleHolder();
		List<ClanRequestsOfMembership> requests = null;
		List<InviteToClan> invites = null;
		Action tryFinish = () =>
		{
			if (requests == null || invites == null)
			{
				return;
			}
			holder.SafeDeliver(() =>
			{
				var unified = new List<ClanInviteRequestUnified>();
				requests.ForEach(r => unified.Add(new ClanInviteRequestUnified(r)));
				invites.ForEach(i => unified.Add(new ClanInviteRequestUnified(i)));
				RequestsAndInvites = new ClanInvitesAndRequests(unified);
				onSuccess.SafeInvoke();
			});
		};
		RestApiClient.ClanResource.GetClanRequests(0, ClanController.InvitesAndRequestsWindow - 1, response =>
		{
			requests = response != null && response.Requests != null ? response.Requests : new List<ClanRequestsOfMembership>();
			tryFinish();
		}, (status, code, message) => holder.SafeDeliver(() => onRequestsError.SafeInvoke(status, code, message)));
		RestApiClient.ClanResource.GetClanInvites(0, ClanController.InvitesAndRequestsWindow - 1, response =>
		{
			invites = response != null && response.Invites != null ? response.Invites : new List<InviteToClan>();
			tryFinish();
		}, (status, code, message) => holder.SafeDeliver(() => onInvitesError.SafeInvoke(status, code, message)));
		return holder;
	}

	/// <summary>
	/// Removes the member from the clan; the roster loses him once the server has agreed.
	/// </summary>
	public Holder KickFromClan(string playerId, ErrorCallback onError)
	{
		return RestApiClient.ClanResource.RemoveParticipant(playerId, () =>
		{
			Participants.RemoveAll(x => x.Player != null && x.Player.Id == playerId);
			ParticipantsCount = Participants.Count;
		}, onError);
	}

	private void Apply(ChangeClanPropertiesCommand command)
	{
		if (command.NewName != null && command.NewName.IsSpecified)
		{
			Name = command.NewName.Value;
		}
		if (command.NewAbbreviation != null && command.NewAbbreviation.IsSpecified)
		{
			Abbreviation = command.NewAbbreviation.Value;
		}
		if (command.NewCandidateMinimalRating != null && command.NewCandidateMinimalRating.IsSpecified)
		{
			CandidateMinimalRating = command.NewCandidateMinimalRating.Value;
		}
		if (command.CountryFlag != null)
		{
			CountryFlag = command.CountryFlag;
		}
		if (command.NewSlogan != null && command.NewSlogan.IsSpecified)
		{
			Slogan = command.NewSlogan.Value;
		}
	}

	/// <summary>
	/// A new name or abbreviation costs the rename price, a new country the country price.
	/// </summary>
	private static Price PriceOf(ChangeClanPropertiesCommand command)
	{
		GetClanSettingsResponse settings = ClanController.ClanSettings;
		if (settings == null)
		{
			return Price.InvalidPrice;
		}
		bool renamed = (command.NewName != null && command.NewName.IsSpecified) || (command.NewAbbreviation != null && command.NewAbbreviation.IsSpecified);
		return renamed ? ToPrice(settings.ChangeNamePrice) : command.CountryFlag != null ? ToPrice(settings.ChangeCountryPrice) : Price.InvalidPrice;
	}

	internal static Price ToPrice(BattleMechs.Client.Api.V1.Clans.Price price)
	{
		return price == null ? Price.InvalidPrice : new Price((int)price.Soft, (int)price.Hard);
	}

	/// <summary>
	/// Takes what the server charged from the wallet's balances.
	/// </summary>
	internal static void Charge(Price price)
	{
		if (MenuContext.Wallet == null)
		{
			return;
		}
		foreach (var amount in price.Money)
		{
			MenuContext.Wallet.Withdraw(new CurrencyCount(amount.Key, amount.Value));
		}
	}

	private ClanParticipant FindParticipant(string playerId)
	{
		return Participants.Find(x => x.Player != null && x.Player.Id == playerId);
	}
}
