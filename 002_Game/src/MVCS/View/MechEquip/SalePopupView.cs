/*
 * Creates the sale popup under the UI root and turns its button clicks into close, ok and quantity
 * signals for the mediator. It fills its fields from one item. SetData picks a layout by the
 * item's concrete type, which is mech, equipment or module, while SetQuantity refreshes the
 * quantity, the receive text and the formatted total price. Skin information appears only for a
 * mech that has extra skins.
 */
using System;
using System.Collections.Generic;
using BattleMechs.Client.Message;
using Game.Core;
using Game.Localization;
using GameUI;
using Solvovel.App.Components.Links.Common;
using Solvovel.App.Utils.Extensions;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;

namespace MVCS.View.MechEquip
{
	public class SalePopupView : WindowLinkView
	{
		private const string SellMechKey = "shop/selldialog/sellrobot";
		private const string SellEquipKey = "shop/selldialog/sellweapon";
		private const string SellModuleKey = "shop/selldialog/sellmodule";
		private const string DetailsKey = "shop/selldialog/receive";

		/// <summary>
		/// Reset at the start of every SetData and set only by SetupMech, so equipment and module
		/// items always hide the skin panel and the skin warning.
		/// </summary>
		private bool _isSupportSkinInfo;

		[SerializeField] private Button _closeButton;
		[SerializeField] private Button _noButton;
		[SerializeField] private Button _okButton;

		[SerializeField] private Button _increaseQuantityButton;
		[SerializeField] private Button _decreaseQuantityButton;

		[SerializeField] private Text _name;
		[SerializeField] private Text _level;
		[SerializeField] private Text _price;
		[SerializeField] private Text _equipmentHint;

		[SerializeField] private EquipmentRenderer _itemImage;

		[SerializeField] private GameObject _skinPanel;
		[SerializeField] private Text _skinCount;
		[SerializeField] private Text _skinWarning;

		[SerializeField] private Text _sellDescription;
		[SerializeField] private Text _sellDetails;

		[SerializeField] private GameObject _equipmentInfoPanel;
		[SerializeField] private Text _equipmentType;
		[SerializeField] private Text _equipmentCount;

		[SerializeField] private Text _saleQuantity;

		private long _priceValue;

		public readonly Signal OnCloseClick = new Signal();
		public readonly Signal OnOkClick = new Signal();

		public readonly Signal OnIncreaseQuantityClick = new Signal();
		public readonly Signal OnDecreaseQuantityClick = new Signal();


		public static void Create()
		{
			const string pathToPrefab = "UI/Popups/SalePopup";

			UIUtils.InstantinateElement(pathToPrefab, MenuContext.CoreGameUI.UIRoot.transform);
		}

		protected override void OnRegister()
		{
			_closeButton.onClick.MapListener(OnCloseClick.Dispatch).DisposeWith(this);
			// The no button and the close button both raise OnCloseClick.
			_noButton.onClick.MapListener(OnCloseClick.Dispatch).DisposeWith(this);
			_okButton.onClick.MapListener(OnOkClick.Dispatch).DisposeWith(this);

			_increaseQuantityButton.onClick.MapListener(OnIncreaseQuantityClick.Dispatch).DisposeWith(this);
			_decreaseQuantityButton.onClick.MapListener(OnDecreaseQuantityClick.Dispatch).DisposeWith(this);
		}

		/// <summary>
		/// itemToRender indexes items, so it must be below items.Count. Each as-cast yields null
		/// for any other type, so the item is routed to a setup method by its concrete class.
		/// </summary>
		public void SetData(List<ISellableItem> items, int itemToRender)
		{
			_isSupportSkinInfo = false;
			var item = items[itemToRender];
			(item as MechFullInfo).May(SetupMech);
			(item as EquipmentFullInfo).May(x => SetupEquipement(x, items.Count));
			(item as ModuleFullInfo).May(x => SetupModule(x, items.Count));
		    
			_skinPanel.TrySetActive(_isSupportSkinInfo);
			_skinWarning.gameObject.TrySetActive(_isSupportSkinInfo);
		}

		public void SetQuantity(int quantity, long price)
		{
			_saleQuantity.TrySetText(quantity.ToString());
			_sellDetails.TrySetText(Localization.LocalizeFormat(DetailsKey, quantity));
			// Large totals are shortened by UIUtils using the ceiling rounding rule.
			_price.text = UIUtils.GetStringForBigValues(price, UIUtils.RoundRule.Ceiling);
		}

		private void SetupMech(MechFullInfo mech)
		{
			SetupCommonData(mech);

			_equipmentHint.TrySetActive(true);
			_equipmentInfoPanel.TrySetActive(false);

			_sellDescription.TrySetText(Localization.Localize(SellMechKey));

			// Counts the acquired skins beyond one: 3 acquired shows 2 and enables the skin panel,
			// while 1 acquired gives 0 and hides it.
			var skins = mech.AcquiredSkins.May(x => x.Count - 1);
			_isSupportSkinInfo = skins > 0;
			_skinCount.text = skins.ToString();

			_itemImage.RenderMech(mech);
		}

		private void SetupEquipement(EquipmentFullInfo equipment, int itemCount)
		{
			SetupCommonData(equipment);

			_equipmentType.TrySetText(EquipmentStrip.EquipmentFlagsUIUtils.GetEquipSlotType(equipment));
			// The count shown is the size of the whole list, not the chosen sale quantity.
			_equipmentCount.TrySetText(itemCount.ToString());

			_equipmentHint.TrySetActive(false);
			_equipmentInfoPanel.TrySetActive(true);

			_sellDescription.text = Localization.Localize(SellEquipKey);

			_itemImage.RenderEquipment(equipment.TypeId);
		}

		private void SetupModule(ModuleFullInfo module, int itemCount)
		{
			SetupCommonData(module);

			_sellDescription.TrySetText(Localization.Localize(SellModuleKey));

			_equipmentType.TrySetText(EquipmentStrip.EquipmentFlagsUIUtils.GetSlotType(module));
			_equipmentCount.TrySetText(itemCount.ToString());

			_equipmentHint.TrySetActive(false);

			// The module icon is drawn through the renderer's RawImage at its native size, and the
			// renderer is hidden when no icon texture is found.
			Texture2D texture2D = module.TypeId.GetIconForModuleId();
			_itemImage.GetComponent<RawImage>().texture = texture2D;
			_itemImage.GetComponent<RawImage>().SetNativeSize();
			_itemImage.TrySetActive(texture2D != null);
		}

		/// <summary>
		/// The name and the displayed level are shared by all three item layouts.
		/// </summary>
		private void SetupCommonData(IUpgradableItem upgradableItem)
		{
			_name.text = upgradableItem.Name;
			_level.text = upgradableItem.DisplayLevel.ToString();
		}
	}
}
