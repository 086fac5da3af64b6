// Stands in for Unity's UnityEngine.Object: identity, names, the destroyed state, Instantiate, Destroy and Find.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace UnityEngine
{
	public enum HideFlags
	{
		None = 0,
		HideInHierarchy = 1,
		HideInInspector = 2,
		DontSaveInEditor = 4,
		NotEditable = 8,
		DontSaveInBuild = 16,
		DontUnloadUnusedAsset = 32,
		DontSave = 52,
		HideAndDontSave = 61
	}

	public class Object
	{
		private static int _lastInstanceId;
		private readonly int _instanceId = Interlocked.Increment(ref _lastInstanceId);
		private string _name = string.Empty;

		/// <summary>Set once the engine has destroyed the object; from then on it compares equal to null.</summary>
		internal bool IsDestroyed { get; set; }

		public virtual string name
		{
			get { return _name; }
			set { _name = value; }
		}

		public HideFlags hideFlags { get; set; }

		public int GetInstanceID()
		{
			return _instanceId;
		}

		public override int GetHashCode()
		{
			return _instanceId;
		}

		public override bool Equals(object other)
		{
			var obj = other as Object;
			if (other != null && ReferenceEquals(obj, null))
				return false;
			return this == obj;
		}

		public override string ToString()
		{
			return name + " (" + GetType().FullName + ")";
		}

		private static bool IsNull(Object obj)
		{
			return ReferenceEquals(obj, null) || obj.IsDestroyed;
		}

		public static bool operator ==(Object x, Object y)
		{
			bool xNull = IsNull(x), yNull = IsNull(y);
			if (xNull || yNull)
				return xNull && yNull;
			return ReferenceEquals(x, y);
		}

		public static bool operator !=(Object x, Object y)
		{
			return !(x == y);
		}

		public static implicit operator bool(Object exists)
		{
			return !IsNull(exists);
		}

		public static void Destroy(Object obj)
		{
			Destroy(obj, 0f);
		}

		/// <summary>Destroys the object at the end of the frame, or once t seconds of game time have passed.</summary>
		public static void Destroy(Object obj, float t)
		{
			if (IsNull(obj))
				return;
			EngineLoop.ScheduleDestroy(obj, t);
		}

		public static void DestroyImmediate(Object obj)
		{
			if (IsNull(obj))
				return;
			EngineLoop.DestroyNow(obj);
		}

		public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
		{
			DestroyImmediate(obj);
		}

		/// <summary>Keeps the object's root game object alive when another scene is loaded.</summary>
		public static void DontDestroyOnLoad(Object target)
		{
			var go = target as GameObject ?? (target as Component)?.gameObject;
			if (go != null)
				go.transform.root.gameObject.DontDestroy = true;
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)Instantiate((Object)original);
		}

		public static T Instantiate<T>(T original, Transform parent) where T : Object
		{
			return (T)Instantiate((Object)original, parent, false);
		}

		public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
		{
			return (T)Instantiate((Object)original, parent, worldPositionStays);
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			return (T)Instantiate((Object)original, position, rotation, null);
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
		{
			return (T)Instantiate((Object)original, position, rotation, parent);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Instantiate(original, position, rotation, null);
		}

		/// <summary>Copies the object and puts the copy at the world position and rotation (under parent, if given).</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent)
		{
			return Instantiate(original, parent, false, t =>
			{
				t.position = position;
				t.rotation = rotation;
			});
		}

		public static Object Instantiate(Object original)
		{
			return Instantiate(original, null, false);
		}

		public static Object Instantiate(Object original, Transform parent)
		{
			return Instantiate(original, parent, false);
		}

		/// <summary>
		/// Copies a game object (or the game object of a component) with its children and components.
		/// Serialized fields are copied; references to objects inside the copied hierarchy point into the copy.
		/// Other objects (assets) are copied by value of their fields.
		/// </summary>
		public static Object Instantiate(Object original, Transform parent, bool worldPositionStays)
		{
			return Instantiate(original, parent, worldPositionStays, null);
		}

		private static Object Instantiate(Object original, Transform parent, bool worldPositionStays, Action<Transform> place)
		{
			if (IsNull(original))
				throw new ArgumentException("The Object you want to instantiate is null.");
			var component = original as Component;
			var sourceGo = original as GameObject ?? component?.gameObject;
			if (sourceGo == null)
			{
				var copy = Cloner.CloneAsset(original);
				copy.name = original.name + "(Clone)";
				var asset = copy as ScriptableObject;
				if (asset != null)
					asset.Enable();
				return copy;
			}
			var cloneGo = Cloner.CloneHierarchy(sourceGo, parent, worldPositionStays, place);
			if (component == null)
				return cloneGo;
			int index = sourceGo.Components.IndexOf(component);
			return cloneGo.Components[index];
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return (T)FindObjectOfType(typeof(T));
		}

		public static Object FindObjectOfType(Type type)
		{
			return FindObjectsOfType(type).FirstOrDefault();
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
		}

		/// <summary>The live objects of the type among active game objects and their components.</summary>
		public static Object[] FindObjectsOfType(Type type)
		{
			var found = new List<Object>();
			foreach (var go in EngineLoop.GameObjects)
			{
				if (go.IsDestroyed || !go.activeInHierarchy)
					continue;
				if (type.IsInstanceOfType(go))
					found.Add(go);
				foreach (var c in go.Components)
				{
					if (!type.IsInstanceOfType(c))
						continue;
					var behaviour = c as Behaviour;
					if (behaviour == null || behaviour.enabled)
						found.Add(c);
				}
			}
			return found.ToArray();
		}
	}
}
