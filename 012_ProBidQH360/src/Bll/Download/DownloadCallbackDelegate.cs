using Jwsem.qh360api.Common;
using Pro.BidQH360.Model;

namespace Pro.BidQH360.Bll.Download
{
    /// <summary>
    /// 异步API委托方法
    /// </summary>
    public delegate void AsyncDownCallbackMethod(Jwsem.qh360api.Common.APIResultBase aMyResHeader, AsyncDownEventArgs aResult);
}
