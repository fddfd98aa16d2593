namespace MelriRio.Filter
{
    /// <summary>
    /// How a filter compares a column with its values.
    /// </summary>
    public enum FilterSign
    {
        None,
        Equal,
        Contain,
        NotContain,
        Like,
        NotLike,
        Greater,
        Lesser,
        GreaterEqual,
        LesserEqual,
        BetweenAnd,
        UnEqual,
        IsNull,
        NotNull,
        NotExists,
        Custom
    }
}
