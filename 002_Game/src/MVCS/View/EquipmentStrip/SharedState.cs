/*
 * Captures a view's selected index, strip mode and details mode when it is constructed; the
 * readonly fields do not follow later changes to the view.
 */
namespace MVCS.View.EquipmentStrip {
    public class SharedState {
        public readonly int SelectedIndex;
        public readonly EquipmentStripViewMode StripMode;
        public readonly GameUI.EquipmentViewMode ViewMode;

        public SharedState(IEquipmentView view) {
            SelectedIndex = view.SelectedIndex;
            StripMode = view.StripViewMode;
            ViewMode = view.DetailsViewMode;
        }
    }
}
