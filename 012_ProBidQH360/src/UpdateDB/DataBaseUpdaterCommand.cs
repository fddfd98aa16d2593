/*
 * Holds the SQLite statements that check for, create, seed, read and update a DBVersion table
 * keyed by one fixed database id, and maps a DBKey's type and a database version string to upgrade
 * data. Only the BidQH360 type has entries; it has one version, whose command list comes from a
 * separate update class, and any other type or version yields an empty collection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Pro.Bidding.SQLite;

namespace Pro.BidQH360.UpdateDB
{
    /// <summary>
    /// SQLite多数据库升级命令集
    /// </summary>
    internal sealed class DataBaseUpdaterCommand
    {
        internal const string sql_Exist_DBVersion = @"select Count(*) from sqlite_master where type='table' and tbl_name='DBVersion'";
        internal const string sql_Create_DBVersion = @"
  CREATE TABLE IF NOT EXISTS [DBVersion] (
  [DatabaseID] TEXT(32) NOT NULL, 
  [DataBaseVer] TEXT(50), 
  [ProgramVer] TEXT(50), 
  [UpdateTime] DATETIME,
  CONSTRAINT [sqlite_autoindex_DBVersion_1] PRIMARY KEY ([DatabaseID])
  );";
        internal const string sql_Select_DBVersion = @"select Count(*) from [DBVersion] where [DatabaseID]='b2f2fd0abb2a40488b8f1291bae2ff0a';";
        internal const string sql_Insert_DBVersion = @"REPLACE INTO [DBVersion]([DatabaseID],[DataBaseVer],[ProgramVer]) values('b2f2fd0abb2a40488b8f1291bae2ff0a','0.0.0.0','0.0.0.0');";
        internal const string sql_Select_DBVersion_DataBaseVer = @"select [DataBaseVer] from [DBVersion] where [DatabaseID]='b2f2fd0abb2a40488b8f1291bae2ff0a';";
        /// <summary>
        /// The {0}, {1} and {2} placeholders are filled by string formatting with the database
        /// version, program version and update time, each placed inside quotes.
        /// </summary>
        internal const string sql_Update_DBVersion_DataBaseVer = @"update [DBVersion] set [DataBaseVer]='{0}',[ProgramVer]='{1}',[UpdateTime]='{2}' where [DatabaseID]='b2f2fd0abb2a40488b8f1291bae2ff0a';";
        public DataBaseUpdaterCommand()
        {
        }
    }

    /// <summary>
    /// 版本更新管理
    /// </summary>
    internal class DataBaseVersionCommands
    {
        /// <summary>
        /// 升级命令集
        /// </summary>
        internal static Dictionary<string, string> BidQH360_DictionayVersions = new Dictionary<string, string>() {
            {"1.0.817.2169","1.0.817.2169"}
        };
        /// <summary>
        /// 获取升级命令集
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        internal static Dictionary<string, string> GetDictionayVersions(DBKey key)
        {
            // Unlike GetVesionCommand, which returns an empty list for a null key, this method
            // throws.
            if (key == null) throw new Exception("key 不能为空！");

            switch (key.Type)
            {
                case DBType.BidQH360: return BidQH360_DictionayVersions;
            }

            // Types without an entry get a fresh empty dictionary on each call.
            return new Dictionary<string, string>();
        }
        /// <summary>
        /// 获取升级数据库命令
        /// </summary>
        /// <param name="key"></param>
        /// <param name="strDBVesion"></param>
        /// <returns></returns>
        internal static List<string> GetVesionCommand(DBKey key, string strDBVesion)
        {
            if (key == null) return new List<string> { };
            switch (key.Type)
            {
                case DBType.BidQH360: return GetBidQH360Command(key, strDBVesion);
            }

            return new List<string> { };
        }

        /// <summary>
        /// 获取行情数据库升级命令
        /// </summary>
        /// <param name="key"></param>
        /// <param name="strDBVesion"></param>
        /// <returns></returns>
        private static List<string> GetBidQH360Command(DBKey key, string strDBVesion)
        {
            // Matching is exact text, so only "1.0.817.2169" returns commands.
            switch (strDBVesion)
            {
                case "1.0.817.2169":
                    return Pro.BidQH360.DBFactory.UpdateDB.BidQH360.BidQH360Update20170817.GetUpdateList(key, strDBVesion);
            }
            return new List<string> { };
        }
    }
}
