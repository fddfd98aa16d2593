/*
 * Holds a single global system-settings object, stored as JSON in one config record under a fixed
 * Configuuid and kept in a static field after the first read. The property getter loads and parses
 * the record, and when the record is missing it caches a default object and inserts it as the
 * initial record. Read or parse failures also leave a default object cached, so callers always get
 * an object. Update writes the record but does not touch the cached field.
 */
using Pro.Bidding.SQLite;
using Pro.BidSogou.Common;
using Pro.BidSogou.DBFactory.Model.Config;
using Pro.BidSogou.Model.Config;
using Pro.Common;
using System;

namespace Pro.Bll.ProConfig.BidSougou
{
    public class BidSystemSetConfig
    {
        static BidSystemSetConfig()
        {
            _DBKey = new DBKey() { Type = DBType.搜狗, Key = string.Empty };
            _BidSystemSetInfoCache = null;
        }

        private static DBKey _DBKey;

        /// <summary>
        /// Null until the property is first read; after that the getter always returns this object
        /// without going back to the database.
        /// </summary>
        private static MBidSystemSet _BidSystemSetInfoCache;
        public static MBidSystemSet MBidSystemConfig
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                try
                {
                    if (_BidSystemSetInfoCache != null) return _BidSystemSetInfoCache;
                    MConfig mConfig = Pro.BidSogou.Bll.Config.BConfig.GetConfig(_DBKey, MBidSystemSet.Configuuid);
                    if (mConfig == null)
                    {
                        // With no stored record, a default object is cached and written as the
                        // first record; the insert result is not checked.
                        _BidSystemSetInfoCache = new MBidSystemSet();
                        Insert(_BidSystemSetInfoCache);//初始化插入一条空记录
                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(mConfig.Description))
                        {
                            // An empty Description leaves the cache null, so it falls through to
                            // the logged default below, just like a parse that returns null.
                            _BidSystemSetInfoCache = MyJson.Deserialize<MBidSystemSet>(mConfig.Description);
                        }
                        if (_BidSystemSetInfoCache == null)
                        {
                            BidSogouLog.Bll.Print.Error("读取配置文件出现错误：");
                            _BidSystemSetInfoCache = new MBidSystemSet();
                        }
                    }
                    return _BidSystemSetInfoCache;
                }
                catch (Exception e)
                {
                    BidSogouLog.Bll.Print.Error("BidSystemSetConfig Read错误：", e);
                    // Errors also cache a default, so later reads return it without trying the
                    // database again.
                    _BidSystemSetInfoCache = new MBidSystemSet();
                    return _BidSystemSetInfoCache;
                }
            }
        }


        ///<summary>
        /// 更新配置
        /// </summary>
        /// <param name="systemSet"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool Update(MBidSystemSet systemSet)
        {
            MConfig config = new MConfig();
            // The key is set through SetConfiguuid, and only Description and UpdateTime are filled
            // for the update.
            config.SetConfiguuid(MBidSystemSet.Configuuid);
            config.Description = MyJson.SerializeObject(systemSet);
            config.UpdateTime = DateTime.Now;
            bool res = Pro.BidSogou.Bll.Config.BConfig.Update(_DBKey, config);
            return res;
        }


        /// <summary>
        /// 新增原有配置
        /// </summary>
        /// <param name="bSysSet"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static bool Insert(MBidSystemSet bSysSet)
        {
            // Called by the getter on first use, with an empty parent, type 0 and empty value,
            // since only the JSON Description carries data.
            MConfig config = new MConfig();
            config.Configuuid = MBidSystemSet.Configuuid;
            config.Parentuuid = string.Empty;
            config.ItemType = 0;
            config.ItemValue = string.Empty;
            config.Description = MyJson.SerializeObject(bSysSet);
            config.UpdateTime = DateTime.Now;
            config.CreateTime = DateTime.Now;
            bool res = Pro.BidSogou.Bll.Config.BConfigBase.Insert(_DBKey, config);
            return res;
        }


    }
}
