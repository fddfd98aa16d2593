namespace Pro.BidSqlite
{
    /// <summary>
    /// Picks the SQLite conflict form, plain INSERT, INSERT OR IGNORE or INSERT OR REPLACE.
    /// </summary>
    public enum EInsertPattern
    {
        Insert = 0,
        InsertOrIgnore = 1,
        InsertOrReplace = 2
    }
}
