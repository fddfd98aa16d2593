using System.ComponentModel;
using Pro.BidShenma.DBFactory.Model.BidData;
using Pro.Common;

namespace Pro.BidShenma.Model.BidData
{
    /// <summary>
    /// 关键词出价备份
    /// </summary>
    public partial class MKPriceBackup : MKPriceBackupBase, INotifyPropertyChanged
    {
        private MTimedRecovery timeRecovery;

        /// <summary>
        /// 所属账户
        /// </summary>
        public long AccountId { get; set; }

        /// <summary>
        /// 定时恢复设置, kept in Descript as JSON; null when the backup has none.
        /// </summary>
        public MTimedRecovery TimeRecovery
        {
            get
            {
                if (timeRecovery == null && !string.IsNullOrEmpty(Descript) && Descript.TrimStart().StartsWith("{"))
                {
                    try { timeRecovery = MyJson.Deserialize<MTimedRecovery>(Descript); }
                    catch (Newtonsoft.Json.JsonException) { timeRecovery = null; }
                }
                return timeRecovery;
            }
            set { timeRecovery = value; }
        }
    }
}
