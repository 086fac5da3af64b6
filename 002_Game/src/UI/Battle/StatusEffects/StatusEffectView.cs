using System;
using System.Collections;
using BattleMechs.Client.Game;
using Game.Match;
using Game.UI.ActorMarkers;
using Game.Utils;
using UnityEngine;
using UnityEngine.UI;

namespace UI.Battle.StatusEffects
{
	/// <summary>
	/// The effect icon of a battle marker. The icon changes wherever the marker is; the show, added
	/// and avoided animations play only on screen and for the marker types set here. An avoided
	/// effect is shown for a while, then the marker's current effect again.
	/// </summary>
	public class StatusEffectView : MonoBehaviour
	{
		const string ShowTrigger = "Show";
		const string AddedTrigger = "Added";
		const string AvoidedTrigger = "Avoided";

		[SerializeField] Image _icon;
		[SerializeField] Animator _animator;
		[SerializeField] StatusEffectsConfig _config;
		[SerializeField, BitMask(typeof(MarkerType))] MarkerType _animatedTypes = MarkerType.Enemy | MarkerType.Friend | MarkerType.Squad;
		[SerializeField] float _avoidedShowTime = 1f;

		MarkerType _markerType;
		Func<IStatusEffect> _currentEffect;
		Coroutine _restoreRoutine;

		/// <summary>
		/// Binds the view to a marker: its type, and a getter of the effect it shows now.
		/// </summary>
		public void Init(MarkerType markerType, Func<IStatusEffect> currentEffect)
		{
			_markerType = markerType;
			_currentEffect = currentEffect;
		}

		public void SetEffect(EffectKind kind, ScreenState screenState)
		{
			StopRestore();
			ShowIcon(kind);
			Play(ShowTrigger, screenState);
		}

		public void EffectAdded(IStatusEffect statusEffect, ScreenState screenState)
		{
			StopRestore();
			ShowIcon(statusEffect.Kind);
			Play(AddedTrigger, screenState);
		}

		public void EffectAvoided(EffectKind kind, ScreenState screenState)
		{
			StopRestore();
			ShowIcon(kind);
			Play(AvoidedTrigger, screenState);
			if (isActiveAndEnabled)
			{
				_restoreRoutine = StartCoroutine(RestoreCurrentEffect());
			}
		}

		/// <summary>
		/// Stops what plays and hides the icon.
		/// </summary>
		public void StopAnimations()
		{
			StopRestore();
			if (_animator != null)
			{
				_animator.ResetTrigger(ShowTrigger);
				_animator.ResetTrigger(AddedTrigger);
				_animator.ResetTrigger(AvoidedTrigger);
			}
			_icon.enabled = false;
		}

		void ShowIcon(EffectKind kind)
		{
			_icon.sprite = _config.GetSettingsOrDefault(kind).Icon;
			_icon.enabled = true;
		}

		void Play(string trigger, ScreenState screenState)
		{
			if (_animator != null && screenState == ScreenState.OnScreen && (_markerType & _animatedTypes) != 0)
			{
				_animator.SetTrigger(trigger);
			}
		}

		IEnumerator RestoreCurrentEffect()
		{
			yield return new WaitForSeconds(_avoidedShowTime);
			_restoreRoutine = null;
			var current = _currentEffect != null ? _currentEffect() : null;
			if (current == null || current.Kind == EffectKind.None)
			{
				StopAnimations();
			}
			else
			{
				ShowIcon(current.Kind);
			}
		}

		void StopRestore()
		{
			if (_restoreRoutine != null)
			{
				StopCoroutine(_restoreRoutine);
				_restoreRoutine = null;
			}
		}
	}
}
