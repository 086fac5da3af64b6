using System;
using Game.Core;
using GameUI;

namespace ContextActions
{
	/// <summary>
	/// A context action on a target (a clan member, a candidate ...): offered as a popup button when
	/// it is allowed for the target, lightest ActionWeight first.
	/// </summary>
	public abstract class ButtonAction<T> : IAsyncButtonAction
	{
		protected T _target;
		protected string _source;

		private readonly bool _shouldPopupClose;

		/// <param name="shouldPopupClose">Whether the popup closes once the action succeeds.</param>
		protected ButtonAction(bool shouldPopupClose)
		{
			_shouldPopupClose = shouldPopupClose;
		}

		public abstract int ActionWeight { get; }

		public abstract ButtonForPopupParameters ButtonParameters { get; }

		public virtual bool IsConfirmable
		{
			get { return false; }
		}

		public virtual string ConfirmText
		{
			get { return string.Empty; }
		}

		public bool ShouldPopupClose
		{
			get { return _shouldPopupClose; }
		}

		/// <summary>
		/// Sets the target the action runs on, and the place it is offered from.
		/// </summary>
		public virtual void Bind(T target, string source)
		{
			_target = target;
			_source = source;
		}

		/// <summary>
		/// Whether the action is offered for the target; allowed unless an action says otherwise.
		/// </summary>
		public virtual bool IsAllowed(T target)
		{
			return true;
		}

		public abstract Holder Execute(Action OnSuccess, Action OnError);
	}
}
