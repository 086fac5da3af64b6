namespace Game.Weapon
{
	/// <summary>
	/// One rocket in flight: the point it flies to, when it burns out, and whether it has been
	/// released from steering.
	/// </summary>
	public class Rocket
	{
		public UnityEngine.Vector3 targetPosition;
		public float endTime;
		public bool isSwarm;
	}
}
