/*
 * Runs a fixed sequence of checks over the promotion plans of the current account and reports the
 * results through a data event and a state event. Each query builds a DBKey from the current
 * item's AccountID and asks BPlan for structural counts and lists, or BPlanReport for counts and
 * lists bounded by the createReport window set in the constructor. StartPhysical calls the count
 * methods in six stages, each raising PhyIng, then a data event, then Complete. The list methods
 * are separate entry points that the sequence does not call.
 */
using System;
using System.Collections.Generic;
using Pro.GallaLor.Common;
using Pro.GallaLor.DalModel.Baidu;
using Pro.GallaLor.Log;
using Pro.GallaLor.Model;
using Pro.GallaLor.MyEnum;
using Pro.GallaLor.Bll;
using Pro.Bidding.SQLite;

namespace Pro.GallaLor.Logic
{
    /// <summary>
    /// 账户中计划数据一键体检逻辑层次
    /// </summary>
    public class PlanLogic
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public PlanLogic()
        {
            //创建查询报告的条件
            createReport = new CreateReportType()
            {
                start = DateTime.Now.AddDays(-7),
                end = DateTime.Now.AddDays(-1),
                device = Device.All
            };
        }

        /// <summary>
        /// 计划数据的变化事件
        /// </summary>
        public event DelegatePlanDataChanged Event_DataChanged;

        /// <summary>
        /// 体检状态的更改事件
        /// </summary>
        public event DelegatePhysicalStateChanged Event_StateChanged;

        /// <summary>
        /// 获取推广计划的数量
        /// </summary>
        public int GetSumPlan()
        {
            // The key is rebuilt from the current item on every call, so every count and list
            // follows the account that is current at that moment.
            var key = new DBKey() { Key = MyClass.GetCurrentItem().AccountID, Type = DBType.Physical };
            return BPlan.GetSumPlan(key);
        }

        /// <summary>
        /// 获取暂停推广的计划数量
        /// </summary>
        public int GetSumPausePlan()
        {
            var key = new DBKey() { Key = MyClass.GetCurrentItem().AccountID, Type = DBType.Physical };
            return BPlan.GetSumPausePlan(key);
        }

        /// <summary>
        /// 获取推广预算小于推广组数量
        /// </summary>
        public int GetSumLessBudgetPlan()
        {
            var key = new DBKey() { Key = MyClass.GetCurrentItem().AccountID, Type = DBType.Physical };
            // Per the summary, this counts plans whose budget is below what their groups need, as
            // determined inside BPlan.GetSumLessBudgetPlan.
            return BPlan.GetSumLessBudgetPlan(key);
        }

        /// <summary>
        /// 获取空推广计划数量
        /// </summary>
        public int GetSumEmptyPlan()
        {
            var key = new DBKey() { Key = MyClass.GetCurrentItem().AccountID, Type = DBType.Physical };
            return BPlan.GetSumEmptyPlan(key);
        }

        /// <summary>
        /// 获取非推广区域的计划数量
        /// </summary>
        public int GetSumOfflinePlan()
        {
            var key = new DBKey() { Key = MyClass.GetCurrentItem().AccountID, Type = DBType.Physical };
            return BPlan.GetSumOfflinePlan(key);
        }

        /// <summary>
        /// 获取无展现报告但状态开启的推广计划的数量
        /// </summary>
        public int GetSumNoImpressionPlan()
        {
            var key = new DBKey() { Key = MyClass.GetCurrentItem().AccountID, Type = DBType.Physical };
            // Report-based plan counts pass the createReport window, which is fixed at
            // construction to the span from 7 days to 1 day before that moment.
            return BPlanReport.GetSumNoImpressionPlan(key, createReport);
        }

        /// <summary>
        /// 获取无点击报告但状态开启的推广计划的数量
        /// </summary>
        public int GetSumNoClickPlan()
        {
            var key = new DBKey() { Key = MyClass.GetCurrentItem().AccountID, Type = DBType.Physical };
            return BPlanReport.GetSumNoClickPlan(key, createReport);
        }

        /// <summary>
        /// 获取推广区域为空或者推广地域不在位于允许推广地域中的推广计划列表
        /// </summary>
        public List<MPlan> GetOfflinePlans()
        {
            var key = new DBKey() { Key = MyClass.GetCurrentItem().AccountID, Type = DBType.Physical };
            // Both GetOfflinePlans and GetListOfflinePlan return List<MPlan> under the same
            // summary, but they call different BPlan methods.
            return BPlan.GetOfflinePlans(key);
        }

        /// <summary>
        /// 获取无展现报告但状态开启的推广计划的列表
        /// </summary>
        public List<MReportData> GetListNoImpressionPlan()
        {
            var key = new DBKey() { Key = MyClass.GetCurrentItem().AccountID, Type = DBType.Physical };

            return BPlanReport.GetListNoImpressionPlan(key, createReport);
        }

        /// <summary>
        /// 获取无点击报告但状态开启的推广计划的列表
        /// </summary>
        public List<MReportData> GetListNoClickPlan()
        {
            var key = new DBKey() { Key = MyClass.GetCurrentItem().AccountID, Type = DBType.Physical };

            return BPlanReport.GetListNoClickPlan(key, createReport);
        }

        /// <summary>
        /// 获取推广区域为空或者推广地域不在位于允许推广地域中的推广计划列表
        /// </summary>
        public List<MPlan> GetListOfflinePlan()
        {
            var key = new DBKey() { Key = MyClass.GetCurrentItem().AccountID, Type = DBType.Physical };
            // Uses BPlan.GetListOfflinePlan, which is distinct from the BPlan.GetOfflinePlans call
            // above.
            return BPlan.GetListOfflinePlan(key);
        }

        /// <summary>
        /// 获取暂停状态的推广计划列表
        /// </summary>
        public List<MStatusData> GetListPausePlan()
        {
            var key = new DBKey() { Key = MyClass.GetCurrentItem().AccountID, Type = DBType.Physical };

            return BPlan.GetListPausePlan(key);
        }

        /// <summary>
        /// 获取推广预算小于推广组的列表
        /// </summary>
        public List<MStatusData> GetListLessBudgetPlan()
        {
            var key = new DBKey() { Key = MyClass.GetCurrentItem().AccountID, Type = DBType.Physical };

            return BPlan.GetListLessBudgetPlan(key);
        }

        /// <summary>
        /// 获取空推广计划列表
        /// </summary>
        public List<MEmptyData> GetListEmptyPlan()
        {
            var key = new DBKey() { Key = MyClass.GetCurrentItem().AccountID, Type = DBType.Physical };

            return BPlan.GetListEmptyPlan(key);
        }

        /// <summary>
        /// 推广计划数据一键体检
        /// </summary>
        public void StartPhysical()
        {
            // An exception from any query or handler ends the sequence. Later stages are not run,
            // and the failing stage gets no Complete state.
            try
            {
                #region 空计划
                // Unlike the group check, the first PhyIng state is raised before the total is
                // read, so a failure in GetSumPlan leaves PlanEmpty started but never completed.
                OnStateChanged(new PhysicalStateChangedArgs() { State = PhyState.PhyIng, UnitType = EPhysicalUnit.PlanEmpty });

                // The total is read once and reused as SumPlans in all six data events.
                int sumPlans = GetSumPlan();
                int sumEmptyPlan = GetSumEmptyPlan();

                // Only the total and SumEmpty are set. Type identifies which field holds this
                // stage's result.
                OnDataChanged(new PlanDataChangedArgs()
                {
                    SumPlans = sumPlans,
                    SumEmpty = sumEmptyPlan,
                    Type = EPhysicalItem.PlanEmpty
                });

                // Complete follows the data event, so handlers receive the counts before the stage
                // is marked finished.
                OnStateChanged(new PhysicalStateChangedArgs() { State = PhyState.Complete, UnitType = EPhysicalUnit.PlanEmpty });


                #endregion

                #region 计划暂停
                // The pause stage reports only SumPause alongside the total.
                OnStateChanged(new PhysicalStateChangedArgs() { State = PhyState.PhyIng, UnitType = EPhysicalUnit.PlanPause });
                int sumPausePlan = GetSumPausePlan();

                OnDataChanged(new PlanDataChangedArgs()
                {
                    SumPlans = sumPlans,
                    SumPause = sumPausePlan,
                    Type = EPhysicalItem.PlanPause
                });

                OnStateChanged(new PhysicalStateChangedArgs() { State = PhyState.Complete, UnitType = EPhysicalUnit.PlanPause });
                #endregion

                #region  计划预算不足
                // The budget stage reports only SumLessBudget alongside the total.
                OnStateChanged(new PhysicalStateChangedArgs() { State = PhyState.PhyIng, UnitType = EPhysicalUnit.PlanLessBudget });

                int sumLessBudgetPlan = GetSumLessBudgetPlan();

                OnDataChanged(new PlanDataChangedArgs()
                {
                    SumPlans = sumPlans,
                    SumLessBudget = sumLessBudgetPlan,
                    Type = EPhysicalItem.PlanLessBudget
                });

                OnStateChanged(new PhysicalStateChangedArgs() { State = PhyState.Complete, UnitType = EPhysicalUnit.PlanLessBudget });
                #endregion

                #region 非推广区域计划
                // The offline stage reports only the count from GetSumOfflinePlan, not the offline
                // plan lists.
                OnStateChanged(new PhysicalStateChangedArgs() { State = PhyState.PhyIng, UnitType = EPhysicalUnit.PlanOffline });

                int sumOfflinePlan = GetSumOfflinePlan();

                OnDataChanged(new PlanDataChangedArgs()
                {
                    SumPlans = sumPlans,
                    SumOffline = sumOfflinePlan,
                    Type = EPhysicalItem.PlanOffline
                });

                OnStateChanged(new PhysicalStateChangedArgs() { State = PhyState.Complete, UnitType = EPhysicalUnit.PlanOffline });
                #endregion

                #region 无展现报告计划
                // The state unit is PlanImpression while the data item is PlanNoImpression, so
                // handlers must map one name to the other.
                OnStateChanged(new PhysicalStateChangedArgs() { State = PhyState.PhyIng, UnitType = EPhysicalUnit.PlanImpression });

                int sumNoImpression = GetSumNoImpressionPlan();

                OnDataChanged(new PlanDataChangedArgs()
                {
                    SumPlans = sumPlans,
                    SumNoImpression = sumNoImpression,

                    Type = EPhysicalItem.PlanNoImpression
                });

                OnStateChanged(new PhysicalStateChangedArgs() { State = PhyState.Complete, UnitType = EPhysicalUnit.PlanImpression });
                #endregion

                #region 无点击报告计划
                // The final stage pairs the unit PlanClick with the item PlanNoClick and uses the
                // same report window.
                OnStateChanged(new PhysicalStateChangedArgs() { State = PhyState.PhyIng, UnitType = EPhysicalUnit.PlanClick });

                int sumNoclick = GetSumNoClickPlan();

                OnDataChanged(new PlanDataChangedArgs()
                {
                    SumPlans = sumPlans,
                    SumNoClick = sumNoclick,
                    Type = EPhysicalItem.PlanNoClick
                });

                OnStateChanged(new PhysicalStateChangedArgs() { State = PhyState.Complete, UnitType = EPhysicalUnit.PlanClick });
                #endregion
            }
            catch (Exception c)
            {
                // Logged without rethrowing, so StartPhysical returns normally even when the check
                // stopped early.
                MyLog.GallaLor.Print.Error("StartPhysical 推广计划数据体检出错", c);
            }
        }

        /// <summary>
        /// 项目的状态变化
        /// </summary>
        /// <param name="args"></param>
        void OnStateChanged(PhysicalStateChangedArgs args)
        {
            // Invokes subscribers synchronously with this instance as sender. With no subscribers,
            // nothing is raised.
            if (Event_StateChanged != null)
            {
                Event_StateChanged(this, args);
            }
        }

        /// <summary>
        /// 项目数据变化
        /// </summary>
        /// <param name="args"></param>
        void OnDataChanged(PlanDataChangedArgs args)
        {
            // Raises plan data events the same way, and a throwing handler ends StartPhysical's
            // sequence.
            if (Event_DataChanged != null)
            {
                Event_DataChanged(this, args);
            }
        }

        /// <summary>
        /// 查询报告的条件
        /// </summary>
        CreateReportType createReport;
    }
}
