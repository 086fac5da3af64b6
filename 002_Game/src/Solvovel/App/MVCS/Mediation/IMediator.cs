namespace Solvovel.App.MVCS.Mediation
{
	/// <summary>
	/// Serves one view: the mediation binder builds it when the view is added and calls OnRegister,
	/// and calls OnRemove when the view goes away.
	/// </summary>
	public interface IMediator
	{
		void OnRegister();
		void OnRemove();
	}
}
