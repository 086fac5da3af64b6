using Game.Localization;

namespace GameUI
{
	/// <summary>
	/// Tells the player why a clan action failed, in a simple popup; the text is the clan error's
	/// localization ("clan/" and the error's name).
	/// </summary>
	public static class ClanErrorPopup
	{
		public enum ClansErrors
		{
			error_unknown,
			error_lvl_too_low_request,
			error_lvl_too_low_invite,
			error_already_clan_member_request,
			error_already_clan_member_invite,
			error_clan_full_request,
			error_clan_full_accept_invite,
			error_request_limit_exceeded,
			error_cant_revoke_request,
			error_cant_accept_invite,
			error_cant_reject_invite,
			error_cant_leave,
			note_disbanded
		}

		private const string CaptionTag = "clan/error_caption";
		private const string ErrorTagPrefix = "clan/";

		/// <summary>
		/// Shows the error; an unknown error also shows the server's code, e.g. "... (UNKNOWN)".
		/// </summary>
		public static UniversalPopup Create(ClansErrors error, string code)
		{
			string text = Localization.GetText(ErrorTagPrefix + error);
			if (error == ClansErrors.error_unknown && !string.IsNullOrEmpty(code))
			{
				text = string.Format("{0} ({1})", text, code);
			}
			return Create(text);
		}

		public static UniversalPopup Create(string text)
		{
			return UniversalPopup.CreateSimple(Localization.GetText(CaptionTag), text);
		}
	}
}
