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
            try
            {
                // Enum.Parse is case-sensitive and throws on null or unknown names; any such
                // failure maps to UNDEFINED.
                _currencyType = (CurrencyType)System.Enum.Parse(typeof (CurrencyType), serverFestivalInfo.currencyId);
            }
            catch (System.Exception)
            {
                _currencyType = CurrencyType.UNDEFINED;
            }

            _entryPointHighlighting = serverFestivalInfo.highlightEntryPoint;
        }

        private bool _entryPointHighlighting;

        public bool EntryPointHighlighting
        {
            get { return _entryPointHighlighting; }
        }
    }
}
