/*
 * Backup and restore progress states with values 0 to 20, each with a display label through
 * AttachBinderData. The members after loadFolderUUIDsFail_ForUpload are aliases that reuse earlier
 * values, so they add no new states.
 */
using Pro.Common;
using System;

namespace Pro.BidQH360.BidManager.Enum
{
    /// <summary>
    /// 备份状态
    /// </summary>
    public enum EBackupStatus
    {
        [AttachBinderData("无")]
        None = 0,

        [AttachBinderData("上传中")]
        Upload = 1,

        [AttachBinderData("下载中")]
        Download = 2,

        [AttachBinderData("已同步")]
        Sync = 3,

        [AttachBinderData("开始下载")]
        StartDownload = 4,

        [AttachBinderData("下载完成")]
        DownloadComplete = 5,

        [AttachBinderData("开始解压")]
        StartUnZip = 6,

        [AttachBinderData("解压完成")]
        UnZipComplete = 7,

        [AttachBinderData("开始解析数据")]
        StartAnalysisData = 8,

        [AttachBinderData("解析数据完成")]
        AnalysisDataComplete = 9,

        [AttachBinderData("开始更新数据")]
        StartUpdateData = 10,

        [AttachBinderData("更新数据")]
        UpdateData = 11,

        [AttachBinderData("更新数据完成")]
        UpdateDataComplete = 12,

        [AttachBinderData("全部完成")]
        Finish = 13,

        [AttachBinderData("取消")]
        Cancel = 14,

        [AttachBinderData("失败")]
        Failed = 15,

        [AttachBinderData("未同步")]
        NoSync = 16,

        // The names the bid client's backup screens (013) use for the same states.
        [AttachBinderData("本地")]
        Local = 17,
        [AttachBinderData("加载中")]
        Loading = 18,
        /// <summary>
        /// This member and the next share one label but differ in value, 19 against 20, so tell
        /// them apart by value, not by text.
        /// </summary>
        [AttachBinderData("加载文件夹失败")]
        loadFolderUUIDsFail = 19,
        [AttachBinderData("加载文件夹失败")]
        loadFolderUUIDsFail_ForUpload = 20,
        /// <summary>
        /// Each alias from here on holds the same number as its target. For example FSyncLocal,
        /// StatusLocal and Backuped are all 17 like Local, so one switch cannot list both an alias
        /// and its target. Turning the value back into a name may give any of them.
        /// </summary>
        FSyncLocal = Local,
        StatusLocal = Local,
        Backuped = Local,
        FSyncSucessful = Sync,
        StatusYun = Sync,
        FAsyncCloud = Upload,
        BACKUPING = Upload,
        Backuping = Upload,
        Create = Upload,
        Generating = Upload,
        正在备份 = Upload,
        开始同步 = Upload,
        Downloading = Download,
        Normal = None,
        正常 = None,
        无操作 = None,
        BP_Empty = None,
        待备份 = NoSync,
        动态更新 = UpdateData,
        还原关键字 = StartUpdateData,
        还原关键字成功 = UpdateDataComplete,
        加载文件夹 = Loading,
        /// <summary>
        /// 已加载文件夹 maps to Finish, so a finished folder load reads as 13, and 网络故障 below reads as
        /// Failed, 15.
        /// </summary>
        已加载文件夹 = Finish,
        网络故障 = Failed,
    }
}
