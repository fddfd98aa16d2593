/*
 * Names database tables, including those EAdSearchAll attaches to its fields; members take
 * implicit values 0 to 19 in declaration order.
 */
namespace Pro.Common
{
    public enum MEditorDBTable
    {
        JW_Account,
        JW_AccountRpt,
        JW_DBInfo,
        JW_FengWu,
        JW_FengWuRpt,
        JW_Group,
        JW_GroupRpt,
        JW_Idea,
        JW_IdeaRpt,
        JW_Keyword,
        JW_KeywordRpt,
        JW_LogRpt,
        JW_NegativeWord,
        JW_Phone,
        JW_PhoneRpt,
        JW_Plan,
        JW_PlanRpt,
        JW_Sublink,
        JW_SublinkRpt,
        JW_Image,
    }
}
