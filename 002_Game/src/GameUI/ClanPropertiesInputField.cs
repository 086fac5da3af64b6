using System;
using BattleMechs.Client;
using Game.Core;
using UnityEngine;
using UnityEngine.UI;

namespace GameUI
{
	/// <summary>
	/// Where a clan name or abbreviation field stands: as the clan has it, refused, being checked
	/// by the server, or accepted.
	/// </summary>
	public enum ClanPropsFieldState
	{
		Unchanged,
		Invalid,
		Loading,
		Valid
	}

	/// <summary>
	/// A clan name or abbreviation input of the create/rename popup. A blank text is refused at
	/// once (a new clan's empty start included); any other text than the clan's current one is asked
	/// of the server, which accepts it when no other clan holds it. OnStateChanged tells each new
	/// State.
	/// </summary>
	public class ClanPropertiesInputField : MonoBehaviour
	{
		[SerializeField]
		private InputField _input;

		private string _initialValue = string.Empty;
		private Holder _validation;

		public event Action OnStateChanged;

		public ClanPropsFieldState State { get; private set; }

		private void Awake()
		{
			_input.onValueChanged.AddListener(OnValueChanged);
		}

		private void OnDestroy()
		{
			Holder.SafeRelease(ref _validation);
		}

		/// <summary>
		/// Shows the value (the clan's current one, or empty for a new clan) in the given state;
		/// at most maxLength characters can be typed.
		/// </summary>
		public void InitField(string value, ClanPropsFieldState state, int maxLength)
		{
			Holder.SafeRelease(ref _validation);
			_initialValue = value ?? string.Empty;
			_input.onValueChanged.RemoveListener(OnValueChanged);
			_input.characterLimit = maxLength;
			_input.text = _initialValue;
			_input.onValueChanged.AddListener(OnValueChanged);
			SetState(state);
		}

		/// <summary>
		/// The typed text without its surrounding spaces.
		/// </summary>
		public string GetValue()
		{
			return _input.text.Trim();
		}

		/// <summary>
		/// An accepted text, or the clan's own.
		/// </summary>
		public bool IsValid()
		{
			return State == ClanPropsFieldState.Valid || State == ClanPropsFieldState.Unchanged;
		}

		public bool IsUnchanged()
		{
			return State == ClanPropsFieldState.Unchanged;
		}

		private void OnValueChanged(string text)
		{
			Holder.SafeRelease(ref _validation);
			string value = GetValue();
			if (value.Length == 0)
			{
				SetState(ClanPropsFieldState.Invalid);
				return;
			}
			if (value == _initialValue)
			{
				SetState(ClanPropsFieldState.Unchanged);
				return;
			}
			SetState(ClanPropsFieldState.Loading);
			_validation = RestApiClient.ClanResource.IsUniqueName(value,
				response => SetState(response != null && response.IsUnique ? ClanPropsFieldState.Valid : ClanPropsFieldState.Invalid),
				(status, code, message) => SetState(ClanPropsFieldState.Invalid));
		}

		private void SetState(ClanPropsFieldState state)
		{
			State = state;
			if (OnStateChanged != null)
			{
				OnStateChanged();
			}
		}
	}
}
