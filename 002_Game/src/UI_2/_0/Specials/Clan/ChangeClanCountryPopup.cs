/*
 * Popup for changing the clan's country flag. On show it builds one list item per flag, moving the
 * clan's current country to the head of the list so it appears first and starts out selected.
 * Picking another flag updates the change button to a locked, priced or plain state. Choosing
 * sends a change-properties command with the selected flag name under a loading splash. On success
 * the shared country variable is updated and the popup closes; on failure only the splash is
 * hidden. The request holder is released on destroy.
 */
using System.Collections.Generic;
using BattleMechs.Client.Api;
using BattleMechs.Client.Api.V1.Clans;
using Game;
using Game.Core;
using Game.Localization;
using GameUI;
using UnityEngine;
using View;

namespace UI_2._0.Specials.Clan
{
	public class ChangeClanCountryPopup : GameUI.Window
	{
		private const string PrefabPath = "UI/Popups/Clans/ChangeClanCountryPopup";

		[SerializeField]
		private StringVariable _country;

		[SerializeField]
		private FlagIconCollection _flags;

		[SerializeField]
		private CountryListItem _itemProto;

		[SerializeField]
		private ShopActionButtonController _changeButton;

		private FlagIconInfo _selectedCountry;
		private Holder _changeCountryHolder;

		public static void Create()
		{
			UIUtils.InstantinateElement<ChangeClanCountryPopup>(PrefabPath, null);
		}

		public override void OnShow()
		{
			base.OnShow();

			var selectedIcon = _flags.GetIconInfo(_country.Value);
			var list = new LinkedList<FlagIconInfo>(_flags.GetIconList);
			// If the current country is not found, the collection order is kept and the first flag
			// becomes the selection.
			var selectedNode = list.Find(selectedIcon);
			if (selectedNode != null)
			{
				list.Remove(selectedNode);
				list.AddFirst(selectedNode);
			}

			// The head node is the current country whenever it was found above.
			_selectedCountry = list.First.Value;

			var parentTransform = _itemProto.transform.parent;
			for (var node = list.First; node != null; node = node.Next)
			{
				var element = Instantiate(_itemProto, parentTransform);
				element.gameObject.SetActive(true);
				// Only the head item gets the flag from node.Previous being null.
				element.Initialize(node.Value, node.Previous == null);
			}

			UpdateButtonState();
		}

		public override void OnDestroy()
		{
			base.OnDestroy();

			Holder.SafeRelease(ref _changeCountryHolder);
		}

		public void OnCountrySelected(FlagIconInfo selected)
		{
			if (_selectedCountry == selected)
				return;

			_selectedCountry = selected;
			UpdateButtonState();
		}

		public void OnChooseButtonClick()
		{
			MenuContext.CoreGameUI.ShowLoadingSplash(true);
			var command = new ChangeClanPropertiesCommand {CountryFlag = _selectedCountry.Name};
			_changeCountryHolder = MenuContext.ClanController.MyClanInstance
				.ChangeClanProperties(command, OnCountryChanged, OnCountryChangeFailed, true);
		}

		private void OnCountryChanged()
		{
			MenuContext.CoreGameUI.HideLoadingSplash();

			// The shared country variable is written only after the change succeeds.
			_country.Value = _selectedCountry.Name;
			Close();
		}

		private void OnCountryChangeFailed(int status, BattleMechs.Client.Message.ResponseError code, BattleMechs.Client.Message.ErrorMessage message)
		{
			MenuContext.CoreGameUI.HideLoadingSplash();
		}

		private void UpdateButtonState()
		{
			// Selecting the stored country leaves nothing to change, so the button goes to its
			// simple-locked state instead of showing a price.
			if (_country.Value == _selectedCountry.Name)
			{
				_changeButton.SetToSimpleLocked(false);
				return;
			}

			var changeCountryPrice = MenuContext.ClanController.MyClanInstance.ChangeCountryPrice;
			// A valid change price is shown on the button; otherwise the button takes its simple
			// state with no price.
			if (changeCountryPrice.IsValid)
			{
				_changeButton.SetToPriceState(string.Empty, changeCountryPrice);
			}
			else
			{
				_changeButton.SetToSimpleState();
			}
		}
	}
}
