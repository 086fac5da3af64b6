using System;
using Game.Core;

namespace ContextActions
{
	/// <summary>
	/// What a popup button runs: an action that ends in success or error, optionally confirmed
	/// first, that may close the popup once it succeeds.
	/// </summary>
	public interface IAsyncButtonAction
	{
		bool IsConfirmable { get; }

		string ConfirmText { get; }

		bool ShouldPopupClose { get; }

		Holder Execute(Action OnSuccess, Action OnError);
	}
}
