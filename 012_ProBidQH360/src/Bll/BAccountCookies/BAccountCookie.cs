/*
 * Loads and saves per-account cookies kept as config-detail rows in the bid SQLite database.
 * LoadCookieConfig first makes sure the shared header-index config row exists. It then builds the
 * cookie config for the given name and reads that config's detail rows. It fills Cookies with the
 * deserialized cookies whose lowercased names are in the allowed set, and drops all rows once any
 * row is seven or more days old. SaveCookie finds the row by config uuid and lowercased cookie
 * name, then inserts or updates it. mDBKey is shared by every database call, and mConfig caches
 * the header config once it is set.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Pro.BidQH360.Bll.Config;
using Pro.Bidding.SQLite;
using Pro.BidSqlite;
using Pro.BidQH360.Model.Config;
using Pro.BidQH360.Common;
using Pro.Common;

namespace Pro.BidQH360.Bll.BAccountCookies
{
    /// <summary>
    /// qh360 Cookies处理类
    /// </summary>
    internal class BAccountCookie
    {
        //数据库配置
        private static DBKey mDBKey = new DBKey() { Type = Pro.Bidding.SQLite.DBType.Bid投标, Key = string.Empty };
        //单一配置,默认从数据库读取,读取失败设置为null,后续不再查询
        private static MConfig mConfig = null;

        #region 基本方法

        /// <summary>
        /// 加载指定的信息
        /// </summary>
        /// <param name="configName">查询指定的设备</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static MAccountCookieConfig LoadCookieConfig(string configName)
        {
            // Any exception here is logged and turns into a null result, the same as a missing
            // file.
            try
            {
                //检查文件的存在
                if (!MAccountCookieConfig.IsExistsFile) return null;
                //获取全局设备
                AllAccountHeaderInitConfig();
                //生成本地信息
                MAccountCookieConfig cookieConfig = new MAccountCookieConfig(configName);
                //从数据中获取最新的配置信息
                List<MConfigDetails> Details = BConfigDetails.GetListByConfiguuid(mDBKey, cookieConfig.Configuuid);
                //如果获取的Count大于0
                if (Details != null && Details.Count > 0)
                {
                    // Clearing first means Cookies ends up holding only what the database rows
                    // supply, whatever the constructor put there.
                    cookieConfig.Cookies.Clear();
                    foreach (MConfigDetails m in Details)
                    {
                        //配置存在超过7天时,清除配置
                        long tick = (DateTime.Now - m.CreateTime).Ticks / 10000;
                        // Ticks / 10000 gives milliseconds and / 1000 gives seconds, so 8 days of
                        // age becomes 691200 seconds; Abs also treats a CreateTime in the future
                        // as age.
                        long deviceSecond = Math.Abs(tick) / 1000;
                        int second = 0;

                        // Parsing fails when the seconds exceed int.MaxValue, about 68 years; the
                        // expiry check is then skipped and the row is loaded.
                        if (int.TryParse(deviceSecond.ToString(), out second))
                        {
                            TimeSpan tt = new TimeSpan(0, 0, second);
                            // 604800 seconds gives Days = 7 and expires the config; 6 days 23
                            // hours gives Days = 6 and is kept.
                            if (Math.Abs(tt.Days) >= 7)
                            {
                                //当前配置已过期,清除配置
                                DeleteConfig(cookieConfig.Configuuid);
                                // Returns at once; cookies taken from earlier rows stay in the
                                // result, later rows are not read, and every row of this config is
                                // already deleted.
                                return cookieConfig;
                            }
                        }
                        //当前不允许操作这样的cookie,不需要加载
                        if (!MAccountCookieConfig.ConfigCookies.Contains(m.ItemValue.ToLower()))
                            continue;
                        // Description holds the JSON that Update_MConfigDetails or
                        // Insert_MConfigDetails wrote; the lowercased key matches the lowercasing
                        // used when saving.
                        MAccountCookie cookie = MyJson.Deserialize<MAccountCookie>(m.Description);
                        cookieConfig.Cookies[m.ItemValue.ToLower()] = cookie;
                    }
                }


                return cookieConfig;
            }
            catch (Exception ex)
            {
                BidQH360Log.Bll.Print.Error("加载Cookies异常", ex);
                return null;
            }
        }

        /// <summary>
        /// 保存请求的cookies
        /// </summary>
        /// <param name="configName">请求的设备</param>
        /// <param name="cookie">存储的Cookie</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool SaveCookie(string configName, System.Net.Cookie cookie)
        {
            try
            {
                //请求的参数不合法或不在固定的范围内
                if (string.IsNullOrEmpty(configName) || cookie == null)
                    return false;
                // The name is trimmed and lowercased both for this check and for the lookup, so
                // "SID " and "sid" map to the same row.
                if (!MAccountCookieConfig.ConfigCookies.Contains(cookie.Name.Trim().ToLower()))
                    return false;
                //获取device配置
                MAccountCookieConfig config = new MAccountCookieConfig(configName);
                string ConfigUUID_Head = config.Configuuid;

                // Both conditions are joined with AND: the config uuid must match and ItemValue
                // must equal the lowercased cookie name.
                List<SqlWhere> Conditions = new List<SqlWhere>();
                SqlWhere where = new SqlWhere();
                where.ColumnName = ColumnName.EConfig.Configuuid.ToString();
                where.Search = Pro.BidSqlite.SearchSign.等于;
                where.Value = ConfigUUID_Head;
                where.Connection = Pro.BidSqlite.ConnectionSign.AND;
                Conditions.Add(where);

                where = new SqlWhere();
                where.ColumnName = ColumnName.EConfig.ItemValue.ToString();
                where.Value = cookie.Name.Trim().ToLower();
                where.Search = Pro.BidSqlite.SearchSign.等于;
                where.Connection = Pro.BidSqlite.ConnectionSign.AND;
                Conditions.Add(where);
                List<MConfigDetails> details = BConfigDetailsBase.GetList(mDBKey, Conditions);
                // A null list is treated as a failed query and saves nothing; an empty list leads
                // to an insert.
                if (details == null)
                    return false;
                MConfigDetails config_details = null;
                // If several rows match, only the first is updated.
                if (details.Count > 0)
                    config_details = details[0];



                MAccountCookie cookieValue = new MAccountCookie();
                cookieValue.SetCookie(cookie);

                // No existing row means insert with a new item uuid; otherwise the found row is
                // overwritten.
                if (config_details == null)
                    return Insert_MConfigDetails(ConfigUUID_Head, cookieValue);
                return Update_MConfigDetails(config_details, cookieValue);
            }
            catch (Exception ex)
            {
                BidQH360Log.Bll.Print.Error("存储cookie异常", ex);
                return false;
            }
        }


        #endregion
        /// <summary>
        /// 更新cookie信息
        /// </summary>
        /// <param name="config_details"></param>
        /// <param name="cookieValue"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool Update_MConfigDetails(MConfigDetails config_details, MAccountCookie cookieValue)
        {
            config_details.Description = MyJson.SerializeObject(cookieValue);
            config_details.UpdateTime = DateTime.Now;
            // CreateTime is reset as well, so every save restarts the seven-day expiry that
            // LoadCookieConfig checks.
            config_details.CreateTime = DateTime.Now;
            return BConfigDetails.Update(mDBKey, config_details);
        }
        /// <summary>
        /// 插入cookie信息
        /// </summary>
        /// <param name="ConfigUUID_Head"></param>
        /// <param name="cookieValue"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool Insert_MConfigDetails(string ConfigUUID_Head, MAccountCookie cookieValue)
        {
            //没有查询到相应的记录时
            //需要注入cookie
            MConfigDetails CookieValue = new MConfigDetails();
            CookieValue.Itemuuid = MyTools.NewGuid();
            CookieValue.Configuuid = ConfigUUID_Head;
            // Stored lowercased so that LoadCookieConfig's allowed-name check and SaveCookie's
            // lookup find it.
            CookieValue.ItemValue = cookieValue.Name.ToLower();
            CookieValue.Description = MyJson.SerializeObject(cookieValue);
            CookieValue.UpdateTime = DateTime.Now;
            CookieValue.CreateTime = DateTime.Now;
            return BConfigDetailsBase.Insert(mDBKey, CookieValue);
        }
        /// <summary>
        /// 更新平台头信息
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void AllAccountHeaderInitConfig()
        {
            try
            {
                //初始化一次
                if (mConfig != null) return;
                mConfig = BConfig.GetConfig(mDBKey, MAccountCookieConfig.ConfigAllAccountuuid);
                if (mConfig == null)
                {
                    //数据库中的key不存在,就新建一个
                    mConfig = new MConfig();
                    mConfig.Configuuid = MAccountCookieConfig.ConfigAllAccountuuid;
                    mConfig.Index = Pro.Common.HttpRequest.RequestHead.PCHeaderIndex;
                    BConfigBase.Insert(mDBKey, mConfig);
                }
                //本地的最大值 大于(或等于)最新的机型数时,就需要更新对应的索引值,
                //尽量平均访问到PC平台请求头中的范围
                else if (mConfig.Index >= Pro.Common.HttpRequest.RequestHead.PCHeaderCount)
                {
                    // A stored index at or past the header count is out of range, so it is
                    // replaced by the current in-memory index and written back; for example,
                    // stored 12 with a count of 10 is overwritten.
                    mConfig = new MConfig();
                    mConfig.Configuuid = MAccountCookieConfig.ConfigAllAccountuuid;
                    mConfig.Index = Pro.Common.HttpRequest.RequestHead.PCHeaderIndex;
                    BConfig.Update(mDBKey, mConfig);
                }
                else
                {
                    // A valid stored index is copied into RequestHead, so header selection
                    // continues from the saved position.
                    Pro.Common.HttpRequest.RequestHead.PCHeaderIndex = mConfig.Index;
                }
            }
            catch (Exception ex)
            {
                BidQH360Log.Bll.Print.Error("获取当前设备的id时异常", ex);
            }
        }
        /// <summary>
        /// 刷新单个用户
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void DeleteConfig(string configuuid)
        {
            // Removes every detail row of the config, not only the expired one.
            BConfigDetails.DeleteByConfiguuid(mDBKey, configuuid);
        }

    }
}
