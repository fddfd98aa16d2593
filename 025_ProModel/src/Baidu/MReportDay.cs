namespace Pro.Model.Baidu
{
    /// <summary>
    /// One day of a Baidu account's report, as the report charts list them.
    /// </summary>
    public class MReportDay
    {
    }
}
