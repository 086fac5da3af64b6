/*
 * Draws one entry of the equipment strip. SetData stores an EquipmentStack and redraws the icon,
 * corner frames, name and level block and equipped label from the stack's first item, then applies
 * the scale and alpha held on the stack. OnInitialize wires the button once, so a click
 * re-dispatches the current stack through OnItemClicked. The data group also calls UpdateShading
 * on its own after writing ScaleFactor and AlphaFactor, so those values live on the shared stack
 * rather than in the renderer.
 */
using System;
using System.Linq;
using MVCS.View.EquipmentStrip.Model;
using Solvovel.App.Components.Links.DataGroup;
using Solvovel.App.Utils.DisposableManagement;
using Solvovel.App.Utils.Extensions;
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.signal.impl;
using Texture = UnityEngine.Texture;

namespace MVCS.View.EquipmentStrip
{
    public class EquipmentItemRenderer : LinkItemRenderer<EquipmentStack>, IDisposable
    {
        public EquipmentStack Data { get; private set; }

        /// <summary>
        /// The click lambda reads the Data property when it fires, so it dispatches whatever stack
        /// was set last, not the one present when the listener was attached.
        /// </summary>
        public readonly Signal<EquipmentStack> OnItemClicked = new Signal<EquipmentStack>();

        private RawImage EquipmentIcon { get { return GetComponent<RawImage>("#icon"); } }

        private GameObject EquippedLabel { get { return GetGameObject("#equippedLabel"); } }

        private GameObject PassiveModuleCorners { get { return GetGameObject("#passiveModuleCorners"); } }

        private GameObject ActiveModuleCorners { get { return GetGameObject("#activeModuleCorners"); } }

        private ItemNameAndLevelBlock NameLevelBlock { get { return GetComponent<ItemNameAndLevelBlock>("#equipNameLevelLabel"); } }

        private GameObject EquipmentSmallIcon { get { return GetGameObject("#equipNameLevelLabel#smallIcon"); } }

        private Button ItemButton { get { return GetComponent<Button>(string.Empty); } }

        public RectTransform Rect { get { return GetComponent<RectTransform>(string.Empty); } }
        private CanvasGroup CanvasGroup { get { return GetComponent<CanvasGroup>(string.Empty); } }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            ItemButton
                .May(x => x.onClick
                .MapListener(() => OnItemClicked.Dispatch(Data)));
        }

        public override void SetData(EquipmentStack data)
        {
            Data = data;

            UpdateState();
        }

        private void UpdateState()
        {
            // Modules and weapons are told apart by the runtime type of the stack's first item.
            // Anything that is not a ModuleFullInfo gets its icon from the weapon id lookup.
            var module = Data.First as ModuleFullInfo;
            if (module != null)
            {
                // A module shows exactly one of the two corner frames, and its level text is shown
                // only while it is passive.
                PassiveModuleCorners.TrySetActive(!module.IsModuleActive);
                ActiveModuleCorners.TrySetActive(module.IsModuleActive);
                NameLevelBlock.TrySetActiveLevel(!module.IsModuleActive);

                EquipmentIcon.May(x => x.texture = GameUI.EquipmentUIUtils.GetIconForModuleId(Data.First.TypeId));
                if (EquipmentSmallIcon != null)
                {
                    // The result of ChangeOrDisable decides whether the small icon stays visible.
                    EquipmentSmallIcon.TrySetActive(ChangeIconById.ChangeOrDisable(module.TypeId, EquipmentSmallIcon));
                }
            }
            else
            {
                // Non-module stacks hide both corner frames but do not touch the small icon or the
                // level visibility, which keep their previous state.
                PassiveModuleCorners.TrySetActive(false);
                ActiveModuleCorners.TrySetActive(false);
                EquipmentIcon.May(x => x.texture = GameUI.EquipmentUIUtils.GetIconForWeaponId(Data.First.TypeId));
            }
            
            NameLevelBlock.May(x => x.Set(Data.First));
            // Only the first item of the stack decides whether the equipped label is shown.
            EquippedLabel.TrySetActive((Data.First as IEquippableItem).May(x => x.IsEquipped));

            UpdateShading();
        }

        public void UpdateShading()
        {
            var iconScale = EquipmentIcon.transform.localScale;
            // Only x and y take the factor, and z is kept. A ScaleFactor of 0.8 gives a scale of
            // (0.8, 0.8, z).
            iconScale.x = iconScale.y = Data.ScaleFactor;
            EquipmentIcon.transform.localScale = iconScale;

            // A hidden stack gets alpha 0 whatever its AlphaFactor is. A visible stack with
            // AlphaFactor 0.5 draws at half opacity.
            CanvasGroup.alpha = Data.Visible ? Data.AlphaFactor : 0;
        }

        public void Dispose()
        {
            this.DisposeBy();
        }

        public void LockItemButton(bool lockItemButtons)
        {
            // Locking clears interactable and also disables the Button component. Unlocking
            // restores both.
            ItemButton.May(x => x.interactable = x.enabled = !lockItemButtons);
        }
    }
}
