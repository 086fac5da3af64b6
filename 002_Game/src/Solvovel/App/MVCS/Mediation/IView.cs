namespace Solvovel.App.MVCS.Mediation
{
	/// <summary>
	/// A view that a mediator is bound to by its type.
	/// </summary>
	public interface IView
	{
	}
}
