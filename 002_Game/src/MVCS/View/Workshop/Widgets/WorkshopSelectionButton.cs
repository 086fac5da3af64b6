/*
 * Keeps a button placed over a target transform and forwards its clicks through OnClick.
 */
using System;
using Solvovel.App.Components.Links;
using Solvovel.App.Utils.DisposableManagement;
using Solvovel.App.Utils.Extensions;
using strange.extensions.signal.api;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;

namespace MVCS.View.Workshop.Widgets
{
	public class WorkshopSelectionButton : LinkNode, IDisposable
	{
		public readonly Signal OnClick = new Signal();

		private RectTransform _targetTransform;

		private Button Button
		{
			get { return GetComponent<Button>(string.Empty); }
		}

		private RectTransform ButtonTransform
		{
			get { return GetComponent<RectTransform>(string.Empty); }
		}

		protected override void OnInitialize()
		{
			// The click listener is bound to this node and released in Dispose.
			Button.onClick.MapListener(OnClick.Dispatch).DisposeWith(this);
		}

		public void SetTargetTransform(RectTransform targetTransform)
		{
			_targetTransform = targetTransform;
			UpdatePosition();
		}

		/// <summary>
		/// Copies the target's world position once per call, so the caller must call this again
		/// whenever the target moves; with no target the button is hidden instead.
		/// </summary>
		public void UpdatePosition()
		{
			if (_targetTransform != null)
			{
				Button.gameObject.SetActive(true);
				ButtonTransform.position = _targetTransform.position;
			}
			else
			{
				Button.gameObject.SetActive(false);
			}
		}

		public void Dispose()
		{
			this.DisposeBy();
		}
	}
}
