/*
 * Fills one row of the personal league scoreboard from a ScoreboardEntry: rank, level, name and
 * points, with a highlight on the local player's own row.
 */
using System;
using BattleMechs.Client.Api.V1.Leagues;
using UnityEngine;
using UnityEngine.UI;

namespace GameUI
{
    public class LeagueMemberListElement : LeagueBaseListElement
    {
        [SerializeField] private Image _bg;
        [SerializeField] private Text _position;
        [SerializeField] private Text _level;
        [SerializeField] private Text _name;
        [SerializeField] private Text _points;
        [SerializeField] private GameObject _myBg;

        public override void Setup(int position, ScoreboardEntry score)
        {
            _score = score;

            // The highlight is set on every call, so a reused row that now shows another player
            // turns it off.
            if (_score.Player.Id.Equals(Player.id))
            {
                _myBg.SetActive(true);
            }
            else
            {
                _myBg.SetActive(false);
            }

            // Even ranks get a background alpha of 0.3 for striping, so ranks 2 and 4 are dimmed;
            // odd ranks leave the colour untouched.
            if (position % 2 == 0)
            {
                var col = _bg.color;
                col.a = 0.3f;
                _bg.color = col;
            }

            _position.text = position.ToString();
            _level.text = _score.Player.Level.ToString();
            _name.text = _score.Player.Name;
            _points.text = _score.Scores.ToString();
        }
    }
}
