// Stands in for Unity's import of prefabs and data assets: builds them from the plain JSON files of the Resources folder.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
	/// <summary>
	/// Reads "&lt;path&gt;.json": a prefab (name, active, components by type with their serialized fields,
	/// children) built as an inactive template, or a ScriptableObject ({"type": ..., fields}). A field
	/// typed GameObject or Component takes a path inside the prefab ("" the root; "Path:Type" a
	/// component for a field typed Object); "@Path" is another Resources asset.
	/// </summary>
	internal static class ViewReader
	{
		private const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		private static readonly Dictionary<string, Object> Assets = new Dictionary<string, Object>();
		private static readonly Dictionary<string, Type> Types = new Dictionary<string, Type>();
		private static readonly Dictionary<Object, List<Object>> References = new Dictionary<Object, List<Object>>();
		private static List<Object> _references;
		private static GameObject _holder;
		private static List<Type> _classes;
		private static int _assemblyCount;

		/// <summary>The prefab or data asset at the path; null when it has no file.</summary>
		public static Object Load(string folder, string path)
		{
			Object asset;
			if (Assets.TryGetValue(folder + "|" + path, out asset) && asset && !HasDeadReference(asset))
				return asset;
			var file = Path.Combine(folder, path + ".json");
			if (!File.Exists(file))
				return null;
			using (var document = JsonDocument.Parse(File.ReadAllText(file)))
			{
				var root = document.RootElement;
				asset = root.TryGetProperty("components", out _) || !root.TryGetProperty("type", out _) ? (Object)BuildPrefab(root) : BuildData(root, path);
			}
			Assets[folder + "|" + path] = asset;
			return asset;
		}

		/// <summary>A text data file (.txt, .json, .xml or .bytes) as a TextAsset; null when there is none.</summary>
		public static TextAsset LoadText(string folder, string path)
		{
			foreach (var extension in new[] { ".txt", ".json", ".xml", ".bytes" })
			{
				var file = Path.Combine(folder, path + extension);
				if (File.Exists(file))
					return new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileName(path) };
			}
			return null;
		}

		private static GameObject BuildPrefab(JsonElement root)
		{
			if (!_holder)
			{
				_holder = new GameObject("Resources");
				_holder.SetActiveSilently(false);
				_holder.DontDestroy = true;
			}
			var fills = new List<KeyValuePair<Component, JsonElement>>();
			var prefab = BuildObject(root, _holder.transform, fills);
			foreach (var fill in fills)
				SetFields(fill.Key, fill.Value, prefab);
			return prefab;
		}

		private static GameObject BuildObject(JsonElement e, Transform parent, List<KeyValuePair<Component, JsonElement>> fills)
		{
			JsonElement value;
			var go = new GameObject(e.TryGetProperty("name", out value) ? value.GetString() : "GameObject", false);
			go.SetActiveSilently(!e.TryGetProperty("active", out value) || value.GetBoolean());
			go.transform.SetParentSilently(parent);
			if (e.TryGetProperty("components", out value))
			{
				foreach (var c in value.EnumerateArray())
				{
					var type = FindType(c.GetProperty("type").GetString(), typeof(Component));
					fills.Add(new KeyValuePair<Component, JsonElement>(Attach(go, type), c));
				}
				foreach (var component in go.GetComponents(typeof(Component)))
					AttachRequired(go, component.GetType());
			}
			if (e.TryGetProperty("children", out value))
			{
				foreach (var child in value.EnumerateArray())
					BuildObject(child, go.transform, fills);
			}
			return go;
		}

		private static Component Attach(GameObject go, Type type)
		{
			if (!typeof(Transform).IsAssignableFrom(type))
				return go.AttachSilently((Component)Cloner.Create(type));
			if (!type.IsInstanceOfType(go.transform))
				go.ReplaceTransform((Transform)Cloner.Create(type));
			return go.transform;
		}

		/// <summary>Attaches what a component requires and the view doesn't hold, as AddComponent would (a Graphic's RectTransform).</summary>
		private static void AttachRequired(GameObject go, Type type)
		{
			foreach (RequireComponent require in type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				foreach (var required in new[] { require.m_Type0, require.m_Type1, require.m_Type2 })
				{
					if (required != null && go.GetComponent(required) == null)
						AttachRequired(go, Attach(go, required).GetType());
				}
			}
		}

		/// <summary>
		/// True when a data asset names another asset that is gone (a prefab template destroyed with
		/// the scenes): it is read again, as Unity would still hold that asset.
		/// </summary>
		private static bool HasDeadReference(Object asset)
		{
			List<Object> references;
			return References.TryGetValue(asset, out references) && references.Any(x => !x);
		}

		private static ScriptableObject BuildData(JsonElement root, string path)
		{
			var asset = (ScriptableObject)Cloner.Create(FindType(root.GetProperty("type").GetString(), typeof(ScriptableObject)));
			asset.name = Path.GetFileName(path);
			var outer = _references;
			_references = References[asset] = new List<Object>();
			try
			{
				SetFields(asset, root, null);
			}
			finally
			{
				_references = outer;
			}
			asset.Enable();
			return asset;
		}

		private static void SetFields(object target, JsonElement e, GameObject prefab)
		{
			foreach (var property in e.EnumerateObject())
			{
				if (property.Name == "type")
					continue;
				FieldInfo field = null;
				for (var type = target.GetType(); field == null && type != null; type = type.BaseType)
					field = type.GetField(property.Name, Fields | BindingFlags.DeclaredOnly);
				if (field == null)
					throw new InvalidDataException(target.GetType().Name + " has no field " + property.Name);
				field.SetValue(target, Convert(property.Value, field.FieldType, prefab));
			}
		}

		private static object Convert(JsonElement e, Type type, GameObject prefab)
		{
			if (e.ValueKind == JsonValueKind.Null)
				return null;
			if (type == typeof(string))
				return e.GetString();
			if (type.IsEnum)
				return Enum.Parse(type, e.GetString());
			if (type == typeof(bool))
				return e.GetBoolean();
			if (type == typeof(float) || type == typeof(double))
				return System.Convert.ChangeType(e.GetDouble(), type);
			if (type.IsPrimitive)
				return System.Convert.ChangeType(e.GetInt64(), type);
			if (typeof(Object).IsAssignableFrom(type))
				return Reference(e.GetString(), type, prefab);
			if (type.IsArray)
			{
				var items = e.EnumerateArray().Select(x => Convert(x, type.GetElementType(), prefab)).ToArray();
				var array = Array.CreateInstance(type.GetElementType(), items.Length);
				Array.Copy(items, array, items.Length);
				return array;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				var list = (IList)Activator.CreateInstance(type);
				foreach (var x in e.EnumerateArray())
					list.Add(Convert(x, type.GetGenericArguments()[0], prefab));
				return list;
			}
			var value = Cloner.Create(type);
			SetFields(value, e, prefab);
			return value;
		}

		/// <summary>"@Path": another Resources asset; else a path inside the prefab, "Path:Type" naming a component.</summary>
		private static Object Reference(string path, Type type, GameObject prefab)
		{
			if (path.StartsWith("@"))
			{
				var loaded = Resources.Load(path.Substring(1), type);
				if (loaded && _references != null)
					_references.Add(loaded);
				return loaded;
			}
			var colon = path.LastIndexOf(':');
			var componentType = colon >= 0 ? FindType(path.Substring(colon + 1), typeof(Component)) : type;
			if (colon >= 0)
				path = path.Substring(0, colon);
			var t = path.Length == 0 ? prefab.transform : prefab.transform.Find(path);
			if (t == null)
				throw new InvalidDataException(prefab.name + " has no object " + path);
			if (componentType == typeof(GameObject) || componentType == typeof(Object))
				return t.gameObject;
			return t.GetComponent(componentType);
		}

		/// <summary>A loaded class of the kind by its name, or by its full name where two share the name.</summary>
		private static Type FindType(string name, Type kind)
		{
			Type type;
			if (Types.TryGetValue(kind.Name + ":" + name, out type))
				return type;
			var assemblies = AppDomain.CurrentDomain.GetAssemblies();
			if (_classes == null || _assemblyCount != assemblies.Length)
			{
				_assemblyCount = assemblies.Length;
				_classes = assemblies
					.SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException x) { return x.Types.Where(t => t != null).ToArray(); } })
					.Where(t => typeof(Object).IsAssignableFrom(t) && !t.IsGenericTypeDefinition).ToList();
			}
			var found = _classes.Where(t => (t.FullName == name || t.Name == name) && kind.IsAssignableFrom(t)).ToList();
			if (found.Count != 1)
				found = found.Where(t => t.FullName == name).ToList();
			if (found.Count != 1)
				throw new InvalidDataException("no single " + kind.Name + " class named " + name);
			return Types[kind.Name + ":" + name] = found[0];
		}
	}
}
