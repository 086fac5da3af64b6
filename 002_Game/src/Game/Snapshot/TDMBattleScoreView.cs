/*
 * Extends the battle score view for team matches. It loads a different row prefab, writes the ally
 * and enemy scores, and writes a localized WIN, DRAW or LOSE line.
 */
using BattleMechs.Client.Message.Battle;
using BattleMechs.Client.Message.Battle.Event;
using BattleMechs.Client.Api.V2.Matches;
using UnityEngine;
using UnityEngine.UI;
using Solvovel.App.Components.Links.Common;
using GameUI;
using Game.Localization;

namespace Game.Snapshot
{
    public class TDMBattleScoreView : BattleScoreView
    {
		/// <summary>
		/// These strings serve as localization keys passed to Localization.GetText.
		/// </summary>
		private const string WIN_BATTLE_RESULT_KEY = "WIN";
		private const string DRAW_BATTLE_RESULT_KEY = "DRAW";
		private const string LOSE_BATTLE_RESULT_KEY = "LOSE";

        [SerializeField] Text _enemyScore;
        [SerializeField] Text _allyScore;

        [SerializeField] Text _battleResult;

        protected override string TeammateViewPrefabPath
        {
            get { return "UI/Snapshot/TDMBattleScoreTeammateView"; }
        }

        protected override void OnApplySnapshotSettings(BattleScoreSnapshotSettings settings)
        {
            // The base runs first and returns early without match data; the scores are still set
            // here, and the result line then keeps the empty key.
            base.OnApplySnapshotSettings(settings);

            // Settings of another type stop here, leaving only the base lists drawn; the scores
            // and result text keep their previous content.
            var tdmSettings = settings as TDMBattleScoreSnapshotSettings;
            if (tdmSettings == null)
            {
                return;
            }
            string result = string.Empty;
            // When battleResult is null, or holds a value outside these three cases, result stays
            // empty.
            if (settings.Info != null && settings.Info.battleResult != null)
            switch (settings.Info.battleResult.Result)
            {
                case BattleResult.WIN:
                    result = WIN_BATTLE_RESULT_KEY;
                    break;
                case BattleResult.DRAW:
                    result = DRAW_BATTLE_RESULT_KEY;
                    break;
                case BattleResult.LOSE:
                    result = LOSE_BATTLE_RESULT_KEY;
                    break;
            }

            _allyScore.TrySetText(tdmSettings.AllyScore.ToString());
            _enemyScore.TrySetText(tdmSettings.EnemyScore.ToString());

			_battleResult.TrySetText(global::Game.Localization.Localization.GetText(result));
        }
    }
}
