using Game.Core;
using UnityEngine;

namespace Game.Offers
{
	/// <summary>
	/// Where the offer tooltip points: the transform of the menu's offers button while it is
	/// shown, null otherwise (the tooltip then waits).
	/// </summary>
	public class OfferTooltipsService : Service
	{
		public Transform TargetTransform { get; set; }

		public override void End()
		{
			TargetTransform = null;
		}
	}
}
