namespace Pro.BidShenma.Common
{
    /// <summary>
    /// 竞价客户端窗口的埋点点击编号（规则备份窗口；同一窗口的“同步”是 2004000）。
    /// </summary>
    public enum ClientClickPointV2 : long
    {
        BackupRule = 2003000
    }
}
