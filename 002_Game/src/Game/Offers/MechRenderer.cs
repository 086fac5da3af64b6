/*
 * Renders a mech preview for ObjectRenderer: the cache key and both render paths use the mech
 * type, skin, default equipment and background colour, drawing through CaptureEnvironment either
 * with a completion callback or as a promise.
 */
using System;
using System.Collections.Generic;
using BattleMechs.Client.Message;
using Game.Core;
using GameUI;
using Scripts.Utils;
using UnityEngine;

namespace Game.Offers
{
    public class MechRenderer : ObjectRenderer
    {
        private readonly int _level;
        private readonly int _rank;
        private readonly string _mechTypeId;
        private readonly string _skinId;
        private readonly List<SlotsKeyValuePair> _defaultEquipIds;
        private readonly Color _backgroundColor;

        public MechRenderer(int w, int h, string mechTypeId, int level, int rank, string skinId,
            List<SlotsKeyValuePair> defaultEquipIds, Color backgroundColor) : base(w, h)
        {
            _level = level;
            _rank = rank;
            _mechTypeId = mechTypeId;
            _skinId = skinId;
            _defaultEquipIds = defaultEquipIds;
            _backgroundColor = backgroundColor;
        }

        protected override string CalculateImageHashKey()
        {
            // Appending the colour keeps the same mech shown on different backgrounds from sharing
            // one cached image.
            return MechHashUtils.GetMechHash(_mechTypeId, _skinId, _defaultEquipIds) + _backgroundColor;
        }

        protected override void RenderTo(RenderTexture renderTexture, Action onFinish)
        {
            CaptureEnvironment.RenderMechById(_mechTypeId, _skinId, _defaultEquipIds, renderTexture, _backgroundColor,
                null, false);
            // onFinish runs as soon as RenderMechById returns, with no wait on any other signal.
            onFinish.SafeInvoke();
        }

        protected override RSG.IPromise RenderTo(RenderTexture renderTexture)
        {
            // The cast on null fixes which RenderMechByIdAsync overload is bound; the returned
            // promise is what ObjectRenderer.Render chains on.
            var promise = CaptureEnvironment.RenderMechByIdAsync(_mechTypeId, _skinId, _defaultEquipIds, renderTexture,
                _backgroundColor, (CaptureSetup) null, false);

            return promise;
        }
    }
}
