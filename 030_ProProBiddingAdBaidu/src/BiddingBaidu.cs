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
}
