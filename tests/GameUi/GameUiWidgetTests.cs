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

		[Fact]
		public void PressOnTheTouchPanelLocksTheListButtons()
		{
			EngineLoop.Reset();
			var go = new GameObject("List");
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
			data.position = new Vector2(Screen.width / 2f, 0f);
			panel.OnDrag(data);
			panel.OnPointerUp(data);
			panel.OnEndDrag(data);

			Assert.Equal(0, taps);
			Assert.Equal(0.5f, dragged.x, 3);
		}

		[Fact]
		public void UpgradeProgressFillsItsPartOfTheSlider()
		{
			EngineLoop.Reset();
			var row = new GameObject("Row").AddComponent<UpgradeInfoPanelElement>();
			var barObject = new GameObject("Bar");
			var slider = barObject.AddComponent<Slider>();
			slider.minValue = 0f;
			slider.maxValue = 100f;
			row.outerProgress = barObject.AddComponent<SliderFloatValueRange>();
			Wire(row.outerProgress, "_from", 0.2f);
			Wire(row.outerProgress, "_to", 0.8f);

			row.SetOuterProgressBar(0.5f, true);

			Assert.Equal(50f, slider.value, 3);
			Assert.True(barObject.activeSelf);
		}

		[Fact]
		public void UnselectedTabTakesItsTextColour()
		{
			EngineLoop.Reset();
			var go = new GameObject("Tab");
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
