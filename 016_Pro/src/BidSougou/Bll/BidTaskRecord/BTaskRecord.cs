namespace Pro.BidSogou.Bll.BidTaskRecord
{
    /// <summary>
    /// 业务逻辑层
    /// </summary>
    public class BTaskRecord : BTaskRecordBase
    {
        #region 构造,析构
        /// <summary>
        /// 构造
        /// </summary>
        public BTaskRecord() : base()
        {

        }
        #endregion
    }
}
