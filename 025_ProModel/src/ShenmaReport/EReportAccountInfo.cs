/*
 * Numbers account profile fields from 0 to 13: identity, company, industries, balance and budgets,
 * status and allowed domains.
 */
namespace Pro.Model.ShenmaReport
{
    public enum EReportAccountInfo
    {
        Uid = 0,
        UserName,
        Email,
        Category,
        CompanyName,
        Industry1,
        Industry2,
        Balance,
        Budget,
        MvBudget,
        Resources,
        Status,
        AllowDomain,
        AllowMobileDomain
    }
}
