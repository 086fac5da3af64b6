/*
 * Fills one row of the top league scoreboard with rank, level, name, points, legendary trophies
 * and the division icon. It highlights the local player's row and dims even ranks.
 */
using System;
using BattleMechs.Client.Api.V1.Leagues;
using UnityEngine;
using UnityEngine.UI;

namespace GameUI
{
    public class LeagueTopListElement : LeagueBaseListElement
    {
        [SerializeField] private Image _bg;
        [SerializeField] private Text _position;
        [SerializeField] private Text _level;
        [SerializeField] private Text _name;
        [SerializeField] private Text _legendaryPoints;
        [SerializeField] private Text _points;
        [SerializeField] private LeagueIcon _icon;
        [SerializeField] private GameObject _myBg;

        public override void Setup(int position, ScoreboardEntry score)
        {
            _score = score;

            if (_score.Player.Id.Equals(Player.id))
            {
                _myBg.SetActive(true);
            }
            else
            {
                _myBg.SetActive(false);
            }

            if (position % 2 == 0)
            {
                var col = _bg.color;
                col.a = 0.3f;
                _bg.color = col;
            }

            _position.text = position.ToString();
            _level.text = _score.Player.Level.ToString();
            _name.text = _score.Player.Name;
            _legendaryPoints.text = _score.LegendaryTrophies.ToString();
            // The legendary trophy row shows only when the count is above zero, so an entry with 0
            // hides both the number and its parent.
            _legendaryPoints.gameObject.transform.parent.gameObject.SetActive(_score.LegendaryTrophies > 0);
            _points.text = _score.Scores.ToString();

            // Each row gets its entry's own division, so rows can show different league icons.
            _icon.TrySetDivision(_score.Division);
        }
    }
}
