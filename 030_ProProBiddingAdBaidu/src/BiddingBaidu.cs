using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Pro.API;
using Pro.API.Baidu;
using Pro.Bll;
using Pro.ProjectInterfaces;

namespace Pro.ProBiddingAd.Baidu
{
    /// <summary>
    /// 百度竞价的运行状态：正在运行的竞价线程（按任务 uuid）
    /// </summary>
    public static class BiddingBaiduManager
    {
        public static Dictionary<string, Thread> DicMThreads = new Dictionary<string, Thread>();
    }

    /// <summary>
    /// 百度竞价实例用到的账户
    /// </summary>
    public static class BiddingBaiduInstance
    {
        /// <summary>
        /// 已登录百度账户（BaiduGlobal.CurrentUserList）的 API 登录头；账户未登录时为 null
        /// </summary>
        public static BaiduAuthHeader getAuthHeader(long accountId)
        {
            ISettingItem item;
            lock (BaiduGlobal.CurrentUserList)
            {
                item = BaiduGlobal.CurrentUserList.FirstOrDefault(a => a.AccountID == accountId.ToString());
            }
            if (item == null)
            {
                return null;
            }
            return new BaiduAuthHeader()
            {
                Username = item.AccountName,
                Password = item.AccountPassword,
                Token = string.IsNullOrEmpty(item.AccessToken) ? TokenLibrary.BaiduToken : item.AccessToken,
                Target = string.Empty,
                AccessToken = string.Empty
            };
        }
    }
}
