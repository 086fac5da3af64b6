using Festivals;
using Game.Core;
using Tests.Offers;
using Xunit;

namespace Tests.Festivals
{
	/// <summary>
	/// The festivals after the start as example/ does it against the game server stand-in (MenuStart).
	/// </summary>
	[Collection("Network")]
	public class FestivalStartTests : System.IDisposable
	{
		private readonly MenuStart _start = new MenuStart();

		public void Dispose()
		{
			_start.Dispose();
		}

		[Fact]
		public void AfterTheLoginTheFestivalSettingsLoadWithThePermaGacha()
		{
			_start.WaitFor(() => MenuContext.FestivalManager.IsReady);

			Assert.True(MenuContext.FestivalManager.IsAvailable);
			var gacha = MenuContext.FestivalManager.GetActiveFestival<GachaFestival>();
			Assert.Equal("perma_gacha", gacha.Id);
			Assert.Equal(Price.CurrencyType.SOFT, gacha.CurrencyId);
			Assert.True(gacha.IsSuperGameOpen());
		}
	}
}
