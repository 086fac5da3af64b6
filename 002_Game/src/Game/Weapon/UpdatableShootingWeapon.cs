using Game.Common;

namespace Game.Weapon
{
	/// <summary>
	/// A shooting weapon driven by the update queue while it has shots to fire.
	/// </summary>
	public class UpdatableShootingWeapon : ShootingWeapon, IUpdatable
	{
		IUpdatable IUpdatable.next { get; set; }

		IUpdatable IUpdatable.prev { get; set; }

		protected override void StartUpdate()
		{
			UpdateQueue.AddToUpdateQueue(this);
		}

		protected override void StopUpdate()
		{
			UpdateQueue.RemoveFromUpdateQueue(this);
		}

		/// <summary>
		/// A weapon destroyed with rockets in flight leaves the update queue with them.
		/// </summary>
		protected override void OnDestroy()
		{
			UpdateQueue.RemoveFromUpdateQueue(this);
			base.OnDestroy();
		}
	}
}
