namespace Pro.Model.Enum
{
    /// <summary>
    /// Where a word edit inserts its text.
    /// </summary>
    public enum InsertIndex
    {
        StartIndex, EndIndex, StartEndIndex, BeforeText, AfterText, BoundText, PrefixInsert, AfterInsert, PrefixAndSuffixInsert
    }

    /// <summary>
    /// How a word edit matches the text to replace: ignoring case (the default, RegManySplit),
    /// case-sensitive (RegIgnoreCase), whole words only (RegIgnoreNullAndCase) or runs at the
    /// value's edges, case-sensitive (RegIgnoreAtom). The short names are the same choices.
    /// </summary>
    public enum RegexOpt
    {
        RegManySplit, RegIgnoreCase, RegIgnoreNullAndCase, RegIgnoreAtom,
        Rici = RegManySplit, Rcs = RegIgnoreCase, Rw = RegIgnoreNullAndCase, Rs = RegIgnoreAtom
    }

    /// <summary>
    /// What a URL edit does with the links of items.
    /// </summary>
    public enum UrlOpt
    {
        Change, Delete, Remove
    }
}
