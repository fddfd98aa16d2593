using Pro.Common;

namespace Pro.BidSogou.BidManager.Enum
{
    /// <summary>
    /// 数据备份状态编码
    /// </summary>
    public enum EBackupStatus
    {
        /// <summary>
        /// 无
        /// </summary>
        [AttachBinderData("无")]
        None,
        /// <summary>
        /// 上传中
        /// </summary>
        [AttachBinderData("上传中")]
        Upload,
        /// <summary>
        /// 下载中
        /// </summary>
        [AttachBinderData("下载中")]
        Download,
        /// <summary>
        /// 已同步
        /// </summary>
        [AttachBinderData("已同步")]
        Sync,
        /// <summary>
        /// 开始下载
        /// </summary>
        [AttachBinderData("开始下载")]
        StartDownload,
        /// <summary>
        /// 下载完成
        /// </summary>
        [AttachBinderData("下载完成")]
        DownloadComplete,
        /// <summary>
        /// 开始解压
        /// </summary>
        [AttachBinderData("开始解压")]
        StartUnZip,
        /// <summary>
        /// 解压完成
        /// </summary>
        [AttachBinderData("解压完成")]
        UnZipComplete,
        /// <summary>
        /// 开始解析数据
        /// </summary>
        [AttachBinderData("开始解析数据")]
        StartAnalysisData,
        /// <summary>
        /// 解析数据完成
        /// </summary>
        [AttachBinderData("解析数据完成")]
        AnalysisDataComplete,
        /// <summary>
        /// 开始更新数据
        /// </summary>
        [AttachBinderData("开始更新数据")]
        StartUpdateData,
        /// <summary>
        /// 更新数据
        /// </summary>
        [AttachBinderData("更新数据")]
        UpdateData,
        /// <summary>
        /// 更新数据完成
        /// </summary>
        [AttachBinderData("更新数据完成")]
        UpdateDataComplete,
        /// <summary>
        /// 全部完成
        /// </summary>
        [AttachBinderData("全部完成")]
        Finish,
        /// <summary>
        /// 取消
        /// </summary>
        [AttachBinderData("取消")]
        Cancel,
        /// <summary>
        /// 失败
        /// </summary>
        [AttachBinderData("失败")]
        Failed,
        /// <summary>
        /// 未同步
        /// </summary>
        [AttachBinderData("未同步")]
        NoSync
    }
}
