// Stands in for Unity's ScriptableObject: a data asset; Awake and OnEnable run when it is created, OnDisable and OnDestroy when destroyed.
using System;

namespace UnityEngine
{
	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject
		{
			return (T)CreateInstance(typeof(T));
		}

		public static ScriptableObject CreateInstance(Type type)
		{
			var asset = (ScriptableObject)Cloner.Create(type);
			asset.name = string.Empty;
			asset.Enable();
			return asset;
		}

		/// <summary>Runs the messages of a newly made asset (Awake, then OnEnable).</summary>
		internal void Enable()
		{
			EngineLoop.Call(this, "Awake");
			EngineLoop.Call(this, "OnEnable");
		}
	}
}
