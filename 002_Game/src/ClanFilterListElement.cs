/*
 * Renders one clan filter list entry as either a title line or a clan row, chosen by ElementType.
 * Title and last-row tooltip entries hide the content, switch off the background image and show
 * only the title text. Every other type activates the row widgets, shows the friends count when it
 * is above zero, then lets the base class fill the shared fields.
 */
using Solvovel.App.Utils.Extensions;
using Game.Localization;
using UnityEngine;
using UnityEngine.UI;

public class ClanFilterListElement : ClanListElement
{
	[SerializeField] private GameObject _nameBlock;
	[SerializeField] private Text _title; // title
	[SerializeField] private Text _friendsInClan; // friends in clan

	private const string FriendsInClanTag = "clan/friends_in_clan";
	private const string FormatFriends = "{0} {1}";

	private Image _background;
	protected override void Awake()
	{
		// The background Image is on this same object: title entries switch it off and clan rows
		// switch it on.
		_background = GetComponent<Image>();
		base.Awake();
	}

	protected override void RefreshField()
	{
		switch (ElementType)
		{
			case ClanListElementType.Title:
				HideContent();
				_background.enabled = false;
				_title.gameObject.SetActive(true);
				_title.text = Title;
				break;
			case ClanListElementType.LastRowTooltip:
				HideContent();
				_background.enabled = false;
				_title.gameObject.SetActive(true);
				_title.text = Title;
				break;
			default:
				SetupRow();
				if (ClanElementData.FriendsInClan > 0)
				{
					_friendsInClan.TrySetActive(true);
					// Localized label first, then the count, so a count of 3 gives the label, a
					// space and 3.
					_friendsInClan.text = string.Format(FormatFriends, Localization.Localize(FriendsInClanTag), ClanElementData.FriendsInClan);
				}
				else
				{
					_friendsInClan.TrySetActive(false);
				}
				// The base refresh runs only after SetupRow has activated the row widgets.
				base.RefreshField();
				break;
		}
	}

	private void SetupRow()
	{
		_nameBlock.gameObject.SetActive(true);
		_title.gameObject.SetActive(false);
		_background.enabled = true;
		NameLabel.gameObject.SetActive(true);
		ScoreIcon.gameObject.SetActive(true);
		ScoreLabel.gameObject.SetActive(true);
		BlueArrow.gameObject.SetActive(true);
		ParticipantsLabel.gameObject.SetActive(true);
		Tag.gameObject.SetActive(true);
		CountryWidget.gameObject.SetActive(true);
	}
}
