namespace Game.Damage
{
	/// <summary>
	/// One change of HP: the amount (negative heals), what caused it and the server shot time it
	/// belongs to. Handlers of WillHPChangeEvent may change the amount before it applies.
	/// </summary>
	public class DamageInfo
	{
		public DamageInfo()
		{
		}

		public DamageInfo(float damage, object causer, int serverShotTime)
		{
			this.damage = damage;
			this.causer = causer;
			this.serverShotTime = serverShotTime;
		}

		public float damage { get; set; }

		public object causer { get; set; }

		public int serverShotTime { get; set; }
	}
}
