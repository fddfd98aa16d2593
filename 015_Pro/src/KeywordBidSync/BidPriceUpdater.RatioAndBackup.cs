using System;
using System.Collections.Generic;
using System.Linq;
using Jw.SDK.Feed.Huichuan.Model;
using Pro.Bidding.Common;
using Pro.BidShenma.BidManager.Enum;
using Pro.BidShenma.Bll.BidData;
using Pro.BidShenma.Model.BidData;
using Pro.BidShenma.Model.BidData.ColumnName;
using Pro.Common;
using Pro.Common.Tools;
using ShenmaEnum = Pro.Model.Enum.ShenmaEnum;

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
        /// 出价系数（SyncTaskRunner）：所选关键词按系数类型 ratioType 出价，进度报到 command：默认为下载时的出价（InitMobilePrice），
        /// 固定为 ratio，按比例为下载时的出价 × ratio（两位小数，四舍五入）；照常发往平台并存入本地。
        /// </summary>
        internal bool SetPriceRatio(TaskCommand command, ShenmaEnum.PriceRatioType ratioType, double ratio)
        {
            taskCommand = command;
            LoadKeywordCache();
            return UpdateKeywordPrices(dbKey, keywordCache.Values.Select(k => new KeywordEdit { KeywordId = k.KeywordID,
                Price = ratioType == ShenmaEnum.PriceRatioType.FixedPrice ? ratio : ratioType == ShenmaEnum.PriceRatioType.Radio ? (double)Math.Round((decimal)k.InitMobilePrice * (decimal)ratio, 2, MidpointRounding.AwayFromZero) : k.InitMobilePrice }).ToList(), keywordCache);
        }

        /// <summary>
        /// 价格备份（历史价格）：把选中关键词当前的出价存为一份本地的出价备份，备份名为创建时间；
        /// backupId 为空时新建备份 id。没有可备份的关键词或写入失败为 false。
        /// </summary>
        private bool CreatePriceBackup(string backupId)
        {
            DateTime now = DateTime.Now;
            string name = now.ToString("yyyy-MM-dd HH:mm:ss");
            MKPriceBackup backup = new MKPriceBackup
            {
                Backupuuid = string.IsNullOrEmpty(backupId) ? MyTools.NewGuid() : backupId,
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
