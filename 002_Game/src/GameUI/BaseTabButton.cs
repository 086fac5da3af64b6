/*
 * A tab button component that switches its Button between selected, unselected and disabled looks.
 * Each state sets the sprite, text colour, optional localized label and interactability. Clicks
 * raise onClicked with the tab's index, and state changes raise onSelect. Initialize is lazy and
 * runs only once, so MarkUnSelected and Enable work even before Awake. While disabled,
 * MarkSelected and MarkUnSelected do nothing, and the pressed sprite is removed until the tab is
 * enabled again.
 */
using System;
using Game.Localization;
using Solvovel.App.Components.Links.Common;
using Scripts.Utils;
using static TutorialTarget;
using UnityEngine;
using UnityEngine.UI;

namespace GameUI
{
	[Obsolete, RequireComponent(typeof(Button))]
	public class BaseTabButton : MonoBehaviour, ITabCallback
	{
		public int index;

		public Sprite selectedSprite;

		public Sprite unSelectedSprite;

		public Sprite disabledSprite;

		public bool disableSelected = true;

		public Text tabText;

		public bool useDifferentText;

		public string selectedTextKey;

		public string unselectedTextKey;

		public string disabledTextKey;

		protected bool _isEnabled = true;

		protected Text _buttonText;

		/// <summary>
		/// The pressed sprite captured at initialization, so Enable(true) can restore it after
		/// Enable(false) cleared it.
		/// </summary>
		private Sprite _pressedState;

		private bool _initialized;

		[SerializeField] protected Color _enabledTextColor = Color.white;

		[SerializeField] protected Color _unselectedTextColor = Color.white;

		[SerializeField] protected Color _disabledTextColor = Color.white;
		
		public Button Button { get; private set; }

		protected virtual void Awake()
		{
			Initialize();
		}
		
		private void Initialize()
		{
			if(_initialized)
			{
				return;
			}

			// Set before MarkUnSelected, which calls Initialize again; the flag makes that inner
			// call return at once instead of recursing.
			_initialized = true;
	
			Button = GetComponent<Button>();
			_buttonText = Button.GetComponentInChildren<Text>();
			_pressedState = Button.spriteState.pressedSprite;
			// Every tab starts in the unselected look.
			MarkUnSelected();
		}
		
		public bool isEnabled { get { return _isEnabled; } }

		/// <summary>
		/// This is true when the image shows the selected sprite.
		/// </summary>
		public bool isSelected { get { return Button.image.sprite == selectedSprite; } }

		public event Action<int> onClicked;
		public event Action<bool> onSelect;

		protected virtual void Start()
		{
		}

		private void OnDestroy()
		{
			selectedSprite = null;
			unSelectedSprite = null;
			disabledSprite = null;
		}

		public virtual void OnClick()
		{
			onClicked.SafeInvokeCondition(_isEnabled, index);
		}

		public virtual void MarkSelected()
		{
			if(Button != null && _isEnabled)
			{
				Button.image.sprite = selectedSprite;
				SetLocalizedTextForState(selectedTextKey);
				// With disableSelected at its default of true, the selected tab stops being
				// interactable, so it cannot be clicked again.
				Button.interactable = !disableSelected;
				_buttonText.TrySetColor(_enabledTextColor);
				onSelect.SafeInvoke(true);
			}
		}

		public virtual void MarkUnSelected()
		{
			Initialize();
			
			if(Button != null && _isEnabled)
			{
				Button.image.sprite = unSelectedSprite;
				SetLocalizedTextForState(unselectedTextKey);
				Button.interactable = true;
				_buttonText.TrySetColor(_unselectedTextColor);
				onSelect.SafeInvoke(false);
			}
		}

		public virtual void Enable(bool enabled)
		{	
			Initialize();
			
			if(Button != null)
			{
				if(!enabled)
				{
					// SpriteState is a struct, so it is copied, changed and assigned back for the
					// change to take effect.
					SpriteState spriteState = Button.spriteState;
					spriteState.pressedSprite = null;
					Button.spriteState = spriteState;
					Button.image.sprite = disabledSprite;
					_buttonText.TrySetColor(_disabledTextColor);
				}
				else
				{
					// Enabling applies the unselected text key.
					SetLocalizedTextForState(unselectedTextKey);
					Button.image.sprite = unSelectedSprite;
					_buttonText.TrySetColor(_enabledTextColor);
					
					SpriteState spriteState = Button.spriteState;
					spriteState.pressedSprite = _pressedState;
					Button.spriteState = spriteState;
				}
				// _isEnabled is updated even when Button is null, while the visuals change only
				// when it exists.
				Button.interactable = enabled;
			}
			_isEnabled = enabled;
		}

		public virtual void SetText(string text)
		{
			if(tabText == null)
			{
				return;
			}
			tabText.text = text;
		}

		public virtual void SetLocalizedTextForState(string key)
		{
			// The label changes only when useDifferentText is on and the key is non-empty;
			// otherwise the current text stays.
			if (useDifferentText && !string.IsNullOrEmpty(key))
			{
				SetText(Localization.GetText(key, true));
			}
		}

		public virtual void SetButtonInteractable(bool isInteractable)
		{
			Button.interactable = isInteractable;
		}

		public virtual void Hide()
		{
			gameObject.SetActive(false);
		}

		public virtual void Show()
		{
			gameObject.SetActive(true);
		}
	}
}
