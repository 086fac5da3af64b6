using UnityEngine;

namespace BattleMechs.Cheats.Internal
{
	/// <summary>
	/// Opens the device's mail app on a letter to the developers (the cheats panel's test email),
	/// its body followed by the player's id and the build.
	/// </summary>
	public class SendEmail
	{
		private const string Address = "support@example.com";

		public static readonly SendEmail instance = new SendEmail();

		public void SendEmailWithInfo(string subject, string body, string tag)
		{
			string info = "\n\nUserId: " + Player.id + "\nVersion: " + Application.version;
			Application.OpenURL("mailto:" + Address + "?subject=" + System.Uri.EscapeDataString(tag + " " + subject) + "&body=" + System.Uri.EscapeDataString(body + info));
		}
	}
}
