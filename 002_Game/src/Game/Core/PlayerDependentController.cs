/*
 * Base for services that need Player.serverCustomParamsData. LaunchService runs once the data
 * exists: either in Begin, or on the first params-changed event, which then unsubscribes itself.
 */
using UnityEngine;

namespace Game.Core
{
	public abstract class PlayerDependentController : Service
	{
		#region Service
		public override void Begin()
		{
			_playerLoaded = Player.serverCustomParamsData != null;
			if (!_playerLoaded)
			{
				Player.playerParamsChangedEvent += OnPlayerParamsChanged;
			}
			else
			{
				LaunchService();
			}
		}
		public override void End()
		{
			if (!_playerLoaded)
			{
				Player.playerParamsChangedEvent -= OnPlayerParamsChanged;
			}
			else
			{
				FinishService();
			}
		}
		#endregion

		protected abstract void LaunchService();
		protected abstract void FinishService();

		/// <summary>
		/// Tells End whether to unsubscribe or call FinishService, so FinishService only follows a
		/// LaunchService call.
		/// </summary>
		private bool _playerLoaded = false;

		private void OnPlayerParamsChanged()
		{
			_playerLoaded = true;
			Player.playerParamsChangedEvent -= OnPlayerParamsChanged;
			LaunchService();
		}
	}
}
