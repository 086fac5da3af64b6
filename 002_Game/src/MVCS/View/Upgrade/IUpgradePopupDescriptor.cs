using System;

namespace MVCS.View.Upgrade {
    /// <summary>
    /// A requested upgrade popup, shown once its screen allows it: Close closes it (or drops the
    /// request), Closed is raised when it is gone.
    /// </summary>
    public interface IUpgradePopupDescriptor {
        event Action Closed;
        void Close();
    }
}
