/*
 * Match message that carries a TDMScore; the score is set in the constructor and is read-only from
 * outside.
 */
using UnityEngine;

namespace Game.Match
{
    public class TdmScoreChangeMessage : MatchMessage
    {
        public TdmScoreChangeMessage(TDMScore score)
        {
            Score = score;
        }

        public TDMScore Score { get; private set; }
    }
}
