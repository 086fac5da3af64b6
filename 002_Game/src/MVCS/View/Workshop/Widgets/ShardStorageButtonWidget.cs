using System;
using Solvovel.App.Components.Links;
using Solvovel.App.Components.Links.Common;
using Solvovel.App.Utils.DisposableManagement;
using Solvovel.App.Utils.Extensions;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;

namespace MVCS.View.Workshop.Widgets
{
	/// <summary>
	/// The workshop's shard storage button: shows how many components can be assembled ("#counter",
	/// hidden at none) and sends GoToShardStorageScreen when clicked.
	/// </summary>
	public class ShardStorageButtonWidget : LinkNode, IDisposable
	{
		public readonly Signal GoToShardStorageScreen = new Signal();

		private Button Button { get { return GetComponent<Button>(RootKey); } }
		private GameObject Counter { get { return GetGameObject("#counter"); } }
		private Text CounterValue { get { return GetComponent<Text>("#counter#value"); } }

		protected override void OnInitialize()
		{
			base.OnInitialize();
			Button.onClick.MapListener(GoToShardStorageScreen.Dispatch).DisposeWith(this);
		}

		public void Setup(int availableCount)
		{
			Counter.TrySetActive(availableCount > 0);
			CounterValue.TrySetText(availableCount.ToString());
		}

		public void Dispose()
		{
			this.DisposeBy();
		}
	}
}
