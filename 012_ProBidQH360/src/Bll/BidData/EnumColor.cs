namespace Pro.BidQH360.Bll.BidData
{
    /// <summary>
    /// Colours of the keyword tags: the platform's important tags and all others.
    /// </summary>
    public static class EnumColor
    {
        public const string colorImportant = "#f05a5a";
        public const string colorNormal = "#b2bec0";
    }
}
