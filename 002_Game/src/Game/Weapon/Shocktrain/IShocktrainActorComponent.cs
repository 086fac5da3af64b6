/*
 * Declares how ShocktrainTrace values are sent to an actor component, checked for, read back and
 * released.
 */
using Game.Actor;
using UnityEngine;

namespace Game.Weapon.Shocktrain
{
	public interface IShocktrainActorComponent
	{
		void SendTrace(ShocktrainTrace trace);

		ShocktrainTrace GetTrace();

		bool HasNextTrace();

		void Release();
	}
}
