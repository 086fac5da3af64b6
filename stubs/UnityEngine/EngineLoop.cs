// Stands in for Unity's player loop: the host calls RunFrame to run one frame of the scripts (Start, Update, coroutines, LateUpdate, destroys).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class EngineLoop
	{
		private class InvokeEntry
		{
			public MonoBehaviour Owner;
			public string MethodName;
			public float Time;
			public float RepeatRate;
		}

		private const BindingFlags AnyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		private static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo> Methods = new Dictionary<KeyValuePair<Type, string>, MethodInfo>();
		internal static readonly List<GameObject> GameObjects = new List<GameObject>();
		private static readonly List<MonoBehaviour> Behaviours = new List<MonoBehaviour>();
		private static readonly List<Coroutine> Coroutines = new List<Coroutine>();
		private static readonly List<InvokeEntry> Invokes = new List<InvokeEntry>();
		private static readonly List<KeyValuePair<Object, float>> Destroys = new List<KeyValuePair<Object, float>>();

		/// <summary>Seconds of game time that one frame lasts (before Time.timeScale).</summary>
		public static float FrameTime = 1f / 30f;

		/// <summary>Runs one frame: pending scene loads, Start, FixedUpdate, the physics step's triggers, Update, Invoke, coroutines, LateUpdate, OnGUI, end of frame, destroys.</summary>
		public static void RunFrame()
		{
			SceneManager.ProcessPendingLoads();
			Time.frameCount++;
			Time.unscaledDeltaTime = FrameTime;
			Time.deltaTime = FrameTime * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.fixedTime = Time.time;
			Time.unscaledTime += FrameTime;
			// Real time advances by exactly FrameTime each frame rather than being read from a
			// clock, so it tracks unscaled time; in Unity it is measured wall-clock time.
			Time.realtimeSinceStartup += FrameTime;
			Time.timeSinceLevelLoad += Time.deltaTime;

			foreach (var behaviour in Behaviours.ToArray())
			{
				if (!behaviour.Started && behaviour && behaviour.isActiveAndEnabled)
				{
					behaviour.Started = true;
					var routine = Call(behaviour, "Start") as IEnumerator;
					if (routine != null)
						StartCoroutine(behaviour, routine, null);
				}
			}
			// FixedUpdate runs exactly once per frame and fixedTime equals time; Unity runs it
			// zero or more times per frame, in steps of fixedDeltaTime.
			CallOnStarted("FixedUpdate");
			Physics.Step();
			CallOnStarted("Update");
			RunInvokes();
			StepCoroutines(false);
			CallOnStarted("LateUpdate");
			// OnGUI is called once per frame here; Unity can call it several times in a frame,
			// once for each GUI event.
			CallOnStarted("OnGUI");
			StepCoroutines(true);
			RunDestroys();
		}

		public static void RunFrames(int count)
		{
			for (int i = 0; i < count; i++)
				RunFrame();
		}

		/// <summary>Runs frames until the condition holds; false if it still doesn't after maxFrames.</summary>
		public static bool RunUntil(Func<bool> condition, int maxFrames)
		{
			for (int i = 0; i < maxFrames; i++)
			{
				if (condition())
					return true;
				RunFrame();
			}
			return condition();
		}

		/// <summary>Destroys every game object and drops pending coroutines, invokes and destroys (for a new start).</summary>
		public static void Reset()
		{
			foreach (var go in GameObjects.ToArray())
			{
				if (go && go.transform.parent == null)
					DestroyNow(go);
			}
			Coroutines.Clear();
			Invokes.Clear();
			Destroys.Clear();
			Input.ReleaseAxes();
			SceneManager.LevelLoaded = false;
		}

		internal static void Register(GameObject go)
		{
			GameObjects.Add(go);
			go.SceneName = SceneManager.GetActiveScene().name;
		}

		private static void CallOnStarted(string message)
		{
			foreach (var behaviour in Behaviours.ToArray())
			{
				if (behaviour.Started && behaviour && behaviour.isActiveAndEnabled)
					Call(behaviour, message);
			}
		}

		/// <summary>Sends a message to every awake behaviour (OnApplicationPause, OnLevelWasLoaded, ...).</summary>
		public static void Broadcast(string message, params object[] args)
		{
			foreach (var behaviour in Behaviours.ToArray())
			{
				if (behaviour && behaviour.isActiveAndEnabled)
					Call(behaviour, message, args);
			}
		}

		internal static MethodInfo FindMethod(Type type, string name)
		{
			var key = new KeyValuePair<Type, string>(type, name);
			MethodInfo method;
			lock (Methods)
			{
				if (Methods.TryGetValue(key, out method))
					return method;
			}
			for (var t = type; t != null && method == null; t = t.BaseType)
				method = t.GetMethods(AnyInstance).Where(m => m.Name == name && !m.IsGenericMethodDefinition).OrderBy(m => m.GetParameters().Length).FirstOrDefault();
			lock (Methods)
				Methods[key] = method;
			return method;
		}

		/// <summary>Calls a message method found by name (of any visibility); an exception is logged, as Unity does.</summary>
		internal static object Call(Object behaviour, string message, params object[] args)
		{
			var method = FindMethod(behaviour.GetType(), message);
			if (method == null)
				return null;
			var parameters = method.GetParameters();
			var values = new object[parameters.Length];
			for (int i = 0; i < values.Length; i++)
				values[i] = args != null && i < args.Length ? args[i] : (parameters[i].HasDefaultValue ? parameters[i].DefaultValue : null);
			try
			{
				return method.Invoke(behaviour, values);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
				return null;
			}
		}

		internal static object SendMessage(MonoBehaviour behaviour, string methodName, object value)
		{
			return Call(behaviour, methodName, value);
		}

		internal static void Awaken(Component component)
		{
			var behaviour = component as MonoBehaviour;
			if (behaviour == null || behaviour.Awoken)
				return;
			behaviour.Awoken = true;
			Behaviours.Add(behaviour);
			Call(behaviour, "Awake");
			if (behaviour && behaviour.enabled && behaviour.gameObject.activeInHierarchy && !behaviour.EnableCalled)
			{
				behaviour.EnableCalled = true;
				Call(behaviour, "OnEnable");
			}
		}

		internal static void AwakeHierarchy(GameObject root)
		{
			if (!root.activeInHierarchy)
				return;
			foreach (var component in root.Components.ToArray())
				Awaken(component);
			foreach (Transform child in root.transform)
				AwakeHierarchy(child.gameObject);
		}

		/// <summary>The object's active state in the hierarchy changed: behaviours below it are enabled or disabled.</summary>
		internal static void ActivationChanged(GameObject go, bool nowActive)
		{
			foreach (var component in go.Components.ToArray())
			{
				var behaviour = component as MonoBehaviour;
				if (behaviour == null)
					continue;
				if (nowActive)
				{
					if (!behaviour.Awoken)
						Awaken(behaviour);
					else
						EnabledChanged(behaviour);
				}
				else
				{
					EnabledChanged(behaviour);
					StopCoroutines(behaviour, c => true);
				}
			}
			foreach (Transform child in go.transform)
			{
				if (child.gameObject.activeSelf)
					ActivationChanged(child.gameObject, nowActive);
			}
		}

		internal static void EnabledChanged(Behaviour behaviour)
		{
			var mono = behaviour as MonoBehaviour;
			if (mono == null || !mono.Awoken)
				return;
			bool shouldBeEnabled = mono.enabled && mono.gameObject.activeInHierarchy;
			if (shouldBeEnabled && !mono.EnableCalled)
			{
				mono.EnableCalled = true;
				Call(mono, "OnEnable");
			}
			else if (!shouldBeEnabled && mono.EnableCalled)
			{
				mono.EnableCalled = false;
				Call(mono, "OnDisable");
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var coroutine = new Coroutine(owner, routine, methodName);
			Coroutines.Add(coroutine);
			Advance(coroutine);
			// As in Unity, a routine that ends before its first yield gives no handle.
			return coroutine.Done ? null : coroutine;
		}

		internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> match)
		{
			foreach (var coroutine in Coroutines.ToArray())
			{
				if (coroutine.Owner == (object)owner && match(coroutine))
					coroutine.Done = true;
			}
			Coroutines.RemoveAll(c => c.Done);
		}

		private static void StepCoroutines(bool endOfFrame)
		{
			foreach (var coroutine in Coroutines.ToArray())
			{
				if (coroutine.Done)
					continue;
				if (!coroutine.Owner)
				{
					coroutine.Done = true;
					continue;
				}
				if (IsReady(coroutine, endOfFrame))
					Advance(coroutine);
			}
			Coroutines.RemoveAll(c => c.Done);
		}

		private static bool IsReady(Coroutine coroutine, bool endOfFrame)
		{
			var waiting = coroutine.Waiting;
			if (waiting is WaitForEndOfFrame)
				return endOfFrame;
			if (endOfFrame)
				return false;
			var other = waiting as Coroutine;
			if (other != null)
				return other.Done;
			if (Time.frameCount <= coroutine.YieldFrame)
				return false;
			if (waiting is WaitForSeconds)
				return Time.time >= coroutine.ResumeTime;
			var operation = waiting as AsyncOperation;
			if (operation != null)
				return operation.isDone;
			// Any other yielded value, WaitForFixedUpdate included, resumes in the frame after the
			// yield, after Update; Unity resumes WaitForFixedUpdate after the physics step
			// instead.
			return true;
		}

		/// <summary>Runs the coroutine to its next yield; nested enumerators run inside it, as in Unity.</summary>
		private static void Advance(Coroutine coroutine)
		{
			while (coroutine.Stack.Count > 0 && !coroutine.Done)
			{
				var top = coroutine.Stack.Peek();
				bool moved;
				try
				{
					moved = top.MoveNext();
				}
				catch (Exception e)
				{
					Debug.LogException(e);
					coroutine.Done = true;
					break;
				}
				if (!moved)
				{
					coroutine.Stack.Pop();
					continue;
				}
				var current = top.Current;
				var nested = current as IEnumerator;
				if (nested != null)
				{
					coroutine.Stack.Push(nested);
					continue;
				}
				coroutine.Waiting = current;
				coroutine.YieldFrame = Time.frameCount;
				var seconds = current as WaitForSeconds;
				if (seconds != null)
					coroutine.ResumeTime = Time.time + seconds.Seconds;
				return;
			}
			coroutine.Done = true;
		}

		internal static void AddInvoke(MonoBehaviour owner, string methodName, float time, float repeatRate)
		{
			Invokes.Add(new InvokeEntry { Owner = owner, MethodName = methodName, Time = Time.time + time, RepeatRate = repeatRate });
		}

		internal static void CancelInvokes(MonoBehaviour owner, string methodName)
		{
			Invokes.RemoveAll(i => i.Owner == (object)owner && (methodName == null || i.MethodName == methodName));
		}

		internal static bool IsInvoking(MonoBehaviour owner, string methodName)
		{
			return Invokes.Any(i => i.Owner == (object)owner && (methodName == null || i.MethodName == methodName));
		}

		private static void RunInvokes()
		{
			foreach (var entry in Invokes.ToArray())
			{
				if (!entry.Owner)
				{
					Invokes.Remove(entry);
					continue;
				}
				if (Time.time < entry.Time || !entry.Owner.gameObject.activeInHierarchy)
					continue;
				if (entry.RepeatRate < 0f)
					Invokes.Remove(entry);
				else
					entry.Time += Math.Max(entry.RepeatRate, Time.deltaTime);
				Call(entry.Owner, entry.MethodName);
			}
		}

		internal static void ScheduleDestroy(Object obj, float delay)
		{
			Destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
		}

		private static void RunDestroys()
		{
			foreach (var entry in Destroys.ToArray())
			{
				if (entry.Value > Time.time)
					continue;
				Destroys.Remove(entry);
				if (entry.Key)
					DestroyNow(entry.Key);
			}
		}

		/// <summary>Destroys at once: OnDisable and OnDestroy run, then the object compares equal to null.</summary>
		internal static void DestroyNow(Object obj)
		{
			var go = obj as GameObject;
			if (go != null)
			{
				if (go.activeInHierarchy)
					ActivationChanged(go, false);
				DestroyHierarchy(go);
				if (go.transform.parent != null)
					go.transform.parent.DetachChild(go.transform);
				return;
			}
			var asset = obj as ScriptableObject;
			if (asset != null && !asset.IsDestroyed)
			{
				Call(asset, "OnDisable");
				Call(asset, "OnDestroy");
			}
			var component = obj as Component;
			if (component is Transform)
			{
				Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
				return;
			}
			if (component != null)
			{
				DestroyComponent(component);
				component.gameObject.Components.Remove(component);
				return;
			}
			obj.IsDestroyed = true;
		}

		private static void DestroyHierarchy(GameObject go)
		{
			foreach (var component in go.Components.ToArray().Reverse())
				DestroyComponent(component);
			foreach (Transform child in go.transform)
				DestroyHierarchy(child.gameObject);
			go.IsDestroyed = true;
			GameObjects.Remove(go);
		}

		private static void DestroyComponent(Component component)
		{
			var behaviour = component as MonoBehaviour;
			if (behaviour != null)
			{
				if (behaviour.EnableCalled)
				{
					behaviour.EnableCalled = false;
					Call(behaviour, "OnDisable");
				}
				if (behaviour.Awoken)
					Call(behaviour, "OnDestroy");
				StopCoroutines(behaviour, c => true);
				CancelInvokes(behaviour, null);
				Behaviours.Remove(behaviour);
			}
			component.IsDestroyed = true;
		}
	}
}
