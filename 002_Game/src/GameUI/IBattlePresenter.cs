namespace GameUI
{
	/// <summary>
	/// The presenter a battle view makes for itself: Init hooks it to the view, Terminate unhooks it.
	/// </summary>
	public interface IBattlePresenter
	{
		void Init();

		void Terminate();
	}
}
