/*
 * Keeps a process-wide cache of string pairs for region IP data, fetched through
 * SoftService.getDJRegionIP and mirrored to an encrypted local ini file. The static constructor
 * starts a one-shot timer whose callback reads the file, queries the service with the cached
 * version and replaces the dictionary when the reply carries data. Every run re-arms the timer for
 * an hour, whether it succeeds or fails. DicRegionIpdata refreshes on demand when the cache is
 * empty.
 */
using BidQH360Log = Pro.BidQH360.Common.BidQH360Log.BidQH360;
using Jwsem.MainSDK.V2;
using Jwsem.MainSDK.V2.Api;
using Jwsem.MainSDK.V2.MyModels.Soft;
using Jwsem.MainSDK.V2.Util;
using Pro.Common;
using Pro.Common.FileHelper;
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Threading;

namespace Pro.BidQH360.Platform
{
    /// <summary>
    /// 地区IP数据管理器，这个对象地区总预览排名
    /// </summary>
    public class RegionIpdataManager
    {
        /// <summary>
        /// 缓存更新地区IP时间版本
        /// </summary>
        static string strCatVersion = "2018-09-27 00:00:00";

        /// <summary>
        /// 缓存地区IP数据
        /// </summary>
        static ConcurrentDictionary<string, string> dicRegionIpdata = new ConcurrentDictionary<string, string>();

        /// <summary>
        /// 刷新缓存使用的定时器
        /// </summary>
        static Timer timer = null;


        /// <summary>
        /// Runs once before the class is first used; a due time of 0 with an infinite period makes
        /// the timer fire once right away, and each callback schedules the next run.
        /// </summary>
        static RegionIpdataManager()
        {
            if (timer == null)
                timer = new Timer(RefreshRegionDataCache, string.Empty, 0, Timeout.Infinite);
        }

        /// <summary>
        /// 读取数据库，定时刷新地区IP数据缓存
        /// </summary>
        /// <param name="objStrVersion"></param>
        private static void RefreshRegionDataCache(object objStrVersion)
        {
            try
            {
                // The timer always passes string.Empty, so every scheduled run reloads the local
                // file before asking the service; only the call from DicRegionIpdata passes the
                // cached version and skips the file.
                string strV = objStrVersion as string;
                if (string.IsNullOrEmpty(strV))
                {
                    ReadLocalRegionIpData();
                    strV = strCatVersion;
                }

                QHRegionIPDataReq request = new QHRegionIPDataReq();
                request.vs = strV;
                SoftService api = new SoftService();
                Result<QHRegionIPData> tmpResult = api.getDJRegionIP(request);
                if (tmpResult.status != JwStatusCode.OK)
                {
                    if (tmpResult.head != null)
                        BidQH360Log.Print.Error("刷新地区IP缓存网络错误，原因" + tmpResult.head.des);
                }
                if (tmpResult.body.rd != null)
                {
                    // A new dictionary replaces the old reference instead of being edited, so a
                    // caller that already holds the old instance keeps reading it unchanged.
                    RegionIpdataManager.dicRegionIpdata = new ConcurrentDictionary<string, string>(tmpResult.body.rd);
                    strCatVersion = tmpResult.body.vs;
                    // The disk write runs on a background thread so the callback returns without
                    // waiting on file I/O, and the thread does not keep the process alive.
                    System.Threading.Thread tmpThread = new Thread(new ParameterizedThreadStart(WriteLocalRegionIpData));
                    tmpThread.IsBackground = true;
                    tmpThread.Start(tmpResult.body);
                }
            }
            catch (Exception ex)
            {
                BidQH360Log.Print.Error("刷新地区IP缓存网络错误，原因", ex);
            }
            finally
            {
                // Re-arming in finally keeps the cycle going after an exception; 3600 * 1000 ms is
                // one hour, and Timeout.Infinite makes each run a single shot.
                timer.Change(3600 * 1000, Timeout.Infinite);//最少一小时从远程数据更新一次IP地区数据
            }
        }

        /// <summary>
        /// 写本地文件
        /// </summary>
        /// <param name="objRegionIPData"></param>
        private static void WriteLocalRegionIpData(object objRegionIPData)
        {
            try
            {
                QHRegionIPData objRegionIPData2 = objRegionIPData as QHRegionIPData;                
                //保存地区数据

                //变更存储介质为：{BASEDIR}/Data/BidRegion.ini
                var filePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "BidRegion.ini");

                //文件不存在则为创建
                if (!File.Exists(filePath))
                {
                    // File.Create returns an open stream, and disposing it closes the new empty
                    // file before the ini helper writes to it.
                    File.Create(filePath).Dispose();
                }
                // The data is stored as encrypted JSON under section REGION, key ITEM, and
                // ReadLocalRegionIpData reverses these steps.
                string str2 = MyJson.SerializeObject(objRegionIPData2);
                str2 = MyEncryptor.Local.MyEncryption(str2);
                IniFileHelper ini = new IniFileHelper(filePath);        //ini配置文件地址
                ini.WriteString("REGION","ITEM",str2);
            }
            catch (Exception ex)
            {
                BidQH360Log.Print.Error("写本版文件地区IP数据操作异常", ex);
            }
        }

        /// <summary>
        /// 读取本地零食文件
        /// </summary>
        private static void ReadLocalRegionIpData()
        {
            try
            {

                var filePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "BidRegion.ini");
                if (File.Exists(filePath))
                {
                    IniFileHelper ini = new IniFileHelper(filePath);        //ini配置文件地址
                    string temp = ini.ReadString("REGION", "ITEM", string.Empty);
                    if (!string.IsNullOrEmpty(temp))
                    {
                        temp = MyEncryptor.Local.MyDecryption(temp);
                        if (!string.IsNullOrEmpty(temp))
                        {
                            Jwsem.MainSDK.V2.MyModels.Soft.QHRegionIPData tmpRegionItem = MyJson.Deserialize<Jwsem.MainSDK.V2.MyModels.Soft.QHRegionIPData>(temp);
                            if (tmpRegionItem != null)
                            {
                                strCatVersion = tmpRegionItem.vs;
                                dicRegionIpdata = new ConcurrentDictionary<string, string>(tmpRegionItem.rd);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                BidQH360Log.Print.Error("读取本地文件地区IP数据操作异常", ex);
            }

        }

        /// <summary>
        /// 每1小时或服务器返回最新的版本号就进行一次更新
        /// </summary>
        public static ConcurrentDictionary<string, string> DicRegionIpdata
        {
            get
            {
                // A null or empty cache is refilled synchronously on the caller's thread; that
                // refresh also re-arms the timer, which pushes the next scheduled run an hour
                // later.
                if (dicRegionIpdata == null || dicRegionIpdata.Count <= 0)
                {
                    RefreshRegionDataCache(strCatVersion);
                }

                return RegionIpdataManager.dicRegionIpdata;
            }
            set
            {
                if (value != RegionIpdataManager.dicRegionIpdata)
                    RegionIpdataManager.dicRegionIpdata = value;
            }
        }
    }
}
