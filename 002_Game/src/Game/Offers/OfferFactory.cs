/*
 * Maps an offer message's type string to the Offer subclass that wraps it, with several type
 * strings sharing one class; any unlisted type yields null.
 */
using BattleMechs.Client.Message.Offer;

namespace Game.Offers
{
    internal static class OfferFactory
    {
        public static Offer CreateOffer(OfferMessage offerMessage)
        {
            switch (offerMessage.Type)
            {
                case "GLOBAL_OFFER":
                case "TRIGGER_BLOGGER":
                    return CreateWrapper<GlobalOffer>(offerMessage);
                case "WILD_OFFER":
                    return CreateWrapper<WildOffer>(offerMessage);
                case "STARTER_PACK":
                    return CreateWrapper<StarterPack>(offerMessage);
                case "PERSONAL_OFFER":
                case "TRIGGER_LEVEL_UP":
                case "TRIGGER_MECH_OBTAIN":
                case "TRIGGER_REWARD_FOR_LONG_OFFLINE":
                    return CreateWrapper<PersonalOffer>(offerMessage);
            }
            // Callers must handle null here for any unlisted type, a null type included.
            return null;
        }

        /// <summary>
        /// The new() constraint lets this one helper build every Offer subclass named above.
        /// </summary>
        private static T CreateWrapper<T>(OfferMessage data) where T : Offer, new()
        {
            T wrapper = new T();
            wrapper.Data = data;
            return wrapper;
        }
    }
}
