/*
 * Looks up an equipment icon synchronously and reports the result through the IRenderer callbacks.
 * The success callback receives the texture, and the failure callback runs when no icon is found;
 * one of the two is invoked on each call.
 */
using System;
using Game.Offers;
using Scripts.Utils;
using UnityEngine;

namespace Offers
{
    public class AsyncEquipImageLoaderFromResources : IRenderer
    {
        private readonly string _equipTypeId;

        public AsyncEquipImageLoaderFromResources(string equipTypeId)
        {
            _equipTypeId = equipTypeId;
        }

        public void Render(Action<Texture> callback, Action failCallback)
        {
            var tex = GameUI.EquipmentUIUtils.GetIconForWeaponId(_equipTypeId);

            if (tex == null)
            {
                failCallback.SafeInvoke();
                return;
            }

            callback.SafeInvoke(tex);
        }
    }
}
