/*
 * Shows one country's flag and short name, lets the user pick a country through a popup, and
 * reports the pick. The only state is _country; SelectedCountry looks it up in the flag icon
 * collection again on every read, so every displayed value follows the last string passed to
 * SetCountry. SelectCountry opens the popup with the current mode and name. When the user
 * finishes, OnCountrySelectionFinished applies the choice and then notifies both the C# event and
 * the serialized UnityEvent. Awake calls SetRoot before it first applies a country.
 */
#region Using
using System;
using ClanUtils;
using Game.Core;
using GameUI;
using BattleMechs.ClusterClient;
using Game;
using Game.Common;
using Game.Utils;
using Solvovel.App.Components.Links.Common;
using Solvovel.App.Utils.Extensions;
using Scripts.Helpers;
using Scripts.Utils;
using UI_2._0.Specials.Clan;
using UnityEngine;
using UnityEngine.UI;
using Text = UnityEngine.UI.Text;
#endregion
namespace ClanUtils
{
	public class SelectCountryWidget : MVCS.View.Widget
	{
		[Serializable]
		public class CountrySelectedAction : UnityEngine.Events.UnityEvent<string>
		{
		}
		
		#region Fields
		/// <summary>
		/// Code-side listeners subscribe here, while CountrySelected below serves listeners wired
		/// in the inspector; both receive the same string.
		/// </summary>
		public event Action<string> OnCountrySelected;

		[SerializeField]
		private FlagIconCollection _flagIconCollection;
		[SerializeField]
		private Text _countryShortname;
		[SerializeField]
		private Image _flag;
		[SerializeField]
		private SelectCountryPopup.CountrySelectionMode _mode;

		[Header("Optional")]
		[Space(5)]
		[SerializeField]
		private Button _button;

		[SerializeField]
		private GameObject _selectedMode;
		[SerializeField]
		private GameObject _unselectedMode;

		private string _country;

		public string SelectedCountryName
		{
			get
			{
				return SelectedCountry != null ? SelectedCountry.Name : null;
			}
		}

		private FlagIconInfo SelectedCountry
		{
			get
			{
				// With an unselected-state object assigned, an empty name means no country and
				// yields null. Without one, even an empty name is passed on to the collection
				// lookup.
				if (_unselectedMode != null && _country.IsNullOrEmpty())
				{
					return null;
				}
				
				return ResolveCountryname(_country);
			}
		}
		#endregion

		public CountrySelectedAction CountrySelected;

		#region Unity lifecycle
		private void Awake()
		{
			SetRoot();
			// Pushes the name that the collection resolves for the current state through
			// SetCountry, so the flag and mode objects match on start.
			SetCountry(ResolveCountryname(SelectedCountryName).Name);
		}
		#endregion

		public void DisableButton()
		{
			if (_button != null)
			{
				_button.interactable = false;
				// Hiding the button's Image as well as blocking input makes the button disappear
				// visually without deactivating its object.
				_button.GetComponent<Image>().enabled = false;
			}
		}

		public void EnableButton()
		{
			if (_button != null)
			{
				_button.interactable = true;
				_button.GetComponent<Image>().enabled = true;
			}
		}

		public void SetCountry(string country)
		{
			var countrySet = !country.IsNullOrEmpty();
			// Exactly one of the two mode objects is shown, chosen by whether the name is
			// non-empty.
			_selectedMode.TrySetActive(countrySet);
			_unselectedMode.TrySetActive(!countrySet);
            

			_country = country;
			// The flag stays enabled even for an empty name; in that case it keeps whatever sprite
			// it had before.
			_flag.enabled = true;

			// Both reads below resolve through SelectedCountry, which depends on _country, so the
			// assignment above must come first.
			if (countrySet)
			{
				_countryShortname.TrySetText(SelectedCountry.ShortName);
				_flag.sprite = _flagIconCollection.GetSpriteOrDefault(SelectedCountry.Name);
			}
		}

		private FlagIconInfo ResolveCountryname(string country)
		{
			return _flagIconCollection.GetIconInfo(country);
		}

		private void OnCountrySelectionFinished(string country)
		{
			// The widget is updated before any listener runs, so handlers that read
			// SelectedCountryName see the new value.
			SetCountry(country);
			OnCountrySelected.SafeInvoke(country);

			CountrySelected.Invoke(country);
		}

		public void SelectCountry()
		{
			SelectCountryPopup.Create().Init(_mode, SelectedCountryName, OnCountrySelectionFinished);
		}

		public void ChangeClanCountry()
		{
			ChangeClanCountryPopup.Create();
		}
	}
}
