using Game.Core;
using Game.Squad;
using TransitionsSetup;
using UnityEngine;
using Game.Localization;
using Game.Network;
using UnityEngine.UI;
using Server;
using ServerClientCommon;
using IntegrationSocialNetwork;


namespace GameUI
{
	/// <summary>
	/// Screen for searching squad.
	/// </summary>
	public class SquadScreen_V2 : UIScreen
	{
        /// <summary>
  		/// Executes when the user press the back button on the mobile phone.
		/// </summary>
		public override void OnBackPressed()
		{
            // Expects the first child part to be a SquadUI_V2; any other type gives null and the
            // next line throws.
            SquadUI_V2 squadScreenInstance = _childParts[0] as SquadUI_V2;
			squadScreenInstance.OnLeaveSquadButtonClick();
		}

	}
}
