using UnityEngine;

namespace Game.Weapon
{
	/// <summary>
	/// A particle gun that charges before it fires; a full charge multiplies the shot's damage by
	/// maxCharge.
	/// </summary>
	public class ChargeParticleGun : ParticleGun
	{
		[SerializeField]
		private float _maxCharge = 1f;

		public float maxCharge
		{
			get { return _maxCharge; }
		}
	}
}
