using System.Reflection;
using MVCS.View.RenderMech;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests.Mvcs
{
	/// <summary>
	/// A data group widget (the render-mech settings list): one copy of the item prefab per row.
	/// </summary>
	public class DataGroupWidgetTests
	{
		[Fact]
		public void SettingsListShowsOneItemPerRowAndDropsTheRestWhenRowsGo()
		{
			EngineLoop.Reset();
			var prefabs = new GameObject("Prefabs");
			prefabs.SetActive(false);
			var prefab = new GameObject("Row");
			prefab.transform.SetParent(prefabs.transform);
			var row = prefab.AddComponent<RenderMechSettingsItemView>();
			SetField(row, "Label", new GameObject("Label").AddComponent<Text>(), prefab);
			SetField(row, "Value", new GameObject("Value").AddComponent<InputField>(), prefab);
			var list = new GameObject("List").AddComponent<RenderMechSettingsDataGroup>();
			Find(list, "_itemPrefab").SetValue(list, prefab);

			list.Setup(new RenderMechSettings { FOV = 60 });
			var first = list.Items[0];
			var second = list.Items[1];
			list.SetData(new[] { new RenderMechSettingsItem("FOV_x:", 45) });
			EngineLoop.RunFrame();

			Assert.Same(first, Assert.Single(list.Items));
			Assert.Equal("FOV_x:", Field<Text>(first, "Label").text);
			Assert.Equal("45", Field<InputField>(first, "Value").text);
			Assert.True(second == null);
		}

		/// <summary>
		/// Sets a serialized field to a component moved under its owner, so each copy of the owner
		/// gets its own.
		/// </summary>
		private static void SetField(object target, string name, Component value, GameObject owner)
		{
			value.transform.SetParent(owner.transform);
			Find(target, name).SetValue(target, value);
		}

		private static T Field<T>(object target, string name)
		{
			return (T)Find(target, name).GetValue(target);
		}

		private static FieldInfo Find(object target, string name)
		{
			for (var type = target.GetType(); type != null; type = type.BaseType)
			{
				var field = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic);
				if (field != null)
					return field;
			}
			return null;
		}
	}
}
