/*
 * Lists the dream squad and lets the player share a snapshot of it once the squad is full. On
 * show, it creates a list item under _robotBlock for each member slot that holds a mech, passing
 * the slot index, and enables sharing only while Squad.IsFull(). OnFbButtonClick shows a loading
 * splash and asks the service to prepare the squad. If that succeeds, a SnapshotRequest renders
 * the snapshot prefab with the squad at 1200x630. A successful snapshot is handed to the share
 * service, and a completed share returns to the previous screen.
 */
namespace GameUI
{
    using BattleMechs.Client.Message;
    using Game.Core;
    using Game.Snapshot;
    using UnityEngine;
    using UnityEngine.UI;

    public class DreamSquadScreenPart : BaseUIScreenPart
    {
        [SerializeField] private Transform _robotBlock;
        [SerializeField] private Button _shareButton;

        /// <summary>
        /// Ties the prepare callback to this visit; OnHideActions releases it, and the callback
        /// continues only if Holder.SafeCheck passes.
        /// </summary>
        private Holder _holder;
        private SnapshotRequest _snapshotRequest;
        private const string SnapshotPrefabName = "UI/Snapshot/DreamSquadSnapshotUI";
        /// <summary>
        /// One settings object is reused for every request; MakeSnaphsot puts the current squad
        /// into it each time.
        /// </summary>
        private DreamSquadSnapshotSettings _snapshotSettings = new DreamSquadSnapshotSettings() { w = 1200, h = 630 };

        public void OnBackButtonClick()
        {
            MenuContext.CoreGameUI.UIRoot.ScreensManager.ShowPrevScreen();
        }

        protected override void OnShowActions()
        {
            DreamSquad squad = MenuContext.DreamSquadService.Squad;
            // The slot index i is passed even when earlier slots are empty, so items keep their
            // slot positions.
            for (int i = 0; i < squad.Members.Length; i++)
            {
                if (squad.Members[i].HasMech())
                {
                    DreamSqualListItem.Create(squad.Members[i], i, _robotBlock);
                }
            }
            MenuContext.DreamSquadService.Squad.OnMembersUpdated += OnDreamSquadMembersUpdated;
            // Called once directly so the share button matches the squad as soon as the screen
            // opens.
            OnDreamSquadMembersUpdated();

            base.OnShowActions();
        }

        protected override void OnHideActions()
        {
            Holder.SafeRelease(ref _holder);
            MenuContext.DreamSquadService.Squad.OnMembersUpdated -= OnDreamSquadMembersUpdated;
            base.OnHideActions();
        }

        public void OnFbButtonClick()
        {
            _holder = new SimpleHolder();
            MenuContext.CoreGameUI.ShowLoadingSplash(true);
            MenuContext.DreamSquadService.PrepareDreamSquad((bool success) =>
            {
                // On failure or a released holder the splash is hidden here; on success it stays
                // up until OnSnapshotFinished.
                if (Holder.SafeCheck(_holder) && success)
                {
                    MakeSnaphsot();
                }
                else
                {
                    MenuContext.CoreGameUI.HideLoadingSplash();
                }
                Holder.SafeRelease(ref _holder);
            });
        }

        private void MakeSnaphsot()
        {
            // Disables the button component itself, separately from the interactable flag managed
            // by OnDreamSquadMembersUpdated; OnSnapshotFinished turns it back on.
            _shareButton.enabled = false;
            
            _snapshotSettings.Squad = MenuContext.DreamSquadService.Squad;

            _snapshotRequest = new SnapshotRequest(SnapshotPrefabName, OnSnapshotSuccess, OnSnapshotFailure, _snapshotSettings, gameObject, "SnapshotAgent");
            _snapshotRequest.Launch();
        }

        private void OnDreamSquadMembersUpdated()
        {
            _shareButton.interactable = MenuContext.DreamSquadService.Squad.IsFull();
        }

        #region SNAPSHOT

        private void OnSnapshotSuccess(SnapshotRequest sender)
        {
            BattleMechs.Client.Message.Collection<IdWithString> squadForSnapshot =
                MenuContext.DreamSquadService.GetDreamSquadForSnapshot();

            MenuContext.ShareService.ShareScreenshot(PostInfo.PostType.DreamSquad, sender.Snapshot, squadForSnapshot, OnShareScreenshotSuccess);

            // The splash and the button are restored as soon as the share is handed off, without
            // waiting for the share to finish.
            OnSnapshotFinished();
        }

        private void OnSnapshotFailure(SnapshotRequest sender)
        {
            OnSnapshotFinished();
        }

        private void OnSnapshotFinished()
        {
            _snapshotRequest = null;
            _shareButton.enabled = true;
            MenuContext.CoreGameUI.HideLoadingSplash();
        }

        private void OnShareScreenshotSuccess()
        {
            MenuContext.CoreGameUI.UIRoot.ScreensManager.ShowPrevScreen();
        }

        #endregion
    }
}
