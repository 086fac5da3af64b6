/*
 * Renders an equipment item through CaptureEnvironment's promise-based call, keyed for caching by
 * the equipment hash plus the background color; the callback-based RenderTo overload is empty, so
 * only the promise path produces an image.
 */
using System;
using Game.Core;
using GameUI;
using RSG;
using UnityEngine;

namespace Game.Offers
{
	public class AsyncEquipRenderer : ObjectRenderer
	{
		private readonly string _equipTypeId;
		private readonly Color _backgroundColor;

		public AsyncEquipRenderer(int w, int h, string equipTypeId, Color backgroundColor) : base(w, h)
		{
			_equipTypeId = equipTypeId;
			_backgroundColor = backgroundColor;
		}

		protected override IPromise RenderTo(RenderTexture renderTexture)
		{
			return CaptureEnvironment.RenderEquipAsync(
				_equipTypeId,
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
			return MechHashUtils.GetHash(_equipTypeId) + _backgroundColor;
		}
	}
}
