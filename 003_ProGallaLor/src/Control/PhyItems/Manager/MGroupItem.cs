/*
 * Runs the group-level check on a GroupLogic and turns its results into MPhysicalItem rows shown
 * in a GroupItem editor. GetEditor must be called before PhysicalStart, because PhysicalStart,
 * ClearData and GetItemByUnit all reach the UI through _Editor's Dispatcher. PhysicalStart clears
 * the previous run, subscribes to the logic's data and state events, and binds a fresh source
 * collection to the editor before it calls StartPhysical. While the check runs, each data event
 * computes a percentage, picks a level and fills the matching row, and each state event updates a
 * row's state. Results go out through the StateChanged and LevelChanged events, and each row's
 * detail command opens a modal window for its unit.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Pro.GallaLor.Common;
using Pro.GallaLor.Control.Component;
using Pro.GallaLor.Window;
using Pro.GallaLor.Command;
using Pro.GallaLor.Log;
using Pro.GallaLor.Logic;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Threading;
using System.Windows.Threading;

namespace Pro.GallaLor.Control.PhyItems.Manager {
    /// <summary>
    /// 推广组体检项性能项管理类.
    /// </summary>
    public class MGroupItem {
        /// <summary>
        /// Set by GetEditor. Every later dispatcher call and the ItemSource binding go through this
        /// reference, so it must be assigned before a check starts.
        /// </summary>
        private GroupItem _Editor;

        /// <summary>
        /// 获得体检项的编辑器.
        /// </summary>
        public GroupItem GetEditor() {
            // Each call builds a new editor and replaces the stored one, so later runs update only
            // the most recently created instance.
            _Editor = new GroupItem();
            return _Editor;
        }

        /// <summary>
        /// 推广组体检项的检测状态改变.
        /// </summary>
        public event Common.DelegatePhysicalStateChanged StateChanged;

        /// <summary>
        /// 推广组体检项的报告完成.
        /// </summary>
        public event Common.DelegatePhysicalStateChanged LevelChanged;

        /// <summary>
        /// 开始体检.
        /// </summary>
        public void PhysicalStart( GroupLogic logic ) {
            // An exception from any step below, including one from StartPhysical, is written to
            // the log here and not rethrown, so callers see no failure apart from the log.
            try {
                // 确保控件已经全部加载
                {
                    // ClearData runs before source is replaced, so the previous run's rows are
                    // cleared on the UI thread while the old collection is still referenced.
                    ClearData();
                    bool isLoaded = true;
                    // IsLoaded is read inside the editor's Dispatcher because a WPF element's
                    // properties belong to the thread that created it. BeginInvoke only queues the
                    // read and does not wait, so the flag is written asynchronously while this
                    // thread sleeps one second between polls.
                    _Editor.Dispatcher.BeginInvoke(new Action(() => { isLoaded = _Editor.IsLoaded; }));
                    while( !isLoaded ) {
                        Thread.Sleep(1000);
                        _Editor.Dispatcher.BeginInvoke(new Action(() => { isLoaded = _Editor.IsLoaded; }));
                    }
                }
                // The handlers are attached before StartPhysical so that events raised during the
                // check reach _logic_Event_DataChanged and _logic_Event_StateChanged.
                _logic = logic;
                _logic.Event_DataChanged += new Common.DelegateGroupDataChanged(_logic_Event_DataChanged);
                _logic.Event_StateChanged += new Common.DelegatePhysicalStateChanged(_logic_Event_StateChanged);
                _Editor.Dispatcher.BeginInvoke(new Action(() => {
                    _Editor.State = MyEnum.PhyState.PhyIng;
                }));
                // A new collection per run means GetItemByUnit creates every row fresh, with its
                // detail command collapsed. The collection is bound to ItemSource before the check
                // starts, so rows appear as they are added.
                source = new ObservableCollection<MPhysicalItem>();
                _Editor.ItemSource = source;
                // StartPhysical is called synchronously between the two StateChanged reports, so
                // the completion report is raised only after it returns.
                OnStateChanged(new PhysicalStateChangedArgs() { Header = "正在进行推广组数据检查", Desc = "检查中...", State = MyEnum.PhyState.PhyIng });
                _logic.StartPhysical();
                OnStateChanged(new PhysicalStateChangedArgs() { Header = "推广组数据完成", Desc = "检查完成", State = MyEnum.PhyState.Complete });
                // After the check, the list is sorted on each row's Level in descending enum order
                // and then shown. Clearing SortDescriptions first keeps repeated runs from
                // stacking the same sort key.
                _Editor.Dispatcher.BeginInvoke(new Action(() => {
                    _Editor.State = MyEnum.PhyState.Complete;
                    _Editor.ListBox_Source.Items.SortDescriptions.Clear();
                    _Editor.ListBox_Source.Items.SortDescriptions.Add(new System.ComponentModel.SortDescription("Level", System.ComponentModel.ListSortDirection.Descending));
                    _Editor.ListBoxVisible = true;
                }));
            }
            catch( Exception ex ) {
                MyLog.GallaLor.Print.Error("推广组检查出错", ex);
            }
        }

        #region - - - - - - - - - 事件 - - - - - - - - -

        // 推广级数据项状态改变
        private void _logic_Event_StateChanged( object sender, PhysicalStateChangedArgs arg ) {
            // Finds or creates the row for the reporting unit and copies the new state onto it.
            // Level is read from the row rather than from the argument, so LevelChanged carries
            // whatever level the data handler last assigned to that row, or the level it was
            // created with if no data came for it.
            MyEnum.PhyLevel level = MyEnum.PhyLevel.Default;
            MPhysicalItem phyItem = GetItemByUnit(arg.UnitType);
            phyItem.State = arg.State;
            level = phyItem.Level;
            if( arg.State == MyEnum.PhyState.Complete ) {
                // 检测级别改变
                OnLevelChanged(new PhysicalStateChangedArgs() { Level = level });
            }
        }

        // 推广组级数据项数值改变
        private void _logic_Event_DataChanged( object sender, GroupDataChangedArgs args ) {
            // Every case follows the same steps. It stores the totals in fields, computes a
            // percentage to two decimals, maps it to a level, fills the row for the matching unit,
            // and raises StateChanged with the same text. The usual thresholds are Error above 50,
            // Warning above 30, Tip above 0 and Right otherwise.
            string text = "";
            MPhysicalItem phyItem;
            MyEnum.PhyLevel level;
            switch( args.Type ) {
                case MyEnum.EPhysicalItem.GroupEmpty:   // 组效果分析_无数据的推广组检测
                    sums = args.SumGroups;
                    // The empty total adds three counts from the logic: groups with an empty
                    // structure, groups without creatives, and groups without keywords. The text
                    // below reports each one separately.
                    sumempty = args.SumEmpty 
                        + args.SumEmptyByIdea
                        + args.SumEmptyByKeyword ;
                    // For example, 35 empty groups out of 200 gives 35 / 200 = 0.175, times 10000
                    // is 1750, and rounded and divided by 100 gives 17.5, which falls in Tip. One
                    // out of three gives 3333.33, rounded to 3333, so 33.33 and Warning.
                    // Math.Round rounds exact halves to even.
                    double rate= Math.Round(sumempty * 1.0 / sums * 10000) / 100;
                    if( rate > 50 ) {
                        level = MyEnum.PhyLevel.Error;
                    } else if( rate > 30 ) {
                        level = MyEnum.PhyLevel.Warning;
                    } else if( rate > 0 ) {
                        level = MyEnum.PhyLevel.Tip;
                    } else {
                        level = MyEnum.PhyLevel.Right;
                    }
                    phyItem = GetItemByUnit(MyEnum.EPhysicalUnit.GroupEmpty);
                    // When at least one group matches, the row takes the computed level and shows
                    // its detail command. Otherwise the level is forced to Right and the command
                    // stays collapsed, as it was created.
                    if( sumempty > 0 ) {
                        text = "无数据的推广组" + sumempty + "个,占比" + rate + "% ,其中空结构" + args.SumEmpty + "个,无关键词"
                            + args.SumEmptyByKeyword + "个,无创意" + args.SumEmptyByIdea + "个,";
                        phyItem.Text = text;
                        phyItem.Level = level;
                        phyItem.CommandVisibility = Visibility.Visible;
                        OnStateChanged(new PhysicalStateChangedArgs() { Header = "无数据的推广组检测", Desc = text, Level = level, State = MyEnum.PhyState.Complete });
                    } else {
                        text = "无数据的推广组检测正常.";
                        phyItem.Text = text;
                        phyItem.Level = MyEnum.PhyLevel.Right;
                        OnStateChanged(new PhysicalStateChangedArgs() { Header = "无数据的推广组检测", Desc = text, Level = MyEnum.PhyLevel.Right, State = MyEnum.PhyState.Complete });
                    }
                    break;

                case MyEnum.EPhysicalItem.GroupLess:   // 组效果分析_数据不足的推广组检测
                    sums = args.SumGroups;
                    // Same calculation as the empty case, applied to the sum of the plain, keyword
                    // and creative shortage counts.
                    sumless = args.SumLess 
                        + args.SumLessByIdea 
                        + args.SumLessByKeyword;
                    rate = Math.Round(sumless * 1.0 / sums * 10000) / 100;
                    if( rate > 50 ) {
                        level = MyEnum.PhyLevel.Error;
                    } else if( rate > 30 ) {
                        level = MyEnum.PhyLevel.Warning;
                    } else if( rate > 0 ) {
                        level = MyEnum.PhyLevel.Tip;
                    } else {
                        level = MyEnum.PhyLevel.Right;
                    }
                    phyItem = GetItemByUnit(MyEnum.EPhysicalUnit.GroupLess);
                    if( sumless > 0 ) {
                        text = "少数据的推广组" + sumless + "个,占比" + rate + "% ,其中数据不足" + args.SumLess + "个,关键词不足"
                            + args.SumLessByKeyword + "个,创意不足" + args.SumLessByIdea + "个,";
                        phyItem.Text = text;
                        phyItem.Level = level;
                        phyItem.CommandVisibility = Visibility.Visible;
                        OnStateChanged(new PhysicalStateChangedArgs() { Header = "少数据的推广组检测", Desc = text, Level = level, State = MyEnum.PhyState.Complete });
                    } else {
                        text = "少数据的推广组检测正常.";
                        phyItem.Text = text;
                        phyItem.Level = MyEnum.PhyLevel.Right;
                        OnStateChanged(new PhysicalStateChangedArgs() { Header = "少数据的推广组检测", Desc = text, Level = MyEnum.PhyLevel.Right, State = MyEnum.PhyState.Complete });
                    }
                    break;

                case MyEnum.EPhysicalItem.GroupRepeat:  // 组账户结构_重名的推广组检测
                    sums = args.SumGroups;
                    sumrepeat = args.SumRepeatGroup;
                    rate = Math.Round(sumrepeat * 1.0 / sums * 10000) / 100;
                    // Here the level is chosen from the raw count of repeated groups, not from the
                    // rate. For example, 40 repeats gives Warning whether the account has 50
                    // groups or 5000. The rate appears only in the text.
                    if( sumrepeat > 50 ) {
                        level = MyEnum.PhyLevel.Error;
                    } else if( sumrepeat > 30 ) {
                        level = MyEnum.PhyLevel.Warning;
                    } else if( sumrepeat > 0 ) {
                        level = MyEnum.PhyLevel.Tip;
                    } else {
                        level = MyEnum.PhyLevel.Right;
                    }
                    phyItem = GetItemByUnit(MyEnum.EPhysicalUnit.GroupRepeat);
                    if( sumrepeat > 0 ) {
                        text = "重名的推广组" + sumrepeat + "个,占比" + rate + "% ";
                        phyItem.Text = text;
                        phyItem.Level = level;
                        phyItem.CommandVisibility = Visibility.Visible;
                        OnStateChanged(new PhysicalStateChangedArgs() { Header = "重名的推广组检测", Desc = text, Level = level, State = MyEnum.PhyState.Complete });
                    } else {
                        text = "重名的推广组检测正常.";
                        phyItem.Text = text;
                        phyItem.Level = MyEnum.PhyLevel.Right;
                        OnStateChanged(new PhysicalStateChangedArgs() { Header = "重名的推广组检测", Desc = text, Level = MyEnum.PhyLevel.Right, State = MyEnum.PhyState.Complete });
                    }
                    break;

                case MyEnum.EPhysicalItem.GroupPause:   // 组账户结构_暂停推广的推广组检测
                    sums = args.SumGroups;
                    sumpause = args.SumPause;
                    // Pause uses the rate thresholds again. For example, 12 paused out of 40 gives
                    // 30.0, which is not above 30, so the level is Tip.
                    rate = Math.Round(sumpause * 1.0 / sums * 10000) / 100;
                    if( rate > 50 ) {
                        level = MyEnum.PhyLevel.Error;
                    } else if( rate > 30 ) {
                        level = MyEnum.PhyLevel.Warning;
                    } else if( rate > 0 ) {
                        level = MyEnum.PhyLevel.Tip;
                    } else {
                        level = MyEnum.PhyLevel.Right;
                    }
                    phyItem = GetItemByUnit(MyEnum.EPhysicalUnit.GroupPause);
                    if( sumpause > 0 ) {
                        text = "暂停推广的推广组" + sumpause + "个,占比" + rate + "%";
                        phyItem.Text = text;
                        phyItem.Level = level;
                        phyItem.CommandVisibility = Visibility.Visible;
                        OnStateChanged(new PhysicalStateChangedArgs() { Header = "暂停推广的推广组检测", Desc = text, Level = level, State = MyEnum.PhyState.Complete });
                    } else {
                        text = "推广组状态检测正常.";
                        phyItem.Text = text;
                        phyItem.Level = MyEnum.PhyLevel.Right;
                        OnStateChanged(new PhysicalStateChangedArgs() { Header = "暂停推广的推广组检测", Desc = text, Level = MyEnum.PhyLevel.Right, State = MyEnum.PhyState.Complete });
                    }
                    break;

                case MyEnum.EPhysicalItem.GroupNoImpression:    // 组异常检测_无展现的推广组检测
                    sums =args.SumGroups;
                    sumnoimpression = args.SumNoImpression;
                    rate = Math.Round(sumnoimpression * 1.0 / sums * 10000) / 100;
                    if( rate > 50 ) {
                        level = MyEnum.PhyLevel.Error;
                    } else if( rate > 30 ) {
                        level = MyEnum.PhyLevel.Warning;
                    } else if( rate > 0 ) {
                        level = MyEnum.PhyLevel.Tip;
                    } else {
                        level = MyEnum.PhyLevel.Right;
                    }
                    // The no-impression result is written to the GroupImpression row and the
                    // no-click result to the GroupClick row. Both report under the same header
                    // text.
                    phyItem = GetItemByUnit(MyEnum.EPhysicalUnit.GroupImpression);
                    if( sumnoimpression > 0 ) {
                        text = "近期无展现的推广组" + sumnoimpression +"个,占比"+rate+"%";
                        phyItem.Text = text;
                        phyItem.Level = level;
                        phyItem.CommandVisibility = Visibility.Visible;
                        OnStateChanged(new PhysicalStateChangedArgs() { Header = "推广组报告检测", Desc = text, Level = level, State = MyEnum.PhyState.Complete });
                    } else {
                        text = "推广组展现情况检测正常,未发现无展现的推广组";
                        phyItem.Text = text;
                        phyItem.Level = MyEnum.PhyLevel.Right;
                        OnStateChanged(new PhysicalStateChangedArgs() { Header = "推广组报告检测", Desc = text, Level = MyEnum.PhyLevel.Right, State = MyEnum.PhyState.Complete });
                    }
                    break;

                case MyEnum.EPhysicalItem.GroupNoClick:    // 组异常检测_无点击的推广组检测
                    sums = args.SumGroups;
                    sumnoclick=args.SumNoClick;
                    // The rate stays 0 unless both the group total and the no-click count are
                    // positive. A zero total therefore falls through to Right without any
                    // division.
                    rate = 0;
                    if( sums > 0 && sumnoclick > 0 ) {
                        rate = Math.Round(sumnoclick * 1.0 / sums * 10000) / 100;
                    }
                    if( rate > 50 ) {
                        level = MyEnum.PhyLevel.Error;
                    } else if( rate > 30 ) {
                        level = MyEnum.PhyLevel.Warning;
                    } else if( rate > 0 ) {
                        level = MyEnum.PhyLevel.Tip;
                    } else {
                        level = MyEnum.PhyLevel.Right;
                    }
                    phyItem = GetItemByUnit(MyEnum.EPhysicalUnit.GroupClick);
                    if( sumnoclick > 0 ) {
                        text = "近期有展现无点击的推广组" + sumnoclick +"个,占比"+rate+"%";
                        phyItem.Text = text;
                        phyItem.Level = level;
                        phyItem.CommandVisibility = Visibility.Visible;
                        OnStateChanged(new PhysicalStateChangedArgs() { Header = "推广组报告检测", Desc = text, Level = level, State = MyEnum.PhyState.Complete });
                    } else {
                        text = "推广组点击情况检测正常,未发现无点击的推广组";
                        phyItem.Text = text;
                        phyItem.Level = MyEnum.PhyLevel.Right;
                        OnStateChanged(new PhysicalStateChangedArgs() { Header = "推广组报告检测", Desc = text, Level = MyEnum.PhyLevel.Right, State = MyEnum.PhyState.Complete });
                    }
                    break;
            }
        }
        #endregion

        /// <summary>
        /// 清空数据.
        /// </summary>
        private void ClearData() {
            // Resets several totals for a new run. sumempty, sumless and sumrepeat are not reset
            // here, but each data case assigns its own totals before reading them, so no stale
            // value reaches a rate.
            sums = 0;
            sumnoimpression = 0;
            sumpause = 0;
            sumoffline = 0;
            sumnoclick = 0;
            // source is null before the first run. Dispatcher.Invoke waits until the clear
            // finishes, because the collection is bound to the editor's list and must be changed
            // on the UI thread.
            if( source != null ) {
                _Editor.Dispatcher.Invoke(new Action(() => { source.Clear(); }));
            }
        }

        /// <summary>
        /// Raises StateChanged synchronously on the calling thread, and skips the call when there
        /// are no subscribers.
        /// </summary>
        private void OnStateChanged( PhysicalStateChangedArgs args ) {
            if( StateChanged != null ) {
                StateChanged( this, args );
            }
        }

        /// <summary>
        /// 报告完成.
        /// </summary>
        private void OnLevelChanged( PhysicalStateChangedArgs args ) {
            // Called only from the state handler when a unit reports Complete. Like
            // OnStateChanged, it runs the subscribers on the calling thread.
            if( LevelChanged != null ) {
                LevelChanged( this, args );
            }
        }

        #region - - - - - - - - - 详情窗口访问方法 - - - - - - - - -

        /// <summary>
        /// 访问暂停的组Id详情
        /// </summary>
        public static void _Editor_Event_PauseDetail( object param ) {
            // The detail handlers are static and ignore their parameter. Each one opens a window
            // for a single unit with ShowDialog, owned by the main window, and returns only after
            // the window closes.
            StatusDetail win = new StatusDetail( MyEnum.EPhysicalUnit.GroupPause );
            win.Owner =System.Windows.Application.Current.MainWindow;
            win.ShowDialog();
        }

        /// <summary>
        /// 访问超时预算的组Id详情
        /// </summary>
        public static void _Editor_Event_OfflineDetail( object param ) {

        }

        /// <summary>
        /// 访问无展现的组Id详情
        /// </summary>
        public static void _Editor_Event_NoImpressionDetail( object param ) {
            // The no-impression and no-click details share ReportDetail and differ only in the
            // unit they pass.
            ReportDetail win = new ReportDetail( MyEnum.EPhysicalUnit.GroupImpression );
            win.Owner = System.Windows.Application.Current.MainWindow;
            win.ShowDialog();
        }

        /// <summary>
        /// 访问无点击的组Id详情
        /// </summary>
        public static void _Editor_Event_NoClickDetail( object param ) {
            ReportDetail win = new ReportDetail( MyEnum.EPhysicalUnit.GroupClick );
            win.Owner = System.Windows.Application.Current.MainWindow;
            win.ShowDialog();
        }

        /// <summary>
        /// 访问无任何层级的组Id详情
        /// </summary>
        public static void _Editor_Event_EmptyDetail( object param ) {
            // The empty and shortage details share EmptyDetail in the same way, separated by unit.
            EmptyDetail win = new EmptyDetail( MyEnum.EPhysicalUnit.GroupEmpty );
            win.Owner = System.Windows.Application.Current.MainWindow;
            win.ShowDialog();
        }

        /// <summary>
        /// 访问物料不足的组Id详情
        /// </summary>
        public static void _Editor_Event_LessDetail( object param ) {

            EmptyDetail win = new EmptyDetail( MyEnum.EPhysicalUnit.GroupLess );
            win.Owner = System.Windows.Application.Current.MainWindow;
            win.ShowDialog();
        }

        /// <summary>
        /// 访问重名的组Id详情
        /// </summary>
        public static void _Editor_Event_RepeatDetail( object param ) {
            // Repeated names have their own RepeatDetail window, opened with the GroupRepeat unit.
            RepeatDetail win = new RepeatDetail( MyEnum.EPhysicalUnit.GroupRepeat );
            win.Owner = System.Windows.Application.Current.MainWindow;
            win.ShowDialog();
        }

        #endregion // 详情窗口访问方法.

        /// <summary>
        /// 根据体检项类型获取对应的体检项实例如果没有会新建一个
        /// </summary>
        private MPhysicalItem GetItemByUnit( MyEnum.EPhysicalUnit unit ) {
            // Searches source linearly by Unit, so at most one row exists per unit as long as rows
            // are added only here. A missing row is built with its title, default text and the
            // "查看" command bound to the matching static handler, collapsed until a data case
            // reveals it.
            try {
                MPhysicalItem item = null;
                foreach( MPhysicalItem temp in source ) {
                    if( temp.Unit == unit ) {
                        item = temp;
                        break;
                    }
                }
                if( item == null ) {
                    switch( unit ) {
                        case MyEnum.EPhysicalUnit.GroupEmpty:   // 无数据的推广组检测
                            item = new MPhysicalItem() {
                                CommandText = "查看"
                                , Unit = MyEnum.EPhysicalUnit.GroupEmpty
                                , CommandVisibility = Visibility.Collapsed
                                , Title = "无数据"
                                , Text = "无数据的推广组检测"
                            };
                            item.DetailCommand = new ExcuteCommand( _Editor_Event_EmptyDetail );
                            break;
                        case MyEnum.EPhysicalUnit.GroupLess:   // 物料不足的推广组检测
                            item = new MPhysicalItem() {
                                CommandText = "查看"
                                , Unit = MyEnum.EPhysicalUnit.GroupLess
                                , CommandVisibility = Visibility.Collapsed
                                , Title = "物料不足"
                                , Text = "物料数量不足的推广组检测"
                            };
                            item.DetailCommand = new ExcuteCommand( _Editor_Event_LessDetail );
                            break;
                        case MyEnum.EPhysicalUnit.GroupPause:   // 暂停推广的推广组检测
                            item = new MPhysicalItem() {
                                CommandText = "查看"
                                , Unit = MyEnum.EPhysicalUnit.GroupPause
                                , CommandVisibility = Visibility.Collapsed
                                , Title = "暂停推广组"
                                , Text = "暂停推广的推广组检测"
                            };
                            item.DetailCommand = new ExcuteCommand( _Editor_Event_PauseDetail );
                            break;
                        case MyEnum.EPhysicalUnit.GroupRepeat:   // 重名的推广组检测
                            item = new MPhysicalItem() {
                                CommandText = "查看"
                                , Unit = MyEnum.EPhysicalUnit.GroupRepeat
                                , CommandVisibility = Visibility.Collapsed
                                , Title = "重名推广组"
                                , Text = "同名的的推广组检测"
                            };
                            item.DetailCommand = new ExcuteCommand( _Editor_Event_RepeatDetail );
                            break;
                        case MyEnum.EPhysicalUnit.GroupImpression:   // 无展现的推广组检测
                            item = new MPhysicalItem() {
                                CommandText = "查看"
                                , Unit = MyEnum.EPhysicalUnit.GroupImpression
                                , CommandVisibility = Visibility.Collapsed
                                , Title = "无展现"
                                , Text = "近七天推广组展现异常检测"
                            };
                            item.DetailCommand = new ExcuteCommand( _Editor_Event_NoImpressionDetail );
                            break;
                        case MyEnum.EPhysicalUnit.GroupClick:   // 无点击的推广组检测
                            item = new MPhysicalItem() {
                                CommandText = "查看"
                                , Unit = MyEnum.EPhysicalUnit.GroupClick
                                , CommandVisibility = Visibility.Collapsed
                                , Title = "无点击"
                                , Text = "近七天推广计划点击异常检测"
                            };
                            item.DetailCommand = new ExcuteCommand( _Editor_Event_NoClickDetail );
                            break;
                    }
                    // Invoke blocks until the UI thread has added the row. The caller can
                    // therefore set Text and Level right after this returns, and the row is
                    // already in the bound list.
                    _Editor.Dispatcher.Invoke( new Action( () => { source.Add( item ); } ) );
                }
                return item;
            } catch( Exception ex ) {
                // Any error is logged and null is returned. This includes source being null
                // because no run has started yet, since the foreach above then throws.
                MyLog.GallaLor.Print.Error("获取推广组级体检项出错",ex);
                return null;
            }
        }

        #region - - - - - - - - - 变量 - - - - - - - - - 

        #region - 数据库变量 -

        // 推广组效果分析_推广组统计
        private int sums;
        /// <summary>
        /// These hold totals from the latest data event. Each case overwrites the ones it uses
        /// before computing its rate, and the values persist between events only as the last
        /// reported numbers.
        /// </summary>
        private int sumempty;
        private int sumless;

        // 暂停推广的推广组检测_推广组统计
        private int sumpause;

        // 推广组账户结构_重名的推广组检测
        private int sumrepeat;

        private int sumoffline;

        // 组异常检测_无展现的推广组检测和组异常检测_无点击的推广组检测
        private int sumnoimpression;
        private int sumnoclick;

        // 列表体检项的数据源.
        private ObservableCollection<MPhysicalItem> source;

        /// <summary>
        /// Holds the logic passed to the latest PhysicalStart call. Its DataChanged and
        /// StateChanged events feed the two handlers above.
        /// </summary>
        private GroupLogic _logic;

        #endregion // 数据库变量.
        #endregion // 变量.
    }
}
