/*
 * Shows the workshop level as a label and a progress bar, treating a NextExp of -1 as the maximum
 * level.
 */
using Pixel.Chest.api;
using MVCS.View.Chest.Widgets;
using Solvovel.App.Components.Links;
using Solvovel.App.Components.Links.Common;
using Solvovel.App.Utils.Extensions;
using UnityEngine;
using UnityEngine.UI;
using MVCS.Model;
using Game.Localization;

namespace MVCS.View.Workshop.Widgets
{
	public class WorkshopLevelWidget : LinkNode
	{
		private Text Label { get { return GetComponent<Text>("#level-text"); } }
		private ProgressBarWidget Progress { get { return RequireComponent<ProgressBarWidget>(string.Empty); } }

		public void UpdateLevelProgress(IWorkshopLevelModel workshopLevel)
		{
			bool isMax = workshopLevel.NextExp == -1;
			// At the maximum level both values become 1, giving equal current and target;
			// otherwise Exp 40 and NextExp 100 pass through as 40 and 100.
			int exp = isMax ? 1 : workshopLevel.Exp;
			int nextLevelExp = isMax ? 1 : workshopLevel.NextExp;
			var level = isMax ? Localization.GetText("workshop.max.level") : string.Format("{0} {1}", Localization.GetText("workshop.level"), workshopLevel.Level);

			Label.TrySetText(level);
			Progress.SetValue(0, exp, nextLevelExp);
		}
	}
}
