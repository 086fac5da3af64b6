/*
 * Tests for hangar widgets built from bare GameObjects. Each test resets EngineLoop, adds the
 * component with the parts it needs, and uses Wire to fill private fields that the inspector would
 * normally set. It then drives the widget with pointer events or direct calls and checks the UI
 * state that results. One test swaps Resources.AssetLoader and puts it back in finally, so later
 * tests load assets as before.
 */
using System.Reflection;
using GameUI;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Tests.GameUi
{
	/// <summary>
	/// Hangar widgets: a list driven by its touch panel, an upgrade row's progress bar, a tab's
	/// text colour, a preview camera placed by what the target draws.
	/// </summary>
	public class GameUiWidgetTests
	{
		/// <summary>
		/// Sets a field found by name on the target's runtime type or on any of its base types, and
		/// returns the value so the caller can keep the wired part in one statement.
		/// </summary>
		private static T Wire<T>(object target, string field, T value)
		{
			var type = target.GetType();
			FieldInfo info = null;
			// The loop climbs the base types because GetField does not return private fields
			// declared on a base class; if no type has the name, info stays null and SetValue
			// throws a NullReferenceException.
			while (info == null && type != null)
			{
				info = type.GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
				type = type.BaseType;
			}
			info.SetValue(target, value);
			return value;
		}

		[Fact]
		public void PressOnTheTouchPanelLocksTheListButtons()
		{
			EngineLoop.Reset();
			var go = new GameObject("List");
			// Unity runs Awake on an inactive object only once it is activated, so _touchInput and
			// lockUnlockButtons are in place before the list's start-up code runs at activation.
			go.SetActive(false);
			var scroll = go.AddComponent<ScrollRect>();
			scroll.content = new GameObject("Content").AddComponent<RectTransform>();
			scroll.content.SetParent(go.transform, false);
			var list = go.AddComponent<BaseListController>();
			var panel = Wire(list, "_touchInput", new GameObject("Touch").AddComponent<DragControlEventsPanel>());
			bool? unlocked = null;
			list.lockUnlockButtons = x => unlocked = x;
			go.SetActive(true);

			panel.OnPointerDown(new PointerEventData(null) { position = new Vector2(10f, 10f) });

			Assert.False(unlocked);
		}

		[Fact]
		public void ElementAddedAsFirstTakesTheFirstSlotAndIndex()
		{
			EngineLoop.Reset();
			var prefab = new GameObject("Row");
			prefab.AddComponent<RectTransform>();
			prefab.AddComponent<BaseListElement>();
			var previous = Resources.AssetLoader;
			// The loader returns the prefab only for "UI/Row" and null for any other path.
			Resources.AssetLoader = (path, type) => path == "UI/Row" ? prefab : null;
			try
			{
				var go = new GameObject("List");
				var scroll = go.AddComponent<ScrollRect>();
				scroll.content = new GameObject("Content").AddComponent<RectTransform>();
				scroll.content.SetParent(go.transform, false);
				var list = go.AddComponent<BaseListController>();

				var older = list.AddElement("UI/Row");
				// The true argument adds the row at the front: the new row should take index 0 and
				// y 0, and the older row should be pushed down by one elementOffset.
				var added = list.AddElement("UI/Row", true);

				Assert.Same(added, list.GetElement(0));
				Assert.Equal(0f, added.transform.localPosition.y, 3);
				Assert.Equal(-list.elementOffset, older.transform.localPosition.y, 3);
			}
			finally
			{
				Resources.AssetLoader = previous;
			}
		}

		[Fact]
		public void ReleaseAfterADragIsNoTap()
		{
			EngineLoop.Reset();
			var panel = new GameObject("Touch").AddComponent<DragControlEventsPanel>();
			var taps = 0;
			Vector2 dragged = Vector2.zero;
			panel.onClick = x => taps++;
			panel.onDrag = x => dragged += x;
			var data = new PointerEventData(null) { position = Vector2.zero };

			panel.OnPointerDown(data);
			panel.OnBeginDrag(data);
			// The drag moves from x 0 to half the screen width, and the test expects the summed
			// delta to be 0.5, which is the drag measured in screen widths. Because a drag
			// happened, the release that follows must not count as a tap.
			data.position = new Vector2(Screen.width / 2f, 0f);
			panel.OnDrag(data);
			panel.OnPointerUp(data);
			panel.OnEndDrag(data);

			Assert.Equal(0, taps);
			Assert.Equal(0.5f, dragged.x, 3);
		}

		/// <summary>
		/// The range component goes on the same object as a Slider with range 0..max; the
		/// assertions read that Slider back through GetComponent.
		/// </summary>
		private static SliderFloatValueRange Bar(string name, float max)
		{
			var go = new GameObject(name);
			var slider = go.AddComponent<Slider>();
			slider.minValue = 0f;
			slider.maxValue = max;
			return go.AddComponent<SliderFloatValueRange>();
		}

		[Fact]
		public void UpgradeRowShowsTheParameterAndItsProgress()
		{
			EngineLoop.Reset();
			var row = new GameObject("Row").AddComponent<UpgradeInfoPanelElement>();
			var image = Wire(row, "_image", new GameObject("Icon").AddComponent<Image>());
			var name = Wire(row, "_text", new GameObject("Name").AddComponent<Text>());
			row.paramValueText = new GameObject("Value").AddComponent<Text>();
			row.paramUpgradeValueText = new GameObject("Step").AddComponent<Text>();
			row.UpgradeValueTransform = new GameObject("StepGroup").AddComponent<RectTransform>();
			row.outerProgress = Bar("Outer", 100f);
			row.innerProgress = Bar("Inner", 100f);
			// The outer bar is drawn over the middle of its frame only.
			Wire(row.outerProgress, "_from", 0.2f);
			Wire(row.outerProgress, "_to", 0.8f);
			var icon = Resources.Load<Sprite>("UI/Icons/Params/ch_Armor");

			// Armor 20 of 10..50, going to 30 on upgrade.
			var show = row.ShowParam(icon, "armor", null, 20f, 30f, 10f, 50f, 0f, false, false);
			// Draining the enumerator runs the whole ShowParam sequence at once, without waiting
			// for frames.
			while (show.MoveNext())
			{
			}

			Assert.Same(icon, image.sprite);
			Assert.False(string.IsNullOrEmpty(name.text));
			Assert.True(row.UpgradeValueTransform.gameObject.activeSelf);
			Assert.Contains("+10", row.paramUpgradeValueText.text);
			// Value 20 in 10..50 gives (20−10)/40 = 0.25. The outer slider, drawn over 0.2..0.8 of
			// 100, gets 20 + 0.25×60 = 35. The upgrade value 30 gives (30−10)/40 = 0.5, so the
			// inner slider gets 50.
			Assert.Equal(0.25f, row.outerProgress.value, 3);
			Assert.Equal(35f, row.outerProgress.GetComponent<Slider>().value, 3);
			Assert.Equal(50f, row.innerProgress.GetComponent<Slider>().value, 3);
		}

		[Fact]
		public void UnselectedTabTakesItsTextColour()
		{
			EngineLoop.Reset();
			var go = new GameObject("Tab");
			// The tab is kept inactive until both colours are wired, so they are set before its
			// start-up code runs.
			go.SetActive(false);
			go.AddComponent<Image>();
			go.AddComponent<Button>();
			var label = new GameObject("Text");
			label.transform.SetParent(go.transform, false);
			var text = label.AddComponent<Text>();
			var tab = go.AddComponent<BaseTabButton>();
			Wire(tab, "_unselectedTextColor", Color.red);
			Wire(tab, "_enabledTextColor", Color.blue);
			go.SetActive(true);

			tab.MarkSelected();
			Assert.Equal(Color.blue, text.color);
			tab.MarkUnSelected();
			Assert.Equal(Color.red, text.color);
		}

		[Fact]
		public void PreviewCameraLooksAtWhatTheTargetDraws()
		{
			EngineLoop.Reset();
			var setup = new GameObject("Setup").AddComponent<GameUI.Preview.CaptureSetup>();
			var target = new GameObject("Mech");
			var body = new GameObject("Body");
			body.transform.SetParent(target.transform, false);
			body.transform.localPosition = new Vector3(0f, 1f, 0f);
			// The body's local offset of 1 on y moves the world centre of its 2×2×2 bounds to (0,
			// 1, 0).
			body.AddComponent<MeshRenderer>().localBounds = new Bounds(Vector3.zero, new Vector3(2f, 2f, 2f));
			var camera = new GameObject("Camera");

			setup.PlaceTransforms(target.transform, camera.transform);

			// 30 units behind the bounds centre (0, 1, 0), lowered by the 0.5 offset.
			var position = camera.transform.position;
			Assert.Equal(0f, position.x, 3);
			Assert.Equal(0.5f, position.y, 3);
			Assert.Equal(-30f, position.z, 3);
		}
	}
}
