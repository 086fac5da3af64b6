namespace Solvovel.App.MVCS.Mediation
{
	/// <summary>
	/// Binds view types to mediator types and builds or drops a mediator as a view is added or
	/// removed.
	/// </summary>
	public interface IMediationBinder
	{
		void Bind<TView, TMediator>()
			where TView : IView
			where TMediator : IMediator;

		void OnAdded(IView view);

		void OnRemoved(IView view);
	}
}
