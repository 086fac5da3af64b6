/*
 * Concrete gacha festival that FestivalManager builds for the PERMA_GACHA type. On each Apply it
 * also reads the festival currency and whether the entry point is highlighted from the server
 * message.
 */
namespace Festivals
{
    using BattleMechs.Client.Message;
    using static Price;

    public class GachaFestival : AbstractGachaFestival
    {
        public GachaFestival()
        {
        }

        public override CurrencyType CurrencyId
        {
            get { return _currencyType; }
        }

        private CurrencyType _currencyType;

        public override void Apply(FestivalParamsMessage serverFestivalInfo)
        {
            base.Apply(serverFestivalInfo);
            // The server's currency id names the currency (CurrencyType is no enum); none maps to UNDEFINED.
            _currencyType = string.IsNullOrEmpty(serverFestivalInfo.currencyId) ? CurrencyType.UNDEFINED : CurrencyType.Generic(serverFestivalInfo.currencyId);

            // This is re-read on every Apply, so a later settings reply can turn highlighting on
            // or off.
            _entryPointHighlighting = serverFestivalInfo.highlightEntryPoint;
        }

        private bool _entryPointHighlighting;

        public bool EntryPointHighlighting
        {
            get { return _entryPointHighlighting; }
        }
    }
}
