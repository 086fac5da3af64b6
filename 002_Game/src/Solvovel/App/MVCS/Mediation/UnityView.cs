using Solvovel.App.Components.Links;
using Solvovel.App.Utils.DisposableManagement;
using Solvovel.App.Utils.Extensions;
using UnityEngine;
using Zenject;

namespace Solvovel.App.MVCS.Mediation
{
	/// <summary>
	/// Base of the views that mediators serve. Awake runs OnRegister. On Start the view is added to
	/// the mediation binder its context injected, which builds its mediator; a view outside any
	/// context gets none. OnDestroy removes the mediator first, then runs OnRemove and disposes what
	/// was tied to the view with DisposeWith.
	/// </summary>
	public class UnityView : MonoBehaviour, IView, IChangeVisible
	{
		[Inject(Optional = true)]
		private IMediationBinder _mediationBinder;

		private bool _isAdded;

		private void Awake()
		{
			OnRegister();
		}

		private void Start()
		{
			if (_mediationBinder == null)
				return;
			_mediationBinder.OnAdded(this);
			_isAdded = true;
		}

		private void OnDestroy()
		{
			if (_isAdded)
			{
				_isAdded = false;
				_mediationBinder.OnRemoved(this);
			}
			OnRemove();
			this.DisposeBy();
		}

		protected virtual void OnRegister()
		{
		}

		protected virtual void OnRemove()
		{
		}

		public virtual void SetVisible(bool isVisible)
		{
			gameObject.TrySetActive(isVisible);
		}
	}
}
