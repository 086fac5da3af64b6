using System;
using System.Collections.Generic;
using Game.Mail;
using UnityEngine;

namespace GameUI
{
	/// <summary>
	/// Shows one UIScreen at a time and keeps the history of the screens shown before it. A screen
	/// is a child of the manager named after its Screens value, or is loaded from
	/// "UI/Screens/&lt;name&gt;" the first time it is asked for.
	/// </summary>
	public class ScreensManager : MonoBehaviour
	{
		public enum Screens
		{
			Garage,
			Bank,
			BuffShop,
			ChangeMech,
			Clan,
			ClanExpansion,
			DreamSquad,
			Duel,
			Festival,
			Halloween,
			Inventory,
			Laboratory,
			League,
			Lottery,
			Matchmaking,
			MatchmakingDuel,
			MatchmakingSquad,
			MechView,
			Offers,
			PermanentGacha,
			PostCombat,
			Profile,
			Quests,
			ShardsConversion,
			Squad,
			SquadV2,
			Support,
			WeaponEquipment,
			Workshop,
			WorkshopShardSelection,
		}

		private const string ScreensPath = "UI/Screens/";

		/// <summary>
		/// The screen the menu opens on, shown on Start unless a screen was asked for before; after
		/// a match that ended with a result (MatchLogger holds it), the post-combat screen.
		/// </summary>
		[SerializeField]
		private Screens _startScreen = Screens.Garage;

		/// <summary>
		/// The scene's 3D mech row, which the equip screen's mech list turns.
		/// </summary>
		[SerializeField]
		private Garage3DMechList _mechList3D;

		private readonly List<UIScreen> _history = new List<UIScreen>();
		private Action _pending;

		/// <summary>
		/// The screen shown last (or being shown); null before the first screen.
		/// </summary>
		public UIScreen currentScreen { get; private set; }

		/// <summary>
		/// True while one screen hides and the next shows.
		/// </summary>
		public bool InTransition { get; private set; }

		/// <summary>
		/// Raised with the new screen once it has been shown.
		/// </summary>
		public event Action<UIScreen> OnScreenShown;

		/// <summary>
		/// Shows a screen, putting the current one into the history. Asked during a transition, it
		/// is shown when the transition ends; asked for the current screen, it reloads it.
		/// </summary>
		public void ShowScreen(Screens screen, Dictionary<string, string> parameters = null)
		{
			if (InTransition)
			{
				_pending = () => ShowScreen(screen, parameters);
				return;
			}
			var next = FindScreen(screen);
			if (next == null)
			{
				Debug.LogError("ScreensManager: no screen " + screen);
				return;
			}
			if (next == currentScreen)
			{
				Reload(parameters);
				return;
			}
			// A screen already in the history is taken out of it, so going back never loops.
			_history.Remove(next);
			if (currentScreen != null)
				_history.Add(currentScreen);
			Switch(next, parameters);
		}

		/// <summary>
		/// Goes back to the screen shown before the current one; with none, the current one stays.
		/// During a transition the request is dropped, unless forced, when it runs once the
		/// transition ends.
		/// </summary>
		public void ShowPrevScreen(bool force = false)
		{
			if (InTransition)
			{
				if (force)
					_pending = () => ShowPrevScreen();
				return;
			}
			_history.RemoveAll(s => s == null);
			if (_history.Count == 0)
				return;
			var prev = _history[_history.Count - 1];
			_history.RemoveAt(_history.Count - 1);
			Switch(prev, null);
		}

		/// <summary>
		/// Hides and shows the current screen again, with no parameters.
		/// </summary>
		public void ReloadCurrentScreen()
		{
			if (InTransition || currentScreen == null)
				return;
			Reload(null);
		}

		private void Reload(Dictionary<string, string> parameters)
		{
			var screen = currentScreen;
			InTransition = true;
			screen.Hide(() =>
			{
				screen.Deactivate();
				Open(screen, parameters);
			});
		}

		private void Switch(UIScreen next, Dictionary<string, string> parameters)
		{
			var prev = currentScreen;
			InTransition = true;
			if (prev == null)
			{
				Open(next, parameters);
				return;
			}
			prev.Hide(() =>
			{
				prev.Deactivate();
				if (prev.LoadAnew)
					Renew(prev);
				Open(next, parameters);
			});
		}

		/// <summary>
		/// Puts a fresh copy of a left screen in its place (and in the history), the old one
		/// destroyed.
		/// </summary>
		private void Renew(UIScreen screen)
		{
			var fresh = Load(screen.ScreenType);
			if (fresh == null)
				return;
			var index = _history.IndexOf(screen);
			if (index >= 0)
				_history[index] = fresh;
			// Taken out at once, so that it isn't found again before it is gone.
			screen.transform.SetParent(null);
			Destroy(screen.gameObject);
		}

		private void Open(UIScreen next, Dictionary<string, string> parameters)
		{
			currentScreen = next;
			next.SetPayload(parameters);
			next.Activate();
			next.Show(() => Shown(next));
		}

		private void Start()
		{
			if (currentScreen == null && !InTransition)
				ShowScreen(Game.Logger.MatchLogger.info != null ? Screens.PostCombat : _startScreen);
		}

		private void Shown(UIScreen screen)
		{
			InTransition = false;
			screen.OnScreenShowed();
			MailMessenger.AddMessageToInbox(new ScreenChangedMessage(screen));
			var handler = OnScreenShown;
			if (handler != null)
				handler(screen);
			var pending = _pending;
			_pending = null;
			if (pending != null)
				pending();
		}

		private UIScreen FindScreen(Screens screen)
		{
			foreach (var child in GetComponentsInChildren<UIScreen>(true))
				if (child.ScreenType == screen)
					return child;
			return Load(screen);
		}

		private UIScreen Load(Screens screen)
		{
			var prefab = Resources.Load<GameObject>(ScreensPath + screen);
			if (prefab == null)
				return null;
			var go = Instantiate(prefab, transform, false);
			go.name = screen.ToString();
			var loaded = go.GetComponent<UIScreen>();
			if (loaded == null)
			{
				Destroy(go);
				return null;
			}
			loaded.ScreenType = screen;
			var mechList = go.GetComponentInChildren<MVCS.View.MechEquip.MechListView3D>(true);
			if (mechList != null && _mechList3D != null)
				mechList.AttachMechList(_mechList3D);
			go.SetActive(false);
			return loaded;
		}

		private void OnApplicationPause(bool paused)
		{
			if (!paused && currentScreen != null && !InTransition)
				currentScreen.Unsuspend();
		}
	}
}
