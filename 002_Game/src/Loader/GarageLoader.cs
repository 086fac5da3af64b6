using Game.Core;
using Game.Level;
using Game.Localization;
using GameUI;

namespace Loader
{
	/// <summary>
	/// Scene 0's loader: signs the device in, loads the garage and the player, then opens the first
	/// scene (the Menu). A failure shows its error and stays in this scene; a lost connection offers
	/// to try again.
	/// </summary>
	public class GarageLoader : Resolver
	{
		private const string AccountSuspendedTag = "AccountSuspended";
		private const string SourceName = "GarageLoader";

		[WRInject]
		public LevelController levelController;

		private Holder _holder;

		private void Start()
		{
			Login();
		}

		private void OnDestroy()
		{
			Holder.SafeRelease(ref _holder);
		}

		/// <summary>
		/// The error shown when the server refuses a suspended account.
		/// </summary>
		public static void ShowAccountSuspendedError()
		{
			ErrorPopup.Create(Localization.GetText(AccountSuspendedTag));
		}

		private void Login()
		{
			_holder = Player.Login(LoadGarage, ShowError);
		}

		private void LoadGarage()
		{
			_holder = Player.LoadGarage(LoadPlayer, ShowError);
		}

		private void LoadPlayer()
		{
			// The server's balance is asked for once the player (whose parameters enable it) loads.
			ApplicationContext.ServerBalanceService.ScheduleGetActualBalance();
			_holder = Player.Load(OpenFirstScene, (status, code, error) => ShowError(RestClientUtils.GetFailInfo(status, code, error)));
		}

		private void OpenFirstScene()
		{
			_holder = null;
			levelController.LoadScene(GameConstants.FirstSceneName, -1, null, SourceName);
		}

		private void ShowError(PlayerRequestFailInfo failInfo)
		{
			_holder = null;
			if (failInfo.reason == PlayerRequestFailReason.AccountSuspended)
			{
				ShowAccountSuspendedError();
			}
			else
			{
				ErrorPopup.CreateNoConnection(Login);
			}
		}
	}
}
