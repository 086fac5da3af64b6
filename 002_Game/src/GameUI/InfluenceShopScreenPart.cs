/*
 * Rebuilds the influence shop list each time the screen shows. It fetches the products of type
 * INFLUENCE and sorts them by ascending amount. It then destroys the previous list elements and
 * creates one element per product under the content transform. Last, it asks the money controller
 * to update the conversion cost, and every element's price is refreshed when that call returns.
 */
using System.Collections.Generic;
using Game.Core;
using UnityEngine;
using MoneyController = Game.MoneyController;

namespace GameUI
{
    public class InfluenceShopScreenPart : BaseUIScreenPart
    {
        [SerializeField] private Transform _content;
        private readonly List<InfluenceShopListElement> _elements = new List<InfluenceShopListElement>();
        private List<MoneyController.Product> _products;

        protected override void OnShowActions()
        {
            base.OnShowActions();

            _products = MoneyController.ProductsByType("INFLUENCE");
            _products.Sort(delegate(MoneyController.Product l, MoneyController.Product r) { return l.Amount.CompareTo(r.Amount); });

            for (int i = 0; i < _elements.Count; i++)
            {
                Destroy(_elements[i].gameObject);
            }
            _elements.Clear();

            for (int i = 0; i < _products.Count; i++)
            {
                _elements.Add(InfluenceShopListElement.Create(_products[i], _content));
            }
            
            // The same method is passed as both callbacks, so prices are refreshed whether the
            // cost update succeeds or fails.
            ApplicationContext.MoneyController.UpdateInfluenceConversionCost(UpdateConversionCostCallback, UpdateConversionCostCallback);
        }

        public void OnBackButtonClick()
        {
            MenuContext.CoreGameUI.UIRoot.ScreensManager.ShowPrevScreen(true);
        }

        private void UpdateConversionCostCallback()
        {
            for (int i = 0; i < _elements.Count; i++)
            {
                _elements[i].RefreshPrice();
            }
        }
    }
}
