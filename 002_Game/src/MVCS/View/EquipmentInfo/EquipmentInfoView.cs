/*
 * A popup window showing one piece of equipment. Create loads the popup prefab and calls Setup.
 * Setup fills in the caption, slot type, count, icon and description, then sets up the stats and
 * tags widgets from the tags data asset using the equipment's TypeId. It logs an error if no
 * record exists. Child widgets are found by "#" names through a LinkNode whose root is set in
 * Awake.
 */
using System.Diagnostics;
using Solvovel.App.Utils.DisposableManagement;
using Solvovel.App.Utils.Extensions;
using UnityEngine;
using UnityEngine.UI;
using Solvovel.App.Components.Links;
using Solvovel.App.Components.Links.Common;
using MVCS.View.EquipmentStrip;
using static GameUI.EquipmentUIUtils;
using Debug = UnityEngine.Debug;

namespace MVCS.View.EquipmentInfo
{
    public class EquipmentInfoView : GameUI.Window
    {
        [SerializeField] 
        private EquipmentTagsDataProvider _equipmentTagsDataProvider;

        /// <summary>
        /// Every widget property below asks this LinkNode on each access, and that needs the root
        /// set in Awake.
        /// </summary>
        private readonly LinkNode @_ = new LinkNode();
        
        private GameUI.EquipmentStatsWidgets Stats => @_.GetComponent<GameUI.EquipmentStatsWidgets>("#stats");
        private GameUI.EquipmentTagsWidget Tags => @_.GetComponent<GameUI.EquipmentTagsWidget>("#tags");
        private ItemNameAndLevelBlock ItemCaption => @_.GetComponent<ItemNameAndLevelBlock>("#equipmentNamePanel");
        private RawImage EquipmentIcon => @_.GetComponent<RawImage>("#icon");
        private Text ItemDescription => @_.GetComponent<Text>("#description");
        private Button CloseButton => @_.GetComponent<Button>("#closeButton");
        private Text EquipmentType => @_.GetComponent<Text>("#equipType");
        private Text EquipmentCount => @_.GetComponent<Text>("#equipCount");

        protected override void Awake()
        {
            base.Awake();
            @_.SetRoot(transform);
        }

        public static void Create(EquipmentFullInfo equip, int itemCount = 0)
        {
            var view = UIUtils.InstantinateElement<EquipmentInfoView>("UI/Popups/WeaponInfoPopup");
            view.Setup(equip, itemCount);
        }

        private void Setup(EquipmentFullInfo equip, int itemCount = 0)
        {
            // The caption block accepts the equipment through the IUpgradableItem interface.
            ItemCaption.Set((IUpgradableItem)equip);
            Tags.UpdateShades();
            Tags.SwitchMode(GameUI.EquipmentViewMode.Detailed, false);
            EquipmentType.TrySetText(EquipmentFlagsUIUtils.GetEquipSlotType(equip));
            // The count defaults to 0, which shows as "0".
            EquipmentCount.TrySetText(itemCount.ToString());
            EquipmentIcon.May(x => x.texture = GetIconForWeaponId(equip.TypeId));
            ItemDescription.TrySetText(equip.Description);

            var tagsData = _equipmentTagsDataProvider.GetData(equip.TypeId);
            // The result of May is used as whether a record was found. When none is found, the
            // stats and tags widgets are not set up for this item.
            var success = tagsData.May(x =>
            {
                SetupTags(x, equip);
            });
            
            if(!success)
            {
                Debug.LogErrorFormat("[EquipmentInfo] Can't load tags data for {0}", equip.TypeId);
            }
        }

        private void SetupTags(EquipmentTagsDataProvider.EquipmentTagsData tagsData, EquipmentFullInfo equip)
        {
            Stats.Setup(equip, tagsData);
            Tags.Setup(tagsData);
        }
        
        public override void Start()
        {
            base.Start();
            // DisposeWith ties the close listener's lifetime to this view.
            CloseButton.onClick.MapListener(Close).DisposeWith(this);
        }

        public override void OnShow()
        {
            base.OnShow();
            // Showing the window rebuilds the detailed tag content and refreshes the shades again,
            // after the setup done in Setup.
            Tags.RebuildDetailedContent();
            Tags.UpdateShades();
        }
    }
}
