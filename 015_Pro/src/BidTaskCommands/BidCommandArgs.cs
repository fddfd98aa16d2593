namespace BidTaskCommands
{
    /// <summary>
    /// 关键词价格任务的种类。
    /// </summary>
    public static class BidModuleCode
    {
        public enum BidTaskKind
        {
            None = 0,
            /// <summary>统一出价</summary>
            FixedPrice = 1,
            /// <summary>按比例调价</summary>
            Percent = 2,
            /// <summary>按金额调价</summary>
            Amount = 3,
            /// <summary>恢复初始价格</summary>
            InitialPrice = 4,
            /// <summary>恢复备份价格</summary>
            BackupPrice = 5,
            /// <summary>创建价格备份</summary>
            PriceBackup = 6,
            /// <summary>下载关键词价格</summary>
            DownloadKeywordPrice = 7
        }
    }

    /// <summary>
    /// 一次关键词价格任务的参数：种类、数值（价格、比例或金额）、上下限、方向（0 加价，1 降价，BidPriceUpdater 这样读）与备份 id。
    /// </summary>
    public class BidCommandArgs
    {
        private BidModuleCode.BidTaskKind kind = BidModuleCode.BidTaskKind.None;
        private double value;
        private double limit;
        private int direction = 0;

        public string backupuuid = string.Empty;

        public void SetTaskKind(BidModuleCode.BidTaskKind taskKind)
        {
            kind = taskKind;
        }

        public void SetValue(double taskValue, double taskLimit = 0, int taskDirection = 0)
        {
            value = taskValue;
            limit = taskLimit;
            direction = taskDirection;
        }

        /// <summary>任务种类</summary>
        public BidModuleCode.BidTaskKind GetTaskKind()
        {
            return kind;
        }

        /// <summary>价格、比例或金额</summary>
        public double GetValue()
        {
            return value;
        }

        /// <summary>调价的上限（加价）或下限（降价）</summary>
        public double GetLimit()
        {
            return limit;
        }

        /// <summary>方向：0 加价，1 降价</summary>
        public int GetDirection()
        {
            return direction;
        }
    }
}
