using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A clan row of the clan lists: the clan's name, tag, score, and members out of its capacity (the
/// clan rules' maximum when the clan has none of its own).
/// </summary>
public class ClanListElement : ClanListElementBase
{
	[SerializeField] protected Text ParticipantsLabel;
	[SerializeField] protected Text Tag;
	[SerializeField] protected GameObject CountryWidget;

	protected override void RefreshField()
	{
		ClanProfileWrapper clan = ClanData;
		NameLabel.text = clan.Name;
		Tag.text = string.Format("[{0}]", clan.Abbreviation);
		ScoreLabel.text = UIUtils.GetStringForScores(clan.Score);
		int? capacity = clan.Capacity;
		if (capacity == null && ClanController.ClanSettings != null)
		{
			capacity = ClanController.ClanSettings.MaxClanParticipantsCount;
		}
		ParticipantsLabel.text = capacity != null
			? string.Format("{0}/{1}", clan.ParticipantsCount, capacity)
			: clan.ParticipantsCount.ToString();
		SetTransparency(ElementData.IsOdd);
	}
}
