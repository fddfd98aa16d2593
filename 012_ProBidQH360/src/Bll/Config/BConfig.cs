/*
 * Reads, updates and deletes config records in a SQLite database chosen by a DBKey, matching rows
 * on their Configuuid column. Each write gets a connection from ManagerConnection, has mDConfig
 * build a command on that connection, and returns the bool from mDConfig.SynchroExec. Reads go
 * through the GetList overloads, and the callers keep only the first row returned. Only GetConfig
 * catches exceptions; the other methods let them reach the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Pro.Bidding.SQLite;
using Pro.BidSqlite;
using Pro.BidQH360.Model.Config;

namespace Pro.BidQH360.Bll.Config
{
    public class BConfig : BConfigBase
    {
        /// <summary>
        /// 保存配置信息
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool Update(DBKey dbKey, MConfig MConfig)
        {
            // The command is built on this same connection, and SynchroExec then runs it with that
            // connection.
            var connection = ManagerConnection.GetSQLiteConnection(dbKey);
            var command = mDConfig.GetUpdateCommand(connection, MConfig);

            return mDConfig.SynchroExec(connection, command);
        }

        /// <summary>
        /// 批量保存配置信息
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool Update(DBKey dbKey, List<MConfig> MConfigs)
        {
            // Builds one update command per config, all on a single connection, and hands the
            // whole list to SynchroExec in one call rather than running each one separately.
            List<ICommand> iCommands = new List<ICommand>();
            var connection = ManagerConnection.GetSQLiteConnection(dbKey);

            foreach (var item in MConfigs)
            {
                var command = mDConfig.GetUpdateCommand(connection, item);
                iCommands.Add(command);
            }
            return mDConfig.SynchroExec(connection, iCommands);
        }

        /// <summary>
        /// 获取配置信息
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static MConfig GetList(DBKey dbKey, params Pro.BidQH360.Model.Config.ColumnName.EConfig[] columns)
        {
            // Passes null for the four filter arguments, so only the requested columns shape the
            // query; the first row is returned, or null when nothing comes back.
            var lists = GetList(dbKey, null, null, null, null, columns);
            if (lists == null || lists.Count == 0) return null;
            return lists[0];
        }

        /// <summary>
        /// 根据配置uuid获取配置信息
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static MConfig GetConfig(DBKey key, string configuuid)
        {
            // Any exception is logged and turned into null, so a caller cannot tell a failed query
            // from a uuid that matches no row.
            try
            {
                // The column name comes from the enum member's ToString, so the filter is
                // Configuuid equal to the given value.
                var sqlwhere = new SqlWhere
                {
                    ColumnName = ColumnName.EConfig.Configuuid.ToString(),
                    Value = configuuid,
                    Search = SearchSign.EQ
                };
                var lists = GetList(key, new List<SqlWhere>() { sqlwhere });
                // If several rows share the uuid, only the first one returned is used.
                if (lists == null || lists.Count <= 0) return null;
                return lists[0];
            }
            catch (Exception ex)
            {
                BidQH360.Common.BidQH360Log.Bll.Print.Error("BConfig.GetConfig 异常", ex);
                return null;
            }

        }

        /// <summary>
        /// 批量删除配置信息
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool Delete(DBKey dbKey, List<MConfig> MConfigs)
        {
            var connection = ManagerConnection.GetSQLiteConnection(dbKey);
            // For an empty list the method returns true without building or running a delete
            // command.
            List<string> configuuids = new List<string>();
            foreach(var item in MConfigs)
                configuuids.Add(item.Configuuid);
            if (configuuids.Count <= 0) return true;
            // One IN condition over every collected uuid, so two configs with uuids a and b are
            // removed by a single delete command.
            var command = mDConfig.GetDeleteCommand(connection, new List<SqlWhere>
            {
                new SqlWhere()
                {
                    ColumnName=ColumnName.EConfig.Configuuid.ToString(),
                    Connection=ConnectionSign.AND,
                    Search=SearchSign.IN,
                    Value=configuuids.ToArray()
                }

            });
            return mDConfig.SynchroExec(connection, command);
        }

        /// <summary>
        /// Deletes rows whose Configuuid equals the given value, using one EQ condition; exceptions
        /// are not caught here.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool Delete(DBKey dbKey, string configuuid)
        {
            List<SqlWhere> sqlwhereList = new List<SqlWhere>();
            SqlWhere sqlWhere = new SqlWhere
            {
                ColumnName = ColumnName.EConfig.Configuuid.ToString(),
                Connection = ConnectionSign.AND,
                Search = SearchSign.EQ,
                Value = configuuid
            };
            sqlwhereList.Add(sqlWhere);
            var connection = ManagerConnection.GetSQLiteConnection(dbKey);
            var command = mDConfig.GetDeleteCommand(connection, sqlwhereList);

            return mDConfig.SynchroExec(connection, command);
        }

    }
}
