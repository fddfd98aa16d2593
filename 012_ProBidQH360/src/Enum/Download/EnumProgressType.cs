using System;

namespace Pro.BidQH360.Enum.Download
{
    public enum EnumProgressType
    {
        /// <summary>
        /// Stages are numbered in pipeline order: 2 to 13 fetch, 14 to 20 unpack, 21 to 29 parse,
        /// 30 clears history, 31 to 43 save, and 44 to 51 report success.
        /// </summary>
        None = 0,
        BeginRun = 1,//尚未开始
        GetFileID = 2,//获取文件ID中
        GetFileStatus = 3,//获取文件状态中
        GetDownFilePath = 4,//获取文件下载路径中
        DownFileZip = 5,//下载文件压缩包中
        DownFileAccount = 6,//下载账户数据文件中
        DownFileCampaign = 7,//下载计划数据文件中
        DownFileAdgroup = 8,//下载组数据文件中
        DownFileCreative = 9,//下载创意数据文件中
        DownFileKeyword = 10,//下载关键词数据文件中
        DownFileSublink = 11,//下载子链数据文件中
        DownFileMobileSublink = 12,//下载移动子链数据文件中
        DownFileReport = 13,//下载日报文件中

        UnMakeZipFileAccount = 14,//解压账户数据文件中
        UnMakeZipFileCampaign = 15,//解压计划数据文件中
        UnMakeZipFileAdGroup = 16,//解压组数据文件中
        UnMakeZipFileCreative = 17,//解压创意数据文件中
        UnMakeZipFileKeyword = 18,//解压关键词数据文件中
        UnMakeZipFile = 19,//解压文件中
        GetFilePath = 20,//获取文件路径中
        AnalyticAccount = 21,//解析账户数据中
        AnalyticCampaign = 22,//解析计划数据中
        AnalyticGroup = 23,//解析组数据中
        AnalyticCreative = 24,//解析创意数据中
        AnalyticKeyword = 25,//解析关键词数据中
        AnalyticSublink = 26,//解析子链数据中
        AnalyticMobileSublink = 27,//解析移动子链数据
        AnalyticImage = 28,//解析图片数据中
        AnalyticReport = 29,//解析报表数据中
        DeleteHistoryData = 30,//删除账户历史数据
        SaveAccount = 31,//保存账户数据中
        SavePlan = 32,//保存计划数据中
        SaveGroup = 33,//保存组数据中
        SaveIdea = 34,//保存创意数据中
        SaveKeyword = 35,//保存关键词数据中
        SaveSublink = 36,//保存子链数据中
        SaveImage = 37,//保存图片数据中
        SavePhone = 38,//保存电话数据中
        SaveApp = 39,//保存APP数据中
        SaveAdvancePic = 40,//保存高级样式图片数据中
        SaveAdvanceApp=41,//保存高级样式APP数据中
        SaveMobileSublink=42,//保存移动子链数据中
        SaveReportDay = 43,//保存日报数据中

        SucceedAccount=44,//保存账户数据成功
        SucceedPlan=45,//保存计划数据成功
        SucceedGroup=46,//保存组数据成功
        SucceedIdea=47,//保存创意数据成功
        SucceedKeyword=48,//保存关键词数据成功
        SucceedSublink=49,//保存子链数据成功
        SucceesImage=50,//保存图片数据成功
        SucceesPhone=51,//保存电话数据成功

        /// <summary>
        /// Quality and status steps take 52 to 56.
        /// </summary>
        GetKeywordQuality=52,//获取关键词质量度数据中
        GetKeywordStatus=53,//获取关键词状态中
        GetIdeaStatus=54,//获取创意状态中
        SaveKeywordQuality = 55,//保存关键词质量度数据中
        SaveIdeaStatus = 56,//保存创意状态中
        /// <summary>
        /// Over is fixed at 100, and the status-download and save steps come after it at 101 to
        /// 109, so a numeric comparison with Over does not tell whether a run is finished.
        /// </summary>
        Over=100,//完成

        DownKeywordStatus = 101,//下载关键词状态中
        DownIdeaStatus = 102,//下载创意状态中
        DownSublinkStatus = 103,//下载子链状态中
        DownPlanStatus = 104,//下载计划状态中
        DownGroupStatus = 105,//下载组状态中

        SavePlanStatus = 106,//保存计划状态中
        SaveGroupStatus = 107,//保存组状态中
        /// <summary>
        /// The plan-lookup steps 108 and 109 have no label.
        /// </summary>
        GetOnlinePlanId = 108,
        GetOnlinePlanById = 109,
    }
}
