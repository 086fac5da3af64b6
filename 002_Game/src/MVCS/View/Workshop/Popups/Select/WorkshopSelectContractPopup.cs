/*
 * A popup window that lists every contract of one shard so the player can pick the default one.
 * SetData pairs the shard data with each of its contracts and hands the pairs to the data group.
 * Each row's change signal is forwarded through OnSelected, and the close button through OnClose,
 * for the mediator to act on.
 */
using GameUI;
using GameUI.UI_2._0.WindowCommons.Ext;
using MVCS.Model;
using Solvovel.App.Components.Links.DataGroup;
using UnityEngine.UI;
using Solvovel.App.Utils.DisposableManagement;
using Solvovel.App.Utils.Extensions;
using RSG;
using strange.extensions.signal.impl;
using UnityEngine;


namespace MVCS.View.Workshop.Popups.Select
{
    public class WorkshopSelectContractPopup : WindowView
    {
        public readonly Signal OnClose = new Signal();
        public readonly Signal<string> OnSelected = new Signal<string>();


        private Button CloseButton => _.GetComponent<Button>("#closeButton");
        private WorkshopContractsSelectDataGroup Contracts => _.RequireLinks<WorkshopContractsSelectDataGroup>("#contracts-data-group");


        protected override void OnRegister()
        {
            base.OnRegister();
            CloseButton.onClick.MapListener(OnClose.Dispatch).DisposeWith(this);
            Contracts.SetupItem(item => item.OnChangeContract.MapListener(OnSelected.Dispatch).DisposeWith(this));
            Contracts.DisposeWith(this);
        }


        public static void Create()
        {
            UIUtils.InstantinateElement("UI/Popups/Workshop/WorkshopSelectContractPopup");
        }


        public void SetData(WorkshopComponentData componentsData)
        {
            // Every row gets the same shard data paired with one contract, so each row can check
            // the selected id and the workshop level on its own.
            var data = componentsData.Components.Map(x => new RSG.Tuple<WorkshopComponentData, BattleMechs.Client.Message.Workshop.WorkshopComponentItemsMessage>(componentsData, x));
            Contracts.SetData(data);
        }
    }
}
