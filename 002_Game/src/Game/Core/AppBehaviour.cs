/*
 * Turns Unity application pause and quit callbacks into mail messages, and on destruction ends
 * ApplicationContext and disposes the logger. It also declares the message types, each sent as an
 * immediate notification.
 */
using Game.Mail;
using ZENRIVAN.Logs.Unity;
using RSG;
using UnityEngine;

namespace Game.Core
{
	public sealed class AppMonoBehaviour : MonoBehaviour
	{
		private void OnApplicationPause( bool pause ) {
			MailMessenger.AddMessageToInbox( new AppPauseMessage( pause ) );
		}

		private void OnApplicationQuit() {
			MailMessenger.AddMessageToInbox( new AppQuitMessage() );
		}

		private void Awake()
		{
		}

		private void OnDestroy()
		{
			// Ends the application context before the logger is disposed, so shutdown work in that
			// context can still log.
			App.Instance.EndContext( "ApplicationContext" );
			LogManager.DisposeLogger();
		}
	}
	
	public class AppPauseMessage : MailMessage {
		public AppPauseMessage( bool pause ) : base( StorageType.IMMEDIATE_NOTIFICATION ) {
			Pause = pause;
		}

		public bool Pause { get; private set; }
	}

	public class AppFocusMessage : MailMessage {
		public AppFocusMessage( bool focused ) : base( StorageType.IMMEDIATE_NOTIFICATION ) {
			Focused = focused;
		}

		public bool Focused { get; private set; }
	}

	public class AppQuitMessage : MailMessage {
		public AppQuitMessage() : base( StorageType.IMMEDIATE_NOTIFICATION ) {
		}
	}

}
