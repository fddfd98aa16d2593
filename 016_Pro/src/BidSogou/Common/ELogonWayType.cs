namespace Pro.BidSogou.Common
{
    /// <summary>
    /// 程序的登录方式（AppGlobal.LogonWayType）；目前只有缺省值 0，没有别的取值被用到。
    /// </summary>
    public enum ELogonWayType
    {
    }
}
