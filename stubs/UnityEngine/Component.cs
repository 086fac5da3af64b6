// Stands in for Unity's Component and Behaviour: the link to the game object and the enabled state.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Component : Object
	{
		[NonSerialized]
		private GameObject _gameObject;

		/// <summary>
		/// Unity gives no public way to attach a component. Here the link exists only once this
		/// runs. Until then gameObject is null, and transform, tag and the GetComponent calls throw
		/// NullReferenceException.
		/// </summary>
		internal void Attach(GameObject owner)
		{
			_gameObject = owner;
		}

		public GameObject gameObject
		{
			get { return _gameObject; }
		}

		public Transform transform
		{
			get { return _gameObject.transform; }
		}

		public override string name
		{
			get { return _gameObject != null ? _gameObject.name : base.name; }
			set
			{
				if (_gameObject != null)
					_gameObject.name = value;
				else
					base.name = value;
			}
		}

		public string tag
		{
			get { return _gameObject.tag; }
			set { _gameObject.tag = value; }
		}

		public bool CompareTag(string tag)
		{
			return _gameObject.CompareTag(tag);
		}

		public T GetComponent<T>()
		{
			return _gameObject.GetComponent<T>();
		}

		public Component GetComponent(Type type)
		{
			return _gameObject.GetComponent(type);
		}

		public Component GetComponent(string type)
		{
			return _gameObject.GetComponent(type);
		}

		public T[] GetComponents<T>()
		{
			return _gameObject.GetComponents<T>();
		}

		public Component[] GetComponents(Type type)
		{
			return _gameObject.GetComponents(type);
		}

		public void GetComponents<T>(List<T> results)
		{
			_gameObject.GetComponents(results);
		}

		public T GetComponentInChildren<T>()
		{
			return _gameObject.GetComponentInChildren<T>();
		}

		public T GetComponentInChildren<T>(bool includeInactive)
		{
			return _gameObject.GetComponentInChildren<T>(includeInactive);
		}

		public Component GetComponentInChildren(Type type)
		{
			return _gameObject.GetComponentInChildren(type);
		}

		public T[] GetComponentsInChildren<T>()
		{
			return _gameObject.GetComponentsInChildren<T>();
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			return _gameObject.GetComponentsInChildren<T>(includeInactive);
		}

		public T GetComponentInParent<T>()
		{
			return _gameObject.GetComponentInParent<T>();
		}

		public T[] GetComponentsInParent<T>()
		{
			return _gameObject.GetComponentsInParent<T>();
		}

		public void SendMessage(string methodName)
		{
			_gameObject.SendMessage(methodName);
		}

		public void SendMessage(string methodName, object value)
		{
			_gameObject.SendMessage(methodName, value);
		}

		/// <summary>
		/// Unlike Unity's overload, this one takes no SendMessageOptions argument, so a caller
		/// cannot ask for DontRequireReceiver.
		/// </summary>
		public void BroadcastMessage(string methodName, object value = null)
		{
			_gameObject.BroadcastMessage(methodName, value);
		}
	}

	public class Behaviour : Component
	{
		private bool _enabled = true;
		/// <summary>Lifecycle marks kept by EngineLoop: Awake ran, Start ran, OnEnable ran without OnDisable since.</summary>
		[NonSerialized]
		internal bool Awoken, Started, EnableCalled;

		/// <summary>Enabling or disabling an awake behaviour on an active object calls OnEnable or OnDisable.</summary>
		public bool enabled
		{
			get { return _enabled; }
			set
			{
				if (_enabled == value)
					return;
				_enabled = value;
				EngineLoop.EnabledChanged(this);
			}
		}

		public bool isActiveAndEnabled
		{
			get { return _enabled && gameObject != null && gameObject.activeInHierarchy; }
		}
	}
}
