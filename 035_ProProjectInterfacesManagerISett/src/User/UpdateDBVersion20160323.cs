/*
 * Builds, but does not execute, the statements that bring the ISettingItem database to version
 * 1.1.0323.3960. It reads the ISettingItem column layout over a SQLite connection for the given
 * key. If LoginName is missing, it adds that column and copies every row's AccountName into it. It
 * then appends an update that stamps the new database and program versions into the fixed
 * DBVersion row.
 */
using Pro.Log;
using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using System.Data.SQLite;

namespace Pro.ProjectInterfaces.ManagerISettingItem.UpdateDB.User
{
  /// <summary>
  /// 将ISettintItem中的AccountName更改为LoginName(20160323)
  /// </summary>
  internal class UpdateDBVersion20160323
  {
    /// <summary>
    /// 获取升级列表
    /// </summary>
    /// <param name="UserIndex">数据库键</param>
    /// <returns>返回升级语句</returns>
    internal static List<string> GetUpdateList(string UserIndex)
    {
      List<string> cmdList = new List<string>();
      // Column statements precede the version update, so the version is recorded only after the
      // schema change in execution order.
      cmdList.AddRange(GetVersionAddAccountColumn(UserIndex));
      //更改最新版本语句
      string cmd = string.Format("update [DBVersion] set [DataBaseVer]='{0}',[ProgramVer]='{1}',[UpdateTime]='{2}' where [DatabaseID]='b2f2fd0abb2a40488b8f1291bae2ff0a';",
         "1.1.0323.3960",
         "1.1.0323.3960",
         DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
      cmdList.Add(cmd);
      return cmdList;
    }

    #region 将ISettintItem中的AccountName更改为LoginName(20160323)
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
          // The always-false WHERE clause returns no rows, so Fill loads only the column schema.
          cmd.CommandText = "select * from [ISettingItem] where 1=2";
          SQLiteDataAdapter adapter = new SQLiteDataAdapter(cmd);
          DataTable dt = new DataTable();
          adapter.Fill(dt);
          if (dt == null)
          {
            throw new Exception("升级20160323时获取ISettingItem表表出现异常！");
          }
          else
          {
            // Both statements are added only together: the ALTER must come before the UPDATE
            // because the copy writes into the new column. AccountName itself is left in place,
            // and an already upgraded table gets neither statement.
            if (!dt.Columns.Contains("LoginName"))
            {
              cmdList.Add("ALTER TABLE [ISettingItem] ADD LoginName TEXT;");
              cmdList.Add("UPDATE [ISettingItem] SET LoginName = AccountName;");
            }
          }
        }
      }
      catch (Exception ex)
      {
        // A read failure is logged and rethrown, so the caller gets no version update without the
        // column statements.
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
