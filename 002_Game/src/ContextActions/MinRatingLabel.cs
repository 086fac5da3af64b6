/*
 * Read-only button that shows a clan candidate's minimal rating inside the popup. It is allowed
 * for every target. Its parameters are rebuilt on each Bind, because the text depends on the bound
 * candidate. Running it reports an error at once, since it only displays a value.
 */
using System;
using Game;
using Game.Core;
using GameUI;
using GameUI.View.Clans;

namespace ContextActions
{
    public class MinRatingLabel : ButtonAction<ClanCandidateWrapper>
    {
        ButtonForPopupParameters _buttonParametrs;
        const string ButtonPrefab = "UI/Popups/MinRatingButtonForPopup";

        public MinRatingLabel() : base(false)
        {
        }

        public override int ActionWeight
        {
            get { return 0; }
        }

        public override void Bind(ClanCandidateWrapper target, string source)
        {
            // The base Bind must run first: it sets _target, which the text below reads.
            base.Bind(target, source);
            _buttonParametrs = new ButtonForPopupParameters
            {
                Text = _target.CandidateMinimalRating.ToString(), 
                PrefabPath = ButtonPrefab
            };
        }

        public override ButtonForPopupParameters ButtonParameters
        {
            get { return _buttonParametrs; }
        }

        public override bool IsAllowed(ClanCandidateWrapper target)
        {
            // No condition applies, so the label shows for any candidate it is bound to.
            return true;
        }

        public override Holder Execute(Action OnSuccess, Action OnError)
        {
            // Pressing it performs nothing, so the error callback fires at once and no holder is
            // returned.
            OnError();
            return null;
        }
    }
}
