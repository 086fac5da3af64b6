/*
 * Holds the strip's list of stacks and drives each item's scale and fade from its distance to the
 * centre of the scroll view. UpdateItemsShading measures that distance in the scroll rect's local
 * space and passes it through the config's scaling and fading curves. It writes the results onto
 * each item's stack and asks the renderer to redraw. Config must be assigned before shading runs.
 */
using Game.Localization;
using MVCS.View.EquipmentStrip.Model;
using Solvovel.App.Components.Links.DataGroup;
using Solvovel.App.Utils.Extensions;
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.signal.impl;

namespace MVCS.View.EquipmentStrip
{
    public class EquipmentStripDataGroup : DynamicDataGroup<EquipmentStack, EquipmentItemRenderer>
    {
        /// <summary>
        /// Kept so that renderers created later can read the current lock state through
        /// LockItemButtons. EquipmentView reads it when it sets up each item.
        /// </summary>
        private bool _itemButtonsLocked;

        public EquipmentStripConfig Config { get; set; }

        public EquipmentStack GetItem(int itemIndex)
        {
            // Returns null instead of throwing outside 0..Count-1. With three stacks, an index of
            // -1 or 3 gives null.
            if (itemIndex < 0 || itemIndex > _data.Count - 1)
            {
                return null;
            }

            return _data[itemIndex];
        }

        public int DataItemCount
        {
            get { return _data.Count; }
        }

        /// <summary>
        /// Corners 0 and 2 are diagonal corners, so their midpoint is the rect's centre. The result
        /// is r1's centre minus r2's centre, in world units.
        /// </summary>
        private Vector2 GetWorldSpaceDistance(RectTransform r1, RectTransform r2)
        {
            Vector3[] worldCorners = new Vector3[4];
            Vector3[] worldCorners2 = new Vector3[4];

            r1.GetWorldCorners(worldCorners);
            r2.GetWorldCorners(worldCorners2);

            Vector3 center = (worldCorners[0] + worldCorners[2]) / 2;
            Vector3 center2 = (worldCorners2[0] + worldCorners2[2]) / 2;

            return (center - center2);
        }

        public bool LockItemButtons
        {
            get { return _itemButtonsLocked; }
            set
            {
                _itemButtonsLocked = value;
                // Only renderers already in Items are updated here.
                for (int i = 0; i < Items.Count; i++)
                {
                    Items[i].LockItemButton(_itemButtonsLocked);
                }
            }
        }

        public void UpdateItemsShading()
        {
            for (int i = 0; i < Items.Count; i++)
            {
                // InverseTransformVector turns the world offset into the scroll rect's local
                // units, ignoring its position. The magnitude counts vertical offset too, so an
                // offset of (3, 4) gives a distance of 5.
                float distanceToCenter = _scrollRect.transform.InverseTransformVector(GetWorldSpaceDistance(_scrollRect.GetComponent<RectTransform>(), Items[i].Rect)).magnitude;
                Items[i].Data.ScaleFactor = Config.ScalingCurve.Evaluate(distanceToCenter);
                Items[i].Data.AlphaFactor = Config.FadingCurve.Evaluate(distanceToCenter);
                Items[i].UpdateShading();
            }
        }
    }
}
