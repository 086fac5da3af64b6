namespace Game.Weapon
{
	/// <summary>
	/// Asked before each shot; a handler that sets cancel stops this shot.
	/// </summary>
	public delegate void WillShotDelegate(ref bool cancel, IShootingWeapon weapon);
}
