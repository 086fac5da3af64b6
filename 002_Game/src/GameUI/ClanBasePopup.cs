using BattleMechs.Client.Api.V1.Clans;
using Game.Core;
using UnityEngine;
using UnityEngine.UI;

namespace GameUI
{
	/// <summary>
	/// A clan's card opened from the clan lists: its name, tag and members, and for a player
	/// outside any clan the button that asks to join it.
	/// </summary>
	public class ClanBasePopup : Window
	{
		private const string PrefabPath = "UI/Popups/Clans/ClanBasePopup";

		[SerializeField] private Text _name;
		[SerializeField] private Text _tag;
		[SerializeField] private Text _members;
		[SerializeField] private Button _joinButton;

		private Clan _clan;
		private string _source;

		public static ClanBasePopup Create(ClanProfileWrapper clan, string source)
		{
			return Open(clan, source);
		}

		public static ClanBasePopup Create(ClanCandidateWrapper candidate, string source)
		{
			return Open(candidate.Clan, source);
		}

		public static ClanBasePopup Create(ClanInviteRequestUnified inviteRequest, string source)
		{
			return Open(inviteRequest.ClanTarget, source);
		}

		private static ClanBasePopup Open(Clan clan, string source)
		{
			var popup = UIUtils.InstantinateElement<ClanBasePopup>(PrefabPath, null);
			popup._clan = clan;
			popup._source = source;
			popup._name.text = clan.Name;
			popup._tag.text = string.Format("[{0}]", clan.Abbreviation);
			popup._members.text = clan.ParticipantsCount.ToString();
			popup._joinButton.gameObject.SetActive(!MenuContext.ClanController.IsClanMember);
			return popup;
		}

		/// <summary>
		/// Asks to join the clan; the card closes once the request is sent.
		/// </summary>
		public void OnJoinButtonClick()
		{
			_joinButton.interactable = false;
			new ClanInfo(_clan).SendJoinRequest(_source, Close, () => _joinButton.interactable = true);
		}
	}
}
