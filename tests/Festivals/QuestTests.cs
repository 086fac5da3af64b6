/*
 * Checks the static Quests cache over the quest routes served by the loopback server. Quest builds
 * one quests element and, when asked, adds a highlight that marks a tutorial quest. List requests
 * the list and waits for it. The cache is reset in the constructor because it is static and
 * outlives each test. The tests cover the list order, whether the cache is still good against the
 * badge's modification time, claiming and refusals, and skip counters.
 */
using System.Collections.Generic;
using BattleMechs.Client.Message;
using Tests.Network;
using Xunit;

namespace Tests.Festivals
{
	/// <summary>
	/// The quest cache (Quests) over the quest routes: the list and its order, claiming a finished
	/// quest's reward, the server's refusal of an unfinished one, and the skip counters.
	/// </summary>
	[Collection("Network")]
	public class QuestTests : System.IDisposable
	{
		private readonly LoopbackServer _server = FestivalsServer.Start();

		public QuestTests()
		{
			Quests.Reset();
		}

		public void Dispose()
		{
			_server.Dispose();
		}

		private static string Quest(string id, int current, int target, int weight, long modified, bool tutorial = false)
		{
			return "<quests><id>" + id + "</id><modificationMillis>" + modified + "</modificationMillis><current>" + current +
				"</current><target>" + target + "</target><sortWeight>" + weight + "</sortWeight>" +
				(tutorial ? "<highlights><elementId>button</elementId></highlights>" : "") + "</quests>";
		}

		private List<QuestInfo> List()
		{
			List<QuestInfo> listed = null;
			Quests.list(list => listed = list, null);
			FestivalsServer.Until(() => listed != null);
			return listed;
		}

		[Fact]
		public void QuestsAreListedWithTheirProgressTutorialFirstThenFinishedThenHeavier()
		{
			_server.Text = "<questList><freeSkips>2</freeSkips><skipPrice>15</skipPrice>" +
				Quest("light", 1, 5, 3, 100) + Quest("heavy", 2, 5, 10, 200) + Quest("done", 5, 5, 1, 300) +
				Quest("tutorial", 0, 1, 0, 400, true) + "</questList>";

			var list = List();

			Assert.StartsWith("POST /api/quest/list", _server.Requests[0]);
			// The tutorial quest comes first despite its weight of 0. The finished quest follows
			// despite its weight of 1. Then "heavy" with weight 10 comes before "light" with
			// weight 3.
			Assert.Equal(new[] { "tutorial", "done", "heavy", "light" }, list.ConvertAll(q => q.id));
			Assert.Equal(2, list.Find(q => q.id == "heavy").current);
			Assert.Equal(2, Quests.FreeSkips);
			// The quests have no price of their own, so "light" costs the list's shared skip price
			// of 15.
			Assert.Equal(15, Quests.skipPrice("light"));
			Assert.True(Quests.isCompleted("done"));
			Assert.False(Quests.isCompleted("light"));
		}

		[Fact]
		public void TheListIsAnsweredFromTheCacheOnlyWhileTheServerKnowsNoNewerChange()
		{
			_server.Text = "<questList>" + Quest("a", 0, 5, 1, 300) + "</questList>";
			List();

			// 300 equals the newest cached modification, so the list comes from the cache and the
			// server still has one request. At 350 the cache is stale and the list is fetched
			// again.
			Quests.apply(new BadgeResponseMessage { lastQuestModificationTime = 300 });
			List();
			Assert.Single(_server.Requests);

			Quests.apply(new BadgeResponseMessage { lastQuestModificationTime = 350 });
			List();
			Assert.Equal(2, _server.Requests.Count);
		}

		[Fact]
		public void AFinishedQuestIsClaimedAndReplacedAnUnfinishedOneIsRefused()
		{
			_server.Text = "<questList>" + Quest("done", 5, 5, 1, 100) + Quest("open", 1, 5, 1, 100) + "</questList>";
			List();

			// The finish answer carries the replacement quest "next", modified at 200, so the
			// cache drops "done" and adds "next".
			_server.Text = "<questEndResult><freeSkips>1</freeSkips><softMoney>700</softMoney>" + Quest("next", 0, 3, 1, 200) + "</questEndResult>";
			QuestInfo claimed = null;
			Quests.finish("done", q => claimed = q, null);
			FestivalsServer.Until(() => claimed != null);

			Assert.StartsWith("POST /api/quest/finish", _server.Requests[1]);
			Assert.Contains("<id>done</id>", _server.Requests[1]);
			Assert.Equal("done", claimed.id);
			// The server's stamp is the newest cached change: the list is read from the cache.
			Quests.apply(new BadgeResponseMessage { lastQuestModificationTime = 200 });
			var ids = List().ConvertAll(q => q.id);
			// The ids are sorted because only which quests are listed is checked, not their order.
			ids.Sort();
			Assert.Equal(new[] { "next", "open" }, ids);

			// A 400 refusal goes to the error callback; "open" stays unfinished and stays listed.
			_server.Status = 400;
			_server.Text = "<errorMessage><code>1</code></errorMessage>";
			var refused = false;
			Quests.finish("open", q => Assert.Fail("an unfinished quest was claimed"), (status, code, message) => refused = true);
			FestivalsServer.Until(() => refused);

			Assert.False(Quests.isCompleted("open"));
			Assert.Contains(List(), q => q.id == "open");
		}

		[Fact]
		public void TheLastFreeSkipIsToldOnceAndAQuestWithoutItsOwnPriceCostsTheSharedOne()
		{
			var told = 0;
			System.Action onLast = () => told++;
			Quests.OnUsedLastFreeSkip += onLast;
			try
			{
				// Free skips go from 2 to 0 and then stay at 0. Only the move to 0 raises
				// OnUsedLastFreeSkip, so told ends at 1.
				Quests.apply(new QuestEndResult { freeSkips = 2, skipPrice = 20, quests = Quests_("own", 7) });
				Quests.apply(new QuestEndResult { freeSkips = 0, skipPrice = 20, quests = Quests_("shared", 0) });
				Quests.apply(new QuestEndResult { freeSkips = 0, skipPrice = 20 });
			}
			finally
			{
				// The handler is removed in finally, so the static event does not keep it after
				// this test, even when the test fails.
				Quests.OnUsedLastFreeSkip -= onLast;
			}

			Assert.Equal(1, told);
			Assert.Equal(7, Quests.skipPrice("own"));
			Assert.Equal(20, Quests.skipPrice("shared"));
			// A quest the cache does not know gives -1, and a quest with its own price of 0 gives
			// the shared 20.
			Assert.Equal(-1, Quests.skipPrice("unknown"));
		}

		private static Collection<QuestInfo> Quests_(string id, int skipPrice)
		{
			// Builds a one-quest collection with the given skip price and a target of 1.
			return new Collection<QuestInfo> { new QuestInfo { id = id, skipPrice = skipPrice, target = 1 } };
		}
	}
}
