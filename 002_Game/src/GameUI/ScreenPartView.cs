using Solvovel.App.Components.Links;
using Solvovel.App.MVCS.Mediation;
using Solvovel.App.Utils.DisposableManagement;
using strange.extensions.signal.impl;
using Zenject;

namespace GameUI
{
	/// <summary>
	/// A screen part that mediators serve. Awake links the part's marked children (see LinkNode)
	/// and runs OnRegister; then (or on Start, if injected later) the part is added to the
	/// mediation binder its context injected, which builds its mediator. OnDestroy removes the mediator, runs OnRemove and
	/// disposes what was tied to the part with DisposeWith.
	/// </summary>
	public class ScreenPartView : BaseUIScreenPart, IView
	{
		[Inject(Optional = true)]
		private IMediationBinder _mediationBinder;

		private bool _isAdded;

		/// <summary>
		/// The part's marked children.
		/// </summary>
		protected readonly LinkNode _ = new LinkNode();

		/// <summary>
		/// Raised each time the part is shown.
		/// </summary>
		public readonly Signal OnShow = new Signal();

		protected override void Awake()
		{
			base.Awake();
			_.SetRoot(transform);
			OnRegister();
			AddToBinder();
		}

		protected override void Start()
		{
			base.Start();
			AddToBinder();
		}

		/// <summary>
		/// Once injected (in Awake when its injecter came first, else by Start), so the mediator
		/// listens before the screen first shows the part.
		/// </summary>
		private void AddToBinder()
		{
			if (_mediationBinder == null || _isAdded)
				return;
			_mediationBinder.OnAdded(this);
			_isAdded = true;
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

		protected override void OnShowActions()
		{
			base.OnShowActions();
			OnShow.Dispatch();
		}

		protected virtual void OnRegister()
		{
		}

		protected virtual void OnRemove()
		{
		}
	}
}
