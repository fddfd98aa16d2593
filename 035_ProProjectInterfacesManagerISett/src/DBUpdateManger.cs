/*
 * Runs a database upgrade for one database key. It asks DataBaseUpdater whether an upgrade is
 * needed and, only if so, has it perform the upgrade with the program version, reporting the
 * outcome as a bool.
 */
using System;
using Pro.Log;
namespace Pro.ProjectInterfaces.ManagerISettingItem.UpdateDB
{
  internal class DBUpdateManger
  {
    private bool IsSucess = false;

    public bool ReturnResult;

    #region 执行数据库升级
    /// <summary>
    /// 执行数据库升级
    /// </summary>
    /// <param name="UserIndex">当前登录的数据库键</param>
    public bool ExecuteDBUpdate(string UserIndex, string ProgramVersion)
    {
      //升级
      try
      {
        // A database that needs no upgrade counts as success, so the caller gets true without any
        // work being done.
        if (DataBaseUpdater.IsNeedUpdateDB(UserIndex))
        {
         //升级
          IsSucess = DataBaseUpdater.UpdateDatabaseValid(UserIndex, ProgramVersion);
          return IsSucess;
        }
        else
        {
          return true;
        }
      }
      catch (Exception ex)
      {
        // Any exception from the check or the upgrade is logged and turned into false instead of
        // propagating.
        MyLog.DeskTop.Print.Error("执行数据升级失败！", ex);
        return false;
      }
    }
    #endregion
  }
}
