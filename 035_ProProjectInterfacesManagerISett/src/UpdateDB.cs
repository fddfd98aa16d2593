using System.Collections.Generic;
using System.Windows;
using System.Data.SQLite;

using Newtonsoft.Json;

using Pro.Common;
using Pro.Log;
using ISetting_Item = Pro.ProjectInterfaces.ManagerISettingItem;
using RProtocol = Pro.RoutedProtocol;

namespace Pro.ProjectInterfaces.ManagerISettingItem.UpdateDB
{
    /// <summary>
    /// Static holder: each key in the version map is currently mapped to itself, and the upgrade
    /// statements come from User.GetUserDBCommand.
    /// </summary>
    internal class DataBaseVersions
    {
        /// <summary>
        /// 添加升级映射
        /// </summary>
        static Dictionary<string, string> UserDB_DictionayVersions = new Dictionary<string, string>
        {
            //1.0
            { "1.0.0824.3960", "1.0.0824.3960" },

            { "1.1.0323.3960", "1.1.0323.3960" },
        };

        /// <summary>
        /// 获取字典
        /// </summary>
        internal static Dictionary<string, string> GetDictionayVersions()
        {
            // Returns the shared static instance rather than a copy, so any change a caller makes
            // alters the map for every later caller.
            return UserDB_DictionayVersions;
        }

        /// <summary>
        /// 获取升级语句
        /// </summary>
        internal static List<string> GetVesionCommand(string UserIndex, string strDBVesion)
        {
            // Passes both arguments through unchanged, so the statement list is entirely whatever
            // GetUserDBCommand builds.
            return User.GetUserDBCommand.GetVesionCommand(UserIndex, strDBVesion);
        }
    }

    /// <summary>
    /// 有关数据库升级的,相关sql语句及相关信息
    /// </summary>

    internal sealed class DataBaseUpdaterCommand
    {

        //判断是否存在数据库的版本表
        internal const string sql_Exist_DBVersion = @"select Count(*) from sqlite_master where type='table' and tbl_name='DBVersion'";

        //创建数据库版本表
        internal const string sql_Create_DBVersion = @"
  CREATE TABLE IF NOT EXISTS [DBVersion] (
  [DatabaseID] TEXT(32) NOT NULL,
  [DataBaseVer] TEXT(50),
  [ProgramVer] TEXT(50),
  [UpdateTime] DATETIME,
  CONSTRAINT [sqlite_autoindex_DBVersion_1] PRIMARY KEY ([DatabaseID])
  );";

        //查询数据库版本表
        internal const string sql_Select_DBVersion = @"select Count(*) from [DBVersion] where [DatabaseID]='b2f2fd0abb2a40488b8f1291bae2ff0a';";

        //插入数据库版本表
        internal const string sql_Insert_DBVersion = @"REPLACE INTO [DBVersion]([DatabaseID],[DataBaseVer],[ProgramVer]) values('b2f2fd0abb2a40488b8f1291bae2ff0a','0.0.0.0','0.0.0.0');";

        //查询程序主数据库版本信息
        internal const string sql_Select_DBVersion_DataBaseVer = @"select [DataBaseVer] from [DBVersion] where [DatabaseID]='b2f2fd0abb2a40488b8f1291bae2ff0a';";

        //更新数据库版本信息
        internal const string sql_Update_DBVersion_DataBaseVer = "update [DBVersion] set [DataBaseVer]='{0}',[ProgramVer]='{1}',[UpdateTime]='{2}' where [DatabaseID]='b2f2fd0abb2a40488b8f1291bae2ff0a';";
    }
}
