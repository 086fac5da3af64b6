/*
 * Fills the confirmation popup shown after a festival currency purchase. Create instantiates the
 * prefab and calls Setup straight away, so the popup's content is fixed at creation. Setup writes
 * the purchased amount, picks the currency icon from the product type and picks the pack artwork
 * from the product SKU. With a null product it returns before touching any UI, and a type or SKU
 * that matches no case leaves the prefab's icon unchanged.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Game.Core;
using MoneyController = Game.MoneyController;

namespace GameUI
{
    public class FestivalMoneyBoughtPopup : Window
    {
        private const string _currencySnowflakeId = "SNOWFLAKE";
        private const string _currencyLunarId = "LUNAR_NY_COIN";

        private const string _snowflakesPackSmallId = "ny_small";
        private const string _snowflakesPackMediumId = "ny_medium";
        private const string _snowflakesPackLargeId = "ny_large";

        private const string _lunarPackSmallId = "lunar_small";
        private const string _lunarPackMediumId = "lunar_medium";
        private const string _lunarPackLargeId = "lunar_large";

        [SerializeField] private Text          Count;
        [SerializeField] private ChangeIconById ItemImage;
        [SerializeField] private ChangeIconById CurrencyImage;

        /// <summary>
        /// Kept after Setup, but only Setup reads it.
        /// </summary>
        private MoneyController.Product _product;

        public FestivalMoneyBoughtPopup()
        {
        }

        public static FestivalMoneyBoughtPopup Create(MoneyController.Product product)
        {
            var instance = UIUtils.InstantinateElement("UI/Popups/FestivalMoneyBoughtPopup").GetComponent<FestivalMoneyBoughtPopup>();
            instance.Setup(product);

            return instance;
        }

        private void Setup(MoneyController.Product product)
        {
            _product = product;

            if (_product == null)
            {
                // Returns before Count and both icons are set, so the prefab's default text and
                // images stay visible.
                return;
            }

            Count.text = UIUtils.GetFormattedStringForMoney(_product.Amount);

            // Regular and clanmate purchases share one currency icon: both snowflake types map to
            // the snowflake icon, and both lunar coin types map to the lunar coin icon.
            if (product.Type == MoneyController.ProductType.SNOWFLAKE || product.Type == MoneyController.ProductType.CLANMATE_SNOWFLAKE)
            {
                ChangeIconById.Change(_currencySnowflakeId, CurrencyImage.gameObject);
            }
            else if (product.Type == MoneyController.ProductType.LUNAR_COIN || product.Type == MoneyController.ProductType.CLANMATE_LUNAR_COIN)
            {
                ChangeIconById.Change(_currencyLunarId, CurrencyImage.gameObject);
            }

            // The pack image is chosen by SKU rather than amount; each SKU string maps to a small,
            // medium or large pack id, and any other SKU skips every case.
            switch (_product.Sku)
            {
                case "flakes_smallest_amount.com.solvovel.wwr":
                    ChangeIconById.Change(_snowflakesPackSmallId, ItemImage.gameObject);
                    break;
                case "flakes_small_amount.com.solvovel.wwr":
                    ChangeIconById.Change(_snowflakesPackMediumId, ItemImage.gameObject);
                    break;
                case "flakes_largest_amount.com.solvovel.wwr":
                    ChangeIconById.Change(_snowflakesPackLargeId, ItemImage.gameObject);
                    break;
                case "coins_smallest_amount.com.solvovel.wwr":
                    ChangeIconById.Change(_lunarPackSmallId, ItemImage.gameObject);
                    break;
                case "coins_small_amount.com.solvovel.wwr":
                    ChangeIconById.Change(_lunarPackMediumId, ItemImage.gameObject);
                    break;
                case "coins_largest_amount.com.solvovel.wwr":
                    ChangeIconById.Change(_lunarPackLargeId, ItemImage.gameObject);
                    break;
            }
        }
    }
}
