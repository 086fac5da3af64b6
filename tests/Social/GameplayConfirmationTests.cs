/*
 * Shows a GameplayConfirmationPopup built on a bare GameObject with a leave behaviour, then checks
 * what yes, no and background clicks do to its Active flag and to the behaviour's actions.
 */
using UnityEngine;
using Xunit;

namespace Tests.Social
{
	/// <summary>
	/// The in-battle yes/no popup takes its texts and actions from a behaviour (leaving the battle,
	/// or watching as a spectator).
	/// </summary>
	public class GameplayConfirmationTests
	{
		[Fact]
		public void YesRunsItsActionAndHidesNoKeepsThePopupOpen()
		{
			Tests.Core.GameApp.Running();
			var popup = new GameObject("GameplayConfirmationPopup").AddComponent<GameplayConfirmationPopup>();
			// The popup starts inactive, so Active turning true proves Show opened it.
			popup.gameObject.SetActive(false);
			int yes = 0, no = 0;

			popup.Show(new ConfirmLeaveBehaviour(() => yes++, () => no++));
			Assert.True(popup.Active);
			popup.OnNoClick();
			Assert.True(popup.Active);
			popup.OnYesClick();

			Assert.Equal(1, yes);
			// The no count of 1 comes from the earlier OnNoClick, after which the popup stayed
			// open.
			Assert.Equal(1, no);
			Assert.False(popup.Active);
			Object.Destroy(popup.gameObject);
		}

		[Fact]
		public void BackgroundClickHidesWhenTheBehaviourAllowsIt()
		{
			Tests.Core.GameApp.Running();
			var popup = new GameObject("GameplayConfirmationPopup").AddComponent<GameplayConfirmationPopup>();
			var behaviour = new NoobLeaveBehaviour(null, null);

			popup.Show(behaviour);
			// A background click is expected to close the popup when the behaviour's
			// ShowBackground is true, as asserted below.
			popup.HandleBackClick();

			Assert.True(behaviour.ShowBackground);
			Assert.False(popup.Active);
			Object.Destroy(popup.gameObject);
		}
	}
}
