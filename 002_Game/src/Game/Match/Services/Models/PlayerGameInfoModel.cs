namespace Game.Match.Services.Models
{
	/// <summary>
	/// What the match knows of one player beyond its actor: its buffs.
	/// </summary>
	public class PlayerGameInfoModel
	{
		public PlayerGameInfoModel()
		{
			BuffsCollectionModel = new BuffsCollectionModel();
		}

		public BuffsCollectionModel BuffsCollectionModel { get; private set; }
	}
}
