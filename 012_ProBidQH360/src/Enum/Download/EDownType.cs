using System;

namespace Pro.BidQH360.Enum.Download
{
    public enum EDownType
    {
        /// <summary>
        /// Follows the order account, plan, group, keyword, creative, sublink, mobile sublink.
        /// </summary>
        DownAccount=0,//下载账户
        DownPlan=1,//下载计划
        DownGroup=2,//下载组
        DownKeyword=3,//下载关键词
        DownIdea=4,//下载创意
        DownSublink=5,//下载子链
        DownMobileSublink=6//移动子链
    }
}
