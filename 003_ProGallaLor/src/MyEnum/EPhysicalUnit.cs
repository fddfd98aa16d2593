/*
 * Units named by level and condition, in Account, Plan, Group, Keyword and Idea blocks. The same
 * name carries different numbers here and in EPhysicalItem: PlanEmpty is 0 there but 4 here, after
 * the four Account units. KeywordPause and KeywordRepeat also swap order, so a cast between the
 * two enums does not keep the meaning.
 */
using Pro.Common.Attributes;

namespace Pro.GallaLor.MyEnum
{
    public enum EPhysicalUnit
    {
        #region Account
        AccountOffline,
        AccountCost,
        AccountPCReport,
        AccountMobileReport,
        #endregion

        #region Plan
        PlanEmpty,
        PlanPause,
        PlanLessBudget,
        PlanOffline,


        PlanImpression,
        PlanClick,
        #endregion

        #region Group
        GroupEmpty,
        GroupLess,
        GroupRepeat,
        GroupPause,
        GroupImpression,
        GroupClick,
        #endregion

        #region Keyword
        KeywordPause,
        KeywordRepeat,
        KeywordNoPromote,
        KeywordNoSearch,
        KeywordLessSearch,
        KeywordLessQuality,
        KeywordNoQuality,
        #endregion

        #region Idea
        IdeaPause,
        IdeaNoPromote,
        IdeaNoSearch
        #endregion
    }
}
