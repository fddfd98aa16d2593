/*
 * Builds, but does not execute, the statements that bring the ISettingItem database to version
 * 1.0.0824.3960. It reads the ISettingItem column layout over a SQLite connection for the given
 * key and adds an ALTER TABLE for Logonstatus only if that column is absent. It then appends an
 * update that records the new database and program versions in the fixed DBVersion row.
 */
using Pro.Log;
using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using System.Data.SQLite;

namespace Pro.ProjectInterfaces.ManagerISettingItem.UpdateDB.User
{
  internal class UpdateDBVersion100827
  {

    #region 获取升级列表
    /// <summary>
    /// 获取升级列表
    /// </summary>
    /// <param name="UserIndex">数据库键</param>
    /// <returns>返回升级语句</returns>
    internal static List<string> GetUpdateList(string UserIndex)
    {
      List<string> cmdList = new List<string>();
      // Schema statements come first, so in the returned order the version row is stamped only
      // after the column change.
      cmdList.AddRange(GetVersionAddAccountColumn(UserIndex));

      //更改最新版本语句
      string cmd = string.Format("update [DBVersion] set [DataBaseVer]='{0}',[ProgramVer]='{1}',[UpdateTime]='{2}' where [DatabaseID]='b2f2fd0abb2a40488b8f1291bae2ff0a';",
          "1.0.0824.3960",
         "1.0.0824.3960",
          DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
      cmdList.Add(cmd);
      return cmdList;
    }
    #endregion

    #region 获取升级数据库时添加Logonstatus字段的升级脚本
    private static List<String> GetVersionAddAccountColumn(string UserIndex)
    {
      // A null or empty key is rejected before any connection is opened.
      if (String.IsNullOrEmpty(UserIndex))
      {
        throw new Exception("数据库键不能为空！");
      }
      List<string> cmdList = new List<string>();
      SQLiteConnection con = DBISettingItem.GetSQLiteConnection(UserIndex);
      try
      {
        using (SQLiteCommand cmd = new SQLiteCommand())
        {
          cmd.Connection = con;
          // The always-false WHERE clause returns no rows, so Fill loads only the table's column
          // schema.
          cmd.CommandText = "select * from [ISettingItem] where 1=2";
          SQLiteDataAdapter adapter = new SQLiteDataAdapter(cmd);
          DataTable dt = new DataTable();
          adapter.Fill(dt);
          if (dt == null)
          {
            throw new Exception("升级100827时获取ISettingItem表表出现异常！");
          }
          else
          {
            // Checking for the column first makes the script repeatable: against an already
            // upgraded table it adds nothing.
            if (!dt.Columns.Contains("Logonstatus")) cmdList.Add("ALTER TABLE [ISettingItem] ADD Logonstatus SMALLINT DEFAULT 0;");
          }
        }
      }
      catch (Exception ex)
      {
        // Errors are logged and rethrown, so no version update is returned without the column check.
        MyLog.DalSqlite.Print.Error("执行更新时数据库出错:", ex);
        throw;
      }
      finally
      {
        // The connection is closed whether the read succeeded or threw.
        con.Close();
      }
      return cmdList;
    }
    #endregion
  }
}
