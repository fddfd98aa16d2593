/*
 * Shows the outcome of checking a pasted batch of phone-number lines, split into plan/group
 * inserts, phone inserts, phone updates and errors, and saves the chosen kinds. The caller fills
 * DocumentList, the result lists, MIsSelect and the target names before the control loads. Loaded
 * then gives each grid its row count, and each grid pages rows through its data-source function,
 * which re-parses the raw document line with GetDataModel. Save counts the work and opens a
 * progress dialog that runs WorkFun, which hands the lists to a BPhone save. That save reports
 * each item to BatchCallback, which updates the tree and gathers changed group/plan pairs.
 * CompleteFun then reruns validation and raises SaveEvent only if the callback reported a finish.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using Pro.Bll;
using Pro.Bll.Shenma;
using Pro.Common;
using MelriRio;
using MelriRio.Component;
using ProgressHandler = MelriRio.Progress.ProgressHandler;
using Pro.Model;
using Pro.Model.Common;
using Pro.Model.Enum;
using Pro.Model.Shenma;
using Pro.ProShenma.CommonClass;
using Pro.ProShenma.Manager;

namespace Pro.ProShenma.Editor.Batch.View {
    public partial class PhoneBatchValidate : UserControl {
        #region attribute

        /// <summary>
        /// Key handed to every BPhone, TreeViewManager and ComandManager call made by the save
        /// path.
        /// </summary>
        private DBKey _mKey = new DBKey();

        public DBKey MKey {
            get { return _mKey; }
            set { _mKey = value; }
        }

        /// <summary>
        ///     判断保存的时候 是否选择目标计划
        /// </summary>
        private bool _mIsSelect;

        /// <summary>
        /// When true, WorkFun calls PhoneBatchSelectSave instead of PhoneBatchContainSave.
        /// GetDataModel then reads lines without plan and group columns and takes the names from
        /// MPlanName and MGroupName.
        /// </summary>
        public bool MIsSelect {
            get { return _mIsSelect; }
            set { _mIsSelect = value; }
        }

        /// <summary>
        /// 是否需要替换
        /// </summary>
        private bool _mNeedReplace;

        /// <summary>
        /// Passed unchanged to whichever BPhone save WorkFun calls; nothing else in this control
        /// reads it.
        /// </summary>
        public bool MNeedReplace {
            get { return _mNeedReplace; }
            set { _mNeedReplace = value; }
        }

        /// <summary>
        ///     目标推广计划名
        /// </summary>
        private string _mPlanName = "";

        /// <summary>
        /// In target mode each data-source function overwrites this for every row before
        /// GetDataModel reads it, so it ends up holding the name of the last row paged in.
        /// </summary>
        public string MPlanName {
            get { return _mPlanName; }
            set { _mPlanName = value; }
        }

        /// <summary>
        ///     目标推广计划
        /// </summary>
        private string _mPlanUuid = "";

        public string MPlanUuid {
            get { return _mPlanUuid; }
            set { _mPlanUuid = value; }
        }

        /// <summary>
        /// 计划ID
        /// </summary>
        private long _mPlanId;

        public long MPlanId {
            get { return _mPlanId; }
            set { _mPlanId = value; }
        }

        /// <summary>
        ///     目标移动推广组名
        /// </summary>
        private string _mGroupName = "";

        /// <summary>
        /// Overwritten per row in target mode in the same way as MPlanName.
        /// </summary>
        public string MGroupName {
            get { return _mGroupName; }
            set { _mGroupName = value; }
        }

        /// <summary>
        ///     目标移动推广组
        /// </summary>
        private string _mGroupUuid = "";

        public string MGroupUuid {
            get { return _mGroupUuid; }
            set { _mGroupUuid = value; }
        }

        /// <summary>
        /// 组ID
        /// </summary>
        private long _mGroupId;

        public long MGroupId {
            get { return _mGroupId; }
            set { _mGroupId = value; }
        }

        /// <summary>
        ///     批量数据
        /// </summary>
        public List<string> DocumentList = new List<string>();

        /// <summary>
        ///     错误数据(返回)
        /// </summary>
        public List<BatchHelper> ErrorLines = new List<BatchHelper>();

        /// <summary>
        ///     组插入数据(返回)
        /// </summary>
        public List<BatchHelper> GroupInsertLines = new List<BatchHelper>();

        /// <summary>
        ///     手机插入数据(返回)
        /// </summary>
        public List<BatchHelper> PhoneInsertLines = new List<BatchHelper>();

        /// <summary>
        ///     手机更新数据(返回)
        /// </summary>
        public List<BatchHelper> PhoneUpdateLines = new List<BatchHelper>();

        /// <summary>
        ///     计划新建数据(返回)
        /// </summary>
        public List<BatchHelper> PlanInsertLines = new List<BatchHelper>();

        /// <summary>
        ///     错误数据
        /// </summary>
        public VirtualDataSourceHelper ErrorData { get; set; }

        /// <summary>
        ///     组数据
        /// </summary>
        public VirtualDataSourceHelper GroupInsertData { get; set; }

        /// <summary>
        ///     手机插入数据
        /// </summary>
        public VirtualDataSourceHelper PhoneInsertData { get; set; }

        /// <summary>
        ///     手机数据
        /// </summary>
        public VirtualDataSourceHelper PhoneUpdateData { get; set; }

        /// <summary>
        ///     计划数据
        /// </summary>
        public VirtualDataSourceHelper PlanInsertData { get; set; }

        #region 返回结果

        /// <summary>
        ///     是否插入
        /// </summary>
        public bool DoInsert;

        /// <summary>
        ///     是否更新
        /// </summary>
        public bool DoUpdate;

        #endregion

        /// <summary>
        ///     返回事件
        /// </summary>
        public Action ReturnEvent;

        /// <summary>
        ///     保存事件
        /// </summary>
        public Action SaveEvent;

        /// <summary>
        ///     进度条
        /// </summary>
        public ProgressHandler.MyProgressBar progressBar;

        /// <summary>
        ///     返回结果
        /// </summary>
        public bool ReturnResult = false;

        /// <summary>
        ///     选中的项目
        /// </summary>
        public List<MyTreeViewItem> selectedItems = new List<MyTreeViewItem>();

        #endregion

        /// <summary>
        /// Wires the buttons, the expanders and the four lazily paged grids. The grids only learn
        /// their row counts in Loaded, so the result lists must be filled before the control is
        /// loaded.
        /// </summary>
        public PhoneBatchValidate() {
            InitializeComponent();
            Loaded += PhoneBatchValidate_Loaded;

            #region command

            // Save runs the progress-driven save; Return only raises ReturnEvent.
            Save_Command.Click += Save_Command_Click;
            Return_Command.Click += Return_Command_Click;

            #endregion

            #region Expander

            // All four expanders share one handler that collapses the other three when one opens.
            PlanGroupInsertExplander.Expanded += Expander_Expanded;
            PhoneInsertExplander.Expanded += Expander_Expanded;
            PhoneUpdateExplander.Expanded += Expander_Expanded;
            ErrorExplander.Expanded += Expander_Expanded;

            #endregion

            #region datagrid

            #region PlanGroupInsertDataGrid

            // The plan/group grid pages through GroupInsertLines only; PlanInsertLines has no grid
            // here and is used only when saving. Each grid's properties are assigned before its
            // InitControl call.
            PlanGroupInsertDataGrid.MScrollBar = PlanGroupInsertScrollBar;
            PlanGroupInsertDataGrid.ProCopyItem = ProCopyItem;
            PlanGroupInsertDataGrid.ProLoadDataByPost = PlanGroupInsertDataSourceFun;
            PlanGroupInsertDataGrid.InitControl();
            #endregion

            #region PhoneInsertDataGrid

            PhoneInsertDataGrid.MScrollBar = PhoneInsertScrollBar;
            PhoneInsertDataGrid.ProCopyItem = ProCopyItem;
            PhoneInsertDataGrid.ProLoadDataByPost = PhoneInsertDataSourceFun;
            PhoneInsertDataGrid.InitControl();
            #endregion

            #region PhoneUpdateDataGrid

            PhoneUpdateDataGrid.MScrollBar = PhoneUpdateScrollBar;
            PhoneUpdateDataGrid.ProCopyItem = ProCopyItem;
            PhoneUpdateDataGrid.ProLoadDataByPost = PhoneUpdateDataSourceFun;
            PhoneUpdateDataGrid.InitControl();
            #endregion

            #region ErrorDataGrid

            ErrorDataGrid.MScrollBar = ErrorScrollBar;
            ErrorDataGrid.ProCopyItem = ProCopyItem;
            ErrorDataGrid.ProLoadDataByPost = ErrorDataSourceFun;
            ErrorDataGrid.InitControl();

            #endregion

            #endregion

            #region 鼠标移动控制表格滚动轮

            // Mouse movement anywhere over the control is forwarded to the grids of the open
            // sections.
            PreviewMouseMove += GroupBatchValidate_PreviewMouseMove;

            #endregion

        }

        /// <summary>
        /// Forwards the event to every grid whose expander is open. Because opening one expander
        /// collapses the rest, this is normally one grid or none.
        /// </summary>
        private void GroupBatchValidate_PreviewMouseMove(object sender, MouseEventArgs e) {
            if (PlanGroupInsertExplander.IsExpanded) {
                PlanGroupInsertDataGrid.ParentControl_PreviewMouseMove(sender, e);
            }
            if (PhoneInsertExplander.IsExpanded) {
                PhoneInsertDataGrid.ParentControl_PreviewMouseMove(sender, e);
            }
            if (PhoneUpdateExplander.IsExpanded) {
                PhoneUpdateDataGrid.ParentControl_PreviewMouseMove(sender, e);
            }
            if (ErrorExplander.IsExpanded) {
                ErrorDataGrid.ParentControl_PreviewMouseMove(sender, e);
            }
        }

        #region datagrid相关方法

        /// <summary>
        ///     方法说明 ：拷贝对象
        /// </summary>
        private void ProCopyItem(object source, object target) {
            // Both rows must be MPhoneBatchData; if source is anything else, ssource is null and
            // the Copy call throws a NullReferenceException.
            var ssource = source as Editor.Model.MPhoneBatchData;
            var ttarget = target as Editor.Model.MPhoneBatchData;
            ssource.Copy(ttarget);
        }

        #endregion

        #region 返回（new 编辑界面）

        /// <summary>
        ///     返回
        /// </summary>
        private void Return_Command_Click(object sender, RoutedEventArgs e) {
            // Raised only if someone subscribed; this control resets none of its own state on
            // return.
            if (ReturnEvent != null) {
                ReturnEvent();
            }
        }

        #endregion

        #region 保存

        #region Save_Command_Click

        /// <summary>
        ///     保存
        /// </summary>
        private void Save_Command_Click(object sender, RoutedEventArgs e) {
            Save_Fun();
        }

        /// <summary>
        /// Records DoInsert and DoUpdate from the two check boxes; WorkFun reads them later. A null
        /// IsChecked counts as unchecked. The progress total adds the list sizes of the checked
        /// kinds. Example: 2 plans, 3 groups, 10 phone inserts and 5 updates with both boxes
        /// checked gives 20; with only updates checked it gives 5.
        /// </summary>
        private void Save_Fun() {
            int totality = 0;
            #region 计算本次保存操作总数

            if (ExecutInsert.IsChecked == true) {
                DoInsert = true;
                totality += PlanInsertLines.Count + GroupInsertLines.Count + PhoneInsertLines.Count;
            } else {
                DoInsert = false;
            }
            if (ExecutUpdate.IsChecked == true) {
                DoUpdate = true;
                totality += PhoneUpdateLines.Count;
            } else {
                DoUpdate = false;
            }

            #endregion

            // The bar runs from 0 to the total, WorkFun does the saving, and CompleteFun runs
            // afterwards. ShowDialog keeps the dialog modal while this happens.
            progressBar = new ProgressHandler.MyProgressBar("保存数据", 0, totality, WorkFun, CompleteFun);
            progressBar.ShowDialog();
        }

        /// <summary>
        ///     完成之后要做的事情
        /// </summary>
        /// <param name="args">进度参数</param>
        public void CompleteFun(ProgressHandler.ProgressArgs args) {
            #region 设置批量操作标志

            // Tag is the group-uuid to plan-uuid map that BatchCallback builds for each saved
            // phone. It stays null when no phone was saved, and then the flagging, validation and
            // refresh are all skipped.
            var dicTemp = args.Tag as Dictionary<string, string>;
            if (dicTemp != null && dicTemp.Count > 0) {
                TreeViewManager.AsyncSetBatchItemFlag(MKey, dicTemp);
                // Only the groups that received phones are re-checked, for repeats and for counts.
                BPhone.RepeatValidation(MKey, dicTemp.Keys.ToList());
                BPhone.CountValidation(MKey, dicTemp.Keys.ToList());
                MainManager.FreshDisplay(args);
                var comand = new ComandManager(_mKey, DataType.Phone);
                comand.RefreshData(DataType.Phone);
            }

            #endregion

            // ReturnResult is set by BatchCallback: true on the finish state and false on an
            // error.
            if (ReturnResult) {
                if (SaveEvent != null) {
                    SaveEvent();
                }
                // After a successful save the button stays disabled until Loaded runs again.
                // InvokeOnCheck routes the change through this control's ThreadContext.
                ThreadContext.InvokeOnCheck(() => { Save_Command.IsEnabled = false; }, this);
            } else {
                MessageDialog.Show("保存失败", "失败");
            }
        }

        /// <summary>
        ///     执行工作
        /// </summary>
        /// <param name="tag">进度参数</param>
        public void WorkFun(object[] tag) {
            // A fresh ProgressArgs on each run keeps keys and the group map from an earlier save
            // out of this one.
            progressBar.ProgressArg = new ProgressHandler.ProgressArgs();
            progressBar.ProgressArg.DataType = DataType.Phone;
            progressBar.ProgressArg.Clear();
            // Empty lists stand in for unchecked kinds, so the BPhone call always receives
            // non-null lists. The checked kinds are passed as the same list objects, not copies.
            var planInsertData = new List<BatchHelper>();
            var groupInsertData = new List<BatchHelper>();
            var phoneInsertData = new List<BatchHelper>();
            var phoneUpdateData = new List<BatchHelper>();

            if (DoInsert) {
                planInsertData = PlanInsertLines;
                groupInsertData = GroupInsertLines;
                phoneInsertData = PhoneInsertLines;
            }
            if (DoUpdate) {
                phoneUpdateData = PhoneUpdateLines;
            }
            // In target mode only phone inserts and updates are passed, so plan and group inserts
            // are never saved on that path. Contain mode passes all four lists.
            if (MIsSelect) {
                BPhone.PhoneBatchSelectSave(MKey, DocumentList, MNeedReplace, phoneInsertData, phoneUpdateData, BatchCallback);
            } else {
                BPhone.PhoneBatchContainSave(MKey, DocumentList, MNeedReplace, planInsertData, groupInsertData, phoneInsertData, phoneUpdateData, BatchCallback);
            }
        }

        /// <summary>
        ///     回调函数
        /// </summary>
        /// <param name="ar">异步信息</param>
        private void BatchCallback(IAsyncResult ar) {
            // Called once for each saved item and again at the end. AsyncState must be a
            // MyAsyncCallbackModel, and on SucceedSave its Tag is the BatchHelper whose Tag holds
            // the saved entity.
            var model = ar.AsyncState as MyAsyncCallbackModel;
            switch (model.State) {
                case MyAsyncCallbackModel.StateType.SucceedSave:
                    var tag = model.Tag as BatchHelper;
                    switch (tag.Type) {
                        case BatchType.PlanInsert:
                            var plan = tag.Tag as VPlan;
                            // Adds the new plan node to the tree, together with the function for
                            // loading its children and the one for setting its flag.
                            TreeViewManager.AddPlan(MKey, plan, BPlan.GetPlanChildren, BPlan.SetPlanFlag);
                            break;
                        case BatchType.GroupInsert:
                            var group = tag.Tag as VGroup;
                            TreeViewManager.AddGroup(MKey, group, BGroup.GetGroupChildren, BGroup.SetGroupFlag);
                            break;
                        case BatchType.PhoneInsert:
                            var PhoneModel = tag.Tag as VPhone;
                            // The phone is added to AddedKeys when its group or plan matches the
                            // current filter, or when the filter's account is the current account.
                            // That last test ignores the phone, so with an account-level filter
                            // every inserted phone is recorded.
                            if (PhoneModel.Groupuuid.Equals(ShenmaGlobal.FilterArgs.GroupUuid) 
                                || PhoneModel.Planuuid.Equals(ShenmaGlobal.FilterArgs.PlanUuid) || ShenmaGlobal.CurrentAccount.Accountuuid.Equals(ShenmaGlobal.FilterArgs.AccountUuid)) {
                                progressBar.ProgressArg.AddedKeys.Add(PhoneModel.Phoneuuid);
                            }

                            // The map is created on the first saved phone. Each group is added
                            // once with the plan of its first phone; TryGetValue skips later
                            // phones of the same group. Example: three phones in G1 of P1 and one
                            // in G2 of P1 give {G1: P1, G2: P1}.
                            if (progressBar.ProgressArg.Tag == null) {
                                progressBar.ProgressArg.Tag = new Dictionary<string, string>();
                            }
                            var dic2 = progressBar.ProgressArg.Tag as Dictionary<string, string>;
                            string tmpStr;
                            if (!dic2.TryGetValue(PhoneModel.Groupuuid, out tmpStr)) {
                                dic2.Add(PhoneModel.Groupuuid, PhoneModel.Planuuid);
                            }
                            break;
                        case BatchType.PhoneUpdate:
                            var PhoneModelTemp = tag.Tag as VPhone;
                            // Same filter test as for inserts, but the key goes into UpdatedKeys.
                            if (PhoneModelTemp.Groupuuid.Equals(ShenmaGlobal.FilterArgs.GroupUuid)
                                || PhoneModelTemp.Planuuid.Equals(ShenmaGlobal.FilterArgs.PlanUuid) || ShenmaGlobal.CurrentAccount.Accountuuid.Equals(ShenmaGlobal.FilterArgs.AccountUuid)) {
                                progressBar.ProgressArg.UpdatedKeys.Add(PhoneModelTemp.Phoneuuid);
                            }

                            if (progressBar.ProgressArg.Tag == null) {
                                progressBar.ProgressArg.Tag = new Dictionary<string, string>();
                            }
                            var dicTemp = progressBar.ProgressArg.Tag as Dictionary<string, string>;
                            string tmpStrTemp;
                            // Updated phones feed the same group map as inserts, so CompleteFun
                            // re-validates their groups too.
                            if (!dicTemp.TryGetValue(PhoneModelTemp.Groupuuid, out tmpStrTemp))
                            {
                                dicTemp.Add(PhoneModelTemp.Groupuuid, PhoneModelTemp.Planuuid);
                            }
                            break;
                    }
                    // Every successful item moves the bar, plans and groups included, using the
                    // running count the callback supplies.
                    progressBar.Value = model.CurrentNumber;
                    break;
                // Only this state marks the save as successful; the bar is filled to the
                // callback's own total.
                case MyAsyncCallbackModel.StateType.Finsh:
                    ReturnResult = true;
                    progressBar.Value = model.Totality;
                   
                    break;
                // On failure the main tree is cleared and rebuilt from its root view on the
                // control's thread, so partly saved items show their real state.
                case MyAsyncCallbackModel.StateType.Error:
                    ReturnResult = false;
                    ThreadContext.InvokeOnCheck(() => {
                        MainManager.MainTree.Clear();
                        MainManager.MainTree.Loading(MainManager.TreeRootView);
                    }, this);
                    break;
            }
        }

        #endregion

        #endregion

        #region 页面加载事件

        /// <summary>
        ///     页面加载
        /// </summary>
        private void PhoneBatchValidate_Loaded(object sender, RoutedEventArgs e) {
            //新建组
            PlanGroupInsertDataGrid.SetBindingDataIndex(GroupInsertLines.Count());
            // Each grid learns its row count here, and the same count is stored in its expander's
            // Tag. Lists changed after loading are not reflected until Loaded fires again.
            PlanGroupInsertExplander.Tag = GroupInsertLines.Count();

            //新建手机
            PhoneInsertDataGrid.SetBindingDataIndex(PhoneInsertLines.Count());
            PhoneInsertExplander.Tag = PhoneInsertLines.Count();

            //修改手机
            PhoneUpdateDataGrid.SetBindingDataIndex(PhoneUpdateLines.Count());
            PhoneUpdateExplander.Tag = PhoneUpdateLines.Count();

            //错误数据
            ErrorDataGrid.SetBindingDataIndex(ErrorLines.Count());
            ErrorExplander.Tag = ErrorLines.Count();

            // Re-enabled on every load because a successful save disables it.
            Save_Command.IsEnabled = true;
        }
        #endregion

        #region expander显示控制

        /// <summary>
        ///     Expander显示
        /// </summary>
        private void Expander_Expanded(object sender, RoutedEventArgs e) {
            // The sender must be an Expander, and the four handled here are the only ones
            // subscribed. Names are compared, and the three others are collapsed only while the
            // sender is expanded.
            var item = sender as Expander;
            if (item.IsExpanded) {
                if (item.Name == PlanGroupInsertExplander.Name) {
                    PhoneInsertExplander.IsExpanded = false;
                    PhoneUpdateExplander.IsExpanded = false;
                    ErrorExplander.IsExpanded = false;
                } else if (item.Name == PhoneInsertExplander.Name) {
                    PlanGroupInsertExplander.IsExpanded = false;
                    PhoneUpdateExplander.IsExpanded = false;
                    ErrorExplander.IsExpanded = false;
                } else if (item.Name == PhoneUpdateExplander.Name) {
                    PlanGroupInsertExplander.IsExpanded = false;
                    PhoneInsertExplander.IsExpanded = false;
                    ErrorExplander.IsExpanded = false;
                } else if (item.Name == ErrorExplander.Name) {
                    PlanGroupInsertExplander.IsExpanded = false;
                    PhoneInsertExplander.IsExpanded = false;
                    PhoneUpdateExplander.IsExpanded = false;
                }
            }
        }
        #endregion

        #region explainer虚拟数据源方法组

        /// <summary>
        ///     获取批量数据
        /// </summary>
        /// <param name="data">原始数据行</param>
        /// <returns></returns>
        private Editor.Model.MPhoneBatchData GetDataModel(string data) {
            // Splits the raw line with ReadCSV.GetBatchLine and maps columns by position. Every
            // cell is bounds-checked, so short rows get defaults instead of throwing. In the
            // status cell, 启用 is tested before 暂停, so a cell holding both, or neither, counts as
            // 启用. In the device cell, 计算机 wins over 移动, and anything else becomes 计算机. Example in
            // contain mode: "P1,G1,123,暂停,x,移动" gives plan P1, group G1, number 123, 暂停, 移动设备.
            var obj = new Editor.Model.MPhoneBatchData();
            var p = new ReadCSV();
            if (MIsSelect) {
                var item = p.GetBatchLine(data);
                // Target-mode names are not in the line; the data-source function sets them for
                // this row just before the call.
                obj.Planname = MPlanName;
                obj.Groupname = MGroupName;
                var index = 0;
                if (item.Length > index && !string.IsNullOrEmpty(item[index])) {
                    obj.PhoneNum = item[index];
                } else {
                    obj.PhoneNum = "";
                }
                // Target mode reads column 0 as the number and column 1 as the status.
                index = 1;
                if (item.Length > index && !string.IsNullOrEmpty(item[index])) {
                    if (item[index].Contains("启用")) {
                        obj.Pause = "启用";
                    } else if (item[index].Contains("暂停")) {
                        obj.Pause = "暂停";
                    } else {
                        obj.Pause = "启用";
                    }
                } else {
                    obj.Pause = "启用";
                }
                // The device is read from column 3, so column 2 is ignored in target mode.
                index = 3;
                if (item.Length > index && !string.IsNullOrEmpty(item[index])) {
                    if (item[index].Contains("计算机")) {
                        obj.Devicetype = "计算机";
                    } else if (item[index].Contains("移动")) {
                        obj.Devicetype = "移动设备";
                    } else {
                        obj.Devicetype = "计算机";
                    }
                } else {
                    obj.Devicetype = "计算机";
                }
            } else {
                // Contain mode reads plan, group, number and status from columns 0 to 3.
                var item = p.GetBatchLine(data);
                var index = 0;
                if (item.Length > index && !string.IsNullOrEmpty(item[index])) {
                    obj.Planname = item[index];
                } else {
                    obj.Planname = "";
                }
                index = 1;
                if (item.Length > index && !string.IsNullOrEmpty(item[index])) {
                    obj.Groupname = item[index];
                } else {
                    obj.Groupname = "";
                }
                index = 2;
                if (item.Length > index && !string.IsNullOrEmpty(item[index])) {
                    obj.PhoneNum = item[index];
                } else {
                    obj.PhoneNum = "";
                }
                index = 3;
                if (item.Length > index && !string.IsNullOrEmpty(item[index])) {
                    if (item[index].Contains("启用")) {
                        obj.Pause = "启用";
                    } else if (item[index].Contains("暂停")) {
                        obj.Pause = "暂停";
                    } else {
                        obj.Pause = "启用";
                    }
                } else {
                    obj.Pause = "启用";
                }
                // The device is read from column 5, so column 4 is ignored in contain mode.
                index = 5;
                if (item.Length > index && !string.IsNullOrEmpty(item[index])) {
                    if (item[index].Contains("计算机")) {
                        obj.Devicetype = "计算机";
                    } else if (item[index].Contains("移动")) {
                        obj.Devicetype = "移动设备";
                    } else {
                        obj.Devicetype = "计算机";
                    }
                } else {
                    obj.Devicetype = "计算机";
                }
            }


            return obj;
        }

        /// <summary>
        ///     错误数据显示
        /// </summary>
        /// <param name="StartIndex">起始位置</param>
        /// <param name="DisplayCount">请求数据的数量</param>
        /// <param name="indexs">返回索引</param>
        /// <returns></returns>
        public ObservableCollection<object> ErrorDataSourceFun(int StartIndex, int DisplayCount,
            List<string> indexs) {
            // Returns up to DisplayCount rows starting at StartIndex, mapping each error through
            // its LineNum into DocumentList. Paging stops at the end of ErrorLines or at the first
            // LineNum beyond the document, rather than skipping that entry. Example: start 20,
            // count 10 and 25 errors gives rows 20 to 24.
            var list = new ObservableCollection<object>();
            for (var i = StartIndex; i < StartIndex + DisplayCount; i++) {
                if (ErrorLines.Count <= i || DocumentList.Count <= ErrorLines[i].LineNum) {
                    break;
                }
                var value = DocumentList[ErrorLines[i].LineNum];
                var error = ErrorLines[i].ErrorStr;
                if (MIsSelect) {
                    // In target mode the document is checked once per selected group, and each
                    // line names the group it was checked against (Groupuuid), since only some
                    // lines of each copy are errors. The names are written into MPlanName and
                    // MGroupName, and GetDataModel reads them.
                    MPlanName = selectedItems.First(s => s.Uid == ErrorLines[i].Groupuuid).Parent.Header.ToString();
                    // First throws InvalidOperationException if no selected tree item has this
                    // line's group uuid.
                    MGroupName = selectedItems.First(s => s.Uid == ErrorLines[i].Groupuuid).Header.ToString();
                }
                var p = GetDataModel(value);
                // The check message travels with the row so the grid can show it beside the parsed
                // columns.
                p.Errormessage = error;
                list.Add(p);
            }
            return list;
        }

        /// <summary>
        ///     手机插入数据源方法
        /// </summary>
        /// <param name="StartIndex">起始位置</param>
        /// <param name="DisplayCount">请求数据的数量</param>
        /// <param name="indexs">返回索引</param>
        /// <returns></returns>
        public ObservableCollection<object> PhoneInsertDataSourceFun(int StartIndex, int DisplayCount,
            List<string> indexs) {
            // Same paging as the error grid, over PhoneInsertLines.
            var list = new ObservableCollection<object>();
            for (var i = StartIndex; i < StartIndex + DisplayCount; i++) {
                if (PhoneInsertLines.Count <= i || DocumentList.Count <= PhoneInsertLines[i].LineNum) {
                    break;
                }
                var value = DocumentList[PhoneInsertLines[i].LineNum];
                var error = PhoneInsertLines[i].ErrorStr;
                if (MIsSelect) {
                    // In target mode each row takes its plan and group names from the selected
                    // tree item of its group, as in the error grid.
                    MPlanName = selectedItems.First(s => s.Uid == PhoneInsertLines[i].Groupuuid).Parent.Header.ToString();
                    MGroupName = selectedItems.First(s => s.Uid == PhoneInsertLines[i].Groupuuid).Header.ToString();
                }
                var p = GetDataModel(value);
                p.Errormessage = error;
                list.Add(p);
            }
            return list;
        }

        /// <summary>
        ///     手机更新数据源方法
        /// </summary>
        /// <param name="StartIndex">起始位置</param>
        /// <param name="DisplayCount">请求数据的数量</param>
        /// <param name="indexs">返回索引</param>
        /// <returns></returns>
        public ObservableCollection<object> PhoneUpdateDataSourceFun(int StartIndex, int DisplayCount,
            List<string> indexs) {
            // Same paging as the error grid, over PhoneUpdateLines.
            var list = new ObservableCollection<object>();
            for (var i = StartIndex; i < StartIndex + DisplayCount; i++) {
                if (PhoneUpdateLines.Count <= i || DocumentList.Count <= PhoneUpdateLines[i].LineNum) {
                    break;
                }
                var value = DocumentList[PhoneUpdateLines[i].LineNum];
                var error = PhoneUpdateLines[i].ErrorStr;
                if (MIsSelect) {
                    // Target-mode names are looked up per row from the selected item of the line's
                    // group.
                    MPlanName = selectedItems.First(s => s.Uid == PhoneUpdateLines[i].Groupuuid).Parent.Header.ToString();
                    MGroupName = selectedItems.First(s => s.Uid == PhoneUpdateLines[i].Groupuuid).Header.ToString();
                }
                var p = GetDataModel(value);
                p.Errormessage = error;
                list.Add(p);
            }
            return list;
        }

        /// <summary>
        ///     计划组插入数据源方法
        /// </summary>
        /// <param name="StartIndex">起始位置</param>
        /// <param name="DisplayCount">请求数据的数量</param>
        /// <param name="indexs">返回索引</param>
        /// <returns></returns>
        public ObservableCollection<object> PlanGroupInsertDataSourceFun(int StartIndex, int DisplayCount,
            List<string> indexs) {
            // Pages GroupInsertLines without any per-row name lookup, so the names shown come from
            // each line's own columns in contain mode.
            var list = new ObservableCollection<object>();
            for (var i = StartIndex; i < StartIndex + DisplayCount; i++) {
                if (GroupInsertLines.Count <= i || DocumentList.Count <= GroupInsertLines[i].LineNum) {
                    break;
                }
                var value = DocumentList[GroupInsertLines[i].LineNum];
                var error = GroupInsertLines[i].ErrorStr;
                var p = GetDataModel(value);
                p.Errormessage = error;
                list.Add(p);
            }
            return list;
        }

        #endregion
    }
}
