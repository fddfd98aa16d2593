using System;
using System.IO;
using Pro.Bidding;
using Pro.BidQH360.Common;
using Pro.BidQH360.DBFactory.Model.Config;
using Pro.Common;

namespace Pro.Bll.ProConfig.BidQH360
{
    /// <summary>
    /// 竞价系统设置 of the 360 bid client.
    /// </summary>
    public class MBidSystemConfig
    {
        /// <summary>
        /// A running keyword priced at or under this is reported as priced low.
        /// </summary>
        public decimal LowerPrice { get; set; } = 0.3m;

        /// <summary>
        /// Price above which a bid raises an alarm (0: none).
        /// </summary>
        public decimal AlarmPrice { get; set; }

        /// <summary>
        /// How the alarm is given (EAlarmWay); -1 when the alarm is off.
        /// </summary>
        public int BidAlarm { get; set; } = -1;

        public int BidAlarmType { get; set; }

        /// <summary>
        /// Which bid failures raise an alarm.
        /// </summary>
        public AlarmSettings AlarmSetting { get; set; } = new AlarmSettings();

        /// <summary>
        /// Whether the bid task records are kept.
        /// </summary>
        public bool SaveHistoryRecord { get; set; } = true;
    }

    /// <summary>
    /// The settings, kept as JSON in the signed-in user's data folder.
    /// </summary>
    public class BidSystemSetConfig
    {
        private static readonly object sync = new object();
        private static MBidSystemConfig config;

        private static string FilePath
        {
            get { return Path.Combine(ManagerFile.CurrentUserDataPath, "BidQH360", "BidSystemSet.json"); }
        }

        /// <summary>
        /// The user's settings, read on first use (the defaults when none were saved).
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
                            BidQH360Log.Common.Print.Error("读取竞价系统设置失败", ex);
                        }
                        if (config == null) config = new MBidSystemConfig();
                    }
                    return config;
                }
            }
        }

        /// <summary>
        /// Saves the settings and makes them the current ones.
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
                    BidQH360Log.Common.Print.Error("保存竞价系统设置失败", ex);
                    return false;
                }
            }
        }
    }
}
