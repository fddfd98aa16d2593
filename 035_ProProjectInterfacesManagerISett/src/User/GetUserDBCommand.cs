/*
 * Maps a database version string to the SQL statements that bring the user settings database to
 * that version, delegating to one class per version.
 */
using System;
using System.Collections.Generic;

namespace Pro.ProjectInterfaces.ManagerISettingItem.UpdateDB.User
{
  /// <summary>
  /// 获取所有用户数据等升级语句集合
  /// </summary>
  internal class GetUserDBCommand
  {
    /// <summary>
    /// 按数据库版本来获取对应的升级语句
    /// </summary>
    /// <param name="UserIndex">数据库键</param>
    /// <param name="strDBVesion">数据库版本</param>
    /// <returns></returns>
    internal static List<string> GetVesionCommand(string UserIndex, String strDBVesion)
    {
      // Only exact string matches are recognized; no ordering of versions is applied, so each
      // target version needs its own case.
      switch (strDBVesion)
      {
        case "1.0.0824.3960":
          //添加Logonstatus列(数据库用户登录状态)
          return UpdateDBVersion100827.GetUpdateList(UserIndex);
        case "1.1.0323.3960":
          //升级语句AccountName到LoginName
          return UpdateDBVersion20160323.GetUpdateList(UserIndex);
        // An unknown version yields an empty list rather than an error, so the caller runs no
        // statements.
        default:
          return new List<string>();
      }
    }
  }
}
