/*
 * Items named by level and condition, such as PlanEmpty or KeywordRepeat. The #region blocks only
 * group lines for the editor, and Idea has two separate blocks. Values run on through all of the
 * blocks, from PlanEmpty at 0 to IdeaNoSearch at 26.
 */
using Pro.Common.Attributes;

namespace Pro.GallaLor.MyEnum
{
    public enum EPhysicalItem
    {
        #region Plan

        PlanEmpty,

        #endregion

        #region Group

        GroupEmpty,
        GroupLess,
        GroupRepeat,

        #endregion

        #region Idea

        IdeaRepeat,


        #endregion

        #region Account

        OfflineTime,
        Cost,
        PCImpression,
        MobileImpression,

        PlanNoImpression,
        PlanNoClick,
        PlanPause,
        PlanLessBudget,
        PlanOffline,
        GroupNoImpression,
        GroupNoClick,
        GroupPause,

        #endregion

        #region Keyword

        KeywordRepeat,
        KeywordPause,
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
