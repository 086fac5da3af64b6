using System.Collections;
using UnityEngine;

namespace Game.Common
{
	/// <summary>
	/// Blinks the UI graphics of its object: each blink puts the blink tint on for half a period and
	/// takes it off for the other half, _blinkCount times (0: until stopped). The multiplier's
	/// components must not be 0, as taking the tint off divides by them.
	/// </summary>
	public class ColorBlinker : ColorModificator
	{
		[SerializeField] Color _blinkMultiplier = Color.white;
		[SerializeField] Color _blinkAddition;
		[SerializeField] float _halfPeriod = 0.25f;
		[SerializeField] int _blinkCount = 3;

		Coroutine _blinking;
		bool _tinted;

		public void StartBlinking()
		{
			StopBlinking(false);
			if (isActiveAndEnabled)
			{
				_blinking = StartCoroutine(Blink());
			}
		}

		/// <summary>
		/// Stops a running blink; the graphics keep the tint only when keepTint is set and it is on.
		/// </summary>
		public void StopBlinking(bool keepTint)
		{
			if (_blinking != null)
			{
				StopCoroutine(_blinking);
				_blinking = null;
			}
			if (_tinted && !keepTint)
			{
				SetTinted(false);
			}
		}

		protected virtual void OnDestroy()
		{
			if (_blinking != null)
			{
				StopCoroutine(_blinking);
				_blinking = null;
			}
		}

		IEnumerator Blink()
		{
			for (var i = 0; _blinkCount <= 0 || i < _blinkCount; i++)
			{
				SetTinted(true);
				yield return new WaitForSeconds(_halfPeriod);
				SetTinted(false);
				yield return new WaitForSeconds(_halfPeriod);
			}
			_blinking = null;
		}

		void SetTinted(bool tinted)
		{
			if (tinted)
			{
				ModColor(_blinkMultiplier, _blinkAddition);
			}
			else
			{
				// The inverse map of c * m + a: c * (1 / m) - a / m.
				var inverse = new Color(1f / _blinkMultiplier.r, 1f / _blinkMultiplier.g, 1f / _blinkMultiplier.b, 1f / _blinkMultiplier.a);
				ModColor(inverse, new Color(0f, 0f, 0f, 0f) - _blinkAddition * inverse);
			}
			_tinted = tinted;
		}
	}
}
