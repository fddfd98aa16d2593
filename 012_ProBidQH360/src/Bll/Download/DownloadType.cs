namespace Pro.BidQH360.Bll.Download
{
    public enum DownloadType
    {
        /// <summary>
        /// Numbered by position from Plan = 0; None is last, so new kinds must go before it to keep
        /// None after all real ones.
        /// </summary>
        Plan,//计划
        Group,//组
        GroupNegativeWord,//组否定
        PlanNegativeWord,//计划否定
        Idea,//创意
        Keyword,//关键词
        Sublink,//PC子链
        MobileSublink,//移动子链
        Image,//pc图片
        MobileImage,//移动图片
        Phone,//电话
        None//无

    }
}
