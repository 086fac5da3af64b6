/*
 * Popup for choosing a duel's game mode and map. Create seeds both choices from the current duel
 * preferences and builds the mode and map lists. Picking a mode clears the map choice and, after a
 * one-second loading animation, rebuilds the map list for that mode. OnSelectMapClick closes at
 * once if nothing changed. Otherwise it sends the pair through DuelManager.SetLocation behind a
 * loading splash and closes on either outcome, showing a DuelErrorPopup on failure. The request
 * Holder is released in both callbacks and again in OnDestroy.
 */
using System;
using Game.Core;
using BattleMechs.Client.Api.V1.Matchmaking2;
using BattleMechs.Client.Api.V1.Duels;
using Matchmaking2.DTO;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using BattleMechs.Client;
using System.Collections.Generic;
using System.Linq;

namespace GameUI
{
	public class DuelChangePreferencesPopup : Window
	{
		[Header("Common")]
		[SerializeField]
		private Button _selectBtn;

		[Header("Mode content")]
		[SerializeField]
		private RectTransform _contentMode;
		[SerializeField]
		private ToggleGroup _togglesMode;

		[Header("Map content")]
		[SerializeField]
		private RectTransform _contentMap;
		[SerializeField]
		private ToggleGroup _togglesMap;
		[SerializeField]
		private GameObject _animation;

		/// <summary>
		/// A null value matches the null entry that always leads the map list.
		/// </summary>
		private string _selectedMap;
		/// <summary>
		/// A null value means no mode is chosen, and the map list then offers the maps of every
		/// mode.
		/// </summary>
		private GameMode? _selectedGameMode;

		private Holder _holder;

		public static DuelChangePreferencesPopup Create()
		{
			DuelChangePreferencesPopup popup = UIUtils.InstantinateElement("UI/Popups/DuelChangePreferencesPopup").GetComponent<DuelChangePreferencesPopup>();
			popup._selectedMap = PlayerContext.DuelManager.Duel.State.DuelPreferences.Location;
			popup._selectedGameMode = PlayerContext.DuelManager.Duel.State.DuelPreferences.GameMode;
			popup.RefreshLists();
			return popup;
		}

		public override void OnShow()
		{
			// Select is enabled only if some map toggle is on when the popup is shown.
			_selectBtn.interactable = _togglesMap.AnyTogglesOn();
		}

		public void OnSelectMapClick()
		{
			if (!DuelManager.HasValidDuel)
				return;

			// Both string.Equals and the nullable == treat two nulls as equal, so unset choices
			// against unset preferences also count as unchanged.
			if (string.Equals(_selectedMap, PlayerContext.DuelManager.Duel.State.DuelPreferences.Location) && _selectedGameMode == PlayerContext.DuelManager.Duel.State.DuelPreferences.GameMode)
			{
				Close();
				return;
			}

            MenuContext.CoreGameUI.ShowLoadingSplash();

			_holder = PlayerContext.DuelManager.SetLocation(_selectedMap, _selectedGameMode,
				() =>
				{
					Holder.SafeRelease(ref _holder);
					MenuContext.CoreGameUI.HideLoadingSplash();
					Close();
				},
				(status, code, message) =>
				{
					DuelErrorPopup.Create(code);
					Holder.SafeRelease(ref _holder);
					MenuContext.CoreGameUI.HideLoadingSplash();
					Close();
				});
		}

        public override void OnDestroy()
        {
            Holder.SafeRelease(ref _holder);
            base.OnDestroy();
        }

        private void RefreshLists()
		{
			if (!DuelManager.HasValidDuel)
				return;

			RefresModeList();
			RefreshMapList();
		}

		private void RefresModeList()
		{
			List<Duel.DuelGameModeLocations> gameModes = PlayerContext.DuelManager.Duel.State.LocationConfig.GameModeLocations;
			if (gameModes == null || gameModes.Count <= 0)
				return;
			
			// A row with a null mode comes first, ahead of one row per configured mode.
			DuelModeListElement defaultElement = DuelModeListElement.Create(null, _togglesMode, OnModeToggleValueChanged);
            defaultElement.GetComponent<RectTransform>().SetParent(_contentMode, false);

			for (int i = 0; i < gameModes.Count; i++)
			{
				DuelModeListElement element = DuelModeListElement.Create(gameModes[i].GameMode, _togglesMode, OnModeToggleValueChanged);
                element.GetComponent<RectTransform>().SetParent(_contentMode, false);
			}
		}

		private void ClearMapList()
		{
			_contentMap.sizeDelta = Vector2.zero;
			foreach (RectTransform item in _contentMap)
				Destroy(item.gameObject);
		}

		private void RefreshMapList()
		{
			ClearMapList();

            List<Duel.DuelGameModeLocations> gameModes = PlayerContext.DuelManager.Duel.State.LocationConfig.GameModeLocations;
			if (gameModes == null || gameModes.Count <= 0)
				return;

			List<string> maps = new List<string>();
			// The null entry is always present, so the list has at least one row even when the
			// chosen mode has no maps.
			maps.Add(null);

			if (_selectedGameMode == null)
			{
				for (int i = 0; i < gameModes.Count; i++)
				{
					// Union drops duplicates. For example, modes with maps {A, B} and {B, C} give
					// [null, A, B, C].
					maps = maps.Union(gameModes[i].Location).ToList();
				}
			}
			else
			{
				// If no config entry matches the chosen mode, only the null row is listed.
				Duel.DuelGameModeLocations modeMaps = gameModes.Find(prefs => prefs.GameMode == _selectedGameMode);
				if (modeMaps != null)
					maps.AddRange(modeMaps.Location);
			}

			for (int i = 0; i < maps.Count; i++)
			{
				// A row starts on when its name equals _selectedMap. Because null equals null, the
				// null row starts on when no map is selected.
				DuelMapListElement element = DuelMapListElement.Create(maps[i], string.Equals(maps[i], _selectedMap), _togglesMap, OnMapToggleValueChanged);
                element.GetComponent<RectTransform>().SetParent(_contentMap, false);
			}
		}

        private void OnMapToggleValueChanged(string mapName, bool state)
        {
            // An event for the map already held is ignored, so switching that map off keeps it
            // selected. Any other map sets the selection when turned on and clears it when turned
            // off.
            if (string.Equals(_selectedMap, mapName))
                return;

            _selectedMap = state ? mapName : null;
        }

		private void OnModeToggleValueChanged(GameMode? gameMode, bool state)
		{
			if (_selectedGameMode == gameMode)
				return;

		    _selectedGameMode = state ? gameMode : null;
			// The coroutine also clears the map choice, since a mode change invalidates the list.
			StartCoroutine(ClearAndRefreshMapList());
		}

		private IEnumerator ClearAndRefreshMapList()
		{
			// Clearing first means the rebuilt list starts with only the null row switched on.
			_selectedMap = null;
			_animation.SetActive(true);
			_contentMap.gameObject.SetActive(false);

			// The map list stays hidden and the animation stays visible for a fixed second before
			// the rebuild.
			yield return new WaitForSeconds(1f);

			_animation.SetActive(false);
			RefreshMapList();
			_contentMap.gameObject.SetActive(true);
		}
	}
}
