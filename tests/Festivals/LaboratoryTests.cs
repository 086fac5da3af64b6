/*
 * Checks LaboratoryService against the loopback server. Starting a research posts lab/addsimple
 * and the wallet takes the balances from the answer. A badge request then follows at about the
 * time the research's 2000 ms run out. Absorbing posts lab/absorb and returns a state with no
 * researches, while the earlier state is kept as prevLaboratoryState. The badge service is begun
 * in the constructor because it makes the timed request.
 */
using BattleMechs.Client.Message;
using Game.Core;
using Tests.Network;
using Xunit;

namespace Tests.Festivals
{
	/// <summary>
	/// A laboratory research starts (lab/addsimple), the wallet takes the answer's balances, the badge
	/// is asked again when the research is due, and absorbing it ends it (lab/absorb).
	/// </summary>
	[Collection("Network")]
	public class LaboratoryTests : System.IDisposable
	{
		private readonly LoopbackServer _server = FestivalsServer.Start();
		private readonly BadgesUpdateService _badges = new BadgesUpdateService();

		public LaboratoryTests()
		{
			Quests.Reset();
			MenuContext.QuestsManager = new QuestsManager();
			MenuContext.ClanController = new ClanController();
			MenuContext.Wallet = new Wallet();
			MenuContext.BadgesUpdateService = _badges;
			_badges.Begin();
		}

		public void Dispose()
		{
			_badges.End();
			MenuContext.BadgesUpdateService = null;
			_server.Dispose();
		}

		[Fact]
		public void AResearchStartsAsksTheBadgeWhenDueAndEndsWhenAbsorbed()
		{
			var lab = new LaboratoryService();
			_server.Text = "<laboratoryMessage><soft>900</soft><hard>40</hard><researches><id>7</id><remainingTime>2000</remainingTime></researches></laboratoryMessage>";
			LaboratoryMessage started = null;
			lab.AddSimple(100, state => started = state, null, "lab_screen");
			FestivalsServer.Until(() => started != null);

			Assert.StartsWith("POST /api/lab/addsimple", _server.Requests[0]);
			// The new wallet now holds 900 soft, the balance from the answer.
			Assert.Equal(900, MenuContext.Wallet.Get(Price.CurrencyType.SOFT));
			Assert.Equal(7, started.researches[0].id);

			_server.Text = "<badgeResponseMessage><questBadge>0</questBadge></badgeResponseMessage>";
			var startedAt = UnityEngine.Time.time;
			FestivalsServer.Until(() => _server.Requests.Count == 2);
			Assert.StartsWith("POST /api/common/badge", _server.Requests[1]);
			// The research had 2000 ms left, measured from after the start answer. The range from
			// 1.5 to 2.8 seconds leaves room for frame timing.
			Assert.InRange(UnityEngine.Time.time - startedAt, 1.5f, 2.8f);

			_server.Text = "<laboratoryMessage><soft>950</soft><hard>40</hard></laboratoryMessage>";
			LaboratoryMessage ended = null;
			lab.AbsorbResearch(7, state => ended = state, null);
			FestivalsServer.Until(() => ended != null);

			Assert.StartsWith("POST /api/lab/absorb", _server.Requests[2]);
			Assert.Empty(ended.researches);
			// The previous state is the very object the start returned, the state from before the
			// absorb.
			Assert.Same(started, lab.prevLaboratoryState);
			Assert.Equal(950, MenuContext.Wallet.Get(Price.CurrencyType.SOFT));
		}
	}
}
