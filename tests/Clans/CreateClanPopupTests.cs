using BattleMechs.Client.Api.V1;
using BattleMechs.Client.Api.V1.Clans;
using Game.Core;
using GameUI;
using Tests.Core;
using Tests.Social;
using UnityEngine;
using Xunit;

namespace Tests.Clans
{
	/// <summary>
	/// The shipped clan creation popup: its OK button stays off while the name is blank, and comes
	/// on once the server has accepted both the name and the abbreviation.
	/// </summary>
	[Collection("Network")]
	public class CreateClanPopupTests : System.IDisposable
	{
		private readonly HangarRoutes _hangar = new HangarRoutes();

		public CreateClanPopupTests()
		{
			GameResources.Use();
			MenuContext.CoreGameUI = new CoreGameUI();
			_hangar.Answers[Routing.Clans.ValidateClanProperties] = new IsUniqueNameResponse { IsUnique = true };
		}

		public void Dispose()
		{
			MenuContext.CoreGameUI = null;
			_hangar.Dispose();
		}

		[Fact]
		public void BlankNameIsRefusedAndAcceptedNameAndTagAllowTheCreation()
		{
			CreateClanPopup popup = CreateClanPopup.Create();
			EngineLoop.RunFrame();
			// What the mediator does for a new clan: both fields start empty and refused.
			popup.ClanNameField.InitField(string.Empty, ClanPropsFieldState.Invalid, 20);
			popup.ClanAbbrField.InitField(string.Empty, ClanPropsFieldState.Invalid, 4);
			var name = popup.ClanNameField.GetComponentInChildren<UnityEngine.UI.InputField>();
			var tag = popup.ClanAbbrField.GetComponentInChildren<UnityEngine.UI.InputField>();

			tag.text = "IRN";
			name.text = "   ";
			EngineLoop.RunUntil(() => popup.ClanAbbrField.State != ClanPropsFieldState.Loading, 300);

			Assert.Equal(ClanPropsFieldState.Valid, popup.ClanAbbrField.State);
			Assert.Equal(ClanPropsFieldState.Invalid, popup.ClanNameField.State);
			Assert.False(popup.OkButton.Button.interactable);

			name.text = " Iron ";
			EngineLoop.RunUntil(() => popup.ClanNameField.State != ClanPropsFieldState.Loading, 300);

			Assert.Equal("Iron", popup.ClanNameField.GetValue());
			Assert.True(popup.OkButton.Button.interactable);
			Assert.Equal("US", popup.SelectCountry.SelectedCountryName);
		}
	}
}
