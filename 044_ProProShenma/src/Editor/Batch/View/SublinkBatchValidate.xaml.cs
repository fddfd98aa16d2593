using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Threading;
using Pro.Bll;
using Pro.Bll.Shenma;
using Pro.Common;
using MelriRio;
using MelriRio.Progress.ProgressHandler;
using Pro.Model;
using Pro.Model.Common;
using Pro.Model.Enum;
using Pro.Model.Shenma;
using Pro.Model.TreeModels;
using Pro.ProShenma.CommonClass;
using Pro.ProShenma.Editor.Model;
using Pro.ProShenma.Manager;

namespace Pro.ProShenma.Editor.Batch.View
{
    /// <summary>
    /// 预览
    /// </summary>
    public partial class SublinkBatchValidate
    {
        #region 加载方案，计划，组的 虚拟数据源

        /// <summary>
        /// 虚拟数据源的方法
        /// </summary>
        /// <returns></returns>
        public VirtualDataSourceHelper ErrorData { get; set; }

        /// <summary>
        /// 虚拟数据源的方法
        /// </summary>
        /// <returns></returns>
        public VirtualDataSourceHelper GroupInsertData { get; set; }

        /// <summary>
        /// 虚拟数据源的方法
        /// </summary>
        /// <returns></returns>
        public VirtualDataSourceHelper SublinkInsertData { get; set; }

        /// <summary>
        /// 虚拟数据源的方法
        /// </summary>
        /// <returns></returns>
        public VirtualDataSourceHelper SublinkUpdateData { get; set; }

        /// <summary>
        /// 虚拟数据源的方法
        /// </summary>
        /// <returns></returns>
        public VirtualDataSourceHelper PlanInsertData { get; set; }

        #endregion

        #region 全局变量

        private DBKey _mKey = new DBKey();

        public DBKey MKey
        {
            get => _mKey;
            set => _mKey = value;
        }

        public bool MIsSelect { get; set; }

        /// <summary>
        /// ﻿是否融合旧内容
        /// </summary>
        private bool _mNeedReplace;

        /// <summary>
        /// ﻿是否融合旧内容
        /// </summary>
        public bool MNeedReplace
        {
            get => _mNeedReplace;
            set => _mNeedReplace = value;
        }

        public string MPlanName { get; set; } = "";

        public string MPlanUuid { get; set; } = "";

        private long _mPlanId;

        public long MPlanId
        {
            get => _mPlanId;
            set => _mPlanId = value;
        }

        public string MGroupName { get; set; } = "";

        public string MGroupUuid { get; set; } = "";

        private long _mGroupId;

        public long MGroupId
        {
            get => _mGroupId;
            set => _mGroupId = value;
        }

        #endregion

        // ---初始化，

        public SublinkBatchValidate()
        {
            InitializeComponent();
            Loaded += SublinkBatchValidate_Loaded;
            Save_Command.Click += Save_Command_Click;
            Return_Command.Click += Return_Command_Click;
            PlanGroupInsertExplander.Expanded += Expander_Expanded;
            SublinkInsertExplander.Expanded += Expander_Expanded;
            SublinkUpdateExplander.Expanded += Expander_Expanded;
            ErrorExplander.Expanded += Expander_Expanded;
            // 加载方案，计划，组的 控件
            PlanGroupInsertDataGrid.MScrollBar = PlanGroupInsertScrollBar;
            PlanGroupInsertDataGrid.ProCopyItem = ProCopyItem;
            PlanGroupInsertDataGrid.ProLoadDataByPost = PlanGroupInsertDataSourceFun;
            PlanGroupInsertDataGrid.InitControl();

            SublinkInsertDataGrid.MScrollBar = SublinkInsertScrollBar;
            SublinkInsertDataGrid.ProCopyItem = ProCopyItem;
            SublinkInsertDataGrid.ProLoadDataByPost = SublinkInsertDataSourceFun;
            SublinkInsertDataGrid.InitControl();

            SublinkUpdateDataGrid.MScrollBar = SublinkUpdateScrollBar;
            SublinkUpdateDataGrid.ProCopyItem = ProCopyItem;
            SublinkUpdateDataGrid.ProLoadDataByPost = SublinkUpdateDataSourceFun;
            SublinkUpdateDataGrid.InitControl();

            ErrorDataGrid.MScrollBar = ErrorScrollBar;
            ErrorDataGrid.ProCopyItem = ProCopyItem;
            ErrorDataGrid.ProLoadDataByPost = ErrorDataSourceFun;
            ErrorDataGrid.InitControl();
            PreviewMouseMove += GroupBatchValidate_PreviewMouseMove;
        }

        /// <summary>
        /// 监控控件内的鼠标移动，来强制触发，每一个数据表格的鼠标移动方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void GroupBatchValidate_PreviewMouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            if (PlanGroupInsertExplander.IsExpanded)
            {
                PlanGroupInsertDataGrid.ParentControl_PreviewMouseMove(sender, e);
            }

            if (SublinkInsertExplander.IsExpanded)
            {
                SublinkInsertDataGrid.ParentControl_PreviewMouseMove(sender, e);
            }

            if (SublinkUpdateExplander.IsExpanded)
            {
                SublinkUpdateDataGrid.ParentControl_PreviewMouseMove(sender, e);
            }

            if (ErrorExplander.IsExpanded)
            {
                ErrorDataGrid.ParentControl_PreviewMouseMove(sender, e);
            }
        }

        /// <summary>
        /// 复制方法
        /// </summary>
        /// <param name="source"></param>
        /// <param name="target"></param>
        private void ProCopyItem(object source, object target)
        {
            var s = source as MSublinkBatchData;
            var t = target as MSublinkBatchData;
            s.Copy(t);
        }

        public List<string> DocumentList = new List<string>();

        public List<BatchHelper> ErrorLines = new List<BatchHelper>();

        public List<BatchHelper> GroupInsertLines = new List<BatchHelper>();

        public List<BatchHelper> SublinkInsertLines = new List<BatchHelper>();

        public List<BatchHelper> SublinkUpdateLines = new List<BatchHelper>();

        public List<BatchHelper> PlanInsertLines = new List<BatchHelper>();

        public List<MyTreeViewItem> selectedItems = new List<MyTreeViewItem>();

        public Action ReturnEvent;

        private void Return_Command_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (null != ReturnEvent)
            {
                ReturnEvent();
            }
        }

        public Action SaveEvent;

        private void Save_Command_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            Save_Fun();
        }

        public MyProgressBar progressBar;


        /// <summary>
        /// 保存操作
        /// </summary>
        private void Save_Fun()
        {
            var totallRow = 0; //总行数
            if (this.ExecutInsert.IsChecked == true)
            {
                DoInsert = true;
                totallRow += this.PlanInsertLines.Count + this.GroupInsertLines.Count + this.SublinkInsertLines.Count;
            }
            else
            {
                DoInsert = false;
            }
            if (this.ExecutUpdate.IsChecked == true)
            {
                DoUpdate = true;
                totallRow += this.SublinkUpdateLines.Count;
            }
            else
            {
                DoUpdate = false;
            }

            progressBar = new MelriRio.Progress.ProgressHandler.MyProgressBar("保存数据", 0, totallRow, WorkFun, CompleteFun, 100, 0);
            progressBar.ShowDialog(null);
        }

        public bool DoInsert;

        public bool DoUpdate;

        public void CompleteFun(ProgressArgs args)
        {
            Dictionary<string, string> flag;
            flag = args.Tag as Dictionary<string, string>;
            if (null != flag && flag.Count > 0)
            {
                TreeViewManager.AsyncSetBatchItemFlag(MKey, flag);
                ///  重复检测
                BSublink.RepeatValidation(MKey, flag.Keys.ToList());
                BSublink.CountValidation(MKey, flag.Keys.ToList());
                MainManager.FreshDisplay(args);

                var command = new ComandManager(_mKey, DataType.Sublink);
                command.RefreshData(DataType.Sublink);
            }
            if (ReturnResult)
            {
                if (null != SaveEvent)
                {
                    SaveEvent();
                }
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

        public bool ReturnResult;

        public void WorkFun(object[] tag)
        {
            progressBar.ProgressArg = new ProgressArgs();
            progressBar.ProgressArg.DataType = DataType.Sublink;
            progressBar.ProgressArg.Clear();
            List<BatchHelper> planList = new List<BatchHelper>();
            List<BatchHelper> groupList = new List<BatchHelper>();
            List<BatchHelper> SublinkInsertList = new List<BatchHelper>();
            List<BatchHelper> SublinkUpdateList = new List<BatchHelper>();
            if (DoInsert)
            {
                planList = this.PlanInsertLines;
                groupList = this.GroupInsertLines;
                SublinkInsertList = this.SublinkInsertLines;
            }
            if (DoUpdate)
            {
                SublinkUpdateList = this.SublinkUpdateLines;
            }
            if (MIsSelect)
            {
                BSublink.SublinkBatchSelectSave(MKey, this.DocumentList,
                    MNeedReplace, SublinkInsertList, SublinkUpdateList, BatchCallback);
            }
            else
            {
                BSublink.SublinkBatchContainSave(MKey, this.DocumentList,
                    MNeedReplace, planList, groupList,
                    SublinkInsertList, SublinkUpdateList, BatchCallback);
            }
        }

        /// <summary>
        /// 异步回调方法
        /// </summary>
        /// <param name="ar"></param>
        private void BatchCallback(IAsyncResult ar)
        {
            var model = ar.AsyncState as MyAsyncCallbackModel;
            switch (model.State)
            {
                case MyAsyncCallbackModel.StateType.Succeed:
                {
                    var helper = model.Tag as BatchHelper;
                    switch (helper.Type)
                    {
                        case BatchType.InsertPlan:
                        {
                            // 批量插入方案后，主面板数据刷新
                            var vPlan = helper.Tag as VPlan;
                            TreeViewManager.AddPlan(MKey, vPlan,
                                BPlan.GetPlanChildren,
                                BPlan.SetPlanFlag);
                        }
                            break;
                        case BatchType.InsertGroup:
                        {
                            // 批量插入组后，主面板数据刷新
                            var vGroup = helper.Tag as VGroup;
                            TreeViewManager.AddGroup(MKey, vGroup,
                                BGroup.GetGroupChildren,
                                BGroup.SetGroupFlag, false);
                        }
                            break;
                        case BatchType.InsertSublink:
                        {
                            var vSublink = helper.Tag as VSublink;
                            if (vSublink.Groupuuid.Equals(ShenmaGlobal.FilterArgs.GroupUuid) ||
                                vSublink.Planuuid.Equals(ShenmaGlobal.FilterArgs.PlanUuid) ||
                                ShenmaGlobal.CurrentAccount.Accountuuid.Equals(ShenmaGlobal.FilterArgs.AccountUuid))
                            {
                                progressBar.ProgressArg.AddedKeys.Add(vSublink.Sublinkuuid);
                            }
                            if (progressBar.ProgressArg.Tag == null)
                            {
                                progressBar.ProgressArg.Tag = new Dictionary<string, string>();
                            }
                            var tempList = progressBar.ProgressArg.Tag as Dictionary<string, string>;
                            string i;
                            if (!tempList.TryGetValue(vSublink.Groupuuid, out i))
                            {
                                tempList.Add(vSublink.Groupuuid, vSublink.Planuuid);
                            }
                        }
                            break;
                        case BatchType.UpdateSublink:
                        {
                            var vSublink = helper.Tag as VSublink;
                            if (vSublink.Groupuuid.Equals(ShenmaGlobal.FilterArgs.GroupUuid) ||
                                vSublink.Planuuid.Equals(ShenmaGlobal.FilterArgs.PlanUuid) ||
                                ShenmaGlobal.CurrentAccount.Accountuuid.Equals(ShenmaGlobal.FilterArgs.AccountUuid))
                            {
                                progressBar.ProgressArg.UpdatedKeys.Add(vSublink.Sublinkuuid);
                            }
                            if (progressBar.ProgressArg.Tag == null)
                            {
                                progressBar.ProgressArg.Tag = new Dictionary<string, string>();
                            }
                            var tempList = progressBar.ProgressArg.Tag as Dictionary<string, string>;
                            string i;
                            if (!tempList.TryGetValue(vSublink.Groupuuid, out i))
                            {
                                tempList.Add(vSublink.Groupuuid, vSublink.Planuuid);
                            }
                        }
                            break;
                    }
                    progressBar.Value = model.CurrentNumber;

                }
                    break;
                case MyAsyncCallbackModel.StateType.Done:
                    ReturnResult = true;
                    progressBar.Value = model.Totality;

                    break;
                case MyAsyncCallbackModel.StateType.Error:
                    ReturnResult = false;
                    ThreadContext.InvokeOnCheck(() =>
                    {
                        MainManager.MainTree.Clear();
                        MainManager.MainTree.Loading(MainManager.TreeRootView);
                    }, this);
                    break;
            }
        }

        /// <summary>
        /// 用户控件加载方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SublinkBatchValidate_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {

            PlanGroupInsertDataGrid.SetBindingDataIndex(GroupInsertLines.Count());
            PlanGroupInsertExplander.Tag = GroupInsertLines.Count();

            SublinkInsertDataGrid.SetBindingDataIndex(SublinkInsertLines.Count());
            SublinkInsertExplander.Tag = SublinkInsertLines.Count();

            SublinkUpdateDataGrid.SetBindingDataIndex(SublinkUpdateLines.Count());
            SublinkUpdateExplander.Tag = SublinkUpdateLines.Count();

            ErrorDataGrid.SetBindingDataIndex(ErrorLines.Count());
            ErrorExplander.Tag = ErrorLines.Count();

            Save_Command.IsEnabled = true;
        }

        private void Expander_Expanded(object sender, System.Windows.RoutedEventArgs e)
        {
            var expander = sender as Expander;
            if (expander.IsExpanded)
            {
                if (expander.Name == PlanGroupInsertExplander.Name)
                {
                    SublinkInsertExplander.IsExpanded = false;
                    SublinkUpdateExplander.IsExpanded = false;
                    ErrorExplander.IsExpanded = false;
                }
                else if (expander.Name == SublinkInsertExplander.Name)
                {
                    PlanGroupInsertExplander.IsExpanded = false;
                    SublinkUpdateExplander.IsExpanded = false;
                    ErrorExplander.IsExpanded = false;
                }
                else if (expander.Name == SublinkUpdateExplander.Name)
                {
                    PlanGroupInsertExplander.IsExpanded = false;
                    SublinkInsertExplander.IsExpanded = false;
                    ErrorExplander.IsExpanded = false;
                }
                else if (expander.Name == ErrorExplander.Name)
                {
                    PlanGroupInsertExplander.IsExpanded = false;
                    SublinkInsertExplander.IsExpanded = false;
                    SublinkUpdateExplander.IsExpanded = false;
                }
            }
        }

        #region 预览错误数据

        /// <summary>
        /// 根据批量行数据获得对应的model
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        private MSublinkBatchData GetDataModel(string data)
        {
            var model = new MSublinkBatchData();
            var rcsv = new ReadCSV();
            if (MIsSelect)
            {
                var batchline = rcsv.GetBatchLine(data);

                model.Planname = MPlanName;
                model.Groupname = MGroupName;
                int index = 0;
                // 如果对于的字符不为空，就是字符串，否则为空字符
                if (batchline.Length > index && !string.IsNullOrEmpty(batchline[index]))
                {
                    model.Description1 = batchline[index];
                }
                else
                {
                    model.Description1 = "";
                }
                index = 1;
                if (batchline.Length > index && !string.IsNullOrEmpty(batchline[index]))
                {
                    if (batchline[index].StartsWith("http://") || batchline[index].StartsWith("https://"))
                    {
                        model.DescriptionUrl1 = batchline[index];
                    }
                    else
                    {
                        model.DescriptionUrl1 = "http://" + batchline[index];
                    }
                }
                else
                {
                    model.DescriptionUrl1 = "";
                }
                index = 2;
                // 如果对于的字符不为空，就是字符串，否则为空字符
                if (batchline.Length > index && !string.IsNullOrEmpty(batchline[index]))
                {
                    model.Description2 = batchline[index];
                }
                else
                {
                    model.Description2 = "";
                }
                index = 3;
                if (batchline.Length > index && !string.IsNullOrEmpty(batchline[index]))
                {
                    if (batchline[index].StartsWith("http://") || batchline[index].StartsWith("https://"))
                    {
                        model.DescriptionUrl2 = batchline[index];
                    }
                    else
                    {
                        model.DescriptionUrl2 = "http://" + batchline[index];
                    }
                }
                else
                {
                    model.DescriptionUrl2 = "";
                }
                index = 4;
                // 如果对于的字符不为空，就是字符串，否则为空字符
                if (batchline.Length > index && !string.IsNullOrEmpty(batchline[index]))
                {
                    model.Description3 = batchline[index];
                }
                else
                {
                    model.Description3 = "";
                }
                index = 5;
                if (batchline.Length > index && !string.IsNullOrEmpty(batchline[index]))
                {
                    if (batchline[index].StartsWith("http://") || batchline[index].StartsWith("https://"))
                    {
                        model.DescriptionUrl3 = batchline[index];
                    }
                    else
                    {
                        model.DescriptionUrl3 = "http://" + batchline[index];
                    }
                }
                else
                {
                    model.DescriptionUrl3 = "";
                }
                index = 6;
                // 如果对于的字符不为空，就是字符串，否则为空字符
                if (batchline.Length > index && !string.IsNullOrEmpty(batchline[index]))
                {
                    model.Description4 = batchline[index];
                }
                else
                {
                    model.Description4 = "";
                }
                index = 7;
                if (batchline.Length > index && !string.IsNullOrEmpty(batchline[index]))
                {
                    if (batchline[index].StartsWith("http://") || batchline[index].StartsWith("https://"))
                    {
                        model.DescriptionUrl4 = batchline[index];
                    }
                    else
                    {
                        model.DescriptionUrl4 = "http://" + batchline[index];
                    }
                }
                else
                {
                    model.DescriptionUrl4 = "";
                }
                index = 8;
                if (batchline.Length > index && !string.IsNullOrEmpty(batchline[index]))
                {
                    if (batchline[index].Contains("启用"))
                    {
                        model.Pause = "启用";
                    }
                    else if (batchline[index].Contains("暂停"))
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
                var batchline = rcsv.GetBatchLine(data);
                int index = 0;
                // 如果对于的字符不为空，就是字符串，否则为空字符
                if (batchline.Length > index && !string.IsNullOrEmpty(batchline[index]))
                {
                    model.Planname = batchline[index];
                }
                else
                {
                    model.Planname = "";
                }
                index = 1;
                // 如果对于的字符不为空，就是字符串，否则为空字符
                if (batchline.Length > index && !string.IsNullOrEmpty(batchline[index]))
                {
                    model.Groupname = batchline[index];
                }
                else
                {
                    model.Groupname = "";
                }
                index = 2;
                if (batchline.Length > index && !string.IsNullOrEmpty(batchline[index]))
                {
                    model.Description1 = batchline[index];
                }
                else
                {
                    model.Description1 = "";
                }
                index = 3;
                if (batchline.Length > index && !string.IsNullOrEmpty(batchline[index]))
                {
                    if (batchline[index].StartsWith("http://") || batchline[index].StartsWith("https://"))
                    {
                        model.DescriptionUrl1 = batchline[index];
                    }
                    else
                    {
                        model.DescriptionUrl1 = "http://" + batchline[index];
                    }
                }
                else
                {
                    model.DescriptionUrl1 = "";
                }
                index = 4;
                // 如果对于的字符不为空，就是字符串，否则为空字符
                if (batchline.Length > index && !string.IsNullOrEmpty(batchline[index]))
                {
                    model.Description2 = batchline[index];
                }
                else
                {
                    model.Description2 = "";
                }
                index = 5;
                if (batchline.Length > index && !string.IsNullOrEmpty(batchline[index]))
                {
                    if (batchline[index].StartsWith("http://") || batchline[index].StartsWith("https://"))
                    {
                        model.DescriptionUrl2 = batchline[index];
                    }
                    else
                    {
                        model.DescriptionUrl2 = "http://" + batchline[index];
                    }
                }
                else
                {
                    model.DescriptionUrl2 = "";
                }
                index = 6;
                // 如果对于的字符不为空，就是字符串，否则为空字符
                if (batchline.Length > index && !string.IsNullOrEmpty(batchline[index]))
                {
                    model.Description3 = batchline[index];
                }
                else
                {
                    model.Description3 = "";
                }
                index = 7;
                if (batchline.Length > index && !string.IsNullOrEmpty(batchline[index]))
                {
                    if (batchline[index].StartsWith("http://") || batchline[index].StartsWith("https://"))
                    {
                        model.DescriptionUrl3 = batchline[index];
                    }
                    else
                    {
                        model.DescriptionUrl3 = "http://" + batchline[index];
                    }
                }
                else
                {
                    model.DescriptionUrl3 = "";
                }
                index = 8;
                // 如果对于的字符不为空，就是字符串，否则为空字符
                if (batchline.Length > index && !string.IsNullOrEmpty(batchline[index]))
                {
                    model.Description4 = batchline[index];
                }
                else
                {
                    model.Description4 = "";
                }
                index = 9;
                if (batchline.Length > index && !string.IsNullOrEmpty(batchline[index]))
                {
                    if (batchline[index].StartsWith("http://") || batchline[index].StartsWith("https://"))
                    {
                        model.DescriptionUrl4 = batchline[index];
                    }
                    else
                    {
                        model.DescriptionUrl4 = "http://" + batchline[index];
                    }
                }
                else
                {
                    model.DescriptionUrl4 = "";
                }
                index = 10;
                if (batchline.Length > index && !string.IsNullOrEmpty(batchline[index]))
                {
                    if (batchline[index].Contains("启用"))
                    {
                        model.Pause = "启用";
                    }
                    else if (batchline[index].Contains("暂停"))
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
        /// 预览用到的错误数据的表格
        /// </summary>
        /// <param name="StartIndex"></param>
        /// <param name="DisplayCount"></param>
        /// <param name="indexs"></param>
        /// <returns></returns>
        public ObservableCollection<object> ErrorDataSourceFun(int StartIndex,
            int DisplayCount, List<string> indexs)
        {
            ObservableCollection<object> list = new ObservableCollection<object>();
            for (int i = StartIndex; i < StartIndex + DisplayCount; i++)
            {

                if (ErrorLines.Count <= i || DocumentList.Count <= ErrorLines[i].LineNum)
                {
                    break;
                }
                string line = DocumentList[ErrorLines[i].LineNum];
                string errorStr = ErrorLines[i].ErrorStr;

                if (MIsSelect)
                {
                    MPlanName = selectedItems.First(s => s.Uid == ErrorLines[i].Groupuuid).Parent.Header.ToString();
                    MGroupName = selectedItems.First(s => s.Uid == ErrorLines[i].Groupuuid).Header.ToString();
                }
                var model = GetDataModel(line);
                model.Errormessage = errorStr;
                list.Add(model);
            }
            return list;
        }

        /// <summary>
        /// 预览用到的插入子链的表格
        /// </summary>
        /// <param name="StartIndex"></param>
        /// <param name="DisplayCount"></param>
        /// <param name="indexs"></param>
        /// <returns></returns>
        public ObservableCollection<object> SublinkInsertDataSourceFun(int StartIndex,
            int DisplayCount, List<string> indexs)
        {
            ObservableCollection<object> list = new ObservableCollection<object>();
            for (int i = StartIndex; i < StartIndex + DisplayCount; i++)
            {

                if (SublinkInsertLines.Count <= i ||
                    DocumentList.Count <= SublinkInsertLines[i].LineNum)
                {
                    break;
                }
                string line = DocumentList[SublinkInsertLines[i].LineNum];
                string errorStr = SublinkInsertLines[i].ErrorStr;

                if (MIsSelect)
                {
                    MPlanName = selectedItems.First(s => s.Uid == SublinkInsertLines[i].Groupuuid).Parent.Header.ToString();
                    MGroupName = selectedItems.First(s => s.Uid == SublinkInsertLines[i].Groupuuid).Header.ToString();
                }
                var model = GetDataModel(line);
                model.Errormessage = errorStr;
                list.Add(model);
            }
            return list;
        }

        /// <summary>
        /// 预览用到的子链修改的表格
        /// </summary>
        /// <param name="StartIndex"></param>
        /// <param name="DisplayCount"></param>
        /// <param name="indexs"></param>
        /// <returns></returns>
        public ObservableCollection<object> SublinkUpdateDataSourceFun(int StartIndex,
            int DisplayCount, List<string> indexs)
        {
            ObservableCollection<object> list = new ObservableCollection<object>();
            for (int i = StartIndex; i < StartIndex + DisplayCount; i++)
            {

                if (SublinkUpdateLines.Count <= i ||
                    DocumentList.Count <= SublinkUpdateLines[i].LineNum)
                {
                    break;
                }
                string line = DocumentList[SublinkUpdateLines[i].LineNum];
                string errorStr = SublinkUpdateLines[i].ErrorStr;

                if (MIsSelect)
                {
                    MPlanName = selectedItems.First(s => s.Uid == SublinkUpdateLines[i].Groupuuid).Parent.Header.ToString();
                    MGroupName = selectedItems.First(s => s.Uid == SublinkUpdateLines[i].Groupuuid).Header.ToString();
                }
                var model = GetDataModel(line);
                model.Errormessage = errorStr;
                list.Add(model);
            }
            return list;
        }

        /// <summary>
        /// 预览用到的插入推广方案推广组的表格
        /// </summary>
        /// <param name="StartIndex"></param>
        /// <param name="DisplayCount"></param>
        /// <param name="indexs"></param>
        /// <returns></returns>
        public ObservableCollection<object> PlanGroupInsertDataSourceFun(int StartIndex,
            int DisplayCount, List<string> indexs)
        {
            ObservableCollection<object> list = new ObservableCollection<object>();
            for (int i = StartIndex; i < StartIndex + DisplayCount; i++)
            {
                if (GroupInsertLines.Count <= i || DocumentList.Count <= GroupInsertLines[i].LineNum)
                {
                    break;
                }
                string line = DocumentList[GroupInsertLines[i].LineNum];
                string errorStr = GroupInsertLines[i].ErrorStr;

                var model = GetDataModel(line);
                model.Errormessage = errorStr;
                list.Add(model);
            }
            return list;
        }

        #endregion
    }
}
