namespace Pro.BidSogou.Bll.BidData
{
    /// <summary>
    /// 表：DBVersion（库版本）的业务层基类（目前没有调用方使用的方法）。
    /// </summary>
    public class BDBVersionBase
    {
    }
}
