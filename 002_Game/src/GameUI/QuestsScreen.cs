/*
 * Quest screen whose Activate adds nothing to the base screen's.
 */
namespace GameUI
{
	public class QuestsScreen : UIScreen
	{
		public override void Activate()
		{
			base.Activate();
		}
	}
}
