/*
 * Runs a pre-upload check of locally edited ad account data on a BackgroundWorker and turns it
 * into queues of uuids to add, update or delete for each item type, with change counts, error
 * counts and error lines for two bound lists. When the control loads, it builds the display rows
 * and starts the worker. DoWork picks a check by Tab and reads rows by selected uuid in batches or
 * by parent plan or group. Each row goes by its Tag into an add, update or delete list, or, when
 * its LocalState is nonzero, into an error count and an errorMsg entry. Two shared failure sets
 * make an add whose plan or group failed to add count as an error rather than be queued.
 * SetResultToUploadDic then hands the lists to UploadInfos and sets the totals, and the completed
 * handler refreshes the display, drops the lists and raises ButtonStatusEvent.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Pro.Model;
using Pro.ProjectInterfaces;
using Pro.Model.Enum;
using static Pro.Model.Enum.ShenmaEnum;
using Pro.Model.Shenma;
using Pro.Bll;
using Pro.Bll.Shenma;
using Pro.Common;
using MelriRio;
using IDbDataReaderCallBack = Pro.BidSqlite.IDbDataReaderCallBack;

namespace Pro.ProShenma.SynOnline.Upload
{
    /// <summary>
    /// 更改检查
    /// </summary>
    public partial class UploadChecking : UserControl
    {
        #region  全局变量

        /// <summary>
        /// Runs every check off the UI thread. It is created and wired in the constructor and
        /// started from the Loaded handler. WorkerReportsProgress must stay true: each check calls
        /// ReportProgress, and ReportProgress throws InvalidOperationException on a worker that
        /// does not report progress.
        /// </summary>
        private System.ComponentModel.BackgroundWorker backWorker = null;

        /// <summary>
        /// The setting item given to the constructor; its AccountID, as text, becomes the key of
        /// aDBKey, so it decides whose stored data every check below reads.
        /// </summary>
        private ISettingItem _user;

        /// <summary>
        /// Raised by the completed handler after the final counts are shown and UploadInfos is
        /// filled, so a listener can read SuccessCount, UploadInfos and the error counts to set its
        /// button. A null delegate means nobody listens, and the handler tests for that before
        /// calling.
        /// </summary>
        public Action ButtonStatusEvent;

        public UploadMain UploadMainControl { get; set; }

        /// <summary>
        /// Decides which check DoWork runs. The worker starts from the Loaded handler, so this must
        /// be set before the control is loaded. A value with no matching case makes DoWork return
        /// without checking or publishing anything.
        /// </summary>
        public Pro.Model.Enum.DataType Tab { get; set; }

        /// <summary>
        /// Holds the selected uuids for every tab except Account, and DoWork reads only its Uuids
        /// and Count. The completed handler sets it to null, so another run needs it assigned
        /// again, or DoWork's null checks will throw on its members.
        /// </summary>
        public SelectedData SelectedData { get; set; }

        /// <summary>
        /// Read only on the account-tab path, once before the account check and once before the
        /// plan walk. A true value there returns without publishing anything. Checks on other tabs
        /// run to the end whatever its value.
        /// </summary>
        public bool IsUserCancel { get; set; }


        /// <summary>
        /// Passed to every data-layer call in this control. It names the store by the account id
        /// text with DBType.Shenma, so all plans, groups, keywords and other items read here belong
        /// to one account.
        /// </summary>
        private DBKey aDBKey = null;

        /// <summary>
        /// Either 0 or 1. AccountCheck sets it to 1 when at least one tracked account field
        /// changed, and copies it into accountAllCount. VariableInit zeroes it, but only after
        /// AccountCheck has already copied it out.
        /// </summary>
        private int accountUploadCount;
        /// <summary>
        /// Either 0 or 1, set only by AccountCheck from the account row's LocalState. A value of 1
        /// means the account update is not queued and one error line is added.
        /// </summary>
        private int accountErrorCount;
        /// <summary>
        /// Plans kept out of the upload because their own LocalState is nonzero, whether the row
        /// was met in PlanCheck or in PlanAddValidate. PlanCheck resets it to zero at its start.
        /// </summary>
        private int planErrorCount;
        /// <summary>
        /// Groups kept out of the upload: either the group's own LocalState is nonzero, or it is
        /// tagged Add under a plan in the failed-plan set. The second kind adds to this count but
        /// writes no errorMsg line.
        /// </summary>
        private int groupErrorCount;
        /// <summary>
        /// Ideas kept out, counted like keywords: a nonzero LocalState of its own, or an add whose
        /// plan or group is in a failed set. The same two ways raise each of the per-type error
        /// counters that follow.
        /// </summary>
        private int ideaErrorCount;
        private int keywordErrorCount;
        private int sublinkErrorCount;
        private int phoneErrorCount;
        private int appErrorCount;
        /// <summary>
        /// Like every counter down to imgLinkErrorCount, each failing row adds one here. The value
        /// is shown only when ShenmaValidate.IsShowAdv gave these types display rows.
        /// </summary>
        private int cssErrorCount;
        private int advAppErrorCount;
        private int goldenErrorCount;
        private int imgLinkErrorCount;
        //更改的个数
        private int succCount;
        /// <summary>
        /// Account updates queued, 0 or 1; AccountCheck copies it from accountUploadCount and it is
        /// the first term of SuccessCount. VariableInit does not reset it.
        /// </summary>
        private int accountAllCount;
        /// <summary>
        /// Set from the three plan list sizes by SetResultToUploadDic, or to planAddList.Count
        /// alone by PlanAddValidate. Whichever writes last decides what the display and
        /// SuccessCount see.
        /// </summary>
        private int planAllCount;
        /// <summary>
        /// Set like planAllCount, by SetResultToUploadDic from all three group lists or by
        /// GroupAddValidate from the add list only.
        /// </summary>
        private int groupAllCount;
        /// <summary>
        /// This total and the ones after it are written only by SetResultToUploadDic, as the sum of
        /// the add, update and delete list sizes of their type. Example: 4 idea adds, 2 updates and
        /// 1 delete give 7.
        /// </summary>
        private int ideaAllCount;
        private int keywordAllCount;
        private int sublinkAllCount;
        private int phoneAllCount;
        private int appAllCount;
        private int cssAllCount;
        private int advAppAllCount;
        private int goldenAllCount;
        private int imgLinkAllCount;

        /// <summary>
        /// Error and change totals for the other advanced items, kept the same way as the fields
        /// above and shown as the last rows when IsShowAdv is on.
        /// </summary>
        private int productsErrorCount;
        private int productsAllCount;

        /// <summary>
        /// Adds every queued-change total, account included and errors excluded. Example: account
        /// 1, plans 2, groups 3 and keywords 10, with the rest 0, give 16. Each read also stores
        /// the sum in succCount, so the value is current only once SetResultToUploadDic or
        /// AccountCheck has set the totals, which is by the time ButtonStatusEvent is raised.
        /// </summary>
        public int SuccessCount
        {
            get
            {
                succCount = accountAllCount + planAllCount + groupAllCount +
                            keywordAllCount + ideaAllCount + sublinkAllCount +
                            phoneAllCount + appAllCount + cssAllCount + advAppAllCount +
                            goldenAllCount + imgLinkAllCount + productsAllCount;
                return succCount;
            }
        }

        /// <summary>
        /// 传数据过去准备上传
        /// </summary>
        public Dictionary<UploadType, List<string>> UploadInfos
            = new Dictionary<UploadType, List<string>>();

        /// <summary>
        /// The rows of queued-change counts, one per type in the fixed order built by
        /// CheckResultShow. UpdateResultShow rewrites them by index 0 to 12, so the two methods
        /// must keep the same order and the same IsShowAdv guard.
        /// </summary>
        ObservableCollection<ErrorMessageType> UploadMessage;
        /// <summary>
        /// The rows of error counts, in the same order as UploadMessage, followed by one line per
        /// collected error that ShowErrorMsg appends after the count rows.
        /// </summary>
        ObservableCollection<ErrorMessageType> UploadErrMessage;
        /// <summary>
        /// The errors gathered during a check, one per row with its own nonzero LocalState,
        /// carrying the code, the name and the item type. Rows refused only because a parent failed
        /// to add raise a counter but add no entry, since they have no code of their own to look
        /// up.
        /// </summary>
        private List<ErrorMessageInfo> errorMsg = new List<ErrorMessageInfo>();

        /// <summary>
        /// 存计划新增错误的uuid
        /// </summary>
        private Dictionary<string, long> DicAddedPlanErrorUuids = new Dictionary<string, long>();

        /// <summary>
        /// 存单元新增错误的uuid
        /// </summary>
        private Dictionary<string, long> DicAddedGroupErrorUuids = new Dictionary<string, long>();

        /// <summary>
        /// 选择计划的uuids
        /// </summary>
        public List<string> SelectPlanUuids = new List<string>();
        /// <summary>
        /// 单元新增添加后，是否要校验对应的计划，还是直接新增
        /// 存入此list中后新增进入计划中
        /// </summary>
        private List<string> groupAddList = new List<string>();
        /// <summary>
        /// The working lists: an add, an update and a delete list of uuids for each item type. The
        /// checks only append to them. PlanCheck (plan lists) and VariableInit (all but the
        /// products lists) replace them with new objects, SetResultToUploadDic hands the same
        /// references to UploadInfos, and the completed handler sets most of them to null.
        /// </summary>
        private List<string> groupUpdateList = new List<string>();
        /// <summary>
        /// Also used as a filter: the by-plan checks for keywords, ideas and sublinks and all
        /// by-parent checks skip any row whose group is in this list. A group therefore has to be
        /// sorted into it before its children are read, which PlanCheck does by calling
        /// GroupCheckByPlanUid first.
        /// </summary>
        private List<string> groupDeleteList = new List<string>();
        private List<string> ideaAddList = new List<string>();
        private List<string> ideaUpdateList = new List<string>();
        private List<string> ideaDeleteList = new List<string>();
        private List<string> keywordAddList = new List<string>();
        private List<string> keywordUpdateList = new List<string>();
        private List<string> keywordDeleteList = new List<string>();
        /// <summary>
        /// Filled by PlanCheck for clean Add plans and by PlanAddValidate for clean new parents of
        /// selected items. Callers of PlanAddValidate dedupe through planCheckList, so within one
        /// check method a plan is queued at most once.
        /// </summary>
        private List<string> planAddList = new List<string>();
        private List<string> planUpdateList = new List<string>();
        private List<string> planDeleteList = new List<string>();
        private List<string> sublinkAddList = new List<string>();
        private List<string> sublinkUpdateList = new List<string>();
        private List<string> sublinkDeleteList = new List<string>();
        private List<string> phoneAddList = new List<string>();
        private List<string> phoneUpdateList = new List<string>();
        private List<string> phoneDeleteList = new List<string>();
        private List<string> AppAddList = new List<string>();
        private List<string> AppUpdateList = new List<string>();
        private List<string> AppDeleteList = new List<string>();
        private List<string> cssAddList = new List<string>();
        private List<string> cssUpdateList = new List<string>();
        private List<string> cssDeleteList = new List<string>();
        private List<string> advAppAddList = new List<string>();
        private List<string> advAppUpdateList = new List<string>();
        private List<string> advAppDeleteList = new List<string>();
        private List<string> goldenAddList = new List<string>();
        private List<string> goldenUpdateList = new List<string>();
        private List<string> goldenDeleteList = new List<string>();
        private List<string> imgLinkAddList = new List<string>();
        private List<string> imgLinkUpdateList = new List<string>();
        private List<string> imgLinkDeleteList = new List<string>();
        /// <summary>
        /// Filled by ProductsCheck and ProductsCheckByParentUid. In the products table the uuid,
        /// plan and group columns are named Uuid, PlanUUid and GroupUUid, unlike the other tables.
        /// </summary>
        private List<string> productsAddList = new List<string>();
        private List<string> productsUpdateList = new List<string>();
        private List<string> productsDeleteList = new List<string>();
        /// <summary>
        /// 计划校验检查，已经校验过的计划不需要再校验
        /// </summary>
        private List<string> planCheckList = new List<string>();
        /// <summary>
        /// 单元校验检查，已经检查的计划不用再检查
        /// </summary>
        private List<string> groupCheckList = new List<string>();
        #endregion

        //检查类型
        private enum CountType { None, Plan, Group, Idea, Keyword, Sublink, Phone, App, Css, AdvApp, Golden, ImgLink, Products }

        #region  构造函数
        /// <summary>
        /// Builds the database key for the user's account and wires the worker, but runs no check.
        /// Inputs such as Tab, SelectedData and SelectPlanUuids are read only once the control is
        /// loaded, so the host can set them after construction.
        /// </summary>
        public UploadChecking(Pro.ProjectInterfaces.ISettingItem user)
        {
            InitializeComponent();
            _user = user;

            // The key is the account id as text plus the data type; every B* call below receives
            // it, so all queries stay inside this account's store.
            aDBKey = new DBKey()
            {
                Key = user.AccountID.ToString(),
                Type = DBType.Shenma
            };
            // The bar starts empty. Each check sets Maximum and Value again before its loop, so
            // this value only matters if a tab has nothing to check.
            UploadCheckingProgress.Value = 0;
            // The worker is started from Loaded, not from here, so the host can set the public
            // properties and ButtonStatusEvent between construction and display.
            Loaded += UploadChecking_Loaded;

            backWorker = new System.ComponentModel.BackgroundWorker();
            // Needed because every check calls ReportProgress, which throws
            // InvalidOperationException on a worker that does not report progress.
            backWorker.WorkerReportsProgress = true;
            // DoWork runs on a thread-pool thread. ProgressChanged and RunWorkerCompleted are
            // raised through the synchronization context that RunWorkerAsync captured, which on
            // the UI thread means the UI thread, so those two handlers may touch controls
            // directly.
            backWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(backWorker_DoWork);
            backWorker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(backWorker_ProgressChanged);
            backWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(backWorker_RunWorkerCompleted);
        }




        /// <summary>
        /// Builds the display rows before the worker starts, so UpdateResultShow can address them
        /// by index when the check ends and CheckByAccountTab can address them while it runs.
        /// </summary>
        void UploadChecking_Loaded(object sender, RoutedEventArgs e)
        {
            CheckResultShow();
            // Starts DoWork on the worker thread. RunWorkerAsync throws InvalidOperationException
            // if called while the worker is still busy, so the check must not be started twice at
            // once.
            backWorker.RunWorkerAsync();

        }


        /// <summary>
        /// Runs on the UI thread once DoWork has ended, whether it finished, returned early or
        /// threw; BackgroundWorker carries a thrown exception in e.Error. It shows the final
        /// counts, lets go of the working lists and tells the host the check is over.
        /// </summary>
        void backWorker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            // Reads only the int counters and errorMsg, not the lists, so the counts shown do not
            // depend on the nulling that follows.
            UpdateResultShow();
            // The selection and the working lists are released. UploadInfos still holds references
            // to the same list objects, so the uuids queued for upload stay reachable through it.
            SelectedData = null;
            groupAddList = null;
            groupUpdateList = null;
            groupDeleteList = null;

            ideaAddList = null;
            ideaUpdateList = null;
            ideaDeleteList = null;

            keywordAddList = null;
            keywordUpdateList = null;
            keywordDeleteList = null;

            planAddList = null;
            planUpdateList = null;
            planDeleteList = null;

            sublinkAddList = null;
            sublinkUpdateList = null;
            sublinkDeleteList = null;

            phoneAddList = null;
            phoneUpdateList = null;
            phoneDeleteList = null;

            AppAddList = null;
            AppUpdateList = null;
            AppDeleteList = null;

            cssAddList = null;
            cssUpdateList = null;
            cssDeleteList = null;
            advAppAddList = null;
            advAppUpdateList = null;
            advAppDeleteList = null;
            goldenAddList = null;
            goldenUpdateList = null;
            goldenDeleteList = null;
            imgLinkAddList = null;
            imgLinkUpdateList = null;
            imgLinkDeleteList = null;

            // Forces a full collection right after the references are dropped. List objects still
            // held by UploadInfos are not freed by it.
            GC.Collect();

            //页面检查完成之后，如果检查没有错，更改"开始更改按钮"可用，否则按钮不可用
            if (ButtonStatusEvent != null)
            {
                // Called after UpdateResultShow, so the listener sees the final counts and a
                // filled UploadInfos when it decides the button state.
                ButtonStatusEvent();
            }
        }

        /// <summary>
        /// Ignores the reported percentage and steps the bar by one per call. PlanCheck and
        /// GroupCheck report once per row and set Maximum to the uuid count, and the other tab
        /// checks report once per pass and set Maximum to the pass count, so the bar fills when
        /// each check ends. Example: a keyword check with three passes sets Maximum 3 and reports
        /// three times.
        /// </summary>
        void backWorker_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            UploadCheckingProgress.Value += 1;
        }

        #endregion

        #region  检查方法

        /// <summary>
        /// Publishes the results of the given types. For each one, its total becomes the sum of its
        /// add, update and delete list sizes, and the three lists go into UploadInfos under the
        /// matching UploadType keys. Example: 2 plan adds, 1 update and 0 deletes give planAllCount
        /// 3. The lists must not be null, so this has to run inside DoWork, before the completed
        /// handler drops them.
        /// </summary>
        private void SetResultToUploadDic(params CountType[] types)
        {
            // With no types given, nothing is published and the totals stay as they are.
            if (types == null || types.Length <= 0)
            {
                return;
            }
            // Types are handled one at a time and each touches only its own fields, so their order
            // has no effect, and a repeated type only writes the same values again.
            foreach (CountType the in types)
            {
                switch (the)
                {
                    case CountType.Plan:
                        // For Plan this overwrites anything PlanAddValidate wrote earlier in the
                        // run, including its null update and delete entries and its add-only
                        // planAllCount.
                        int planCount = planAddList.Count + planUpdateList.Count + planDeleteList.Count;
                        planAllCount = planCount;
                        // The list itself is stored, not a copy, so appends made after this still
                        // show through UploadInfos until the field is given a new list.
                        UploadInfos[UploadType.AddPlan] = planAddList;
                        UploadInfos[UploadType.UpdatePlan] = planUpdateList;
                        UploadInfos[UploadType.DeletePlan] = planDeleteList;
                        break;
                    case CountType.Group:
                        // Replaces the add-only groupAllCount and the entries GroupAddValidate may
                        // have written while a leaf type was checked.
                        int groupCount = groupAddList.Count + groupUpdateList.Count + groupDeleteList.Count;
                        groupAllCount = groupCount;
                        UploadInfos[UploadType.AddGroup] = groupAddList;
                        UploadInfos[UploadType.UpdateGroup] = groupUpdateList;
                        UploadInfos[UploadType.DeleteGroup] = groupDeleteList;
                        break;
                    case CountType.Keyword:
                        // Keywords are published only here; no validation method writes their
                        // entries, so on a tab without CountType.Keyword the keyword keys keep
                        // whatever they held before.
                        int keywordCount = keywordAddList.Count + keywordUpdateList.Count + keywordDeleteList.Count;
                        keywordAllCount = keywordCount;
                        UploadInfos[UploadType.AddKeyword] = keywordAddList;
                        UploadInfos[UploadType.UpdateKeyword] = keywordUpdateList;
                        UploadInfos[UploadType.DeleteKeyword] = keywordDeleteList;
                        break;
                    case CountType.Idea:
                        int ideaCount = ideaAddList.Count + ideaUpdateList.Count + ideaDeleteList.Count;
                        ideaAllCount = ideaCount;
                        UploadInfos[UploadType.AddIdea] = ideaAddList;
                        UploadInfos[UploadType.UpdateIdea] = ideaUpdateList;
                        UploadInfos[UploadType.DeleteIdea] = ideaDeleteList;
                        break;
                    case CountType.Sublink:
                        int sublinkCount = sublinkAddList.Count + sublinkUpdateList.Count + sublinkDeleteList.Count;
                        sublinkAllCount = sublinkCount;
                        UploadInfos[UploadType.AddSublink] = sublinkAddList;
                        UploadInfos[UploadType.UpdateSublink] = sublinkUpdateList;
                        UploadInfos[UploadType.DeleteSublink] = sublinkDeleteList;
                        break;
                    case CountType.Phone:
                        int phoneCount = phoneAddList.Count + phoneUpdateList.Count + phoneDeleteList.Count;
                        phoneAllCount = phoneCount;
                        UploadInfos[UploadType.AddPhone] = phoneAddList;
                        UploadInfos[UploadType.UpdatePhone] = phoneUpdateList;
                        UploadInfos[UploadType.DeletePhone] = phoneDeleteList;
                        break;
                    case CountType.App:
                        // The plain app lists go under the AddApp, UpdateApp and DeleteApp keys,
                        // while AdvApp below maps to the Advance-prefixed keys. Each pair has to
                        // match, or uuids would go up as the wrong kind.
                        int appCount = AppAddList.Count + AppUpdateList.Count + AppDeleteList.Count;
                        appAllCount = appCount;
                        UploadInfos[UploadType.AddApp] = AppAddList;
                        UploadInfos[UploadType.UpdateApp] = AppUpdateList;
                        UploadInfos[UploadType.DeleteApp] = AppDeleteList;
                        break;
                    case CountType.Css:
                        int cssCount = cssAddList.Count + cssUpdateList.Count + cssDeleteList.Count;
                        cssAllCount = cssCount;
                        UploadInfos[UploadType.AddCss] = cssAddList;
                        UploadInfos[UploadType.UpdateCss] = cssUpdateList;
                        UploadInfos[UploadType.DeleteCss] = cssDeleteList;
                        break;
                    case CountType.AdvApp:
                        // The advanced app, golden and image-link lists use the Advance-prefixed
                        // UploadType keys, and products use the Products keys.
                        int advAppCount = advAppAddList.Count + advAppUpdateList.Count + advAppDeleteList.Count;
                        advAppAllCount = advAppCount;
                        UploadInfos[UploadType.AddAdvanceApp] = advAppAddList;
                        UploadInfos[UploadType.UpdateAdvanceApp] = advAppUpdateList;
                        UploadInfos[UploadType.DeleteAdvanceApp] = advAppDeleteList;
                        break;
                    case CountType.Golden:
                        int goldenCount = goldenAddList.Count + goldenUpdateList.Count + goldenDeleteList.Count;
                        goldenAllCount = goldenCount;
                        UploadInfos[UploadType.AddAdvanceGolden] = goldenAddList;
                        UploadInfos[UploadType.UpdateAdvanceGolden] = goldenUpdateList;
                        UploadInfos[UploadType.DeleteAdvanceGolden] = goldenDeleteList;
                        break;
                    case CountType.ImgLink:
                        int imgLinkCount = imgLinkAddList.Count + imgLinkUpdateList.Count + imgLinkDeleteList.Count;
                        imgLinkAllCount = imgLinkCount;
                        UploadInfos[UploadType.AddAdvanceImgLink] = imgLinkAddList;
                        UploadInfos[UploadType.UpdateAdvanceImgLink] = imgLinkUpdateList;
                        UploadInfos[UploadType.DeleteAdvanceImgLink] = imgLinkDeleteList;
                        break;
                    case CountType.Products:
                        int productsCount = productsAddList.Count + productsUpdateList.Count + productsDeleteList.Count;
                        productsAllCount = productsCount;
                        UploadInfos[UploadType.AddProducts] = productsAddList;
                        UploadInfos[UploadType.UpdateProducts] = productsUpdateList;
                        UploadInfos[UploadType.DeleteProducts] = productsDeleteList;
                        break;
                    // CountType.None lands here and publishes nothing.
                    default:
                        break;
                }
            }

        }

        /// <summary>
        /// Runs on the worker thread and picks one check by Tab. A tab with no selection returns at
        /// once with nothing published, and the advanced-style tabs also need
        /// ShenmaValidate.IsShowAdv. The plan and group tabs publish many types because their
        /// checks also walk child rows. Leaf tabs publish only their own type, but any plan and
        /// group adds they triggered were already written to UploadInfos by PlanAddValidate and
        /// GroupAddValidate.
        /// </summary>
        void backWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            DataType type = Tab;
            switch (type)
            {
                case DataType.Account:
                    // The account tab checks the account row, then walks every plan in
                    // SelectPlanUuids with all their children, and publishes every type itself.
                    CheckByAccountTab();
                    break;
                case DataType.Plan:
                    // With an empty selection, no list or counter is touched, so the completed
                    // handler shows the values the fields already held, zero on a fresh control.
                    if (SelectedData.Uuids == null || SelectedData.Count <= 0)
                    {
                        return;
                    }
                    // PlanCheck first resets the plan lists and the failed-plan set, then checks
                    // each selected plan and, for plans not tagged Delete, all of their child
                    // rows.
                    PlanCheck(SelectedData.Uuids);
                    // Every type is published, since the plan walk fills the group, keyword, idea,
                    // sublink, phone, app and advanced lists through its child checks.
                    SetResultToUploadDic(CountType.Plan, CountType.Group, CountType.Keyword, CountType.Idea,
                        CountType.Sublink, CountType.Phone, CountType.App, CountType.Css, CountType.AdvApp, CountType.Golden, CountType.ImgLink, CountType.Products);
                    break;

                case DataType.Group:
                    if (SelectedData.Uuids == null || SelectedData.Count <= 0)
                    {
                        return;
                    }
                    // GroupCheck appends to the group lists and may queue parent plans through
                    // PlanAddValidate. Plan is left out of this call, so the plan entries in
                    // UploadInfos are the ones PlanAddValidate wrote, with null update and delete
                    // lists.
                    GroupCheck(SelectedData.Uuids);
                    SetResultToUploadDic(CountType.Group, CountType.Keyword, CountType.Idea,
                        CountType.Sublink, CountType.Phone, CountType.App, CountType.Css, CountType.AdvApp, CountType.Golden, CountType.ImgLink, CountType.Products);
                    break;

                case DataType.Keyword:
                    if (SelectedData.Uuids == null || SelectedData.Uuids.Count <= 0)
                    {
                        return;
                    }
                    // Only keyword entries are published here. A new keyword can also queue its
                    // parent plan and group as adds, which PlanAddValidate and GroupAddValidate
                    // publish themselves.
                    KeywordCheck(SelectedData.Uuids);
                    SetResultToUploadDic(CountType.Keyword);
                    break;

                case DataType.Idea:
                    if (SelectedData.Uuids == null || SelectedData.Uuids.Count <= 0)
                    {
                        return;
                    }
                    // Same shape as the keyword tab: ideas are published here, and new parents are
                    // published by the validation methods.
                    IdeaCheck(SelectedData.Uuids);
                    SetResultToUploadDic(CountType.Idea);
                    break;

                case DataType.Sublink:
                    if (SelectedData.Uuids == null || SelectedData.Uuids.Count <= 0)
                    {
                        return;
                    }
                    SublinkCheck(SelectedData.Uuids);
                    SetResultToUploadDic(CountType.Sublink);
                    break;

                case DataType.Phone:
                    if (SelectedData.Uuids == null || SelectedData.Uuids.Count <= 0)
                    {
                        return;
                    }
                    PhoneCheck(SelectedData.Uuids);
                    SetResultToUploadDic(CountType.Phone);
                    break;

                case DataType.App:
                    if (SelectedData.Uuids == null || SelectedData.Uuids.Count <= 0)
                    {
                        return;
                    }
                    AppCheck(SelectedData.Uuids);
                    SetResultToUploadDic(CountType.App);
                    break;
                #region 高级创意检查

                case DataType.Css:
                    // The advanced-style tabs do nothing unless ShenmaValidate.IsShowAdv is on,
                    // the same flag that decides whether their display rows exist.
                    if (!ShenmaValidate.IsShowAdv || SelectedData.Uuids == null || SelectedData.Uuids.Count <= 0)
                    {
                        return;
                    }
                    CssCheck(SelectedData.Uuids);
                    SetResultToUploadDic(CountType.Css);
                    break;
                case DataType.AdvanceApp:
                    if (!ShenmaValidate.IsShowAdv || SelectedData.Uuids == null || SelectedData.Uuids.Count <= 0)
                    {
                        return;
                    }
                    AdvAppCheck(SelectedData.Uuids);
                    SetResultToUploadDic(CountType.AdvApp);
                    break;
                case DataType.Golden:
                    if (!ShenmaValidate.IsShowAdv || SelectedData.Uuids == null || SelectedData.Uuids.Count <= 0)
                    {
                        return;
                    }
                    GoldenCheck(SelectedData.Uuids);
                    SetResultToUploadDic(CountType.Golden);
                    break;
                case DataType.ImgLink:
                    if (!ShenmaValidate.IsShowAdv || SelectedData.Uuids == null || SelectedData.Uuids.Count <= 0)
                    {
                        return;
                    }
                    ImgLinkCheck(SelectedData.Uuids);
                    SetResultToUploadDic(CountType.ImgLink);
                    break;
                case DataType.Products:
                    if (!ShenmaValidate.IsShowAdv || SelectedData.Uuids == null || SelectedData.Uuids.Count <= 0)
                    {
                        return;
                    }
                    ProductsCheck(SelectedData.Uuids);
                    SetResultToUploadDic(CountType.Products);
                    break;
                    #endregion
            }
        }

        /// <summary>
        /// 计划新增检查
        /// </summary>
        /// <param name="planuuid"></param>
        private void PlanAddValidate(string planuuid)
        {
            // An empty uuid returns before any query, leaving the counters and UploadInfos as they
            // were.
            if (string.IsNullOrEmpty(planuuid))
            {
                return;
            }
            // Each call adds to the plan error count and the failed-plan set of this run, then
            // overwrites the plan entries in UploadInfos with the plans queued so far.
            SqlWhere aSqlWhere = new SqlWhere();
            aSqlWhere.ColumnName = EPlan.Planuuid.ToString();
            aSqlWhere.Search = SearchSign.Equal;
            aSqlWhere.Value = planuuid;
            aSqlWhere.Connection = ConnectionSign.And;
            // The read asks only for the uuid, LocalState and Tag columns of the one plan. Only
            // the first match is used, and when no plan is found no list or counter changes,
            // though the UploadInfos entries below are still written.
            List<VPlan> planList = BPlan.GetList(aDBKey, new List<SqlWhere>() { aSqlWhere }, null, null, null, EPlan.Planuuid, EPlan.LocalState, EPlan.Tag);
            if (planList != null && planList.Count > 0)
            {
                VPlan aVPlan = planList[0];
                // Plans tagged Update, Delete or Static are left alone here: only a pending add
                // has to succeed before new children under it can be added.
                if (aVPlan.Tag == OnlineType.Add)
                {
                    //状态本地，且本地状态为0，可以添加进操作队列然后新建计划
                    if (aVPlan.LocalState == 0)
                    {
                        // A clean new plan is queued for adding. Callers run this once per plan
                        // per check method through planCheckList, which keeps duplicates out of
                        // planAddList.
                        planAddList.Add(planuuid);
                    }
                    else//本地状态不为0，有错误
                    {
                        long tempUuid = 0;
                        // The dictionary serves as a set and the value 0 is never read. Testing
                        // first avoids the ArgumentException that Add throws on a key already
                        // present.
                        if (!DicAddedPlanErrorUuids.TryGetValue(planuuid, out tempUuid))
                        {
                            DicAddedPlanErrorUuids.Add(planuuid, 0);
                        }
                        // A plan with an error is counted and reported each time this runs for it;
                        // the caller's planCheckList keeps that to once per check method.
                        planErrorCount++;
                        errorMsg.Add(new ErrorMessageInfo() { ErrorCode = aVPlan.LocalState, ItemName = aVPlan.PlanName, ItemType = DataType.Plan, ErrorMsg = Error.ShenmaError.ShenmaHeaderError.GetErrorMessage(aVPlan.LocalState.ToString()) });
                    }
                }
            }
            // Example: two earlier calls queued plans A and B, and this call finds plan C with an
            // error. planAllCount becomes 2 and the AddPlan key holds the list with A and B.
            planAllCount = planAddList.Count;
            UploadInfos[UploadType.AddPlan] = planAddList;
            // Null rather than empty lists mark that no plan updates or deletes are queued on this
            // path. A later SetResultToUploadDic call with CountType.Plan would replace them with
            // the real lists.
            UploadInfos[UploadType.UpdatePlan] = null;
            UploadInfos[UploadType.DeletePlan] = null;
        }

        /// <summary>
        /// 部分上传单元的校验
        /// </summary>
        /// <param name="groupuuid"></param>
        private void GroupAddValidate(string groupuuid)
        {
            // An empty uuid returns before any query, and UploadInfos is left as it was.
            if (string.IsNullOrEmpty(groupuuid))
            {
                return;
            }
            // Adds to the group error count and the failed-group set of this run, in the same way
            // as PlanAddValidate.
            SqlWhere aSqlWhere = new SqlWhere();
            aSqlWhere.ColumnName = EGroup.Groupuuid.ToString();
            aSqlWhere.Search = SearchSign.Equal;
            aSqlWhere.Value = groupuuid;
            aSqlWhere.Connection = ConnectionSign.And;
            // The Planuuid column is read as well, because a clean new group may only be queued
            // when its plan's add did not fail.
            List<VGroup> groupList = BGroup.GetList(aDBKey, new List<SqlWhere>() { aSqlWhere }, null, null, null, EGroup.Planuuid, EGroup.Groupuuid, EGroup.LocalState, EGroup.Tag);
            if (groupList != null && groupList.Count > 0)
            {
                VGroup aVGroup = groupList[0];
                if (aVGroup.Tag == OnlineType.Add)
                {//状态本地，且本地状态为0，可以添加进操作队列然后新建单元
                    if (aVGroup.LocalState == 0)
                    {
                        // This relies on the failed-plan set being up to date. The leaf checks
                        // call PlanAddValidate for the row's plan just before calling this for its
                        // group, so a plan that failed in the same row is already in the set.
                        long tempuuid = 0;
                        //如果所属计划新增却没有成功
                        if (DicAddedPlanErrorUuids.TryGetValue(aVGroup.Planuuid, out tempuuid))
                        {
                            // The group fails through its plan: it is counted and put in the
                            // failed-group set, so its own new children are refused too. No
                            // errorMsg line is added, since the group itself has no error code.
                            groupErrorCount++;

                            long tempGroupUuid = 0;
                            if (!DicAddedGroupErrorUuids.TryGetValue(groupuuid, out tempGroupUuid))
                            {
                                DicAddedGroupErrorUuids.Add(groupuuid, 0);
                            }
                        }
                        else
                        {
                            // Queued for adding. groupCheckList in the caller keeps a group from
                            // being queued twice within one check method.
                            groupAddList.Add(groupuuid);
                        }
                    }
                    else
                    {
                        // The group's own error: counted, marked as a failed add so its new
                        // children are refused, and reported with its code.
                        groupErrorCount++;
                        long tempGroupUuid = 0;
                        if (!DicAddedGroupErrorUuids.TryGetValue(groupuuid, out tempGroupUuid))
                        {
                            DicAddedGroupErrorUuids.Add(groupuuid, 0);
                        }

                        //处理单元版位添加的报错信息.
                        errorMsg.Add(new ErrorMessageInfo() { ErrorCode = aVGroup.LocalState, ItemName = aVGroup.GroupName, ItemType = DataType.Group, ErrorMsg = Error.ShenmaError.ShenmaHeaderError.GetErrorMessage(aVGroup.LocalState.ToString()) });
                    }
                }
            }
            // Published the same way as in PlanAddValidate: groupAllCount and the AddGroup key
            // reflect every group queued so far in this run, and group updates and deletes are set
            // to null.
            groupAllCount = groupAddList.Count;
            UploadInfos[UploadType.AddGroup] = groupAddList;
            UploadInfos[UploadType.UpdateGroup] = null;
            UploadInfos[UploadType.DeleteGroup] = null;
        }

        /// <summary>
        /// 计划检查
        /// </summary>
        /// <param name="vPlanUuids"></param>
        private void PlanCheck(List<string> vPlanUuids)
        {
            // Starts a plan walk from empty plan lists and an empty failed-plan set. Lists and
            // counters of other types are not reset here; the account tab resets them first
            // through VariableInit.
            planErrorCount = 0;
            planAddList = new List<string>();
            planUpdateList = new List<string>();
            planDeleteList = new List<string>();
            DicAddedPlanErrorUuids.Clear();
            // A null or empty input still leaves the fresh, empty plan lists in place, so a later
            // publish sees zero plans.
            if (vPlanUuids == null || vPlanUuids.Count <= 0)
            {
                return;
            }
            // The uuid count, not the pass count, becomes the bar maximum, because this walk
            // reports one step per plan row.
            int uuidCount = vPlanUuids.Count;

            // The loop below makes count passes, each taking the uuids MyTools.GetPerRangeItem
            // returns for pass i with size 100, so one IN query covers a slice of plans instead of
            // one query per plan.
            int count = MyTools.GetForTimes(vPlanUuids, 100);
            //加载进度条
            ThreadContext.InvokeOnCheck(() =>
            {
                UploadCheckingProgress.Maximum = uuidCount;
                UploadCheckingProgress.Value = 0;
            }, UploadCheckingProgress);
            for (int i = 0; i < count; i++)
            {
                List<string> listUuids = MyTools.GetPerRangeItem(vPlanUuids, i, 100);
                SqlWhere planWhere = new SqlWhere();
                planWhere.ColumnName = EPlan.Planuuid.ToString();
                // An IN condition with the slice as an array matches every plan of the slice in
                // one read.
                planWhere.Search = SearchSign.In;
                planWhere.Value = listUuids.ToArray();
                planWhere.Connection = ConnectionSign.And;

                // The rows are read first and checked once the plan read is closed: a child check that
                // makes its table on first use (e.g. an advanced-idea table) cannot write it while a read is open.
                foreach (VPlan planRow in BPlan.GetList(aDBKey, new List<SqlWhere>() { planWhere }, null, null, null, EPlan.Planuuid, EPlan.PlanName, EPlan.LocalState, EPlan.Tag))
                {
                    // Only plans found in the store produce rows. A selected uuid with no matching
                    // row reports no step, so the bar can stop short of its maximum.
                    string uuid = planRow.Planuuid;
                    string planName = planRow.PlanName;
                    // The tag is read as the stored value (Shenma_Plan.Tag is a SMALLINT).
                    long local = planRow.LocalState;
                    OnlineType tag = planRow.Tag;
                    // A plan with its own error is not queued, and its children are neither
                    // checked nor counted on this path.
                    if (local != 0)
                    //预算&&其他计划级别本地有错误
                    {
                        // Only a failed add goes into the failed-plan set, because only a plan
                        // that was never created leaves its new children with no parent to attach
                        // to. Those children are later counted as errors instead of being queued.
                        if (tag == OnlineType.Add)
                        {
                            long aa = 0;
                            if (!DicAddedPlanErrorUuids.TryGetValue(uuid, out aa))
                            {
                                DicAddedPlanErrorUuids.Add(uuid, 0);
                            }
                        }
                        planErrorCount++;
                        errorMsg.Add(new ErrorMessageInfo() { ErrorCode = local, ItemName = planName, ItemType = DataType.Plan, ErrorMsg = Error.ShenmaError.ShenmaHeaderError.GetErrorMessage(local.ToString()) });
                        // One step per plan row, on the error path as well, so the bar still
                        // matches the rows read.
                        backWorker.ReportProgress(1);
                    }
                    else//检查
                    {
                        // Children of a plan tagged for deletion are not checked, counted or
                        // queued. For any other tag, Static included, each child type is checked
                        // by this plan's uuid.
                        if (tag != OnlineType.Delete)
                        {
                            #region 单元检查
                            // Groups come first. The keyword, idea and sublink by-plan checks and
                            // the by-parent checks after them skip rows under groups that this
                            // call put in groupDeleteList, and refuse adds under groups it put in
                            // the failed-group set.
                            GroupCheckByPlanUid(uuid);
                            #endregion

                            #region 关键词检查
                            // Keyword adds under a group that failed to add are counted as keyword
                            // errors, not queued.
                            KeywordCheckByPlanUid(uuid);
                            #endregion

                            #region 创意检查
                            IdeaCheckByPlanUid(uuid);
                            #endregion

                            #region 子链检查
                            SublinkCheckByPlanUid(uuid);
                            #endregion

                            #region 电话检查
                            // Only the plan uuid is passed, so the group argument defaults to
                            // empty and the phone query filters by plan and tag alone.
                            phoneCheckByParentUid(uuid);
                            #endregion

                            #region app检查
                            AppCheckByParentUid(uuid);
                            #endregion

                            #region 高级创意-图文强
                            // The advanced checks run whether or not ShenmaValidate.IsShowAdv is
                            // on; their lists are filled either way, though their counts are shown
                            // only when the flag is on.
                            CssCheckByParentUid(uuid);
                            #endregion
                            #region 高级创意-APP推广
                            AdvAppCheckByParentUid(uuid);
                            #endregion
                            #region 高级创意-黄金地带
                            GoldenCheckByParentUid(uuid);
                            #endregion

                            #region 高级创意-图文双子链
                            ImgLinkCheckByParentUid(uuid);
                            #endregion

                            #region 高级创意-其他
                            ProductsCheckByParentUid(uuid);
                            #endregion

                        }
                        // The plan is queued only after its children are checked. A Static plan
                        // matches no case and is queued nowhere, while its changed children are
                        // still queued above.
                        switch (tag)
                        {
                            case OnlineType.Add:
                                planAddList.Add(uuid);
                                break;
                            case OnlineType.Update:
                                planUpdateList.Add(uuid);
                                break;
                            case OnlineType.Delete:
                                planDeleteList.Add(uuid);
                                break;
                            default:
                                break;
                        }
                        // One step per clean plan, matching the per-plan Maximum set before the
                        // loop.
                        backWorker.ReportProgress(1);
                    }
                }

            }
        }

        /// <summary>
        /// 单元检查
        /// </summary>
        /// <param name="vGroupUuids">单元集合</param>
        private void GroupCheck(List<string> vGroupUuids)
        {
            // A null or empty selection returns before the progress bar or any list is touched.
            if (vGroupUuids == null || vGroupUuids.Count <= 0)
            {
                return;
            }

            // As in PlanCheck, the bar counts rows, so its maximum is the number of selected
            // groups.
            int uuidCount = vGroupUuids.Count;

            // Slices of 500 group uuids per IN query, against 100 plans per query in PlanCheck.
            int count = MyTools.GetForTimes(vGroupUuids, 500);
            //加载进度条
            ThreadContext.InvokeOnCheck(() =>
            {
                UploadCheckingProgress.Maximum = uuidCount;
                UploadCheckingProgress.Value = 0;

            }, this);
            // A fresh list for this run, so each distinct parent plan is validated once across all
            // passes and groups.
            planCheckList = new List<string>();
            for (int i = 0; i < count; i++)
            {
                List<string> listUuids = MyTools.GetPerRangeItem(vGroupUuids, i, 500);
                SqlWhere groupWhere = new SqlWhere();
                groupWhere.Connection = ConnectionSign.And;
                groupWhere.Search = SearchSign.In;
                groupWhere.ColumnName = EGroup.Groupuuid.ToString();
                groupWhere.Value = listUuids.ToArray();

                // The rows are read first and checked once the group read is closed: a child check that
                // makes its table on first use (e.g. an advanced-idea table) cannot write it while a read is open.
                foreach (VGroup groupRow in BGroup.GetList(aDBKey, new List<SqlWhere>() { groupWhere }, null, null, null, EGroup.Groupuuid, EGroup.Planuuid, EGroup.LocalState, EGroup.Tag, EGroup.GroupName))
                {
                    string planuuid = groupRow.Planuuid;
                    string uuid = groupRow.Groupuuid;
                    string groupname = groupRow.GroupName;
                    long local = groupRow.LocalState;
                    OnlineType tag = groupRow.Tag;
                    // A group with its own error is not queued and its children are not checked.
                    if (local != 0)//本地有错误
                    {
                        groupErrorCount++;
                        // A group that failed as an add goes into the failed-group set, so any
                        // later check in this run that meets its children refuses their adds.
                        if (tag == OnlineType.Add)
                        {
                            long aa = 0;
                            if (!DicAddedGroupErrorUuids.TryGetValue(uuid, out aa))
                            {
                                DicAddedGroupErrorUuids.Add(uuid, 0);
                            }
                        }
                        errorMsg.Add(new ErrorMessageInfo() { ErrorCode = local, ItemName = groupname, ItemType = DataType.Group, ErrorMsg = Error.ShenmaError.ShenmaHeaderError.GetErrorMessage(local.ToString()) });
                        backWorker.ReportProgress(1);
                    }
                    else
                    {
                        //避免转换新增错误还是会被转换的问题
                        if (tag == OnlineType.Add)
                        {
                            // A new group needs its plan validated first. PlanAddValidate either
                            // queues the plan's add or puts the plan in the failed-plan set, which
                            // the switch below reads. An empty plan uuid skips the validation.
                            if (!string.IsNullOrEmpty(planuuid))
                            {
                                // Contains is a linear scan of the list, so each group costs time
                                // in proportion to the number of distinct plans seen so far.
                                if (!planCheckList.Contains(planuuid))
                                {
                                    PlanAddValidate(planuuid);
                                    planCheckList.Add(planuuid);
                                }
                            }
                        }
                        // The same child walk as in PlanCheck, keyed by this group. The by-parent
                        // checks get an empty plan uuid, so only the group condition and the tag
                        // filter apply.
                        if (tag != OnlineType.Delete)
                        {
                            #region 关键词检查
                            // The keyword, idea and sublink by-group checks do not consult
                            // groupDeleteList; a group tagged Delete never reaches this branch.
                            KeywordCheckByGroupUid(uuid);
                            #endregion

                            #region 创意检查
                            IdeaCheckByGroupUid(uuid);
                            #endregion

                            #region 子链检查
                            SublinkCheckByGroupUid(uuid);
                            #endregion

                            #region 电话检查
                            // The empty first argument drops the plan condition, so phones are
                            // matched by this group and the tag filter only.
                            phoneCheckByParentUid("", uuid);
                            #endregion

                            #region app检查
                            AppCheckByParentUid("", uuid);
                            #endregion

                            #region 高级创意-图文强
                            CssCheckByParentUid("", uuid);
                            #endregion
                            #region 高级创意-APP推广
                            AdvAppCheckByParentUid("", uuid);
                            #endregion

                            #region 高级创意-黄金地带
                            GoldenCheckByParentUid("", uuid);
                            #endregion

                            #region 高级创意-图文双子链
                            ImgLinkCheckByParentUid("", uuid);
                            #endregion

                            #region 高级创意-其他
                            ProductsCheckByParentUid("", uuid);
                            #endregion
                        }
                        switch (tag)
                        {
                            case OnlineType.Add:
                                // Read after PlanAddValidate has run above, so a plan whose add
                                // fails in this very iteration already blocks this group.
                                long tempUuid = 0;
                                //如果所属计划新增却没有成功
                                if (DicAddedPlanErrorUuids.TryGetValue(planuuid, out tempUuid))
                                {
                                    // Counted as a group error and marked failed, with no errorMsg
                                    // line. Its new children were already refused during the child
                                    // walk above, through their own plan uuid.
                                    groupErrorCount++;
                                    long tempGroupUuid = 0;
                                    if (!DicAddedGroupErrorUuids.TryGetValue(uuid, out tempGroupUuid))
                                    {
                                        DicAddedGroupErrorUuids.Add(uuid, 0);
                                    }
                                }
                                else
                                {
                                    groupAddList.Add(uuid);
                                }
                                break;
                            case OnlineType.Update:
                                groupUpdateList.Add(uuid);
                                break;
                            case OnlineType.Delete:
                                groupDeleteList.Add(uuid);
                                break;
                            default:
                                break;
                        }
                        // One step per clean group, matching the Maximum of uuidCount.
                        backWorker.ReportProgress(1);
                    }
                }
            }
        }

        /// <summary>
        /// 关键词检查
        /// </summary>
        /// <param name="vKeywords">关键词集合</param>
        private void KeywordCheck(List<string> vKeywords)
        {
            // A null or empty selection returns before the progress bar or any list is touched.
            if (vKeywords == null || vKeywords.Count <= 0)
            {
                return;
            }
            // The same list object under another name, not a copy.
            List<string> tempKeywords = vKeywords;
            // Slices of 1000 keyword uuids per IN query; the bar below counts these passes, not
            // keywords.
            int count = MyTools.GetForTimes(tempKeywords, 1000);

            //加载进度条
            ThreadContext.InvokeOnCheck(() =>
            {
                // Maximum is the pass count because this check reports one step after each pass
                // instead of one per row.
                UploadCheckingProgress.Maximum = count;
                UploadCheckingProgress.Value = 0;

            }, UploadCheckingProgress);
            // Both dedupe lists start empty, so each parent plan and group is validated once for
            // this whole keyword run.
            planCheckList = new List<string>();
            groupCheckList = new List<string>();
            for (int i = 0; i < count; i++)
            {
                List<string> listUuids = MyTools.GetPerRangeItem(tempKeywords, i, 1000);
                SqlWhere whereOuter = new SqlWhere();
                whereOuter.Connection = ConnectionSign.And;
                whereOuter.Search = SearchSign.In;
                whereOuter.ColumnName = EKeyWord.KeyWorduuid.ToString();
                whereOuter.Value = listUuids.ToArray();

                // The callback runs inside GetDataReader, so the shared counters and lists are
                // updated on the worker thread before the pass's progress step is reported.
                BKeyWord.GetDataReader(aDBKey, new List<SqlWhere>() { whereOuter }, null, null, null,
                    new IDbDataReaderCallBack(reader =>
                        {
                            // A null reader reads no rows; the pass's progress step is still
                            // reported after the call returns.
                            if (reader != null)
                            {
                                while (reader.Read())
                                {
                                    // ToString on a DBNull column gives an empty string, so a
                                    // keyword without a plan or group uuid skips that parent's
                                    // validation below.
                                    string planuuid = reader[EKeyWord.Planuuid.ToString()].ToString();
                                    string groupuuid = reader[EKeyWord.Groupuuid.ToString()].ToString();
                                    string keyuuid = reader[EKeyWord.KeyWorduuid.ToString()].ToString();
                                    string keyname = reader[EKeyWord.KeyWord.ToString()].ToString();
                                    // A boxed value unboxes only to its own type, so LocalState
                                    // must come back as a boxed Int64. The tag is unboxed to long
                                    // first and then converted to OnlineType, since unboxing
                                    // straight to an enum requires the enum's underlying type to
                                    // match the boxed type.
                                    long local = (long)reader[EKeyWord.LocalState.ToString()];
                                    OnlineType tag = (OnlineType)(long)reader[EKeyWord.Tag.ToString()];

                                    // Parent validation runs for every new keyword, even one with
                                    // its own error, and before the error test, so a keyword row
                                    // alone can queue its plan and group or mark them failed.
                                    if (tag == OnlineType.Add)
                                    {
                                        //计划的校验
                                        if (!string.IsNullOrEmpty(planuuid))
                                        {
                                            // The plan is checked before the group because
                                            // GroupAddValidate reads the failed-plan set that
                                            // PlanAddValidate fills.
                                            if (!planCheckList.Contains(planuuid))
                                            {
                                                PlanAddValidate(planuuid);
                                                planCheckList.Add(planuuid);
                                            }
                                        }
                                        //单元的校验
                                        if (!string.IsNullOrEmpty(groupuuid))
                                        {
                                            if (!groupCheckList.Contains(groupuuid))
                                            {
                                                // Example: keyword K tagged Add under new plan P
                                                // with LocalState 0 and new group G with LocalState
                                                // 5. P is queued for adding, G goes into the
                                                // failed-group set with an error line, and K falls
                                                // to the group test below and is counted as a
                                                // keyword error.
                                                GroupAddValidate(groupuuid);
                                                groupCheckList.Add(groupuuid);
                                            }
                                        }
                                    }

                                    // A keyword with its own error is counted and reported
                                    // whatever its tag, and none of its lists receive it.
                                    if (local != 0)//本地有错误
                                    {
                                        keywordErrorCount++;
                                        errorMsg.Add(new ErrorMessageInfo() { ErrorCode = local, ItemName = keyname, ItemType = DataType.Keyword, ErrorMsg = Error.ShenmaError.ShenmaHeaderError.GetErrorMessage(local.ToString()) });
                                    }
                                    else
                                    {
                                        switch (tag)
                                        {
                                            // An add is refused when its plan or group failed to
                                            // add. The plan test comes first, so a refused keyword
                                            // is counted once even when both parents failed.
                                            case OnlineType.Add:
                                                long tempPlanUuid = 0;
                                                long tempGroupUuid = 0;
                                                //如果所属计划新增却没有成功
                                                if (DicAddedPlanErrorUuids.TryGetValue(planuuid, out tempPlanUuid))
                                                {
                                                    keywordErrorCount++;
                                                }
                                                else if (DicAddedGroupErrorUuids.TryGetValue(groupuuid, out tempGroupUuid))
                                                {
                                                    keywordErrorCount++;
                                                }
                                                else
                                                {
                                                    // Queued for adding only when neither parent is in a
                                                    // failed set.
                                                    keywordAddList.Add(keyuuid);
                                                }
                                                break;
                                            case OnlineType.Update:
                                                keywordUpdateList.Add(keyuuid);
                                                break;
                                            case OnlineType.Delete:
                                                keywordDeleteList.Add(keyuuid);
                                                break;
                                            // Static keywords match no case and are neither queued
                                            // nor counted.
                                            default:
                                                break;
                                        }
                                    }
                                }
                            }
                        }
                    ),
                    EKeyWord.KeyWorduuid,
                    EKeyWord.Planuuid,
                    EKeyWord.Groupuuid,
                    EKeyWord.LocalState,
                    EKeyWord.Tag,
                    EKeyWord.KeyWord);
                // One progress step per pass, after the whole slice has been read and sorted.
                backWorker.ReportProgress(1);
            }

        }

        /// <summary>
        /// 创意检查
        /// </summary>
        /// <param name="vIdeas">创意集合</param>
        private void IdeaCheck(List<string> vIdeas)
        {
            // A null or empty selection returns at once. Otherwise ideas are sorted like keywords,
            // with Title as the name in error lines.
            if (vIdeas == null || vIdeas.Count <= 0)
            {
                return;
            }
            List<string> tempIdeas = vIdeas;
            // Slices of 1000 idea uuids per IN query, and the progress bar counts passes.
            int count = MyTools.GetForTimes(tempIdeas, 1000);

            //加载进度条
            ThreadContext.InvokeOnCheck(() =>
            {
                UploadCheckingProgress.Maximum = count;
                UploadCheckingProgress.Value = 0;

            }, UploadCheckingProgress);
            // Fresh dedupe lists, so each new parent is validated once per idea run.
            planCheckList = new List<string>();
            groupCheckList = new List<string>();
            for (int i = 0; i < count; i++)
            {
                List<string> listUuids = MyTools.GetPerRangeItem(tempIdeas, i, 1000);
                SqlWhere whereOuter = new SqlWhere();
                whereOuter.Connection = ConnectionSign.And;
                whereOuter.Search = SearchSign.In;
                whereOuter.ColumnName = EIdea.Ideauuid.ToString();
                whereOuter.Value = listUuids.ToArray();

                // One IN query on Ideauuid per pass. The callback handles every row of the slice
                // before the pass's progress step.
                BIdea.GetDataReader(aDBKey, new List<SqlWhere>() { whereOuter }, null, null, null,
                    new IDbDataReaderCallBack(reader =>
                        {
                            if (reader != null)
                            {
                                while (reader.Read())
                                {
                                    // DBNull plan or group columns become empty strings here,
                                    // which skips validation of that parent.
                                    string planuuid = reader[EIdea.Planuuid.ToString()].ToString();
                                    string groupuuid = reader[EIdea.Groupuuid.ToString()].ToString();
                                    string creativeid = reader[EIdea.Ideauuid.ToString()].ToString();
                                    string title = reader[EIdea.Title.ToString()].ToString();
                                    long local = (long)reader[EIdea.LocalState.ToString()];
                                    // Unboxed to long before the conversion, as in KeywordCheck,
                                    // so the stored tag has to be an Int64 value.
                                    OnlineType tag = (OnlineType)(long)reader[EIdea.Tag.ToString()];

                                    // New ideas validate their plan, then their group, before
                                    // their own error is looked at, so a parent can be queued or
                                    // failed by an idea that is itself in error.
                                    if (tag == OnlineType.Add)
                                    {
                                        //计划的校验
                                        if (!string.IsNullOrEmpty(planuuid))
                                        {
                                            if (!planCheckList.Contains(planuuid))
                                            {
                                                PlanAddValidate(planuuid);
                                                planCheckList.Add(planuuid);
                                            }
                                        }
                                        //单元的校验
                                        if (!string.IsNullOrEmpty(groupuuid))
                                        {
                                            if (!groupCheckList.Contains(groupuuid))
                                            {
                                                GroupAddValidate(groupuuid);
                                                groupCheckList.Add(groupuuid);
                                            }
                                        }
                                    }

                                    // The idea's own error: counted and reported with its Title,
                                    // and none of its lists receive it.
                                    if (local != 0)//本地有错误
                                    {
                                        ideaErrorCount++;
                                        errorMsg.Add(new ErrorMessageInfo() { ErrorCode = local, ItemName = title, ItemType = DataType.Idea, ErrorMsg = Error.ShenmaError.ShenmaHeaderError.GetErrorMessage(local.ToString()) });
                                    }
                                    else
                                    {
                                        switch (tag)
                                        {
                                            // A new idea is refused when its plan or group failed
                                            // to add, and counted once even when both did.
                                            case OnlineType.Add:
                                                long tempPlanUuid = 0;
                                                long tempGroupUuid = 0;
                                                //如果所属计划新增却没有成功
                                                if (DicAddedPlanErrorUuids.TryGetValue(planuuid, out tempPlanUuid))
                                                {
                                                    ideaErrorCount++;
                                                }
                                                else if (DicAddedGroupErrorUuids.TryGetValue(groupuuid, out tempGroupUuid))
                                                {
                                                    ideaErrorCount++;
                                                }
                                                else
                                                {
                                                    // Queued only when both parents are clear.
                                                    ideaAddList.Add(creativeid);
                                                }
                                                break;
                                            case OnlineType.Update:
                                                ideaUpdateList.Add(creativeid);
                                                break;
                                            case OnlineType.Delete:
                                                ideaDeleteList.Add(creativeid);
                                                break;
                                            default:
                                                break;
                                        }
                                    }
                                }
                            }
                        }
                    ),
                    EIdea.Ideauuid,
                    EIdea.Planuuid,
                    EIdea.Groupuuid,
                    EIdea.LocalState,
                    EIdea.Tag,
                    EIdea.Title
               );
                // One progress step per pass of up to 1000 ideas.
                backWorker.ReportProgress(1);
            }

        }

        /// <summary>
        /// 子链检查
        /// </summary>
        /// <param name="vAllUuids">子链集合</param>
        private void SublinkCheck(List<string> vAllUuids)
        {
            // A null or empty selection returns at once. Sublinks are sorted like keywords, with
            // Description1 as the name in error lines.
            if (vAllUuids == null || vAllUuids.Count <= 0)
            {
                return;
            }
            List<string> tempAllUuids = vAllUuids;
            // Slices of 1000 sublink uuids. This check passes the control itself rather than the
            // bar to ThreadContext when setting progress.
            int count = MyTools.GetForTimes(tempAllUuids, 1000);

            //加载进度条
            ThreadContext.InvokeOnCheck(() =>
            {
                UploadCheckingProgress.Maximum = count;
                UploadCheckingProgress.Value = 0;
            }, this);
            // Fresh dedupe lists for this run.
            planCheckList = new List<string>();
            groupCheckList = new List<string>();
            for (int i = 0; i < count; i++)
            {
                List<string> listUuids = MyTools.GetPerRangeItem(tempAllUuids, i, 1000);
                SqlWhere whereOuter = new SqlWhere();
                whereOuter.Connection = ConnectionSign.And;
                whereOuter.Search = SearchSign.In;
                whereOuter.ColumnName = ESublink.Sublinkuuid.ToString();
                whereOuter.Value = listUuids.ToArray();

                // One IN query on Sublinkuuid per pass, read through the callback below.
                BSublink.GetDataReader(aDBKey, new List<SqlWhere>() { whereOuter }, null, null, null,
                new IDbDataReaderCallBack(reader =>
                        {
                            if (reader != null)
                            {
                                while (reader.Read())
                                {
                                    // DBNull parent uuids become empty strings and skip
                                    // validation.
                                    string planuuid = reader[ESublink.Planuuid.ToString()].ToString();
                                    string groupuuid = reader[ESublink.Groupuuid.ToString()].ToString();
                                    string sublinkid = reader[ESublink.Sublinkuuid.ToString()].ToString();
                                    string content = reader[ESublink.Description1.ToString()].ToString();
                                    long local = (long)reader[ESublink.LocalState.ToString()];
                                    // The same unbox to long, then conversion to OnlineType, as in
                                    // the other checks.
                                    OnlineType tag = (OnlineType)(long)reader[ESublink.Tag.ToString()];

                                    // Parent validation comes before the error test, plan first,
                                    // so the failed-plan set is current when the group is
                                    // validated.
                                    if (tag == OnlineType.Add)
                                    {
                                        //计划的校验
                                        if (!string.IsNullOrEmpty(planuuid))
                                        {
                                            if (!planCheckList.Contains(planuuid))
                                            {
                                                PlanAddValidate(planuuid);
                                                planCheckList.Add(planuuid);
                                            }
                                        }
                                        //单元的校验
                                        if (!string.IsNullOrEmpty(groupuuid))
                                        {
                                            if (!groupCheckList.Contains(groupuuid))
                                            {
                                                GroupAddValidate(groupuuid);
                                                groupCheckList.Add(groupuuid);
                                            }
                                        }
                                    }

                                    // The sublink's own error is reported with its Description1
                                    // text as the item name.
                                    if (local != 0)//本地有错误
                                    {
                                        sublinkErrorCount++;
                                        errorMsg.Add(new ErrorMessageInfo() { ErrorCode = local, ItemName = content, ItemType = DataType.Sublink, ErrorMsg = Error.ShenmaError.ShenmaHeaderError.GetErrorMessage(local.ToString()) });
                                    }
                                    else
                                    {
                                        switch (tag)
                                        {
                                            // An add under a failed plan or group is counted as a
                                            // sublink error instead of queued, once per row.
                                            case OnlineType.Add:
                                                long tempPlanUuid = 0;
                                                long tempGroupUuid = 0;
                                                //如果所属计划新增却没有成功
                                                if (DicAddedPlanErrorUuids.TryGetValue(planuuid, out tempPlanUuid))
                                                {
                                                    sublinkErrorCount++;
                                                }
                                                else if (DicAddedGroupErrorUuids.TryGetValue(groupuuid, out tempGroupUuid))
                                                {
                                                    sublinkErrorCount++;
                                                }
                                                else
                                                {
                                                    // Queued for adding only when both parents are
                                                    // clear.
                                                    sublinkAddList.Add(sublinkid);
                                                }
                                                break;
                                            case OnlineType.Update:
                                                sublinkUpdateList.Add(sublinkid);
                                                break;
                                            case OnlineType.Delete:
                                                sublinkDeleteList.Add(sublinkid);
                                                break;
                                            default:
                                                break;
                                        }
                                    }
                                }
                            }
                        }
                    ),
                    ESublink.Sublinkuuid,
                    ESublink.Planuuid,
                    ESublink.Groupuuid,
                    ESublink.LocalState,
                    ESublink.Tag,
                    ESublink.Description1);
                // One progress step per pass.
                backWorker.ReportProgress(1);
            }

        }

        /// <summary>
        /// 推广电话检查
        /// </summary>
        /// <param name="vAllUuids">电话集合</param>
        private void PhoneCheck(List<string> vAllUuids)
        {
            // A null or empty selection returns at once. Phones are sorted like keywords, with
            // PhoneNum as the name in error lines.
            if (vAllUuids == null || vAllUuids.Count <= 0)
            {
                return;
            }
            List<string> tempAllUuids = vAllUuids;
            // Slices of 1000 phone uuids per IN query, and the bar counts passes.
            int count = MyTools.GetForTimes(tempAllUuids, 1000);

            //加载进度条
            ThreadContext.InvokeOnCheck(() =>
            {
                UploadCheckingProgress.Maximum = count;
                UploadCheckingProgress.Value = 0;
            }, this);
            // Fresh dedupe lists, so each new parent is validated once in this phone run.
            planCheckList = new List<string>();
            groupCheckList = new List<string>();
            for (int i = 0; i < count; i++)
            {
                List<string> listUuids = MyTools.GetPerRangeItem(tempAllUuids, i, 1000);
                SqlWhere whereOuter = new SqlWhere();
                whereOuter.Connection = ConnectionSign.And;
                whereOuter.Search = SearchSign.In;
                whereOuter.ColumnName = EPhone.Phoneuuid.ToString();
                whereOuter.Value = listUuids.ToArray();

                // One IN query on Phoneuuid per pass.
                BPhone.GetDataReader(aDBKey, new List<SqlWhere>() { whereOuter }, null, null, null,
                    new IDbDataReaderCallBack(reader =>
                        {
                            if (reader != null)
                            {
                                while (reader.Read())
                                {
                                    string planuuid = reader[EPhone.Planuuid.ToString()].ToString();
                                    string groupuuid = reader[EPhone.Groupuuid.ToString()].ToString();
                                    // The variable sublinkid holds this row's Phoneuuid value, and
                                    // that uuid is what goes into the phone lists.
                                    string sublinkid = reader[EPhone.Phoneuuid.ToString()].ToString();
                                    string content = reader[EPhone.PhoneNum.ToString()].ToString();
                                    long local = (long)reader[EPhone.LocalState.ToString()];
                                    // The tag goes through long before the enum conversion, as
                                    // elsewhere.
                                    OnlineType tag = (OnlineType)(long)reader[EPhone.Tag.ToString()];

                                    // New phones validate their plan and then their group first,
                                    // so their parents may be queued or failed even when the phone
                                    // itself has an error.
                                    if (tag == OnlineType.Add)
                                    {
                                        //计划的校验
                                        if (!string.IsNullOrEmpty(planuuid))
                                        {
                                            if (!planCheckList.Contains(planuuid))
                                            {
                                                PlanAddValidate(planuuid);
                                                planCheckList.Add(planuuid);
                                            }
                                        }
                                        //单元的校验
                                        if (!string.IsNullOrEmpty(groupuuid))
                                        {
                                            if (!groupCheckList.Contains(groupuuid))
                                            {
                                                GroupAddValidate(groupuuid);
                                                groupCheckList.Add(groupuuid);
                                            }
                                        }
                                    }

                                    // The phone's own error is reported with its number as the
                                    // item name.
                                    if (local != 0)//本地有错误
                                    {
                                        phoneErrorCount++;
                                        errorMsg.Add(new ErrorMessageInfo() { ErrorCode = local, ItemName = content, ItemType = DataType.Phone, ErrorMsg = Error.ShenmaError.ShenmaHeaderError.GetErrorMessage(local.ToString()) });
                                    }
                                    else
                                    {
                                        switch (tag)
                                        {
                                            // An add under a failed plan or group counts as one
                                            // phone error and is not queued.
                                            case OnlineType.Add:
                                                long tempPlanUuid = 0;
                                                long tempGroupUuid = 0;
                                                //如果所属计划新增却没有成功
                                                if (DicAddedPlanErrorUuids.TryGetValue(planuuid, out tempPlanUuid))
                                                {
                                                    phoneErrorCount++;
                                                }
                                                else if (DicAddedGroupErrorUuids.TryGetValue(groupuuid, out tempGroupUuid))
                                                {
                                                    phoneErrorCount++;
                                                }
                                                else
                                                {
                                                    phoneAddList.Add(sublinkid);
                                                }
                                                break;
                                            case OnlineType.Update:
                                                phoneUpdateList.Add(sublinkid);
                                                break;
                                            case OnlineType.Delete:
                                                phoneDeleteList.Add(sublinkid);
                                                break;
                                            default:
                                                break;
                                        }
                                    }
                                }
                            }
                        }
                    ),
                    EPhone.Phoneuuid,
                    EPhone.Planuuid,
                    EPhone.Groupuuid,
                    EPhone.LocalState,
                    EPhone.Tag,
                    EPhone.PhoneNum);
                // One progress step per pass.
                backWorker.ReportProgress(1);
            }

        }

        /// <summary>
        /// app检查
        /// </summary>
        /// <param name="vAllUuids">app集合</param>
        private void AppCheck(List<string> vAllUuids)
        {
            // A null or empty selection returns at once. Apps are sorted like keywords, with
            // APPName as the name in error lines.
            if (vAllUuids == null || vAllUuids.Count <= 0)
            {
                return;
            }
            List<string> tempAllUuids = vAllUuids;
            // Slices of 1000 app uuids, with the bar counting passes.
            int count = MyTools.GetForTimes(tempAllUuids, 1000);

            //加载进度条
            ThreadContext.InvokeOnCheck(() =>
            {
                UploadCheckingProgress.Maximum = count;
                UploadCheckingProgress.Value = 0;
            }, this);
            // Fresh dedupe lists for this run.
            planCheckList = new List<string>();
            groupCheckList = new List<string>();
            for (int i = 0; i < count; i++)
            {
                List<string> listUuids = MyTools.GetPerRangeItem(tempAllUuids, i, 1000);
                SqlWhere whereOuter = new SqlWhere();
                whereOuter.Connection = ConnectionSign.And;
                whereOuter.Search = SearchSign.In;
                whereOuter.ColumnName = EAPP.APPuuid.ToString();
                whereOuter.Value = listUuids.ToArray();

                // One IN query on APPuuid per pass. The reader reads columns by name, so the order
                // of the requested column list does not matter.
                BAPP.GetDataReader(aDBKey, new List<SqlWhere>() { whereOuter }, null, null, null,
                new IDbDataReaderCallBack(reader =>
                        {
                            if (reader != null)
                            {
                                while (reader.Read())
                                {
                                    string planuuid = reader[EAPP.Planuuid.ToString()].ToString();
                                    string groupuuid = reader[EAPP.Groupuuid.ToString()].ToString();
                                    // The app uuid is what goes into the AppAddList, AppUpdateList
                                    // and AppDeleteList lists.
                                    string appid = reader[EAPP.APPuuid.ToString()].ToString();
                                    string content = reader[EAPP.APPName.ToString()].ToString();
                                    long local = (long)reader[EAPP.LocalState.ToString()];
                                    OnlineType tag = (OnlineType)(long)reader[EAPP.Tag.ToString()];

                                    // Parent validation runs for every new app, plan before group,
                                    // before its own error is looked at.
                                    if (tag == OnlineType.Add)
                                    {
                                        //计划的校验
                                        if (!string.IsNullOrEmpty(planuuid))
                                        {
                                            if (!planCheckList.Contains(planuuid))
                                            {
                                                PlanAddValidate(planuuid);
                                                planCheckList.Add(planuuid);
                                            }
                                        }
                                        //单元的校验
                                        if (!string.IsNullOrEmpty(groupuuid))
                                        {
                                            if (!groupCheckList.Contains(groupuuid))
                                            {
                                                GroupAddValidate(groupuuid);
                                                groupCheckList.Add(groupuuid);
                                            }
                                        }
                                    }

                                    // The app's own error is reported with APPName as the item
                                    // name.
                                    if (local != 0)//本地有错误
                                    {
                                        appErrorCount++;
                                        errorMsg.Add(new ErrorMessageInfo() { ErrorCode = local, ItemName = content, ItemType = DataType.App, ErrorMsg = Error.ShenmaError.ShenmaHeaderError.GetErrorMessage(local.ToString()) });
                                    }
                                    else
                                    {
                                        switch (tag)
                                        {
                                            // Refused adds count once as app errors, whether the
                                            // plan or the group failed.
                                            case OnlineType.Add:
                                                long tempPlanUuid = 0;
                                                long tempGroupUuid = 0;
                                                //如果所属计划新增却没有成功
                                                if (DicAddedPlanErrorUuids.TryGetValue(planuuid, out tempPlanUuid))
                                                {
                                                    appErrorCount++;
                                                }
                                                else if (DicAddedGroupErrorUuids.TryGetValue(groupuuid, out tempGroupUuid))
                                                {
                                                    appErrorCount++;
                                                }
                                                else
                                                {
                                                    AppAddList.Add(appid);
                                                }
                                                break;
                                            case OnlineType.Update:
                                                AppUpdateList.Add(appid);
                                                break;
                                            case OnlineType.Delete:
                                                AppDeleteList.Add(appid);
                                                break;
                                            default:
                                                break;
                                        }
                                    }
                                }
                            }
                        }
                    ),
                    EAPP.APPuuid,
                    EAPP.Planuuid,
                    EAPP.Groupuuid,
                    EAPP.APPName,
                    EAPP.LocalState,
                    EAPP.Tag
                    );
                // One progress step per pass.
                backWorker.ReportProgress(1);
            }

        }

        #region 样式检查

        /// <summary>
        /// 图文强检查
        /// </summary>
        /// <param name="vAllUuids"></param>
        private void CssCheck(List<string> vAllUuids)
        {
            // A null or empty selection returns at once. The image-text style items are sorted
            // like keywords, with Title as the name in error lines.
            if (vAllUuids == null || vAllUuids.Count <= 0)
            {
                return;
            }
            List<string> tempAllUuids = vAllUuids;
            // Slices of 1000 uuids per IN query on AdvancedCssUuid, with the bar counting passes.
            int count = MyTools.GetForTimes(tempAllUuids, 1000);

            //加载进度条
            ThreadContext.InvokeOnCheck(() =>
            {
                UploadCheckingProgress.Maximum = count;
                UploadCheckingProgress.Value = 0;
            }, this);
            // Fresh dedupe lists for this run.
            planCheckList = new List<string>();
            groupCheckList = new List<string>();
            for (int i = 0; i < count; i++)
            {
                List<string> listUuids = MyTools.GetPerRangeItem(tempAllUuids, i, 1000);
                SqlWhere whereOuter = new SqlWhere();
                whereOuter.Connection = ConnectionSign.And;
                whereOuter.Search = SearchSign.In;
                whereOuter.ColumnName = EAdvancedCss.AdvancedCssUuid.ToString();
                whereOuter.Value = listUuids.ToArray();

                // The callback sorts every row of the slice before the pass's progress step is
                // reported.
                BAdvancedCss.GetDataReader(aDBKey, new List<SqlWhere>() { whereOuter }, null, null, null,
                    new IDbDataReaderCallBack(reader =>
                        {
                            if (reader != null)
                            {
                                while (reader.Read())
                                {
                                    // DBNull parent uuids become empty strings, which skips
                                    // validation of that parent.
                                    string planuuid = reader[EAdvancedCss.Planuuid.ToString()].ToString();
                                    string groupuuid = reader[EAdvancedCss.Groupuuid.ToString()].ToString();
                                    string id = reader[EAdvancedCss.AdvancedCssUuid.ToString()].ToString();
                                    string content = reader[EAdvancedCss.Title.ToString()].ToString();
                                    long local = (long)reader[EAdvancedCss.LocalState.ToString()];
                                    // LocalState and Tag must come back as boxed Int64 values for
                                    // these casts to succeed.
                                    OnlineType tag = (OnlineType)(long)reader[EAdvancedCss.Tag.ToString()];

                                    // New items validate their plan and then their group first, as
                                    // in the other leaf checks.
                                    if (tag == OnlineType.Add)
                                    {
                                        //计划的校验
                                        if (!string.IsNullOrEmpty(planuuid))
                                        {
                                            if (!planCheckList.Contains(planuuid))
                                            {
                                                PlanAddValidate(planuuid);
                                                planCheckList.Add(planuuid);
                                            }
                                        }
                                        //单元的校验
                                        if (!string.IsNullOrEmpty(groupuuid))
                                        {
                                            if (!groupCheckList.Contains(groupuuid))
                                            {
                                                GroupAddValidate(groupuuid);
                                                groupCheckList.Add(groupuuid);
                                            }
                                        }
                                    }

                                    // The item's own error is reported under DataType.Css with its
                                    // Title.
                                    if (local != 0)//本地有错误
                                    {
                                        cssErrorCount++;
                                        errorMsg.Add(new ErrorMessageInfo() { ErrorCode = local, ItemName = content, ItemType = DataType.Css, ErrorMsg = Error.ShenmaError.ShenmaHeaderError.GetErrorMessage(local.ToString()) });
                                    }
                                    else
                                    {
                                        switch (tag)
                                        {
                                            // A new item under a failed plan or group counts once
                                            // as a css error instead of being queued.
                                            case OnlineType.Add:
                                                long tempPlanUuid = 0;
                                                long tempGroupUuid = 0;
                                                //如果所属计划新增却没有成功
                                                if (DicAddedPlanErrorUuids.TryGetValue(planuuid, out tempPlanUuid))
                                                {
                                                    cssErrorCount++;
                                                }
                                                else if (DicAddedGroupErrorUuids.TryGetValue(groupuuid, out tempGroupUuid))
                                                {
                                                    cssErrorCount++;
                                                }
                                                else
                                                {
                                                    // Queued only when both parents are clear.
                                                    cssAddList.Add(id);
                                                }
                                                break;
                                            case OnlineType.Update:
                                                cssUpdateList.Add(id);
                                                break;
                                            case OnlineType.Delete:
                                                cssDeleteList.Add(id);
                                                break;
                                            default:
                                                break;
                                        }
                                    }
                                }
                            }
                        }
                    ),
                    EAdvancedCss.AdvancedCssUuid,
                    EAdvancedCss.Planuuid,
                    EAdvancedCss.Groupuuid,
                    EAdvancedCss.LocalState,
                    EAdvancedCss.Tag,
                    EAdvancedCss.Title
                    );
                // One progress step per pass.
                backWorker.ReportProgress(1);
            }

        }

        /// <summary>
        /// 高级APP检查
        /// </summary>
        /// <param name="vAllUuids"></param>
        private void AdvAppCheck(List<string> vAllUuids)
        {
            // A null or empty selection returns at once. Advanced app items are sorted like
            // keywords, with APPName as the name in error lines.
            if (vAllUuids == null || vAllUuids.Count <= 0)
            {
                return;
            }
            List<string> tempAllUuids = vAllUuids;
            // Slices of 1000 uuids per IN query on AdvancedAPPUuid.
            int count = MyTools.GetForTimes(tempAllUuids, 1000);

            //加载进度条
            ThreadContext.InvokeOnCheck(() =>
            {
                UploadCheckingProgress.Maximum = count;
                UploadCheckingProgress.Value = 0;
            }, this);
            // Fresh dedupe lists for this run.
            planCheckList = new List<string>();
            groupCheckList = new List<string>();
            for (int i = 0; i < count; i++)
            {
                List<string> listUuids = MyTools.GetPerRangeItem(tempAllUuids, i, 1000);
                SqlWhere whereOuter = new SqlWhere();
                whereOuter.Connection = ConnectionSign.And;
                whereOuter.Search = SearchSign.In;
                whereOuter.ColumnName = EAdvancedAPP.AdvancedAPPUuid.ToString();
                whereOuter.Value = listUuids.ToArray();

                // One read per pass. The rows are sorted in the callback before progress is
                // reported.
                BAdvancedAPP.GetDataReader(aDBKey, new List<SqlWhere>() { whereOuter }, null, null, null,
                    new IDbDataReaderCallBack(reader =>
                        {
                            if (reader != null)
                            {
                                while (reader.Read())
                                {
                                    // DBNull parent uuids become empty strings and skip
                                    // validation.
                                    string planuuid = reader[EAdvancedAPP.Planuuid.ToString()].ToString();
                                    string groupuuid = reader[EAdvancedAPP.Groupuuid.ToString()].ToString();
                                    string id = reader[EAdvancedAPP.AdvancedAPPUuid.ToString()].ToString();
                                    string content = reader[EAdvancedAPP.APPName.ToString()].ToString();
                                    long local = (long)reader[EAdvancedAPP.LocalState.ToString()];
                                    OnlineType tag = (OnlineType)(long)reader[EAdvancedAPP.Tag.ToString()];

                                    // Plan before group, so GroupAddValidate sees the plan's
                                    // result in the failed-plan set.
                                    if (tag == OnlineType.Add)
                                    {
                                        //计划的校验
                                        if (!string.IsNullOrEmpty(planuuid))
                                        {
                                            if (!planCheckList.Contains(planuuid))
                                            {
                                                PlanAddValidate(planuuid);
                                                planCheckList.Add(planuuid);
                                            }
                                        }
                                        //单元的校验
                                        if (!string.IsNullOrEmpty(groupuuid))
                                        {
                                            if (!groupCheckList.Contains(groupuuid))
                                            {
                                                GroupAddValidate(groupuuid);
                                                groupCheckList.Add(groupuuid);
                                            }
                                        }
                                    }

                                    // The item's own error is reported under DataType.AdvanceApp
                                    // with its APPName.
                                    if (local != 0)//本地有错误
                                    {
                                        advAppErrorCount++;
                                        errorMsg.Add(new ErrorMessageInfo() { ErrorCode = local, ItemName = content, ItemType = DataType.AdvanceApp, ErrorMsg = Error.ShenmaError.ShenmaHeaderError.GetErrorMessage(local.ToString()) });
                                    }
                                    else
                                    {
                                        switch (tag)
                                        {
                                            // A new item under a failed plan or group counts once
                                            // as an advApp error.
                                            case OnlineType.Add:
                                                long tempPlanUuid = 0;
                                                long tempGroupUuid = 0;
                                                //如果所属计划新增却没有成功
                                                if (DicAddedPlanErrorUuids.TryGetValue(planuuid, out tempPlanUuid))
                                                {
                                                    advAppErrorCount++;
                                                }
                                                else if (DicAddedGroupErrorUuids.TryGetValue(groupuuid, out tempGroupUuid))
                                                {
                                                    advAppErrorCount++;
                                                }
                                                else
                                                {
                                                    // Queued only when both parents are clear.
                                                    advAppAddList.Add(id);
                                                }
                                                break;
                                            case OnlineType.Update:
                                                advAppUpdateList.Add(id);
                                                break;
                                            case OnlineType.Delete:
                                                advAppDeleteList.Add(id);
                                                break;
                                            default:
                                                break;
                                        }
                                    }
                                }
                            }
                        }
                    ),
                    EAdvancedAPP.AdvancedAPPUuid,
                    EAdvancedAPP.Planuuid,
                    EAdvancedAPP.Groupuuid,
                    EAdvancedAPP.LocalState,
                    EAdvancedAPP.Tag,
                    EAdvancedAPP.APPName
                    );
                // One progress step per pass.
                backWorker.ReportProgress(1);
            }

        }
        /// <summary>
        /// 图文双子链检查
        /// </summary>
        /// <param name="vAllUuids"></param>
        private void ImgLinkCheck(List<string> vAllUuids)
        {
            // A null or empty selection returns at once. Image-link items are sorted like
            // keywords, with Title as the name in error lines.
            if (vAllUuids == null || vAllUuids.Count <= 0)
            {
                return;
            }
            List<string> tempAllUuids = vAllUuids;
            // Slices of 1000 uuids per IN query on AdvancedImgLinkUuid, with the bar counting
            // passes.
            int count = MyTools.GetForTimes(tempAllUuids, 1000);

            //加载进度条
            ThreadContext.InvokeOnCheck(() =>
            {
                UploadCheckingProgress.Maximum = count;
                UploadCheckingProgress.Value = 0;
            }, this);
            // Fresh dedupe lists for this run.
            planCheckList = new List<string>();
            groupCheckList = new List<string>();
            for (int i = 0; i < count; i++)
            {
                List<string> listUuids = MyTools.GetPerRangeItem(tempAllUuids, i, 1000);
                SqlWhere whereOuter = new SqlWhere();
                whereOuter.Connection = ConnectionSign.And;
                whereOuter.Search = SearchSign.In;
                whereOuter.ColumnName = EAdvancedImgLink.AdvancedImgLinkUuid.ToString();
                whereOuter.Value = listUuids.ToArray();

                // Each pass reads one slice and sorts its rows in the callback.
                BAdvancedImgLink.GetDataReader(aDBKey, new List<SqlWhere>() { whereOuter }, null, null, null,
                    new IDbDataReaderCallBack(reader =>
                        {
                            if (reader != null)
                            {
                                while (reader.Read())
                                {
                                    // DBNull parent uuids become empty strings and skip
                                    // validation.
                                    string planuuid = reader[EAdvancedImgLink.Planuuid.ToString()].ToString();
                                    string groupuuid = reader[EAdvancedImgLink.Groupuuid.ToString()].ToString();
                                    string id = reader[EAdvancedImgLink.AdvancedImgLinkUuid.ToString()].ToString();
                                    string content = reader[EAdvancedImgLink.Title.ToString()].ToString();
                                    long local = (long)reader[EAdvancedImgLink.LocalState.ToString()];
                                    OnlineType tag = (OnlineType)(long)reader[EAdvancedImgLink.Tag.ToString()];

                                    // New items validate their plan and then their group before
                                    // their own error is checked.
                                    if (tag == OnlineType.Add)
                                    {
                                        //计划的校验
                                        if (!string.IsNullOrEmpty(planuuid))
                                        {
                                            if (!planCheckList.Contains(planuuid))
                                            {
                                                PlanAddValidate(planuuid);
                                                planCheckList.Add(planuuid);
                                            }
                                        }
                                        //单元的校验
                                        if (!string.IsNullOrEmpty(groupuuid))
                                        {
                                            if (!groupCheckList.Contains(groupuuid))
                                            {
                                                GroupAddValidate(groupuuid);
                                                groupCheckList.Add(groupuuid);
                                            }
                                        }
                                    }

                                    // The item's own error is reported under DataType.ImgLink with
                                    // its Title.
                                    if (local != 0)//本地有错误
                                    {
                                        imgLinkErrorCount++;
                                        errorMsg.Add(new ErrorMessageInfo() { ErrorCode = local, ItemName = content, ItemType = DataType.ImgLink, ErrorMsg = Error.ShenmaError.ShenmaHeaderError.GetErrorMessage(local.ToString()) });
                                    }
                                    else
                                    {
                                        switch (tag)
                                        {
                                            // A new item under a failed plan or group counts once
                                            // as an imgLink error.
                                            case OnlineType.Add:
                                                long tempPlanUuid = 0;
                                                long tempGroupUuid = 0;
                                                //如果所属计划新增却没有成功
                                                if (DicAddedPlanErrorUuids.TryGetValue(planuuid, out tempPlanUuid))
                                                {
                                                    imgLinkErrorCount++;
                                                }
                                                else if (DicAddedGroupErrorUuids.TryGetValue(groupuuid, out tempGroupUuid))
                                                {
                                                    imgLinkErrorCount++;
                                                }
                                                else
                                                {
                                                    // Queued only when both parents are clear.
                                                    imgLinkAddList.Add(id);
                                                }
                                                break;
                                            case OnlineType.Update:
                                                imgLinkUpdateList.Add(id);
                                                break;
                                            case OnlineType.Delete:
                                                imgLinkDeleteList.Add(id);
                                                break;
                                            default:
                                                break;
                                        }
                                    }
                                }
                            }
                        }
                    ),
                    EAdvancedImgLink.AdvancedImgLinkUuid,
                    EAdvancedImgLink.Planuuid,
                    EAdvancedImgLink.Groupuuid,
                    EAdvancedImgLink.LocalState,
                    EAdvancedImgLink.Tag,
                    EAdvancedImgLink.Title
                    );
                // One progress step per pass.
                backWorker.ReportProgress(1);
            }

        }
        /// <summary>
        /// 其他高级创意检查
        /// </summary>
        /// <param name="vAllUuids"></param>
        private void ProductsCheck(List<string> vAllUuids)
        {
            // A null or empty selection returns at once. Products rows are sorted like keywords,
            // but no name column is read, so their error lines carry an empty name.
            if (vAllUuids == null || vAllUuids.Count <= 0)
            {
                return;
            }
            List<string> tempAllUuids = vAllUuids;
            // Slices of 1000 uuids per IN query on the Uuid column.
            int count = MyTools.GetForTimes(tempAllUuids, 1000);

            //加载进度条
            ThreadContext.InvokeOnCheck(() =>
            {
                UploadCheckingProgress.Maximum = count;
                UploadCheckingProgress.Value = 0;
            }, this);
            // Fresh dedupe lists for this run.
            planCheckList = new List<string>();
            groupCheckList = new List<string>();
            for (int i = 0; i < count; i++)
            {
                List<string> listUuids = MyTools.GetPerRangeItem(tempAllUuids, i, 1000);
                SqlWhere whereOuter = new SqlWhere();
                whereOuter.Connection = ConnectionSign.And;
                whereOuter.Search = SearchSign.In;
                whereOuter.ColumnName = EProducts.Uuid.ToString();
                whereOuter.Value = listUuids.ToArray();

                // Only the uuid, parent, state and tag columns are requested, since nothing here
                // shows a products name.
                BProducts.GetDataReader(aDBKey, new List<SqlWhere>() { whereOuter }, null, null, null,
                    new IDbDataReaderCallBack(reader =>
                        {
                            if (reader != null)
                            {
                                while (reader.Read())
                                {
                                    // The parent columns here are PlanUUid and GroupUUid, and
                                    // DBNull values become empty strings.
                                    string planuuid = reader[EProducts.PlanUUid.ToString()].ToString();
                                    string groupuuid = reader[EProducts.GroupUUid.ToString()].ToString();
                                    string id = reader[EProducts.Uuid.ToString()].ToString();
                                    long local = (long)reader[EProducts.LocalState.ToString()];
                                    OnlineType tag = (OnlineType)(long)reader[EProducts.Tag.ToString()];

                                    // New rows validate their plan and then their group, as in the
                                    // other leaf checks.
                                    if (tag == OnlineType.Add)
                                    {
                                        //计划的校验
                                        if (!string.IsNullOrEmpty(planuuid))
                                        {
                                            if (!planCheckList.Contains(planuuid))
                                            {
                                                PlanAddValidate(planuuid);
                                                planCheckList.Add(planuuid);
                                            }
                                        }
                                        //单元的校验
                                        if (!string.IsNullOrEmpty(groupuuid))
                                        {
                                            if (!groupCheckList.Contains(groupuuid))
                                            {
                                                GroupAddValidate(groupuuid);
                                                groupCheckList.Add(groupuuid);
                                            }
                                        }
                                    }

                                    // ItemName is an empty string, so ShowErrorMsg prints empty
                                    // quotes before the error text.
                                    if (local != 0)//本地有错误
                                    {
                                        productsErrorCount++;
                                        errorMsg.Add(new ErrorMessageInfo() { ErrorCode = local, ItemName = "", ItemType = DataType.Products, ErrorMsg = Error.ShenmaError.ShenmaHeaderError.GetErrorMessage(local.ToString()) });
                                    }
                                    else
                                    {
                                        switch (tag)
                                        {
                                            // A new row under a failed plan or group counts once
                                            // as a products error.
                                            case OnlineType.Add:
                                                long tempPlanUuid = 0;
                                                long tempGroupUuid = 0;
                                                //如果所属计划新增却没有成功
                                                if (DicAddedPlanErrorUuids.TryGetValue(planuuid, out tempPlanUuid))
                                                {
                                                    productsErrorCount++;
                                                }
                                                else if (DicAddedGroupErrorUuids.TryGetValue(groupuuid, out tempGroupUuid))
                                                {
                                                    productsErrorCount++;
                                                }
                                                else
                                                {
                                                    // Queued only when both parents are clear.
                                                    productsAddList.Add(id);
                                                }
                                                break;
                                            case OnlineType.Update:
                                                productsUpdateList.Add(id);
                                                break;
                                            case OnlineType.Delete:
                                                productsDeleteList.Add(id);
                                                break;
                                            default:
                                                break;
                                        }
                                    }
                                }
                            }
                        }
                    ),
                    EProducts.Uuid,
                    EProducts.PlanUUid,
                    EProducts.GroupUUid,
                    EProducts.LocalState,
                    EProducts.Tag
                    );
                // One progress step per pass.
                backWorker.ReportProgress(1);
            }

        }
        /// <summary>
        /// 黄金地带检查
        /// </summary>
        /// <param name="vAllUuids"></param>
        private void GoldenCheck(List<string> vAllUuids)
        {
            // A null or empty selection returns at once. Golden items are sorted like keywords,
            // with Title as the name in error lines.
            if (vAllUuids == null || vAllUuids.Count <= 0)
            {
                return;
            }
            List<string> tempAllUuids = vAllUuids;
            // Slices of 1000 uuids per IN query on AdvancedGoldenUuid.
            int count = MyTools.GetForTimes(tempAllUuids, 1000);

            //加载进度条
            ThreadContext.InvokeOnCheck(() =>
            {
                UploadCheckingProgress.Maximum = count;
                UploadCheckingProgress.Value = 0;
            }, this);
            // Fresh dedupe lists for this run.
            planCheckList = new List<string>();
            groupCheckList = new List<string>();
            for (int i = 0; i < count; i++)
            {
                List<string> listUuids = MyTools.GetPerRangeItem(tempAllUuids, i, 1000);
                SqlWhere whereOuter = new SqlWhere();
                whereOuter.Connection = ConnectionSign.And;
                whereOuter.Search = SearchSign.In;
                whereOuter.ColumnName = EAdvancedGolden.AdvancedGoldenUuid.ToString();
                whereOuter.Value = listUuids.ToArray();

                // One read per pass, sorted in the callback.
                BAdvancedGolden.GetDataReader(aDBKey, new List<SqlWhere>() { whereOuter }, null, null, null,
                    new IDbDataReaderCallBack(reader =>
                        {
                            if (reader != null)
                            {
                                while (reader.Read())
                                {
                                    // DBNull parent uuids become empty strings and skip
                                    // validation.
                                    string planuuid = reader[EAdvancedGolden.Planuuid.ToString()].ToString();
                                    string groupuuid = reader[EAdvancedGolden.Groupuuid.ToString()].ToString();
                                    string id = reader[EAdvancedGolden.AdvancedGoldenUuid.ToString()].ToString();
                                    string content = reader[EAdvancedGolden.Title.ToString()].ToString();
                                    long local = (long)reader[EAdvancedGolden.LocalState.ToString()];
                                    OnlineType tag = (OnlineType)(long)reader[EAdvancedGolden.Tag.ToString()];

                                    // Plan before group, so the failed-plan set is current when
                                    // the group is validated.
                                    if (tag == OnlineType.Add)
                                    {
                                        //计划的校验
                                        if (!string.IsNullOrEmpty(planuuid))
                                        {
                                            if (!planCheckList.Contains(planuuid))
                                            {
                                                PlanAddValidate(planuuid);
                                                planCheckList.Add(planuuid);
                                            }
                                        }
                                        //单元的校验
                                        if (!string.IsNullOrEmpty(groupuuid))
                                        {
                                            if (!groupCheckList.Contains(groupuuid))
                                            {
                                                GroupAddValidate(groupuuid);
                                                groupCheckList.Add(groupuuid);
                                            }
                                        }
                                    }

                                    // The item's own error is reported under DataType.Golden with
                                    // its Title.
                                    if (local != 0)//本地有错误
                                    {
                                        goldenErrorCount++;
                                        errorMsg.Add(new ErrorMessageInfo() { ErrorCode = local, ItemName = content, ItemType = DataType.Golden, ErrorMsg = Error.ShenmaError.ShenmaHeaderError.GetErrorMessage(local.ToString()) });
                                    }
                                    else
                                    {
                                        switch (tag)
                                        {
                                            // A new item under a failed plan or group counts once
                                            // as a golden error.
                                            case OnlineType.Add:
                                                long tempPlanUuid = 0;
                                                long tempGroupUuid = 0;
                                                //如果所属计划新增却没有成功
                                                if (DicAddedPlanErrorUuids.TryGetValue(planuuid, out tempPlanUuid))
                                                {
                                                    goldenErrorCount++;
                                                }
                                                else if (DicAddedGroupErrorUuids.TryGetValue(groupuuid, out tempGroupUuid))
                                                {
                                                    goldenErrorCount++;
                                                }
                                                else
                                                {
                                                    // Queued only when both parents are clear.
                                                    goldenAddList.Add(id);
                                                }
                                                break;
                                            case OnlineType.Update:
                                                goldenUpdateList.Add(id);
                                                break;
                                            case OnlineType.Delete:
                                                goldenDeleteList.Add(id);
                                                break;
                                            default:
                                                break;
                                        }
                                    }
                                }
                            }
                        }
                    ),
                    EAdvancedGolden.AdvancedGoldenUuid,
                    EAdvancedGolden.Planuuid,
                    EAdvancedGolden.Groupuuid,
                    EAdvancedGolden.LocalState,
                    EAdvancedGolden.Tag,
                    EAdvancedGolden.Title
                    );
                // One progress step per pass.
                backWorker.ReportProgress(1);
            }

        }
        #endregion
        #endregion

        #region 全部检查

        /// <summary>
        /// 整体检查
        /// </summary>
        /// <param name="vPlanUuids">推广计划</param>
        /// <param name="isAllCheck">是否整体检查</param>
        private void PlanCheck(List<string> vPlanUuids, bool isAllCheck)
        {
            // A full reset comes first, then the plan walk. A null list leaves everything at the
            // reset values, while an empty list still reaches PlanCheck, which returns after
            // giving the plan lists new empty objects.
            VariableInit();
            if (vPlanUuids != null)
            {
                PlanCheck(vPlanUuids);
            }
        }

        /// <summary>
        /// 变量初始化
        /// </summary>
        private void VariableInit()
        {
            // Zeroes the counters and gives every working list a new object for a fresh
            // account-tab run. accountAllCount, accountErrorCount and UploadInfos are not touched,
            // which lets CheckByAccountTab call this after AccountCheck without losing the account
            // result.
            accountUploadCount = 0;
            planErrorCount = 0;
            groupErrorCount = 0;
            ideaErrorCount = 0;
            keywordErrorCount = 0;
            sublinkErrorCount = 0;
            phoneErrorCount = 0;
            appErrorCount = 0;
            succCount = 0;
            planAllCount = 0;
            groupAllCount = 0;
            ideaAllCount = 0;
            keywordAllCount = 0;
            sublinkAllCount = 0;
            phoneAllCount = 0;
            appAllCount = 0;
            cssAllCount = 0;
            advAppAllCount = 0;
            goldenAllCount = 0;
            imgLinkAllCount = 0;
            // New objects are assigned rather than cleared, so lists already handed to UploadInfos
            // keep their contents until the next publish replaces them.
            groupAddList = new List<string>();
            groupUpdateList = new List<string>();
            groupDeleteList = new List<string>();
            ideaAddList = new List<string>();
            ideaUpdateList = new List<string>();
            ideaDeleteList = new List<string>();
            keywordAddList = new List<string>();
            keywordUpdateList = new List<string>();
            keywordDeleteList = new List<string>();
            sublinkAddList = new List<string>();
            sublinkUpdateList = new List<string>();
            sublinkDeleteList = new List<string>();
            phoneAddList = new List<string>();
            phoneUpdateList = new List<string>();
            phoneDeleteList = new List<string>();
            AppAddList = new List<string>();
            AppUpdateList = new List<string>();
            AppDeleteList = new List<string>();
            cssAddList = new List<string>();
            cssUpdateList = new List<string>();
            cssDeleteList = new List<string>();
            advAppAddList = new List<string>();
            advAppUpdateList = new List<string>();
            advAppDeleteList = new List<string>();
            goldenAddList = new List<string>();
            goldenUpdateList = new List<string>();
            goldenDeleteList = new List<string>();
            imgLinkAddList = new List<string>();
            imgLinkUpdateList = new List<string>();
            imgLinkDeleteList = new List<string>();
            planAddList = new List<string>();
            planUpdateList = new List<string>();
            planDeleteList = new List<string>();
            // Empty dedupe lists, so parents are validated afresh in this run.
            planCheckList = new List<string>();
            groupCheckList = new List<string>();
            // Both failure sets must be empty before a walk; otherwise failures from an earlier
            // run would refuse adds in this one.
            DicAddedPlanErrorUuids.Clear();
            DicAddedGroupErrorUuids.Clear();
        }

        /// <summary>
        /// 通过计划uuid获取单元
        /// </summary>
        /// <param name="planuuid"></param>
        private void GroupCheckByPlanUid(string planuuid)
        {
            // Reads one plan's groups with Static ones included: a Static group with a nonzero
            // LocalState is still counted and reported, while a clean Static group matches no case
            // in the switch and is queued nowhere.
            try
            {
                SqlWhere wherePlanUuid = new SqlWhere();
                wherePlanUuid.ColumnName = EGroup.Planuuid.ToString();
                wherePlanUuid.Search = SearchSign.Equal;
                wherePlanUuid.Value = planuuid;
                wherePlanUuid.Connection = ConnectionSign.And;

                SqlWhere whereTag = new SqlWhere();
                whereTag.ColumnName = EGroup.Tag.ToString();
                whereTag.Search = SearchSign.In;
                // The tag values go into the query as the text of each OnlineType's integer value.
                whereTag.Value = new string[] { ((int)OnlineType.Static).ToString(), ((int)OnlineType.Add).ToString(), 
                                                ((int)OnlineType.Update).ToString(), ((int)OnlineType.Delete).ToString() };
                whereTag.Connection = ConnectionSign.And;

                // The two conditions are joined with And: Planuuid equals the given plan and Tag
                // is one of the four values.
                BGroup.GetDataReader(aDBKey, new List<SqlWhere>() { wherePlanUuid,whereTag }, null, null, null,
                    new IDbDataReaderCallBack(reader =>
                        {
                            if (reader != null)
                            {
                                while (reader.Read())
                                {
                                    // The plan uuid is taken from the row, and the failed-plan
                                    // lookup below uses this value.
                                    string rowPlanuuid = reader[EGroup.Planuuid.ToString()].ToString();
                                string uuid = reader[EGroup.Groupuuid.ToString()].ToString();
                                string groupname = reader[EGroup.GroupName.ToString()].ToString();
                                long local = (long)reader[EGroup.LocalState.ToString()];
                                OnlineType tag = (OnlineType)(long)reader[EGroup.Tag.ToString()];
                                // A group with its own error is counted and reported, and none of
                                // its lists receive it.
                                if (local != 0)//本地有错误
                                {
                                    groupErrorCount++;
                                    // A failed new group goes into the failed-group set, so the
                                    // by-plan checks that PlanCheck runs next refuse adds under
                                    // it.
                                    if (tag == OnlineType.Add)
                                    {
                                        long aaa = 0;
                                        if (!DicAddedGroupErrorUuids.TryGetValue(uuid, out aaa))
                                        {
                                            DicAddedGroupErrorUuids.Add(uuid, 0);
                                        }
                                    }
                                    errorMsg.Add(new ErrorMessageInfo() { ErrorCode = local, ItemName = groupname, ItemType = DataType.Group, ErrorMsg = Error.ShenmaError.ShenmaHeaderError.GetErrorMessage(local.ToString()) });
                                }
                                else
                                {
                                    switch (tag)
                                    {
                                        case OnlineType.Add:
                                            // Under PlanCheck the parent plan had no error, so
                                            // this branch is reached only if the same plan uuid
                                            // was marked failed earlier in the run.
                                            long tempPlanUuid = 0;
                                            //如果所属计划新增却没有成功
                                            if (DicAddedPlanErrorUuids.TryGetValue(rowPlanuuid, out tempPlanUuid))
                                            {
                                                groupErrorCount++;
                                                long xx = 0;
                                                if (!DicAddedGroupErrorUuids.TryGetValue(uuid, out xx))
                                                {
                                                    DicAddedGroupErrorUuids.Add(uuid, 0);
                                                }
                                            }
                                            else
                                            {
                                                // Queued for adding; the by-plan child checks that
                                                // follow treat its new children as allowed.
                                                groupAddList.Add(uuid);
                                            }
                                            break;
                                        case OnlineType.Update:
                                            groupUpdateList.Add(uuid);
                                            break;
                                        case OnlineType.Delete:
                                            // Groups queued for deletion land here, and the later
                                            // by-plan and by-parent checks skip every row under
                                            // them.
                                            groupDeleteList.Add(uuid);
                                            break;
                                        default:
                                            break;
                                    }
                                }
                            }
                            }
                        }
                ),
                    EGroup.Groupuuid,
                    EGroup.Planuuid,
                    EGroup.LocalState,
                    EGroup.Tag,
                    EGroup.GroupName
                );
            }
            catch (Exception exp)
            {
                // Logs the failure with the method name and rethrows, so the walk stops and the
                // exception ends DoWork.
                Pro.Log.MyLog.Shenma.Print.Error("GroupCheckByPlanUid Error:" + exp);
                throw exp;
            }
        }

        /// <summary>
        /// 单元下关键词的校验
        /// </summary>
        /// <param name="groupuuid"></param>
        public void KeywordCheckByGroupUid(string groupuuid)
        {
            // Reads the changed keywords of one group; the tag filter leaves Static rows out.
            // GroupCheck calls it for each group that has no error and is not tagged Delete.
            try
            {
                SqlWhere whereGroupUuid = new SqlWhere();
                whereGroupUuid.ColumnName = EKeyWord.Groupuuid.ToString();
                whereGroupUuid.Search = SearchSign.Equal;
                whereGroupUuid.Value = groupuuid;
                whereGroupUuid.Connection = ConnectionSign.And;

                SqlWhere whereTag = new SqlWhere();
                whereTag.ColumnName = EKeyWord.Tag.ToString();
                whereTag.Search = SearchSign.In;
                // Add, Update and Delete only, as text of their integer values, so unchanged
                // keywords are not read.
                whereTag.Value = new string[] { ((int)OnlineType.Add).ToString(), 
                                                ((int)OnlineType.Update).ToString(), ((int)OnlineType.Delete).ToString() };
                whereTag.Connection = ConnectionSign.And;

                // Both conditions are joined with And: the row's group equals the given group and
                // its tag is a changed one.
                BKeyWord.GetDataReader(aDBKey, new List<SqlWhere>() {whereGroupUuid, whereTag }, null, null, null,
                    new IDbDataReaderCallBack(reader =>
                        {
                            if (reader != null)
                            {
                                while (reader.Read())
                                {
                                    string planuuid = reader[EKeyWord.Planuuid.ToString()].ToString();
                                    string rowGroupuuid = reader[EKeyWord.Groupuuid.ToString()].ToString();
                                    string keyuuid = reader[EKeyWord.KeyWorduuid.ToString()].ToString();
                                    string keyname = reader[EKeyWord.KeyWord.ToString()].ToString();
                                    long local = (long)reader[EKeyWord.LocalState.ToString()];
                                    OnlineType tag = (OnlineType)(long)reader[EKeyWord.Tag.ToString()];
                                    // Unlike KeywordCheck, no parent validation happens here; the
                                    // caller has already handled the group and its plan.
                                    if (local == 0)//本地无错误
                                    {
                                        switch (tag)
                                        {
                                            case OnlineType.Add:
                                                // A new keyword under a failed plan is refused
                                                // through the plan test even before GroupCheck marks
                                                // the group itself failed, since GroupCheck checks
                                                // children before its own switch.
                                                long tempPlanUuid = 0;
                                                long tempGroupUuid = 0;
                                                //如果所属计划新增却没有成功
                                                if (DicAddedPlanErrorUuids.TryGetValue(planuuid, out tempPlanUuid))
                                                {
                                                    keywordErrorCount++;
                                                }
                                                else if (DicAddedGroupErrorUuids.TryGetValue(rowGroupuuid, out tempGroupUuid))
                                                {
                                                    keywordErrorCount++;
                                                }
                                                else
                                                {
                                                    // Queued for adding only when neither parent is in a
                                                    // failed set.
                                                    keywordAddList.Add(keyuuid);
                                                }
                                                break;
                                            case OnlineType.Update:
                                                keywordUpdateList.Add(keyuuid);
                                                break;
                                            case OnlineType.Delete:
                                                keywordDeleteList.Add(keyuuid);
                                                break;
                                            default:
                                                break;
                                        }
                                    }
                                    else
                                    {
                                        // The keyword's own error, counted and reported with the
                                        // keyword text as its name.
                                        keywordErrorCount++;
                                        errorMsg.Add(new ErrorMessageInfo() { ErrorCode = local, ItemName = keyname, ItemType = DataType.Keyword, ErrorMsg = Error.ShenmaError.ShenmaHeaderError.GetErrorMessage(local.ToString()) });
                                    }
                                }
                            }
                        }
                ),
                    EKeyWord.KeyWorduuid,
                    EKeyWord.Planuuid,
                    EKeyWord.Groupuuid,
                    EKeyWord.LocalState,
                    EKeyWord.Tag,
                    EKeyWord.KeyWord
                );
            }
            catch (Exception exp)
            {
                // Logs with a method label and rethrows, so the group walk stops and the exception
                // ends DoWork.
                Pro.Log.MyLog.Shenma.Print.Error("KeywordCheckByGroupUuid Error:" + exp);
                throw exp;
            }
        }
        /// <summary>
        /// 关键词校验
        /// </summary>
        /// <param name="planuuid"></param>
        public void KeywordCheckByPlanUid(string planuuid)
        {
            // Reads the changed keywords of one plan. PlanCheck calls it after
            // GroupCheckByPlanUid, which filled groupDeleteList and the failed-group set for this
            // plan.
            try
            {
                SqlWhere wherePlanUuid = new SqlWhere();
                wherePlanUuid.ColumnName = EKeyWord.Planuuid.ToString();
                wherePlanUuid.Search = SearchSign.Equal;
                wherePlanUuid.Value = planuuid;
                wherePlanUuid.Connection = ConnectionSign.And;

                SqlWhere whereTag = new SqlWhere();
                whereTag.ColumnName = EKeyWord.Tag.ToString();
                whereTag.Search = SearchSign.In;
                // Add, Update and Delete only, so Static keywords are never read.
                whereTag.Value = new string[] { ((int)OnlineType.Add).ToString(), 
                                                ((int)OnlineType.Update).ToString(), ((int)OnlineType.Delete).ToString() };
                whereTag.Connection = ConnectionSign.And;

                // Both conditions are joined with And: the row's plan equals the given plan and
                // its tag is a changed one.
                BKeyWord.GetDataReader(aDBKey, new List<SqlWhere>() { wherePlanUuid, whereTag }, null, null, null, 
                    new IDbDataReaderCallBack(reader =>
                        {
                            if (reader != null)
                            {
                                while (reader.Read())
                                {
                                    string rowPlanuuid = reader[EKeyWord.Planuuid.ToString()].ToString();
                                    string groupuuid = reader[EKeyWord.Groupuuid.ToString()].ToString();
                                    string keyuuid = reader[EKeyWord.KeyWorduuid.ToString()].ToString();
                                    string keyname = reader[EKeyWord.KeyWord.ToString()].ToString();
                                    long local = (long)reader[EKeyWord.LocalState.ToString()];
                                    OnlineType tag = (OnlineType)(long)reader[EKeyWord.Tag.ToString()];
                                    // Keywords under a group queued for deletion are skipped
                                    // without being counted, queued or reported, errors included.
                                    if (!groupDeleteList.Contains(groupuuid))
                                    {
                                        if (local == 0)//本地无错误
                                        {
                                            switch (tag)
                                            {
                                                case OnlineType.Add:
                                                    // The row's group is tested against the failed-group
                                                    // set that GroupCheckByPlanUid just filled for this
                                                    // plan.
                                                    long tempPlanUuid = 0;
                                                    long tempGroupUuid = 0;
                                                    //如果所属计划新增却没有成功
                                                    if (DicAddedPlanErrorUuids.TryGetValue(rowPlanuuid, out tempPlanUuid))
                                                    {
                                                        keywordErrorCount++;
                                                    }
                                                    else if (DicAddedGroupErrorUuids.TryGetValue(groupuuid, out tempGroupUuid))
                                                    {
                                                        keywordErrorCount++;
                                                    }
                                                    else
                                                    {
                                                        // Queued only when neither the plan nor the group
                                                        // failed to add.
                                                        keywordAddList.Add(keyuuid);
                                                    }
                                                    break;
                                                case OnlineType.Update:
                                                    keywordUpdateList.Add(keyuuid);
                                                    break;
                                                case OnlineType.Delete:
                                                    keywordDeleteList.Add(keyuuid);
                                                    break;
                                                default:
                                                    break;
                                            }
                                        }
                                        else
                                        {
                                            // The keyword's own error, counted and reported
                                            // whatever its tag.
                                            keywordErrorCount++;
                                            errorMsg.Add(new ErrorMessageInfo() { ErrorCode = local, ItemName = keyname, ItemType = DataType.Keyword, ErrorMsg = Error.ShenmaError.ShenmaHeaderError.GetErrorMessage(local.ToString()) });
                                        }
                                    }
                                }
                            }
                        }
                ),
                    EKeyWord.KeyWorduuid,
                    EKeyWord.Planuuid,
                    EKeyWord.Groupuuid,
                    EKeyWord.LocalState,
                    EKeyWord.Tag,
                    EKeyWord.KeyWord);

            }
            catch (Exception exp)
            {
                // Logs and rethrows, which ends the plan walk and DoWork.
                Pro.Log.MyLog.Shenma.Print.Error("KeywordCheckByPlanUuid Error:" + exp);
                throw exp;
            }
        }
        /// <summary>
        /// 创意检查
        /// </summary>
        /// <param name="groupuuid"></param>
        public void IdeaCheckByGroupUid(string groupuuid)
        {
            // Reads the changed ideas of one group; GroupCheck calls it for each clean group not
            // tagged Delete.
            try
            {
                SqlWhere whereGroupUuid = new SqlWhere();
                whereGroupUuid.ColumnName = EIdea.Groupuuid.ToString();
                whereGroupUuid.Search = SearchSign.Equal;
                whereGroupUuid.Value = groupuuid;
                whereGroupUuid.Connection = ConnectionSign.And;

                SqlWhere whereTag = new SqlWhere();
                whereTag.ColumnName = EIdea.Tag.ToString();
                whereTag.Search = SearchSign.In;
                // Add, Update and Delete only, so unchanged ideas are not read.
                whereTag.Value = new string[] { ((int)OnlineType.Add).ToString(), 
                                                ((int)OnlineType.Update).ToString(), ((int)OnlineType.Delete).ToString() };
                whereTag.Connection = ConnectionSign.And;


                // The group and tag conditions are joined with And.
                BIdea.GetDataReader(aDBKey, new List<SqlWhere>() { whereGroupUuid, whereTag }, null, null, null, 
                    new IDbDataReaderCallBack(reader =>
                        {
                            if (reader != null)
                            {
                                while (reader.Read())
                                {
                                    string planuuid = reader[EIdea.Planuuid.ToString()].ToString();
                                    string rowGroupuuid = reader[EIdea.Groupuuid.ToString()].ToString();
                                    // Despite its name, keyuuid holds the idea uuid here, and
                                    // keyname holds its Title.
                                    string keyuuid = reader[EIdea.Ideauuid.ToString()].ToString();
                                    string keyname = reader[EIdea.Title.ToString()].ToString();
                                    long local = (long)reader[EIdea.LocalState.ToString()];
                                    OnlineType tag = (OnlineType)(long)reader[EIdea.Tag.ToString()];
                                    // No parent validation here; GroupCheck has already dealt with
                                    // the group and its plan.
                                    if (local == 0)//本地无错误
                                    {
                                        switch (tag)
                                        {
                                            case OnlineType.Add:
                                                // A new idea under a failed plan or group counts
                                                // once as an idea error.
                                                long tempPlanUuid = 0;
                                                long tempGroupUuid = 0;
                                                //如果所属计划新增却没有成功
                                                if (DicAddedPlanErrorUuids.TryGetValue(planuuid, out tempPlanUuid))
                                                {
                                                    ideaErrorCount++;
                                                }
                                                else if (DicAddedGroupErrorUuids.TryGetValue(rowGroupuuid, out tempGroupUuid))
                                                {
                                                    ideaErrorCount++;
                                                }
                                                else
                                                {
                                                    // Queued only when both parents are clear.
                                                    ideaAddList.Add(keyuuid);
                                                }
                                                break;
                                            case OnlineType.Update:
                                                ideaUpdateList.Add(keyuuid);
                                                break;
                                            case OnlineType.Delete:
                                                ideaDeleteList.Add(keyuuid);
                                                break;
                                            default:
                                                break;
                                        }
                                    }
                                    else
                                    {
                                        // The idea's own error, reported with its Title.
                                        ideaErrorCount++;
                                        errorMsg.Add(new ErrorMessageInfo() { ErrorCode = local, ItemName = keyname, ItemType = DataType.Idea, ErrorMsg = Error.ShenmaError.ShenmaHeaderError.GetErrorMessage(local.ToString()) });
                                    }
                                }
                            }
                        }
                ),
                    EIdea.Ideauuid,
                    EIdea.Planuuid,
                    EIdea.Groupuuid,
                    EIdea.LocalState,
                    EIdea.Tag,
                    EIdea.Title
               );

            }
            catch (Exception exp)
            {
                // Logs and rethrows, ending the group walk.
                Pro.Log.MyLog.Shenma.Print.Error("IdeaCheckByGroupUuid Error:" + exp);
                throw exp;
            }
        }
        /// <summary>
        /// 通过计划查询创意
        /// </summary>
        /// <param name="planuuid"></param>
        public void IdeaCheckByPlanUid(string planuuid)
        {
            // Reads the changed ideas of one plan. It runs after GroupCheckByPlanUid, so
            // groupDeleteList and the failed-group set already reflect this plan's groups.
            try
            {
                SqlWhere wherePlanUuid = new SqlWhere();
                wherePlanUuid.ColumnName = EIdea.Planuuid.ToString();
                wherePlanUuid.Search = SearchSign.Equal;
                wherePlanUuid.Value = planuuid;
                wherePlanUuid.Connection = ConnectionSign.And;

                SqlWhere whereTag = new SqlWhere();
                whereTag.ColumnName = EIdea.Tag.ToString();
                whereTag.Search = SearchSign.In;
                // Add, Update and Delete only.
                whereTag.Value = new string[] { ((int)OnlineType.Add).ToString(), 
                                                ((int)OnlineType.Update).ToString(), ((int)OnlineType.Delete).ToString() };
                whereTag.Connection = ConnectionSign.And;

                // The plan and tag conditions are joined with And.
                BIdea.GetDataReader(aDBKey, new List<SqlWhere>() { wherePlanUuid, whereTag }, null, null, null, 
                    new IDbDataReaderCallBack(reader =>
                        {
                            if (reader != null)
                            {
                                while (reader.Read())
                                {
                                    string rowPlanuuid = reader[EIdea.Planuuid.ToString()].ToString();
                                    string groupuuid = reader[EIdea.Groupuuid.ToString()].ToString();
                                    string keyuuid = reader[EIdea.Ideauuid.ToString()].ToString();
                                    string keyname = reader[EIdea.Title.ToString()].ToString();
                                    long local = (long)reader[EIdea.LocalState.ToString()];
                                    OnlineType tag = (OnlineType)(long)reader[EIdea.Tag.ToString()];
                                    // Ideas under a group queued for deletion are skipped
                                    // entirely, errors included.
                                    if (!groupDeleteList.Contains(groupuuid))
                                    {
                                        if (local == 0)//本地无错误
                                        {
                                            switch (tag)
                                            {
                                                case OnlineType.Add:
                                                    // The plan test uses the plan uuid read from the
                                                    // row, and the group test uses the row's group uuid.
                                                    long tempPlanUuid = 0;
                                                    long tempGroupUuid = 0;
                                                    //如果所属计划新增却没有成功
                                                    if (DicAddedPlanErrorUuids.TryGetValue(rowPlanuuid, out tempPlanUuid))
                                                    {
                                                        ideaErrorCount++;
                                                    }
                                                    else if (DicAddedGroupErrorUuids.TryGetValue(groupuuid, out tempGroupUuid))
                                                    {
                                                        ideaErrorCount++;
                                                    }
                                                    else
                                                    {
                                                        // Queued only when both parents are clear.
                                                        ideaAddList.Add(keyuuid);
                                                    }
                                                    break;
                                                case OnlineType.Update:
                                                    ideaUpdateList.Add(keyuuid);
                                                    break;
                                                case OnlineType.Delete:
                                                    ideaDeleteList.Add(keyuuid);
                                                    break;
                                                default:
                                                    break;
                                            }
                                        }
                                        else
                                        {
                                            // The idea's own error, reported with its Title.
                                            ideaErrorCount++;
                                            errorMsg.Add(new ErrorMessageInfo() { ErrorCode = local, ItemName = keyname, ItemType = DataType.Idea, ErrorMsg = Error.ShenmaError.ShenmaHeaderError.GetErrorMessage(local.ToString()) });
                                        }
                                    }
                                }
                            }
                        }
                ),
                    EIdea.Ideauuid,
                    EIdea.Planuuid,
                    EIdea.Groupuuid,
                    EIdea.LocalState,
                    EIdea.Tag,
                    EIdea.Title
               );

            }
            catch (Exception exp)
            {
                // Logs and rethrows, ending the plan walk.
                Pro.Log.MyLog.Shenma.Print.Error("IdeaCheckByPlanUuid Error:" + exp);
                throw exp;
            }
        }

        /// <summary>
        /// 单元上传子链检查
        /// </summary>
        public void SublinkCheckByGroupUid(string groupuuid)
        {
            // Reads the changed sublinks of one group; GroupCheck calls it for each clean group
            // not tagged Delete. Here whereTag holds the group condition and whereDel holds the
            // tag filter.
            try
            {
                SqlWhere whereTag = new SqlWhere();
                whereTag.ColumnName = ESublink.Groupuuid.ToString();
                whereTag.Search = SearchSign.Equal;
                whereTag.Value = groupuuid;
                whereTag.Connection = ConnectionSign.And;

                SqlWhere whereDel = new SqlWhere();
                whereDel.ColumnName = ESublink.Tag.ToString();
                whereDel.Search = SearchSign.In;
                // Add, Update and Delete only, so unchanged sublinks are not read.
                whereDel.Value = new string[] { ((int)OnlineType.Add).ToString(), 
                                                ((int)OnlineType.Update).ToString(), ((int)OnlineType.Delete).ToString() };
                whereDel.Connection = ConnectionSign.And;


                // The group and tag conditions are joined with And.
                BSublink.GetDataReader(aDBKey, new List<SqlWhere>() { whereTag, whereDel }, null, null, null,
                    new IDbDataReaderCallBack(reader =>
                        {
                            if (reader != null)
                            {
                                while (reader.Read())
                                {
                                    string planuuid = reader[ESublink.Planuuid.ToString()].ToString();
                                    string rowGroupuuid = reader[ESublink.Groupuuid.ToString()].ToString();
                                    string sublinkid = reader[ESublink.Sublinkuuid.ToString()].ToString();
                                    long local = (long)reader[ESublink.LocalState.ToString()];
                                    OnlineType tag = (OnlineType)(long)reader[ESublink.Tag.ToString()];
                                    // No parent validation here and no groupDeleteList test; the
                                    // group passed in is never one tagged Delete.
                                    if (local == 0)//本地无错误
                                    {
                                        switch (tag)
                                        {
                                            case OnlineType.Add:
                                                // A new sublink under a failed plan or group counts
                                                // once as a sublink error.
                                                long tempPlanUuid = 0;
                                                long tempGroupUuid = 0;
                                                //如果所属计划新增却没有成功
                                                if (DicAddedPlanErrorUuids.TryGetValue(planuuid, out tempPlanUuid))
                                                {
                                                    sublinkErrorCount++;
                                                }
                                                else if (DicAddedGroupErrorUuids.TryGetValue(rowGroupuuid, out tempGroupUuid))
                                                {
                                                    sublinkErrorCount++;
                                                }
                                                else
                                                {
                                                    // Queued only when both parents are clear.
                                                    sublinkAddList.Add(sublinkid);
                                                }
                                                break;
                                            case OnlineType.Update:
                                                sublinkUpdateList.Add(sublinkid);
                                                break;
                                            case OnlineType.Delete:
                                                sublinkDeleteList.Add(sublinkid);
                                                break;
                                            default:
                                                break;
                                        }
                                    }
                                    else
                                    {
                                        sublinkErrorCount++;
                                        // The sublink text is not among the columns read, so error
                                        // lines use a fixed label as the item name.
                                        errorMsg.Add(new ErrorMessageInfo() { ErrorCode = local, ItemName = "子链", ItemType = DataType.Sublink, ErrorMsg = Error.ShenmaError.ShenmaHeaderError.GetErrorMessage(local.ToString()) });
                                    }
                                }
                            }
                        }
                ),
                    ESublink.Planuuid,
                    ESublink.Groupuuid,
                    ESublink.Sublinkuuid,
                    ESublink.LocalState,
                    ESublink.Tag);
            }
            catch (Exception exp)
            {
                // Logs and rethrows, ending the group walk.
                Pro.Log.MyLog.Shenma.Print.Error("SublinkCheckByGroupUuid Error:" + exp);
                throw exp;
            }
        }

        /// <summary>
        /// 计划上传子链检查
        /// </summary>
        public void SublinkCheckByPlanUid(string planuuid)
        {
            // Reads the changed sublinks of one plan, after GroupCheckByPlanUid has sorted that
            // plan's groups.
            try
            {
                SqlWhere wherePlanUuid = new SqlWhere();
                wherePlanUuid.ColumnName = ESublink.Planuuid.ToString();
                wherePlanUuid.Search = SearchSign.Equal;
                wherePlanUuid.Value = planuuid;
                wherePlanUuid.Connection = ConnectionSign.And;

                SqlWhere whereDel = new SqlWhere();
                whereDel.ColumnName = ESublink.Tag.ToString();
                whereDel.Search = SearchSign.In;
                // Add, Update and Delete only.
                whereDel.Value = new string[] { ((int)OnlineType.Add).ToString(), 
                                                ((int)OnlineType.Update).ToString(), ((int)OnlineType.Delete).ToString() };
                whereDel.Connection = ConnectionSign.And;

                // The plan and tag conditions are joined with And.
                BSublink.GetDataReader(aDBKey, new List<SqlWhere>() { wherePlanUuid, whereDel }, null, null, null,
                    new IDbDataReaderCallBack(reader =>
                        {
                            if (reader != null)
                            {
                                while (reader.Read())
                                {
                                    string rowPlanuuid = reader[ESublink.Planuuid.ToString()].ToString();
                                    string groupuuid = reader[ESublink.Groupuuid.ToString()].ToString();
                                    string sublinkid = reader[ESublink.Sublinkuuid.ToString()].ToString();
                                    long local = (long)reader[ESublink.LocalState.ToString()];
                                    OnlineType tag = (OnlineType)(long)reader[ESublink.Tag.ToString()];
                                    // Sublinks under a group queued for deletion are skipped
                                    // entirely.
                                    if (!groupDeleteList.Contains(groupuuid))
                                    {
                                        if (local == 0)//本地无错误
                                        {
                                            switch (tag)
                                            {
                                                case OnlineType.Add:
                                                    // A new sublink under a failed plan or group counts
                                                    // once as a sublink error.
                                                    long tempPlanUuid = 0;
                                                    long tempGroupUuid = 0;
                                                    //如果所属计划新增却没有成功
                                                    if (DicAddedPlanErrorUuids.TryGetValue(rowPlanuuid, out tempPlanUuid))
                                                    {
                                                        sublinkErrorCount++;
                                                    }
                                                    else if (DicAddedGroupErrorUuids.TryGetValue(groupuuid, out tempGroupUuid))
                                                    {
                                                        sublinkErrorCount++;
                                                    }
                                                    else
                                                    {
                                                        // Queued only when both parents are clear.
                                                        sublinkAddList.Add(sublinkid);
                                                    }
                                                    break;
                                                case OnlineType.Update:
                                                    sublinkUpdateList.Add(sublinkid);
                                                    break;
                                                case OnlineType.Delete:
                                                    sublinkDeleteList.Add(sublinkid);
                                                    break;
                                                default:
                                                    break;
                                            }
                                        }
                                        else
                                        {
                                            // A fixed label stands as the item name, since no text
                                            // column is read.
                                            sublinkErrorCount++;
                                            errorMsg.Add(new ErrorMessageInfo() { ErrorCode = local, ItemName = "子链", ItemType = DataType.Sublink, ErrorMsg = Error.ShenmaError.ShenmaHeaderError.GetErrorMessage(local.ToString()) });
                                        }
                                    }
                                }
                            }
                        }
                ),
                    ESublink.Planuuid,
                    ESublink.Groupuuid,
                    ESublink.Sublinkuuid,
                    ESublink.LocalState,
                    ESublink.Tag);
            }
            catch (Exception exp)
            {
                // Logs and rethrows, ending the plan walk.
                Pro.Log.MyLog.Shenma.Print.Error("SublinkCheckByPlanUuid Error:" + exp);
                throw exp;
            }
        }

        /// <summary>
        /// 计划和单元上传手机的检查
        /// </summary>
        /// <param name="planuuid">计划</param>
        /// <param name="groupuuid">单元</param>
        public void phoneCheckByParentUid(string planuuid = "", string groupuuid = "")
        {
            // Each non-empty argument adds its own equality condition, so phones can be matched by
            // plan, by group or by both. With both empty, only the tag filter is left and every
            // changed phone in the table matches. PlanCheck passes a plan uuid, and GroupCheck
            // passes only a group uuid.
            try
            {
                //获得筛选条件
                List<SqlWhere> argPhoneWheres = new List<SqlWhere>();
                //推广计划
                if (!string.IsNullOrEmpty(planuuid))
                {
                    // The plan condition, added only when a plan uuid was given.
                    SqlWhere whereplanuuid = new SqlWhere();
                    whereplanuuid.ColumnName = EPhone.Planuuid.ToString();
                    whereplanuuid.Search = SearchSign.Equal;
                    whereplanuuid.Value = planuuid;
                    whereplanuuid.Connection = ConnectionSign.And;
                    argPhoneWheres.Add(whereplanuuid);
                }
                //推广单元
                if (!string.IsNullOrEmpty(groupuuid))
                {
                    // The group condition, added only when a group uuid was given.
                    SqlWhere wheregroupuuid = new SqlWhere();
                    wheregroupuuid.ColumnName = EPhone.Groupuuid.ToString();
                    wheregroupuuid.Search = SearchSign.Equal;
                    wheregroupuuid.Value = groupuuid;
                    wheregroupuuid.Connection = ConnectionSign.And;
                    argPhoneWheres.Add(wheregroupuuid);
                }

                // The tag filter is always added last, so the query never reads Static phones.
                SqlWhere whereTag = new SqlWhere();
                whereTag.ColumnName = EPhone.Tag.ToString();
                whereTag.Search = SearchSign.In;
                whereTag.Value = new string[] { ((int)OnlineType.Add).ToString(), 
                                                ((int)OnlineType.Update).ToString(), ((int)OnlineType.Delete).ToString() };
                whereTag.Connection = ConnectionSign.And;
                argPhoneWheres.Add(whereTag);

                // All collected conditions are joined with And.
                BPhone.GetDataReader(aDBKey, argPhoneWheres, null, null, null,
                    new IDbDataReaderCallBack(reader =>
                        {
                            if (reader != null)
                            {
                                while (reader.Read())
                                {
                                    string rowPlanuuid = reader[EPhone.Planuuid.ToString()].ToString();
                                    string rowGroupuuid = reader[EPhone.Groupuuid.ToString()].ToString();
                                    string phoneuuid = reader[EPhone.Phoneuuid.ToString()].ToString();
                                    long local = (long)reader[EPhone.LocalState.ToString()];
                                    OnlineType tag = (OnlineType)(long)reader[EPhone.Tag.ToString()];
                                    // Rows under groups queued for deletion are skipped. From
                                    // GroupCheck this never hits the group passed in, since a
                                    // group tagged Delete does not reach the child walk.
                                    if (!groupDeleteList.Contains(rowGroupuuid))
                                    {
                                        if (local == 0)//本地无错误
                                        {
                                            switch (tag)
                                            {
                                                case OnlineType.Add:
                                                    // Both parent tests use the uuids read from the row,
                                                    // not the arguments, so a plan-only call still
                                                    // checks each phone's own group.
                                                    long tempPlanUuid = 0;
                                                    long tempGroupUuid = 0;
                                                    //如果所属计划新增却没有成功
                                                    if (DicAddedPlanErrorUuids.TryGetValue(rowPlanuuid, out tempPlanUuid))
                                                    {
                                                        phoneErrorCount++;
                                                    }
                                                    else if (DicAddedGroupErrorUuids.TryGetValue(rowGroupuuid, out tempGroupUuid))
                                                    {
                                                        phoneErrorCount++;
                                                    }
                                                    else
                                                    {
                                                        // Queued only when both parents are clear.
                                                        phoneAddList.Add(phoneuuid);
                                                    }
                                                    break;
                                                case OnlineType.Update:
                                                    phoneUpdateList.Add(phoneuuid);
                                                    break;
                                                case OnlineType.Delete:
                                                    phoneDeleteList.Add(phoneuuid);
                                                    break;
                                                default:
                                                    break;
                                            }
                                        }
                                        else
                                        {
                                            phoneErrorCount++;
                                            // The phone number is not read here, so a fixed label
                                            // stands as the item name.
                                            errorMsg.Add(new ErrorMessageInfo() { ErrorCode = local, ItemName = "电话", ItemType = DataType.Phone, ErrorMsg = Error.ShenmaError.ShenmaHeaderError.GetErrorMessage(local.ToString()) });
                                        }
                                    }
                                }
                            }
                        }
                ),
                    EPhone.Planuuid,
                    EPhone.Groupuuid,
                    EPhone.Phoneuuid,
                    EPhone.LocalState,
                    EPhone.Tag);
            }
            catch (Exception exp)
            {
                // Logs and rethrows, ending the walk that called it.
                Pro.Log.MyLog.Shenma.Print.Error("phoneCheckByGroupUuid Error:" + exp);
                throw exp;
            }
        }

        /// <summary>
        /// 计划和单元上传app的检查
        /// </summary>
        /// <param name="planuuid">计划</param>
        /// <param name="groupuuid">单元</param>
        public void AppCheckByParentUid(string planuuid = "", string groupuuid = "")
        {
            // Apps are matched the same way as phones: each non-empty argument adds a condition,
            // and with both empty only the tag filter applies, so every changed app in the table
            // matches.
            try
            {
                //获得筛选条件
                List<SqlWhere> argAppWheres = new List<SqlWhere>();
                //推广计划
                if (!string.IsNullOrEmpty(planuuid))
                {
                    // Plan condition, only for a non-empty plan uuid.
                    SqlWhere whereplanuuid = new SqlWhere();
                    whereplanuuid.ColumnName = EAPP.Planuuid.ToString();
                    whereplanuuid.Search = SearchSign.Equal;
                    whereplanuuid.Value = planuuid;
                    whereplanuuid.Connection = ConnectionSign.And;
                    argAppWheres.Add(whereplanuuid);
                }
                //推广单元
                if (!string.IsNullOrEmpty(groupuuid))
                {
                    // Group condition, only for a non-empty group uuid.
                    SqlWhere wheregroupuuid = new SqlWhere();
                    wheregroupuuid.ColumnName = EAPP.Groupuuid.ToString();
                    wheregroupuuid.Search = SearchSign.Equal;
                    wheregroupuuid.Value = groupuuid;
                    wheregroupuuid.Connection = ConnectionSign.And;
                    argAppWheres.Add(wheregroupuuid);
                }

                // The tag filter always applies, so unchanged apps are never read.
                SqlWhere whereTag = new SqlWhere();
                whereTag.ColumnName = EAPP.Tag.ToString();
                whereTag.Search = SearchSign.In;
                whereTag.Value = new string[] { ((int)OnlineType.Add).ToString(), 
                                                ((int)OnlineType.Update).ToString(), ((int)OnlineType.Delete).ToString() };
                whereTag.Connection = ConnectionSign.And;
                argAppWheres.Add(whereTag);

                BAPP.GetDataReader(aDBKey, argAppWheres, null, null, null,
                    new IDbDataReaderCallBack(reader =>
                        {
                            if (reader != null)
                            {
                                while (reader.Read())
                                {
                                    string rowPlanuuid = reader[EAPP.Planuuid.ToString()].ToString();
                                    string rowGroupuuid = reader[EAPP.Groupuuid.ToString()].ToString();
                                    string Appuuid = reader[EAPP.APPuuid.ToString()].ToString();
                                    long local = (long)reader[EAPP.LocalState.ToString()];
                                    OnlineType tag = (OnlineType)(long)reader[EAPP.Tag.ToString()];
                                    // Apps under a group queued for deletion are skipped entirely.
                                    if (!groupDeleteList.Contains(rowGroupuuid))
                                    {
                                        if (local == 0)//本地无错误
                                        {
                                            switch (tag)
                                            {
                                                case OnlineType.Add:
                                                    // A new app under a failed plan or group, read from
                                                    // the row, counts once as an app error.
                                                    long tempPlanUuid = 0;
                                                    long tempGroupUuid = 0;
                                                    //如果所属计划新增却没有成功
                                                    if (DicAddedPlanErrorUuids.TryGetValue(rowPlanuuid, out tempPlanUuid))
                                                    {
                                                        appErrorCount++;
                                                    }
                                                    else if (DicAddedGroupErrorUuids.TryGetValue(rowGroupuuid, out tempGroupUuid))
                                                    {
                                                        appErrorCount++;
                                                    }
                                                    else
                                                    {
                                                        // Queued only when both parents are clear.
                                                        AppAddList.Add(Appuuid);
                                                    }
                                                    break;
                                                case OnlineType.Update:
                                                    AppUpdateList.Add(Appuuid);
                                                    break;
                                                case OnlineType.Delete:
                                                    AppDeleteList.Add(Appuuid);
                                                    break;
                                                default:
                                                    break;
                                            }
                                        }
                                        else
                                        {
                                            appErrorCount++;
                                            // A fixed label stands as the item name, since the app
                                            // name is not read.
                                            errorMsg.Add(new ErrorMessageInfo() { ErrorCode = local, ItemName = "App", ItemType = DataType.App, ErrorMsg = Error.ShenmaError.ShenmaHeaderError.GetErrorMessage(local.ToString()) });
                                        }
                                    }

                                }
                            }
                        }
                ),
                EAPP.Planuuid,
                    EAPP.Groupuuid,
                    EAPP.APPuuid,
                    EAPP.LocalState,
                    EAPP.Tag
                    );
            }
            catch (Exception exp)
            {
                // Logs and rethrows, ending the walk that called it.
                Pro.Log.MyLog.Shenma.Print.Error("AppCheckByParentUuid Error:" + exp);
                throw exp;
            }
        }

        #region 样式检查
        /// <summary>
        /// 图文强
        /// </summary>
        /// <param name="planuuid"></param>
        /// <param name="groupuuid"></param>
        public void CssCheckByParentUid(string planuuid = "", string groupuuid = "")
        {
            // Image-text style items matched by plan, by group or by both. An empty argument drops
            // its condition, and with both empty only the tag filter applies.
            try
            {
                //获得筛选条件
                List<SqlWhere> argAppWheres = new List<SqlWhere>();
                //推广计划
                if (!string.IsNullOrEmpty(planuuid))
                {
                    // Plan condition, only for a non-empty plan uuid.
                    SqlWhere whereplanuuid = new SqlWhere();
                    whereplanuuid.ColumnName = EAdvancedCss.Planuuid.ToString();
                    whereplanuuid.Search = SearchSign.Equal;
                    whereplanuuid.Value = planuuid;
                    whereplanuuid.Connection = ConnectionSign.And;
                    argAppWheres.Add(whereplanuuid);
                }
                //推广单元
                if (!string.IsNullOrEmpty(groupuuid))
                {
                    // Group condition, only for a non-empty group uuid.
                    SqlWhere wheregroupuuid = new SqlWhere();
                    wheregroupuuid.ColumnName = EAdvancedCss.Groupuuid.ToString();
                    wheregroupuuid.Search = SearchSign.Equal;
                    wheregroupuuid.Value = groupuuid;
                    wheregroupuuid.Connection = ConnectionSign.And;
                    argAppWheres.Add(wheregroupuuid);
                }

                // The tag filter always applies.
                SqlWhere whereTag = new SqlWhere();
                whereTag.ColumnName = EAdvancedCss.Tag.ToString();
                whereTag.Search = SearchSign.In;
                whereTag.Value = new string[] { ((int)OnlineType.Add).ToString(), 
                                                ((int)OnlineType.Update).ToString(), ((int)OnlineType.Delete).ToString() };
                whereTag.Connection = ConnectionSign.And;
                argAppWheres.Add(whereTag);

                BAdvancedCss.GetDataReader(aDBKey, argAppWheres, null, null, null,
                    new IDbDataReaderCallBack(reader =>
                        {
                            if (reader != null)
                            {
                                while (reader.Read())
                                {
                                    string rowPlanuuid = reader[EAdvancedCss.Planuuid.ToString()].ToString();
                                    string rowGroupuuid = reader[EAdvancedCss.Groupuuid.ToString()].ToString();
                                    string id = reader[EAdvancedCss.AdvancedCssUuid.ToString()].ToString();
                                    long local = (long)reader[EAdvancedCss.LocalState.ToString()];
                                    OnlineType tag = (OnlineType)(long)reader[EAdvancedCss.Tag.ToString()];
                                    // Items under a group queued for deletion are skipped
                                    // entirely.
                                    if (!groupDeleteList.Contains(rowGroupuuid))
                                    {
                                        if (local == 0)//本地无错误
                                        {
                                            switch (tag)
                                            {
                                                case OnlineType.Add:
                                                    // A new item under a failed plan or group counts
                                                    // once as a css error.
                                                    long tempPlanUuid = 0;
                                                    long tempGroupUuid = 0;
                                                    //如果所属计划新增却没有成功
                                                    if (DicAddedPlanErrorUuids.TryGetValue(rowPlanuuid, out tempPlanUuid))
                                                    {
                                                        cssErrorCount++;
                                                    }
                                                    else if (DicAddedGroupErrorUuids.TryGetValue(rowGroupuuid, out tempGroupUuid))
                                                    {
                                                        cssErrorCount++;
                                                    }
                                                    else
                                                    {
                                                        // Queued only when both parents are clear.
                                                        cssAddList.Add(id);
                                                    }
                                                    break;
                                                case OnlineType.Update:
                                                    cssUpdateList.Add(id);
                                                    break;
                                                case OnlineType.Delete:
                                                    cssDeleteList.Add(id);
                                                    break;
                                                default:
                                                    break;
                                            }
                                        }
                                        else
                                        {
                                            cssErrorCount++;
                                            // ItemName is not set, so it stays null, and
                                            // string.Format prints a null argument as empty text
                                            // in the error line.
                                            errorMsg.Add(new ErrorMessageInfo() { ErrorCode = local, ItemType = DataType.Css, ErrorMsg = Error.ShenmaError.ShenmaHeaderError.GetErrorMessage(local.ToString()) });
                                        }
                                    }
                                }
                            }
                        }
                ),
                EAdvancedCss.Planuuid,
                    EAdvancedCss.Groupuuid,
                    EAdvancedCss.AdvancedCssUuid,
                    EAdvancedCss.LocalState,
                    EAdvancedCss.Tag
                    );
            }
            catch (Exception exp)
            {
                // Logs and rethrows, ending the walk that called it.
                Pro.Log.MyLog.Shenma.Print.Error("CssCheckByParentUid Error:" + exp);
                throw exp;
            }
        }
        /// <summary>
        /// 高级APP检查
        /// </summary>
        /// <param name="planuuid"></param>
        /// <param name="groupuuid"></param>
        public void AdvAppCheckByParentUid(string planuuid = "", string groupuuid = "")
        {
            // Advanced app items matched by plan, by group or by both, with the same
            // empty-argument rule as the other by-parent checks.
            try
            {
                //获得筛选条件
                List<SqlWhere> argAppWheres = new List<SqlWhere>();
                //推广计划
                if (!string.IsNullOrEmpty(planuuid))
                {
                    // Plan condition, only for a non-empty plan uuid.
                    SqlWhere whereplanuuid = new SqlWhere();
                    whereplanuuid.ColumnName = EAdvancedAPP.Planuuid.ToString();
                    whereplanuuid.Search = SearchSign.Equal;
                    whereplanuuid.Value = planuuid;
                    whereplanuuid.Connection = ConnectionSign.And;
                    argAppWheres.Add(whereplanuuid);
                }
                //推广单元
                if (!string.IsNullOrEmpty(groupuuid))
                {
                    // Group condition, only for a non-empty group uuid.
                    SqlWhere wheregroupuuid = new SqlWhere();
                    wheregroupuuid.ColumnName = EAdvancedAPP.Groupuuid.ToString();
                    wheregroupuuid.Search = SearchSign.Equal;
                    wheregroupuuid.Value = groupuuid;
                    wheregroupuuid.Connection = ConnectionSign.And;
                    argAppWheres.Add(wheregroupuuid);
                }

                // The tag filter always applies.
                SqlWhere whereTag = new SqlWhere();
                whereTag.ColumnName = EAdvancedAPP.Tag.ToString();
                whereTag.Search = SearchSign.In;
                whereTag.Value = new string[] { ((int)OnlineType.Add).ToString(), 
                                                ((int)OnlineType.Update).ToString(), ((int)OnlineType.Delete).ToString() };
                whereTag.Connection = ConnectionSign.And;
                argAppWheres.Add(whereTag);

                BAdvancedAPP.GetDataReader(aDBKey, argAppWheres, null, null, null,
                    new IDbDataReaderCallBack(reader =>
                        {
                            if (reader != null)
                            {
                                while (reader.Read())
                                {
                                    string rowPlanuuid = reader[EAdvancedAPP.Planuuid.ToString()].ToString();
                                    string rowGroupuuid = reader[EAdvancedAPP.Groupuuid.ToString()].ToString();
                                    string id = reader[EAdvancedAPP.AdvancedAPPUuid.ToString()].ToString();
                                    long local = (long)reader[EAdvancedAPP.LocalState.ToString()];
                                    OnlineType tag = (OnlineType)(long)reader[EAdvancedAPP.Tag.ToString()];
                                    // Items under a group queued for deletion are skipped
                                    // entirely.
                                    if (!groupDeleteList.Contains(rowGroupuuid))
                                    {
                                        if (local == 0)//本地无错误
                                        {
                                            switch (tag)
                                            {
                                                case OnlineType.Add:
                                                    // A new item under a failed plan or group counts
                                                    // once as an advApp error.
                                                    long tempPlanUuid = 0;
                                                    long tempGroupUuid = 0;
                                                    //如果所属计划新增却没有成功
                                                    if (DicAddedPlanErrorUuids.TryGetValue(rowPlanuuid, out tempPlanUuid))
                                                    {
                                                        advAppErrorCount++;
                                                    }
                                                    else if (DicAddedGroupErrorUuids.TryGetValue(rowGroupuuid, out tempGroupUuid))
                                                    {
                                                        advAppErrorCount++;
                                                    }
                                                    else
                                                    {
                                                        // Queued only when both parents are clear.
                                                        advAppAddList.Add(id);
                                                    }
                                                    break;
                                                case OnlineType.Update:
                                                    advAppUpdateList.Add(id);
                                                    break;
                                                case OnlineType.Delete:
                                                    advAppDeleteList.Add(id);
                                                    break;
                                                default:
                                                    break;
                                            }
                                        }
                                        else
                                        {
                                            advAppErrorCount++;
                                            // ItemName stays null and prints as empty text in the
                                            // error line.
                                            errorMsg.Add(new ErrorMessageInfo() { ErrorCode = local, ItemType = DataType.AdvanceApp, ErrorMsg = Error.ShenmaError.ShenmaHeaderError.GetErrorMessage(local.ToString()) });
                                        }
                                    }
                                }
                            }
                        }
                ),
                EAdvancedAPP.Planuuid,
                    EAdvancedAPP.Groupuuid,
                    EAdvancedAPP.AdvancedAPPUuid,
                    EAdvancedAPP.LocalState,
                    EAdvancedAPP.Tag
                    );
            }
            catch (Exception exp)
            {
                // Logs and rethrows, ending the walk that called it.
                Pro.Log.MyLog.Shenma.Print.Error("AdvAppCheckByParentUid Error:" + exp);
                throw exp;
            }
        }
        /// <summary>
        /// 黄金地带检查
        /// </summary>
        /// <param name="planuuid"></param>
        /// <param name="groupuuid"></param>
        public void GoldenCheckByParentUid(string planuuid = "", string groupuuid = "")
        {
            // Golden items matched by plan, by group or by both, with the same empty-argument rule
            // as the other by-parent checks.
            try
            {
                //获得筛选条件
                List<SqlWhere> argAppWheres = new List<SqlWhere>();
                //推广计划
                if (!string.IsNullOrEmpty(planuuid))
                {
                    // Plan condition, only for a non-empty plan uuid.
                    SqlWhere whereplanuuid = new SqlWhere();
                    whereplanuuid.ColumnName = EAdvancedGolden.Planuuid.ToString();
                    whereplanuuid.Search = SearchSign.Equal;
                    whereplanuuid.Value = planuuid;
                    whereplanuuid.Connection = ConnectionSign.And;
                    argAppWheres.Add(whereplanuuid);
                }
                //推广单元
                if (!string.IsNullOrEmpty(groupuuid))
                {
                    // Group condition, only for a non-empty group uuid.
                    SqlWhere wheregroupuuid = new SqlWhere();
                    wheregroupuuid.ColumnName = EAdvancedGolden.Groupuuid.ToString();
                    wheregroupuuid.Search = SearchSign.Equal;
                    wheregroupuuid.Value = groupuuid;
                    wheregroupuuid.Connection = ConnectionSign.And;
                    argAppWheres.Add(wheregroupuuid);
                }

                // The tag filter always applies.
                SqlWhere whereTag = new SqlWhere();
                whereTag.ColumnName = EAdvancedGolden.Tag.ToString();
                whereTag.Search = SearchSign.In;
                whereTag.Value = new string[] { ((int)OnlineType.Add).ToString(), 
                                                ((int)OnlineType.Update).ToString(), ((int)OnlineType.Delete).ToString() };
                whereTag.Connection = ConnectionSign.And;
                argAppWheres.Add(whereTag);

                BAdvancedGolden.GetDataReader(aDBKey, argAppWheres, null, null, null,
                    new IDbDataReaderCallBack(reader =>
                        {
                            if (reader != null)
                            {
                                while (reader.Read())
                                {
                                    string rowPlanuuid = reader[EAdvancedGolden.Planuuid.ToString()].ToString();
                                    string rowGroupuuid = reader[EAdvancedGolden.Groupuuid.ToString()].ToString();
                                    string id = reader[EAdvancedGolden.AdvancedGoldenUuid.ToString()].ToString();
                                    long local = (long)reader[EAdvancedGolden.LocalState.ToString()];
                                    OnlineType tag = (OnlineType)(long)reader[EAdvancedGolden.Tag.ToString()];
                                    // Items under a group queued for deletion are skipped
                                    // entirely.
                                    if (!groupDeleteList.Contains(rowGroupuuid))
                                    {
                                        if (local == 0)//本地无错误
                                        {
                                            switch (tag)
                                            {
                                                case OnlineType.Add:
                                                    // A new item under a failed plan or group counts
                                                    // once as a golden error.
                                                    long tempPlanUuid = 0;
                                                    long tempGroupUuid = 0;
                                                    //如果所属计划新增却没有成功
                                                    if (DicAddedPlanErrorUuids.TryGetValue(rowPlanuuid, out tempPlanUuid))
                                                    {
                                                        goldenErrorCount++;
                                                    }
                                                    else if (DicAddedGroupErrorUuids.TryGetValue(rowGroupuuid, out tempGroupUuid))
                                                    {
                                                        goldenErrorCount++;
                                                    }
                                                    else
                                                    {
                                                        // Queued only when both parents are clear.
                                                        goldenAddList.Add(id);
                                                    }
                                                    break;
                                                case OnlineType.Update:
                                                    goldenUpdateList.Add(id);
                                                    break;
                                                case OnlineType.Delete:
                                                    goldenDeleteList.Add(id);
                                                    break;
                                                default:
                                                    break;
                                            }
                                        }
                                        else
                                        {
                                            goldenErrorCount++;
                                            // ItemName stays null and prints as empty text.
                                            errorMsg.Add(new ErrorMessageInfo() { ErrorCode = local, ItemType = DataType.Golden, ErrorMsg = Error.ShenmaError.ShenmaHeaderError.GetErrorMessage(local.ToString()) });
                                        }
                                    }
                                }
                            }
                        }
                ),
                EAdvancedGolden.Planuuid,
                    EAdvancedGolden.Groupuuid,
                    EAdvancedGolden.AdvancedGoldenUuid,
                    EAdvancedGolden.LocalState,
                    EAdvancedGolden.Tag
                    );
            }
            catch (Exception exp)
            {
                // Logs and rethrows, ending the walk that called it.
                Pro.Log.MyLog.Shenma.Print.Error("CssCheckByParentUid Error:" + exp);
                throw exp;
            }
        }
        /// <summary>
        /// 图文双子链检查
        /// </summary>
        /// <param name="planuuid"></param>
        /// <param name="groupuuid"></param>
        public void ImgLinkCheckByParentUid(string planuuid = "", string groupuuid = "")
        {
            // Image-link items matched by plan, by group or by both, with the same empty-argument
            // rule as the other by-parent checks.
            try
            {
                //获得筛选条件
                List<SqlWhere> argAppWheres = new List<SqlWhere>();
                //推广计划
                if (!string.IsNullOrEmpty(planuuid))
                {
                    // Plan condition, only for a non-empty plan uuid.
                    SqlWhere whereplanuuid = new SqlWhere();
                    whereplanuuid.ColumnName = EAdvancedImgLink.Planuuid.ToString();
                    whereplanuuid.Search = SearchSign.Equal;
                    whereplanuuid.Value = planuuid;
                    whereplanuuid.Connection = ConnectionSign.And;
                    argAppWheres.Add(whereplanuuid);
                }
                //推广单元
                if (!string.IsNullOrEmpty(groupuuid))
                {
                    // Group condition, only for a non-empty group uuid.
                    SqlWhere wheregroupuuid = new SqlWhere();
                    wheregroupuuid.ColumnName = EAdvancedImgLink.Groupuuid.ToString();
                    wheregroupuuid.Search = SearchSign.Equal;
                    wheregroupuuid.Value = groupuuid;
                    wheregroupuuid.Connection = ConnectionSign.And;
                    argAppWheres.Add(wheregroupuuid);
                }

                // The tag filter always applies.
                SqlWhere whereTag = new SqlWhere();
                whereTag.ColumnName = EAdvancedImgLink.Tag.ToString();
                whereTag.Search = SearchSign.In;
                whereTag.Value = new string[] { ((int)OnlineType.Add).ToString(), 
                                                ((int)OnlineType.Update).ToString(), ((int)OnlineType.Delete).ToString() };
                whereTag.Connection = ConnectionSign.And;
                argAppWheres.Add(whereTag);

                BAdvancedImgLink.GetDataReader(aDBKey, argAppWheres, null, null, null,
                    new IDbDataReaderCallBack(reader =>
                        {
                            if (reader != null)
                            {
                                while (reader.Read())
                                {
                                    string rowPlanuuid = reader[EAdvancedImgLink.Planuuid.ToString()].ToString();
                                    string rowGroupuuid = reader[EAdvancedImgLink.Groupuuid.ToString()].ToString();
                                    string id = reader[EAdvancedImgLink.AdvancedImgLinkUuid.ToString()].ToString();
                                    long local = (long)reader[EAdvancedImgLink.LocalState.ToString()];
                                    OnlineType tag = (OnlineType)(long)reader[EAdvancedImgLink.Tag.ToString()];
                                    // Items under a group queued for deletion are skipped
                                    // entirely.
                                    if (!groupDeleteList.Contains(rowGroupuuid))
                                    {
                                        if (local == 0)//本地无错误
                                        {
                                            switch (tag)
                                            {
                                                case OnlineType.Add:
                                                    // A new item under a failed plan or group counts
                                                    // once as an imgLink error.
                                                    long tempPlanUuid = 0;
                                                    long tempGroupUuid = 0;
                                                    //如果所属计划新增却没有成功
                                                    if (DicAddedPlanErrorUuids.TryGetValue(rowPlanuuid, out tempPlanUuid))
                                                    {
                                                        imgLinkErrorCount++;
                                                    }
                                                    else if (DicAddedGroupErrorUuids.TryGetValue(rowGroupuuid, out tempGroupUuid))
                                                    {
                                                        imgLinkErrorCount++;
                                                    }
                                                    else
                                                    {
                                                        // Queued only when both parents are clear.
                                                        imgLinkAddList.Add(id);
                                                    }
                                                    break;
                                                case OnlineType.Update:
                                                    imgLinkUpdateList.Add(id);
                                                    break;
                                                case OnlineType.Delete:
                                                    imgLinkDeleteList.Add(id);
                                                    break;
                                                default:
                                                    break;
                                            }
                                        }
                                        else
                                        {
                                            imgLinkErrorCount++;
                                            // ItemName stays null and prints as empty text.
                                            errorMsg.Add(new ErrorMessageInfo() { ErrorCode = local, ItemType = DataType.ImgLink, ErrorMsg = Error.ShenmaError.ShenmaHeaderError.GetErrorMessage(local.ToString()) });
                                        }
                                    }
                                }
                            }
                        }
                ),
                EAdvancedImgLink.Planuuid,
                    EAdvancedImgLink.Groupuuid,
                    EAdvancedImgLink.AdvancedImgLinkUuid,
                    EAdvancedImgLink.LocalState,
                    EAdvancedImgLink.Tag
                    );
            }
            catch (Exception exp)
            {
                // Logs and rethrows, ending the walk that called it.
                Pro.Log.MyLog.Shenma.Print.Error("AdvAppCheckByParentUid Error:" + exp);
                throw exp;
            }
        }

        /// <summary>
        /// Products rows matched by plan, by group or by both, through the PlanUUid and GroupUUid
        /// columns. An empty argument drops its condition, and with both empty only the tag filter
        /// applies.
        /// </summary>
        public void ProductsCheckByParentUid(string planuuid = "", string groupuuid = "")
        {
            try
            {
                //获得筛选条件
                List<SqlWhere> argAppWheres = new List<SqlWhere>();
                //推广计划
                if (!string.IsNullOrEmpty(planuuid))
                {
                    // Plan condition on PlanUUid, only for a non-empty plan uuid.
                    SqlWhere whereplanuuid = new SqlWhere();
                    whereplanuuid.ColumnName = EProducts.PlanUUid.ToString();
                    whereplanuuid.Search = SearchSign.Equal;
                    whereplanuuid.Value = planuuid;
                    whereplanuuid.Connection = ConnectionSign.And;
                    argAppWheres.Add(whereplanuuid);
                }
                //推广单元
                if (!string.IsNullOrEmpty(groupuuid))
                {
                    // Group condition on GroupUUid, only for a non-empty group uuid.
                    SqlWhere wheregroupuuid = new SqlWhere();
                    wheregroupuuid.ColumnName = EProducts.GroupUUid.ToString();
                    wheregroupuuid.Search = SearchSign.Equal;
                    wheregroupuuid.Value = groupuuid;
                    wheregroupuuid.Connection = ConnectionSign.And;
                    argAppWheres.Add(wheregroupuuid);
                }

                // The tag filter always applies, so Static rows are never read.
                SqlWhere whereTag = new SqlWhere();
                whereTag.ColumnName = EProducts.Tag.ToString();
                whereTag.Search = SearchSign.In;
                whereTag.Value = new string[] { ((int)OnlineType.Add).ToString(), 
                                                ((int)OnlineType.Update).ToString(), ((int)OnlineType.Delete).ToString() };
                whereTag.Connection = ConnectionSign.And;
                argAppWheres.Add(whereTag);

                BProducts.GetDataReader(aDBKey, argAppWheres, null, null, null,
                    new IDbDataReaderCallBack(reader =>
                        {
                            if (reader != null)
                            {
                                while (reader.Read())
                                {
                                    string rowPlanuuid = reader[EProducts.PlanUUid.ToString()].ToString();
                                    string rowGroupuuid = reader[EProducts.GroupUUid.ToString()].ToString();
                                    string id = reader[EProducts.Uuid.ToString()].ToString();
                                    long local = (long)reader[EProducts.LocalState.ToString()];
                                    OnlineType tag = (OnlineType)(long)reader[EProducts.Tag.ToString()];
                                    // Rows under a group queued for deletion are skipped entirely.
                                    if (!groupDeleteList.Contains(rowGroupuuid))
                                    {
                                        if (local == 0)//本地无错误
                                        {
                                            switch (tag)
                                            {
                                                case OnlineType.Add:
                                                    // A new row under a failed plan or group counts once
                                                    // as a products error.
                                                    long tempPlanUuid = 0;
                                                    long tempGroupUuid = 0;
                                                    //如果所属计划新增却没有成功
                                                    if (DicAddedPlanErrorUuids.TryGetValue(rowPlanuuid, out tempPlanUuid))
                                                    {
                                                        productsErrorCount++;
                                                    }
                                                    else if (DicAddedGroupErrorUuids.TryGetValue(rowGroupuuid, out tempGroupUuid))
                                                    {
                                                        productsErrorCount++;
                                                    }
                                                    else
                                                    {
                                                        // Queued only when both parents are clear.
                                                        productsAddList.Add(id);
                                                    }
                                                    break;
                                                case OnlineType.Update:
                                                    productsUpdateList.Add(id);
                                                    break;
                                                case OnlineType.Delete:
                                                    productsDeleteList.Add(id);
                                                    break;
                                                default:
                                                    break;
                                            }
                                        }
                                        else
                                        {
                                            productsErrorCount++;
                                            // ItemName stays null and prints as empty text.
                                            errorMsg.Add(new ErrorMessageInfo() { ErrorCode = local, ItemType = DataType.Products, ErrorMsg = Error.ShenmaError.ShenmaHeaderError.GetErrorMessage(local.ToString()) });
                                        }
                                    }
                                }
                            }
                        }
                ),
                EProducts.PlanUUid,
                    EProducts.GroupUUid,
                    EProducts.Uuid,
                    EProducts.LocalState,
                    EProducts.Tag
                    );
            }
            catch (Exception exp)
            {
                // Logs and rethrows, ending the walk that called it.
                Pro.Log.MyLog.Shenma.Print.Error("productsCheckByParentUid Error:" + exp);
                throw exp;
            }
        }
        #endregion
        /// <summary>
        /// 账户检查、计划检查
        /// </summary>
        public void CheckByAccountTab()
        {
            // A cancel flag set before the run starts returns at once, and nothing is published.
            if (IsUserCancel)
            { return; }
            // Refreshes the display rows with the counter values held before the account check
            // starts.
            UpdateResultShow();
            #region 账户检查
            // The account result goes into its own counters and UploadInfos key, which the reset
            // inside the next step leaves alone.
            AccountCheck();
            #endregion
            // A cancel flag set during the account check stops the run before the plan walk; the
            // account result stays queued.
            if (IsUserCancel)
            { return; }
            #region 计划检查
            // The second argument is not read. VariableInit runs first inside, then every plan in
            // SelectPlanUuids is walked with its children.
            PlanCheck(SelectPlanUuids, true);
            #endregion
            // Every type is published so the totals match the full walk. The order of the types
            // listed has no effect.
            SetResultToUploadDic(CountType.Plan, CountType.Group, CountType.Keyword, CountType.Idea,
                CountType.Sublink, CountType.Phone, CountType.App, CountType.AdvApp, CountType.Css, CountType.Golden, CountType.ImgLink, CountType.Products);
        }

        /// <summary>
        /// 账户检查
        /// </summary>
        private void AccountCheck()
        {
            // The stored row, which the account editor and the upload write (CurrentAccount is read once per account switch).
            VAccount account = BAccount.GetMAccount(aDBKey) as VAccount ?? ShenmaGlobal.CurrentAccount;
            // An account with its own error queues nothing: the error count is 1, the upload count
            // 0 and one error line is added.
            if (account.LocalState != 0)
            {
                accountUploadCount = 0;
                accountErrorCount = 1;
                errorMsg.Add(new ErrorMessageInfo() { ErrorCode = account.LocalState, ItemType = DataType.Account, ErrorMsg = Error.ShenmaError.ShenmaHeaderError.GetErrorMessage(account.LocalState.ToString()) });
            }
            else
            {
                // Any of the four tracked fields whose state differs from Unchange marks one
                // account update, and several changed fields still count 1. Example: budget and
                // regions changed give accountUploadCount 1.
                if (account.BudgetTag != ColumnState.Unchange)
                {
                    accountUploadCount = 1;
                }
                if (account.ExcludeIpsTag != ColumnState.Unchange)
                {
                    accountUploadCount = 1;
                }
                if (account.RegionsTag != ColumnState.Unchange)
                {
                    accountUploadCount = 1;
                }
                if (account.IsDynamicCreativeTag != ColumnState.Unchange)
                {
                    accountUploadCount = 1;
                }
                // A clean account never counts as an error, whether or not it changed.
                accountErrorCount = 0;
            }
            // accountAllCount is set from accountUploadCount here, so the account total shown and
            // summed in SuccessCount is 0 or 1.
            accountAllCount = accountUploadCount;
            #region 添加到账户队列
            // The update is queued as a one-item list holding the account uuid. With no change the
            // key is not written at all, so it keeps any earlier value.
            if (accountAllCount != 0)
            {
                UploadInfos[UploadType.UpdateAccount] = new List<string>() { account.Accountuuid };
            }
            #endregion
        }
        #endregion

        #region  检查结果显示
        /// <summary>
        /// 更改检查结果显示更新
        /// </summary>
        private void UpdateResultShow()
        {
            // Indexes follow the order CheckResultShow used. Indexes 8 to 12 exist only when
            // IsShowAdv was on when the rows were built, and the same flag guards their updates
            // here.
            UploadMessage[0].Message = string.Format("账户更改：{0}", accountAllCount);
            UploadMessage[1].Message = string.Format("推广计划更改：{0}", planAllCount);
            UploadMessage[2].Message = string.Format("推广单元更改：{0}", groupAllCount);
            UploadMessage[3].Message = string.Format("关键词更改：{0}", keywordAllCount);
            UploadMessage[4].Message = string.Format("创意更改：{0}", ideaAllCount);
            UploadMessage[5].Message = string.Format("推广子链更改：{0}", sublinkAllCount);
            UploadMessage[6].Message = string.Format("推广电话更改：{0}", phoneAllCount);
            UploadMessage[7].Message = string.Format("推广APP更改：{0}", appAllCount);
            //高级创意
            if (ShenmaValidate.IsShowAdv)
            {
                // The advanced rows are rewritten only under the same flag that created them,
                // which keeps these indexes inside the collection.
                UploadMessage[8].Message = string.Format("图文强样式更改：{0}", cssAllCount);
                UploadMessage[9].Message = string.Format("APP强样式更改：{0}", advAppAllCount);
                UploadMessage[10].Message = string.Format("黄金地带更改：{0}", goldenAllCount);
                UploadMessage[11].Message = string.Format("图文双子链更改：{0}", imgLinkAllCount);
                UploadMessage[12].Message = string.Format("其他高级创意更改：{0}", productsAllCount);

            }


            // The error rows follow the same index order as the change rows.
            UploadErrMessage[0].Message = string.Format("账户更改：{0}", accountErrorCount);
            UploadErrMessage[1].Message = string.Format("推广计划更改：{0}", planErrorCount);
            UploadErrMessage[2].Message = string.Format("推广单元更改：{0}", groupErrorCount);
            UploadErrMessage[3].Message = string.Format("关键词更改：{0}", keywordErrorCount);
            UploadErrMessage[4].Message = string.Format("创意更改：{0}", ideaErrorCount);
            UploadErrMessage[5].Message = string.Format("推广子链更改：{0}", sublinkErrorCount);
            UploadErrMessage[6].Message = string.Format("推广电话更改：{0}", phoneErrorCount);
            UploadErrMessage[7].Message = string.Format("推广APP更改：{0}", appErrorCount);
            //高级创意
            if (ShenmaValidate.IsShowAdv)
            {
                UploadErrMessage[8].Message = string.Format("图文强样式更改：{0}", cssErrorCount);
                UploadErrMessage[9].Message = string.Format("APP强样式更改：{0}", advAppErrorCount);
                UploadErrMessage[10].Message = string.Format("黄金地带更改：{0}", goldenErrorCount);
                UploadErrMessage[11].Message = string.Format("图文双子链更改：{0}", imgLinkErrorCount);
                UploadErrMessage[12].Message = string.Format("其他高级创意更改：{0}", productsErrorCount);

            }
            // Detail lines are appended after the count rows, and errorMsg is not cleared, so each
            // call appends one line for every error collected so far.
            ShowErrorMsg();
        }

        /// <summary>
        /// 显示错误信息
        /// </summary>
        private void ShowErrorMsg()
        {
            // With no errors collected, nothing is appended.
            if (errorMsg.Count > 0)
            {
                foreach (ErrorMessageInfo info in errorMsg)
                {
                    // The item type picks the line's prefix. The account line has no item name,
                    // the others quote the name, and a null name prints as empty quotes. Types
                    // with no case are skipped.
                    switch (info.ItemType)
                    {
                        case Pro.Model.Enum.DataType.Account:
                            UploadErrMessage.Add(new ErrorMessageType(string.Format("账户错误：{0}", info.ErrorMsg)));
                            break;
                        case Pro.Model.Enum.DataType.Plan:
                            UploadErrMessage.Add(new ErrorMessageType(string.Format("计划\"{0}\"错误：{1}", info.ItemName, info.ErrorMsg)));
                            break;
                        case Pro.Model.Enum.DataType.Group:
                            UploadErrMessage.Add(new ErrorMessageType(string.Format("单元\"{0}\"错误：{1}", info.ItemName, info.ErrorMsg)));
                            break;
                        case Pro.Model.Enum.DataType.Keyword:
                            UploadErrMessage.Add(new ErrorMessageType(string.Format("关键词\"{0}\"错误：{1}", info.ItemName, info.ErrorMsg)));
                            break;
                        case Pro.Model.Enum.DataType.Idea:
                            UploadErrMessage.Add(new ErrorMessageType(string.Format("创意\"{0}\"错误：{1}", info.ItemName, info.ErrorMsg)));
                            break;
                        case Pro.Model.Enum.DataType.Sublink:
                            UploadErrMessage.Add(new ErrorMessageType(string.Format("子链\"{0}\"错误：{1}", info.ItemName, info.ErrorMsg)));
                            break;
                        case Pro.Model.Enum.DataType.Phone:
                            UploadErrMessage.Add(new ErrorMessageType(string.Format("电话\"{0}\"错误：{1}", info.ItemName, info.ErrorMsg)));
                            break;
                        case Pro.Model.Enum.DataType.App:
                            UploadErrMessage.Add(new ErrorMessageType(string.Format("APP\"{0}\"错误：{1}", info.ItemName, info.ErrorMsg)));
                            break;
                        case Pro.Model.Enum.DataType.Css:
                            UploadErrMessage.Add(new ErrorMessageType(string.Format("图文强样式\"{0}\"错误：{1}", info.ItemName, info.ErrorMsg)));
                            break;
                        case Pro.Model.Enum.DataType.AdvanceApp:
                            UploadErrMessage.Add(new ErrorMessageType(string.Format("APP强样式\"{0}\"错误：{1}", info.ItemName, info.ErrorMsg)));
                            break;
                        case Pro.Model.Enum.DataType.Golden:
                            UploadErrMessage.Add(new ErrorMessageType(string.Format("黄金地带\"{0}\"错误：{1}", info.ItemName, info.ErrorMsg)));
                            break;
                        case Pro.Model.Enum.DataType.ImgLink:
                            UploadErrMessage.Add(new ErrorMessageType(string.Format("图文双子链\"{0}\"错误：{1}", info.ItemName, info.ErrorMsg)));
                            break;
                        case Pro.Model.Enum.DataType.Products:
                            UploadErrMessage.Add(new ErrorMessageType(string.Format("其他高级创意\"{0}\"错误：{1}", info.ItemName, info.ErrorMsg)));
                            break;
                    }
                }
            }
        }
        /// <summary>
        /// One collected error: the LocalState code, the name to show, the type that picks the
        /// prefix in ShowErrorMsg, and the message looked up from the code.
        /// </summary>
        public class ErrorMessageInfo
        {
            public long ErrorCode { get; set; }
            public string ItemName { get; set; }
            public Pro.Model.Enum.DataType ItemType { get; set; }
            public string ErrorMsg { get; set; }
            public ErrorMessageInfo()
            {

            }
        }

        /// <summary>
        /// 检查结果显示
        /// </summary>
        private void CheckResultShow()
        {
            // Fresh collections each time, filled with the current counter values, which are zero
            // on a fresh control. Each gets 8 rows, or 13 when IsShowAdv is on, and this order
            // fixes the indexes UpdateResultShow writes to.
            UploadMessage = new ObservableCollection<ErrorMessageType>();
            UploadErrMessage = new ObservableCollection<ErrorMessageType>();
            //账户、计划、单元。。 
            UploadMessage.Add(new ErrorMessageType(string.Format("账户更改：{0}", accountAllCount)));
            UploadMessage.Add(new ErrorMessageType(string.Format("推广计划更改：{0}", planAllCount)));
            UploadMessage.Add(new ErrorMessageType(string.Format("推广单元更改：{0}", groupAllCount)));
            UploadMessage.Add(new ErrorMessageType(string.Format("关键词更改：{0}", keywordAllCount)));
            UploadMessage.Add(new ErrorMessageType(string.Format("创意更改：{0}", ideaAllCount)));
            UploadMessage.Add(new ErrorMessageType(string.Format("推广子链更改：{0}", sublinkAllCount)));
            UploadMessage.Add(new ErrorMessageType(string.Format("推广电话更改：{0}", phoneAllCount)));
            UploadMessage.Add(new ErrorMessageType(string.Format("推广APP更改：{0}", appAllCount)));
            //高级创意
            if (ShenmaValidate.IsShowAdv)
            {
                // The advanced rows are added only under IsShowAdv, and UpdateResultShow tests the
                // same flag before writing indexes 8 to 12.
                UploadMessage.Add(new ErrorMessageType(string.Format("图文强样式更改：{0}", cssAllCount)));
                UploadMessage.Add(new ErrorMessageType(string.Format("APP强样式更改：{0}", advAppAllCount)));
                UploadMessage.Add(new ErrorMessageType(string.Format("黄金地带更改：{0}", goldenAllCount)));
                UploadMessage.Add(new ErrorMessageType(string.Format("图文双子链更改：{0}", imgLinkAllCount)));
                UploadMessage.Add(new ErrorMessageType(string.Format("其他高级创意：{0}", productsAllCount)));
            }


            // The error rows use the same order as the change rows, so a given index means the
            // same type in both lists.
            UploadErrMessage.Add(new ErrorMessageType(string.Format("账户更改：{0}", accountErrorCount)));
            UploadErrMessage.Add(new ErrorMessageType(string.Format("推广计划更改：{0}", planErrorCount)));
            UploadErrMessage.Add(new ErrorMessageType(string.Format("推广单元更改：{0}", groupErrorCount)));
            UploadErrMessage.Add(new ErrorMessageType(string.Format("关键词更改：{0}", keywordErrorCount)));
            UploadErrMessage.Add(new ErrorMessageType(string.Format("创意更改：{0}", ideaErrorCount)));
            UploadErrMessage.Add(new ErrorMessageType(string.Format("推广子链更改：{0}", sublinkErrorCount)));
            UploadErrMessage.Add(new ErrorMessageType(string.Format("推广电话更改：{0}", phoneErrorCount)));
            UploadErrMessage.Add(new ErrorMessageType(string.Format("推广APP更改：{0}", appErrorCount)));
            //高级创意
            if (ShenmaValidate.IsShowAdv)
            {
                UploadErrMessage.Add(new ErrorMessageType(string.Format("图文强样式更改：{0}", cssErrorCount)));
                UploadErrMessage.Add(new ErrorMessageType(string.Format("APP强样式更改：{0}", advAppErrorCount)));
                UploadErrMessage.Add(new ErrorMessageType(string.Format("黄金地带更改：{0}", goldenErrorCount)));
                UploadErrMessage.Add(new ErrorMessageType(string.Format("图文双子链更改：{0}", imgLinkErrorCount)));
                UploadErrMessage.Add(new ErrorMessageType(string.Format("其他高级创意更改：{0}", productsErrorCount)));
            }

            // ItemsSource is assigned through ThreadContext.BeginInvoke, which can run after this
            // method returns.
            ThreadContext.BeginInvoke(() =>
            {
                UploadingInfo.ItemsSource = UploadMessage;
            }, this.UploadingInfo);
            ThreadContext.BeginInvoke(() =>
            {
                ErrorUploadingInfo.ItemsSource = UploadErrMessage;
            }, this.UploadingInfo);
        }
        #endregion

    }

}
