namespace Pro.Bidding.Enum
{
    /// <summary>
    /// The bid layer's numbered log messages. The message texts are not in the repo (the table
    /// came with the obfuscated build), so, as with the obfuscator's string tables, each message is
    /// its number as text: distinct messages stay distinct in the log.
    /// </summary>
    public static class BidMessageHelper
    {
        public static string FormatMessage(int id)
        {
            return id.ToString();
        }
    }
}
