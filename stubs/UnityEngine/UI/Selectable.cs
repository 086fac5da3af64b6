// Stands in for Unity's Selectable: interactable (also held back by a CanvasGroup above), transition settings, selection on Select and pointer down.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class Selectable : UIBehaviour, IPointerDownHandler, IPointerUpHandler
	{
		public enum Transition
		{
			None,
			ColorTint,
			SpriteSwap,
			Animation
		}

		[SerializeField]
		private bool _interactable = true;
		[SerializeField]
		private Transition _transition = Transition.ColorTint;
		[SerializeField]
		private ColorBlock _colors = new ColorBlock { normalColor = Color.white, highlightedColor = Color.white };
		[SerializeField]
		private SpriteState _spriteState;
		[SerializeField]
		private Graphic _targetGraphic;

		public bool interactable
		{
			get { return _interactable; }
			set { _interactable = value; }
		}

		public Transition transition
		{
			get { return _transition; }
			set { _transition = value; }
		}

		public ColorBlock colors
		{
			get { return _colors; }
			set { _colors = value; }
		}

		public SpriteState spriteState
		{
			get { return _spriteState; }
			set { _spriteState = value; }
		}

		/// <summary>The target graphic when it is an Image.</summary>
		public Image image
		{
			get { return _targetGraphic as Image; }
			set { _targetGraphic = value; }
		}

		/// <summary>As the editor does when the component is added: an unset target graphic is the graphic on the same object.</summary>
		protected override void Awake()
		{
			base.Awake();
			if (_targetGraphic == null)
				_targetGraphic = GetComponent<Graphic>();
		}

		/// <summary>Interactable, and no enabled CanvasGroup on this object or above it forbids interaction.</summary>
		public virtual bool IsInteractable()
		{
			if (!_interactable)
				return false;
			for (var t = transform; t != null; t = t.parent)
			{
				foreach (var group in t.GetComponents<CanvasGroup>())
				{
					if (group.enabled && !group.interactable)
						return false;
				}
			}
			return true;
		}

		/// <summary>Makes this the current event system's selected object.</summary>
		public virtual void Select()
		{
			var system = EventSystem.current;
			if (system != null)
				system.SetSelectedGameObject(gameObject);
		}

		/// <summary>A left press on an active, interactable selectable selects it.</summary>
		public virtual void OnPointerDown(PointerEventData eventData)
		{
			if (eventData.button != PointerEventData.InputButton.Left || !IsActive() || !IsInteractable())
				return;
			var system = eventData.System ?? EventSystem.current;
			if (system != null)
				system.SetSelectedGameObject(gameObject);
		}

		/// <summary>Ends the press; only the pressed look would change, and the stand-in draws nothing.</summary>
		public virtual void OnPointerUp(PointerEventData eventData)
		{
		}
	}
}
