/*
 * Locked button shown when the local player, who is not in a clan, has a league score below a
 * candidate clan's minimal rating. Its text is the player's current score, rendered with the
 * locked-rating prefab. It is rebuilt on each Bind, and running it only reports an error.
 */
using System;
using BattleMechs.Client.Api.V1.Clans;
using Game;
using Game.Core;
using GameUI;

namespace ContextActions
{
    public class NotFullfillsClanRequirements : ButtonAction<ClanCandidateWrapper>
    {
        ButtonForPopupParameters _buttonParametrs;
        const string LockedButtonPrefab = "UI/Popups/LockedMinRatingButtonForPopup";

        public NotFullfillsClanRequirements() : base(false)
        {
        }

        public override int ActionWeight
        {
            // Weight 1, against 0 for the plain minimal-rating label in the same menu.
            get { return 1; }
        }

        public override void Bind(ClanCandidateWrapper target, string source)
        {
            base.Bind(target, source);
            // The text is the candidate's own score and not the required minimum; for example, a
            // score of 900 against a minimum of 1000 shows "900".
            _buttonParametrs = new ButtonForPopupParameters
            {
                Text = _target.Candidate.League.Scores.ToString(),
                PrefabPath = LockedButtonPrefab
            };
        }

        public override ButtonForPopupParameters ButtonParameters
        {
            get { return _buttonParametrs; }
        }

        public override bool IsAllowed(ClanCandidateWrapper target)
        {
            // A clan member never sees it. For others, a score strictly below the minimum is
            // required, so a score equal to the minimum hides the button.
            return !MenuContext.ClanController.IsClanMember && target.Candidate.League.Scores < target.CandidateMinimalRating;
        }

        public override Holder Execute(Action OnSuccess, Action OnError)
        {
            OnError();
            return null;
        }
    }
}
