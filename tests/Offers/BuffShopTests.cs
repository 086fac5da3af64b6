/*
 * Tests BuffShopService against an IBuffShopResource whose promises settle at once, so every
 * service call completes before the next line runs. Shop first starts the app runner the service
 * needs. It then builds a resource with three buffs: one running active buff, one expired active
 * buff and one stored buff. The second test changes the resource's Answer and Fail between calls.
 * It checks that the service adopts a successful answer and reports a rejected one.
 */
using System;
using System.Collections.Generic;
using BattleMechs.Client;
using BattleMechs.Client.Message;
using BattleMechs.Client.Message.Buff;
using MVCS;
using RSG;
using Xunit;

namespace Tests.Offers
{
	/// <summary>
	/// The buff shop's state as the server sends it through the buff resource.
	/// </summary>
	public class BuffShopTests
	{
		/// <summary>
		/// All returns the fixed Shop; every other call answers from Answer, or rejects while Fail
		/// is set; Replace also records its arguments as active&gt;conflict.
		/// </summary>
		private sealed class ScriptedBuffResource : IBuffShopResource
		{
			public BuffsInfoMessage Shop;
			public PlayerBuffInfoMessage Answer;
			public bool Fail;
			public List<string> Replaced = new List<string>();

			public IPromise<BuffsInfoMessage> All()
			{
				return Promise<BuffsInfoMessage>.Resolved(Shop);
			}

			public IPromise<PlayerBuffInfoMessage> Status()
			{
				return Reply();
			}

			public IPromise<PlayerBuffInfoMessage> Activate(string buffId)
			{
				return Reply();
			}

			public IPromise<PlayerBuffInfoMessage> Replace(string active, string conflict)
			{
				Replaced.Add(active + ">" + conflict);
				return Reply();
			}

			public IPromise<PlayerBuffInfoMessage> DisableAll()
			{
				return Reply();
			}

			public IPromise<PlayerBuffInfoMessage> MarkAsRead(IList<string> storedIds, IList<string> activeIds)
			{
				return Reply();
			}

			/// <summary>
			/// The promise is settled before it is returned, so a caller's handlers meet an already
			/// settled promise.
			/// </summary>
			private IPromise<PlayerBuffInfoMessage> Reply()
			{
				var promise = new Promise<PlayerBuffInfoMessage>();
				if (Fail)
				{
					promise.Reject(new Exception("server error"));
				}
				else
				{
					promise.Resolve(Answer);
				}
				return promise;
			}
		}

		private static ActiveBuff Running(string id, long till)
		{
			return new ActiveBuff { id = id, ActiveTill = till };
		}

		private static ScriptedBuffResource Shop()
		{
			// The service takes mail, which runs on the application's coroutine runner.
			Tests.Core.GameApp.Running();
			// armor runs until now + 60000 and gold ended at now - 1000, so only armor should
			// count as active.
			var now = ServerTimeUtils.currentServerTime;
			return new ScriptedBuffResource
			{
				Shop = new BuffsInfoMessage
				{
					BuffInfos = new Collection<BuffInfo>
					{
						new BuffInfo { Id = "armor", Type = "Battle" },
						new BuffInfo { Id = "gold", Type = "Farm" },
						new BuffInfo { Id = "speed", Type = "Battle" }
					},
					PlayerBuffs = new PlayerBuffInfoMessage
					{
						ActiveBuffs = new Collection<ActiveBuff> { Running("armor", now + 60000), Running("gold", now - 1000) },
						StoredBuffs = new Collection<StoredBuff> { new StoredBuff { id = "speed", Amount = 2 } }
					}
				}
			};
		}

		[Fact]
		public void ShopReadsBuffsAndOnlyRunningOnesAreActive()
		{
			var service = new BuffShopService(Shop());
			var updates = 0;
			service.OnStatusUpdated += () => updates++;

			service.Initialize();

			Assert.True(service.IsAvailable);
			// Initialize raises OnStatusUpdated exactly once for the initial load.
			Assert.Equal(1, updates);
			Assert.Equal("armor", Assert.Single(service.ActiveBuffs).Id);
			Assert.Equal(2, Assert.Single(service.Stored).Amount);
			// armor and speed are of type Battle; gold is Farm.
			Assert.Equal(2, service.FindAll(x => x.Type == "Battle").Count);
		}

		[Fact]
		public void ReplaceTakesTheServersAnswerAndAFailureIsReported()
		{
			var resource = Shop();
			var service = new BuffShopService(resource);
			service.Initialize();
			var failures = 0;
			service.OnStatusFailed += () => failures++;

			// Replace's answer holds only speed, so the service's active list must follow it and
			// drop armor.
			resource.Answer = new PlayerBuffInfoMessage
			{
				ActiveBuffs = new Collection<ActiveBuff> { Running("speed", ServerTimeUtils.currentServerTime + 60000) }
			};
			service.Replace("armor", "speed");
			// From here every call rejects, so MarkAsRead should raise OnStatusFailed once and
			// leave the list from Replace in place.
			resource.Fail = true;
			service.MarkAsRead(null, new List<string> { "speed" });

			Assert.Equal(new[] { "armor>speed" }, resource.Replaced);
			Assert.Equal("speed", Assert.Single(service.ActiveBuffs).Id);
			Assert.Equal(1, failures);
		}
	}
}
