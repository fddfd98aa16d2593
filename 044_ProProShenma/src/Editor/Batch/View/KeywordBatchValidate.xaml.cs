/*
 * Shows the result of checking a batch of imported keyword lines, split into plan/group inserts,
 * keyword inserts, keyword updates and errors, and saves the chosen parts. The caller fills
 * DocumentList with the raw lines and fills the BatchHelper lists with entries that point into it
 * by LineNum; the Loaded handler then sizes each grid from the list counts. Each virtual grid asks
 * its data source method for a window of rows, and that method rebuilds display models by
 * reparsing the raw line with GetDataModel. Save opens a progress bar whose worker hands the
 * selected lists to BKeyWord. BatchCallback turns each progress report into tree updates and a
 * group-to-plan map, which CompleteFun uses to refresh tree flags, run the duplicate check and
 * reload the keyword grid.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using MelriRio.Component;
using Pro.Bll;
using Pro.Bll.Shenma;
using MelriRio;
using MelriRio.Progress.ProgressHandler;
using Pro.Common;
using Pro.Model.Common;
using Pro.Model.Enum;
using Pro.Model.Shenma;
using Pro.Log;
using System.Windows.Threading;
using System.Windows.Controls;
using Pro.ProShenma.Editor.Model;
using Pro.ProShenma.Manager;
using Pro.Model;
using Pro.Model.TreeModels;

namespace Pro.ProShenma.Editor.Batch.View
{
    public partial class KeywordBatchValidate : UserControl
    {
        public VirtualDataSourceHelper ErrorData { get; set; }
        public VirtualDataSourceHelper GroupInsertData { get; set; }
        public VirtualDataSourceHelper KeywordInsertData { get; set; }
        public VirtualDataSourceHelper KeywordUpdateData { get; set; }
        public VirtualDataSourceHelper PlanInsertData { get; set; }

        /// <summary>
        /// Raw imported lines. Every BatchHelper.LineNum is an index into this list, and the whole
        /// list is also passed to BKeyWord when saving.
        /// </summary>
        public List<string> DocumentList = new List<string>();
        /// <summary>
        /// Set by Save_Fun from the two check boxes and read by WorkFun, so the worker uses the
        /// choice made at the moment Save was pressed.
        /// </summary>
        public bool DoInsert;
        public bool DoUpdate;
        /// <summary>
        /// Validated entries, one list per outcome. The Loaded handler reads their counts to size
        /// the grids and Save_Fun sums them for the progress range, so they need to be filled
        /// before the control loads.
        /// </summary>
        public List<BatchHelper> ErrorLines = new List<BatchHelper>();
        public List<BatchHelper> GroupInsertLines = new List<BatchHelper>();
        public List<BatchHelper> KeywordInsertLines = new List<BatchHelper>();
        public List<BatchHelper> KeywordUpdateLines = new List<BatchHelper>();
        public List<BatchHelper> PlanInsertLines = new List<BatchHelper>();

        /// <summary>
        /// ReturnEvent fires on the Return button; SaveEvent fires from CompleteFun only when
        /// ReturnResult is true.
        /// </summary>
        public Action ReturnEvent;
        public Action SaveEvent;
        /// <summary>
        /// Created anew on every save; WorkFun replaces its ProgressArg and BatchCallback writes to
        /// that ProgressArg and to Value.
        /// </summary>
        public MyProgressBar progressBar;
        /// <summary>
        /// Set true by a Completed report and false by an Error report in BatchCallback;
        /// CompleteFun reads it to choose between SaveEvent and the failure message.
        /// </summary>
        public bool ReturnResult;

        /// <summary>
        /// Tree items picked in select mode. Rows find their group item by matching its Uid to
        /// BatchHelper.Groupuuid and take the plan name from that item's Parent.
        /// </summary>
        public List<Pro.ProShenma.CommonClass.MyTreeViewItem> selectedItems = new List<Pro.ProShenma.CommonClass.MyTreeViewItem>();

        private DBKey _mKey = new DBKey();
        /// <summary>
        /// Chooses the mode: when true, lines carry no plan or group columns and only keyword lists
        /// are saved; when false, each line names its own plan and group, and plan and group
        /// inserts are saved as well.
        /// </summary>
        private bool _mIsSelect;
        private bool _mNeedReplace;
        /// <summary>
        /// Read by GetDataModel in select mode. The keyword data sources overwrite these names for
        /// each row just before building it, so afterwards they hold the last built row's names.
        /// </summary>
        private string _mPlanName = "";
        private string _mPlanUuid = "";
        private long _mPlanId;
        private string _mGroupName = "";
        private string _mGroupUuid = "";
        private long _mGroupId;

        /// <summary>
        /// Key handed to every BKeyWord, TreeViewManager and ComandManager call made in this
        /// control.
        /// </summary>
        public DBKey MKey
        {
            get { return _mKey; }
            set { _mKey = value; }
        }

        public bool MIsSelect
        {
            get { return _mIsSelect; }
            set { _mIsSelect = value; }
        }

        public bool MNeedReplace
        {
            get { return _mNeedReplace; }
            set { _mNeedReplace = value; }
        }

        public string MPlanName
        {
            get { return _mPlanName; }
            set { _mPlanName = value; }
        }

        public string MPlanUuid
        {
            get { return _mPlanUuid; }
            set { _mPlanUuid = value; }
        }

        public long MPlanId
        {
            get { return _mPlanId; }
            set { _mPlanId = value; }
        }

        public string MGroupName
        {
            get { return _mGroupName; }
            set { _mGroupName = value; }
        }

        public string MGroupUuid
        {
            get { return _mGroupUuid; }
            set { _mGroupUuid = value; }
        }

        public long MGroupId
        {
            get { return _mGroupId; }
            set { _mGroupId = value; }
        }

        public KeywordBatchValidate()
        {
            InitializeComponent();
            // Grid sizing waits for Loaded rather than running here, because the BatchHelper lists
            // are public fields that are still empty at construction.
            Loaded += KeywordBatchValidate_Loaded;
            Save_Command.Click += Save_Command_Click;
            Return_Command.Click += Return_Command_Click;
            // All four expanders share one handler that collapses the other three sections.
            PlanGroupInsertExplander.Expanded += Expander_Expanded;
            KeywordInsertExplander.Expanded += Expander_Expanded;
            KeywordUpdateExplander.Expanded += Expander_Expanded;
            ErrorExplander.Expanded += Expander_Expanded;
            //计划 组表格初始化
            PlanGroupInsertDataGrid.MScrollBar = PlanGroupInsertScrollBar;
            // Each grid gets its scroll bar, the shared copy hook and its own row source before
            // InitControl is called.
            PlanGroupInsertDataGrid.ProCopyItem = ProCopyItem;
            PlanGroupInsertDataGrid.ProLoadDataByPost = PlanGroupInsertDataSourceFun;
            PlanGroupInsertDataGrid.InitControl();
            //关键词新增表格初始化
            KeywordInsertDataGrid.MScrollBar = KeywordInsertScrollBar;
            KeywordInsertDataGrid.ProCopyItem = ProCopyItem;
            KeywordInsertDataGrid.ProLoadDataByPost = KeywordInsertDataSourceFun;
            KeywordInsertDataGrid.InitControl();
            //关键词修改表格初始化
            KeywordUpdateDataGrid.MScrollBar = KeywordUpdateScrollBar;
            KeywordUpdateDataGrid.ProCopyItem = ProCopyItem;
            KeywordUpdateDataGrid.ProLoadDataByPost = KeywordUpdateDataSourceFun;
            KeywordUpdateDataGrid.InitControl();
            //错误数据表格初始化
            ErrorDataGrid.MScrollBar = ErrorScrollBar;
            ErrorDataGrid.ProCopyItem = ProCopyItem;
            ErrorDataGrid.ProLoadDataByPost = ErrorDataSourceFun;
            ErrorDataGrid.InitControl();
            //窗体焦点事件
            PreviewMouseMove += GroupBatchValidate_PreviewMouseMove;
        }

        /// <summary>
        /// Forwards mouse moves only to the grids in expanded sections. Expander_Expanded keeps a
        /// single section open, so normally one grid receives the event.
        /// </summary>
        private void GroupBatchValidate_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            if (PlanGroupInsertExplander.IsExpanded)
            {
                PlanGroupInsertDataGrid.ParentControl_PreviewMouseMove(sender, e);
            }
            if (KeywordInsertExplander.IsExpanded)
            {
                KeywordInsertDataGrid.ParentControl_PreviewMouseMove(sender, e);
            }
            if (KeywordUpdateExplander.IsExpanded)
            {
                KeywordUpdateDataGrid.ParentControl_PreviewMouseMove(sender, e);
            }
            if (ErrorExplander.IsExpanded)
            {
                ErrorDataGrid.ParentControl_PreviewMouseMove(sender, e);
            }
        }

        /// <summary>
        /// Copy hook shared by all four grids. Both items are cast to MKeywordBatchData, the type
        /// every data source here produces, and the source copies itself into the target.
        /// </summary>
        private void ProCopyItem(object source, object target)
        {
            MKeywordBatchData sourceData = source as MKeywordBatchData;
            MKeywordBatchData targetData = target as MKeywordBatchData;
            sourceData.Copy(targetData);
        }

        private void Return_Command_Click(object sender, RoutedEventArgs e)
        {
            if (ReturnEvent != null)
                ReturnEvent();
        }

        private void Save_Command_Click(object sender, RoutedEventArgs e)
        {
            Save_Fun();
        }

        /// <summary>
        /// Reads the check boxes into DoInsert and DoUpdate and totals the work for the progress
        /// range. Example: 2 plan, 3 group and 10 keyword inserts plus 4 updates give 19 with both
        /// boxes checked, 15 with only insert, 4 with only update and 0 with neither.
        /// </summary>
        private void Save_Fun()
        {
            int count = 0;
            if (ExecutInsert.IsChecked == true)
            {
                DoInsert = true;
                count += PlanInsertLines.Count + GroupInsertLines.Count + KeywordInsertLines.Count;
            }
            else
            {
                DoInsert = false;
            }
            if (ExecutUpdate.IsChecked == true)
            {
                DoUpdate = true;
                count += KeywordUpdateLines.Count;
            }
            else
            {
                DoUpdate = false;
            }
            //开启进度条
            progressBar = new MyProgressBar("保存数据", 0, count, WorkFun, CompleteFun);
            progressBar.ShowDialog();
        }

        /// <summary>
        /// Runs after the worker finishes. The Tag dictionary maps each touched group uuid to its
        /// plan uuid and exists only if at least one keyword insert or update was reported. A run
        /// that only added plans or groups therefore skips the flag, duplicate and grid refresh.
        /// </summary>
        public void CompleteFun(ProgressArgs args)
        {
            Dictionary<string, string> dic = args.Tag as Dictionary<string, string>;
            if (dic != null && dic.Count > 0)
            {
                TreeViewManager.AsyncSetBatchItemFlag(MKey, dic);
                // The keys passed to the duplicate check are group uuids, so it covers every group
                // that received a keyword in this run.
                BKeyWord.RepeatValidation(MKey, dic.Keys.ToList());
                MainManager.FreshDisplay(args);
                //刷新datagrid
                ComandManager manager = new ComandManager(_mKey, DataType.KeyWord);
                manager.RefreshData(DataType.KeyWord);
            }
            // On success the Save button is disabled through ThreadContext.InvokeOnCheck and stays
            // so until the next Loaded sets it back to enabled.
            if (ReturnResult)
            {
                if (SaveEvent != null)
                    SaveEvent();
                ThreadContext.InvokeOnCheck(() =>
                {
                    Save_Command.IsEnabled = false;
                }, this);
            }
            else
            {
                MessageDialog.Show("保存失败", "失败");
            }
        }

        /// <summary>
        /// 线程执行方法体
        /// </summary>
        /// <param name="tag"></param>
        public void WorkFun(object[] tag)
        {
            // A fresh ProgressArgs for each run, so AddedKeys, UpdatedKeys and Tag start empty and
            // BatchCallback creates the Tag dictionary on the first keyword report.
            progressBar.ProgressArg = new ProgressArgs();
            progressBar.ProgressArg.DataType = DataType.KeyWord;
            progressBar.ProgressArg.Clear();
            // A section that is not chosen is passed as a new empty list, not null.
            List<BatchHelper> planList = new List<BatchHelper>();
            List<BatchHelper> groupList = new List<BatchHelper>();
            List<BatchHelper> keywordInsertList = new List<BatchHelper>();
            List<BatchHelper> keywordUpdatetList = new List<BatchHelper>();
            if (DoInsert)
            {
                // Assigned by reference, not copied, so BKeyWord receives the same lists the grids
                // display.
                planList = PlanInsertLines;
                groupList = GroupInsertLines;
                keywordInsertList = KeywordInsertLines;
            }
            if (DoUpdate)
            {
                keywordUpdatetList = KeywordUpdateLines;
            }
            // Select mode passes only the two keyword lists; otherwise plan and group inserts are
            // passed too. Both calls report back through BatchCallback.
            if (MIsSelect)
            {
                BKeyWord.KeyWordBatchSelectSave(MKey, DocumentList, MNeedReplace, keywordInsertList, keywordUpdatetList, BatchCallback);
            }
            else
            {
                BKeyWord.KeyWordBatchContainSave(MKey, DocumentList, MNeedReplace, planList, groupList, keywordInsertList, keywordUpdatetList, BatchCallback);
            }
        }

        /// <summary>
        /// 线程回调方法
        /// </summary>
        /// <param name="ar"></param>
        private void BatchCallback(IAsyncResult ar)
        {
            MyAsyncCallbackModel model = ar.AsyncState as MyAsyncCallbackModel;
            switch (model.State)
            {
                case MyAsyncCallbackModel.StateType.Processing:
                    BatchHelper batch = model.Tag as BatchHelper;
                    switch (batch.Type)
                    {
                        // A newly created plan or group is added to the tree together with its
                        // children and flag functions; the group call passes false as its last
                        // argument.
                        case BatchType.Plan:
                            VPlan plan = batch.Tag as VPlan;
                            TreeViewManager.AddPlan(MKey, plan, BPlan.GetPlanChildren, BPlan.SetPlanFlag);
                            break;
                        case BatchType.Group:
                            VGroup group = batch.Tag as VGroup;
                            TreeViewManager.AddGroup(MKey, group, BGroup.GetGroupChildren, BGroup.SetGroupFlag, false);
                            break;
                        case BatchType.KeywordInsert:
                            VKeyWord keywordInsert = batch.Tag as VKeyWord;
                            // The keyword uuid goes into AddedKeys only if its group or plan
                            // matches the current filter, or if the filter's account is the
                            // current account. The last test does not depend on the keyword, so
                            // when it holds every inserted keyword is listed.
                            if (keywordInsert.Groupuuid.Equals(ShenmaGlobal.FilterArgs.GroupUuid) || keywordInsert.Planuuid.Equals(ShenmaGlobal.FilterArgs.PlanUuid) || ShenmaGlobal.CurrentAccount.Accountuuid.Equals(ShenmaGlobal.FilterArgs.AccountUuid))
                            {
                                progressBar.ProgressArg.AddedKeys.Add(keywordInsert.KeyWorduuid);
                            }
                            // The dictionary is built lazily, and only the first keyword seen for
                            // a group records its plan. Example: keywords in groups G1, G1 and G2
                            // give two entries.
                            if (progressBar.ProgressArg.Tag == null)
                            {
                                progressBar.ProgressArg.Tag = new Dictionary<string, string>();
                            }
                            Dictionary<string, string> kwdic = progressBar.ProgressArg.Tag as Dictionary<string, string>;
                            string kwplanuuid;
                            if (!kwdic.TryGetValue(keywordInsert.Groupuuid, out kwplanuuid))
                            {
                                kwdic.Add(keywordInsert.Groupuuid, keywordInsert.Planuuid);
                            }
                            break;
                        // Handled like an insert, except that the uuid goes into UpdatedKeys;
                        // inserts and updates share one group-to-plan dictionary.
                        case BatchType.KeywordUpdate:
                            VKeyWord keywordUpdate = batch.Tag as VKeyWord;
                            if (keywordUpdate.Groupuuid.Equals(ShenmaGlobal.FilterArgs.GroupUuid) || keywordUpdate.Planuuid.Equals(ShenmaGlobal.FilterArgs.PlanUuid) || ShenmaGlobal.CurrentAccount.Accountuuid.Equals(ShenmaGlobal.FilterArgs.AccountUuid))
                            {
                                progressBar.ProgressArg.UpdatedKeys.Add(keywordUpdate.KeyWorduuid);
                            }
                            if (progressBar.ProgressArg.Tag == null)
                            {
                                progressBar.ProgressArg.Tag = new Dictionary<string, string>();
                            }
                            Dictionary<string, string> kwdic1 = progressBar.ProgressArg.Tag as Dictionary<string, string>;
                            string kwplanuuid1;
                            if (!kwdic1.TryGetValue(keywordUpdate.Groupuuid, out kwplanuuid1))
                            {
                                kwdic1.Add(keywordUpdate.Groupuuid, keywordUpdate.Planuuid);
                            }
                            break;
                    }
                    // The bar follows the worker's own counter, not the number of reports received
                    // here.
                    progressBar.Value = model.CurrentNumber;
                    break;
                case MyAsyncCallbackModel.StateType.Completed:
                    ReturnResult = true;
                    // Completed moves the bar straight to the worker's total.
                    progressBar.Value = model.Totality;
                    break;
                case MyAsyncCallbackModel.StateType.Error:
                    // On error the main tree is cleared and reloaded from TreeRootView through
                    // ThreadContext.InvokeOnCheck instead of being left with the nodes added so
                    // far in this run.
                    ReturnResult = false;
                    //重置树结构
                    ThreadContext.InvokeOnCheck(() =>
                    {
                        MainManager.MainTree.Clear();
                        MainManager.MainTree.Loading(MainManager.TreeRootView);
                    },this);
                    break;
            }
        }

        /// <summary>
        /// Gives each grid the number of rows in its list, stores the same count in the expander's
        /// Tag and re-enables Save. The plan/group grid is sized from GroupInsertLines, the same
        /// list its data source reads.
        /// </summary>
        private void KeywordBatchValidate_Loaded(object sender, RoutedEventArgs e)
        {
            PlanGroupInsertDataGrid.SetBindingDataIndex(GroupInsertLines.Count());
            PlanGroupInsertExplander.Tag = (GroupInsertLines.Count());
            KeywordInsertDataGrid.SetBindingDataIndex(KeywordInsertLines.Count());
            KeywordInsertExplander.Tag = (KeywordInsertLines.Count());
            KeywordUpdateDataGrid.SetBindingDataIndex(KeywordUpdateLines.Count());
            KeywordUpdateExplander.Tag = (KeywordUpdateLines.Count());
            ErrorDataGrid.SetBindingDataIndex(ErrorLines.Count());
            ErrorExplander.Tag = (ErrorLines.Count());
            Save_Command.IsEnabled = true;
        }

        /// <summary>
        /// explander事件:选中项目收起其他项目
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Expander_Expanded(object sender, RoutedEventArgs e)
        {
            // Keeps one section open: the expander that opened collapses the other three.
            // Collapsing does not raise Expanded, so the handler does not re-enter itself.
            // Expanders are told apart by Name.
            Expander item = sender as Expander;
            if (item.IsExpanded)
            {
                if (item.Name == PlanGroupInsertExplander.Name)
                {
                    KeywordInsertExplander.IsExpanded = false;
                    KeywordUpdateExplander.IsExpanded = false;
                    ErrorExplander.IsExpanded = false;
                }
                else if (item.Name == KeywordInsertExplander.Name)
                {
                    PlanGroupInsertExplander.IsExpanded = false;
                    KeywordUpdateExplander.IsExpanded = false;
                    ErrorExplander.IsExpanded = false;
                }
                else if (item.Name == KeywordUpdateExplander.Name)
                {
                    PlanGroupInsertExplander.IsExpanded = false;
                    KeywordInsertExplander.IsExpanded = false;
                    ErrorExplander.IsExpanded = false;
                }
                else if (item.Name == ErrorExplander.Name)
                {
                    PlanGroupInsertExplander.IsExpanded = false;
                    KeywordInsertExplander.IsExpanded = false;
                    KeywordUpdateExplander.IsExpanded = false;
                }
            }
        }

        /// <summary>
        /// Reparses one raw line through ReadCSV.GetBatchLine into a display model and fills
        /// defaults for missing or empty cells. In select mode the columns are keyword, match type,
        /// price, URL and status, and plan and group come from MPlanName and MGroupName. Otherwise
        /// plan and group are the first two columns and the remaining columns shift right by two.
        /// </summary>
        private MKeywordBatchData GetDataModel(string data, object gprice)
        {
            MKeywordBatchData model = new MKeywordBatchData();
            ReadCSV readCSV = new ReadCSV();
            if (MIsSelect)
            {
                string[] items = readCSV.GetBatchLine(data);
                model.Planname = MPlanName;
                model.Groupname = MGroupName;
                int tempIndex = 0;
                if (items.Length > tempIndex && !string.IsNullOrEmpty(items[tempIndex]))
                    model.Keywordname = items[tempIndex];
                else model.Keywordname = "";
                tempIndex = 1;
                if (items.Length > tempIndex && !string.IsNullOrEmpty(items[tempIndex]))
                {
                    // Match type is found by substring, tested in the order broad (广泛), phrase
                    // (短语), exact (精确); any other value, and an empty cell, becomes broad.
                    if (items[tempIndex].Contains("广泛")) model.Matchtype = "广泛";
                    else if (items[tempIndex].Contains("短语")) model.Matchtype = "短语";
                    else if (items[tempIndex].Contains("精确")) model.Matchtype = "精确";
                    else model.Matchtype = "广泛";
                }
                else model.Matchtype = "广泛";
                tempIndex = 2;
                if (items.Length > tempIndex && !string.IsNullOrEmpty(items[tempIndex]))
                {
                    // A parsed price is written with two decimals, e.g. "1.5" becomes "1.50". An
                    // unparsable or empty cell becomes "0.3", which is not reformatted.
                    double tempGprice = 0.3;
                    if (Double.TryParse(items[tempIndex], out tempGprice))
                    {
                        model.Price = tempGprice.ToString("f2");
                    }
                    else
                    {
                        model.Price = "0.3";
                    }
                }
                else model.Price = "0.3";
                tempIndex = 3;
                if (items.Length > tempIndex && !string.IsNullOrEmpty(items[tempIndex]))
                {
                    if (items[tempIndex].StartsWith("http://") || items[tempIndex].StartsWith("https://"))
                    {
                        model.Visiturl = items[tempIndex];
                    }
                    else
                    {
                        model.Visiturl = "http://" + items[tempIndex];
                    }
                }
                else model.Visiturl = "";
                tempIndex = 4;
                if (items.Length > tempIndex && !string.IsNullOrEmpty(items[tempIndex]))
                {
                    // Status: enabled (启用) is tested before paused (暂停), so it wins when a cell
                    // contains both; anything else defaults to enabled.
                    if (items[tempIndex].Contains("启用")) model.Pause = "启用";
                    else if (items[tempIndex].Contains("暂停")) model.Pause = "暂停";
                    else model.Pause = "启用";
                }
                else model.Pause = "启用";
            }
            else
            {
                string[] items = readCSV.GetBatchLine(data);
                int tempI = 0;
                // Contain mode reads plan and group from the line itself, and an empty cell leaves
                // the name as an empty string.
                if (items.Length > tempI && !string.IsNullOrEmpty(items[tempI]))
                    model.Planname = items[tempI];
                else model.Planname = "";
                tempI = 1;
                if (items.Length > tempI && !string.IsNullOrEmpty(items[tempI]))
                    model.Groupname = items[tempI];
                else model.Groupname = "";
                tempI = 2;
                if (items.Length > tempI && !string.IsNullOrEmpty(items[tempI]))
                    model.Keywordname = items[tempI];
                else model.Keywordname = "";
                tempI = 3;
                // Same match type, price, URL and status rules as the select branch, read from
                // columns 3 to 6.
                if (items.Length > tempI && !string.IsNullOrEmpty(items[tempI]))
                {
                    if (items[tempI].Contains("广泛")) model.Matchtype = "广泛";
                    else if (items[tempI].Contains("短语")) model.Matchtype = "短语";
                    else if (items[tempI].Contains("精确")) model.Matchtype = "精确";
                    else model.Matchtype = "广泛";
                }
                else model.Matchtype = "广泛";
                tempI = 4;
                if (items.Length > tempI && !string.IsNullOrEmpty(items[tempI]))
                {
                    double tempGprice = 0.3;
                    if (Double.TryParse(items[tempI], out tempGprice))
                    {
                        model.Price = tempGprice.ToString("f2");
                    }
                    else
                    {
                        model.Price = "0.3";
                    }
                }
                else model.Price = "0.3";
                tempI = 5;
                if (items.Length > tempI && !string.IsNullOrEmpty(items[tempI]))
                {
                    if (items[tempI].StartsWith("http://") || items[tempI].StartsWith("https://"))
                    {
                        model.Visiturl = items[tempI];
                    }
                    else
                    {
                        model.Visiturl = "http://" + items[tempI];
                    }
                }
                else model.Visiturl = "";
                tempI = 6;
                if (items.Length > tempI && !string.IsNullOrEmpty(items[tempI]))
                {
                    if (items[tempI].Contains("启用")) model.Pause = "启用";
                    else if (items[tempI].Contains("暂停")) model.Pause = "暂停";
                    else model.Pause = "启用";
                }
                else model.Pause = "启用";
            }
            return model;
        }

        /// <summary>
        /// 错误数据表格数据源
        /// </summary>
        /// <param name="StartIndex"></param>
        /// <param name="DisplayCount"></param>
        /// <param name="indexs"></param>
        /// <returns></returns>
        public ObservableCollection<object> ErrorDataSourceFun(int StartIndex, int DisplayCount, List<string> indexs)
        {
            ObservableCollection<object> data = new ObservableCollection<object>();
            for (int i = StartIndex; i < StartIndex + DisplayCount; i++)
            {
                if (ErrorLines.Count <= i|| DocumentList.Count<=ErrorLines[i].LineNum)
                {
                    break;
                }
                string docData = DocumentList[ErrorLines[i].LineNum];
                string errDesc = ErrorLines[i].ErrorStr;
                //动态赋值
                if (MIsSelect)
                {
                    // In select mode every document line is checked once per selected tree item,
                    // and each line names the group it was checked against (Groupuuid).
                    MPlanName = selectedItems.First(s => s.Uid == ErrorLines[i].Groupuuid).Parent.Header.ToString();
                    MGroupName = selectedItems.First(s => s.Uid == ErrorLines[i].Groupuuid).Header.ToString();
                }
                MKeywordBatchData model = GetDataModel(docData,ErrorLines[i].Tag);
                // The validation text stored in ErrorStr becomes the row's message column.
                model.Errormessage = errDesc;
                data.Add(model);
            }
            return data;
        }

        /// <summary>
        /// 关键词新增表格数据源
        /// </summary>
        /// <param name="StartIndex"></param>
        /// <param name="DisplayCount"></param>
        /// <param name="indexs"></param>
        /// <returns></returns>
        public ObservableCollection<object> KeywordInsertDataSourceFun(int StartIndex, int DisplayCount, List<string> indexs)
        {
            ObservableCollection<object> data = new ObservableCollection<object>();
            for (int i = StartIndex; i < StartIndex + DisplayCount; i++)
            {
                if (KeywordInsertLines.Count <= i|| DocumentList.Count<=KeywordInsertLines[i].LineNum)
                {
                    break;
                }
                string docData = DocumentList[KeywordInsertLines[i].LineNum];
                string errDesc = KeywordInsertLines[i].ErrorStr;
                //动态赋值
                if (MIsSelect)
                {
                    MPlanName = selectedItems.First(s => s.Uid == KeywordInsertLines[i].Groupuuid).Parent.Header.ToString();
                    MGroupName = selectedItems.First(s => s.Uid == KeywordInsertLines[i].Groupuuid).Header.ToString();
                }
                MKeywordBatchData model = GetDataModel(docData, KeywordInsertLines[i].Tag);
                model.Errormessage = errDesc;
                data.Add(model);
            }
            return data;
        }

        /// <summary>
        /// 关键词修改表格数据源
        /// </summary>
        /// <param name="StartIndex"></param>
        /// <param name="DisplayCount"></param>
        /// <param name="indexs"></param>
        /// <returns></returns>
        public ObservableCollection<object> KeywordUpdateDataSourceFun(int StartIndex, int DisplayCount, List<string> indexs)
        {
            ObservableCollection<object> data = new ObservableCollection<object>();
            for (int i = StartIndex; i < StartIndex + DisplayCount; i++)
            {
                if (KeywordUpdateLines.Count <= i|| DocumentList.Count<=KeywordUpdateLines[i].LineNum)
                {
                    break;
                }
                string docData = DocumentList[KeywordUpdateLines[i].LineNum];
                string errDesc = KeywordUpdateLines[i].ErrorStr;
                //动态赋值
                if (MIsSelect)
                {
                    MPlanName = selectedItems.First(s => s.Uid == KeywordUpdateLines[i].Groupuuid).Parent.Header.ToString();
                    MGroupName = selectedItems.First(s => s.Uid == KeywordUpdateLines[i].Groupuuid).Header.ToString();
                }
                MKeywordBatchData model = GetDataModel(docData, KeywordUpdateLines[i].Tag);
                model.Errormessage = errDesc;
                data.Add(model);
            }
            return data;
        }

        /// <summary>
        /// 计划 组 新增表格数据源
        /// </summary>
        /// <param name="StartIndex"></param>
        /// <param name="DisplayCount"></param>
        /// <param name="indexs"></param>
        /// <returns></returns>
        public ObservableCollection<object> PlanGroupInsertDataSourceFun(int StartIndex, int DisplayCount, List<string> indexs)
        {
            ObservableCollection<object> data = new ObservableCollection<object>();
            for (int i = StartIndex; i < StartIndex + DisplayCount; i++)
            {
                if (GroupInsertLines.Count <= i|| DocumentList.Count<=GroupInsertLines[i].LineNum)
                {
                    break;
                }
                string docData = DocumentList[GroupInsertLines[i].LineNum];
                string errDesc = GroupInsertLines[i].ErrorStr;
                // The model is rebuilt from the raw line on every request, so scrolling back
                // reparses lines instead of reusing earlier rows.
                MKeywordBatchData model = GetDataModel(docData, GroupInsertLines[i].Tag);
                model.Errormessage = errDesc;
                data.Add(model);
            }
            return data;
        }
    }
}
