/*
 * Sets up a camera, a marker prefab with a left-arrow switcher, and a marker manager and
 * controller. It places an enemy to the camera's left and later straight ahead. After each frame
 * it checks the marker's visibility, screen side and arrow.
 */
using System.Reflection;
using Game;
using Game.Actor;
using Game.UI.ActorMarkers;
using UnityEngine;
using Xunit;

namespace Tests.Hud
{
	/// <summary>
	/// Each frame the marker of a near actor is shown and told which side of the screen its actor is
	/// on; a widget of the marker is active only on the sides it is set for.
	/// </summary>
	public class MarkerPlacementTests
	{
		private static void Set(object target, string field, object value)
		{
			target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
		}

		[Fact]
		public void MarkerTellsWhichSideOfTheScreenItsActorIsOn()
		{
			EngineLoop.Reset();
			PlayerActor.instance = null;
			var camera = new GameObject("camera");
			camera.AddComponent<Camera>();
			camera.AddComponent<CameraController>();

			var prefab = new GameObject("marker");
			// Instantiate remaps references inside a copied hierarchy, so each copy's switcher
			// points at that copy's own marker.
			prefab.SetActive(false);
			var prefabMarker = prefab.AddComponent<ActorMarker>();
			var arrow = new GameObject("left arrow");
			arrow.transform.SetParent(prefab.transform);
			var switcher = arrow.AddComponent<ScreenStateGoSwitcher>();
			Set(switcher, "_actorMarker", prefabMarker);
			Set(switcher, "_activeScreenStates", ScreenState.Left);

			var hud = new GameObject("markers", typeof(RectTransform));
			hud.SetActive(false);
			var manager = hud.AddComponent<ActorMarkerManager>();
			Set(manager, "_actorMarkerPrefab", prefabMarker);
			var controller = hud.AddComponent<ActorMarkerController>();
			Set(controller, "_actorMarkerManager", manager);
			Set(controller, "_enemyDistances", new Vector2(100f, 120f));
			Set(controller, "_viewportBorderOffset", new Vector2(0.05f, 0.05f));
			hud.SetActive(true);
			EngineLoop.RunFrame();

			var enemy = new GameObject("enemy").AddComponent<Actor>();
			// The enemy is about 22.4 units from the origin, below both 100 and 120. The camera
			// sits at the origin looking along +z, so x=-20 at depth 10 is off the left edge,
			// while (0, 0, 10) later is the screen centre.
			enemy.transform.position = new Vector3(-20f, 0f, 10f);
			var marker = manager.ActorMarkers[0];
			marker.SetActor(enemy, MarkerType.Enemy);
			EngineLoop.RunFrame();

			Assert.True(marker.Visible);
			Assert.Equal(ScreenState.Left, marker.ScreenState);
			Assert.True(marker.transform.Find("left arrow").gameObject.activeSelf);

			enemy.transform.position = new Vector3(0f, 0f, 10f);
			EngineLoop.RunFrame();

			Assert.Equal(ScreenState.OnScreen, marker.ScreenState);
			Assert.False(marker.transform.Find("left arrow").gameObject.activeSelf);
		}
	}
}
