/*
 * Counts a value down each frame and feeds a linearly remapped value to its progress components,
 * then applies the end action. A positive floatValue, set in code or serialized at Start, starts
 * the countdown. StartCountdown works out the mapping from remaining time to output, and Update
 * applies it.
 */
using UnityEngine;
using Game.Common;

namespace Game.UI
{
	public class CountdownProgress : MonoBehaviour, IFloatValueDependent
	{
		public enum ZeroAction
		{
			Stop,
			DeactivateGameObject,
			DestroyGameObject,
			Reset,
		}

		[SerializeField]
		private float _floatValue;
		[SerializeField]
		private float _progressScale;
		[SerializeField]
		private float _progressOffset;
		[SerializeField]
		private MonoBehaviour[] _progressComponents;
		[SerializeField]
		private ZeroAction _zeroAction;

		private float _currentRangeFactor;
		private float _currentProgressOffset;

		public float floatValue
		{
			get { return _floatValue; }
			set
			{
				_floatValue = value;
				// Zero or negative values are only stored and start nothing.
				if (0 < value)
					StartCountdown();
			}
		}

		protected virtual void Start()
		{
			if (0 < _floatValue)
			{
				StartCountdown();
			}
			else
			{
				// Disabling stops Update, so nothing counts until floatValue is set.
				enabled = false;
			}
		}

		protected virtual void OnDestroy()
		{
			_progressComponents = null;
		}

		private void StartCountdown()
		{
			// The mapping fields are shared, so the last component in the array decides them.
			// Example: min 0, max 100, offset 0, scale 1, value 5 give offset 0 and factor 20, so
			// 2.5 seconds left sends 50.
			for (int i = 0; i < _progressComponents.Length; i++)
			{
				IRangeRelated rangeRelated = _progressComponents[i] as IRangeRelated;

				if (rangeRelated != null)
				{
					float min = rangeRelated.min;
					float height = rangeRelated.max - min;
					_currentProgressOffset = _progressOffset * height + min;
					_currentRangeFactor = height * _progressScale  / _floatValue;
				}
				else
				{
					_currentProgressOffset = _progressOffset;
					_currentRangeFactor = _progressScale / _floatValue;
				}
			}

			GameObject go = gameObject;
			if (!go.activeInHierarchy)
				go.SetActive(true);
			enabled = true;
		}

		private void Update()
		{
			// Every component must implement IFloatValueDependent, because the casts below are
			// used without a check.
			_floatValue -= Time.deltaTime;
			
			if (_floatValue < 0)
			{
				Done();
			}
			else
			{
				float progressRange = _floatValue * _currentRangeFactor + _currentProgressOffset;
				for (int i = 0; i < _progressComponents.Length; i++)
					(_progressComponents[i] as IFloatValueDependent).floatValue = progressRange;
			}
		}

		protected virtual void Done()
		{
			if (_zeroAction == ZeroAction.Stop)
			{
				// Stop sends the value that the mapping gives at zero time left, which is the
				// offset.
				for (int i = 0; i < _progressComponents.Length; i++)
					(_progressComponents[i] as IFloatValueDependent).floatValue = _currentProgressOffset;
				enabled = false;
			}
			else if (_zeroAction == ZeroAction.DeactivateGameObject)
			{
				gameObject.SetActive(false);
			}
			else if (_zeroAction == ZeroAction.Reset)
			{
				// Reset sends 0 and leaves the component enabled.
				for (int i = 0; i < _progressComponents.Length; i++)
					(_progressComponents[i] as IFloatValueDependent).floatValue = 0;
			}
			else
			{
				Destroy(gameObject);
			}
		}
	}
}
