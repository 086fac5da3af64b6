/*
 * List row for render data. It shows the data's name, switches its tint with the selection state,
 * and turns the OnSelected callback into OnClickSignal, which the data group uses to select the
 * row.
 */
using Solvovel.App.Components;
using Solvovel.App.Components.Widgets;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;
using WWR.UI.Components;

namespace MVCS.View.RenderMech
{
    public class RenderMechItem : BaseWidget, IItemRenderer<RenderMechData>, ISelectable
    {
        [SerializeField] private Text _text;
        [SerializeField] private TintSwitcher _tint;
        public readonly Signal OnClickSignal = new Signal();
        public RenderMechData Data { get; private set; }

        public void SetData(RenderMechData data)
        {
            Data = data;
            _text.text = data.Name;
        }

        public void SetSelection(bool isSelected)
        {
            // The tint is chosen by key, "selected" or "unselected", which the switcher looks up.
            _tint.SetTint(isSelected ? "selected" : "unselected");
        }

        public void OnSelected()
        {
            OnClickSignal.Dispatch();
        }
    }
}
