/*
 * While enabled, every _period seconds it lists the active status effects of members of the
 * current team match's team and the team after it, as rich-text lines in a Text. OnEnable starts
 * the coroutine and OnDisable stops it. Toggle flips the object's active state, which drives both.
 */
using System.Collections;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using Game.Battle;
using Game.Common;
using Game.Match;
using Game.Team;

public class StatusEffectsDebugInfo : MonoBehaviour
{
	[SerializeField]
	private Text _text;
    [SerializeField]
    private float _period = 0.5f;
    [SerializeField]
    private Color _allyColor = Color.blue;
    [SerializeField]
    private Color _enemyColor = Color.red;

    private IEnumerator _routine;

    private void OnEnable()
    {
        _routine = UpdateList();
        StartCoroutine(_routine);
    }

    private void OnDisable()
    {
        if (_routine == null)
            return;

        StopCoroutine(_routine);
        _routine = null;
    }

    private IEnumerator UpdateList()
    {
        _text.text = string.Empty;
        while (true)
        {
            // Waits before the first refresh, so the text stays empty for one period.
            yield return new WaitForSeconds(_period);

            var match = Match.instance as ITeamMatch;
            // Outside a team match the text keeps its last contents.
            if (match == null)
                continue;

            _text.text = ExtractTeamEffects(match.team)
                + ExtractTeamEffects(match.team.next);
        }
    }

    private string ExtractTeamEffects(Game.Team.Team team)
    {
        var str = new StringBuilder();
        // Team index 0 gets the ally color and any other index the enemy color.
        var color = ColorUtility.ToHtmlStringRGBA(team.index == 0 ? _allyColor : _enemyColor);
        foreach (var t in team.Members)
        {
            var m = t as Mech;
            var target = Iface.FindIface<IStatusEffectTarget>(t);
            if (target == null)
                continue;

            // Each line is bold: the member's name in brackets and color, the effect kind, a star
            // when IsMine is true, then the duration with two decimals and "s".
            foreach (var effect in target.ActiveEffects)
                str.AppendFormat("<b><color=#{4}>[{0}]</color> {1}{2}</b> {3:0.00}s\n"
                                 , m.name
                                 , effect.Kind
                                 , effect.IsMine ? "*" : string.Empty
                                 , effect.Duration
                                 , color);
        }

        return str.ToString();
    }

	public void Toggle()
	{
		gameObject.SetActive(!gameObject.activeSelf);
	}
}
