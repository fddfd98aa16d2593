using System;
using System.IO;
using Pro.Bidding;
using Pro.BidShenma.Common;
using Pro.BidShenma.DBFactory.Model.Config;
using Pro.Common;

namespace Pro.Bll.ProConfig.BidShenma
{
    /// <summary>
    /// 竞价神码的竞价系统设置。
    /// </summary>
    public class MBidSystemConfig
    {
        /// <summary>
        /// 出价低于（或等于）这个价的关键词记为出价过低。
        /// </summary>
        public decimal LowerPrice { get; set; } = 0.3m;

        /// <summary>
        /// 出价高于这个价时预警（0：不预警）。
        /// </summary>
        public decimal AlarmPrice { get; set; }

        /// <summary>
        /// 预警价的来源：-1 不预警，0 最高出价加三成，1 用设定的预警价，2 最高出价，3 由规则自己定。
        /// </summary>
        public int BidAlarm { get; set; } = -1;

        public int BidAlarmType { get; set; }

        /// <summary>
        /// 哪些出价失败要预警。
        /// </summary>
        public AlarmSettings AlarmSetting { get; set; } = new AlarmSettings();

        /// <summary>
        /// 逐步出价的间隔（秒）。
        /// </summary>
        public int StepInterval { get; set; } = 5;

        /// <summary>
        /// 改价步长达到 10 以上时，两次改价之间等待的秒数。
        /// </summary>
        public int PriceInterval { get; set; } = 5;
    }

    /// <summary>
    /// 竞价系统设置：以 JSON 存在登录用户的数据目录中。
    /// </summary>
    public class BidSystemSetConfig
    {
        private static readonly object sync = new object();
        private static MBidSystemConfig config;

        private static string FilePath
        {
            get { return Path.Combine(ManagerFile.CurrentUserDataPath, "BidShenma", "BidSystemSet.json"); }
        }

        /// <summary>
        /// 用户的设置（第一次用到时读出；没有保存过时为默认值）。
        /// </summary>
        public static MBidSystemConfig MBidSystemConfig
        {
            get
            {
                lock (sync)
                {
                    if (config == null)
                    {
                        try
                        {
                            if (File.Exists(FilePath)) config = MyJson.Deserialize<MBidSystemConfig>(File.ReadAllText(FilePath));
                        }
                        catch (Exception ex)
                        {
                            BidShenmaLog.Common.Print.Error("读取竞价系统设置失败", ex);
                        }
                        if (config == null) config = new MBidSystemConfig();
                    }
                    return config;
                }
            }
        }

        /// <summary>
        /// 保存设置并以它为当前设置。
        /// </summary>
        public static bool Update(MBidSystemConfig value)
        {
            if (value == null) return false;
            lock (sync)
            {
                try
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
                    File.WriteAllText(FilePath, MyJson.SerializeObject(value));
                    config = value;
                    return true;
                }
                catch (Exception ex)
                {
                    BidShenmaLog.Common.Print.Error("保存竞价系统设置失败", ex);
                    return false;
                }
            }
        }
    }
}
