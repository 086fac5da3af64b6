// Stands in for Unity's UnityEventBase: the calls set in a scene or prefab (target and method name) and the removal of runtime listeners.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

#pragma warning disable 0649 // PersistentCall fields are set from serialized data (a scene or prefab), not from code

namespace UnityEngine.Events
{
	[Serializable]
	public abstract class UnityEventBase
	{
		/// <summary>A call stored with the event: the named method on the target, called with the event's arguments or none.</summary>
		[Serializable]
		internal class PersistentCall
		{
			public Object Target;
			public string MethodName;
		}

		[SerializeField]
		private List<PersistentCall> _persistentCalls = new List<PersistentCall>();

		/// <summary>Removes the listeners added from code; the stored calls stay.</summary>
		public abstract void RemoveAllListeners();

		/// <summary>Calls the stored calls whose target still exists, in order.</summary>
		protected void InvokePersistent(object[] args)
		{
			foreach (var call in _persistentCalls.ToArray())
			{
				if (call == null || call.Target == null || string.IsNullOrEmpty(call.MethodName))
					continue;
				var method = FindMethod(call.Target.GetType(), call.MethodName, args.Length);
				if (method == null)
					throw new MissingMethodException(call.Target.GetType().Name, call.MethodName);
				try
				{
					method.Invoke(call.Target, method.GetParameters().Length == 0 ? null : args);
				}
				catch (TargetInvocationException e)
				{
					ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				}
			}
		}

		private static MethodInfo FindMethod(Type type, string name, int argCount)
		{
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
			MethodInfo none = null;
			foreach (var method in type.GetMethods(flags))
			{
				if (method.Name != name)
					continue;
				int count = method.GetParameters().Length;
				if (count == argCount)
					return method;
				if (count == 0)
					none = method;
			}
			return none;
		}
	}
}
