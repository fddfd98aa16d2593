/*
 * Runs an account-level health check and shows its results in an AccountItem view. GetEditor
 * creates the view, and PhysicalStart needs that view to exist: it hooks onto an AccountLogic,
 * runs that logic's check synchronously and turns each data event into one result row. Rows live
 * in an observable collection bound to the view, one per check unit; a row is created the first
 * time its unit is looked up and is added on the UI thread through the view's dispatcher. Each
 * data event sets a row's text and level and raises StateChanged with the same text and level.
 * Each unit state event updates the row's state and raises LevelChanged once that unit is
 * complete. The cost and impression figures from the latest events are kept in fields and reset at
 * the start of each run.
 */
#region Using

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

using Pro.GallaLor.Command;
using Pro.GallaLor.Common;
using Pro.GallaLor.Control.Component;
using Pro.GallaLor.DalModel.Baidu;
using Pro.GallaLor.Log;
using Pro.GallaLor.Logic;
using Pro.GallaLor.Model;
using Pro.GallaLor.MyEnum;
using Pro.GallaLor.Window;

#endregion Using

namespace Pro.GallaLor.Control.PhyItems.Manager
{
    /// <summary>
    /// 体检账户管理器
    /// </summary>
    public class MAccountItem
    {
        #region Private Members

        /// <summary>
        /// View that shows the result rows. It is set only by GetEditor, so GetEditor must run
        /// before PhysicalStart or any event handler, since they all use it or its dispatcher.
        /// </summary>
        private AccountItem _Editor;

        /// <summary>
        /// Logic whose events feed this manager. It is assigned and subscribed to in PhysicalStart.
        /// </summary>
        private AccountLogic _logic;

        /// <summary>
        /// Figures copied from the latest Cost and impression data events. ClearData zeroes them
        /// before a run.
        /// </summary>
        private MAccount mAccount;
        private double avgCost;
        private double maxCost;
        private int sumImp;
        private int sumImpPC;
        private int sumImpMobile;

        /// <summary>
        /// Rows bound to the view, holding at most one per EPhysicalUnit when GetItemByUnit finds
        /// or creates them. PhysicalStart replaces this collection with a new one on each run.
        /// </summary>
        private ObservableCollection<MPhysicalItem> source;
        /// <summary>
        /// Offline time entries from the last OfflineTime event, read in pairs with the offline
        /// time first. ClearData does not reset this field.
        /// </summary>
        private List<MOfflineTime> list;
        #endregion Private Members

        /// <summary>
        /// 获取账户项
        /// </summary>
        /// <returns></returns>
        public AccountItem GetEditor()
        {
            // Each call replaces the stored view, so later work goes to the newest one.
            _Editor = new AccountItem();
            return _Editor;
        }

        #region Public

        /// <summary>
        /// Raised at the start and end of a run and once for each data event, carrying header,
        /// description, level and state.
        /// </summary>
        public event DelegatePhysicalStateChanged StateChanged;

        /// <summary>
        /// Raised with only Level set, when a unit's state event reports Complete.
        /// </summary>
        public event DelegatePhysicalStateChanged LevelChanged;

        #endregion Public

        #region Event Handle
        /// <summary>
        /// 开始检查环节
        /// </summary>
        /// <param name="logic"></param>
        public void PhysicalStart(AccountLogic logic)
        {
            try
            {
                // Resets the cached figures and empties the previous run's rows before anything
                // new is shown.
                ClearData();

                // 等待控件初始化完毕
                bool loaded = true;
                // loaded starts as true and changes only when the dispatcher runs this queued
                // check. So the loop below sleeps only if a queued check has already run and found
                // the control not yet loaded. While that is the case, a new check is queued every
                // second.
                _Editor.Dispatcher.BeginInvoke((Action)(() =>
                {
                    loaded = _Editor.IsLoaded;
                }));
                while (!loaded)
                {
                    Thread.Sleep(1000);
                    _Editor.Dispatcher.BeginInvoke((Action)(() =>
                    {
                        loaded = _Editor.IsLoaded;
                    }));
                }

                _logic = logic;

                // Handlers are attached before StartPhysical so that they receive the events that
                // call raises.
                _logic.Event_DataChanged += _logic_Event_DataChanged;
                _logic.Event_StateChanged += _logic_Event_StateChanged;

                _Editor.Dispatcher.BeginInvoke((Action)(() =>
                {
                    _Editor.State = PhyState.PhyIng;
                }));

                // A fresh collection is created for each run and bound to the view, which leaves
                // the old rows behind.
                source = new ObservableCollection<MPhysicalItem>();
                _Editor.ItemSource = source;

                OnStateChanged(new PhysicalStateChangedArgs
                {
                    Header = "正在进行账户数据检查",
                    Desc = "检查中...",
                    State = PhyState.PhyIng,
                });

                // Runs synchronously on this thread, and the data and state handlers run during
                // this call. The Complete notification below is therefore raised only after all
                // checks have returned.
                _logic.StartPhysical();

                OnStateChanged(new PhysicalStateChangedArgs
                {
                    Header = "账户数据完成",
                    Desc = "检查完成",
                    State = PhyState.Complete,
                });
                // Once the run finishes, the list is sorted by Level in descending order so that
                // the most severe rows come first, and only then is it made visible.
                _Editor.Dispatcher.BeginInvoke((Action)(() =>
                {
                    _Editor.State = PhyState.Complete;

                    _Editor.ListBox_Source.Items.SortDescriptions.Clear();
                    _Editor.ListBox_Source.Items.SortDescriptions.Add(new SortDescription("Level", ListSortDirection.Descending));

                    _Editor.ListBoxVisible = true;
                }));
            }
            catch (Exception ex)
            {
                MyLog.GallaLor.Print.Error("账户结构检查出错", ex);
            }
        }

        private void _logic_Event_StateChanged(object sender, PhysicalStateChangedArgs arg)
        {
            var level = PhyLevel.Default;
            
            // Looks up the row for the reporting unit, creating it if needed, then copies the new
            // state and reads the row's current level.
            MPhysicalItem item = GetItemByUnit(arg.UnitType);
            item.State = arg.State;
            level = item.Level;

            // Only a completed unit reports its level. Earlier states only update the row.
            if (arg.State == PhyState.Complete)
            {
                OnLevelChanged(new PhysicalStateChangedArgs
                {
                    Level = level,
                });
            }
        }

        private void _logic_Event_DataChanged(object sender, AccountDataChangedArgs args)
        {
            var info = "";
            
            MPhysicalItem item;
            // Each case builds a message, writes it and a level to the row for its unit, and
            // raises StateChanged with the same text and level.
            switch (args.Type)
            {
                case EPhysicalItem.OfflineTime:
                    list = args.OfflineTime;
                    // The entries are read as offline/online pairs, so the count is halved and the
                    // last two entries are the final offline and online times. For example, four
                    // entries give "2 times", with list[2] as the offline time and list[3] as the
                    // online time.
                    if (list != null && list.Count > 0)
                    {
                        info = "存在异常下线:" + list.Count / 2 + "次; 最后一次是:" +
                               list[list.Count - 2] + "下线," + list[list.Count - 1] + "上线.";

                        item = GetItemByUnit(EPhysicalUnit.AccountOffline);
                        item.Text = info;
                        item.Level = PhyLevel.Warning;
                        item.CommandVisibility = Visibility.Visible;

                        OnStateChanged(new PhysicalStateChangedArgs
                        {
                            Header = "异常下线检测",
                            Desc = info,
                            Level = PhyLevel.Warning,
                            State = PhyState.Complete,
                        });
                    }
                    else
                    {
                        // With no entries, the row is marked Right. The detail command is shown in
                        // both branches.
                        info = "近一段时间未发生账户异常下线.表现良好.";
                        item = GetItemByUnit(EPhysicalUnit.AccountOffline);
                        item.Text = info;
                        item.Level = PhyLevel.Right;
                        item.CommandVisibility = Visibility.Visible;

                        OnStateChanged(new PhysicalStateChangedArgs
                        {
                            Header = "异常下线检测",
                            Desc = info,
                            Level = PhyLevel.Right,
                            State = PhyState.Complete,
                        });
                    }

                    break;
                case EPhysicalItem.Cost:
                    mAccount = args.MAccount;
                    avgCost = args.AvgCost;
                    maxCost = args.MaxCost;

                    // Days of spending the balance covers at the average daily cost, rounded. For
                    // example, a balance of 300 at an average cost of 50 gives 6. If the average
                    // cost is 0, the double division yields infinity or NaN, and neither is below
                    // 10.
                    var day = Math.Round(mAccount.Balance / avgCost);

                    // The budget test comes first. If the budget is less than 10 above the highest
                    // daily cost, the result is a Tip even when the balance is low. For example,
                    // budget 100 and highest cost 95 give 5, which takes this branch.
                    if (mAccount.Budget - maxCost < 10)
                    {
                        info = "近一段日最高消耗的:" + maxCost + ",当前预算为:" + mAccount.Budget + ",建议增加预算";

                        item = GetItemByUnit(EPhysicalUnit.AccountCost);
                        item.Text = info;
                        item.Level = PhyLevel.Tip;

                        OnStateChanged(new PhysicalStateChangedArgs
                        {
                            Header = "账户余额检测",
                            Desc = info,
                            Level = PhyLevel.Tip,
                            State = PhyState.Complete,
                        });

                    }
                    else if (day < 10)
                    {
                        info = "账户余额仅能满足" + day + "天消费,建议及时充值";
                        item = GetItemByUnit(EPhysicalUnit.AccountCost);
                        item.Text = info;
                        item.Level = PhyLevel.Warning;

                        OnStateChanged(new PhysicalStateChangedArgs
                        {
                            Header = "账户余额检测",
                            Desc = info,
                            Level = PhyLevel.Warning,
                            State = PhyState.Complete,
                        });
                    }
                    else
                    {
                        info = "每日预算充足,账户余额充足";

                        item = GetItemByUnit(EPhysicalUnit.AccountCost);
                        item.Text = info;
                        item.Level = PhyLevel.Right;

                        // This success case uses the header "账户预算检测", while the two other cost
                        // cases use "账户余额检测".
                        OnStateChanged(new PhysicalStateChangedArgs
                        {
                            Header = "账户预算检测",
                            Desc = info,
                            Level = PhyLevel.Right,
                            State = PhyState.Complete,
                        });
                    }

                    break;

                case EPhysicalItem.PCImpression:
                    // The total impression count is shared with the mobile case, and whichever
                    // event arrives last overwrites it.
                    sumImp = args.SumImpression;
                    sumImpPC = args.SumImpression_PC;

                    // The share is a percentage rounded to two decimals. For example, 1234 PC
                    // impressions out of 5000 give round(0.2468 × 10000) / 100 = 24.68. It stays 0
                    // when either count is 0.
                    double pcUltraio = 0;
                    if (sumImp > 0 && sumImpPC > 0)
                        pcUltraio = Math.Round(sumImpPC * 1.0/ sumImp * 10000)/100;

                    // Any PC impressions give a Tip showing the count and share. None at all gives
                    // a Warning.
                    if (sumImpPC > 0)
                    {
                        info = "该账户近一周PC展现总量为:" + sumImpPC + ",占总展现显的" + pcUltraio + "%";
                        item = GetItemByUnit(EPhysicalUnit.AccountPCReport);
                        item.Text = info;
                        item.Level = PhyLevel.Tip;

                        OnStateChanged(new PhysicalStateChangedArgs
                        {
                            Header = "账户报告检测",
                            Desc = info,
                            Level = PhyLevel.Tip,
                            State = PhyState.Complete,
                        });
                    }
                    else
                    {
                        info = "该账户无PC展现量.";
                        item = GetItemByUnit(EPhysicalUnit.AccountPCReport);
                        item.Text = info;
                        item.Level = PhyLevel.Warning;

                        OnStateChanged(new PhysicalStateChangedArgs
                        {
                            Header = "账户报告检测",
                            Desc = info,
                            Level = PhyLevel.Warning,
                            State = PhyState.Complete,
                        });
                    }
                    break;
                case EPhysicalItem.MobileImpression:
                    sumImp = args.SumImpression;
                    sumImpMobile = args.SumImpression_Mobile;

                    double moUltraio = 0;
                    // Same percentage formula as the PC case. For example, 250 out of 1000 gives
                    // 25.
                    if (sumImp > 0 && sumImpMobile > 0)
                        moUltraio = Math.Round(sumImpMobile * 1.0 / sumImp * 10000) / 100;

                    if (sumImpMobile > 0)
                    {
                        info = "该账户近一周移动展现总量为:" + sumImpMobile + ",占总展现显的" + moUltraio + "%";
                        item = GetItemByUnit(EPhysicalUnit.AccountMobileReport);
                        item.Text = info;
                        item.Level = PhyLevel.Tip;

                        OnStateChanged(new PhysicalStateChangedArgs
                        {
                            Header = "账户报告检测",
                            Desc = info,
                            Level = PhyLevel.Tip,
                            State = PhyState.Complete,
                        });
                    }
                    else
                    {
                        info = "该账户无移动展现量.";
                        item = GetItemByUnit(EPhysicalUnit.AccountMobileReport);
                        item.Text = info;
                        item.Level = PhyLevel.Warning;

                        OnStateChanged(new PhysicalStateChangedArgs
                        {
                            Header = "账户报告检测",
                            Desc = info,
                            Level = PhyLevel.Warning,
                            State = PhyState.Complete,
                        });
                    }
                    break;
            }
        }
        #endregion Event Handle

        #region Private Method

        /// <summary>
        /// 清空上次检查的数据
        /// </summary>
        private void ClearData()
        {
            mAccount = null;
            avgCost = 0;
            maxCost = 0;
            sumImp = 0;
            sumImpPC = 0;
            sumImpMobile = 0;

            // source is null before the first run. Invoke clears it synchronously on the UI
            // thread, so the clear finishes before the rest of the run starts.
            if (source != null)
                _Editor.Dispatcher.Invoke((Action)(() =>
                {
                    source.Clear();
                }));
        }
        /// <summary>
        /// 触发状态变化事件
        /// </summary>
        /// <param name="args"></param>
        private void OnStateChanged(PhysicalStateChangedArgs args)
        {
            // Handlers run on whichever thread raises the event, which during a run is the thread
            // that called StartPhysical.
            if (StateChanged != null)
            {
                StateChanged(this, args);
            }
        }

        /// <summary>
        /// 触发分值变化事件
        /// </summary>
        /// <param name="args"></param>
        private void OnLevelChanged(PhysicalStateChangedArgs args)
        {
            if (LevelChanged != null)
            {
                LevelChanged(this, args);
            }
        }

        private void _Editor_Event_MobileReportDetail(object sender, RoutedEventArgs e)
        {
        }

        private void _Editor_Event_PCReportDetail(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Static so that it can serve as the offline row's command action; the command parameter
        /// is ignored. Opens the offline detail window as a modal dialog owned by the main window.
        /// </summary>
        public static void _Editor_Event_OfflineTimeDetail(object param)
        {
            var wo = new OfflineDetail(EPhysicalUnit.AccountOffline); 
            wo.Owner = Application.Current.MainWindow;
            wo.ShowDialog();
        }

        private void _Editor_Event_CostDetail(object sender, RoutedEventArgs e)
        { }
        #endregion Private Method

        /// <summary>
        /// 根据枚举查询对应的ListData
        /// </summary>
        /// <param name="unit"></param>
        /// <returns></returns>
        private MPhysicalItem GetItemByUnit(EPhysicalUnit unit)
        {
            try
            {
                MPhysicalItem mTarget = null;
                var val = unit;
                // Linear search by unit. The first match is returned, so a unit is only created
                // when no row for it exists yet.
                foreach (MPhysicalItem item in source)
                {
                    if (item.Unit == val)
                    {
                        mTarget = item;
                        break;
                    }
                }
                if (mTarget == null)
                {
                    // A new row starts with its command hidden and a default title and text for
                    // its unit. Only the offline row gets a detail command.
                    switch (unit)
                    {
                        case EPhysicalUnit.AccountOffline:
                            mTarget = new MPhysicalItem
                            {
                                CommandText = "查看",
                                Unit = EPhysicalUnit.AccountOffline,
                                CommandVisibility = Visibility.Collapsed,
                                Title = "异常下线",
                                Text = "近七日内账户下线情况检测",
                            };
                            mTarget.DetailCommand = new ExcuteCommand(_Editor_Event_OfflineTimeDetail);
                            break;
                        case EPhysicalUnit.AccountCost:
                            mTarget = new MPhysicalItem
                            {
                                CommandText = "查看",
                                Unit = EPhysicalUnit.AccountCost,
                                CommandVisibility = Visibility.Collapsed,
                                Title = "消耗",
                                Text = "检测预算与余额是否充足",
                            };
                            break;
                        case EPhysicalUnit.AccountPCReport:
                            mTarget = new MPhysicalItem
                            {
                                CommandText = "查看",
                                Unit = EPhysicalUnit.AccountPCReport,
                                CommandVisibility = Visibility.Collapsed,
                                Title = "PC报告",
                                Text = "近七天PC报告数据",
                            };
                            break;
                        case EPhysicalUnit.AccountMobileReport:
                            mTarget = new MPhysicalItem
                            {
                                CommandText = "查看",
                                Unit = EPhysicalUnit.AccountMobileReport,
                                CommandVisibility = Visibility.Collapsed,
                                Title = "移动报告",
                                Text = "近七天移动报告数据",
                            };
                            break;
                    }
                    // Invoke waits for the add to finish on the UI thread, so the next lookup for
                    // the same unit finds this row.
                    _Editor.Dispatcher.Invoke((Action)(() =>
                    {
                        source.Add(mTarget);
                    }));
                }
                return mTarget;
            }
            catch (Exception ex)
            {
                MyLog.GallaLor.Print.Error("获取账户级体检项出错", ex);
                return null;
            }
        }
    }
}
