namespace Pro.BidQH360.AccountManager.Backup
{
    /// <summary>
    /// 备份的取消标记
    /// </summary>
    public class MCancel
    {
        /// <summary>
        /// 备份是否取消
        /// </summary>
        public bool IsCancel { get; set; }
    }
}
