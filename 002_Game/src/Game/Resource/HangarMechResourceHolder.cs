using Game.ActorTools;
using Scripts.Utils;

namespace Game.Resource
{
	/// <summary>
	/// Handle of a hangar mech being made with its equipment (see HangarMechFactory): the mech stays
	/// hidden until all is mounted; released before that, the mech is destroyed too.
	/// </summary>
	public class HangarMechResourceHolder : MechResourceHolder
	{
		public HangarMechResourceHolder() : base(null)
		{
		}

		/// <summary>
		/// Null until the mech is made.
		/// </summary>
		public IActorResource Mech { get; private set; }

		/// <summary>
		/// The equipment loads then belong to the mech's object.
		/// </summary>
		public void OnMechLoaded(IActorResource mech)
		{
			if (IsReleased)
			{
				mech.gameObject.SafeDestroy();
				return;
			}
			Mech = mech;
			ResourcesHolderGameObject = mech.gameObject;
			mech.gameObject.SetActive(false);
		}

		public override void OnAllFinished()
		{
			if (!IsReleased && !IsFinished && Mech != null)
			{
				Mech.gameObject.SetActive(true);
			}
			base.OnAllFinished();
		}

		protected override void OnRelease()
		{
			if (!IsFinished && Mech != null)
			{
				Mech.gameObject.SafeDestroy();
			}
			base.OnRelease();
		}
	}
}
