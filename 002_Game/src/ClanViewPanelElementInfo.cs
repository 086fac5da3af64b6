/*
 * Fills the info panel. Start shows the player's battle tag, or hides its panel when the tag is
 * empty. DoRefresh writes the localized create-clan description, formatted with the minimum level
 * required to create a clan.
 */
using Game.Localization;
using GameUI;
using Scripts.Utils;
using UnityEngine;
using UnityEngine.UI;

public class ClanViewPanelElementInfo : BaseInfoPanelElement, IClanScreenLeftPanel
{
	public Text MiddleText;

	[SerializeField]
	private ButtonForPopup _button;

	[SerializeField]
	private RectTransform _battleTagPanel;

	[SerializeField]
	private Text _battleTag;

	private const string CreateClanDescriptionTag = "clan/create_panel_text";

	public ButtonForPopup Button
	{
		get
		{
			return _button;
		}
	}

	public void Start()
	{
		if (!string.IsNullOrEmpty(Player.battleTag))
		{
			// Either UI reference may be unassigned, so each is checked before use.
			if (_battleTag != null)
			{
				_battleTag.text = Player.battleTag;
			}
		}
		else if (_battleTagPanel != null)
		{
			_battleTagPanel.gameObject.SetActive(false);
		}
	}

	public void DoRefresh()
	{
		MiddleText.text = Localization.LocalizeFormat("clan/create_panel_text", ClanController.ClanSettings.CreateClanMinLevel);
	}
}
