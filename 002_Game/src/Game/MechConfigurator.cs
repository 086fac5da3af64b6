using UnityEngine;

namespace Game
{
	/// <summary>
	/// Configurator of a mech prefab; the mech's info components (IMechInfo) sit on its object.
	/// The loaded mech prefab is used as it is.
	/// </summary>
	public class MechConfigurator : Configurator
	{
		protected override void Patch(ref GameObject result)
		{
		}

		public override void TryUpdateFromServerBalance()
		{
		}
	}
}
