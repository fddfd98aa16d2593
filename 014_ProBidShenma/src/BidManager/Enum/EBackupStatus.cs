/*
 * Lists the stages of uploading, downloading, unzipping, parsing and updating a backup, plus the
 * states of loading a backup list. Each original member carries a Chinese display label through
 * AttachBinderData. Many alias names share an original member's value.
 */
using System;
using Pro.Common;

namespace Pro.BidShenma.BidManager.Enum
{
    public enum EBackupStatus
    {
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
        NoSync,
        // The names the bid client's backup screens use for the same states.
        Doing = UpdateData,
        /// <summary>
        /// Each alias takes the value of the member it names; for example, DoFinish is 13, like
        /// Finish. Aliases carry no label of their own, and a stored or compared value cannot tell
        /// an alias from its original.
        /// </summary>
        DoFinish = Finish,
        Downloading = Download,
        下载中 = Download,
        CanSync = Sync,
        下载成功 = Sync,
        同步 = Sync,
        Manage = Sync,
        上传 = Upload,
        BackingUp = Upload,
        Saving = Upload,
        EBackupStatus_生成中 = Upload,
        正在进行 = Upload,
        下载 = Download,
        NotSync = NoSync,
        NotDo = None,
        No = None,
        无 = None,
        Detaulst = None,
        NotBackup = None,
        /// <summary>
        /// Timeout is not a stage of its own. It has Failed's value 15, so it cannot be told apart
        /// from Failed.
        /// </summary>
        Fail = Failed,
        Timeout = Failed,
        // The states of loading a backup list.
        [AttachBinderData("查询中")]
        Querying = 20,
        /// <summary>
        /// QueryNoData and Query follow Querying at 20 as 21 and 22. This keeps them apart from the
        /// backup stages, which end at NoSync with 16.
        /// </summary>
        [AttachBinderData("没有备份")]
        QueryNoData = 21,
        [AttachBinderData("查询完成")]
        Query = 22
    }
}
