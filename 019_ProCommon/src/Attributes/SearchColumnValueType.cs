namespace Pro.Common.Attributes
{
    /// <summary>
    /// How the value of a search filter is entered and compared.
    /// </summary>
    public enum SearchColumnValueType
    {
        String,
        Text,
        ContainNoFuzzy,
        Enum,
        ComboBoxTag,
        Radio,
        Int,
        Float,
        Double,
        Decimal,
        Number,
        Figure,
        Date
    }
}
