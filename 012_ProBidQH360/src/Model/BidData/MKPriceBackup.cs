using System.Collections.Generic;
using Pro.BidQH360.DBFactory.Model.BidData;
using Pro.Common;

namespace Pro.BidQH360.Model.BidData
{
    /// <summary>
    /// 关键词出价备份
    /// </summary>
    public partial class MKPriceBackup : MKPriceBackupBase
    {
        /// <summary>
        /// The account whose database holds the backup (set when read).
        /// </summary>
        public long AccountId { get; set; }

        /// <summary>
        /// The keywords chosen for a new backup; null for a stored backup (its details are read from the store).
        /// </summary>
        public List<long> SelKeywordIds { get; set; }

        private MTimedRecovery timeRecovery;

        /// <summary>
        /// When to restore the backup by itself; kept as JSON in Descript.
        /// </summary>
        public MTimedRecovery TimeRecovery
        {
            get
            {
                if (timeRecovery == null && !string.IsNullOrEmpty(Descript))
                {
                    try { timeRecovery = MyJson.Deserialize<MTimedRecovery>(Descript); }
                    catch { timeRecovery = null; }
                }
                return timeRecovery;
            }
            set { timeRecovery = value; }
        }
    }
}
