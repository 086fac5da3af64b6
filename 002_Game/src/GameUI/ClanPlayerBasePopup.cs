/*
 * Builds a pilot card from its prefab. Both Create overloads reduce to Open with a Player, which
 * fills the texts and picks the buttons by comparing the viewer's clan role with the pilot's. The
 * buttons act through the player's own clan instance, addressing the pilot by the id the card
 * keeps.
 */
using Game.Core;
using UnityEngine;
using UnityEngine.UI;

namespace GameUI
{
	/// <summary>
	/// A pilot's card opened from the clan lists: name and level, and for a pilot of the player's
	/// clan whom the player outranks, the buttons that promote them to officer and remove them.
	/// </summary>
	public class ClanPlayerBasePopup : Window
	{
		private const string PrefabPath = "UI/Popups/Clans/ClanPlayerBasePopup";

		[SerializeField] private Text _name;
		[SerializeField] private Text _level;
		[SerializeField] private Button _promoteButton;
		[SerializeField] private Button _removeButton;

		private string _playerId;

		public static ClanPlayerBasePopup Create(ClanPlayerProfileWrapper player, string source)
		{
			return Open(player.Player, source);
		}

		public static ClanPlayerBasePopup Create(ClanInviteRequestUnified inviteRequest, string source)
		{
			return Open(inviteRequest.PlayerTarget, source);
		}

		private static ClanPlayerBasePopup Open(BattleMechs.Client.Api.V1.Players.Player player, string source)
		{
			var popup = UIUtils.InstantinateElement<ClanPlayerBasePopup>(PrefabPath, null);
			popup._playerId = player.Id;
			popup._name.text = player.Name;
			popup._level.text = player.Level.ToString();
			MyClan clan = MenuContext.ClanController.IsClanMember ? MenuContext.ClanController.MyClanInstance : null;
			// Roles compare as enum values and must be strictly higher, so two officers see no
			// buttons on each other.
			bool outranked = clan != null && clan.IsPlayerClanMember(player.Id) && clan.MyRole > clan.GetClanMemberById(player.Id).Role;
			// A pilot already Officer or above gets only the remove button.
			popup._promoteButton.gameObject.SetActive(outranked && clan.GetClanMemberById(player.Id).Role < ClanRole.Officer);
			popup._removeButton.gameObject.SetActive(outranked);
			return popup;
		}

		public void OnPromoteButtonClick()
		{
			// The card closes only through the callback handed to the role update.
			MenuContext.ClanController.MyClanInstance.UpdateClanMemberRole(_playerId, ClanRole.Officer, Close, null);
		}

		public void OnRemoveButtonClick()
		{
			MenuContext.ClanController.MyClanInstance.KickFromClan(_playerId, null);
			// Closes right after sending the kick, without waiting for its answer.
			Close();
		}
	}
}
