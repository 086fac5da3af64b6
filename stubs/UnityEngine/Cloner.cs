// Stands in for Unity's object copying (Instantiate): serialized fields are copied, references inside the copy are remapped.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	internal static class Cloner
	{
		private const int MaxDepth = 10;
		private static readonly object Skip = new object();

		public static GameObject CloneHierarchy(GameObject source, Transform parent, bool worldPositionStays)
		{
			return CloneHierarchy(source, parent, worldPositionStays, null);
		}

		/// <summary>Copies the hierarchy; place (if given) sets the copy's transform before Awake runs.</summary>
		public static GameObject CloneHierarchy(GameObject source, Transform parent, bool worldPositionStays, Action<Transform> place)
		{
			var map = new Dictionary<Object, Object>();
			var root = CreateCopies(source, map);
			root.name = source.name + "(Clone)";
			foreach (var pair in map)
			{
				var src = pair.Key as Component;
				if (src != null)
					CopyFields(src, pair.Value, map, 0);
			}
			if (parent != null)
				root.transform.SetParent(parent, worldPositionStays);
			if (place != null)
				place(root.transform);
			EngineLoop.AwakeHierarchy(root);
			return root;
		}

		public static Object CloneAsset(Object original)
		{
			var copy = (Object)Create(original.GetType());
			CopyFields(original, copy, new Dictionary<Object, Object>(), 0);
			return copy;
		}

		private static GameObject CreateCopies(GameObject source, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(source.name, false);
			copy.SetActiveSilently(source.activeSelf);
			copy.tag = source.tag;
			copy.layer = source.layer;
			map[source] = copy;
			foreach (var component in source.Components)
			{
				Component target;
				if (component is Transform)
				{
					if (component.GetType() != typeof(Transform))
						copy.ReplaceTransform((Transform)Create(component.GetType()));
					target = copy.transform;
				}
				else
				{
					target = copy.AttachSilently((Component)Create(component.GetType()));
				}
				map[component] = target;
			}
			foreach (Transform child in source.transform)
			{
				var childCopy = CreateCopies(child.gameObject, map);
				childCopy.transform.SetParentSilently(copy.transform);
			}
			return copy;
		}

		internal static object Create(Type type)
		{
			try
			{
				return Activator.CreateInstance(type, true);
			}
			catch (MissingMethodException)
			{
				return RuntimeHelpers.GetUninitializedObject(type);
			}
		}

		private static bool IsSerialized(FieldInfo field, bool engineType)
		{
			if (field.IsStatic || field.IsLiteral || field.IsDefined(typeof(NonSerializedAttribute), true))
				return false;
			if (engineType)
				return true;
			if (field.IsInitOnly)
				return false;
			return field.IsPublic || field.IsDefined(typeof(SerializeField), true);
		}

		private static void CopyFields(object source, object target, Dictionary<Object, Object> map, int depth)
		{
			for (var type = source.GetType(); type != null && type != typeof(Object) && type != typeof(object); type = type.BaseType)
			{
				bool engineType = type.Assembly == typeof(Object).Assembly;
				foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!IsSerialized(field, engineType))
						continue;
					var value = CloneValue(field.GetValue(source), map, depth, engineType);
					if (value != Skip)
						field.SetValue(target, value);
				}
			}
		}

		private static object CloneValue(object value, Dictionary<Object, Object> map, int depth, bool engineType)
		{
			// A null field stays null in the copy; Unity's serializer instead gives a null field
			// of a serializable class type a new instance.
			if (value == null)
				return null;
			var obj = value as Object;
			if (!ReferenceEquals(obj, null))
			{
				Object mapped;
				return map.TryGetValue(obj, out mapped) ? mapped : obj;
			}
			var type = value.GetType();
			if (type.IsPrimitive || type.IsEnum || value is string || type.IsValueType)
				return value;
			if (depth >= MaxDepth)
				return Skip;
			var array = value as Array;
			if (array != null)
			{
				var copy = Array.CreateInstance(type.GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++)
				{
					var element = CloneValue(array.GetValue(i), map, depth + 1, engineType);
					copy.SetValue(element == Skip ? null : element, i);
				}
				return copy;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				var copy = (IList)Activator.CreateInstance(type);
				foreach (var item in (IList)value)
				{
					var element = CloneValue(item, map, depth + 1, engineType);
					copy.Add(element == Skip ? null : element);
				}
				return copy;
			}
			if (type.Assembly != typeof(object).Assembly && type.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(type))
			{
				// The copy takes the value's runtime type, so a derived instance stays derived;
				// Unity's serializer, without SerializeReference, stores such a field as its
				// declared type.
				var copy = Create(type);
				CopyFields(value, copy, map, depth + 1);
				return copy;
			}
			if (engineType)
				return value;
			return Skip;
		}
	}
}
