/*
 * Shows a batch of imported idea lines sorted into four paged grids (plan/group inserts, idea
 * inserts, idea updates and errors), then saves the chosen categories with a progress dialog. The
 * raw text lines live in DocumentList, and each BatchHelper list only points into it by LineNum,
 * so every grid row is parsed again from its source line when a page is requested. Saving runs in
 * a fixed order: Save_Fun reads the checkboxes into DoInsert/DoUpdate and opens the progress bar,
 * WorkFun picks the lists and calls the business layer, BatchCallback reports each saved item, and
 * CompleteFun refreshes the tree and reports the outcome. MIsSelect switches both the column
 * layout used by GetDataModel and which save call is made.
 */
using Pro.API;
using Pro.Bll;
using Pro.Bll.Shenma;
using Pro.Common;
using MelriRio;
using MelriRio.Component;
using MelriRio.Progress.ProgressHandler;
using Pro.ProShenma.Editor.Model;
using Pro.ProShenma.Manager;
using Pro.Model;
using Pro.Model.Common;
using Pro.Model.Enum;
using Pro.Model.Shenma;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Pro.ProShenma.CommonClass;

namespace Pro.ProShenma.Editor.Batch.View
{
    /// <summary>
    /// IdeaBatchValidate.xaml 的交互逻辑
    /// </summary>
    public partial class IdeaBatchValidate : UserControl
    {
        public VirtualDataSourceHelper ErrorData { set; get; }
        public VirtualDataSourceHelper GroupInsertData { set; get; }
        public VirtualDataSourceHelper IdeaInsertData { set; get; }
        public VirtualDataSourceHelper IdeaUpdateData { set; get; }
        public VirtualDataSourceHelper PlanInsertData { set; get; }

        //数据
        public DBKey MKey { get { return _mKey; } set { _mKey = value; } }
        /// <summary>
        /// Raw lines of the imported document; every BatchHelper.LineNum in the lists below is an
        /// index into this list.
        /// </summary>
        public List<string> DocumentList = new List<string>();
        /// <summary>
        /// Results of validation, one list per outcome. The error, idea-insert, idea-update and
        /// plan/group grids page through these lists. PlanInsertLines has no grid of its own but is
        /// saved and counted with the insert lines.
        /// </summary>
        public List<BatchHelper> ErrorLines = new List<BatchHelper>();
        public List<BatchHelper> GroupInsertLines = new List<BatchHelper>();
        public List<BatchHelper> IdeaInsertLines = new List<BatchHelper>();
        public List<BatchHelper> IdeaUpdateLines = new List<BatchHelper>();
        public List<BatchHelper> PlanInsertLines = new List<BatchHelper>();
        /// <summary>
        /// Tree items used in select mode: each item's Uid is matched against a line's Groupuuid,
        /// its Header gives the group name and its Parent's Header gives the plan name.
        /// </summary>
        public List<MyTreeViewItem> selectedItems = new List<MyTreeViewItem>();

        //变量
        public Action ReturnEvent;
        /// <summary>
        /// Raised from CompleteFun only after a save that ended in the Done state.
        /// </summary>
        public Action SaveEvent;

        /// <summary>
        /// Created anew by each Save_Fun; WorkFun and BatchCallback write its ProgressArg and Value
        /// while the dialog is open.
        /// </summary>
        public MyProgressBar progressBar;
        /// <summary>
        /// Set to true by the Done callback and false by the Cancel callback; CompleteFun picks
        /// success or failure from it.
        /// </summary>
        public bool ReturnResult = false;
        /// <summary>
        /// Copied from the ExecutInsert and ExecutUpdate checkboxes in Save_Fun and read in
        /// WorkFun, so they always reflect the boxes at the moment Save was clicked.
        /// </summary>
        public bool DoInsert;
        public bool DoUpdate;

        private bool _mIsSelect;

        /// <summary>
        /// When true, lines carry no plan or group columns, names come from the selected tree
        /// groups, and WorkFun uses IdeaBatchSelectSave with no plan or group lists.
        /// </summary>
        public bool MIsSelect
        {
            get { return _mIsSelect; }
            set { _mIsSelect = value; }
        }
        private bool _mNeedReplace;

        /// <summary>
        /// Passed unchanged to both business-layer save calls in WorkFun.
        /// </summary>
        public bool MNeedReplace
        {
            get { return _mNeedReplace; }
            set { _mNeedReplace = value; }
        }
        private DBKey _mKey = new DBKey();
        private string _mPlanName = "";

        public string MPlanName
        {
            get { return _mPlanName; }
            set { _mPlanName = value; }
        }
        private string _mPlanUuid = "";

        public string MPlanUuid
        {
            get { return _mPlanUuid; }
            set { _mPlanUuid = value; }
        }
        private long _mPlanId;

        public long MPlanId
        {
            get { return _mPlanId; }
            set { _mPlanId = value; }
        }
        private string _mGroupName = "";

        public string MGroupName
        {
            get { return _mGroupName; }
            set { _mGroupName = value; }
        }
        private string _mGroupUuid = "";

        public string MGroupUuid
        {
            get { return _mGroupUuid; }
            set { _mGroupUuid = value; }
        }
        private long _mGroupId;

        public long MGroupId
        {
            get { return _mGroupId; }
            set { _mGroupId = value; }
        }
        /// <summary>
        /// Wires the buttons and expanders, then sets up the four grids so they load rows on demand
        /// through the *DataSourceFun page loaders below.
        /// </summary>
        public IdeaBatchValidate()
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(IdeaBatchValidate_Loaded);
            Save_Command.Click += new RoutedEventHandler(Save_Command_Click);
            Return_Command.Click += new RoutedEventHandler(Return_Command_Click);
            PlanGroupInsertExplander.Expanded += new RoutedEventHandler(Expander_Expanded);
            IdeaInsertExplander.Expanded += new RoutedEventHandler(Expander_Expanded);
            IdeaUpdateExplander.Expanded += new RoutedEventHandler(Expander_Expanded);
            ErrorExplander.Expanded += new RoutedEventHandler(Expander_Expanded);

            // Each grid gets its scrollbar, the row-copy delegate and its page loader before
            // InitControl is called.
            PlanGroupInsertDataGrid.MScrollBar = this.PlanGroupInsertScrollBar;
            PlanGroupInsertDataGrid.ProCopyItem = ProCopyItem;
            PlanGroupInsertDataGrid.ProLoadDataByPost = PlanGroupInsertDataSourceFun;
            PlanGroupInsertDataGrid.InitControl();

            IdeaInsertDataGrid.MScrollBar = this.IdeaInsertScrollBar;
            IdeaInsertDataGrid.ProCopyItem = ProCopyItem;
            IdeaInsertDataGrid.ProLoadDataByPost = IdeaInsertDataSourceFun;
            IdeaInsertDataGrid.InitControl();

            IdeaUpdateDataGrid.MScrollBar = this.IdeaUpdateScrollBar;
            IdeaUpdateDataGrid.ProCopyItem = ProCopyItem;
            IdeaUpdateDataGrid.ProLoadDataByPost = IdeaUpdateDataSourceFun;
            IdeaUpdateDataGrid.InitControl();

            ErrorDataGrid.MScrollBar = this.ErrorScrollBar;
            ErrorDataGrid.ProCopyItem = ProCopyItem;
            ErrorDataGrid.ProLoadDataByPost = ErrorDataSourceFun;
            ErrorDataGrid.InitControl();

            this.PreviewMouseMove += new System.Windows.Input.MouseEventHandler(GroupBatchValidate_PreviewMouseMove);
        }

        /// <summary>
        /// Forwards mouse movement only to the grids whose expander is open; Expander_Expanded
        /// keeps at most one open through that handler.
        /// </summary>
        void GroupBatchValidate_PreviewMouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            if (this.PlanGroupInsertExplander.IsExpanded)
            {
                this.PlanGroupInsertDataGrid.ParentControl_PreviewMouseMove(sender, e);
            }
            if (this.IdeaInsertExplander.IsExpanded)
            {
                this.IdeaInsertDataGrid.ParentControl_PreviewMouseMove(sender, e);
            }
            if (this.IdeaUpdateExplander.IsExpanded)
            {
                this.IdeaUpdateDataGrid.ParentControl_PreviewMouseMove(sender, e);
            }
            if (this.ErrorExplander.IsExpanded)
            {
                this.ErrorDataGrid.ParentControl_PreviewMouseMove(sender, e);
            }
        }

        /// <summary>
        /// Row-copy delegate shared by all grids: both rows are treated as MIdeaBatchData and the
        /// source's Copy is called with the target.
        /// </summary>
        private void ProCopyItem(object source, object target)
        {
            MIdeaBatchData sModel = source as MIdeaBatchData;
            MIdeaBatchData tModel = target as MIdeaBatchData;
            sModel.Copy(tModel);
        }
        private void Return_Command_Click(object sender, RoutedEventArgs e)
        {
            if (ReturnEvent != null)
            {
                ReturnEvent();
            }
        }
        private void Save_Command_Click(object sender, RoutedEventArgs e)
        {
            Save_Fun();
        }
        /// <summary>
        /// Totals the lines to be saved and opens the modal progress dialog that runs WorkFun and
        /// then CompleteFun.
        /// </summary>
        private void Save_Fun()
        {
            // With 2 plan, 3 group, 10 idea inserts and 5 updates, both boxes checked gives 20;
            // only updates checked gives 5; neither gives 0.
            int totalNum = 0;
            if (ExecutInsert.IsChecked == true)
            {
                this.DoInsert = true;
                totalNum = this.PlanInsertLines.Count + this.GroupInsertLines.Count + this.IdeaInsertLines.Count;
            }
            else
            {
                this.DoInsert = false;
            }
            if (ExecutUpdate.IsChecked == true)
            {
                this.DoUpdate = true;
                totalNum += this.IdeaUpdateLines.Count;
            }
            else
            {
                this.DoUpdate = false;
            }

            // totalNum is the dialog's maximum; BatchCallback moves Value up to it as items are
            // saved.
            progressBar = new MyProgressBar("保存数据", 0, totalNum, WorkFun, CompleteFun, 100, 0);
            progressBar.ShowDialog(null);
        }
        /// <summary>
        /// Runs when the progress dialog finishes. The Tag built by BatchCallback maps each touched
        /// group uuid to its plan uuid.
        /// </summary>
        public void CompleteFun(ProgressArgs args)
        {
            Dictionary<string, string> dic = args.Tag as Dictionary<string, string>;
            // Only when ideas were inserted or updated are the tree flags, repeat validation for
            // those groups and the displayed data refreshed.
            if (dic != null && dic.Count > 0)
            {
                TreeViewManager.AsyncSetBatchItemFlag(MKey, dic);
                BIdea.RepeatValidation(MKey, dic.Keys.ToList());
                MainManager.FreshDisplay(args);
                ComandManager manager = new ComandManager(_mKey, DataType.Twitter);
                manager.RefreshData(DataType.Twitter);
            }
            if (this.ReturnResult)
            {
                if (this.SaveEvent != null)
                {
                    this.SaveEvent();
                }

                // Disabling Save after success means the same batch cannot be saved again until
                // IdeaBatchValidate_Loaded enables the button once more.
                Action action = () =>
                    {
                        Save_Command.IsEnabled = false;
                    };
                action.InvokeOnCheck(this);
            }
            else
            {
                MessageDialog.Show("保存失败", "失败");
            }
        }
        /// <summary>
        /// Runs inside the progress dialog. It hands the business layer the lists chosen in
        /// Save_Fun, and results come back through BatchCallback.
        /// </summary>
        public void WorkFun(object[] tag)
        {
            // A fresh ProgressArgs per save, so keys and the group dictionary from an earlier save
            // never carry over into CompleteFun.
            this.progressBar.ProgressArg = new ProgressArgs();
            this.progressBar.ProgressArg.DataType = DataType.Twitter;
            this.progressBar.ProgressArg.Clear();
            List<BatchHelper> planlines = new List<BatchHelper>();
            List<BatchHelper> grouplines = new List<BatchHelper>();
            List<BatchHelper> idealines = new List<BatchHelper>();
            List<BatchHelper> updatelines = new List<BatchHelper>();
            // Unchosen categories stay as empty lists, so the save calls always receive non-null
            // lists.
            if (this.DoInsert)
            {
                planlines = this.PlanInsertLines;
                grouplines = this.GroupInsertLines;
                idealines = this.IdeaInsertLines;
            }
            if (this.DoUpdate)
            {
                updatelines = this.IdeaUpdateLines;
            }

            // Select mode saves only idea inserts and updates into the selected groups; plan and
            // group insert lines are not passed on.
            if (this.MIsSelect)
            {
                BIdea.IdeaBatchSelectSave(MKey, this.DocumentList, this.MNeedReplace, idealines, updatelines, BatchCallback);
                return;
            }

            BIdea.IdeaBatchContainSave(MKey, this.DocumentList, this.MNeedReplace, planlines, grouplines, idealines, updatelines, BatchCallback);

        }
        /// <summary>
        /// Handles each progress report from the batch save. Process reports carry one saved
        /// BatchHelper, Done ends a successful run, and Cancel ends a stopped one.
        /// </summary>
        private void BatchCallback(IAsyncResult ar)
        {
            MyAsyncCallbackModel model = ar.AsyncState as MyAsyncCallbackModel;
            switch (model.State)
            {
                case MyAsyncCallbackModel.StateType.Process:
                    // Saved plans and groups are added to the tree at once, while saved ideas are
                    // only recorded here for CompleteFun to refresh.
                    BatchHelper helper = model.Tag as BatchHelper;
                    switch (helper.Type)
                    {
                        case BatchType.Plan:
                            VPlan plan = helper.Tag as VPlan;
                            TreeViewManager.AddPlan(_mKey, plan, BPlan.GetPlanChildren, BPlan.SetPlanFlag);
                            break;
                        case BatchType.Group:
                            VGroup group = helper.Tag as VGroup;
                            TreeViewManager.AddGroup(_mKey, group, BGroup.GetGroupChildren, BGroup.SetGroupFlag, false);
                            break;
                        case BatchType.InsertIdea:
                            VIdea insertidea = helper.Tag as VIdea;
                            // The idea's key is listed as added only if it falls inside the
                            // current filter: same group, same plan, or the current account is the
                            // filtered account.
                            if (insertidea.Groupuuid.Equals(ShenmaGlobal.FilterArgs.GroupUuid) || insertidea.Planuuid.Equals(ShenmaGlobal.FilterArgs.PlanUuid) ||
                                ShenmaGlobal.CurrentAccount.Accountuuid.Equals(ShenmaGlobal.FilterArgs.AccountUuid))
                            {
                                progressBar.ProgressArg.AddedKeys.Add(insertidea.Ideauuid);
                            }
                            // The group-to-plan dictionary is created on the first idea that
                            // arrives and shared by insert and update reports.
                            if (progressBar.ProgressArg.Tag == null)
                            {
                                progressBar.ProgressArg.Tag = new Dictionary<string, string>();
                            }
                            Dictionary<string, string> dic = progressBar.ProgressArg.Tag as Dictionary<string, string>;
                            string planuuid;
                            // Only the first plan uuid seen for a group is kept; two ideas in
                            // group G of plan P leave a single entry G→P.
                            if (!dic.TryGetValue(insertidea.Groupuuid, out planuuid))
                            {
                                dic.Add(insertidea.Groupuuid, insertidea.Planuuid);
                            }
                            break;
                        // Same handling as inserts, but the key goes to UpdatedKeys.
                        case BatchType.UpdateIdea:
                            VIdea updateidea = helper.Tag as VIdea;
                            if (updateidea.Groupuuid.Equals(ShenmaGlobal.FilterArgs.GroupUuid) || updateidea.Planuuid.Equals(ShenmaGlobal.FilterArgs.PlanUuid) ||
                                ShenmaGlobal.CurrentAccount.Accountuuid.Equals(ShenmaGlobal.FilterArgs.AccountUuid))
                            {
                                progressBar.ProgressArg.UpdatedKeys.Add(updateidea.Ideauuid);
                            }
                            if (progressBar.ProgressArg.Tag == null)
                            {
                                progressBar.ProgressArg.Tag = new Dictionary<string, string>();
                            }
                            Dictionary<string, string> updatedic = progressBar.ProgressArg.Tag as Dictionary<string, string>;
                            string updateplanuuid;
                            if (!updatedic.TryGetValue(updateidea.Groupuuid, out updateplanuuid))
                            {
                                updatedic.Add(updateidea.Groupuuid, updateidea.Planuuid);
                            }
                            break;
                        default:
                            break;
                    }

                    // Progress follows the count reported by the business layer, not a local
                    // counter.
                    this.progressBar.Value = model.CurrentNumber;
                    break;
                // Snapping Value to Totality fills the bar even if the last Process report came in
                // below the total.
                case MyAsyncCallbackModel.StateType.Done:
                    ReturnResult = true;
                    this.progressBar.Value = model.Totality;
                    break;
                // After a cancel, the main tree is cleared and reloaded from its root view, so it
                // no longer shows the partly added plans and groups.
                case MyAsyncCallbackModel.StateType.Cancel:
                    ReturnResult = false;
                    Action treeAction = () =>
                        {
                            MainManager.MainTree.Clear();
                            MainManager.MainTree.Loading(MainManager.TreeRootView);
                        };
                    treeAction.InvokeOnCheck(this);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Sizes each grid and stores each list's count in its expander's Tag; the lists must be
        /// filled before the control loads.
        /// </summary>
        void IdeaBatchValidate_Loaded(object sender, RoutedEventArgs e)
        {
            //组表格
            this.PlanGroupInsertDataGrid.SetBindingDataIndex(GroupInsertLines.Count());
            this.PlanGroupInsertExplander.Tag = GroupInsertLines.Count();
            //创意表格
            this.IdeaInsertDataGrid.SetBindingDataIndex(IdeaInsertLines.Count());
            this.IdeaInsertExplander.Tag = IdeaInsertLines.Count();
            //更新表格
            this.IdeaUpdateDataGrid.SetBindingDataIndex(IdeaUpdateLines.Count());
            this.IdeaUpdateExplander.Tag = IdeaUpdateLines.Count();
            //错误表格
            this.ErrorDataGrid.SetBindingDataIndex(ErrorLines.Count());
            this.ErrorExplander.Tag = ErrorLines.Count();
            // Re-enables Save, which CompleteFun disables after a successful save.
            Save_Command.IsEnabled = true;
        }
        /// <summary>
        /// Makes the four expanders act as an accordion: opening one closes the other three,
        /// matched by control Name.
        /// </summary>
        void Expander_Expanded(object sender, RoutedEventArgs e)
        {
            var expander = sender as Expander;
            if (expander.IsExpanded)
            {
                //组
                if (expander.Name == this.PlanGroupInsertExplander.Name)
                {
                    this.IdeaInsertExplander.IsExpanded = false;
                    this.IdeaUpdateExplander.IsExpanded = false;
                    this.ErrorExplander.IsExpanded = false;
                }
                //创意
                else if (expander.Name == this.IdeaInsertExplander.Name)
                {
                    this.PlanGroupInsertExplander.IsExpanded = false;
                    this.IdeaUpdateExplander.IsExpanded = false;
                    this.ErrorExplander.IsExpanded = false;
                }
                //更新
                else if (expander.Name == this.IdeaUpdateExplander.Name)
                {
                    this.PlanGroupInsertExplander.IsExpanded = false;
                    this.IdeaInsertExplander.IsExpanded = false;
                    this.ErrorExplander.IsExpanded = false;
                }
                //错误
                else if (expander.Name == this.ErrorExplander.Name)
                {
                    this.PlanGroupInsertExplander.IsExpanded = false;
                    this.IdeaInsertExplander.IsExpanded = false;
                    this.IdeaUpdateExplander.IsExpanded = false;
                }
            }
        }
        /// <summary>
        /// Parses one raw document line into a grid row. In select mode the columns are title,
        /// description, visit URL, show URL and status, with plan and group names taken from
        /// MPlanName and MGroupName. Otherwise plan and group names come first, followed by the
        /// same five columns. Missing or empty cells become "" and status becomes 启用.
        /// </summary>
        private MIdeaBatchData GetDataModel(string data)
        {
            MIdeaBatchData model = new MIdeaBatchData();
            ReadCSV operData = new ReadCSV();
            if (MIsSelect)
            {
                string[] tmp = operData.GetBatchLine(data);
                // These fields must be set by the caller before each call; the idea page loaders
                // look them up per row from selectedItems.
                model.Planname = MPlanName;
                model.Groupname = MGroupName;
                int i = 0;
                if (tmp.Length > i && !string.IsNullOrEmpty(tmp[i]))
                {
                    model.Title = tmp[i];
                }
                else
                {
                    model.Title = "";
                }
                i += 1;
                if (tmp.Length > i && !string.IsNullOrEmpty(tmp[i]))
                {
                    model.Description1 = tmp[i];
                }
                else
                {
                    model.Description1 = "";
                }
                i += 1;
                if (tmp.Length > i && !string.IsNullOrEmpty(tmp[i]))
                {
                    if ((tmp[i].StartsWith("http://") || tmp[i].StartsWith("https://")))
                    {
                        model.Visiturl = tmp[i];
                    }
                    else
                    {
                        model.Visiturl = "http://" + tmp[i];
                    }
                }
                else
                {
                    model.Visiturl = "";
                }
                i += 1;
                if (tmp.Length > i && !string.IsNullOrEmpty(tmp[i]))
                {
                    model.Showurl = tmp[i];
                    if (model.Showurl.StartsWith("https://"))
                    {
                        model.Showurl = model.Showurl.Remove(0, 8);
                    }
                    if (model.Showurl.StartsWith("http://"))
                    {
                        model.Showurl = model.Showurl.Remove(0, 7);
                    }
                }
                else
                {
                    model.Showurl = "";
                }
                i += 1;
                // Status is normalized to one of two values. A cell containing 启用 wins even if it
                // also contains 暂停, and any other text falls back to 启用.
                if (tmp.Length > i && !string.IsNullOrEmpty(tmp[i]))
                {
                    if (tmp[i].Contains("启用"))
                    {
                        model.Pause = "启用";
                    }
                    else if (tmp[i].Contains("暂停"))
                    {
                        model.Pause = "暂停";
                    }
                    else
                    {
                        model.Pause = "启用";
                    }
                }
                else
                {
                    model.Pause = "启用";
                }
            }
            else
            {
                // Same parsing as above, shifted by the two leading plan and group columns.
                string[] tmp = operData.GetBatchLine(data);
                int i = 0;
                if (tmp.Length > i && !string.IsNullOrEmpty(tmp[i]))
                {
                    model.Planname = tmp[i];
                }
                else
                {
                    model.Planname = "";
                }
                i += 1;
                if (tmp.Length > i && !string.IsNullOrEmpty(tmp[i]))
                {
                    model.Groupname = tmp[i];
                }
                else
                {
                    model.Groupname = "";
                }
                i += 1;
                if (tmp.Length > i && !string.IsNullOrEmpty(tmp[i]))
                {
                    model.Title = tmp[i];
                }
                else
                {
                    model.Title = "";
                }
                i += 1;
                if (tmp.Length > i && !string.IsNullOrEmpty(tmp[i]))
                {
                    model.Description1 = tmp[i];
                }
                else
                {
                    model.Description1 = "";
                }
                i += 1;
                if (tmp.Length > i && !string.IsNullOrEmpty(tmp[i]))
                {
                    if ((tmp[i].StartsWith("http://") || tmp[i].StartsWith("https://")))
                    {
                        model.Visiturl = tmp[i];
                    }
                    else
                    {
                        model.Visiturl = "http://" + tmp[i];
                    }
                }
                else
                {
                    model.Visiturl = "";
                }
                i += 1;
                if (tmp.Length > i && !string.IsNullOrEmpty(tmp[i]))
                {
                    model.Showurl = tmp[i];
                    if (model.Showurl.StartsWith("https://"))
                    {
                        model.Showurl = model.Showurl.Remove(0, 8);
                    }
                    if (model.Showurl.StartsWith("http://"))
                    {
                        model.Showurl = model.Showurl.Remove(0, 7);
                    }
                }
                else
                {
                    model.Showurl = "";
                }
                i += 1;
                if (tmp.Length > i && !string.IsNullOrEmpty(tmp[i]))
                {
                    if (tmp[i].Contains("启用"))
                    {
                        model.Pause = "启用";
                    }
                    else if (tmp[i].Contains("暂停"))
                    {
                        model.Pause = "暂停";
                    }
                    else
                    {
                        model.Pause = "启用";
                    }
                }
                else
                {
                    model.Pause = "启用";
                }
            }
            return model;
        }
        /// <summary>
        /// Page loader for the error grid. It builds rows StartIndex to StartIndex+DisplayCount-1,
        /// each parsed from its source line and carrying the validation message.
        /// </summary>
        public ObservableCollection<object> ErrorDataSourceFun(int StartIndex, int DisplayCount, List<string> indexs)
        {
            ObservableCollection<object> koeis = new ObservableCollection<object>();
            // With 25 error lines, StartIndex 20 and DisplayCount 10, rows 20 to 24 are returned
            // and the loop stops at 25.
            for (int i = StartIndex; i < StartIndex + DisplayCount; i++)
            {
                // Paging also stops early at the first entry whose LineNum is past the end of
                // DocumentList, so later rows on that page are not shown.
                if (this.ErrorLines.Count <= i || this.DocumentList.Count <= this.ErrorLines[i].LineNum)
                {
                    break;
                }
                string line = this.DocumentList[this.ErrorLines[i].LineNum];
                string errormsg = this.ErrorLines[i].ErrorStr;
                // This requires selectedItems to hold an item whose Uid equals the line's
                // Groupuuid.
                if (this.MIsSelect)
                {
                    // In select mode each document line is checked once per selected group, and
                    // each line names the group it was checked against (Groupuuid), which picks
                    // the group.
                    this.MPlanName = selectedItems.First(s => s.Uid == this.ErrorLines[i].Groupuuid).Parent.Header.ToString();
                    this.MGroupName = selectedItems.First(s => s.Uid == this.ErrorLines[i].Groupuuid).Header.ToString();
                }
                // Parsed after the names are set, because GetDataModel reads MPlanName and
                // MGroupName in select mode.
                MIdeaBatchData model = GetDataModel(line);
                model.Errormessage = errormsg;
                koeis.Add(model);
            }
            return koeis;
        }
        /// <summary>
        /// Page loader for the idea-insert grid; its paging and row building follow
        /// ErrorDataSourceFun.
        /// </summary>
        public ObservableCollection<object> IdeaInsertDataSourceFun(int StartIndex, int DisplayCount, List<string> indexs)
        {
            ObservableCollection<object> koeis = new ObservableCollection<object>();
            for (int i = StartIndex; i < StartIndex + DisplayCount; i++)
            {
                if (this.IdeaInsertLines.Count <= i || this.DocumentList.Count <= this.IdeaInsertLines[i].LineNum)
                {
                    break;
                }
                string line = this.DocumentList[this.IdeaInsertLines[i].LineNum];
                string errormsg = this.IdeaInsertLines[i].ErrorStr;
                if (this.MIsSelect)
                {
                    // Same group lookup as in the error table.
                    this.MPlanName = selectedItems.First(s => s.Uid == this.IdeaInsertLines[i].Groupuuid).Parent.Header.ToString();
                    this.MGroupName = selectedItems.First(s => s.Uid == this.IdeaInsertLines[i].Groupuuid).Header.ToString();
                }
                MIdeaBatchData model = GetDataModel(line);
                model.Errormessage = errormsg;
                koeis.Add(model);
            }
            return koeis;
        }
        /// <summary>
        /// Page loader for the idea-update grid; it uses the same per-row group lookup and parsing
        /// as the other idea grids.
        /// </summary>
        public ObservableCollection<object> IdeaUpdateDataSourceFun(int StartIndex, int DisplayCount, List<string> indexs)
        {
            ObservableCollection<object> koeis = new ObservableCollection<object>();
            for (int i = StartIndex; i < StartIndex + DisplayCount; i++)
            {
                if (this.IdeaUpdateLines.Count <= i || this.DocumentList.Count <= this.IdeaUpdateLines[i].LineNum)
                {
                    break;
                }
                string line = this.DocumentList[this.IdeaUpdateLines[i].LineNum];
                string errormsg = this.IdeaUpdateLines[i].ErrorStr;
                if (this.MIsSelect)
                {
                    this.MPlanName = selectedItems.First(s => s.Uid == this.IdeaUpdateLines[i].Groupuuid).Parent.Header.ToString();
                    this.MGroupName = selectedItems.First(s => s.Uid == this.IdeaUpdateLines[i].Groupuuid).Header.ToString();
                }
                MIdeaBatchData model = GetDataModel(line);
                model.Errormessage = errormsg;
                koeis.Add(model);
            }
            return koeis;
        }
        /// <summary>
        /// Page loader for the plan/group grid. It reads GroupInsertLines only and does not look up
        /// names per row.
        /// </summary>
        public ObservableCollection<object> PlanGroupInsertDataSourceFun(int StartIndex, int DisplayCount, List<string> indexs)
        {
            ObservableCollection<object> koeis = new ObservableCollection<object>();
            for (int i = StartIndex; i < StartIndex + DisplayCount; i++)
            {
                if (this.GroupInsertLines.Count <= i || this.DocumentList.Count <= this.GroupInsertLines[i].LineNum)
                {
                    break;
                }
                string line = this.DocumentList[this.GroupInsertLines[i].LineNum];
                string errormsg = this.GroupInsertLines[i].ErrorStr;
                // In select mode, rows here take whatever MPlanName and MGroupName hold at that
                // moment.
                MIdeaBatchData model = GetDataModel(line);
                model.Errormessage = errormsg;
                koeis.Add(model);
            }
            return koeis;
        }
    }
}
