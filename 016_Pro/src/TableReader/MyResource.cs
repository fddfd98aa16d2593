namespace TableReader
{
    /// <summary>
    /// SQL text the table reader hands out.
    /// </summary>
    internal static class MyResource
    {
        /// <summary>
        /// Trigger that stamps a new ResumeDetail row with the time it was added, named after the
        /// session ({0}, {1}); {2} is the time the trigger was made (sortable "s" form), written into
        /// rows added without a time of their own.
        /// </summary>
        internal const string AddedWhenAddingTrigger =
            "CREATE TRIGGER IF NOT EXISTS [ResumeDetail_Added_{0}] AFTER INSERT ON [ResumeDetail] " +
            "WHEN new.[CreateTime] IS NULL " +
            "BEGIN UPDATE [ResumeDetail] SET [CreateTime] = ifnull(datetime('now','localtime'), '{2}') WHERE rowid = new.rowid; END; " +
            "-- session {1}";
    }
}
