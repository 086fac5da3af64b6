/*
 * Shows an equipment offer item. On a changed model it fills the name and display level texts. It
 * also supplies the base class with a renderer for the equipment's type id: the synchronous
 * EquipRenderer when the resources service allows only sync operations, and AsyncEquipRenderer
 * otherwise.
 */
using BattleMechs.Client.Message;
using Game.Core;
using UnityEngine;
using UnityEngine.UI;

namespace Game.Offers.UI
{
    public class EquipOfferItemView : RenderableOfferItemView<EquipOfferItem>, IOfferItemView
    {
        [SerializeField] private Text _equipName;
        [SerializeField] private Text _equipLevel;

        void IOfferItemView.SetModel(IOfferItem model)
        {
            SetModel((EquipOfferItem)model);
        }

        protected override void OnShow()
        {
            base.OnShow();
            if (!ModelChanged)
            {
                return;
            }
            // A null model blanks both texts instead of leaving the previous values.
            _equipName.text = _model == null ? string.Empty : _model.Name;
            _equipLevel.text = _model == null ? string.Empty : _model.DisplayLevel.ToString();
        }

        protected override IRenderer CreateRenderer(int w, int h)
        {
            if (ApplicationContext.ResourcesService.OnlySyncOperations)
            {
                return new EquipRenderer(w, h, _model.TypeId, Color.clear);
            }
            else
            {
                return new AsyncEquipRenderer(w, h, _model.TypeId, Color.clear);
            }
        }

        void IOfferItemView.Destroy()
        {
            Destroy();
        }
    }
}
