namespace Pro.BidQH360.Client.ExControls.UserControls.Filter
{
    /// <summary>
    /// 列表上方的筛选条：程序的筛选条（MelriRio.FilterControl），放在客户端的筛选命名空间下供窗口使用。
    /// </summary>
    public class FilterControl : MelriRio.FilterControl
    {
    }

    /// <summary>
    /// 筛选条上的一个列筛选：程序的筛选标签（MelriRio.FilterLabel），FilterColumn 为所筛选的列。
    /// </summary>
    public class FilterLabel : MelriRio.FilterLabel
    {
    }
}
