/*
 * Progress steps of an account download, grouped in order. The steps are fetching the file id,
 * status and path, downloading each file, unzipping, parsing, saving, and per-entity success,
 * followed by keyword quality and status steps. Implicit values count up from None 0 through
 * SaveIdeaStatus 56. Inserting a member before Over renumbers every later member up to Over.
 */
using System;

namespace Pro.BidSogou.Enum.Download
{
    public enum EnumProgressType
    {
        None,
        BeginRun,
        GetFileID,
        GetFileStatus,
        GetDownFilePath,
        DownFileZip,
        DownFileAccount,
        DownFileCampaign,
        DownFileAdgroup,
        DownFileCreative,
        DownFileKeyword,
        DownFileSublink,
        DownFileMobileSublink,
        DownFileReport,

        UnMakeZipFileAccount,
        UnMakeZipFileCampaign,
        UnMakeZipFileAdGroup,
        UnMakeZipFileCreative,
        UnMakeZipFileKeyword,
        UnMakeZipFile,
        GetFilePath,
        AnalyticAccount,
        AnalyticCampaign,
        AnalyticGroup,
        AnalyticCreative,
        AnalyticKeyword,
        AnalyticSublink,
        AnalyticMobileSublink,
        AnalyticImage,
        AnalyticReport,

        DeleteHistoryData,
        SaveAccount,
        SavePlan,
        SaveGroup,
        SaveIdea,
        SaveKeyword,
        SaveSublink,
        SaveImage,
        SavePhone,
        SaveApp,
        SaveAdvancePic,
        SaveAdvanceApp,
        SaveMobileSublink,
        SaveReportDay,

        SucceedAccount,
        SucceedPlan,
        SucceedGroup,
        SucceedIdea,
        SucceedKeyword,
        SucceedSublink,
        SucceesImage,
        SucceesPhone,

        GetKeywordQuality,
        GetKeywordStatus,
        GetIdeaStatus,
        SaveKeywordQuality,
        SaveIdeaStatus,
        /// <summary>
        /// Over is pinned at 100 and later members continue from it: DownKeywordStatus is 101 and
        /// GetOnlinePlanById 109. This leaves 57 to 99 unused, and a numeric comparison with Over
        /// splits the list at this line.
        /// </summary>
        Over = 100,

        DownKeywordStatus,
        DownIdeaStatus,
        DownSublinkStatus,
        DownPlanStatus,
        DownGroupStatus,

        SavePlanStatus,
        SaveGroupStatus,

        GetOnlinePlanId,
        GetOnlinePlanById,

    }
}
