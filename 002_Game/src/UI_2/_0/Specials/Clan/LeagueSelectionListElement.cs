using BattleMechs.Client.Api.V1.Leagues;
using Game;

namespace UI_2._0.Specials.Clan
{
	/// <summary>
	/// One league of the league selection list, with the selection it shares with the other rows.
	/// </summary>
	public class LeagueSelectionListElement
	{
		public LeagueSelectionListElement(DivisionInfo division, StringVariable selection)
		{
			Division = division;
			Selection = selection;
		}

		public DivisionInfo Division { get; private set; }

		public StringVariable Selection { get; private set; }

		public bool IsSelected
		{
			get { return Selection.Value == Division.League; }
		}

		/// <summary>
		/// Makes this row's league the selected one.
		/// </summary>
		public void Select()
		{
			Selection.Value = Division.League;
		}
	}
}
