/*
 * Shows the sale confirmation dialog. It names the item being sold, raises OnSellClick for the
 * sell button and OnCloseClick for both cancel and close, and shows a waiting animation while the
 * sale request is pending.
 */
using BattleMechs.Client.Message.Chest;
using Game.Core;
using Game.Localization;
using GameUI;
using Solvovel.App.Components.Links.Common;
using Solvovel.App.Utils.DisposableManagement;
using Solvovel.App.Utils.Extensions;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;

public class SaleConfirmationPopupView : WindowLinkView
{
	private const string DescTag = "hangar/sell/check";

	private const string PrefabPath = "UI/Popups/SaleConfirmationPopup";

	[SerializeField] private Animator _waitForserverResponseAnimation;
	[FormerlySerializedAs("_okButton")]
	[SerializeField] private Button _sellButton;
	[FormerlySerializedAs("_noButton")]
	[SerializeField] private Button _cancelButton;
	[SerializeField] private Button _closeButton;
	[SerializeField] private Text _okText;

	[SerializeField] private Text _descText;

	public readonly Signal OnCloseClick = new Signal();
	public readonly Signal OnSellClick = new Signal();

	public static void Create()
	{
		// Instantiates the prefab with a null parent, unlike the sale popup, which is placed under
		// the UI root.
		UIUtils.InstantinateElement(PrefabPath, null);
	}

	protected override void OnRegister()
	{
		_sellButton.onClick.MapListener(OnSellClick.Dispatch).DisposeWith(this);
		_cancelButton.onClick.MapListener(OnCloseClick.Dispatch).DisposeWith(this);
		_closeButton.onClick.MapListener(OnCloseClick.Dispatch).DisposeWith(this);
	}

	public void SetData(ISellableItem item)
	{
		var upgItem = item as IUpgradableItem;

		if (upgItem == null)
			return;

		// The description combines the item's name and displayed level, separated by a space. An
		// item that is not upgradable leaves the text unchanged.
		var name = $"{upgItem.Name} {upgItem.DisplayLevel}";

		_descText.TrySetText(Localization.LocalizeFormat(DescTag, name));
	}

	/// <summary>
	/// While waiting, the sell button is non-interactable and its text is hidden while the
	/// animation object is active.
	/// </summary>
	public void SetWaiting(bool isWait)
	{
		_waitForserverResponseAnimation.gameObject.SetActive(isWait);
		_sellButton.interactable = !isWait;
		_okText.TrySetActive(!isWait);
	}
}
