/*
 * Folder entity extending MBidFolderBase with in-memory flags used by backup and sync flows. None
 * of these flags raise change notifications. IsSync is a nullable three-state value whose setter
 * records, in a separate flag exposed as IsIsSync, that it was assigned. Callers can clear that
 * flag to reset the tracking. GetNewFolderFlag builds a placeholder folder marked by a fixed uuid
 * and name. GetFolderRules parses the JSON in BiddingRules into MBidKeywordRules and reports
 * failure with a false return instead of an exception.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Newtonsoft.Json;
using log4net;
using Pro.BidSogou.Common;
using Pro.BidSogou.Model.BidData.ColumnName;
using Pro.BidSogou.Enum;

//****************************************************************************************************
//                       此代码是根据数据表自动生成的
//****************************************************************************************************

namespace Pro.BidSogou.Model.BidData
{
    public class MBidFolder : MBidFolderBase, INotifyPropertyChanged
    {
        #region Member Variables
        #endregion
        #region Public Properties
        public bool IsAdd { get; set; }
        public List<long> FolderDetails { get; set; }
        /// <summary>
        /// 获取修改结果的标志对象
        /// </summary>
        public static MBidFolder GetNewFolderFlag()
        {
            // Only Folderuuid and Name are set. Every other member keeps its constructor default,
            // including IsSync null and EOpera Default.
            var flag = new MBidFolder();
            flag.Folderuuid = "new_folder_flag";
            flag.Name = "我要加新";
            return flag;
        }
        /// <summary>
        /// 备份状态字段
        /// </summary>
        public Pro.BidSogou.BidManager.Enum.EBackupStatus BackupStatus { get; set; }
        /// <summary>
        /// 备份计划规则，之前未使用，此字段后续扩展用于识别是否同步创建计划规则
        /// <br />防止不必要创建分组规则导致端详情创建出现删除等问题
        /// </summary>
        private bool? _IsSync;
        public bool? IsSync { 
            get
            {
                return this._IsSync;
            }
            set
            {
                // The flag is raised before the value is stored, so assigning null or the value
                // already held still counts as assigned.
                _IsSyncChanged = true;
                this._IsSync = value;
            }
        }
        private bool _IsSyncChanged;
        /// <summary>
        /// Writable, so the assigned mark can be cleared or forced without touching IsSync itself.
        /// </summary>
        public bool IsIsSync
        {
            get{ return _IsSyncChanged;}
            set{ _IsSyncChanged = value;}
        }
        /// <summary>
        /// 操作记录日志修改类型，修改字段：规则还是其他
        /// </summary>
        public Pro.BidSogou.AccountManager.Enum.EBackupOpera EOpera { get; set; } = Pro.BidSogou.AccountManager.Enum.EBackupOpera.Default;
        /// <summary>
        /// 用于异步备份时同步修改分组规则
        /// </summary>
        public bool IsSyncRule { get; set; }
        /// <summary>
        /// 用于关键词合并时设置为合并，防止覆盖远程数据
        /// </summary>
        public bool IsMerge { get; set; } = false;
        #endregion
        #region Public Functions
        /// <summary>
        /// 从备份的账号切片解析出出价规则
        /// </summary>
        public bool GetFolderRules(out MBidKeywordRules folderRules)
        {
            folderRules = null;
            try
            {
                // Null or empty BiddingRules returns false and leaves folderRules null.
                // Whitespace-only text still reaches the deserializer. Any exception from
                // deserializing is logged below and also returns false.
                if (this.BiddingRules != null && this.BiddingRules != "")
                {
                    folderRules = Pro.Common.MyJson.Deserialize<MBidKeywordRules>(this.BiddingRules);
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch(Exception Err)
            {
                BidSogouLog.Bll.Print.Error("MBidFolder 出价规则解析错误",Err);
                return false;
            }
        }
        #endregion
        #region Constructors
        public MBidFolder()
        {
            // Starts with sync unknown and unmarked, so IsIsSync becomes true only after a later
            // IsSync assignment.
            _IsSync = null;
            _IsSyncChanged = false;
            EOpera = Pro.BidSogou.AccountManager.Enum.EBackupOpera.Default;
        }
        #endregion
    }
}
