/*
 * Runs the creative-level check and turns its results into rows on an IdeaItem view. GetEditor
 * must be called before PhysicalStart, because every UI step goes through that view's dispatcher.
 * PhysicalStart resets the counters and rows, subscribes to the IdeaLogic's data and state events,
 * then runs the logic's check. Each data event turns a count into a percentage, maps it to a
 * PhyLevel and updates the matching MPhysicalItem row, creating it through GetItemByUnit if
 * needed. Progress is reported through StateChanged, and a unit reaching Complete raises
 * LevelChanged with its row's level.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using Pro.GallaLor.Common;
using Pro.GallaLor.Command;
using Pro.GallaLor.Control.Component;
using Pro.GallaLor.Log;
using Pro.GallaLor.Logic;
using Pro.GallaLor.MyEnum;
using Pro.GallaLor.Window;
using System.Windows.Threading;
using System.Threading;
using System.ComponentModel;

namespace Pro.GallaLor.Control.PhyItems.Manager
{
    /// <summary>
    /// 创意级脉诊管理器
    /// </summary>
    public class MIdeaItem
    {
        /// <summary>
        /// View that every method below works through; each GetEditor call replaces it.
        /// </summary>
        IdeaItem _Editor;
        /// <summary>
        /// Builds a fresh view on each call and keeps it as the one the manager drives, so a view
        /// returned earlier receives no further updates.
        /// </summary>
        public IdeaItem GetEditor()
        {
            _Editor = new IdeaItem();
            return _Editor;
        }
        /// <summary>
        /// 当状态发生变化时
        /// </summary>
        public event DelegatePhysicalStateChanged StateChanged;
        /// <summary>
        /// 当发现问题需要反应给用户时
        /// </summary>
        public event DelegatePhysicalStateChanged LevelChanged;
        /// <summary>
        /// Logic that supplies the check results; assigned in PhysicalStart, and its events are
        /// handled below.
        /// </summary>
        IdeaLogic _logic;
        /// <summary>
        /// 启动体检
        /// </summary>
        /// <param name="logic"></param>
        public void PhysicalStart(IdeaLogic logic)
        {
            // Any exception, including one from calling this before GetEditor, is logged and
            // swallowed, so the caller gets no error back.
            try
            {
                // Resets the counters and empties rows from a previous run before new ones are
                // added.
                ClearData();
                //页面初始化 等待界面加载完成
                bool loaded = true;
                // The flag starts true and changes only when a queued BeginInvoke runs on the UI
                // thread, so the loop below polls once per second only after one of these checks
                // has read IsLoaded as false.
                _Editor.Dispatcher.BeginInvoke(new Action(() =>
                {
                    loaded = _Editor.IsLoaded;
                }));
                while (!loaded)
                {
                    Thread.Sleep(1000);
                    _Editor.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        loaded = _Editor.IsLoaded;
                    }));
                }
                _logic = logic;
                // Handlers are attached before StartPhysical so results raised during the check
                // reach them.
                _logic.Event_DataChanged += new DelegateIdeaDataChanged(_logic_Event_DataChanged);
                _logic.Event_StateChanged += new DelegatePhysicalStateChanged(_logic_Event_StateChanged);
                _Editor.Dispatcher.BeginInvoke(new Action(() =>
                {
                    _Editor.State = PhyState.PhyIng;
                }));
                // A new collection is created for each run and handed to the view; GetItemByUnit
                // searches and fills this same instance.
                source = new ObservableCollection<MPhysicalItem>();
                _Editor.ItemSource = source; 
                OnStateChanged(new PhysicalStateChangedArgs { Header = "正在进行创意数据检查", Desc = "检查中...", State = PhyState.PhyIng });
                //开始计划检测
                _logic.StartPhysical();

                // Raised as soon as StartPhysical returns, so it treats the check as finished by
                // then.
                OnStateChanged(new PhysicalStateChangedArgs { Header = "创意数据完成", Desc = "检查完成", State = PhyState.Complete });

                _Editor.Dispatcher.BeginInvoke(new Action(() =>
                {
                    _Editor.State = PhyState.Complete;
                    // Once the check is complete, rows are sorted on their Level property in
                    // descending order.
                    _Editor.ListBox_Source.Items.SortDescriptions.Clear();
                    _Editor.ListBox_Source.Items.SortDescriptions.Add(new SortDescription("Level", ListSortDirection.Descending));
                    _Editor.ListBoxVisible = true;
                }));
            }
            catch (Exception ex)
            {
                MyLog.GallaLor.Print.Error("创意检查出错", ex);
            }
        }

        //当创意状态发生变化时
        void _logic_Event_StateChanged(object sender, PhysicalStateChangedArgs arg)
        {
            // This default is overwritten by the row's level read two lines below.
            var level = PhyLevel.Default;
            // Finds or creates the row for the reporting unit, so a state event can add a row
            // before any data for that unit has arrived.
            var pmi = GetItemByUnit(arg.UnitType);
            pmi.State = arg.State;
            level = pmi.Level;
            //当计划完成时，传出问题级别
            if (arg.State == PhyState.Complete)
            {
                // Only Level is set; Header, Desc and State keep their default values.
                OnLevelChanged(new PhysicalStateChangedArgs
                {
                    Level = level
                });
            }
        }



        #region 数据结果管理
        void _logic_Event_DataChanged(object sender, IdeaDataChangedArgs args)
        {
            // All three cases follow the same steps: store the totals, compute the percentage,
            // pick a level, update the row and report completion for that item.
            switch (args.Type)
            {
                case EPhysicalItem.IdeaPause:
                    sums = args.SumIdeas;
                    sumpause = args.SumPause;
                    // Percentage with two decimals. For 14 of 40: 0.35 times 10000 is 3500,
                    // rounded and divided by 100 gives 35. For 1 of 3: 3333.33 rounds to 3333,
                    // giving 33.33. With both counts at 0 the result is NaN, which fails every
                    // comparison below and ends at Right.
                    double indup = Math.Round((sumpause * 1.0 / sums) * 10000) / 100;
                    PhyLevel lvu;
                    // The thresholds are strict. Exactly 50 gives Warning, exactly 30 gives Tip,
                    // and any share above 0 gives at least Tip, so 35 from the example above is a
                    // Warning.
                    if (indup > 50)
                        lvu = PhyLevel.Error;
                    else if (indup > 30)
                        lvu = PhyLevel.Warning;
                    else if (indup > 0)
                        lvu = PhyLevel.Tip;
                    else
                        lvu = PhyLevel.Right;
                    var pmiu = GetItemByUnit(EPhysicalUnit.IdeaPause);
                    // Only a nonzero count shows the row's detail button; the zero branch leaves
                    // CommandVisibility as it was.
                    if (sumpause > 0)
                    {
                        pmiu.Text = "暂停推广的创意" + sumpause + "个,占比" + indup + "%";
                        pmiu.Level = lvu;
                        pmiu.CommandVisibility = Visibility.Visible;

                        OnStateChanged(new PhysicalStateChangedArgs { Header = "暂停推广的创意检查完成", Desc = "检查完成", Level = lvu, State = PhyState.Complete });
                    }
                    else
                    {
                        pmiu.Text = "暂停推广的创意检测正常.";
                        pmiu.Level = PhyLevel.Right;
                        OnStateChanged(new PhysicalStateChangedArgs { Header = "暂停推广的创意检查完成", Desc = "检查完成", Level = PhyLevel.Right, State = PhyState.Complete });
                    }
                    break;
                case EPhysicalItem.IdeaNoPromote:
                    sums = args.SumIdeas;
                    sumnopromote = args.SumNoPromote;
                    // Same two-decimal rounding as the pause case, applied to the no-promote
                    // count.
                    double npup = Math.Round((sumnopromote * 1.0 / sums) * 10000) / 100;
                    PhyLevel lvp;

                    if (npup > 50)
                        lvp = PhyLevel.Error;
                    else if (npup > 30)
                        lvp = PhyLevel.Warning;
                    else if (npup > 0)
                        lvp = PhyLevel.Tip;
                    else
                        lvp = PhyLevel.Right;
                    var pmip = GetItemByUnit(EPhysicalUnit.IdeaNoPromote);
                    if (sumnopromote > 0)
                    {
                        pmip.Text = "不宜推广的创意" + sumnopromote + "个,占比" + npup + "%";
                        pmip.Level = lvp;
                        pmip.CommandVisibility = Visibility.Visible;
                        OnStateChanged(new PhysicalStateChangedArgs { Header = "不宜推广的创意检查完成", Desc = "检查完成", Level = lvp, State = PhyState.Complete });
                    }
                    else
                    {
                        pmip.Text = "不宜推广的创意检测正常.";
                        pmip.Level = PhyLevel.Right;
                        OnStateChanged(new PhysicalStateChangedArgs { Header = "不宜推广的创意检查完成", Desc = "检查完成", Level = PhyLevel.Right, State = PhyState.Complete });
                    }
                    break;
                case EPhysicalItem.IdeaNoSearch:
                    sums = args.SumIdeas;
                    sumnosearch = args.SumNoSearch;
                    // Same two-decimal rounding, applied to the no-search count.
                    double nsup = Math.Round((sumnosearch * 1.0 / sums) * 10000) / 100;
                    PhyLevel lvn;

                    if (nsup > 50)
                        lvn = PhyLevel.Error;
                    else if (nsup > 30)
                        lvn = PhyLevel.Warning;
                    else if (nsup > 0)
                        lvn = PhyLevel.Tip;
                    else
                        lvn = PhyLevel.Right;
                    var pmin = GetItemByUnit(EPhysicalUnit.IdeaNoSearch);
                    if (sumnosearch > 0)
                    {
                        pmin.Text = "搜索无效推广的创意" + sumnosearch + "个,占比" + nsup + "%";
                        pmin.Level = lvn;
                        pmin.CommandVisibility = Visibility.Visible;
                        OnStateChanged(new PhysicalStateChangedArgs { Header = "搜索无效的创意检查完成", Desc = "检查完成", Level = lvn, State = PhyState.Complete });
                    }
                    else
                    {
                        pmin.Text = "搜索无效推广的创意检测正常.";
                        pmin.Level = PhyLevel.Right;
                        OnStateChanged(new PhysicalStateChangedArgs { Header = "搜索无效的创意检查完成", Desc = "检查完成", Level = PhyLevel.Right, State = PhyState.Complete });
                    }
                    break;
                // Any other item type leaves rows and counters unchanged.
                default:
                    break;
            }
        }
        #endregion



        #region 数据储存

        /// <summary>
        /// Uses Dispatcher.Invoke, which waits for the UI thread, so the rows are gone before
        /// PhysicalStart continues. On the first run source is still null and only the counters are
        /// reset.
        /// </summary>
        private void ClearData()
        {
            sums = 0;
            sumpause = 0;
            sumnopromote = 0;
            sumnosearch = 0;
            if (source != null)
            {
                _Editor.Dispatcher.Invoke(new Action(()=>
                {
                    source.Clear(); 
                }));
            }
        }
        /// <summary>
        /// Latest totals from the data events; ClearData sets them back to zero at the start of
        /// each run.
        /// </summary>
        int sums = 0;
        int sumpause = 0;
        int sumnopromote = 0;
        int sumnosearch = 0;
        /// <summary>
        /// Rows shown by the view; GetItemByUnit reuses a row already present for a unit instead of
        /// adding another.
        /// </summary>
        ObservableCollection<MPhysicalItem> source;
        #endregion


        #region 信息传递


        /// <summary>
        /// Raises StateChanged only when a handler is attached, so raising with no subscribers does
        /// nothing.
        /// </summary>
        void OnStateChanged(PhysicalStateChangedArgs args)
        {
            if (StateChanged != null)
            {
                StateChanged(this, args);
            }
        }

        /// <summary>
        /// Same pattern as OnStateChanged, for LevelChanged.
        /// </summary>
        void OnLevelChanged(PhysicalStateChangedArgs args)
        {
            if (LevelChanged != null)
            {
                LevelChanged(this, args);
            }
        }
        #endregion

        #region 事件

        /// <summary>
        /// Bound to the pause row's command; opens the detail dialog for the pause unit modally,
        /// owned by the application's main window.
        /// </summary>
        public static void _Editor_Event_PauseDetail(object param)
        {
            var window = new StatusDetail(EPhysicalUnit.IdeaPause)
            {
                Owner = Application.Current.MainWindow
            };
            window.ShowDialog();
        }

        /// <summary>
        /// Same as the pause handler, for the no-search unit.
        /// </summary>
        public static void _Editor_Event_NoSearchDetail(object param)
        {
            var window = new StatusDetail(EPhysicalUnit.IdeaNoSearch)
            {
                Owner = Application.Current.MainWindow
            };
            window.ShowDialog();
        }

        /// <summary>
        /// Same as the pause handler, for the no-promote unit.
        /// </summary>
        public static void _Editor_Event_NoPromoteDetail(object param)
        {
            var window = new StatusDetail(EPhysicalUnit.IdeaNoPromote)
            {
                Owner = Application.Current.MainWindow
            };
            window.ShowDialog();
        }
        #endregion

        #region 私有类方法
        /// <summary>
        /// Linear search by Unit that returns the first match. If none is found, it builds a row
        /// with a title, placeholder text, a hidden 查看 button and a command that opens that unit's
        /// detail dialog, and adds it before returning it. On exception it logs the error and
        /// returns null.
        /// </summary>
        MPhysicalItem GetItemByUnit(EPhysicalUnit unit)
        {
            try
            {
                MPhysicalItem result = null;
                foreach (var item in source)
                {
                    if (item.Unit == unit)
                    {
                        result = item;
                        break;
                    }
                }
                if (result == null)
                {
                    switch (unit)
                    {
                        case EPhysicalUnit.IdeaPause:
                            // Each new row starts with its button collapsed; the data handler
                            // shows it when its count is nonzero.
                            result = new MPhysicalItem
                            {
                                CommandText = "查看",
                                Unit = EPhysicalUnit.IdeaPause,
                                CommandVisibility = Visibility.Collapsed,
                                Title = "暂停的创意",
                                Text = "暂停推广的推广创意检测"
                            };
                            result.DetailCommand = new ExcuteCommand(new Action<object>(_Editor_Event_PauseDetail));
                            break;
                        case EPhysicalUnit.IdeaNoPromote:
                            result = new MPhysicalItem
                            {
                                CommandText = "查看",
                                Unit = EPhysicalUnit.IdeaNoPromote,
                                CommandVisibility = Visibility.Collapsed,
                                Title = "不宜推广的创意",
                                Text = "不宜推广的创意检测"
                            };
                            result.DetailCommand = new ExcuteCommand(new Action<object>(_Editor_Event_NoPromoteDetail));
                            break;
                        case EPhysicalUnit.IdeaNoSearch:
                            result = new MPhysicalItem
                            {
                                CommandText = "查看",
                                Unit = EPhysicalUnit.IdeaNoSearch,
                                CommandVisibility = Visibility.Collapsed,
                                Title = "搜索无效的创意",
                                Text = "搜索无效的创意检测"
                            };
                            result.DetailCommand = new ExcuteCommand(new Action<object>(_Editor_Event_NoSearchDetail));
                            break;
                        default:
                            break;
                    }
                    // Invoke blocks until the row is added, so a later lookup for the same unit
                    // finds this row instead of creating a second one.
                    _Editor.Dispatcher.Invoke(new Action(() =>
                    {
                        source.Add(result);
                    }));
                }
                return result;
            }
            catch (Exception ex)
            {
                MyLog.GallaLor.Print.Error("获取创意级体检项出错", ex);
                return null;
            }
        }
        #endregion
    }
}
