/*
 * Runs the plan-level health check and turns its results into rows shown in a PlanItem view. A
 * caller first gets the view from GetEditor and then calls PhysicalStart with a PlanLogic. That
 * call subscribes to the logic's data and state events, binds a fresh row collection to the view,
 * starts the logic and finally sorts the rows by level. Each data event carries counts for one
 * kind of check; the handler finds or creates the matching row, works out the share of affected
 * plans, grades it and forwards a summary through StateChanged. State events update a row and, on
 * completion, report its level through LevelChanged.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Windows.Threading;
using System.Threading;
using System.Windows;
using Pro.GallaLor.Log;
using Pro.GallaLor.MyEnum;
using Pro.GallaLor.Control.Component;
using Pro.GallaLor.Logic;
using Pro.GallaLor.Model;
using Pro.GallaLor.Command;
using Pro.GallaLor.Common;
using Pro.GallaLor.Window;

namespace Pro.GallaLor.Control.PhyItems.Manager
{
    public class MPlanItem
    {
        #region 实例化对象
        private PlanItem _Editor = null;
        /// <summary>
        /// Each call builds a new PlanItem and replaces the stored one, so PhysicalStart and the
        /// row lookups act on the view from the latest call. PhysicalStart reads _Editor at once,
        /// so this must have run first.
        /// </summary>
        public PlanItem GetEditor()
        {
            _Editor = new PlanItem();
            return _Editor;
        }
        #endregion

        /// <summary>
        /// Raised at the start and end of a run and once per graded check. Each time it carries a
        /// header and description text along with the state and, for graded checks, the level.
        /// </summary>
        public event DelegatePhysicalStateChanged StateChanged;
        /// <summary>
        /// Raised only when a row's state becomes Complete. It carries that row's current level and
        /// no header or description.
        /// </summary>
        public event DelegatePhysicalStateChanged LevelChanged;

        /// <summary>
        /// Drives one full check: reset, wait for the view, subscribe, bind rows, run the logic,
        /// then sort. Any exception is logged and not rethrown, so callers learn of a failure only
        /// through the log.
        /// </summary>
        public void PhysicalStart(PlanLogic logic)
        {
            try
            {
                ClearData();
                // The flag starts true and changes only through callbacks queued with BeginInvoke.
                // The loop therefore runs only after such a callback has already set it false;
                // each pass then sleeps one second and queues another check of IsLoaded.
                bool _flagLoaded = true;
                _Editor.Dispatcher.BeginInvoke(new Action(() => { _flagLoaded = _Editor.IsLoaded; }));
                while (!_flagLoaded)
                {
                    System.Threading.Thread.Sleep(1000);
                    _Editor.Dispatcher.BeginInvoke(new Action(() => { _flagLoaded = _Editor.IsLoaded; }));
                }

                this._logic = logic;
                // These handlers are added on every call, so starting twice with the same logic
                // object runs each handler twice per event.
                _logic.Event_DataChanged += new DelegatePlanDataChanged(_logic_Event_DataChanged);
                _logic.Event_StateChanged += new DelegatePhysicalStateChanged(_logic_Event_StateChanged);             
                // Changes to the view are queued to its dispatcher with BeginInvoke. They are
                // applied later on the UI thread and do not hold up this method.
                _Editor.Dispatcher.BeginInvoke(new Action(() =>
                {
                    _Editor.State = PhyState.PhyIng;
                }));
                // The new collection replaces the one ClearData emptied. Rows appear in it only as
                // GetItemByUnit creates them while the logic raises its events.
                this.source = new ObservableCollection<MPhysicalItem>();
                _Editor.ItemSource = this.source;
                OnStateChanged(new PhysicalStateChangedArgs { Header = "正在进行推广计划数据检查", Desc = "检查中...", State = PhyState.PhyIng });
                this._logic.StartPhysical();
                // This completion notice is sent as soon as StartPhysical returns. It follows the
                // per-check notices only if the logic raises its events before returning.
                OnStateChanged(new PhysicalStateChangedArgs { Header = "推广计划数据完成", Desc = "检查完成", State = PhyState.Complete });
                _Editor.Dispatcher.BeginInvoke(new Action(() =>
                {
                    _Editor.State = PhyState.Complete;
                    // Clearing first leaves a single sort rule when the check runs again. Sorting
                    // by Level descending puts rows with the larger Level value at the top.
                    _Editor.ListBox_Source.Items.SortDescriptions.Clear();
                    _Editor.ListBox_Source.Items.SortDescriptions.Add(new System.ComponentModel.SortDescription("Level",System.ComponentModel.ListSortDirection.Descending));
                    _Editor.ListBoxVisible = true;
                }));
            }
            catch (Exception ex)
            {
                MyLog.GallaLor.Print.Error("推广计划检查出错",ex);
            }
        }

        #region 事件
        /// <summary>
        /// Finds the row named by arg.UnitType, creating it if it is absent, and copies the new
        /// state onto it. Only a Complete state raises LevelChanged, using whatever level a data
        /// event set earlier or the row's default.
        /// </summary>
        private void _logic_Event_StateChanged(object sender, PhysicalStateChangedArgs arg)
        {
            PhyLevel level = PhyLevel.Default;
            MPhysicalItem item = this.GetItemByUnit(arg.UnitType);
            item.State = arg.State;
            level = item.Level;
            if (arg.State == PhyState.Complete)
            {
                OnLevelChanged(new PhysicalStateChangedArgs { Level = level });
            }
        }
        /// <summary>
        /// Each case stores the plan total and the affected count, turns them into a percentage
        /// with two decimals, grades it and rewrites the matching row. A share above 50 grades
        /// Error, above 30 Warning, above 0 Tip, and anything else Right.
        /// </summary>
        private void _logic_Event_DataChanged(object sender, PlanDataChangedArgs args)
        {     
            string desc = "";
            PhyLevel level;
            switch (args.Type)
            {
                case EPhysicalItem.PlanEmpty:
                    this.sumplans = args.SumPlans; this.sumempty = args.SumEmpty;
                    // Multiplying by 10000, rounding and then dividing by 100 keeps two decimals.
                    // For example, 3 empty plans out of 8 gives 0.375, then 3750, then 37.5, which
                    // is above 30 and so grades Warning.
                    double perEmpty = System.Math.Round(this.sumempty * 1.0 / this.sumplans * 10000) / 100;
                    if (perEmpty > 50){ level = PhyLevel.Error; } else if (perEmpty > 30){ level = PhyLevel.Warning; } else if (perEmpty > 0){ level = PhyLevel.Tip; } else { level = PhyLevel.Right; }
                    MPhysicalItem item = this.GetItemByUnit(EPhysicalUnit.PlanEmpty);
                    // A non-zero count makes the row's command visible so the details can be
                    // opened. With a zero count the row is graded Right and its command visibility
                    // is left unchanged.
                    if (this.sumempty > 0)
                    {
                        desc = "没有数据的的推广计划" + this.sumempty + "个,占比" + perEmpty + "%";
                        item.Text = desc;
                        item.Level = level;
                        item.CommandVisibility = Visibility.Visible;
                        OnStateChanged(new PhysicalStateChangedArgs { Header = "推广计划结构据检查", Desc = desc, Level = level, State = PhyState.Complete });
                    }
                    else 
                    {
                        desc = "推广计划结构检测正常";
                        item.Text = desc;
                        item.Level = PhyLevel.Right;
                        OnStateChanged(new PhysicalStateChangedArgs { Header = "推广计划结构据检查", Desc = desc, Level = PhyLevel.Right, State = PhyState.Complete });
                    }
                    break;
                case EPhysicalItem.PlanPause:
                    this.sumplans = args.SumPlans; this.sumpause = args.SumPause;
                    double perPause = System.Math.Round(this.sumpause * 1.0 / this.sumplans * 10000) / 100;
                    if (perPause > 50) { level = PhyLevel.Error; } else if (perPause > 30) { level = PhyLevel.Warning; } else if (perPause > 0) { level = PhyLevel.Tip; } else { level = PhyLevel.Right; }
                      // This reuses the item variable declared in the PlanEmpty case. All sections
                      // of a C# switch share one scope, so later cases assign it rather than
                      // declare it again.
                      item = this.GetItemByUnit(EPhysicalUnit.PlanPause);
                    if (this.sumpause > 0)
                    {
                        desc = "暂停推广的推广计划" + this.sumpause + "个,占比"+perPause+"%";
                        item.Text = desc;
                        item.Level = level;
                        item.CommandVisibility = Visibility.Visible;
                        OnStateChanged(new PhysicalStateChangedArgs { Header = "暂停推广的推广计划检查", Desc = desc, Level = level, State = PhyState.Complete });
                    }
                    else
                    {
                        desc = "暂停推广的推广计划检测正常";
                        item.Text = desc;
                        item.Level = PhyLevel.Right;
                        OnStateChanged(new PhysicalStateChangedArgs { Header = "暂停推广的推广计划检查", Desc = desc, Level = PhyLevel.Right, State = PhyState.Complete });
                    }
                    break;
                case EPhysicalItem.PlanLessBudget:
                    this.sumplans = args.SumPlans; this.sumlessbudget = args.SumLessBudget;
                    double perLessBudget = System.Math.Round(this.sumlessbudget * 1.0 / this.sumplans * 10000) / 100;
                    if (perLessBudget > 50) { level = PhyLevel.Error; } else if (perLessBudget > 30) { level = PhyLevel.Warning; } else if (perLessBudget > 0) { level = PhyLevel.Tip; } else { level = PhyLevel.Right; }
                    item = this.GetItemByUnit(EPhysicalUnit.PlanLessBudget);
                    if (this.sumlessbudget > 0)
                    {
                        desc = "预算不足的推广计划" + this.sumlessbudget + "个,占比" + perLessBudget + "%";
                        item.Text = desc;
                        item.Level = level;
                        item.CommandVisibility = Visibility.Visible;
                        OnStateChanged(new PhysicalStateChangedArgs { Header = "预算不足的推广计划检查", Desc = desc, Level = level, State = PhyState.Complete });
                    }
                    else
                    {
                        desc = "预算不足的推广计划检测正常";
                        item.Text = desc;
                        item.Level = PhyLevel.Right;
                        OnStateChanged(new PhysicalStateChangedArgs { Header = "预算不足的推广计划检查", Desc = desc, Level = PhyLevel.Right, State = PhyState.Complete });
                    }
                    break;
                case EPhysicalItem.PlanOffline:
                    this.sumplans = args.SumPlans; this.sumoffline = args.SumOffline;
                    double perOffline = System.Math.Round(this.sumoffline * 1.0 / this.sumplans * 10000) / 100;
                    if (perOffline > 50) { level = PhyLevel.Error; } else if (perOffline > 30) { level = PhyLevel.Warning; } else if (perOffline > 0) { level = PhyLevel.Tip; } else { level = PhyLevel.Right; }
                    item = this.GetItemByUnit(EPhysicalUnit.PlanOffline);
                    if (this.sumoffline > 0)
                    {
                        desc = "近七天存在异常下线的推广计划" + this.sumoffline + "个,占比" + perOffline + "%";
                        item.Text = desc;
                        item.Level = level;
                        item.CommandVisibility = Visibility.Visible;
                        OnStateChanged(new PhysicalStateChangedArgs { Header = "推广计划异常下线检查", Desc = desc, Level = level, State = PhyState.Complete });
                    }
                    else
                    {
                        desc = "推广计划异常下线检测正常,近期无异常下线的推广计划";
                        item.Text = desc;
                        item.Level = PhyLevel.Right;
                        OnStateChanged(new PhysicalStateChangedArgs { Header = "推广计划异常下线检查", Desc = desc, Level = PhyLevel.Right, State = PhyState.Complete });
                    }
                    break;
                case EPhysicalItem.PlanNoImpression:
                    this.sumplans = args.SumPlans; this.sumnoimpression = args.SumNoImpression;
                    double perNoImpression = System.Math.Round(this.sumnoimpression * 1.0 / this.sumplans * 10000) / 100;
                    if (perNoImpression > 50) { level = PhyLevel.Error; } else if (perNoImpression > 30) { level = PhyLevel.Warning; } else if (perNoImpression > 0) { level = PhyLevel.Tip; } else { level = PhyLevel.Right; }
                    // No-impression counts go to the PlanImpression row, and no-click counts below
                    // go to PlanClick. The detail windows for these rows use the same units.
                    item = this.GetItemByUnit(EPhysicalUnit.PlanImpression);
                    if (this.sumnoimpression > 0)
                    {
                        desc = "近期无展现的推广计划" + this.sumnoimpression + "个,占比" + perNoImpression + "%";
                        item.Text = desc;
                        item.Level = level;
                        item.CommandVisibility = Visibility.Visible;
                        OnStateChanged(new PhysicalStateChangedArgs { Header = "推广计划报告检查", Desc = desc, Level = level, State = PhyState.Complete });
                    }
                    else
                    {
                        desc = "推广计划展现情况检测正常,未发现无展现的推广计划";
                        item.Text = desc;
                        item.Level = PhyLevel.Right;
                        OnStateChanged(new PhysicalStateChangedArgs { Header = "推广计划报告检查", Desc = desc, Level = PhyLevel.Right, State = PhyState.Complete });
                    }
                    break;
                case EPhysicalItem.PlanNoClick:
                    this.sumplans = args.SumPlans; this.sumnoclick = args.SumNoClick;
                    double perClick = 0;
                    // This case alone checks both counts before dividing. A total of zero, or no
                    // affected plans, leaves the share at 0 and the grade at Right.
                    if (sumplans > 0 && sumnoclick > 0)
                    {
                        perClick = System.Math.Round(this.sumnoclick * 1.0 / this.sumplans * 10000) / 100;
                    }
                    if (perClick > 50) { level = PhyLevel.Error; } else if (perClick > 30) { level = PhyLevel.Warning; } else if (perClick > 0) { level = PhyLevel.Tip; } else { level = PhyLevel.Right; }
                    item = this.GetItemByUnit(EPhysicalUnit.PlanClick);
                    if (this.sumnoclick > 0)
                    {
                        desc = "近期有展现无点击的推广计划" + this.sumnoclick + "个,占比" + perClick + "%";
                        item.Text = desc;
                        item.Level = level;
                        item.CommandVisibility = Visibility.Visible;
                        OnStateChanged(new PhysicalStateChangedArgs { Header = "推广计划报告检查", Desc = desc, Level = level, State = PhyState.Complete });
                    }
                    else
                    {
                        desc = "推广计划点击情况检测正常,未发现无点击的推广计划";
                        item.Text = desc;
                        item.Level = PhyLevel.Right;
                        OnStateChanged(new PhysicalStateChangedArgs { Header = "推广计划报告检查", Desc = desc, Level = PhyLevel.Right, State = PhyState.Complete });
                    }
                    break;
            }
        }
        /// <summary>
        /// Resets several of the running counts and, if an earlier run bound a collection, empties
        /// it. Invoke waits for the UI thread, so the old rows are gone before PhysicalStart binds
        /// the new collection.
        /// </summary>
        private void ClearData()
        {
            this.sumplans = 0;
            this.sumnoimpression = 0;
            this.sumpause = 0;
            this.sumoffline = 0;
            this.sumnoclick = 0;
            if (this.source != null)
            {
                _Editor.Dispatcher.Invoke(new Action(() => { this.source.Clear(); ; }));
            }
        }
        /// <summary>
        /// Raises StateChanged only when a handler is attached. Handlers run on the thread that
        /// calls this method.
        /// </summary>
        private void OnStateChanged(PhysicalStateChangedArgs args)
        {
            if (this.StateChanged != null)
                this.StateChanged(this, args);
        }
        private void OnLevelChanged(PhysicalStateChangedArgs args)
        {
            if (this.LevelChanged != null)
            {
                this.LevelChanged(this, args);
            }
        }
        #endregion

        #region 提供事件方法
        /// <summary>
        /// Each of these handlers ignores its parameter and opens a modal window for one unit,
        /// owned by the main window; ShowDialog blocks until that window closes. Being static, they
        /// hold no reference to this manager.
        /// </summary>
        public static void _Editor_Event_PauseDetail(object param)
        {
            StatusDetail detail = new StatusDetail(EPhysicalUnit.PlanPause);
            detail.Owner = System.Windows.Application.Current.MainWindow;
            detail.ShowDialog();
        }
        public static void _Editor_Event_LessBudgetDetail(object param)
        {
            StatusDetail detail = new StatusDetail(EPhysicalUnit.PlanLessBudget);
            detail.Owner = System.Windows.Application.Current.MainWindow;
            detail.ShowDialog();
        }
        public static void _Editor_Event_OfflineDetail(object param)
        {
            OfflineDetail detail = new OfflineDetail(EPhysicalUnit.PlanOffline);
            detail.Owner = System.Windows.Application.Current.MainWindow;
            detail.ShowDialog();
        }
        public static void _Editor_Event_NoImpressionDetail(object param)
        {
            ReportDetail detail = new ReportDetail(EPhysicalUnit.PlanImpression);
            detail.Owner = System.Windows.Application.Current.MainWindow;
            detail.ShowDialog();
        }
        public static void _Editor_Event_NoClickDetail(object param)
        {
            ReportDetail detail = new ReportDetail(EPhysicalUnit.PlanClick);
            detail.Owner = System.Windows.Application.Current.MainWindow;
            detail.ShowDialog();
        }
        public static void _Editor_Event_EmptyDetail(object param)
        {
            EmptyDetail detail = new EmptyDetail(EPhysicalUnit.PlanEmpty);
            detail.Owner = System.Windows.Application.Current.MainWindow;
            detail.ShowDialog();
        }
        #endregion

        /// <summary>
        /// Returns the first row whose Unit matches. If there is none, it builds one with a
        /// collapsed command bound to that unit's detail handler and adds it to the bound
        /// collection. Invoke makes the add complete on the UI thread before the row is returned,
        /// so the caller's edits apply to a row already in the list. Errors are logged and give
        /// null.
        /// </summary>
        private MPhysicalItem GetItemByUnit(EPhysicalUnit unit)
        {
            try
            {
                MPhysicalItem Result = null;
                foreach (MPhysicalItem item in source)
                {
                    if (item.Unit == unit)
                    {
                        Result = item;
                        break;
                    }
                }
                if (Result == null)
                {
                    switch (unit)
                    {
                        case EPhysicalUnit.PlanEmpty:
                            Result = new MPhysicalItem
                            {
                                CommandText = "查看",
                                Unit = EPhysicalUnit.PlanEmpty,CommandVisibility = Visibility.Collapsed,
                                Title = "无数据",Text="无数据的的推广计划检测",
                                DetailCommand = new ExcuteCommand(new Action<object>(_Editor_Event_EmptyDetail))
                            };
                            break;
                        case EPhysicalUnit.PlanClick:
                            Result = new MPhysicalItem
                            {
                                CommandText = "查看",
                                Unit = EPhysicalUnit.PlanClick,
                                CommandVisibility = Visibility.Collapsed,
                                Title = "无点击",
                                Text = "近七天推广计划点击异常检测",
                                DetailCommand = new ExcuteCommand(new Action<object>(_Editor_Event_NoClickDetail))
                            };
                            break;
                        case EPhysicalUnit.PlanPause:
                            Result = new MPhysicalItem
                            {
                                CommandText = "查看",
                                Unit = EPhysicalUnit.PlanPause,
                                CommandVisibility = Visibility.Collapsed,
                                Title = "暂停推广",
                                Text = "暂停推广的推广计划检测",
                                DetailCommand = new ExcuteCommand(new Action<object>(_Editor_Event_PauseDetail))
                            };
                            break;
                        case EPhysicalUnit.PlanOffline:
                            Result = new MPhysicalItem
                            {
                                CommandText = "查看",
                                Unit = EPhysicalUnit.PlanOffline,
                                CommandVisibility = Visibility.Collapsed,
                                Title = "异常下线",
                                Text = "异常下线推广计划检测",
                                DetailCommand = new ExcuteCommand(new Action<object>(_Editor_Event_OfflineDetail))
                            };
                            break;
                        case EPhysicalUnit.PlanLessBudget:
                            Result = new MPhysicalItem
                            {
                                CommandText = "查看",
                                Unit = EPhysicalUnit.PlanLessBudget,
                                CommandVisibility = Visibility.Collapsed,
                                Title = "预算不足",
                                Text = "预算不足的推广计划检测",
                                DetailCommand = new ExcuteCommand(new Action<object>(_Editor_Event_LessBudgetDetail))
                            };
                            break;
                        case EPhysicalUnit.PlanImpression:
                            Result = new MPhysicalItem
                            {
                                CommandText = "查看",
                                Unit = EPhysicalUnit.PlanImpression,
                                CommandVisibility = Visibility.Collapsed,
                                Title = "无展现",
                                Text = "近七天推广计划展现异常检测",
                                DetailCommand = new ExcuteCommand(new Action<object>(_Editor_Event_NoImpressionDetail))
                            };
                            break;
                    }
                    _Editor.Dispatcher.Invoke(new Action(() => { source.Add(Result); }));
                }
                return Result;
            }
            catch (Exception ex)
            {
                MyLog.GallaLor.Print.Error("获取账户级体检项出错", ex);
                return null;
            }
        }
        private PlanLogic _logic;
        /// <summary>
        /// These hold the counts from the latest data event of each kind. sumplans is overwritten
        /// by every event, so it holds the total from whichever event came last.
        /// </summary>
        private int sumplans = 0;//推广计划总数
        private int sumnoimpression = 0;
        private int sumpause = 0;
        private int sumlessbudget = 0;
        private int sumempty = 0;
        private int sumoffline = 0;
        private int sumnoclick = 0;
        /// <summary>
        /// Holds the rows shown by the view. It stays null until the first PhysicalStart, which is
        /// why ClearData checks it before clearing.
        /// </summary>
        private ObservableCollection<MPhysicalItem> source = null;
        private List<MOfflineTime> list;
    }
}
