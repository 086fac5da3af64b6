/*
 * Drives one shard slot of the conversion screen through four states set by SetState: Empty shows
 * only the add button, while Selected, Producing and Completed show the shard panel. The Show
 * methods fill the panel's texts, and ShowShard blanks the change and duration texts so that the
 * later Update calls fill them in. The last state is kept so the panel's own click raises OnAdd
 * only in Selected. Click listeners are bound once in OnInitialize and tied to this node with
 * DisposeWith.
 */
using System;
using BattleMechs.Client.Message.Gacha.Reward;
using Game.Core;
using GameUI;
using GameUI.UI_3._0.CommonLinks;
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
	/// One side of the conversion screen (the source or the target shard): empty with an add
	/// button ("#add-state"), or a shard ("#shard-state": its icon, name, available/capacity, the
	/// amount the conversion takes or gives and its time). Clicking an empty or a selected slot
	/// raises OnAdd.
	/// </summary>
	public class ConvertShardSlotItem : LinkNode, IDisposable
	{
		public readonly Signal OnAdd = new Signal();

		/// <summary>
		/// Read by the change button's listener, so clicks in Producing or Completed do nothing.
		/// </summary>
		private ConvertShardState _state;

		private Button AddButton { get { return GetComponent<Button>("#add-state"); } }
		private GameObject ShardState { get { return GetGameObject("#shard-state"); } }
		/// <summary>
		/// The same object as ShardState; May skips the listener when it has no Button.
		/// </summary>
		private Button ChangeButton { get { return GetComponent<Button>("#shard-state"); } }
		private ContentItemInfoRenderer Shard { get { return RequireLinks<ContentItemInfoRenderer>("#shard-state#reward"); } }
		private Text Name { get { return GetComponent<Text>("#shard-state#name"); } }
		private Text Amount { get { return GetComponent<Text>("#shard-state#amount"); } }
		private Text Change { get { return GetComponent<Text>("#shard-state#change"); } }
		private Text Duration { get { return GetComponent<Text>("#shard-state#duration"); } }

		protected override void OnInitialize()
		{
			base.OnInitialize();
			AddButton.onClick.MapListener(OnAdd.Dispatch).DisposeWith(this);
			// A chosen shard may be changed while nothing runs.
			ChangeButton.May(x => x.onClick.MapListener(() =>
			{
				if (_state == ConvertShardState.Selected)
					OnAdd.Dispatch();
			}).DisposeWith(this));
		}

		public void ShowAddState()
		{
			SetState(ConvertShardState.Empty);
		}

		public void ShowSelectedState(string shardId, long available, long capacity)
		{
			SetState(ConvertShardState.Selected);
			ShowShard(shardId, available, capacity);
		}

		public void ShowProducingState(string shardId, long available, long capacity, int amount)
		{
			SetState(ConvertShardState.Producing);
			ShowShard(shardId, available, capacity);
			// Must follow ShowShard, which blanks the change text this sets.
			UpdateSelectedState(amount);
		}

		public void ShowCompletedState(string shardId, int amount)
		{
			SetState(ConvertShardState.Completed);
			// The icon's count here is the amount gained, not the available count; the
			// available/capacity text is blanked.
			Shard.SetData(new ContentItemInfo { Id = shardId, Type = "SHARD", Value = amount });
			Name.TrySetText(PlayerContext.ShardsService.GetShardEntityName(shardId));
			Amount.TrySetText(string.Empty);
			Change.TrySetText("+" + amount);
			Duration.TrySetText(string.Empty);
		}

		/// <summary>
		/// The amount the conversion takes (negative) or gives (positive); 0 shows none.
		/// </summary>
		public void UpdateSelectedState(int amount)
		{
			// Examples: 3 gives "+3", -5 gives "-5" (ToString keeps the sign), 0 gives an empty
			// text.
			Change.TrySetText(amount > 0 ? "+" + amount : amount < 0 ? amount.ToString() : string.Empty);
			if (amount == 0)
				Duration.TrySetText(string.Empty);
		}

		public void UpdateSelectedStateDuration(long durationMillis)
		{
			// Integer division drops the remainder: 90500 ms shows as 90 seconds.
			Duration.TrySetText(UIUtils.GetStringForSeconds(durationMillis / 1000));
		}

		private void ShowShard(string shardId, long available, long capacity)
		{
			Shard.SetData(new ContentItemInfo { Id = shardId, Type = "SHARD", Value = available });
			Name.TrySetText(PlayerContext.ShardsService.GetShardEntityName(shardId));
			Amount.TrySetText(string.Format("{0}/{1}", available, capacity));
			Change.TrySetText(string.Empty);
			Duration.TrySetText(string.Empty);
		}

		private void SetState(ConvertShardState state)
		{
			_state = state;
			AddButton.TrySetActive(state == ConvertShardState.Empty);
			// Exactly one of the add button and the shard panel is active.
			ShardState.TrySetActive(state != ConvertShardState.Empty);
		}

		public void Dispose()
		{
			this.DisposeBy();
		}
	}
}
