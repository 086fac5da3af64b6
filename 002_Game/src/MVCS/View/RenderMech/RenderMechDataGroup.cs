/*
 * List widget of render items that keeps one entry selected. Item clicks are routed through a
 * select group, and its selection event sets Selected. SetData keeps or picks a selection for the
 * new list and scrolls back to the top.
 */
using System.Collections.Generic;
using Solvovel.App.Components;
using Solvovel.App.Components.DataGroup;
using Solvovel.App.Utils.Extensions;
using UnityEngine;
using UnityEngine.UI;

namespace MVCS.View.RenderMech
{
    public class RenderMechDataGroup : DataGroupWidget<RenderMechData, RenderMechItem>
    {
        private readonly SelectGroup<RenderMechItem> _selectGroup = new SelectGroup<RenderMechItem>();
        [SerializeField] private ScrollRect _scroller;
        public RenderMechData Selected { get; set; }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            _selectGroup.OnSelect.MapListener<RenderMechItem>(OnSelected);
            // A click on an item selects it through the group, which then raises OnSelect and
            // updates Selected.
            SetupItem(x => x.OnClickSignal.MapListener(() => _selectGroup.Select(x)));
            SetupItem(_selectGroup.Register);
        }

        private void OnSelected(RenderMechItem selected)
        {
            Selected = selected.Data;
        }

        public override void SetData(IList<RenderMechData> data)
        {
            base.SetData(data);
            // The previous selection is kept if it is still in the new list, otherwise the first
            // item is taken; an empty list leaves nothing selected.
            Selected = data.Contains(Selected) ? Selected : (data.Count > 0 ? data[0] : default(RenderMechData));
            // Find gives null when nothing is selected, as with an empty list, and May then skips
            // the select.
            var selectedItem = _items.Find(x => x.Data == Selected);
            selectedItem.May(x => _selectGroup.Select(x));

            // A vertical normalized position of 1 is the top of the scroll view.
            _scroller.verticalNormalizedPosition = 1;
        }
    }
}
