using System;
using System.Collections.Generic;
using Pro.BidShenma.BidManager.Enum;
using Pro.BidShenma.Bll.BidData;
using Pro.BidShenma.Model.BidData;
using Pro.BidShenma.Model.BidData.ColumnName;
using Pro.Common;
using Pro.Common.Tools;

namespace KeywordBidSync
{
    internal partial class BidPriceUpdater
    {
        /// <summary>
        /// Fills the shared cache with the selected keywords' prices, only when it is empty (the
        /// constructor clears it). A repeated KeywordID keeps the last row read.
        /// </summary>
        private void LoadKeywordCache()
        {
            if (keywordCache.Count <= 0)
            {
                List<MBidKeyword> list = BBidKeyword.GetList(dbKey, keywordIds, EBidKeyword.KeywordID, EBidKeyword.MobilePrice, EBidKeyword.InitMobilePrice);
                foreach (MBidKeyword keyword in list)
                {
                    keywordCache[keyword.KeywordID] = keyword;
                }
            }
        }

        /// <summary>
        /// 价格备份（历史价格）：把选中关键词当前的出价存为一份本地的出价备份，备份名为创建时间；
        /// a 为空时新建备份 id。没有可备份的关键词或写入失败为 false。
        /// </summary>
        private bool CreatePriceBackup(string a)
        {
            DateTime now = DateTime.Now;
            string name = now.ToString("yyyy-MM-dd HH:mm:ss");
            MKPriceBackup backup = new MKPriceBackup
            {
                Backupuuid = string.IsNullOrEmpty(a) ? MyTools.NewGuid() : a,
                BackupName = name,
                Pinyin = PinYinConverter.GetFirst(name),
                Descript = string.Empty,
                BackupStatus = EBackupStatus.None,
                CreateTime = now,
                UpdateTime = now
            };
            List<MKPriceBackupDetail> details = BKPriceBackup.GetTempBackupDetails(dbKey, backup, keywordIds);
            if (details.Count <= 0) return false;
            return BKPriceBackupBase.Insert(dbKey, backup) && BKPriceBackupDetailBase.Insert(dbKey, details);
        }
    }
}
