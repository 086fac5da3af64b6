/*
 * Builds a tags widget by hand, writing its brief and detailed containers and an empty tags config
 * into private fields. Resource loads are routed to a dictionary of hand-made tag prefabs. The
 * test checks that six tags fill the brief row with four tag panels plus a more mark, and the
 * detailed list with all six.
 */
using System.Collections.Generic;
using System.Reflection;
using GameUI;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests.GameUi
{
	/// <summary>
	/// An equipment's tags panel: a brief row of a few tag icons and a detailed list of every tag.
	/// </summary>
	public class EquipmentTagsTests
	{
		private class Tagged : IHaveTags
		{
			public List<string> Tags { get; set; }
		}

		/// <summary>
		/// Walks up the base types because reflection on a type does not return private fields
		/// declared on its base classes. If no type has the field, info stays null and SetValue
		/// throws.
		/// </summary>
		private static T Wire<T>(object target, string field, T value)
		{
			var type = target.GetType();
			FieldInfo info = null;
			while (info == null && type != null)
			{
				info = type.GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
				type = type.BaseType;
			}
			info.SetValue(target, value);
			return value;
		}

		/// <summary>
		/// Builds a tag prefab whose element already has its icon image and header text children
		/// wired.
		/// </summary>
		private static GameObject Tag(string name)
		{
			var go = new GameObject(name);
			var element = go.AddComponent<EquipmentTagElement>();
			var icon = new GameObject("Icon");
			icon.transform.SetParent(go.transform, false);
			element.Icon = icon.AddComponent<Image>();
			var header = new GameObject("Header");
			header.transform.SetParent(go.transform, false);
			element.Header = header.AddComponent<Text>();
			return go;
		}

		private static GameObject Content(GameObject parent, string name)
		{
			var go = new GameObject(name);
			go.AddComponent<RectTransform>();
			go.transform.SetParent(parent.transform, false);
			return go;
		}

		[Fact]
		public void BriefRowShowsFourTagsAndAMoreMarkWhileTheDetailedListShowsAll()
		{
			EngineLoop.Reset();
			var prefabs = new Dictionary<string, GameObject>
			{
				{ "UI/EquipmentWidgets/TagInfoPanelBrief", Tag("TagInfoPanelBrief") },
				{ "UI/EquipmentWidgets/TagInfoPanelExtended", Tag("TagInfoPanelExtended") },
				{ "UI/EquipmentWidgets/TagInfoPanelMore", new GameObject("TagInfoPanelMore") },
			};
			var previous = Resources.AssetLoader;
			// Any path not in the dictionary loads as null; the previous loader is put back in
			// finally so other tests keep their own.
			Resources.AssetLoader = (path, type) =>
			{
				GameObject prefab;
				return prefabs.TryGetValue(path, out prefab) ? prefab : null;
			};
			try
			{
				var go = new GameObject("Tags");
				var widget = go.AddComponent<EquipmentTagsWidget>();
				var brief = Wire(widget, "_briefContent", Content(go, "Brief"));
				var detailed = Wire(widget, "_detailedContent", Content(go, "Detailed"));
				Wire(widget, "_config", ScriptableObject.CreateInstance<ItemTagsConfig>());

				widget.Setup(new Tagged { Tags = new List<string> { "fire", "ice", "emp", "acid", "armor", "shield" } });

				Assert.Equal(5, brief.transform.childCount);
				// The more mark comes fifth, after four tag panels, and Instantiate adds the
				// (Clone) suffix to its name.
				Assert.Equal("TagInfoPanelMore(Clone)", brief.transform.GetChild(4).name);
				Assert.Equal(6, detailed.transform.childCount);
				// A tag the config doesn't list is titled by its own id.
				Assert.Equal("shield", detailed.transform.GetChild(5).GetComponent<EquipmentTagElement>().Header.text);
			}
			finally
			{
				Resources.AssetLoader = previous;
			}
		}
	}
}
