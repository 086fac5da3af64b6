/*
 * Renders an equipment item in one of two ways: synchronously, calling onFinish right after
 * CaptureEnvironment.RenderEquip returns, or through the promise from RenderEquipAsync. Both use
 * the same type id and background color. The cache key is the equipment hash plus that color.
 */
using System;
using Game.Core;
using GameUI;
using RSG;
using Scripts.Utils;
using UnityEngine;

namespace Game.Offers
{
	public class EquipRenderer : ObjectRenderer
	{
		private readonly string _equipTypeId;
		private readonly Color _backgroundColor;

		public EquipRenderer(int w, int h, string equipTypeId, Color backgroundColor) : base(w, h)
		{
			_equipTypeId = equipTypeId;
			_backgroundColor = backgroundColor;
		}

		protected override void RenderTo(RenderTexture renderTexture, Action onFinish)
		{
			CaptureEnvironment.RenderEquip(
				_equipTypeId,
				renderTexture,
				_backgroundColor,
				null);
			
			onFinish.SafeInvoke();
		}

		protected override IPromise RenderTo(RenderTexture renderTexture)
		{
			var promise = CaptureEnvironment.RenderEquipAsync(
				_equipTypeId,
				renderTexture,
				_backgroundColor,
				null);
			return promise;		
		}

		protected override string CalculateImageHashKey()
		{
			return MechHashUtils.GetHash(_equipTypeId) + _backgroundColor;
		}
	}
}
