/*
 * Support screen whose Activate only defers to the base UIScreen.
 */
using Rest.Core.Locations;
using Game.Locations;
using Game.Locations.Client.Core;
using Game.Core;

namespace GameUI
{
    public class SupportScreen : UIScreen
	{
		public override void Activate ()
		{
			base.Activate ();
		}
	}
}
