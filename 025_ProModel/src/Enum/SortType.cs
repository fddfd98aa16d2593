namespace Pro.Model.Enum
{
    /// <summary>
    /// How the desktop program sorts keywords.
    /// </summary>
    public enum SortType
    {
        None, Length, Pinyin
    }
}
