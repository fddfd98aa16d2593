using System;

namespace Pro.BidQH360.Enum.Download
{
    public enum EAccountDownState
    {
        /// <summary>
        /// Values 3 to 12 tell which step of a download failed; 1 is success and 13 cancellation.
        /// </summary>
        NotStart = 0,//尚未开始
        DownSuccess = 1,//下载成功
        DownFailure = 2,//下载失败
        GetFileIDFailure=3,//获取文件ID失败
        GetFileStatusFailure=4,//获取文件状态失败
        GetDownFilePathFailure=5,//获取文件下载路径失败
        DownAccountFailure = 6,//下载账户失败
        DownPlanFailure=7,//下载账户计划失败
        DownGroupFailure=8,//下载计划组失败
        DownKeywordFailure=9,//下载组关键词失败
        DownIdeaFailure=10,//下载组创意失败
        DownSublinkFailure=11,//下载PC子链失败
        DownMobileSublinkFailure=12,//下载移动子链失败
        DownCancel = 13,//取消

    }
}
