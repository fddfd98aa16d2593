/*
 * Shapes a download callback that takes an ApiResult and an AsyncDownEventArgs and returns
 * nothing.
 */
namespace Pro.BidSogou.Bll.Download
{
    public delegate void AsyncDownCallbackMethod(Jwsem.sogouapi.Common.ApiResult aMyResHeader, Model.AsyncDownEventArgs aResult);
}
