using BattleMechs.Client.Message;

namespace Game.Core
{
	/// <summary>
	/// Turns a failed REST answer into the reason the player's popups switch on.
	/// </summary>
	public static class RestClientUtils
	{
		/// <summary>
		/// No answer (status 0) is a network error; the server's code names the rest (maintenance,
		/// a suspended account, a record not found); anything else is Unknown.
		/// </summary>
		public static PlayerRequestFailInfo GetFailInfo(int status, ResponseError code, ErrorMessage message)
		{
			return new PlayerRequestFailInfo(GetFailReason(status, code), message);
		}

		private static PlayerRequestFailReason GetFailReason(int status, ResponseError code)
		{
			switch (code)
			{
				case ResponseError.MAINTENANCE:
					return PlayerRequestFailReason.Maintenance;
				case ResponseError.ACCOUNT_SUSPENDED:
					return PlayerRequestFailReason.AccountSuspended;
				case ResponseError.NOT_FOUND:
					return PlayerRequestFailReason.RequestNotFound;
				case ResponseError.LOG_SUBMISSION_TIME_EXCEEDED:
					return PlayerRequestFailReason.SubmissionTimeExceeded;
			}
			return status == 0 ? PlayerRequestFailReason.NetworkError : PlayerRequestFailReason.Unknown;
		}
	}
}
