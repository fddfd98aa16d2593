namespace KeywordReports.ReportKinds
{
    /// <summary>
    /// The kind of 360 keyword report a download task fetches. There is no zero member, so a
    /// default value matches none of the four kinds.
    /// </summary>
    internal enum ReportKind
    {
        Conv = 1,

        Customer = 2,

        Keyword = 3,

        LandingPage = 4
    }
}
