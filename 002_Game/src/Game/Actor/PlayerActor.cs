using System;

namespace Game.Actor
{
	/// <summary>
	/// The actor the local player controls; listeners hear each change.
	/// </summary>
	public static class PlayerActor
	{
		private static IActor _instance;

		public static event Action<IActor> InstanceChangedEvent;

		public static IActor instance
		{
			get { return _instance; }
			set
			{
				if (_instance == value)
				{
					return;
				}

				_instance = value;
				if (InstanceChangedEvent != null)
				{
					InstanceChangedEvent(value);
				}
			}
		}
	}
}
