/*
 * List row in player search results, with a title-row variant. A title row hides all container
 * children and shows only the title text. A player row fills in the level, a clan-tagged name, the
 * league score when the player has a division, and the online indicator dots.
 */
using BattleMechs.Client.Api.V1.Players;
using UnityEngine;
using UnityEngine.UI;

public class SearchPlayerListElement : ClanListElementBase
{
    [SerializeField]
    protected Text LevelLabel;
    [SerializeField]
    private Text RowTitle;
    [SerializeField]
    protected Image LeftSideIconGreenPoint;
    [SerializeField]
    protected Image LeftSideIconRedPoint;

    protected override void RefreshField()
    {
        // The title case returns early, so none of the player fields below are touched for it.
        if (ElementType == ClanListElementType.Title)
        {
            for (int i = 0; i < _container.transform.childCount; i++)
            {
                _container.transform.GetChild(i).gameObject.SetActive(false);
            }
            RowTitle.gameObject.SetActive(true);
            RowTitle.text = Title;
            return;
        }
        // Player rows hide the title explicitly, because a reused row may have been a title
        // earlier.
        RowTitle.gameObject.SetActive(false);
        SetTransparency(ClanElementData.IsOdd);
        LevelLabel.text = ClanPlayerProfileWrapperData.Player.Level.ToString();

        string clanTag = string.Empty;
        // The wrapper's own clan takes precedence. If it is present but lacks Details, the tag
        // stays empty, and ClanData is not consulted.
        if(ClanPlayerProfileWrapperData.Clan != null) 
        {
            if(ClanPlayerProfileWrapperData.Clan.Details != null) 
            {
                clanTag = string.Format("[{0}] ", ClanPlayerProfileWrapperData.Clan.Details.Abbreviation);
            }
        }
        else if(ClanData != null && ClanData.Abbreviation != null) 
        {
            // The fallback is used only when the wrapper has no clan at all. An abbreviation "ABC"
            // yields the prefix "[ABC] ", with a trailing space before the name.
            clanTag = string.Format("[{0}] ", ClanData.Abbreviation);
        }
        NameLabel.text = clanTag + ClanPlayerProfileWrapperData.Player.Name;

        // The score is shown only for players placed in a league division; others have the score
        // label hidden.
        if (ClanPlayerProfileWrapperData.Player.League.Division != null)
        {
            int score = ClanPlayerProfileWrapperData.Player.League.Scores;
            ScoreLabel.text = UIUtils.GetStringForScores(score);
            ScoreLabel.gameObject.SetActive(true);
        }
        else
        {
            ScoreLabel.gameObject.SetActive(false);
        }

        toggleOnlineStatus(ClanPlayerProfileWrapperData.Player.PlayerOnlineState);
    }

    protected void toggleOnlineStatus(PlayerOnlineState status)
    {
        // Rows whose prefab lacks either dot skip the online indicator entirely.
        if (LeftSideIconGreenPoint == null || LeftSideIconRedPoint == null)
        {
            return;
        }

        // Any state other than Offline counts as online, so exactly one of the two dots is shown.
        LeftSideIconGreenPoint.gameObject.SetActive(status != PlayerOnlineState.Offline);
        LeftSideIconRedPoint.gameObject.SetActive(status == PlayerOnlineState.Offline);
    }
}
