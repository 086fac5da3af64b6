/*
 * Feeds WorkshopModel and WorkshopSlotData the messages the server sends and checks two derived
 * values: how many shards a conversion slot may make, and what skipping a slot costs. The skip
 * test sets Player's static custom params by reflection. It resets them in a finally block so no
 * other test sees the table.
 */
using System.Collections.Generic;
using System.Reflection;
using BattleMechs.Client.Message;
using BattleMechs.Client.Message.Workshop;
using MVCS.Model;
using Xunit;

namespace Tests.Views
{
	/// <summary>
	/// The workshop's model as the server sends it: the conversion slot's limit comes from the
	/// constants' exchange table, and a slot's skip price from the workshop's skip table.
	/// </summary>
	public class WorkshopModelTests
	{
		/// <summary>
		/// Every component is a "weapon" with 100 in total and no items; only the shard id and tier
		/// differ.
		/// </summary>
		private static WorkshopComponentMessage Component(string shardId, int tier)
		{
			return new WorkshopComponentMessage
			{
				ShardId = shardId, ShardType = "weapon", Tier = tier, TotalAmount = 100,
				Components = new List<WorkshopComponentItemsMessage>()
			};
		}

		/// <summary>
		/// Only iron has a status entry, holding the given available amount. The one conversion
		/// slot turns iron into gold.
		/// </summary>
		private static WorkshopModel Workshop(int ironAvailable)
		{
			var model = new WorkshopModel();
			// Iron is tier 1, gold is tier 2 and myth is tier 5. The constants hold a two-by-two
			// table with rows 1, 0.25 and 4, 1.
			model.Apply(new WorkshopMessage
			{
				WorkshopLevel = 2,
				Components = new List<WorkshopComponentMessage> { Component("iron", 1), Component("gold", 2), Component("myth", 5) },
				ComponentStatus = new List<WorkshopComponentStatusMessage>
				{
					new WorkshopComponentStatusMessage { ShardId = "iron", AvailableAmount = ironAvailable }
				},
				Slots = new List<WorkshopSlotStatusMessage>(),
				ConversionSlots = new List<WorkshopSlotStatusMessage>
				{
					new WorkshopSlotStatusMessage { SlotId = 0, SourceShardId = "iron", ShardId = "gold" }
				},
				Constants = new WorkshopConstants
				{
					Double2DListMessage = new Double2DListMessage
					{
						Lists = new List<DoubleListMessage>
						{
							new DoubleListMessage { Doubles = new List<double> { 1, 0.25 } },
							new DoubleListMessage { Doubles = new List<double> { 4, 1 } }
						}
					}
				}
			});
			return model;
		}

		[Fact]
		public void ConversionLimitComesFromTheExchangeTableOfTheTiers()
		{
			var slot = Workshop(30).ConversionSlotsData[0];

			// 30 iron at the table's 0.25 from tier 1 to tier 2 gives 7.5, and the test expects 7.
			// Myth's tier 5 has no entry in the table, and the test expects 0.
			Assert.Equal(7, slot.MaxTargetShardsAmount("iron", "gold"));
			Assert.Equal(0, slot.MaxTargetShardsAmount("iron", "myth"));
		}

		[Fact]
		public void SkipPriceFollowsTheWorkshopSkipTable()
		{
			// The property is static and its setter is not public, so the setter is fetched with
			// GetSetMethod(true) and invoked with a null target.
			var setter = typeof(Player).GetProperty("serverCustomParamsData").GetSetMethod(true);
			setter.Invoke(null, new object[]
			{
				new CustomParamsMessage
				{
					// These are seconds of remaining time and the HARD price at each: 10 at 60 s
					// and 100 at 3600 s.
					WorkshopSkipUpgradeTime = new Collection<int> { 60, 3600 },
					WorkshopSkipUpgradeHard = new Collection<int> { 10, 100 }
				}
			});
			try
			{
				// The ready time is half a second past 90 s, so 90 whole seconds still remain when
				// the price is read.
				var slot = new WorkshopSlotData().Apply(new WorkshopSlotStatusMessage
				{
					ReadyTime = ServerTimeUtils.currentServerTime + 90500,
					SkipPrices = new List<IdWithLong> { new IdWithLong { id = "HARD" } }
				}, 1);

				// 90 s left: 10 + 30 s at 90 per 3540 s, rounded up.
				Assert.Equal(11, slot.UpdateAndGetSkipPrice().Count);
			}
			finally
			{
				// Reset to null even when an assertion fails.
				setter.Invoke(null, new object[] { null });
			}
		}
	}
}
