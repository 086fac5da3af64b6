/*
 * Renders a mech into a render texture for offer display. The promise-based RenderTo passes the
 * mech type, skin, default equipment and background color to CaptureEnvironment, while the
 * callback overload does nothing. The cache key joins the mech hash with the background color, so
 * the same mech on a different background gets its own image.
 */
using System;
using System.Collections.Generic;
using BattleMechs.Client.Message;
using Game.Core;
using GameUI;
using RSG;
using UnityEngine;

namespace Game.Offers
{
	public class AnyncMechRenderer : ObjectRenderer
	{
		private readonly int _level;
		private readonly int _rank;
		private readonly string _mechTypeId;
		private readonly string _skinId;
		private readonly List<SlotsKeyValuePair> _defaultEquipIds;
		private readonly Color _backgroundColor;

		public AnyncMechRenderer(int w, int h, string mechTypeId, int level, int rank, string skinId, List<SlotsKeyValuePair> defaultEquipIds, Color backgroundColor) : base(w, h)
		{
			_level = level;
			_rank = rank;
			_mechTypeId = mechTypeId;
			_skinId = skinId;
			_defaultEquipIds = defaultEquipIds;
			_backgroundColor = backgroundColor;
		}

		protected override IPromise RenderTo(RenderTexture renderTexture)
		{
			return CaptureEnvironment.RenderMechByIdAsync(
				_mechTypeId,
				_skinId,
				_defaultEquipIds,
				renderTexture,
				_backgroundColor,
				null,
				false);			
		}

		protected override void RenderTo(RenderTexture renderTexture, Action onFinish)
		{
			
		}

		protected override string CalculateImageHashKey()
		{
			return MechHashUtils.GetMechHash(_mechTypeId, _skinId, _defaultEquipIds) + _backgroundColor;
		}
	}
}
