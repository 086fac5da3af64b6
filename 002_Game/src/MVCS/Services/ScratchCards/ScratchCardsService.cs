using UnityEngine;

namespace MVCS.Services.ScratchCards
{
	/// <summary>
	/// Opens the scratch card pages that the server's custom params name; with no page named,
	/// nothing opens.
	/// </summary>
	public class ScratchCardsService : IScratchCardsService
	{
		public void OpenScratchCardsLinkDescription()
		{
			var config = Config;
			if (config != null)
				Open(config.ScratchCardsLinkDescription);
		}

		public void OpenScratchCardsLink()
		{
			var config = Config;
			if (config != null)
				Open(config.ScratchCardsLink);
		}

		private static BattleMechs.Client.Message.ScratchCardsConfigMessage Config
		{
			get
			{
				var customParams = global::Player.serverCustomParamsData;
				return customParams != null ? customParams.ScratchCardsConfigMessage : null;
			}
		}

		private static void Open(string url)
		{
			if (!string.IsNullOrEmpty(url))
				Application.OpenURL(url);
		}
	}
}
