/*
 * Shows a mech offer item. A changed model fills the name and display level texts. The renderer
 * factory copies the model's equipment map into a list of slot-key and type/level pairs. It then
 * builds a mech renderer from the type, level, rank, skin and that list: the synchronous one when
 * the resources service allows only sync operations, the async one otherwise.
 */
using System.Collections.Generic;
using BattleMechs.Client.Message;
using Game.Core;
using UnityEngine;
using UnityEngine.UI;

namespace Game.Offers.UI
{
    public class MechOfferItemView : RenderableOfferItemView<MechOfferItem>, IOfferItemView
    {
        [SerializeField] private Text _mechName;
        [SerializeField] private Text _mechLevel;

        void IOfferItemView.SetModel(IOfferItem model)
        {
            SetModel((MechOfferItem) model);
        }

        protected override void OnShow()
        {
            base.OnShow();
            if (!ModelChanged)
            {
                return;
            }
            _mechName.text = _model == null ? string.Empty : _model.Name;
            _mechLevel.text = _model == null ? string.Empty : _model.DisplayLevel.ToString();
        }

        protected override IRenderer CreateRenderer(int w, int h)
        {
            List<SlotsKeyValuePair> list = new List<SlotsKeyValuePair>();
            // Each slot becomes a new SlotsKeyValuePair that carries only the equipment's type id
            // and level, so the renderer receives a fresh list of plain values.
            foreach (var pair in _model.Equips)
            {
                var info = _model.Equips[pair.Key];
                SlotsKeyValuePair item = new SlotsKeyValuePair
                {
                    key = pair.Key,
                    value = new IdWithType
                    {
                        typeId = info.TypeId,
                        level = info.Level
                    }
                };
                list.Add(item);
            }
            // This is the same sync-only switch the equipment view uses; both renderers get
            // identical arguments, including a clear color.
            if (ApplicationContext.ResourcesService.OnlySyncOperations)
            {
                return new MechRenderer(w, h, _model.TypeId, _model.Level, _model.Rank, _model.SkinId, list, Color.clear);
            }
            else
            {
                return new AnyncMechRenderer(w, h, _model.TypeId, _model.Level, _model.Rank, _model.SkinId, list, Color.clear);
            }
        }

        void IOfferItemView.Destroy()
        {
            Destroy();
        }
    }
}
