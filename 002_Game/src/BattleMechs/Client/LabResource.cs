/*
 * Wraps the server's "lab" resource. Each public method posts one named action with a request body
 * through DoPost and returns the resulting Holder. The caller's LaboratoryMessage callback gets
 * successful replies, and the ErrorCallback gets failures. Actions that take no parameters send an
 * empty object as the body.
 */
using System;
using BattleMechs.Client.Message;
using Game.Core;

namespace BattleMechs.Client
{
    public class LabResource : AbstractResource
    {
        /// <summary>
        /// "lab" is the resource name handed to the base class, which DoPost uses together with
        /// each action name below.
        /// </summary>
        public LabResource() : base("lab")
        {
        }

        public Holder GetLab(Action<LaboratoryMessage> action, ErrorCallback onError)
        {
            return DoPost("get", new object(), action, onError);
        }

        public Holder AddSimple(int price, string source, Action<LaboratoryMessage> action, ErrorCallback onError)
        {
            BeanWithInt bean = new BeanWithInt(price);
            // A null or empty source leaves analyticBundle unset, so the request carries no
            // analytics data.
            if(!String.IsNullOrEmpty(source))
            {
                bean.analyticBundle = new AnalyticBundle(source);
            }
            return DoPost("addsimple", bean, action, onError);
        }

        public Holder AddPremium(int price, string source, Action<LaboratoryMessage> action, ErrorCallback onError)
        {
            BeanWithInt bean = new BeanWithInt(price);
            // Same rule as AddSimple: the analytics bundle is attached only when a source is
            // given.
            if(!String.IsNullOrEmpty(source))
            {
                bean.analyticBundle = new AnalyticBundle(source);
            }
            return DoPost("addpremium", bean, action, onError);
        }

        public Holder Boost(long researchId, string sourceUI, Action<LaboratoryMessage> action, ErrorCallback onError)
        {
            // Unlike Absorb, Boost sends the id as a string together with the UI source in a
            // BeanWithId message.
            return DoPost("boost", BeanWithId.getMessage(researchId.ToString(), sourceUI), action, onError);
        }

        public Holder Absorb(long researchId, Action<LaboratoryMessage> action, ErrorCallback onError)
        {
            return DoPost("absorb", new BeanWithLong(researchId), action, onError);
        }

        public Holder CheatSkip(long researchId, Action<LaboratoryMessage> action, ErrorCallback onError)
        {
            // The "cheat/" actions skip a research or raise the lab level directly on the server.
            return DoPost("cheat/skip", new BeanWithLong(researchId), action, onError);
        }
        
        public Holder CheatLevelUp(Action<LaboratoryMessage> action, ErrorCallback onError)
        {
            return DoPost("cheat/levelup", new object(), action, onError);
        }
    }
}
