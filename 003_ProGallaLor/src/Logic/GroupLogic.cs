/*
 * Runs a fixed sequence of checks over the promotion groups of the current account and reports
 * each result to listeners through two events. Each query method builds a DBKey from the current
 * item's AccountID and passes it to BGroup for structural counts and lists, or to BGroupReport for
 * report-based ones. The report-based methods also pass the shared createReport window set in the
 * constructor. StartPhysical calls the count methods in six stages, raising a PhyIng state, a data
 * event carrying the counts, then a Complete state for each stage. The list methods are separate
 * entry points that the sequence does not call.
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
    /// 组数据体检逻辑层
    /// </summary>
    public class GroupLogic
    {
        /// <summary>
        /// 推广组数据变化事件
        /// </summary>
        public event DelegateGroupDataChanged Event_DataChanged;

        /// <summary>
        /// 体检状态改变事件
        /// </summary>
        public event DelegatePhysicalStateChanged Event_StateChanged;

        /// <summary>
        /// Fixes the report window once, at construction: built at time T, start is T minus 7 days
        /// and end is T minus 1 day, times of day kept, across all devices. Every report-based
        /// count and list on this instance reuses that window, so a long-lived instance keeps
        /// querying the same dates.
        /// </summary>
        public GroupLogic()
        {
            //创建查询报告的条件
            createReport = new CreateReportType()
            {
                start = DateTime.Now.AddDays(-7),
                end = DateTime.Now.AddDays(-1),
                device = Device.All
            };
        }
        #region 推广组相关
        /// <summary>
        /// 获取推广组数量
        /// </summary>
        public int GetSumGroup()
        {
            // The key is rebuilt from MyClass.GetCurrentItem() on every call, so each result
            // follows whichever account is current at that moment. Switching accounts between two
            // calls mixes data from two accounts. Every query method below repeats this same key
            // construction.
            var key = new DBKey() { Key = MyClass.GetCurrentItem().AccountID, Type = DBType.Physical };
            return BGroup.GetSumGroup(key);
        }

        /// <summary>
        /// 获取暂停推广的组数量
        /// </summary>
        public int GetSumPauseGroup()
        {
            var key = new DBKey() { Key = MyClass.GetCurrentItem().AccountID, Type = DBType.Physical };
            return BGroup.GetSumPauseGroup(key);
        }

        /// <summary>
        /// 获取空推广组的数量
        /// </summary>
        /// <returns></returns>
        public int GetSumEmpty()
        {
            var key = new DBKey() { Key = MyClass.GetCurrentItem().AccountID, Type = DBType.Physical };
            return BGroup.GetSumEmptyGroup(key);
        }

        /// <summary>
        /// 获取无关键词组的数量
        /// </summary>
        public int GetSumEmptyByKeyword()
        {
            var key = new DBKey() { Key = MyClass.GetCurrentItem().AccountID, Type = DBType.Physical };
            return BGroup.GetSumEmptyByKeyword(key);
        }

        /// <summary>
        /// 获取缺少推广创意的组的数量
        /// </summary>
        public int GetSumEmptyByIdea()
        {
            var key = new DBKey() { Key = MyClass.GetCurrentItem().AccountID, Type = DBType.Physical };
            return BGroup.GetSumEmptyByIdea(key);
        }

        /// <summary>
        /// 获取有内容推广但推广有效关键词达不到1个的推广组的数量，不包含空推广计划
        /// </summary>
        public int GetSumLess()
        {
            var key = new DBKey() { Key = MyClass.GetCurrentItem().AccountID, Type = DBType.Physical };
            // Per the summary, this count covers groups that have content but fewer than one valid
            // item, with empty groups excluded, so it is not meant to overlap GetSumEmpty.
            return BGroup.GetSumLessGroup(key);
        }

        /// <summary>
        /// 获取有关键词,但是有效关键词为0的组数量
        /// </summary>
        public int GetSumLessByKeyword()
        {
            var key = new DBKey() { Key = MyClass.GetCurrentItem().AccountID, Type = DBType.Physical };
            return BGroup.GetSumLessByKeyword(key);
        }

        /// <summary>
        /// 获取有内容推广但推广有效创意达不到1个的推广组的数量，不包含空推广计划
        /// </summary>
        public int GetSumLessByIdea()
        {
            var key = new DBKey() { Key = MyClass.GetCurrentItem().AccountID, Type = DBType.Physical };
            return BGroup.GetSumLessByIdea(key);
        }

        /// <summary>
        /// 获取有重复关键词的组的数量
        /// </summary>
        /// <returns></returns>
        public int GetSumRepeat()
        {
            var key = new DBKey() { Key = MyClass.GetCurrentItem().AccountID, Type = DBType.Physical };
            return BGroup.GetSumRepeat(key);
        }

        /// <summary>
        /// 获取无展现报告但状态开启的推广组的数量
        /// </summary>
        public int GetSumNoImpressionGroup()
        {
            var key = new DBKey() { Key = MyClass.GetCurrentItem().AccountID, Type = DBType.Physical };
            // Report-based counts go through BGroupReport rather than BGroup and are limited to
            // the createReport window from the constructor.
            return BGroupReport.GetSumNoImpressionGroup(key, createReport);
        }

        /// <summary>
        /// 获取无点击报告但状态开启的推广组的数量
        /// </summary>
        public int GetSumNoClickGroup()
        {
            var key = new DBKey() { Key = MyClass.GetCurrentItem().AccountID, Type = DBType.Physical };
            return BGroupReport.GetSumNoClickGroup(key, createReport);
        }

        /// <summary>
        /// 获取无点击报告但状态开启的推广组的列表
        /// </summary>
        public List<MReportData> GetListNoClickGroup()
        {
            var key = new DBKey() { Key = MyClass.GetCurrentItem().AccountID, Type = DBType.Physical };

            // Returns the rows behind GetSumNoClickGroup, using the same key and report window, so
            // the list and the count describe the same period.
            return BGroupReport.GetListNoClickGroup(key, createReport);
        }

        /// <summary>
        /// 获取无展现报告但状态开启的推广组的列表
        /// </summary>
        public List<MReportData> GetListNoImpressionGroup()
        {
            var key = new DBKey() { Key = MyClass.GetCurrentItem().AccountID, Type = DBType.Physical };

            return BGroupReport.GetListNoImpressionGroup(key, createReport);
        }

        /// <summary>
        /// 获取有重复关键词的组列表
        /// </summary>
        public List<MRepeatData> GetListReportGroup()
        {
            // Fetches the groups counted by GetSumRepeat through BGroup.GetListRepeatGroup.
            var key = new DBKey() { Key = MyClass.GetCurrentItem().AccountID, Type = DBType.Physical };

            return BGroup.GetListRepeatGroup(key);
        }

        /// <summary>
        /// 获取暂停状态的组列表
        /// </summary>
        public List<MStatusData> GetListPauseGroup()
        {
            var key = new DBKey() { Key = MyClass.GetCurrentItem().AccountID, Type = DBType.Physical };

            return BGroup.GetListPauseGroup(key);
        }

        /// <summary>
        /// 获取空推广组列表
        /// </summary>
        public List<MEmptyData> GetListEmptyGroup()
        {
            var key = new DBKey() { Key = MyClass.GetCurrentItem().AccountID, Type = DBType.Physical };

            return BGroup.GetListEmptyGroup(key);
        }

        /// <summary>
        /// 获取有推广但有效达不到1个的推广组列表
        /// </summary>
        public List<MEmptyData> GetListLessGroup()
        {
            var key = new DBKey() { Key = MyClass.GetCurrentItem().AccountID, Type = DBType.Physical };

            return BGroup.GetListLessGroup(key);
        }
        #endregion

        /// <summary>
        /// 推广组数据体检
        /// </summary>
        public void StartPhysical()
        {
            // One try covers the whole sequence, so an exception in any query or any event handler
            // ends the run at that point. The remaining stages are skipped, and no Complete state
            // is raised for the stage that failed.
            try
            {
                //总推广组数
                int sumGroups = GetSumGroup();

                // The total group count is read before the first state event and reused as
                // SumGroups in every data event below, so all six stages report against one total.
                OnStateChanged(new PhysicalStateChangedArgs() { State = PhyState.PhyIng, UnitType = EPhysicalUnit.GroupEmpty });

                #region 空推广组
                // The three empty counts are separate queries. Each one re-reads the current
                // account, so they are consistent only if the account does not change mid-run.
                int sumEmpty = GetSumEmpty();
                int sumemptybykeyword = GetSumEmptyByKeyword();
                int sumemptybyidea = GetSumEmptyByIdea();

                // Only the fields for this stage are set. Type tells a handler which fields carry
                // results, and the remaining count fields are left unset.
                OnDataChanged(new GroupDataChangedArgs()
                {
                    SumGroups = sumGroups,
                    SumEmpty = sumEmpty,
                    SumEmptyByKeyword = sumemptybykeyword,
                    SumEmptyByIdea = sumemptybyidea,
                    Type = EPhysicalItem.GroupEmpty
                });

                // Complete is raised after the data event, so handlers receive the counts before
                // they see the stage finish. State events use EPhysicalUnit while data events use
                // EPhysicalItem.
                OnStateChanged(new PhysicalStateChangedArgs() { State = PhyState.Complete, UnitType = EPhysicalUnit.GroupEmpty });
                #endregion

                #region 无有效推广内容组
                // The second stage repeats the pattern of the first, using the three
                // less-than-one-valid counts instead of the empty counts.
                OnStateChanged(new PhysicalStateChangedArgs() { State = PhyState.PhyIng, UnitType = EPhysicalUnit.GroupLess });

                int sumLess = GetSumLess();
                int sumlessbykeyword = GetSumLessByKeyword();
                int sumlessbyidea = GetSumLessByIdea();

                OnDataChanged(new GroupDataChangedArgs()
                {
                    SumGroups = sumGroups,
                    SumLess = sumLess,
                    SumLessByKeyword = sumlessbykeyword,
                    SumLessByIdea = sumlessbyidea,
                    Type = EPhysicalItem.GroupLess
                });

                OnStateChanged(new PhysicalStateChangedArgs() { State = PhyState.Complete, UnitType = EPhysicalUnit.GroupLess });
                #endregion

                #region 关键词重复推广组
                // The repeat stage makes a single query and reports only SumRepeatGroup next to
                // the total.
                OnStateChanged(new PhysicalStateChangedArgs() { State = PhyState.PhyIng, UnitType = EPhysicalUnit.GroupRepeat });

                int sumRepeat = GetSumRepeat();

                OnDataChanged(new GroupDataChangedArgs()
                {
                    SumGroups = sumGroups,
                    SumRepeatGroup = sumRepeat,
                    Type = EPhysicalItem.GroupRepeat
                });

                OnStateChanged(new PhysicalStateChangedArgs() { State = PhyState.Complete, UnitType = EPhysicalUnit.GroupRepeat });
                #endregion

                #region 状态暂停的推广组
                // The pause stage makes a single query and reports only SumPause next to the
                // total.
                OnStateChanged(new PhysicalStateChangedArgs() { State = PhyState.PhyIng, UnitType = EPhysicalUnit.GroupPause });

                int sumPause = GetSumPauseGroup();

                OnDataChanged(new GroupDataChangedArgs()
                {
                    SumGroups = sumGroups,
                    SumPause = sumPause,
                    Type = EPhysicalItem.GroupPause
                });

                OnStateChanged(new PhysicalStateChangedArgs() { State = PhyState.Complete, UnitType = EPhysicalUnit.GroupPause });
                #endregion

                #region 无展现报告推广组
                // This state uses the unit GroupImpression, while its data event is tagged with
                // the item GroupNoImpression. Handlers that match states to data must pair these
                // two names.
                OnStateChanged(new PhysicalStateChangedArgs() { State = PhyState.PhyIng, UnitType = EPhysicalUnit.GroupImpression });

                int sumNoImpression = GetSumNoImpressionGroup();

                OnDataChanged(new GroupDataChangedArgs()
                {
                    SumGroups = sumGroups,
                    SumNoImpression = sumNoImpression,
                    Type = EPhysicalItem.GroupNoImpression
                });

                OnStateChanged(new PhysicalStateChangedArgs() { State = PhyState.Complete, UnitType = EPhysicalUnit.GroupImpression });
                #endregion

                #region 无点击报告推广组
                // The last stage pairs the unit GroupClick with the item GroupNoClick and uses the
                // same report window as the impression stage.
                OnStateChanged(new PhysicalStateChangedArgs() { State = PhyState.PhyIng, UnitType = EPhysicalUnit.GroupClick });

                int sumNoClick = GetSumNoClickGroup();

                OnDataChanged(new GroupDataChangedArgs()
                {
                    SumGroups = sumGroups,
                    SumNoClick = sumNoClick,
                    Type = EPhysicalItem.GroupNoClick
                });

                OnStateChanged(new PhysicalStateChangedArgs() { State = PhyState.Complete, UnitType = EPhysicalUnit.GroupClick });
                #endregion
            }
            catch (Exception ce)
            {
                // The error is logged and not rethrown, so the caller returns normally. Listeners
                // can tell the run stopped only because later PhyIng or Complete states never
                // arrive.
                MyLog.GallaLor.Print.Error("StartPhysical 推广组数据体检出错", ce);
            }
        }

        /// <summary>
        /// 体检项目的状态变化
        /// </summary>
        /// <param name="args"></param>
        private void OnStateChanged(PhysicalStateChangedArgs args)
        {
            // Subscribers are invoked synchronously on the thread running StartPhysical, with this
            // instance as sender. If nobody is subscribed, nothing happens.
            if (Event_StateChanged != null)
            {
                Event_StateChanged(this, args);
            }
        }

        /// <summary>
        /// 项目数据变化
        /// </summary>
        /// <param name="args"></param>
        private void OnDataChanged(GroupDataChangedArgs args)
        {
            // Same pattern as OnStateChanged, for data events. A handler that throws here is
            // caught by StartPhysical's try and ends the run.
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
