/*
 * Builds the rate prompt through UniversalPopup.Create with three buttons: never, later and rate.
 * Each button reports its choice to analytics and to the server through SubmitUserChoice. The rate
 * button then also opens the store page.
 */
using ClientCommon;
using Game.Localization;
using Game.Statistics.Trackers;
using BattleMechs.Client;
using BattleMechs.Client.Message;
using UnityEngine;

namespace GameUI
{
	public class RateMePopup : UniversalPopup
	{
		private const float _defaultSpacing = 31f;
		private const string _rateUsLabelTag = "Rate_Us_text";
		private const string _rateTag = "Rate";
		private const string _rateLaterTag = "Later";
		private const string _rateNeverTag = "Never";

		public static RateMePopup Create()
		{
			UniversalPopupParameters data = new UniversalPopupParameters()
			{
			    HideButton = false,
	            MainText = Localization.GetText(_rateUsLabelTag),
	            DialogType = UniversalPopupParameters.PopupType.InfoPopup,
	            Buttons = new ButtonForPopupParameters[]
	            {
	                new ButtonForPopupParameters
	                {
	                    Decision = ButtonDecisionColor.Minor, 
	                    Text = Localization.GetText(_rateNeverTag),
	                    OnClick = () => SubmitUserChoice(RateResponses.DONT_SHOW),
	                },
	                new ButtonForPopupParameters
	                {
	                    Decision = ButtonDecisionColor.Neutral, 
	                    Text = Localization.GetText(_rateLaterTag),
	                    OnClick = () => SubmitUserChoice(RateResponses.LATER)
	                },
	                new ButtonForPopupParameters
	                {
	                    Decision = ButtonDecisionColor.Good,
	                    Text = Localization.GetText(_rateTag),
	                    OnClick = () => {
	                        // The choice is submitted before the store page opens.
	                        SubmitUserChoice(RateResponses.RATE);
	                        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.mechgame");
	                    }
	                }
	            }
			};
			
			var popup = Create(data);
			// Applies the fixed button spacing after creation, since the parameters carry no
			// spacing.
			popup.ButtonsContainer.SetSpacing(_defaultSpacing);
			// The as-cast returns null if Create does not produce a RateMePopup.
			return popup as RateMePopup;
		}

	    private static void SubmitUserChoice(string choice)
	    {
	        AnalyticsUtils.TrackRateUsChoice(choice);
	        
	        // The delegate passed with the request only logs its status, code and message; nothing
	        // else reacts to the response.
	        RestApiClient.CommonResource.RateResponse(choice, null, delegate(int status, ResponseError code, ErrorMessage message)
	        {
	            Debug.Log(string.Format("Error: {0}, {1}, {2}", status, code, message));
	        });
	    }
	}
}
