using System;
using System.Reflection;
using BattleMechs.Client.Message;
using Game.Core;
using GameUI;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests.Views
{
	/// <summary>
	/// The shards block beside a shop item: the shards the player holds against those the price
	/// asks for; a price without shards hides it.
	/// </summary>
	public class ShardsGarageBlockTests : IDisposable
	{
		public void Dispose()
		{
			MenuContext.Wallet = null;
		}

		[Fact]
		public void ShowsHeldAgainstNeededShardsAndHidesForAPriceWithout()
		{
			EngineLoop.Reset();
			MenuContext.Wallet = new Wallet();
			MenuContext.Wallet.UpdateShard("shard_raptor", 15);
			var block = new GameObject("shards").AddComponent<ShardsGarageBlockPanel>();
			var count = new GameObject("count").AddComponent<Text>();
			typeof(ShardsGarageBlockPanel).GetField("_countText", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(block, count);
			var price = new Price(1000, 0, 0, 0, null, new[] { new IdWithLong { id = "shard_raptor", value = 60 } });

			block.Setup(price, "raptor");

			Assert.Equal("15/60", count.text);
			Assert.True(block.gameObject.activeSelf);

			block.Setup(new Price(1000, 0), "raptor");

			Assert.False(block.gameObject.activeSelf);
		}
	}
}
