/*
 * Thirteen account field names, AccountID 0 to CreateTime 12. Declaration order fixes each value,
 * so inserting one shifts every later member.
 */
namespace Pro.BidSogou.Model.BidData.ColumnName
{
    public enum EAccount
    {
        AccountID,
        AccountName,
        Balance,
        TotalCost,
        TotalPay,
        WeeklyBudget,
        Budget,
        Regions,
        ExcludeIps,
        domains,
        RegDomain,
        UpdateTime,
        CreateTime
    }
}
