/*
 * Holds the health-bar marker setting. Begin loads it from PlayerPrefs, defaulting to On, and each
 * assignment at once writes the new show setting, saves it and posts a GameSettingUpdated message.
 */
using Game.Mail;
using UnityEngine;

namespace Game.Core
{
	/// <summary>
	/// The player's game settings, kept in PlayerPrefs; a change is posted as GameSettingUpdated mail.
	/// </summary>
	public class GameSettingsManager : Service
	{
		const string ActorMarkerHealthBarKey = "GameSettings.ActorMarkerHealthBar";

		ActorMarkerHealthBarSettings _actorMarkerHealthBarSettings;

		public ActorMarkerHealthBarSettings ActorMarkerHealthBarSettings
		{
			get { return _actorMarkerHealthBarSettings; }
			set
			{
				_actorMarkerHealthBarSettings = value;
				// Only ShowSetting is stored, as its int value, so Begin rebuilds the whole
				// settings object from that one int.
				PlayerPrefs.SetInt(ActorMarkerHealthBarKey, (int)value.ShowSetting);
				PlayerPrefs.Save();
				MailMessenger.AddMessageToInbox(new GameSettingUpdated<ActorMarkerHealthBarSettings>(value));
			}
		}

		public override void Begin()
		{
			base.Begin();
			var showSetting = (ActorMarkerHealthBarSettings.ShowSettings)PlayerPrefs.GetInt(ActorMarkerHealthBarKey,
				(int)ActorMarkerHealthBarSettings.ShowSettings.On);
			_actorMarkerHealthBarSettings = new ActorMarkerHealthBarSettings(showSetting);
		}
	}
}
