/*
 * Shows the result of checking a batch of group lines in four paged grids (new plans, new groups,
 * group updates, errors) and saves the parts the user ticks. Each grid asks for rows with a start
 * index and a count. The matching data-source function looks up each BatchHelper's LineNum in
 * DocumentList and turns that raw line into a row through GetDataModel. Saving opens a progress
 * dialog: WorkFun passes the chosen lists to the business layer, BatchCallback updates the tree
 * and the progress bar for each item, and CompleteFun refreshes plans, display and commands, then
 * reports success or failure. MIsSelect picks where a line's plan name comes from.
 */
using Pro.Model.Common;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using Pro.Model;
using Pro.Model.Enum;
using System.Windows.Threading;
using MelriRio;
using MelriRio.Progress.ProgressHandler;
using Pro.Common;
using Pro.Common.Extensions;
using System.Data.SqlClient;
using Pro.ProShenma.CommonClass;
using Pro.ProShenma.Manager;
using Pro.ProShenma.Editor.Batch.View;

namespace Pro.ProShenma.Editor.Batch.View
{
    using Control = MelriRio;
    public partial class GroupBatchValidate : UserControl
    {
        /// <summary>
        /// Set by Save_Fun from the ExecutInsert checkbox and read by WorkFun; when false, both
        /// insert lists are replaced by empty ones.
        /// </summary>
        public bool DoInsert;
        /// <summary>
        /// Set by Save_Fun from the ExecutUpdate checkbox; when false, WorkFun sends an empty
        /// update list.
        /// </summary>
        public bool DoUpdate;
        /// <summary>
        /// Invoked by the Return button when a handler is assigned; nothing happens when it is
        /// null.
        /// </summary>
        public Action ReturnEvent;
        /// <summary>
        /// Invoked only after a save that BatchCallback marked as completed.
        /// </summary>
        public Action SaveEvent;
        /// <summary>
        /// Created anew on every save; WorkFun and BatchCallback write its ProgressArg and Value.
        /// </summary>
        public MyProgressBar progressBar;
        /// <summary>
        /// Defaults to false and is set only by BatchCallback on its Completed or Error state. If
        /// neither state arrives, CompleteFun treats the save as failed.
        /// </summary>
        public bool ReturnResult;
        bool _mIsSelect;

        /// <summary>
        /// When true, a line holds no plan column, and each row's plan name comes from the selected
        /// tree item matching its Planuuid. When false, the first column is the plan name. Both
        /// GetDataModel and WorkFun branch on it.
        /// </summary>
        public bool MIsSelect
        {
            get { return _mIsSelect; }
            set { _mIsSelect = value; }
        }

        string _mPlanName = "";

        /// <summary>
        /// Plan name used by GetDataModel in select mode; the data-source functions overwrite it
        /// for each row just before parsing.
        /// </summary>
        public string MPlanName
        {
            get { return _mPlanName; }
            set { _mPlanName = value; }
        }

        string _mPlanUuid ="";

        public string MPlanUuid
        {
            get { return _mPlanUuid; }
            set { _mPlanUuid = value; }
        }
        long _mPlanId;

        public long MPlanId
        {
            get { return _mPlanId; }
            set { _mPlanId = value; }
        }

        /// <summary>
        /// Each BatchHelper points into DocumentList through LineNum and carries an ErrorStr and a
        /// Planuuid; the four lists feed the four grids.
        /// </summary>
        public List<Pro.Model.Common.BatchHelper> ErrorLines = new List<Pro.Model.Common.BatchHelper>();
        public List<Pro.Model.Common.BatchHelper> GroupInsertLines = new List<Pro.Model.Common.BatchHelper>();
        public List<Pro.Model.Common.BatchHelper> GroupUpdateLines = new List<Pro.Model.Common.BatchHelper>();
        public List<Pro.Model.Common.BatchHelper> PlanInsertLines = new List<Pro.Model.Common.BatchHelper>();
        /// <summary>
        /// Raw text lines of the batch document, indexed by BatchHelper.LineNum and also passed
        /// whole to the save calls.
        /// </summary>
        public List<string> DocumentList = new List<string>();
        /// <summary>
        /// Searched by Uid against a line's Planuuid to find the plan name in select mode.
        /// </summary>
        public List<MyTreeViewItem> selectedItems = new List<MyTreeViewItem>();
        DBKey _mKey = new DBKey();

        /// <summary>
        /// Key passed to every business-layer and tree call in this control.
        /// </summary>
        public DBKey MKey
        {
            get { return _mKey; }
            set { _mKey = value; }
        }
        /// <summary>
        /// Wires the buttons and the expanders, then configures each grid's scroll bar, copy
        /// delegate and paging source before its InitControl call. The same setup is repeated for
        /// all four grids.
        /// </summary>
        public GroupBatchValidate()
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(GroupBatchValidate_Loaded);
            this.Save_Command.Click += new RoutedEventHandler(Save_Command_Click);
            this.Return_Command.Click += new RoutedEventHandler(Return_Command_Click);
            this.PlanInsertExplander.Expanded += Expander_Expanded;
            this.GroupInsertExplander.Expanded += Expander_Expanded;
            this.GroupUpdateExpander.Expanded += Expander_Expanded;
            this.ErrorExpander.Expanded += Expander_Expanded;

            PlanInsertDataGrid.MScrollBar = PlanInsertScrollBar;
            PlanInsertDataGrid.ProCopyItem = ProCopyItem;
            PlanInsertDataGrid.ProLoadDataByPost = PlanInsertDataSourceFun;
            PlanInsertDataGrid.InitControl();
            // Mouse moves over the whole control are forwarded to the expanded grids, see
            // GroupBatchValidate_PreviewMouseMove.
            this.PreviewMouseMove += new MouseEventHandler(GroupBatchValidate_PreviewMouseMove);

            GroupInsertDataGrid.MScrollBar = GroupInsertScrollBar;
            GroupInsertDataGrid.ProCopyItem = ProCopyItem;
            GroupInsertDataGrid.ProLoadDataByPost = GroupInsertDataSourceFun;
            GroupInsertDataGrid.InitControl();

            GroupUpdateDataGrid.MScrollBar = GroupUpdateScrollBar;
            GroupUpdateDataGrid.ProCopyItem = ProCopyItem;
            GroupUpdateDataGrid.ProLoadDataByPost = GroupUpdateDataSourceFun;
            GroupUpdateDataGrid.InitControl();

            ErrorDataGrid.MScrollBar = ErrorScrollBar;
            ErrorDataGrid.ProCopyItem = ProCopyItem;
            ErrorDataGrid.ProLoadDataByPost = ErrorDataSourceFun;
            ErrorDataGrid.InitControl();

        }

        /// <summary>
        /// Forwards the event only to grids whose expander is open. Because Expander_Expanded keeps
        /// at most one open through clicks, this is normally a single grid.
        /// </summary>
        void GroupBatchValidate_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            if (this.PlanInsertExplander.IsExpanded)
                this.PlanInsertDataGrid.ParentControl_PreviewMouseMove(sender, e);
            if (this.GroupInsertExplander.IsExpanded)
                this.GroupInsertDataGrid.ParentControl_PreviewMouseMove(sender, e);
            if (this.GroupUpdateExpander.IsExpanded)
                this.GroupUpdateDataGrid.ParentControl_PreviewMouseMove(sender, e);
            if (this.ErrorExpander.IsExpanded)
                this.ErrorDataGrid.ParentControl_PreviewMouseMove(sender, e);
        }

        /// <summary>
        /// Copy delegate given to every grid. Both objects are cast to MGroupBatchData, and Copy is
        /// called on the source with the target.
        /// </summary>
        void ProCopyItem(object source, object target)
        {
            Editor.Model.MGroupBatchData s = source as Editor.Model.MGroupBatchData;
            Editor.Model.MGroupBatchData t = target as Editor.Model.MGroupBatchData;
            s.Copy(t);
        }

        void Return_Command_Click(object sender, RoutedEventArgs e)
        {
            if (this.ReturnEvent != null)
            {
                this.ReturnEvent();
            }
        }

        void Save_Command_Click(object sender, RoutedEventArgs e)
        {
            Save_Fun();
        }

        /// <summary>
        /// The progress maximum is the number of lines that will be sent. For example, with 2 plan
        /// inserts, 5 group inserts and 3 updates and both boxes ticked, it is 2 + 5 + 3 = 10; with
        /// only updates ticked, it is 3. ShowDialog blocks until the dialog closes.
        /// </summary>
        void Save_Fun()
        {
            int value = 0;

            // DoInsert and DoUpdate must be set here, before the dialog starts, because WorkFun
            // reads them.
            if (this.ExecutInsert.IsChecked == true)
            {
                DoInsert = true;
                value = value + PlanInsertLines.Count + GroupInsertLines.Count;
            }
            else
            {
                DoInsert = false;
            }

            if (this.ExecutUpdate.IsChecked == true)
            {
                DoUpdate = true;
                value = value + GroupUpdateLines.Count;
            }
            else
            {
                DoUpdate = false;
            }
            this.progressBar = new MyProgressBar("保存数据", 0, value, WorkFun, CompleteFun);
            this.progressBar.ShowDialog();
        }

        /// <summary>
        /// Runs when the progress dialog finishes. The Tag list built by BatchCallback can repeat a
        /// plan uuid once per group, so Distinct leaves one entry per plan before the repeat check
        /// and the tree flags are applied.
        /// </summary>
        public void CompleteFun(ProgressArgs args)
        {
            List<string> list = args.Tag as List<string>;
            if (list != null)
            {
                List<string> lll = list.Distinct().ToList();
                Bll.Shenma.BGroup.RepeatValidation(MKey, lll);
                TreeViewManager.AsyncSetBatchItemFlag(MKey, lll);
            }
            // Display and group commands are refreshed whether the save succeeded or not.
            MainManager.FreshDisplay(args);
            ComandManager _comandManager = new ComandManager(_mKey, DataType.Group);
            _comandManager.RefreshData(DataType.Group);
            // On success the owner is notified and Save is disabled on the UI thread, so the same
            // batch cannot be saved twice. Loaded turns Save on again.
            if (ReturnResult == true)
            {
                if (this.SaveEvent != null)
                {
                    this.SaveEvent();
                }
                ThreadContext.InvokeOnCheck((Action)delegate
                {
                    this.Save_Command.IsEnabled = false;
                }, this);
            }
            else
            {
                MessageDialog.Show("保存失败", "失败");
            }
        }

        /// <summary>
        /// Runs as the progress dialog's work. The three local lists stay empty unless the matching
        /// Do flag is set, so an unticked action sends nothing. Results come back through
        /// BatchCallback.
        /// </summary>
        public void WorkFun(Object[] tag)
        {
            // A new ProgressArgs is created for each save, so keys and plan uuids from an earlier
            // run are not carried over.
            this.progressBar.ProgressArg = new Control.Progress.ProgressHandler.ProgressArgs();
            progressBar.ProgressArg.DataType = DataType.Group;
            progressBar.ProgressArg.Clear();
            List<BatchHelper> dourinsert = new List<BatchHelper>();
            List<BatchHelper> containedInsert = new List<BatchHelper>();
            List<BatchHelper> doorupdate = new List<BatchHelper>();
            if (DoInsert)
            {
                dourinsert = PlanInsertLines;
                containedInsert = GroupInsertLines;
            }
            if (DoUpdate)
            {
                doorupdate = GroupUpdateLines;
            }

           
            // Select mode sends no plan inserts: the plans already exist as the selected tree
            // items, and the save needs only group inserts and updates.
            if (this.MIsSelect)
            {
                Bll.Shenma.BGroup.GroupBatchSelectSave(this.MKey, DocumentList, containedInsert, doorupdate, this.BatchCallback);
              
            }
            else
            {
                Bll.Shenma.BGroup.GroupBatchContainSave(this.MKey, DocumentList, dourinsert, containedInsert, doorupdate, this.BatchCallback);
            }
        }

        /// <summary>
        /// Called by the business layer as items are processed. Its AsyncState must be a
        /// MyAsyncCallbackModel, and in the Working state its Tag must be a BatchHelper whose Tag
        /// matches the helper's Type.
        /// </summary>
        void BatchCallback(IAsyncResult ar)
        {
            MyAsyncCallbackModel state = ar.AsyncState as MyAsyncCallbackModel;
            switch (state.State)
            {
                case MyAsyncCallbackModel.StateType.Working:
                    {

                        Pro.Model.Common.BatchHelper helper = state.Tag as Pro.Model.Common.BatchHelper;
                        switch (helper.Type)
                        {
                            // A new plan is added to the tree with its child loader and flag
                            // setter; it adds nothing to the progress keys.
                            case BatchType.Plan:
                                {
                                    Pro.Model.Shenma.VPlan plan = helper.Tag as Pro.Model.Shenma.VPlan;
                                    TreeViewManager.AddPlan(MKey, plan, Bll.Shenma.BPlan.GetPlanChildren, Bll.Shenma.BPlan.SetPlanFlag);
                                }
                                break;
                            // A new group is added to the tree. Its uuid counts as an added key
                            // only when its plan is the filtered plan or the current account is
                            // the filtered account. Its plan uuid is always collected for
                            // CompleteFun.
                            case BatchType.Group:
                                {
                                    Pro.Model.Shenma.VGroup group = helper.Tag as Pro.Model.Shenma.VGroup;
                                    TreeViewManager.AddGroup(MKey, group, Bll.Shenma.BGroup.GetGroupChildren, Bll.Shenma.BGroup.SetGroupFlag, false);
                                    if (group.Planuuid.Equals(Bll.ShenmaGlobal.FilterArgs.PlanUuid) || Bll.ShenmaGlobal.CurrentAccount.Accountuuid.Equals(Bll.ShenmaGlobal.FilterArgs.AccountUuid))
                                    {
                                        this.progressBar.ProgressArg.AddedKeys.Add(group.Groupuuid);
                                    }
                                    // Tag is created lazily here, so CompleteFun finds it null
                                    // when no group was inserted or updated.
                                    if (this.progressBar.ProgressArg.Tag == null)
                                        this.progressBar.ProgressArg.Tag = new List<string>();
                                    (this.progressBar.ProgressArg.Tag as List<string>).Add(group.Planuuid);
                                }
                                break;
                            // Follows the same rules as a group insert, but it changes the
                            // existing tree node and records the uuid as an updated key.
                            case BatchType.GroupUpdate:
                                {
                                    Pro.Model.Shenma.VGroup group = helper.Tag as Pro.Model.Shenma.VGroup;
                                    TreeViewManager.ModifyGroup(MKey, group, false);
                                    if (group.Planuuid.Equals(Bll.ShenmaGlobal.FilterArgs.PlanUuid) || Bll.ShenmaGlobal.CurrentAccount.Accountuuid.Equals(Bll.ShenmaGlobal.FilterArgs.AccountUuid))
                                    {
                                        this.progressBar.ProgressArg.UpdatedKeys.Add(group.Groupuuid);
                                    }
                                    if (this.progressBar.ProgressArg.Tag == null)
                                        this.progressBar.ProgressArg.Tag = new List<string>();
                                    (this.progressBar.ProgressArg.Tag as List<string>).Add(group.Planuuid);
                                }
                                break;
                        }
                        // CurrentNumber is the count reported so far; it is compared against the
                        // maximum set in Save_Fun.
                        progressBar.Value = state.CurrentNumber;
                    }
                    break;
                // Fills the bar to the reported total and marks the save as succeeded for
                // CompleteFun.
                case MyAsyncCallbackModel.StateType.Completed:
                    ReturnResult = true;
                    this.progressBar.Value = state.Totality;
                    break;
                // After a failure the main tree is cleared and reloaded from its root on the UI
                // thread, discarding the nodes added during this save.
                case MyAsyncCallbackModel.StateType.Error:
                    ReturnResult = false;
                    ThreadContext.InvokeOnCheck(delegate
                    {
                        MainManager.MainTree.Clear();
                        MainManager.MainTree.Loading(MainManager.TreeRootView);
                    }, this);
                    break;
            }
        }



        /// <summary>
        /// Each grid is told its total row count so it can page through its list. The same count is
        /// stored in its expander's Tag. Runs on every load, so the lists must be filled before the
        /// control is shown.
        /// </summary>
        void GroupBatchValidate_Loaded(object sender, RoutedEventArgs e)
        {
            this.PlanInsertDataGrid.SetBindingDataIndex(this.PlanInsertLines.Count());
            this.PlanInsertExplander.Tag = this.PlanInsertLines.Count();
            this.GroupInsertDataGrid.SetBindingDataIndex(this.GroupInsertLines.Count());
            this.GroupInsertExplander.Tag = this.GroupInsertLines.Count();
            this.GroupUpdateDataGrid.SetBindingDataIndex(this.GroupUpdateLines.Count());
            this.GroupUpdateExpander.Tag = this.GroupUpdateLines.Count();
            this.ErrorDataGrid.SetBindingDataIndex(this.ErrorLines.Count());
            this.ErrorExpander.Tag = this.ErrorLines.Count();
            this.Save_Command.IsEnabled = true;
        }

        /// <summary>
        /// Makes the four expanders act as an accordion. Opening one closes the other three, found
        /// by comparing names. A collapse event does nothing.
        /// </summary>
        void Expander_Expanded(object sender, RoutedEventArgs e)
        {
            var mex = sender as Expander;
            if (mex.IsExpanded)
            {
                if (mex.Name == PlanInsertExplander.Name)
                {
                    this.GroupInsertExplander.IsExpanded = false;
                    this.GroupUpdateExpander.IsExpanded = false;
                    this.ErrorExpander.IsExpanded = false;
                }
                else if (mex.Name == GroupInsertExplander.Name)
                {
                    this.PlanInsertExplander.IsExpanded = false;
                    this.GroupUpdateExpander.IsExpanded = false;
                    this.ErrorExpander.IsExpanded = false;
                }
                else if (mex.Name == GroupUpdateExpander.Name)
                {
                    this.PlanInsertExplander.IsExpanded = false;
                    this.GroupInsertExplander.IsExpanded = false;
                    this.ErrorExpander.IsExpanded = false;
                }
                else if (mex.Name == ErrorExpander.Name)
                {
                    this.PlanInsertExplander.IsExpanded = false;
                    this.GroupUpdateExpander.IsExpanded = false;
                    this.GroupInsertExplander.IsExpanded = false;
                }
            }
        }

        /// <summary>
        /// Parses one raw line with ReadCSV.GetBatchLine. Missing or empty cells fall back to
        /// defaults: an empty name, status "启用" (enabled), price "0.3" and all three platforms. In
        /// select mode the columns are group, status, price and platform; otherwise the plan name
        /// comes first and each later column moves one to the right.
        /// </summary>
        private Editor.Model.MGroupBatchData GetDataModel(string data)
        {
            Editor.Model.MGroupBatchData mData = new Editor.Model.MGroupBatchData();
            var readercsv = new ReadCSV();
            if (this.MIsSelect)
            {
                var items = readercsv.GetBatchLine(data);
                mData.Planname = this.MPlanName;
                var index = 0;
                if (items.Length > index && !string.IsNullOrEmpty(items[index]))
                {
                    mData.Groupname = items[index];
                }
                else
                {
                    mData.Groupname = "";
                }
                index = 1;
                // "启用" is tested before "暂停", so a cell containing both counts as enabled. Any
                // other text also counts as enabled.
                if (items.Length > index && !string.IsNullOrEmpty(items[index]))
                {
                    if (items[index].Contains("启用"))
                    {
                        mData.Pause = "启用";
                    }
                    else if (items[index].Contains("暂停"))
                    {
                        mData.Pause = "暂停";
                    }
                    else
                    {
                        mData.Pause = "启用";
                    }
                }
                else
                {
                    mData.Pause = "启用";
                }
                index = 2;
                // A number that parses is rounded to 2 places by MyTools.Rounded; for example
                // "0.456" becomes about "0.46". Text that does not parse gives "0.3".
                if (items.Length > index && !string.IsNullOrEmpty(items[index]))
                {
                    double n = 0.30;
                    if (double.TryParse(items[index], out n))
                        mData.Price = MyTools.Rounded(n, 2) + "";
                    else mData.Price = "0.3";
                }
                else
                {
                    mData.Price = "0.3";
                }
                index = 3;
                // Each platform word adds its own bit: 1 for iOS, 2 for Android (安卓), 4 for other
                // (其他). Matching ignores case and allows any mix. For example "iOS,安卓" gives 1 + 2
                // = 3 and "other" gives 4; the sum is cast straight to AdPlatform.
                if (items.Length > index && !string.IsNullOrEmpty(items[index]))
                {
                    var ios = 0;
                    var android = 0;
                    var other = 0;
                    if (items[index].ToLower().Contains("ios"))
                    {
                        ios = 1;
                    }
                    if (items[index].ToLower().Contains("安卓") || items[index].ToLower().Contains("android"))
                    {
                        android = 2;
                    }
                    if (items[index].ToLower().Contains("其他") || items[index].ToLower().Contains("other"))
                    {
                        other = 4;
                    }

                    var operate = ios + android + other;
                    Pro.Model.Enum.ShenmaEnum.AdPlatform _ent = (Pro.Model.Enum.ShenmaEnum.AdPlatform)(operate);
                    if (operate == 0)
                        _ent = Pro.Model.Enum.ShenmaEnum.AdPlatform.IOS_Android_Other;//0就是我们index结果里面,没有找到要找的,所以应该全选，
                    mData.AdPlatformOS = _ent.GetAttachBinderData();
                }
                else
                {
                    // A missing platform cell selects all three platforms, the same result as a
                    // cell with no known word.
                    mData.AdPlatformOS = Pro.Model.Enum.ShenmaEnum.AdPlatform.IOS_Android_Other.GetAttachBinderData();
                }
            }
            else
            {
                // Non-select mode reads the plan name from column 0, so all later fields sit one
                // index higher than in select mode, with the same defaults.
                var items = readercsv.GetBatchLine(data);
                var index = 0;
                if (items.Length > index && !string.IsNullOrEmpty(items[index]))
                {
                    mData.Planname = items[index];
                }
                else
                {
                    mData.Planname = "";
                }
                index = 1;
                if (items.Length > index && !string.IsNullOrEmpty(items[index]))
                {
                    mData.Groupname = items[index];
                }
                else
                {
                    mData.Groupname = "";
                }
                index = 2;
                if (items.Length > index && !string.IsNullOrEmpty(items[index]))
                {
                    if (items[index].Contains("启用"))
                    {
                        mData.Pause = "启用";
                    }
                    else if (items[index].Contains("暂停"))
                    {
                        mData.Pause = "暂停";
                    }
                    else
                    {
                        mData.Pause = "启用";
                    }
                }
                else
                {
                    mData.Pause = "启用";
                }

                index = 3;
                if (items.Length > index && !string.IsNullOrEmpty(items[index]))
                {
                    double n = 0.30;
                    if (double.TryParse(items[index], out n))
                        mData.Price = MyTools.Rounded(n, 2) + "";
                    else mData.Price = "0.3";
                }
                else
                {
                    mData.Price = "0.3";
                }

                index = 4;
                // The platform bits work as in select mode, read from column 4: for example
                // "android/其他" gives 2 + 4 = 6.
                if (items.Length > index && !string.IsNullOrEmpty(items[index]))
                {
                    var ios = 0;
                    var android = 0;
                    var other = 0;
                    if (items[index].ToLower().Contains("ios"))
                    {
                        ios = 1;
                    }
                    if (items[index].ToLower().Contains("安卓") || items[index].ToLower().Contains("android"))
                    {
                        android = 2;
                    }
                    if (items[index].ToLower().Contains("其他") || items[index].ToLower().Contains("other"))
                    {
                        other = 4;
                    }

                    var operate = ios + android + other;
                    Pro.Model.Enum.ShenmaEnum.AdPlatform _ent = (Pro.Model.Enum.ShenmaEnum.AdPlatform)(operate);
                    if (operate == 0)
                        _ent = Pro.Model.Enum.ShenmaEnum.AdPlatform.IOS_Android_Other;//0就是我们index结果里面,没有找到要找的,所以应该全选，
                    mData.AdPlatformOS = _ent.GetAttachBinderData();
                }
                else
                {
                    mData.AdPlatformOS = Pro.Model.Enum.ShenmaEnum.AdPlatform.IOS_Android_Other.GetAttachBinderData();
                }
            }
            return mData;
        }
        #region 数据源操作
        /// <summary>
        /// Paging source for the error grid. It returns at most count rows starting at start and
        /// stops early at the end of ErrorLines. Each row is the parsed line with its error text
        /// attached.
        /// </summary>
        public ObservableCollection<object> ErrorDataSourceFun(int start, int count, List<string> indexs)
        {
            var doucement = new ObservableCollection<object>();
            for (int m = start; m < start + count; m++)
            {
                if (this.ErrorLines.Count <= m)
                    break;
                // Stops the page when a line number lies past the end of the document.
                if (this.DocumentList.Count < ErrorLines[m].LineNum)
                    break;
                var data = this.DocumentList[this.ErrorLines[m].LineNum];
                var errorstr = this.ErrorLines[m].ErrorStr;
                if (MIsSelect)// 全选
                {
                    // In select mode the whole document is checked again for each selected plan,
                    // and each line names the plan it was checked against (Planuuid), which picks
                    // the plan.
                    this.MPlanName = selectedItems.First(s => s.Uid == this.ErrorLines[m].Planuuid).Header.ToString();
                }
                // In select mode MPlanName must be set just above, because GetDataModel reads it
                // for the plan name.
                var mData = GetDataModel(data);
                mData.Errormessage = errorstr;
                doucement.Add(mData);
            }
            return doucement as ObservableCollection<object>;
        }
        /// <summary>
        /// Paging source for the new-groups grid. It follows the same steps as the error grid,
        /// including the per-row plan lookup in select mode.
        /// </summary>
        public ObservableCollection<object> GroupInsertDataSourceFun(int start, int count, List<string> indexs)
        {
            var doucement = new ObservableCollection<object>();
            for (int m = start; m < start + count; m++)
            {
                if (this.GroupInsertLines.Count <= m)
                    break;
                if (this.DocumentList.Count < GroupInsertLines[m].LineNum)
                    break;
                var data = this.DocumentList[this.GroupInsertLines[m].LineNum];
                var errorstr = this.GroupInsertLines[m].ErrorStr;
                if (MIsSelect)// 全选
                {
                    // The same plan lookup as in the error grid: the line's Planuuid gives the
                    // selected tree item.
                    this.MPlanName = selectedItems.First(s => s.Uid == this.GroupInsertLines[m].Planuuid).Header.ToString();
                }
                var mData = GetDataModel(data);
                mData.Errormessage = errorstr;
                doucement.Add(mData);
            }
            return doucement as ObservableCollection<object>;
        }
        /// <summary>
        /// Paging source for the group-update grid, with the same paging and plan lookup as the
        /// error grid.
        /// </summary>
        public ObservableCollection<object> GroupUpdateDataSourceFun(int start, int count, List<string> indexs)
        {
            var doucement = new ObservableCollection<object>();
            for (int m = start; m < start + count; m++)
            {
                if (this.GroupUpdateLines.Count <= m)
                    break;
                if (this.DocumentList.Count < GroupUpdateLines[m].LineNum)
                    break;
                var data = this.DocumentList[this.GroupUpdateLines[m].LineNum];
                var errorstr = this.GroupUpdateLines[m].ErrorStr;
                if (MIsSelect)// 全选
                {
                    // The same plan lookup as in the error grid: the line's Planuuid gives the
                    // selected tree item.
                    this.MPlanName = selectedItems.First(s => s.Uid == this.GroupUpdateLines[m].Planuuid).Header.ToString();
                }
                var mData = GetDataModel(data);
                mData.Errormessage = errorstr;
                doucement.Add(mData);
            }
            return doucement as ObservableCollection<object>;
        }
        /// <summary>
        /// Paging source for the new-plans grid. It does no plan lookup: in select mode, rows use
        /// whatever MPlanName last held.
        /// </summary>
        public ObservableCollection<object> PlanInsertDataSourceFun(int start, int count, List<string> indexs)
        {
            var doucement = new ObservableCollection<object>();
            for (int m = start; m < start + count; m++)
            {
                if (this.PlanInsertLines.Count <= m)
                    break;
                if (this.DocumentList.Count < PlanInsertLines[m].LineNum)
                    break;
                var data = this.DocumentList[this.PlanInsertLines[m].LineNum];
                var errorstr = this.PlanInsertLines[m].ErrorStr;
                var mData = GetDataModel(data);
                mData.Errormessage = errorstr;
                doucement.Add(mData);
            }
            return doucement as ObservableCollection<object>;
        }
        #endregion

    }
}
