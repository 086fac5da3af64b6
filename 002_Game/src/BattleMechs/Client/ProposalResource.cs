/*
 * Wraps the "proposal" resource with two GET calls, "active" and "all". Both are answered with an
 * AllProposalsMessage and return the request's Holder.
 */
using System;
using BattleMechs.Client.Message;

namespace BattleMechs.Client
{
    public class ProposalResource : AbstractResource
    {
        public ProposalResource() : base("proposal")
        {
        }

        public global::Game.Core.Holder Active(Action<AllProposalsMessage> action, ErrorCallback onError)
        {
            return DoGet("active", action, onError);
        }
        
        public global::Game.Core.Holder All(Action<AllProposalsMessage> action, ErrorCallback onError)
        {
            return DoGet("all", action, onError);
        }
    }
}
