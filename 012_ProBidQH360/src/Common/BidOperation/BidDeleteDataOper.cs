using System;
using System.IO;
using System.Threading;
using Pro.Bidding.SQLite;
using Pro.BidQH360.DBFactory;

namespace Pro.BidQH360.Common.BidOperation
{
    /// <summary>
    /// 删除本地数据：删掉账户时它的竞价库，启动时临时目录中的旧文件。
    /// </summary>
    public static class BidDeleteDataOper
    {
        /// <summary>临时文件保留的天数。</summary>
        public static int TempKeepDays = 7;

        /// <summary>在后台删除账户的竞价库（关闭它的连接后删文件）。</summary>
        public static void AsyDeleteAccount(long accountId)
        {
            ThreadPool.QueueUserWorkItem(o =>
            {
                try
                {
                    ManagerConnection.DeletaDataBase(BidDBFactory.GetBidDBKey(accountId));
                }
                catch (Exception ex)
                {
                    BidQH360Log.Common.Print.Error("删除账户数据出错：" + accountId, ex);
                }
            });
        }

        /// <summary>在后台删除临时目录中超过 TempKeepDays 天的文件。</summary>
        public static void AsyDeleteCache()
        {
            ThreadPool.QueueUserWorkItem(o =>
            {
                try
                {
                    string dir = Pro.Bidding.ManagerFile.CurrentUserTempPathBase;
                    if (!Directory.Exists(dir)) return;
                    foreach (string file in Directory.GetFiles(dir, "*", SearchOption.AllDirectories))
                    {
                        if (File.GetLastWriteTime(file) < DateTime.Now.AddDays(-TempKeepDays)) File.Delete(file);
                    }
                }
                catch (Exception ex)
                {
                    BidQH360Log.Common.Print.Error("清理临时文件出错", ex);
                }
            });
        }
    }
}
