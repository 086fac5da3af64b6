using BattleMechs.Client.Api;
using BattleMechs.Client.Api.V1.Clans;
using BattleMechs.Client.Message;
using Game.Core;
using UnityEngine;
using UnityEngine.UI;

namespace GameUI
{
	/// <summary>
	/// Edits the player's clan's slogan (free of charge); the popup closes once the server has
	/// agreed and stays open on a failure.
	/// </summary>
	public class EditClanSloganPopup : Window
	{
		[SerializeField] private InputField _sloganInput;

		private const string PrefabPath = "UI/Popups/EditClanSloganPopup";
		private const string FailedChanging = "clan/slogan_change_error";

		private ChangeClanPropertiesCommand _clanProperties;

		public static EditClanSloganPopup Create()
		{
			return Create(new ChangeClanPropertiesCommand());
		}

		/// <summary>
		/// The field starts with the clan's slogan; the change is sent in the given command.
		/// </summary>
		public static EditClanSloganPopup Create(ChangeClanPropertiesCommand clanProperties)
		{
			var popup = UIUtils.InstantinateElement(PrefabPath).GetComponent<EditClanSloganPopup>();
			popup._clanProperties = clanProperties;
			popup._sloganInput.text = MenuContext.ClanController.MyClanInstance.Slogan;
			return popup;
		}

		public override void OnOKButtonClick()
		{
			// An unchanged slogan sends nothing.
			if (_sloganInput.text == MenuContext.ClanController.MyClanInstance.Slogan)
			{
				base.OnOKButtonClick();
				return;
			}
			_clanProperties.NewSlogan = StringProperty.With(_sloganInput.text);
			MenuContext.ClanController.MyClanInstance.ChangeClanProperties(_clanProperties, base.OnOKButtonClick, OnChangeFailed, false);
		}

		private void OnChangeFailed(int status, ResponseError code, ErrorMessage message)
		{
			ClanErrorPopup.Create(Game.Localization.Localization.Localize(FailedChanging));
		}
	}
}
