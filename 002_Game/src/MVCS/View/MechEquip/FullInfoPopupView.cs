using GameUI;
using Solvovel.App.Utils.DisposableManagement;
using Solvovel.App.Utils.Extensions;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;

namespace MVCS.View.MechEquip
{
    /// <summary>
    /// A popup with an item's full info: its name, level and rank. ShowMechInfoCommand binds the
    /// item under GameConstants.SelectedFullInfo before it creates the popup.
    /// </summary>
    public class FullInfoPopupView : WindowLinkView
    {
        private const string PrefabPath = "UI/Popups/FullInfoPopup";

        [SerializeField] private ItemNameAndLevelBlock _info;
        [SerializeField] private Button _closeButton;

        public readonly Signal OnCloseClick = new Signal();

        public static void Create()
        {
            UIUtils.InstantinateElement(PrefabPath);
        }

        protected override void OnRegister()
        {
            _closeButton.onClick.MapListener(OnCloseClick.Dispatch).DisposeWith(this);
        }

        public void SetData(IUpgradableItem item)
        {
            _info.Set(item);
        }
    }
}
