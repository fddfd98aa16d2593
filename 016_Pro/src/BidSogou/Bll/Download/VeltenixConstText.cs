namespace Pro.BidSogou.Bll.Download
{
    /// <summary>
    /// 账户全量下载的文字：下载文件（CSV，搜狗平台的格式）各列的表头，以及下载过程的提示与日志信息。
    /// </summary>
    public static class VeltenixConstText
    {
        #region 下载文件的表头
        public const string s_accAccountId = "账户ID";
        public const string s_accBalance = "账户余额";
        public const string s_accTotalCost = "账户累计消费";
        public const string s_accTotalPay = "账户累计充值";
        public const string s_accDailyBudget = "每日预算";
        public const string s_accDeliveryRegions = "投放地域";
        public const string s_accIndustryId = "行业ID";
        public const string s_accIndustryName = "行业名称";
        public const string s_accDomains = "网站域名";
        public const string s_planId = "推广计划ID";
        public const string s_planName = "推广计划名称";
        public const string s_planBudget = "推广计划预算";
        public const string s_planRegionCode = "推广地域代码";
        public const string s_planRegionName = "推广地域名称";
        public const string s_planExcludeIp = "IP排除";
        public const string s_planNegWords = "否定关键词";
        public const string s_planExactNegWords = "精确否定关键词";
        public const string s_planSchedule = "推广时段";
        public const string s_planBidOnlyTarget = "只对目标竞价";
        public const string s_planShowProp = "展现方式";
        public const string s_planPause = "推广计划暂停";
        public const string s_planJoinUnion = "是否参与联盟";
        public const string s_planUnionPrice = "联盟出价";
        public const string s_planStatus = "推广计划状态";
        public const string s_planMobilePriceRatio = "移动出价比例";
        public const string s_adGroupId = "推广组ID";
        public const string s_adGroupname = "推广组名称";
        public const string s_adGroupprice = "推广组出价";
        public const string s_phonePrice = "移动出价";
        public const string s_parentPause = "推广组暂停";
        public const string s_adGroupStatus = "推广组状态";
        public const string s_adCreativeId = "创意ID";
        public const string s_title = "标题";
        public const string s_description = "描述1";
        public const string s_description2 = "描述2";
        public const string s_visitUrl = "访问URL";
        public const string s_showUrl = "显示URL";
        public const string s_mobileVisitUrl = "移动访问URL";
        public const string s_mobileShowUrl = "移动显示URL";
        public const string s_adCreativePause = "创意暂停";
        public const string s_adCreativeStatus = "创意状态";
        public const string s_parentAdgroupId = "推广组ID";
        public const string s_keywordid = "关键词ID";
        public const string s_keyword = "关键词";
        public const string s_keyMatchType = "匹配方式";
        public const string s_keyPrice = "关键词出价";
        public const string s_keyVisitUrl = "关键词访问URL";
        public const string s_keyPause = "关键词暂停";
        public const string s_keyStatus = "关键词状态";
        public const string s_pcQuality = "PC质量度";
        public const string s_mobileQuality = "移动质量度";
        public const string s_keyAccountId = "账户ID";
        #endregion

        #region 提示与日志
        public const string s_accountDeleteFailure = "保存账户信息失败";
        public const string s_adGroupInsertFailure = "保存推广组失败";
        public const string s_adGroupRecodrError = "推广组文件没有表头";
        public const string s_allRegionCode = "1";
        public const string s_allRegionDefault = "1";
        public const string s_cannotOpenPlanCsv = "读取推广计划默认地域失败";
        public const string s_csvParseError = "CSV文件解析错误";
        public const string s_customFormParamError = "下载文件失败";
        public const string s_deleteDBFailure = "删除本地历史数据失败";
        public const string s_downFileFailure = "下载文件失败";
        public const string s_downFileIdFailure = "查询下载文件状态失败";
        public const string s_getFileIdFailure = "获取下载文件ID失败";
        public const string s_getUnZipAccountFileFailure = "下载或解压账户文件失败";
        public const string s_ideaInsertFailure = "保存创意失败";
        public const string s_ideaRecodrError = "创意文件没有表头";
        public const string s_keywordRecodrError = "关键词文件没有表头";
        public const string s_netOfDownFailure = "网络下载失败";
        public const string s_netOfDownSucess = "网络下载异常，状态：";
        public const string s_netOfDownSucessWebException = "，信息：";
        public const string s_notSetDownLoadCallbackMethod = "没有设置下载回调方法";
        public const string s_planInsertFailure = "保存推广计划失败";
        public const string s_planRecodrError = "推广计划文件没有表头";
        public const string s_rollBackTransactionError2 = "回滚事务失败";
        public const string s_saveIdeaFailure = "保存创意失败";
        public const string s_saveKeywordFailure = "保存关键词失败";
        public const string s_savedDownLoadDataFailure = "保存下载数据失败";
        public const string s_unGzipError = "解压文件失败";
        public const string s_unkownError = "未知错误";
        #endregion
    }
}
