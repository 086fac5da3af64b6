using Solvovel.App.Components.Links;
using Solvovel.App.MVCS.Mediation;
using Solvovel.App.Utils.DisposableManagement;
using UnityEngine;
using Zenject;

namespace GameUI
{
	/// <summary>
	/// A whole screen that mediators serve. Awake links the screen's marked children (see LinkNode)
	/// and runs OnRegister; on Start the screen is added to the mediation binder its context
	/// injected, which builds its mediator. OnDestroy removes the mediator, runs OnRemove and
	/// disposes what was tied to the screen with DisposeWith.
	/// </summary>
	public class ScreenView : UIScreen, IView
	{
		[Inject(Optional = true)]
		private IMediationBinder _mediationBinder;

		private bool _isAdded;

		private bool _isShown;

		/// <summary>
		/// Dispatched each time the screen has been shown; a mediator added after the screen was
		/// first shown hears it when it is added.
		/// </summary>
		public readonly strange.extensions.signal.impl.Signal OnShown = new strange.extensions.signal.impl.Signal();

		/// <summary>
		/// The screen's marked children.
		/// </summary>
		protected readonly LinkNode _ = new LinkNode();

		/// <summary>
		/// The component of the marked child (see LinkNode.GetComponent).
		/// </summary>
		public T GetComponent<T>(string reference) where T : Component
		{
			return _.GetComponent<T>(reference);
		}

		/// <summary>
		/// The marked child, or null.
		/// </summary>
		public GameObject GetGameObject(string reference)
		{
			return _.GetGameObject(reference);
		}

		protected override void Awake()
		{
			base.Awake();
			_.SetRoot(transform);
			OnRegister();
		}

		protected override void Start()
		{
			base.Start();
			if (_mediationBinder == null)
				return;
			_mediationBinder.OnAdded(this);
			_isAdded = true;
			if (_isShown)
				OnShown.Dispatch();
		}

		protected override void OnDestroy()
		{
			if (_isAdded)
			{
				_isAdded = false;
				_mediationBinder.OnRemoved(this);
			}
			OnRemove();
			this.DisposeBy();
			base.OnDestroy();
		}

		public override void OnScreenShowed()
		{
			base.OnScreenShowed();
			_isShown = true;
			if (_isAdded)
				OnShown.Dispatch();
		}

		protected virtual void OnRegister()
		{
		}

		protected virtual void OnRemove()
		{
		}

		/// <summary>
		/// Called when the application is paused while the screen is shown; Unsuspend follows when
		/// it comes back.
		/// </summary>
		public virtual void OnPreSuspend()
		{
		}

		private void OnApplicationPause(bool paused)
		{
			if (paused && gameObject.activeInHierarchy)
				OnPreSuspend();
		}
	}
}
