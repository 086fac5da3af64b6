/*
 * Base for link-based widgets: SetRoot binds the LinkNode to this object's transform only once,
 * and OnDestroy releases the disposables tied to this object.
 */
using Solvovel.App.Components.Links;
using Solvovel.App.Utils.DisposableManagement;
using UnityEngine;

namespace MVCS.View {
    public abstract class Widget : MonoBehaviour {
        protected LinkNode _ = new LinkNode();

        protected void SetRoot() {
            if (_.Root == null) {
                _.SetRoot(gameObject.transform);
            }
        }

        protected virtual void OnDestroy() {
            this.DisposeBy();
        }
    }
}
