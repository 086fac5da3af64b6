// Stands in for Unity's UI InputField: text (cut to characterLimit, shown in textComponent) fires onValueChanged; editing starts on select and ends with onEndEdit on deselect.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class InputField : Selectable, ISelectHandler, IDeselectHandler
	{
		[Serializable]
		public class OnChangeEvent : UnityEvent<string>
		{
		}

		[Serializable]
		public class SubmitEvent : UnityEvent<string>
		{
		}

		[SerializeField]
		private Text _textComponent;
		[SerializeField]
		private string _text = string.Empty;
		[SerializeField]
		private int _characterLimit;
		[SerializeField]
		private OnChangeEvent _onValueChanged = new OnChangeEvent();
		[SerializeField]
		private SubmitEvent _onEndEdit = new SubmitEvent();
		[NonSerialized]
		private bool _editing;

		public Text textComponent
		{
			get { return _textComponent; }
			set { _textComponent = value; }
		}

		public OnChangeEvent onValueChanged
		{
			get { return _onValueChanged; }
			set { _onValueChanged = value; }
		}

		public SubmitEvent onEndEdit
		{
			get { return _onEndEdit; }
			set { _onEndEdit = value; }
		}

		/// <summary>The most characters the text may hold; 0 means no limit. Setting it cuts the text.</summary>
		public int characterLimit
		{
			get { return _characterLimit; }
			set
			{
				_characterLimit = value;
				text = _text;
			}
		}

		/// <summary>The text (null kept as empty), cut to characterLimit; a change is shown in textComponent and fires onValueChanged.</summary>
		public string text
		{
			get { return _text; }
			set
			{
				var input = value ?? string.Empty;
				if (_characterLimit > 0 && input.Length > _characterLimit)
					input = input.Substring(0, _characterLimit);
				if (input == _text)
					return;
				_text = input;
				if (_textComponent != null)
					_textComponent.text = input;
				_onValueChanged.Invoke(input);
			}
		}

		/// <summary>Selecting an active, interactable field starts editing.</summary>
		public virtual void OnSelect(BaseEventData eventData)
		{
			if (IsActive() && IsInteractable())
				_editing = true;
		}

		/// <summary>Losing the selection ends editing and fires onEndEdit with the text.</summary>
		public virtual void OnDeselect(BaseEventData eventData)
		{
			if (!_editing)
				return;
			_editing = false;
			_onEndEdit.Invoke(_text);
		}
	}
}
