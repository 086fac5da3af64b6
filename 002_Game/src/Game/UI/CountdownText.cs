/*
 * Shows a whole-second countdown in a Text and applies an end action when it runs out. The value
 * is stored one higher than the real time left, so truncating it to an int shows 3, 2, 1 and
 * reaches 0 just as the real value drops below zero. Besides the last shown count, _intValue acts
 * as a flag: 0 means the serialized value is not yet shifted, and -1 means stopped or finished.
 */
using UnityEngine;
using UnityEngine.UI;
using Game.Common;

namespace Game.UI
{
    using Localization;

    public class CountdownText : MonoBehaviour, IFloatValueDependent
	{
		public enum ZeroAction
		{
			Stop,
			DeactivateGameObject,
			DestroyGameObject,
		}

		[SerializeField]
		private float _floatValue;
		private int _intValue;
		[SerializeField]
		private Text _text;
		[SerializeField]
		private string _format = "{0}";
		[SerializeField]
		private ZeroAction _zeroAction;

		public float floatValue
		{
			// The getter and setter undo and apply the +1 shift; for example, setting 3 stores 4.
			get { return _floatValue - 1; }
			set
			{
				_floatValue = value + 1;
				if (0 < value)
				{
					StartCountdown();
				}
				else
					_intValue = -1;
			}
		}

		protected virtual void Awake()
		{
			// Only a component the setter never touched shifts its serialized value here.
			if (_intValue == 0)
				_floatValue += 1;
			if (_text == null)
				_text = GetComponentInChildren<Text>();
		}

		protected virtual void Start()
		{
			// Any format other than the default "{0}" is treated as a localization key.
			if (!_format.Equals("{0}"))
				_format = Localization.GetText(_format, true);
			_text.text = string.Empty;
			if (_intValue == 0)
			{
				// Compares against the shifted value, so the serialized value must be above 0.001.
				if (1.001f < _floatValue)
				{
					StartCountdown();
				}
				else
				{
					enabled = false;
				}
			}
		}

		protected virtual void OnDestroy()
		{
			_text = null;
		}

		private void StartCountdown()
		{
		  // MaxValue never equals a counter value, which forces the first text update. It is set
		  // before activation, so a first Awake run by SetActive does not shift the value again.
		  _intValue = int.MaxValue;
		  GameObject go = gameObject;
		  if (!go.activeInHierarchy)
		    go.SetActive(true);

		  enabled = true;
		}

		private void Update()
		{
			_floatValue -= Time.deltaTime;
			// Example: 4 stored minus 0.5 is 3.5, which shows 3; below 1.0 the counter is 0 and
			// Done runs.
			int counter = (int)_floatValue;
			if (counter <= 0)
			{
				Done();
			}
			else
			{
				if (_intValue != counter)
				{
					_intValue = counter;
					UpdateText(_intValue);
				}
			}
		}

		protected virtual void Done()
		{
			if (_zeroAction == ZeroAction.Stop)
			{
				// Re-shows the last count reached, such as 1.
				UpdateText(_intValue);
				enabled = false;
			}
			else if (_zeroAction == ZeroAction.DeactivateGameObject)
			{
				_text.text = string.Empty;
				gameObject.SetActive(false);
			}
			else
			{
				Destroy(gameObject);
			}

			// -1 keeps a later Awake or Start from treating the value as unshifted.
			_intValue = -1;
		}

		protected virtual void UpdateText(int count)
		{
			UpdateText((object)count);
		}

		protected void UpdateText(object value)
		{
			_text.text = string.Format(_format, value);
		}
	}
}
