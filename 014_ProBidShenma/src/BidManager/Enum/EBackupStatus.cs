using System;
using Pro.Common;

namespace Pro.BidShenma.BidManager.Enum
{
    /// <summary>
    /// Values are implicit from 0 in declaration order, so inserting a member shifts every later
    /// number; a stored number will then read back as a different status. The attribute text is the
    /// label shown in the UI.
    /// </summary>
    public enum EBackupStatus
    {
        /// <summary>
        /// Stages StartDownload through UpdateDataComplete follow the order of a cloud restore:
        /// download, unzip, parse, then update.
        /// </summary>
        [AttachBinderData("无")]
        None,
        [AttachBinderData("上传中")]
        Upload,
        [AttachBinderData("下载中")]
        Download,
        [AttachBinderData("已同步")]
        Sync,
        [AttachBinderData("开始下载")]
        StartDownload,
        [AttachBinderData("下载完成")]
        DownloadComplete,
        [AttachBinderData("开始解压")]
        StartUnZip,
        [AttachBinderData("解压完成")]
        UnZipComplete,
        [AttachBinderData("开始解析数据")]
        StartAnalysisData,
        [AttachBinderData("解析数据完成")]
        AnalysisDataComplete,
        [AttachBinderData("开始更新数据")]
        StartUpdateData,
        [AttachBinderData("更新数据")]
        UpdateData,
        [AttachBinderData("更新数据完成")]
        UpdateDataComplete,
        [AttachBinderData("全部完成")]
        Finish,
        [AttachBinderData("取消")]
        Cancel,
        [AttachBinderData("失败")]
        Failed,
        [AttachBinderData("未同步")]
        NoSync
    }
}
