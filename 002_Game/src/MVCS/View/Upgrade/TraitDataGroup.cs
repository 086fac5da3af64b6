/*
 * Binds trait data to list rows: the group creates TraitItemRenderer rows, and each row passes its
 * TraitData on to a TraitItemWidget found on its own object.
 */
using Solvovel.App.Components.Links.DataGroup;
using System;

namespace MVCS.View.Upgrade {
    public class TraitItemRenderer : LinkItemRenderer<TraitData>, IDisposable {
        private TraitItemWidget _widget;

        protected override void OnInitialize() {
            base.OnInitialize();
            // The widget is looked up only here, so SetData depends on initialization having run
            // first.
            _widget = this.GetComponent<TraitItemWidget>(string.Empty);
        }

        public override void SetData(TraitData data) {
            _widget.SetData(data);
        }
        
        #region Disposable
        
        void IDisposable.Dispose() {
        }

        #endregion
    }
    
    public class TraitDataGroup : DataGroup<TraitData, TraitItemRenderer> {
        
    }
}
