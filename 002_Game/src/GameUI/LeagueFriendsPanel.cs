/*
 * Shows the friends scoreboard of a league. Setup fills the content rect with one element per
 * ScoreboardEntry, reusing existing children and instantiating the prefab for missing rows. It
 * then switches between the list and a no-friends placeholder depending on whether any entries
 * came back.
 */
using System;
using System.Collections.Generic;
using BattleMechs.Client.Api.V1.Leagues;
using Game;
using Game.Core;
using UnityEngine;

namespace GameUI
{
    public class LeagueFriendsPanel : MonoBehaviour
    {
        [SerializeField] private RectTransform _friendsContent;
        [SerializeField] private GameObject _noFriendsPanel;
        [SerializeField] private GameObject _scrollRect;

        private const string FriendsListElementPrefabPath = "UI/ListElements/League/LeagueFriendListElement";

        public void Setup(DivisionScoreboard scores)
        {
            FillList(scores.Scoreboard, _friendsContent, FriendsListElementPrefabPath);
            // A null list and an empty list both count as having no friends.
            var noFriends = scores.Scoreboard == null || scores.Scoreboard.Count <= 0;
            _noFriendsPanel.SetActive(noFriends);
            _scrollRect.SetActive(!noFriends);
        }

        private void FillList(List<ScoreboardEntry> scores, RectTransform rect, string prefabPath)
        {
            if (scores == null)
            {
                foreach (RectTransform child in rect)
                {
                    Destroy(child.gameObject);
                }
                return;
            }
            // Ranks start at 1 and advance only for rows that actually got a
            // LeagueBaseListElement, so a failed instantiation leaves no gap in the numbering.
            var position = 1;

            // Walks backwards over the surplus children; for example, with 5 children and 3
            // entries it destroys indices 4 and 3.
            for (var i = rect.childCount - 1; i >= scores.Count; i--)
            {
                Destroy(rect.GetChild(i).gameObject);
            }

            for (var i = 0; i < scores.Count; i++)
            {
                LeagueBaseListElement el = null;
                if (i < rect.childCount)
                {
                    el = rect.GetChild(i).GetComponent<LeagueBaseListElement>();
                }
                else
                {
                    var go = UIUtils.InstantinateElement(prefabPath);
                    if (go != null)
                    {
                        go.transform.SetParent(rect, false);
                        el = go.GetComponent<LeagueBaseListElement>();
                    }
                }

                if (el != null)
                {
                    el.Setup(position, scores[i]);
                    position++;
                }
            }
        }
    }
}
