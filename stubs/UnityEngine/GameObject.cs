// Stands in for Unity's GameObject: components, activation with OnEnable/OnDisable, Find, tags and layers.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> Components = new List<Component>();
		private bool _activeSelf = true;
		private Transform _transform;

		/// <summary>Kept alive when another scene is loaded (DontDestroyOnLoad on its root).</summary>
		internal bool DontDestroy { get; set; }

		/// <summary>The scene the object was created in; a new scene in Single mode replaces that scene's objects.</summary>
		internal string SceneName { get; set; }

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name) : this(name, true)
		{
		}

		public GameObject(string name, params Type[] components) : this(name, true)
		{
			foreach (var type in components)
				AddComponent(type);
		}

		internal GameObject(string name, bool register)
		{
			this.name = name;
			_transform = new Transform();
			_transform.Attach(this);
			Components.Add(_transform);
			EngineLoop.Register(this);
		}

		/// <summary>
		/// Any string is accepted here, while Unity throws a UnityException when the tag is not
		/// defined in the tag manager.
		/// </summary>
		public string tag { get; set; } = "Untagged";

		public int layer { get; set; }

		public Transform transform
		{
			get { return _transform; }
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		public bool activeSelf
		{
			get { return _activeSelf; }
		}

		public bool activeInHierarchy
		{
			get
			{
				var parent = _transform.parent;
				return _activeSelf && (parent == null || parent.gameObject.activeInHierarchy);
			}
		}

		public bool CompareTag(string tag)
		{
			return this.tag == tag;
		}

		/// <summary>Activates or deactivates the object; behaviours below it get OnEnable/OnDisable (and Awake the first time).</summary>
		public void SetActive(bool value)
		{
			if (_activeSelf == value)
				return;
			bool wasActive = activeInHierarchy;
			_activeSelf = value;
			if (wasActive != activeInHierarchy)
				EngineLoop.ActivationChanged(this, !wasActive);
		}

		internal void SetActiveSilently(bool value)
		{
			_activeSelf = value;
		}

		internal void ReplaceTransform(Transform replacement)
		{
			replacement.Attach(this);
			replacement.TakeHierarchyFrom(_transform);
			Components[Components.IndexOf(_transform)] = replacement;
			_transform.IsDestroyed = true;
			_transform = replacement;
		}

		internal Component AttachSilently(Component component)
		{
			component.Attach(this);
			Components.Add(component);
			return component;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		/// <summary>Adds a component; its required components come first, then Awake and OnEnable run when the object is active.</summary>
		public Component AddComponent(Type componentType)
		{
			foreach (RequireComponent require in componentType.GetCustomAttributes(typeof(RequireComponent), true))
			{
				foreach (var required in new[] { require.m_Type0, require.m_Type1, require.m_Type2 })
				{
					if (required != null && GetComponent(required) == null)
						AddComponent(required);
				}
			}
			if (typeof(Transform).IsAssignableFrom(componentType))
			{
				if (!componentType.IsInstanceOfType(_transform))
					ReplaceTransform((Transform)Cloner.Create(componentType));
				return _transform;
			}
			var component = AttachSilently((Component)Cloner.Create(componentType));
			if (activeInHierarchy)
				EngineLoop.Awaken(component);
			return component;
		}

		public T GetComponent<T>()
		{
			return (T)(object)GetComponent(typeof(T));
		}

		public Component GetComponent(Type type)
		{
			return Components.FirstOrDefault(c => type.IsInstanceOfType(c) && c);
		}

		public Component GetComponent(string type)
		{
			return Components.FirstOrDefault(c => c.GetType().Name == type && c);
		}

		public T[] GetComponents<T>()
		{
			return GetComponents(typeof(T)).Cast<T>().ToArray();
		}

		public Component[] GetComponents(Type type)
		{
			return Components.Where(c => type.IsInstanceOfType(c) && c).ToArray();
		}

		public void GetComponents<T>(List<T> results)
		{
			results.Clear();
			results.AddRange(GetComponents<T>());
		}

		public T GetComponentInChildren<T>()
		{
			return GetComponentInChildren<T>(false);
		}

		public T GetComponentInChildren<T>(bool includeInactive)
		{
			return GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
		}

		public Component GetComponentInChildren(Type type)
		{
			return GetComponentsInChildren(type, false).FirstOrDefault();
		}

		public T[] GetComponentsInChildren<T>()
		{
			return GetComponentsInChildren<T>(false);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			return GetComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray();
		}

		/// <summary>Components of this object and its descendants, depth first; inactive objects only when asked.</summary>
		public Component[] GetComponentsInChildren(Type type, bool includeInactive)
		{
			var found = new List<Component>();
			CollectInChildren(type, includeInactive, found);
			return found.ToArray();
		}

		private void CollectInChildren(Type type, bool includeInactive, List<Component> found)
		{
			if (!includeInactive && !activeInHierarchy)
				return;
			found.AddRange(GetComponents(type));
			foreach (Transform child in _transform)
				child.gameObject.CollectInChildren(type, includeInactive, found);
		}

		public T GetComponentInParent<T>()
		{
			return (T)(object)GetComponentInParent(typeof(T));
		}

		public Component GetComponentInParent(Type type)
		{
			// Every ancestor is searched here, active or not, while Unity's overload without
			// includeInactive returns only components on active objects.
			for (var t = _transform; t != null; t = t.parent)
			{
				var found = t.gameObject.GetComponent(type);
				if (found != null)
					return found;
			}
			return null;
		}

		public T[] GetComponentsInParent<T>()
		{
			var found = new List<T>();
			// Inactive objects are included here too, unlike Unity's GetComponentsInParent, whose
			// includeInactive defaults to false.
			for (var t = _transform; t != null; t = t.parent)
				found.AddRange(t.gameObject.GetComponents<T>());
			return found.ToArray();
		}

		/// <summary>Calls the named method on every behaviour of this object.</summary>
		public void SendMessage(string methodName)
		{
			SendMessage(methodName, null);
		}

		public void SendMessage(string methodName, object value)
		{
			foreach (var behaviour in Components.OfType<MonoBehaviour>().ToList())
				EngineLoop.SendMessage(behaviour, methodName, value);
		}

		/// <summary>
		/// The options are ignored, so a missing receiver is never reported, while Unity logs an
		/// error under RequireReceiver, the default of the other overloads.
		/// </summary>
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			SendMessage(methodName, value);
		}

		public void BroadcastMessage(string methodName, object value = null)
		{
			SendMessage(methodName, value);
			foreach (Transform child in _transform)
				child.gameObject.BroadcastMessage(methodName, value);
		}

		/// <summary>Finds an active object by name, or by a path of names separated by '/'.</summary>
		public static GameObject Find(string name)
		{
			if (name.Contains("/"))
			{
				// "/A/B" starts at a root object; "A/B" at any object named A, as in Unity.
				var parts = name.Trim('/').Split(new[] { '/' }, 2);
				bool fromRoot = name.StartsWith("/");
				foreach (var start in EngineLoop.GameObjects.Where(go => go && go.name == parts[0] && go.activeInHierarchy && (!fromRoot || go.transform.parent == null)).ToArray())
				{
					var child = start.transform.Find(parts[1]);
					if (child != null && child.gameObject.activeInHierarchy)
						return child.gameObject;
				}
				return null;
			}
			return EngineLoop.GameObjects.FirstOrDefault(go => go && go.name == name && go.activeInHierarchy);
		}

		public static GameObject FindWithTag(string tag)
		{
			return FindGameObjectsWithTag(tag).FirstOrDefault();
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			return FindWithTag(tag);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			// A tag that is not defined only matches nothing here, giving an empty array and a
			// null from FindWithTag, while Unity throws a UnityException.
			return EngineLoop.GameObjects.Where(go => go && go.tag == tag && go.activeInHierarchy).ToArray();
		}
	}

	public enum SendMessageOptions
	{
		RequireReceiver,
		DontRequireReceiver
	}
}
