using System.Collections.Generic;
using Pro.Bidding.SQLite;
using Pro.BidSqlite;
using Pro.BidSogou.Model.Config;
using Pro.BidSogou.Model.Config.ColumnName;

namespace Pro.BidSogou.Bll.Config
{
    /// <summary>
    /// 配置项（Config 表）的业务层：按 Configuuid 读、改、删一项配置。
    /// </summary>
    public class BConfig : BConfigBase
    {
        /// <summary>
        /// Configuuid 对应的配置项；没有或查询失败时为 null。
        /// </summary>
        public static MConfig GetConfig(DBKey key, string configuuid)
        {
            List<MConfig> list = GetList(key, ByUuid(configuuid), null, null, null);
            return list != null && list.Count > 0 ? list[0] : null;
        }

        /// <summary>
        /// 按配置项自己的 Configuuid 改写它已赋值的列。
        /// </summary>
        public static bool Update(DBKey key, MConfig config)
        {
            return Update(key, config, ByUuid(config.Configuuid));
        }

        public static bool Delete(DBKey key, string configuuid)
        {
            return Delete(key, ByUuid(configuuid));
        }

        private static List<SqlWhere> ByUuid(string configuuid)
        {
            return new List<SqlWhere> { new SqlWhere { ColumnName = EConfig.Configuuid.ToString(), Search = SearchSign.Equal, Value = configuuid } };
        }
    }
}
