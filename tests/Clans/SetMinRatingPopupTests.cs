/*
 * Drives the shipped SetMinRatingPopup with the game resources loaded. Typed text is normalized
 * when the field is deselected, and Ok sends a ChangeClanPropertiesCommand on the
 * change-properties route. The test then checks the clan's stored rating, the wallet and the
 * confirmation popup. MenuContext carries the UI, the clan controller and the wallet that the
 * popup uses, and Dispose clears all three.
 */
using BattleMechs.Client.Api.V1;
using BattleMechs.Client.Api.V1.Clans;
using BattleMechs.Client.Message;
using Game.Core;
using GameUI;
using Tests.Core;
using Tests.Social;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests.Clans
{
	/// <summary>
	/// The clan's minimal rating for candidates is set in the shipped popup: the typed value is
	/// normalized, sent as a free change, kept by the clan, and confirmed by its notice.
	/// </summary>
	[Collection("Network")]
	public class SetMinRatingPopupTests : System.IDisposable
	{
		private readonly HangarRoutes _hangar = new HangarRoutes();

		public SetMinRatingPopupTests()
		{
			GameResources.Use();
			MenuContext.CoreGameUI = new CoreGameUI();
			MenuContext.ClanController = new ClanController();
			// The clan starts at rating 100, the value that the cleared-input test expects back.
			MenuContext.ClanController.ApplyMyClan(new ClanWithParticipants { Id = 3, Name = "Iron", CandidateMinimalRating = 100 }, "me");
			MenuContext.Wallet = new Wallet();
			MenuContext.Wallet.Deposit(new CurrencyCount(global::Price.CurrencyType.HARD, 80));
		}

		public void Dispose()
		{
			MenuContext.Wallet = null;
			MenuContext.ClanController = null;
			MenuContext.CoreGameUI = null;
			_hangar.Dispose();
		}

		/// <summary>
		/// Deselecting after the text is set makes the field finish its edit, which is where the
		/// popup's normalization becomes visible.
		/// </summary>
		private static void Type(InputField input, string text)
		{
			input.text = text;
			input.OnSelect(null);
			input.OnDeselect(null);
		}

		[Fact]
		public void MinimalRatingIsSetForFree()
		{
			// Tells the stub which type to read the sent body as, so the sent command can be cast
			// back below.
			_hangar.CommandTypes[Routing.Clans.ChangeProperties] = typeof(ChangeClanPropertiesCommand);
			_hangar.Answers[Routing.Clans.ChangeProperties] = new BeanWithInt(0);
			SetMinRatingPopup popup = SetMinRatingPopup.Create(new ChangeClanPropertiesCommand(), 100);
			// One frame lets the popup set itself up before its Rating child is looked up.
			EngineLoop.RunFrame();
			var input = popup.transform.Find("Rating").GetComponent<InputField>();

			// A negative rating is raised to 0, and a leading zero is dropped, so "0250" becomes
			// "250".
			Type(input, "-5");
			Assert.Equal("0", input.text);
			Type(input, "0250");
			Assert.Equal("250", input.text);
			Assert.True(Tests.Offers.MenuStart.Press("SetMinRatingPopup.Ok"));
			// The popup compares equal to null once Unity has destroyed it after Ok.
			EngineLoop.RunUntil(() => popup == null, 300);

			Assert.True(popup == null);
			Assert.Equal(250, ((ChangeClanPropertiesCommand)_hangar.Sent[Routing.Clans.ChangeProperties]).NewCandidateMinimalRating.Value);
			Assert.Equal(250, MenuContext.ClanController.MyClanInstance.CandidateMinimalRating);
			// The hard balance is still 80, so the rating change was free.
			Assert.Equal(80, MenuContext.Wallet.Get(global::Price.CurrencyType.HARD));
			Assert.NotNull(Object.FindObjectOfType<MinRatingChangedPopup>());
		}

		[Fact]
		public void ClearedRatingKeepsTheValueAndChangesNothing()
		{
			SetMinRatingPopup popup = SetMinRatingPopup.Create(new ChangeClanPropertiesCommand(), 100);
			EngineLoop.RunFrame();
			var input = popup.transform.Find("Rating").GetComponent<InputField>();

			// Clearing the field restores the previous value 100; with nothing changed, Ok sends
			// no request and the clan keeps 100.
			Type(input, "");
			Assert.Equal("100", input.text);
			Assert.True(Tests.Offers.MenuStart.Press("SetMinRatingPopup.Ok"));
			EngineLoop.RunUntil(() => popup == null, 300);

			Assert.True(popup == null);
			Assert.Equal(0, _hangar.Count(Routing.Clans.ChangeProperties));
			Assert.Equal(100, MenuContext.ClanController.MyClanInstance.CandidateMinimalRating);
		}
	}
}
