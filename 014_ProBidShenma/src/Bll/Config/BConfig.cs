/*
 * Static helpers that read, update and delete config rows keyed by Configuuid in the database
 * chosen by a DBKey. Each call opens a connection through BidDataSchema.Open, asks the inherited
 * mDConfig object for a query, update or delete command, and runs it on that same connection with
 * SynchroExec. The bool result is whatever SynchroExec reports. GetConfig is the only method that
 * catches exceptions.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Pro.Bidding.SQLite;
using Pro.BidShenma.Common;
using Pro.BidShenma.DBFactory;
using Pro.BidShenma.Model.Config;
using Pro.BidShenma.Model.Config.ColumnName;
using Pro.BidSqlite;

namespace Pro.BidShenma.Bll.Config
{
    public class BConfig: BConfigBase
    {
        #region [Function]

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool Update(DBKey dbKey, MConfig MConfig)
        {
            var connection = BidDataSchema.Open(dbKey);
            // The update command is built against the same connection it will later run on.
            var command = mDConfig.GetUpdateCommand(connection, MConfig);
            var res = mDConfig.SynchroExec(connection, command);
            return res;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool Update(DBKey dbKey, List<MConfig> MConfigs)
        {

            // One update command is built per item and all of them run in a single SynchroExec
            // call on one shared connection, not one call per item.
            var commands = new List<ICommand>();
            var connection = BidDataSchema.Open(dbKey);
            foreach (var item in MConfigs)
            {
                var command = mDConfig.GetUpdateCommand(connection, item);
                commands.Add(command);
            }
            var res = mDConfig.SynchroExec(connection, commands);
            return res;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static MConfig GetList(DBKey dbKey, params EConfig[] columns)
        {
            // Passing null for every filter argument narrows the read only by the chosen columns,
            // and just the first returned row is kept.
            var res = GetList(dbKey, null, null, null, null, columns);
            if (res == null || res.Count == 0) return null;
            return res[0];
        }

        /// <summary>
        /// 获取配置通过单列
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static MConfig GetConfig(DBKey key, string configuuid)
        {
            // Any exception is logged and turned into null, so callers cannot tell a failure apart
            // from a missing row.
            try
            {
                var wheres = new SqlWhere
                {
                    ColumnName = EConfig.Configuuid.ToString(),
                    Value = configuuid,
                    Search = SearchSign.Equal
                }.ToSList();

                var list = GetList(key, wheres);

                if (list == null || list.Count <= 0)
                {
                    return null;
                }

                // If several rows share the same Configuuid, only the first one in result order is
                // returned.
                return list[0];
            }
            catch (Exception ex)
            {
                BidShenmaLog.Bll.Print.Error($"获取Config 通用配置出错！", ex);
                return null;
            }
        }

        /// <summary>
        /// 删除配置
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool Delete(DBKey dbKey, List<MConfig> MConfigs)
        {
            var connection = BidDataSchema.Open(dbKey);
            var list = new List<string>();
            foreach (var item in MConfigs) list.Add(item.Configuuid);
            // An empty input list returns true without building or running any delete command.
            if(list.Count <= 0) return true;
            // All collected uuids go into a single IN condition, so items ["a","b"] become one
            // delete that matches both rows.
            ICommand command = mDConfig.GetDeleteCommand(connection, new List<SqlWhere>()
            {
                new SqlWhere
                {
                    ColumnName = EConfig.Configuuid.ToString(),
                    Connection = ConnectionSign.NONE,
                    Search = SearchSign.In,
                    Value = list.ToArray(),
                }
            });
            return mDConfig.SynchroExec(connection, command);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool Delete(DBKey dbKey, string configuuid)
        {
            // This builds the same kind of condition as the list overload, but as an exact
            // equality match on a single uuid.
            var where = new List<SqlWhere>();
            var whereName = new SqlWhere();
            whereName.ColumnName = EConfig.Configuuid.ToString();
            whereName.Connection = ConnectionSign.NONE;
            whereName.Search = SearchSign.Equal;
            whereName.Value = configuuid;
            where.Add(whereName);

            var connection = BidDataSchema.Open(dbKey);
            var command = mDConfig.GetDeleteCommand(connection, where);
            var res = mDConfig.SynchroExec(connection, command);
            return res;
        }
        #endregion
    }
}
