namespace MVCS.View.PostCombat
{
	/// <summary>
	/// The place badge as the post-combat screen draws it, shown over the leaders' markers too.
	/// </summary>
	public class PostCombatFreeForAllCrown : FreeForAllCrown
	{
	}
}
