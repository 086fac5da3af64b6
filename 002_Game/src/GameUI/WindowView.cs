using Solvovel.App.Components.Links;
using Solvovel.App.MVCS.Mediation;
using Solvovel.App.Utils.DisposableManagement;
using Zenject;

namespace GameUI
{
	/// <summary>
	/// A popup window that mediators serve. Awake links the window's marked children (see LinkNode)
	/// and runs OnRegister; the window is added to the mediation binder its context injected, which
	/// builds its mediator, on Awake when it is injected by then (a ZenAutoInjecter ahead of it: its
	/// creator may tell the mediator things at once, as SelectCountryPopup.Init does), else on Start.
	/// On Start the window is put into its frame. OnDestroy removes the mediator, runs OnRemove and
	/// disposes what was tied to the window with DisposeWith.
	/// </summary>
	public class WindowView : Window, IView
	{
		[Inject(Optional = true)]
		private IMediationBinder _mediationBinder;

		private bool _isAdded;

		/// <summary>
		/// The window's marked children.
		/// </summary>
		protected readonly LinkNode _ = new LinkNode();

		protected override void Awake()
		{
			base.Awake();
			_.SetRoot(transform);
			OnRegister();
			AddToBinder();
		}

		public override void Start()
		{
			base.Start();
			AddToBinder();
		}

		private void AddToBinder()
		{
			if (_mediationBinder == null || _isAdded)
				return;
			_mediationBinder.OnAdded(this);
			_isAdded = true;
		}

		public override void OnDestroy()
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

		protected virtual void OnRegister()
		{
		}

		protected virtual void OnRemove()
		{
		}
	}
}
