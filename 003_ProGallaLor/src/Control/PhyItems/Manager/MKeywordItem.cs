/*
 * Runs the keyword health check for a KeywordItem editor and turns each result from a KeywordLogic
 * into one row of an observable result list. GetEditor must be called first, because PhysicalStart
 * and every handler reach the editor through its Dispatcher to touch UI-bound state. PhysicalStart
 * resets the counters and the list, waits for the editor to load, subscribes to the logic's data
 * and state events, and then runs the logic's check on the calling thread. Each data event turns a
 * count of affected keywords into a percentage, maps it to a level and updates the matching row,
 * which GetItemByUnit finds or creates. Each state event updates that row's state and, on
 * completion, reports the row's level through LevelChanged, while StateChanged carries progress
 * and per-check summaries.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Threading;
using System.Threading;


using Pro.GallaLor.Common;
using Pro.GallaLor.Command;
using Pro.GallaLor.Logic;
using Pro.GallaLor.MyEnum;
using Pro.GallaLor.Control.Component;
using Pro.GallaLor.Window;
using Pro.GallaLor.Log;

namespace Pro.GallaLor.Control.PhyItems.Manager
{
    /// <summary>
    /// Holds the editor made by GetEditor, the logic passed to PhysicalStart, the latest counts
    /// from each check and the collection of result rows; all work on the rows that the editor
    /// displays is routed through the editor's Dispatcher.
    /// </summary>
    public class MKeywordItem
    {
        /// <summary>
        /// Set only by GetEditor, yet every other instance method dereferences it, so GetEditor
        /// must run before PhysicalStart; otherwise the resulting exception is only logged by
        /// PhysicalStart's catch.
        /// </summary>
        private KeywordItem _Editor;

        #region 成功的委托和事件
        /// <summary>
        /// Backing chain for StateChanged; the custom accessors below combine and remove handlers
        /// here, and OnStateChanged invokes the chain when it is not null.
        /// </summary>
        private DelegatePhysicalStateChanged _stateChanged = null;
        public event DelegatePhysicalStateChanged StateChanged
        {
            // Delegate.Combine with a null chain returns the added handler itself, so the first
            // subscription needs no special case.
            add { _stateChanged = (DelegatePhysicalStateChanged)System.Delegate.Combine(_stateChanged, value); }
            // Removing the last handler leaves the field null, which OnStateChanged treats as
            // having no subscribers.
            remove { _stateChanged = (DelegatePhysicalStateChanged)System.Delegate.Remove(_stateChanged, value); }
        }

        /// <summary>
        /// Backing chain for LevelChanged, which is raised only when the logic reports a check as
        /// Complete.
        /// </summary>
        private DelegatePhysicalStateChanged _levelChanged = null;
        public event DelegatePhysicalStateChanged LevelChanged
        {
            add { _levelChanged = (DelegatePhysicalStateChanged)System.Delegate.Combine(_levelChanged, value); }
            remove { _levelChanged = (DelegatePhysicalStateChanged)System.Delegate.Remove(_levelChanged, value); }
        }
        #endregion

        private KeywordLogic _logic;

        /// <summary>
        /// Total keyword count, the denominator of every percentage in _logic_Event_DataChanged; it
        /// and the per-category counters below are overwritten by data events and zeroed by
        /// ClearData.
        /// </summary>
        int sums = 0;
        //暂停的关键词
        int sumpause = 0;
        //不宜推广的关键词
        int sumnopromote = 0;
        //搜索无效的关键词
        int sumnosearch = 0;
        //搜索量过低的关键词
        int sumlesssearch = 0;
        //重名的关键词
        int sumrepeat = 0;
        //质量度过低的关键词
        int sumlowquality = 0;
        //无质量度的关键词
        int sumnoquality = 0;

        //结果集
        ObservableCollection<MPhysicalItem> source;


        /// <summary>
        /// 获取关键词管理器的编辑器
        /// </summary>
        /// <returns></returns>
        public KeywordItem GetEditor()
        {
            // Creates a new editor on every call and replaces any earlier one, so the manager
            // works only with the editor returned last.
            _Editor = new KeywordItem();
            return _Editor;
        }

        /// <summary>
        /// 关键词体检开始
        /// </summary>
        /// <param name="logic"></param>
        public void PhysicalStart(KeywordLogic logic)
        {
            // act1 and act2 read IsLoaded on the editor's Dispatcher and act3 switches the editor
            // into the in-progress state; act2 and act3 are built only once and then reused.
            System.Action act1;
            System.Action act2 = null;
            System.Action act3 = null;

            try
            {
                // Resets the counters and, from the second run on, empties the old row collection
                // on the UI thread before anything new is added.
                ClearData();

                Dispatcher dis = _Editor.Dispatcher;
                // isload starts true, so the wait loop below runs only if the first queued read
                // has already completed and stored false when the loop condition is checked.
                bool isload = true;
                act1 = () =>
                {
                    isload = _Editor.IsLoaded;
                };

                // BeginInvoke only queues the read and returns before act1 runs, so isload may
                // still hold its initial value when the loop is reached.
                dis.BeginInvoke(act1);

                // Each pass sleeps one second and queues another IsLoaded read; the loop ends once
                // a queued read has stored true.
                while (!isload)
                {
                    Thread.Sleep(1000);

                    dis = _Editor.Dispatcher;
                    if (act2 == null)
                    {
                        act2 = () =>
                        {
                            isload = _Editor.IsLoaded;
                        };
                    }
                    dis.BeginInvoke(act2);
                }

                // Handlers are attached before StartPhysical is called, so that events the logic
                // raises during the check reach this manager.
                _logic = logic;
                _logic.Event_DataChanged += new DelegateKeywordDataChanged(_logic_Event_DataChanged);
                _logic.Event_StateChanged += new DelegatePhysicalStateChanged(_logic_Event_StateChanged);

                dis = _Editor.Dispatcher;
                if (act3 == null)
                {
                    act3 = () =>
                    {
                        _Editor.State = PhyState.PhyIng;
                    };
                }
                // Queued, not awaited: the editor may switch to PhyIng only after the new
                // collection below has been assigned.
                dis.BeginInvoke(act3);

                // A fresh collection is bound to the editor on each run; GetItemByUnit searches it
                // and appends to it, so rows from a previous run are never reused.
                source = new ObservableCollection<MPhysicalItem>();
                _Editor.ItemSource = source;

                // Announces the start of the whole check to StateChanged subscribers; no Level is
                // set on this notice.
                this.OnStateChanged(new PhysicalStateChangedArgs()
                {
                    Header = "正在进行关键词数据检查",
                    Desc = "检查中...",
                    State = PhyState.PhyIng
                });

                // The Complete notice below is raised right after this call returns, whatever the
                // logic reported in between.
                _logic.StartPhysical();

                this.OnStateChanged(new PhysicalStateChangedArgs()
                {
                    Header = "关键词数据完成",
                    Desc = "检查完成",
                    State = PhyState.Complete
                });

                dis = _Editor.Dispatcher;
                // On the UI thread, marks the editor complete, applies the sort and shows the
                // list, so the rows appear only once they are ordered.
                dis.BeginInvoke(new System.Action(() =>
                {
                    _Editor.State = PhyState.Complete;

                    // Clearing first keeps repeated runs from stacking sort descriptions; the
                    // single description orders rows by their Level property, highest value first.
                    _Editor.ListBox_Source.Items.SortDescriptions.Clear();
                    _Editor.ListBox_Source.Items.SortDescriptions.Add(new System.ComponentModel.SortDescription("Level", System.ComponentModel.ListSortDirection.Descending));

                    _Editor.ListBoxVisible = true;
                }));
            }
            catch (Exception ex)
            {
                // Any exception is logged and swallowed, and every step after the throwing one,
                // such as the Complete notices, is skipped.
                MyLog.GallaLor.Print.Error("关键词检查出错", ex);
            }
        }

        /// <summary>
        /// 更改状态事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="arg"></param>
        void _logic_Event_StateChanged(object sender, PhysicalStateChangedArgs arg)
        {
            // Finds or creates the row for the reported unit, copies the new state onto it, and on
            // Complete forwards that row's current level through LevelChanged.
            PhyLevel level = PhyLevel.Default;

            var phyitem = this.GetItemByUnit(arg.UnitType);

            // The state is set on the thread that raised the event, not through the editor's
            // Dispatcher.
            phyitem.State = arg.State;

            // This is whatever level the data handler last assigned to the row; if that unit's
            // data event has not arrived yet, it is the level of a freshly built row.
            level = phyitem.Level;

            //只做完成时的警告等级委托
            if (arg.State == PhyState.Complete)
            {
                // Only Level is filled in, so LevelChanged subscribers get no header, description
                // or state.
                this.OnLevelChanged(new PhysicalStateChangedArgs()
                {
                    Level = level
                });
            }
        }

        /// <summary>
        /// 结果检测完毕
        /// </summary>
        /// <param name="args"></param>
        void _logic_Event_DataChanged(object sender, KeywordDataChangedArgs args)
        {
            // Each case follows one pattern: store the counts, compute the affected share as a
            // percentage with two decimals, map it to a level, then update the row for the
            // matching unit and announce a summary through StateChanged.
            PhyLevel level;
            MPhysicalItem item;
            string str = "";

            // Each EPhysicalItem value handled here maps to the EPhysicalUnit row of the same
            // name; a value with no case leaves everything unchanged.
            switch (args.Type)
            {
                case EPhysicalItem.KeywordRepeat:
                    // Every case overwrites sums with the total carried by its own event, so the
                    // stored total comes from the last event received.
                    sums = args.SumKeywords;
                    sumrepeat = args.SumRepeat;

                    // Scaling by 10000, rounding to a whole number and dividing by 100 keeps two
                    // decimals: 37 of 120 gives 0.30833 × 10000 = 3083.33, rounded to 3083, so
                    // 30.83 percent, which is above 30 but not above 50 and yields Warning.
                    double rpercent = System.Math.Round((double)sumrepeat / (double)sums * 10000) / 100;
                    // Thresholds are strict: exactly 50 percent gives Warning, exactly 30 gives
                    // Tip, and only a share of 0 gives Right.
                    if (rpercent > 50)
                    {
                        level = PhyLevel.Error;
                    }
                    else if (rpercent > 30)
                    {
                        level = PhyLevel.Warning;
                    }
                    else if (rpercent > 0)
                    {
                        level = PhyLevel.Tip;
                    }
                    else
                    {
                        level = PhyLevel.Right;
                    }

                    item = this.GetItemByUnit(EPhysicalUnit.KeywordRepeat);
                    // With no repeats, the computed level is set aside and the row is set to
                    // Right, leaving the view command at its current visibility, which is
                    // Collapsed for a new row.
                    if (sumrepeat > 0)
                    {
                        str = "同名的关键词" + sumrepeat + "个,占比" + rpercent + "%";
                        item.Text = str;
                        item.Level = level;
                        // Making the command visible exposes the row's DetailCommand, which opens
                        // the repeat detail window.
                        item.CommandVisibility = Visibility.Visible;

                        this.OnStateChanged(new PhysicalStateChangedArgs()
                        {
                            Header = "同名关键词检测",
                            Desc = str,
                            Level = level,
                            State = PhyState.Complete
                        });
                    }
                    else
                    {
                        str = "同名关键词检测正常.";

                        item.Text = str;
                        item.Level = PhyLevel.Right;

                        this.OnStateChanged(new PhysicalStateChangedArgs()
                        {
                            Header = "同名关键词检测",
                            Desc = str,
                            Level = PhyLevel.Right,
                            State = PhyState.Complete
                        });
                    }
                    break;
                // Same pattern as the repeat case, driven by SumPause and the pause row.
                case EPhysicalItem.KeywordPause:
                    sums = args.SumKeywords;
                    sumpause = args.SumPause;

                    // For example, 5 of 8 gives 6250 after scaling and rounding, so 62.5 percent,
                    // which is above 50 and yields Error.
                    double ppercent = System.Math.Round((double)sumpause / (double)sums * 10000) / 100;
                    if (ppercent > 50)
                    {
                        level = PhyLevel.Error;
                    }
                    else if (ppercent > 30)
                    {
                        level = PhyLevel.Warning;
                    }
                    else if (ppercent > 0)
                    {
                        level = PhyLevel.Tip;
                    }
                    else
                    {
                        level = PhyLevel.Right;
                    }

                    item = this.GetItemByUnit(EPhysicalUnit.KeywordPause);
                    if (sumpause > 0)
                    {
                        str = "暂停的关键词" + sumpause + "个,占比" + ppercent + "%";
                        item.Text = str;
                        item.Level = level;
                        item.CommandVisibility = Visibility.Visible;

                        this.OnStateChanged(new PhysicalStateChangedArgs()
                        {
                            Header = "暂停的关键词检测",
                            Desc = str,
                            Level = level,
                            State = PhyState.Complete
                        });
                    }
                    else
                    {
                        str = "不存在暂停的关键词.";

                        item.Text = str;
                        item.Level = PhyLevel.Right;

                        this.OnStateChanged(new PhysicalStateChangedArgs()
                        {
                            Header = "暂停的关键词检测",
                            Desc = str,
                            Level = PhyLevel.Right,
                            State = PhyState.Complete
                        });
                    }
                    break;
                // Same pattern, driven by SumNoPromote and the no-promote row.
                case EPhysicalItem.KeywordNoPromote:
                    sums = args.SumKeywords;
                    sumnopromote = args.SumNoPromote;

                    // A count equal to the total, such as 20 of 20, gives 100 percent and Error.
                    double nppercent = System.Math.Round((double)sumnopromote / (double)sums * 10000) / 100;
                    if (nppercent > 50)
                    {
                        level = PhyLevel.Error;
                    }
                    else if (nppercent > 30)
                    {
                        level = PhyLevel.Warning;
                    }
                    else if (nppercent > 0)
                    {
                        level = PhyLevel.Tip;
                    }
                    else
                    {
                        level = PhyLevel.Right;
                    }

                    item = this.GetItemByUnit(EPhysicalUnit.KeywordNoPromote);
                    if (sumnopromote > 0)
                    {
                        str = "不宜推广的关键词" + sumnopromote + "个,占比" + nppercent + "%";
                        item.Text = str;
                        item.Level = level;
                        item.CommandVisibility = Visibility.Visible;

                        this.OnStateChanged(new PhysicalStateChangedArgs()
                        {
                            Header = "不宜推广的关键词检测",
                            Desc = str,
                            Level = level,
                            State = PhyState.Complete
                        });
                    }
                    else
                    {
                        str = "不存在不宜推广的关键词.";

                        item.Text = str;
                        item.Level = PhyLevel.Right;

                        this.OnStateChanged(new PhysicalStateChangedArgs()
                        {
                            Header = "不宜推广的关键词检测",
                            Desc = str,
                            Level = PhyLevel.Right,
                            State = PhyState.Complete
                        });
                    }
                    break;
                // Same pattern, driven by SumNoSearch and the no-search row.
                case EPhysicalItem.KeywordNoSearch:
                    sums = args.SumKeywords;
                    sumnosearch = args.SumNoSearch;
                    // For example, 1 of 3 gives 3333.33 after scaling, rounded to 3333, so 33.33
                    // percent and Warning.
                    double nspercent = System.Math.Round((double)sumnosearch / (double)sums * 10000) / 100;
                    if (nspercent > 50)
                    {
                        level = PhyLevel.Error;
                    }
                    else if (nspercent > 30)
                    {
                        level = PhyLevel.Warning;
                    }
                    else if (nspercent > 0)
                    {
                        level = PhyLevel.Tip;
                    }
                    else
                    {
                        level = PhyLevel.Right;
                    }

                    item = this.GetItemByUnit(EPhysicalUnit.KeywordNoSearch);
                    if (sumnosearch > 0)
                    {
                        str = "搜索无效的关键词" + sumnosearch + "个,占比" + nspercent + "%";
                        item.Text = str;
                        item.Level = level;
                        item.CommandVisibility = Visibility.Visible;

                        this.OnStateChanged(new PhysicalStateChangedArgs()
                        {
                            Header = "搜索无效的关键词检测",
                            Desc = str,
                            Level = level,
                            State = PhyState.Complete
                        });
                    }
                    else
                    {
                        str = "不存在搜索无效的关键词.";

                        item.Text = str;
                        item.Level = PhyLevel.Right;

                        this.OnStateChanged(new PhysicalStateChangedArgs()
                        {
                            Header = "搜索无效的关键词检测",
                            Desc = str,
                            Level = PhyLevel.Right,
                            State = PhyState.Complete
                        });
                    }
                    break;
                // Same pattern, driven by SumLessSearch and the low-search row.
                case EPhysicalItem.KeywordLessSearch:
                    sums = args.SumKeywords;
                    sumlesssearch = args.SumLessSearch;
                    // A share above zero but not above 30, such as 3 of 200 giving 150 after
                    // scaling and so 1.5 percent, is reported as Tip.
                    double lspercent = System.Math.Round((double)sumlesssearch / (double)sums * 10000) / 100;
                    if (lspercent > 50)
                    {
                        level = PhyLevel.Error;
                    }
                    else if (lspercent > 30)
                    {
                        level = PhyLevel.Warning;
                    }
                    else if (lspercent > 0)
                    {
                        level = PhyLevel.Tip;
                    }
                    else
                    {
                        level = PhyLevel.Right;
                    }

                    item = this.GetItemByUnit(EPhysicalUnit.KeywordLessSearch);
                    if (sumlesssearch > 0)
                    {
                        str = "搜索量过低的关键词" + sumlesssearch + "个,占比" + lspercent + "%";
                        item.Text = str;
                        item.Level = level;
                        item.CommandVisibility = Visibility.Visible;

                        this.OnStateChanged(new PhysicalStateChangedArgs()
                        {
                            Header = "搜索量过低的关键词检测",
                            Desc = str,
                            Level = level,
                            State = PhyState.Complete
                        });
                    }
                    else
                    {
                        str = "不存在搜索量过低的关键词.";

                        item.Text = str;
                        item.Level = PhyLevel.Right;

                        this.OnStateChanged(new PhysicalStateChangedArgs()
                        {
                            Header = "搜索量过低的关键词检测",
                            Desc = str,
                            Level = PhyLevel.Right,
                            State = PhyState.Complete
                        });
                    }
                    break;
                // Reads SumLowQuality and updates the KeywordLessQuality row; its StateChanged
                // header is the same one the no-quality case uses.
                case EPhysicalItem.KeywordLessQuality:
                    sums = args.SumKeywords;
                    sumlowquality = args.SumLowQuality;
                    double lqpercent = System.Math.Round((double)sumlowquality / (double)sums * 10000) / 100;
                    if (lqpercent > 50)
                    {
                        level = PhyLevel.Error;
                    }
                    else if (lqpercent > 30)
                    {
                        level = PhyLevel.Warning;
                    }
                    else if (lqpercent > 0)
                    {
                        level = PhyLevel.Tip;
                    }
                    else
                    {
                        level = PhyLevel.Right;
                    }

                    item = this.GetItemByUnit(EPhysicalUnit.KeywordLessQuality);
                    if (sumlowquality > 0)
                    {
                        str = "质量底过低的关键词" + sumlowquality + "个,占比" + lqpercent + "%";
                        item.Text = str;
                        item.Level = level;
                        item.CommandVisibility = Visibility.Visible;

                        this.OnStateChanged(new PhysicalStateChangedArgs()
                        {
                            Header = "关键词质量度检测",
                            Desc = str,
                            Level = level,
                            State = PhyState.Complete
                        });
                    }
                    else
                    {
                        str = "关键词质量度过低检测正常";

                        item.Text = str;
                        item.Level = PhyLevel.Right;

                        this.OnStateChanged(new PhysicalStateChangedArgs()
                        {
                            Header = "关键词质量度检测",
                            Desc = str,
                            Level = PhyLevel.Right,
                            State = PhyState.Complete
                        });
                    }
                    break;
                case EPhysicalItem.KeywordNoQuality:
                    sums = args.SumKeywords;
                    sumnoquality = args.SumNoQuality;
                    double nqpercent = 0;
                    // This guard keeps the percentage at 0 when either the total or the count is
                    // 0, so no division happens and the level falls through to Right.
                    if (sums > 0 && sumnoquality > 0)
                    {
                        nqpercent = System.Math.Round((double)sumnoquality / (double)sums * 10000) / 100;
                    }
                    if (nqpercent > 50)
                    {
                        level = PhyLevel.Error;
                    }
                    else if (nqpercent > 30)
                    {
                        level = PhyLevel.Warning;
                    }
                    else if (nqpercent > 0)
                    {
                        level = PhyLevel.Tip;
                    }
                    else
                    {
                        level = PhyLevel.Right;
                    }

                    item = this.GetItemByUnit(EPhysicalUnit.KeywordNoQuality);
                    // Unlike the other cases, the row update and the StateChanged notice run later
                    // on the UI thread; the queued action reads the sumnoquality field when it
                    // runs, and uses the level and percentage captured here.
                    _Editor.Dispatcher.BeginInvoke(new System.Action(() =>
                    {
                        if (sumnoquality > 0)
                        {
                            str = "无质量度的关键词" + sumnoquality + "个,占比" + nqpercent + "%";
                            item.Text = str;
                            item.Level = level;
                            item.CommandVisibility = Visibility.Visible;

                            this.OnStateChanged(new PhysicalStateChangedArgs()
                            {
                                Header = "关键词质量度检测",
                                Desc = str,
                                Level = level,
                                State = PhyState.Complete
                            });
                        }
                        else
                        {
                            str = "关键词无质量度检测正常";

                            item.Text = str;
                            item.Level = PhyLevel.Right;

                            this.OnStateChanged(new PhysicalStateChangedArgs()
                            {
                                Header = "关键词质量度检测",
                                Desc = str,
                                Level = PhyLevel.Right,
                                State = PhyState.Complete
                            });
                        }
                    }));
                    break;
            }
        }

        /// <summary>
        /// Zeroes every counter; the row collection is cleared with a blocking Invoke so that it is
        /// empty before PhysicalStart goes on, and this step is skipped on the first run, when no
        /// collection exists yet.
        /// </summary>
        void ClearData()
        {
            sums = 0;
            sumpause = 0;
            sumnopromote = 0;
            sumnosearch = 0;
            sumlesssearch = 0;
            sumlowquality = 0;
            sumnoquality = 0;

            if (source != null)
            {
                _Editor.Dispatcher.Invoke(new System.Action(() =>
                {
                    source.Clear();
                }));
            }
        }

        /// <summary>
        /// 成功状态委托
        /// </summary>
        /// <param name="args"></param>
        private void OnStateChanged(PhysicalStateChangedArgs args)
        {
            // Invokes every handler in the combined chain synchronously on the calling thread, in
            // subscription order.
            if (this._stateChanged != null)
            {
                _stateChanged(this, args);
            }
        }

        /// <summary>
        /// 返回警告等级委托
        /// </summary>
        /// <param name="args"></param>
        private void OnLevelChanged(PhysicalStateChangedArgs args)
        {
            // Same null check as OnStateChanged, so raising the event with no subscribers does
            // nothing.
            if (this._levelChanged != null)
            {
                _levelChanged(this, args);
            }
        }

        #region 关键词操作相关的点击事件
        /// <summary>
        /// Each detail handler ignores its parameter, opens a modal window for one unit with the
        /// main window as its owner, and returns when the user closes it; StatusDetail serves the
        /// pause, no-promote, no-search and low-search rows.
        /// </summary>
        public static void _Editor_Event_NoPromoteDetail(object param)//不宜推广详情点击
        {
            StatusDetail modified_Detail = new StatusDetail(EPhysicalUnit.KeywordNoPromote)
            {
                Owner = Application.Current.MainWindow
            };

            modified_Detail.ShowDialog();
        }

        /// <summary>
        /// Both quality rows use QualityDetail and differ only in the unit that is passed in.
        /// </summary>
        public static void _Editor_Event_LessQualityDetail(object param)//低质量度详情点击
        {
            QualityDetail modified_Detail = new QualityDetail(EPhysicalUnit.KeywordLessQuality)
            {
                Owner = Application.Current.MainWindow
            };

            modified_Detail.ShowDialog();
        }
        public static void _Editor_Event_NoQualityDetail(object param)//无质量度详情点击
        {
            QualityDetail modified_Detail = new QualityDetail(EPhysicalUnit.KeywordNoQuality)
            {
                Owner = Application.Current.MainWindow
            };

            modified_Detail.ShowDialog();
        }

        /// <summary>
        /// The repeat row is the only one that uses RepeatDetail.
        /// </summary>
        public static void _Editor_Event_RepeatDetail(object param)//重名的关键词详情点击
        {
            RepeatDetail modified_Detail = new RepeatDetail(EPhysicalUnit.KeywordRepeat)
            {
                Owner = Application.Current.MainWindow
            };

            modified_Detail.ShowDialog();
        }

        public static void _Editor_Event_LessSearchDetail(object param)//搜索量过低详情点击
        {
            StatusDetail modified_Detail = new StatusDetail(EPhysicalUnit.KeywordLessSearch)
            {
                Owner = Application.Current.MainWindow
            };

            modified_Detail.ShowDialog();
        }
        public static void _Editor_Event_NoSearchDetail(object param)//搜索无效关键词详情点击
        {
            StatusDetail modified_Detail = new StatusDetail(EPhysicalUnit.KeywordNoSearch)
            {
                Owner = Application.Current.MainWindow
            };

            modified_Detail.ShowDialog();
        }
        public static void _Editor_Event_PauseDetail(object param)//暂停推广详情点击
        {
            StatusDetail modified_Detail = new StatusDetail(EPhysicalUnit.KeywordPause)
            {
                Owner = Application.Current.MainWindow
            };

            modified_Detail.ShowDialog();
        }
        #endregion

        /// <summary>
        /// Returns the row for a unit, creating and adding it on first request; returns null and
        /// logs the error if the lookup or the add throws, for instance before PhysicalStart has
        /// created the collection.
        /// </summary>
        private MPhysicalItem GetItemByUnit(EPhysicalUnit unit)
        {
            System.Action act;

            try
            {
                act = null;
                MPhysicalItem item = null;

                // A linear search by Unit; a null collection makes this throw, which the catch
                // below turns into a logged error and a null result.
                foreach (var i in source)
                {
                    if (i.Unit == unit)
                    {
                        item = i;
                        break;
                    }
                }

                if (item == null)
                {
                    // New rows start with the view command collapsed; the data handler makes it
                    // visible only when its check finds affected keywords.
                    switch (unit)
                    {
                        case EPhysicalUnit.KeywordRepeat:
                            item = new MPhysicalItem()
                            {
                                CommandText = "查看",
                                Unit = EPhysicalUnit.KeywordRepeat,
                                CommandVisibility = Visibility.Collapsed,
                                Title = "重名的关键词",
                                Text = "重名的关键词检测"
                            };
                            // The command wraps a static handler, so it does not depend on this
                            // manager instance.
                            item.DetailCommand = new ExcuteCommand(_Editor_Event_RepeatDetail);
                            break;
                        case EPhysicalUnit.KeywordPause:
                            item = new MPhysicalItem()
                            {
                                CommandText = "查看",
                                Unit = EPhysicalUnit.KeywordPause,
                                CommandVisibility = Visibility.Collapsed,
                                Title = "暂停推广",
                                Text = "暂停的关键词检测"
                            };
                            item.DetailCommand = new ExcuteCommand(_Editor_Event_PauseDetail);
                            break;
                        case EPhysicalUnit.KeywordLessSearch:
                            item = new MPhysicalItem()
                            {
                                CommandText = "查看",
                                Unit = EPhysicalUnit.KeywordLessSearch,
                                CommandVisibility = Visibility.Collapsed,
                                Title = "搜索量过低",
                                Text = "搜索量过低的关键词检测"
                            };
                            item.DetailCommand = new ExcuteCommand(_Editor_Event_LessSearchDetail);
                            break;
                        case EPhysicalUnit.KeywordNoPromote:
                            item = new MPhysicalItem()
                            {
                                CommandText = "查看",
                                Unit = EPhysicalUnit.KeywordNoPromote,
                                CommandVisibility = Visibility.Collapsed,
                                Title = "不宜推广",
                                Text = "不宜推广的关键词检测"
                            };
                            item.DetailCommand = new ExcuteCommand(_Editor_Event_NoPromoteDetail);
                            break;
                        case EPhysicalUnit.KeywordNoSearch:
                            item = new MPhysicalItem()
                            {
                                CommandText = "查看",
                                Unit = EPhysicalUnit.KeywordNoSearch,
                                CommandVisibility = Visibility.Collapsed,
                                Title = "搜索无效",
                                Text = "搜索无效的关键词检测"
                            };
                            item.DetailCommand = new ExcuteCommand(_Editor_Event_NoSearchDetail);
                            break;
                        case EPhysicalUnit.KeywordNoQuality:
                            item = new MPhysicalItem()
                            {
                                CommandText = "查看",
                                Unit = EPhysicalUnit.KeywordNoQuality,
                                CommandVisibility = Visibility.Collapsed,
                                Title = "无质量度",
                                Text = "质量度为2星的关键词"
                            };
                            item.DetailCommand = new ExcuteCommand(_Editor_Event_NoQualityDetail);
                            break;
                        case EPhysicalUnit.KeywordLessQuality:
                            item = new MPhysicalItem()
                            {
                                CommandText = "查看",
                                Unit = EPhysicalUnit.KeywordLessQuality,
                                CommandVisibility = Visibility.Collapsed,
                                Title = "质量度过低",
                                Text = "质量度低于2星的关键词"
                            };
                            item.DetailCommand = new ExcuteCommand(_Editor_Event_LessQualityDetail);
                            break;
                    }

                    //UI线程添加结果
                    this._Editor.Dispatcher.Invoke(act = () =>
                    {
                        source.Add(item);
                    });
                }

                return item;
            }
            catch (Exception ex)
            {
                MyLog.GallaLor.Print.Error("获取关键词级体检项出错", ex);
                return null;
            }
        }


    }
}
