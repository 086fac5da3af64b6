using System;
using Scripts.Utils;

namespace Game.ActorTools
{
	/// <summary>
	/// An actor that fights: it can hide from enemy sight (stealth); listeners hear each change.
	/// </summary>
	public class BaseCombatActor : Game.Actor.Actor
	{
		private bool _stealth;

		public event Action<bool> StealthChanged;

		public bool stealth
		{
			get { return _stealth; }
			set
			{
				if (_stealth == value)
				{
					return;
				}

				_stealth = value;
				StealthChanged.SafeInvoke(_stealth);
			}
		}
	}
}
