using System;
using Scripts.Utils;
using UnityEngine;

namespace GameUI
{
	/// <summary>
	/// A popup's content. On Start it is put into a dialog frame (a DialogBehaviour, chosen by
	/// ChooseBehaviour) that shows it; Close hides the frame and destroys both.
	/// </summary>
	public class Window : MonoBehaviour
	{
		/// <summary>
		/// The frame prefab the window is shown in; without one a plain frame is made.
		/// </summary>
		public DialogBehaviour BaseBehaviourPrefab;

		private DialogBehaviour _behaviour;
		private Action _onOk;
		private Action _onCancel;
		private Action _onHide;
		private Action _onClose;
		private bool _closing;

		/// <summary>
		/// Actions for the OK, Cancel and Hide buttons, and for the window's close.
		/// </summary>
		public void Bind(Action onOk, Action onCancel, Action onHide, Action onClose = null)
		{
			_onOk = onOk;
			_onCancel = onCancel;
			_onHide = onHide;
			_onClose = onClose;
		}

		protected virtual void Awake()
		{
		}

		public virtual void Start()
		{
			ChooseBehaviour();
		}

		public virtual void OnDestroy()
		{
		}

		/// <summary>
		/// Puts the window into its frame, which shows it.
		/// </summary>
		protected virtual void ChooseBehaviour()
		{
			var behaviour = BaseBehaviourPrefab != null
				? Instantiate(BaseBehaviourPrefab)
				: new GameObject(name + "Dialog").AddComponent<DialogBehaviour>();
			behaviour.SetParentWindow(this);
		}

		/// <summary>
		/// Called when the frame starts showing the window.
		/// </summary>
		public virtual void OnShow()
		{
		}

		/// <summary>
		/// Called when the frame has finished showing the window.
		/// </summary>
		public virtual void OnStateUpdateToShown()
		{
		}

		/// <summary>
		/// Called when the frame starts hiding the window.
		/// </summary>
		public virtual void OnHide()
		{
		}

		/// <summary>
		/// Hides the window, then runs the close action and destroys it with its frame. A second
		/// call while closing does nothing.
		/// </summary>
		public virtual void Close()
		{
			if (_closing)
				return;
			_closing = true;
			if (_behaviour != null)
			{
				_behaviour.Hide(Closed);
			}
			else
			{
				Closed();
			}
		}

		/// <summary>
		/// Called when one of the window's input fields gains or loses the keyboard's focus.
		/// </summary>
		public virtual void OnInputFocusChanged()
		{
		}

		public virtual void OnOKButtonClick()
		{
			_onOk.SafeInvoke();
			Close();
		}

		public virtual void OnCancelButtonClick()
		{
			_onCancel.SafeInvoke();
			Close();
		}

		public virtual void OnHideButtonClick()
		{
			_onHide.SafeInvoke();
			Close();
		}

		/// <summary>
		/// Set by the frame that shows the window.
		/// </summary>
		internal void SetBehaviour(DialogBehaviour behaviour)
		{
			_behaviour = behaviour;
		}

		private void Closed()
		{
			_onClose.SafeInvoke();
			Destroy(_behaviour != null ? _behaviour.gameObject : gameObject);
		}
	}
}
