namespace BattleMechs.Client.Message
{
    /// <summary>
    /// The answers to the rate-the-game prompt, as the server names them.
    /// </summary>
    public static class RateResponses
    {
        public const string RATE = "RATE";
        public const string LATER = "LATER";
        public const string DONT_SHOW = "DONT_SHOW";
    }
}
