using Game.Actor;
using UnityEngine;

namespace Game.Common
{
	/// <summary>
	/// Finds what an object offers by interface: the object itself, a component on its game
	/// object, or a part of its actor (its components, then the behaviours under its root).
	/// </summary>
	public static class Iface
	{
		public static T FindIface<T>(this object obj) where T : class
		{
			if (obj == null)
			{
				return null;
			}

			var found = obj as T;
			if (found != null)
			{
				return found;
			}

			var actor = obj as IActor;
			if (actor == null)
			{
				var gameObject = AsGameObject(obj);
				if (gameObject == null)
				{
					return null;
				}

				found = gameObject.GetComponent(typeof(T)) as T;
				if (found != null)
				{
					return found;
				}

				actor = gameObject.GetComponent(typeof(IActor)) as IActor;
				if (actor == null)
				{
					return null;
				}
			}

			return FindInActor<T>(actor);
		}

		public static T[] FindIfacesInChildren<T>(GameObject gameObject) where T : class
		{
			return gameObject.GetComponentsInChildren<T>();
		}

		private static T FindInActor<T>(IActor actor) where T : class
		{
			var found = actor as T;
			if (found != null)
			{
				return found;
			}

			// An actor that hands the part out (IHas) gives it.
			var has = actor as IHas<T>;
			if (has != null && has.iface != null)
			{
				return has.iface;
			}

			var components = actor.components;
			for (int i = 0; i < components.Count; i++)
			{
				found = components[i] as T;
				if (found != null)
				{
					return found;
				}
			}

			var root = actor.gameObject;
			return root != null ? root.GetComponentInChildren(typeof(T)) as T : null;
		}

		private static GameObject AsGameObject(object obj)
		{
			var gameObject = obj as GameObject;
			if (gameObject != null)
			{
				return gameObject;
			}

			var component = obj as Component;
			return component != null ? component.gameObject : null;
		}
	}
}
