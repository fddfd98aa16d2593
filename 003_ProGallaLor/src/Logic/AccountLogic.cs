/*
 * Runs an account health check on the account returned by MyClass.GetCurrentItem() and streams the
 * results to subscribers through two events. StartPhysical works through four units in a fixed
 * order: offline periods, cost, PC impressions and mobile impressions. For each unit it raises a
 * state event with PhyIng, queries data through the public getters, raises one data event tagged
 * with an EPhysicalItem, and then raises Complete. Every getter builds a fresh DBKey from the
 * current item's AccountID with DBType.Physical, so a current item must be set before any call.
 */
using Pro.API.Baidu.Model;
using Pro.GallaLor.Bll;
using Pro.GallaLor.Common;
using Pro.GallaLor.DalModel.Baidu;
using Pro.GallaLor.Log;
using Pro.GallaLor.Model;
using System;
using System.Collections.Generic;
using Pro.Bidding.SQLite;
namespace Pro.GallaLor.Logic
{
    /// <summary>
    /// Holds no state of its own apart from the two event subscriber lists, so every call reads the
    /// current account again.
    /// </summary>
    public class AccountLogic
    { 
        #region 委托事件
        /// <summary>
        /// 账户数据发生变化
        /// </summary>
        public event DelegateAccountDataChanged Event_DataChanged;
        /// <summary>
        /// 体检状态已经发生变化
        /// </summary>
        public event DelegatePhysicalStateChanged Event_StateChanged;

        #endregion

        #region 方法
        /// <summary>
        /// 获取离线时段
        /// </summary>
        /// <returns></returns>
        public List<MOfflineTime> GetOfflineTime()
        {
            // The key is rebuilt on each call rather than cached, so changing the current item
            // between calls changes which account is queried.
            DBKey key = new DBKey();
            key.Key = MyClass.GetCurrentItem().AccountID;
            key.Type = DBType.Physical;
            return BAccount.GetOfflineTime(key);
        }
        /// <summary>
        /// 获取账户日均消费
        /// </summary>
        /// <returns></returns>
        public double GetAvgCost(CreateReportType report)
        {
            // The report argument supplies start, end and device, so the same key can be averaged
            // over any window or device split.
            DBKey key = new DBKey();
            key.Key = MyClass.GetCurrentItem().AccountID;
            key.Type = DBType.Physical;
            return BAccountReport.GetAvgCost(key, report);
        }
        /// <summary>
        /// 获取消费方差
        /// </summary>
        /// <returns></returns>
        public double GetMaxCost(CreateReportType report)
        {
            // Uses the same key as GetAvgCost; only the BAccountReport method that consumes it
            // differs.
            DBKey key = new DBKey();
            key.Key = MyClass.GetCurrentItem().AccountID;
            key.Type = DBType.Physical;
            return BAccountReport.GetMaxCost(key, report);
        }
        /// <summary>
        /// 获取近7天的出价展现量
        /// </summary>
        public int GetSumImpression(CreateReportType report)
        {
            // Called three times by StartPhysical with identical dates and only the device
            // changed, so the totals are comparable.
            DBKey key = new DBKey();
            key.Key = MyClass.GetCurrentItem().AccountID;
            key.Type = DBType.Physical;
            return BAccountReport.GetSumImpression(key, report);
        }
        /// <summary>
        /// 获取账户信息
        /// </summary>
        /// <returns></returns>
        public MAccount GetMAccount()
        {
            DBKey key = new DBKey();
            key.Key = MyClass.GetCurrentItem().AccountID;
            key.Type = DBType.Physical;
            return BAccount.GetMAccount(key);
        }

        /// <summary>
        /// 开始体检
        /// </summary>
        public void StartPhysical()
        {
            // An exception in any step is logged and ends the whole check, so later units never
            // start and the unit in progress gets PhyIng with no matching Complete.
            try
            {
                #region 账户离线分析
                OnStateChanged(new PhysicalStateChangedArgs { State = MyEnum.PhyState.PhyIng, UnitType = MyEnum.EPhysicalUnit.AccountOffline });
                List<MOfflineTime> times = GetOfflineTime();
                OnDataChanged(new AccountDataChangedArgs { OfflineTime = times, Type = MyEnum.EPhysicalItem.OfflineTime });
                OnStateChanged(new PhysicalStateChangedArgs { State = MyEnum.PhyState.Complete, UnitType = MyEnum.EPhysicalUnit.AccountOffline });
                #endregion

                #region 账户花费分析（花费平稳度和暂未设置出价时段2063）
                OnStateChanged(new PhysicalStateChangedArgs { State = MyEnum.PhyState.PhyIng, UnitType = MyEnum.EPhysicalUnit.AccountCost });
                // For a call made at 15:00, start is seven days earlier at 15:00 and end is
                // yesterday at 15:00, keeping the time of day from DateTime.Now. Each report call
                // reads DateTime.Now again, so the windows of successive calls can drift by the
                // time elapsed between them.
                double avgcost = GetAvgCost(new CreateReportType { start = DateTime.Now.AddDays(-7), end = DateTime.Now.AddDays(-1), device = Device.All });
                double maxcost = GetMaxCost(new CreateReportType { start = DateTime.Now.AddDays(-7), end = DateTime.Now.AddDays(-1), device = Device.All });
                // The account record travels in the same Cost event as the two figures, so a
                // handler receives all three together.
                MAccount account = GetMAccount();
                OnDataChanged(new AccountDataChangedArgs { AvgCost = avgcost, MaxCost = maxcost, MAccount = account, Type = MyEnum.EPhysicalItem.Cost });
                OnStateChanged(new PhysicalStateChangedArgs { State = MyEnum.PhyState.Complete, UnitType = MyEnum.EPhysicalUnit.AccountCost });

                #endregion
                #region 账户出价展现量分析
                OnStateChanged(new PhysicalStateChangedArgs { State = MyEnum.PhyState.PhyIng, UnitType = MyEnum.EPhysicalUnit.AccountPCReport });
                // The all-device total is fetched once and reused in both the PC and the mobile
                // events, so each handler compares its device figure against the same total.
                int sumImpression = GetSumImpression(
                    new CreateReportType { start = DateTime.Now.AddDays(-7), end = DateTime.Now.AddDays(-1), device = Device.All });
                int sumImpression_pc = GetSumImpression
                (new CreateReportType { start = DateTime.Now.AddDays(-7), end = DateTime.Now.AddDays(-1), device = Device.PC });
                OnDataChanged(new AccountDataChangedArgs
                {
                    SumImpression = sumImpression,
                    SumImpression_PC = sumImpression_pc,
                    Type = MyEnum.EPhysicalItem.PCImpression
                });
                OnStateChanged(new PhysicalStateChangedArgs { State = MyEnum.PhyState.Complete, UnitType = MyEnum.EPhysicalUnit.AccountPCReport });
                // The PC unit is marked Complete before the mobile unit starts, so subscribers see
                // two separate units even though both share sumImpression.
                OnStateChanged(new PhysicalStateChangedArgs { State = MyEnum.PhyState.PhyIng, UnitType = MyEnum.EPhysicalUnit.AccountMobileReport });
                int sumImpression_mobile = GetSumImpression
                (new CreateReportType { start = DateTime.Now.AddDays(-7), end = DateTime.Now.AddDays(-1), device = Device.Mobile });
                OnDataChanged(new AccountDataChangedArgs
                {
                    SumImpression = sumImpression,
                    SumImpression_Mobile = sumImpression_mobile,
                    Type = MyEnum.EPhysicalItem.MobileImpression
                });
                OnStateChanged(new PhysicalStateChangedArgs { State = MyEnum.PhyState.Complete, UnitType = MyEnum.EPhysicalUnit.AccountMobileReport });
                #endregion
            }
            catch (Exception e)
            {
                MyLog.GallaLor.Print.Error("StartPhysical 账户结构体检出错", e);
            }
        }
        #endregion
        #region
        /// <summary>
        /// 触发事件
        /// </summary>
        /// <param name="args"></param>
        private void OnStateChanged(PhysicalStateChangedArgs args)
        {
            // With no subscribers the event is null and nothing is raised. Handlers are invoked
            // synchronously, so StartPhysical waits for each one to return.
            if (Event_StateChanged != null)
            {
                Event_StateChanged(this, args);
            }
        }
        /// <summary>
        /// 触发事件
        /// </summary>
        /// <param name="args"></param>
        private void OnDataChanged(AccountDataChangedArgs args)
        {
            // Uses the same null guard as OnStateChanged. The Type field on every payload lets one
            // handler tell apart the four kinds StartPhysical sends.
            if (Event_DataChanged != null)
            {
                Event_DataChanged(this, args);
            }
        }
        #endregion
    }
}
