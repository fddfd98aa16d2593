/*
 * Bid task fields, Taskuuid 0 through Count 8, with Status at 7.
 */
namespace Pro.BidSogou.Model.BidTask.ColumnName
{
    public enum ETask
    {
        Taskuuid,
        KeywordId,
        Keyword,
        AccountId,
        Priority,
        BeginTime,
        EndTime,
        Status,
        Count
    }
}
