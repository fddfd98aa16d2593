/*
 * Drives one checkup run on the Physical view. GetEditor builds the view, wires its start, pause
 * and stop events and loads the selector. The start handler resets the counters and runs a fixed
 * sequence of checks on one thread-pool thread. That sequence first syncs account data, then the
 * account, plan and group reports whose stored copy is not dated today. It then adds each item
 * checker's editor to a shared ItemsControl and starts that checker. Item checkers report back
 * through StateChanged and LevelChanged handlers, which update the header text and tally the
 * counters used in the final summary. View updates go through the editor's Dispatcher, and
 * GetEditor must run first because every path dereferences _Editor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Pro.GallaLor.Common;
using System.Windows.Controls;
using Pro.GallaLor.Log;
using Pro.GallaLor.DalModel.Baidu;
using Pro.Bidding.SQLite;

namespace Pro.GallaLor.Control.Manager
{
    /// <summary>
    /// 体检管理类
    /// </summary>
    public class MPhysical
    {
        private Physical _Editor;
        /// <summary>
        /// Each call builds a fresh Physical and overwrites _Editor, so all later UI updates from
        /// this manager go to the most recently returned editor. InitData runs only after the three
        /// button events are wired.
        /// </summary>
        public Physical GetEditor() {
            _Editor = new Physical();
            _Editor.Event_StartPhysical += new System.Windows.RoutedEventHandler(_Editor_Event_StartPhysical);
            _Editor.Event_PausePhysical += new System.Windows.RoutedEventHandler(_Editor_Event_PausePhysical);
            _Editor.Event_StopPhysical += new System.Windows.RoutedEventHandler(_Editor_Event_StopPhysical);
            InitData();
            return _Editor;
        }

        /// <summary>
        /// 停止事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void _Editor_Event_StopPhysical(object sender, System.Windows.RoutedEventArgs e)
        {
           
        }

        /// <summary>
        /// 暂停事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void _Editor_Event_PausePhysical(object sender, System.Windows.RoutedEventArgs e)
        {
            
        }

        /// <summary>
        /// 开始体检
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void _Editor_Event_StartPhysical(object sender, System.Windows.RoutedEventArgs e)
        {
            // The result list is created on the first start and reused after that. Clearing it
            // drops the item editors of the previous run, so each run shows only its own items.
            if (_listBox == null)
            {
                _listBox = new System.Windows.Controls.ItemsControl();
                _listBox.Background = System.Windows.Media.Brushes.AliceBlue;
            }
            _listBox.Items.Clear();
            // The list is handed to the editor through the same SetUIElement call that InitData
            // uses for the selector.
            _Editor.SetUIElement(_listBox);
            // This must run after _listBox is attached, because each Check*Data step adds its item
            // editor to _listBox through the dispatcher.
            PhysicalLogic();
        }
        #region 体检结果统计

        /// <summary>
        /// These are the result counters for one run. ItemCenter_LevelChanged increments them,
        /// PhysicalLogic resets them to zero at the start of each run, and the worker thread reads
        /// them to build the summary text.
        /// </summary>
        private int error = 0;
        private int warning = 0;
        private int tip = 0;
        private int right = 0;

        #endregion
        

        /// <summary>
        /// Obtained from MCenter.SelectorCenter in InitData. Its GetList supplies the editor's
        /// PhysicalTypeList, both at load time and after every selection change.
        /// </summary>
        private PhysicalSelector selector;

        /// <summary>
        /// Each sync check rebuilds this key from the current settings item's AccountID with
        /// DBType.Physical, and then passes it to the Bll lookups.
        /// </summary>
        private DBKey aDBKey;

        /// <summary>
        /// Subscribes to selector changes first. It then queues a pool-thread task that shows the
        /// selector in the editor and fills PhysicalTypeList from the selector's current list.
        /// </summary>
        public void InitData() {
            selector = MCenter.SelectorCenter.GetEditor();
            selector.Event_SelectedChanged += new System.Windows.RoutedEventHandler(selector_Event_SelectedChanged);
            System.Threading.ThreadPool.QueueUserWorkItem(t => {
                _Editor.SetUIElement(selector);
                _Editor.PhysicalTypeList = this.selector.GetList();
            });
        }

        /// <summary>
        /// 清除数据
        /// </summary>
        public void ClearData() {
            // Re-runs the selector setup before asking the editor to clear its shown results.
            InitData();
            _Editor.ClearPhysicalResult();
        }

        void selector_Event_SelectedChanged(object sender, System.Windows.RoutedEventArgs e)
        {
            // BeginInvoke queues the update on the editor's UI thread. GetList is therefore read
            // when the queued action runs, not at the moment the event is raised.
            _Editor.Dispatcher.BeginInvoke(new Action(() => {
                _Editor.PhysicalTypeList = this.selector.GetList();
            }));
        }

        #region 
        /// <summary>
        /// Holds the combined delegate behind StateChanged. It stays null while nothing is
        /// subscribed, which is the case OnStateChanged checks for.
        /// </summary>
        private DelegatePhysicalStateChanged _stateChangedHandler;

        /// <summary>
        /// 体检状态发生改变的时候调用
        /// </summary>
        public event DelegatePhysicalStateChanged StateChanged
        {
            // Subscribes without a lock. It combines a snapshot of the current list with value and
            // publishes the result only if the field still holds that snapshot. If another thread
            // changed the field in the meantime, CompareExchange returns the newer list and the
            // loop retries with it.
            add
            {
                DelegatePhysicalStateChanged delegatePhysicalState;
                DelegatePhysicalStateChanged delegatePhysicalState0 = this._stateChangedHandler;
                do
                {
                    delegatePhysicalState = delegatePhysicalState0;
                    DelegatePhysicalStateChanged delegatePhysicalStateChanged =
                        (DelegatePhysicalStateChanged)Delegate.Combine(delegatePhysicalState, value);
                    delegatePhysicalState0 = System.Threading.Interlocked.CompareExchange
                        <DelegatePhysicalStateChanged>(ref this._stateChangedHandler, delegatePhysicalStateChanged, delegatePhysicalState);
                }
                while ((delegatePhysicalState0 != delegatePhysicalState));
            }
            // Mirrors add but uses Delegate.Remove. Removing a handler that is not in the list
            // yields the same list, so the exchange succeeds and the loop ends after one pass.
            remove
            {
                DelegatePhysicalStateChanged delegatePhysicalState;
                DelegatePhysicalStateChanged delegatePhysicalState0 = this._stateChangedHandler;
                do
                {
                    delegatePhysicalState = delegatePhysicalState0;
                    DelegatePhysicalStateChanged delegatePhysicalStateChanged =
                        (DelegatePhysicalStateChanged)Delegate.Remove(delegatePhysicalState, value);
                    delegatePhysicalState0 = System.Threading.Interlocked.CompareExchange
                        <DelegatePhysicalStateChanged>(ref this._stateChangedHandler, delegatePhysicalStateChanged, delegatePhysicalState);
                }
                while ((delegatePhysicalState0 != delegatePhysicalState));
            }
        }
        #endregion

        #region 体检逻辑

        /// <summary>
        /// Result list shared by the run. The start handler creates it, and each Check*Data step
        /// fills it on the UI thread through Dispatcher.Invoke.
        /// </summary>
        private System.Windows.Controls.ItemsControl _listBox;

        /// <summary>
        /// 体检开始方法
        /// </summary>
        private void PhysicalLogic() {
            // The part before the queued work touches UI properties directly, so it expects the UI
            // thread, where the start event arrives. It zeroes the counters, marks the run as
            // PhyIng, disables Start and shows the cancel control before any check begins.
            error = 0;
            warning = 0;
            tip = 0;
            right = 0;
            _Editor.PhysicalState = Pro.GallaLor.MyEnum.PhyState.PhyIng;
            _Editor.Button_Start.IsEnabled = false;
            _Editor.CancelVisibility = System.Windows.Visibility.Visible;
            // The steps below run one after another on a single pool thread, and each starts only
            // after the previous one returns. The data sync comes first. Each report sync precedes
            // the matching item check for account, plan and group. Keyword and idea checks have no
            // report step.
            System.Threading.ThreadPool.QueueUserWorkItem(t => {
                //触发开始状态
                OnStateChanged(new PhysicalStateChangedArgs() { State = Pro.GallaLor.MyEnum.PhyState.PhyIng });
                SetPhysicalState(new PhysicalStateChangedArgs() {
                    Header = "开始体检",
                    Desc = "体检启动中...",
                    State = MyEnum.PhyState.Ready,
                    Level = MyEnum.PhyLevel.Default
                });
                // A failing step logs the exception and returns false, and the sequence carries on
                // with the next step.
                CheckDataUpdate();
                CheckReportUpdate(Pro.GallaLor.MyEnum.BaiduEnum.ReportItemType.Account);
                CheckAccountData();
                CheckReportUpdate(Pro.GallaLor.MyEnum.BaiduEnum.ReportItemType.Plan);
                CheckPlanData();
                CheckReportUpdate(Pro.GallaLor.MyEnum.BaiduEnum.ReportItemType.Group);
                CheckGroupData();
                CheckKeywordData();
                CheckIdeaData();
                // Restores Start and hides cancel on the UI thread. Meanwhile this thread waits
                // one second and then posts the summary.
                _Editor.Dispatcher.BeginInvoke(new Action(() => {
                    _Editor.PhysicalState = Pro.GallaLor.MyEnum.PhyState.Complete;
                    _Editor.Button_Start.IsEnabled = true;
                    _Editor.CancelVisibility = System.Windows.Visibility.Collapsed;
                }));
                System.Threading.Thread.Sleep(1000);
                // For example, 2 errors, 1 warning, 0 tips and 5 normal items give "结果:
                // 严重2项;敬告1项;提示0项;正常5项".
                string _strRrror = string.Concat("结果: 严重", error, "项;敬告", warning, "项;提示", tip, "项;正常", right, "项");
                SetPhysicalState(new PhysicalStateChangedArgs() {
                    Header = "体检完成",
                    Desc = _strRrror,
                    State = Pro.GallaLor.MyEnum.PhyState.Complete,
                    Level = MyEnum.PhyLevel.Default
                });
                // Complete is raised last, after the summary text has been queued to the view.
                OnStateChanged(new PhysicalStateChangedArgs() { State = Pro.GallaLor.MyEnum.PhyState.Complete });
            });
        }

        #region 检查数据完成度
        /// <summary>
        /// 检查数据完整度
        /// </summary>
        /// <returns></returns>
        private bool CheckDataUpdate()
        {
            // Skips the full download when the stored account row was created on today's local
            // date. Otherwise it downloads everything through LCenter.BothDown and routes progress
            // text to DownDataProgressDelegate. It returns false only when an exception is caught.
            bool _Success = true;
            try
            {
                Pro.ProjectInterfaces.ISettingItem _userSetItem = MyClass.GetCurrentItem();
                aDBKey = new DBKey()
                {
                    Type = DBType.Physical,
                    Key = _userSetItem.AccountID.ToString()
                };
                // long.Parse throws FormatException for a non-numeric AccountID, and that
                // exception lands in the catch below.
                MAccount _MAccount = Bll.BAccount.GetModel(aDBKey, long.Parse(_userSetItem.AccountID));
                // A null row, or a row created yesterday, takes the else branch and starts a full
                // sync. Only the date parts are compared, so the time of day does not matter.
                if (_MAccount != null && _MAccount.CreateDate.Date == DateTime.Now.Date)
                {
                    //当天已同步过 则跳过下载
                    SetPhysicalState(new PhysicalStateChangedArgs() { Header = "账户数据同步完成", Desc = "完成" });
                    _Success = true;
                }
                else
                {
                    //如果一天都没有，则开始完整数据同步
                    GallaLor.Bll.BAccountReportBothDown _BothDown = Logic.LCenter.BothDown;
                    // This replaces whatever Progress callback the shared BothDown object held
                    // before, so progress goes to this manager.
                    _BothDown.Progress = new ProgressDelegate(DownDataProgressDelegate);
                    Logic.LCenter.DataLogic.DownlLoadData(_BothDown);
                }
                // The completion message is posted on both branches, after the download call
                // returns.
                SetPhysicalState(new PhysicalStateChangedArgs() { Header = "账户数据同步完成", Desc = "完成" });
            }
            catch (Exception ex)
            {

                MyLog.GallaLor.Print.Error("检查账户失败", ex);
                return false;
            }
            return _Success;
        }
        #endregion

        #region 检查账户报告更新
        /// <summary>
        /// 检查账户报告的更新
        /// </summary>
        /// <returns></returns>
        private bool CheckReportUpdate(MyEnum.BaiduEnum.ReportItemType itemType)
        {
            // Dispatches to the sync for the requested level. Any other ReportItemType returns
            // true without doing anything.
            bool _Success = true;
            switch (itemType)
            {
                case MyEnum.BaiduEnum.ReportItemType.Account:
                    _Success = CheckReportUpdate_Account();
                    break;
                case MyEnum.BaiduEnum.ReportItemType.Plan:
                    _Success = CheckReportUpdate_Plan();
                    break;
                case MyEnum.BaiduEnum.ReportItemType.Group:
                    _Success = CheckReportUpdate_Group();
                    break;
            }
            return _Success;
        }
        #endregion

        /// <summary>
        /// Adds the account item's editor to the list with Invoke, not BeginInvoke, so the editor
        /// is in place before the check starts. It then rewires the item's handlers and starts the
        /// check with AccountLogic.
        /// </summary>
        private bool CheckAccountData()
        {
            try
            {
                this._Editor.Dispatcher.Invoke(new Action(() =>
                {
                    _listBox.Items.Add(MCenter.MAccountItem.GetEditor());
                }));
                #region
                // The same MCenter item is reused across runs. Removing the handlers before adding
                // them keeps a single subscription per handler for an ordinary event, so
                // LevelChanged does not count each result twice on a repeated run.
                MCenter.MAccountItem.StateChanged -= new Common.DelegatePhysicalStateChanged(MAccountItem_StateChanged);
                MCenter.MAccountItem.LevelChanged -=
                    new DelegatePhysicalStateChanged(ItemCenter_LevelChanged);

                MCenter.MAccountItem.StateChanged += new Common.DelegatePhysicalStateChanged(MAccountItem_StateChanged);

                MCenter.MAccountItem.LevelChanged +=
                    new DelegatePhysicalStateChanged(ItemCenter_LevelChanged);
                #endregion
                // PhysicalStart is called on this pool thread, and the next check begins only
                // after it returns.
                MCenter.MAccountItem.PhysicalStart(Logic.LCenter.AccountLogic);
            }
            catch (Exception ex)
            {

                MyLog.GallaLor.Print.Error("账户数据检查出错", ex);
                return false;
            }
            return true;
        }

        /// <summary>
        /// 检查推广计划数据
        /// </summary>
        /// <returns></returns>
        private bool CheckPlanData() {
            // Follows the same steps as the account check for the plan item: add its editor,
            // rewire the two handlers, then start it with PlanLogic.
            try {
                this._Editor.Dispatcher.Invoke(new Action(() => {
                    _listBox.Items.Add(MCenter.MPlanItem.GetEditor());
                }));
                #region
                MCenter.MPlanItem.StateChanged -= new Common.DelegatePhysicalStateChanged(MAccountItem_StateChanged);
                MCenter.MPlanItem.LevelChanged -=
                    new DelegatePhysicalStateChanged(ItemCenter_LevelChanged);

                MCenter.MPlanItem.StateChanged += new Common.DelegatePhysicalStateChanged(MAccountItem_StateChanged);

                MCenter.MPlanItem.LevelChanged +=
                    new DelegatePhysicalStateChanged(ItemCenter_LevelChanged);
                #endregion
                MCenter.MPlanItem.PhysicalStart(Logic.LCenter.PlanLogic);
            }
            catch (Exception ex) {

                MyLog.GallaLor.Print.Error("账户数据检查出错", ex);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Follows the same steps for the group item, started with GroupLogic.
        /// </summary>
        private bool CheckGroupData() {
            try
            {
                this._Editor.Dispatcher.Invoke(new Action(() =>
                {
                    _listBox.Items.Add(MCenter.MGroupItem.GetEditor());
                }));
                #region
                MCenter.MGroupItem.StateChanged -= new Common.DelegatePhysicalStateChanged(MAccountItem_StateChanged);
                MCenter.MGroupItem.LevelChanged -=
                    new DelegatePhysicalStateChanged(ItemCenter_LevelChanged);

                MCenter.MGroupItem.StateChanged += new Common.DelegatePhysicalStateChanged(MAccountItem_StateChanged);

                MCenter.MGroupItem.LevelChanged +=
                    new DelegatePhysicalStateChanged(ItemCenter_LevelChanged);
                #endregion
                MCenter.MGroupItem.PhysicalStart(Logic.LCenter.GroupLogic);
            }
            catch (Exception ex) {
                MyLog.GallaLor.Print.Error("推广组数据体检查出错", ex);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Follows the same steps for the keyword item, started with KeywordLogic.
        /// </summary>
        private bool CheckKeywordData() {
            try {
                this._Editor.Dispatcher.Invoke(new Action(() => {
                    _listBox.Items.Add(MCenter.MKeywordItem.GetEditor());
                }));
                #region
                MCenter.MKeywordItem.StateChanged -= new Common.DelegatePhysicalStateChanged(MAccountItem_StateChanged);
                MCenter.MKeywordItem.LevelChanged -=
                    new DelegatePhysicalStateChanged(ItemCenter_LevelChanged);

                MCenter.MKeywordItem.StateChanged += new Common.DelegatePhysicalStateChanged(MAccountItem_StateChanged);

                MCenter.MKeywordItem.LevelChanged +=
                    new DelegatePhysicalStateChanged(ItemCenter_LevelChanged);
                #endregion
                MCenter.MKeywordItem.PhysicalStart(Logic.LCenter.KeywordLogic);
            }
            catch (Exception ex) {
                MyLog.GallaLor.Print.Error("关键词数据体检查出错", ex);
                return false;
            }
            return true;
        }
        /// <summary>
        /// Follows the same steps for the idea item, started with IdeaLogic. This is the last check
        /// before the summary.
        /// </summary>
        private bool CheckIdeaData() {
            try
            {
                this._Editor.Dispatcher.Invoke(new Action(() => {
                    _listBox.Items.Add(MCenter.MIdeaItem.GetEditor());
                }));
                #region
                MCenter.MIdeaItem.StateChanged -= new Common.DelegatePhysicalStateChanged(MAccountItem_StateChanged);
                MCenter.MIdeaItem.LevelChanged -=
                    new DelegatePhysicalStateChanged(ItemCenter_LevelChanged);
         
                MCenter.MIdeaItem.StateChanged += new Common.DelegatePhysicalStateChanged(MAccountItem_StateChanged);

                MCenter.MIdeaItem.LevelChanged +=
                    new DelegatePhysicalStateChanged(ItemCenter_LevelChanged);
                #endregion
                MCenter.MIdeaItem.PhysicalStart(Logic.LCenter.IdeaLogic);
            }
            catch (Exception ex)
            {
                MyLog.GallaLor.Print.Error("创意数据体检查出错", ex);
                return false;
            }
            return true;
        }

        #endregion

        #region 检查账户报告的更新
        /// <summary>
        /// 检查账户报告的更新
        /// </summary>
        /// <returns></returns>
        private bool CheckReportUpdate_Account()
        {
            // Downloads nothing when the latest stored account report is dated today. Otherwise it
            // fetches the window from 16 days ago to yesterday.
            bool _Success = true;
            try
            {
                Pro.ProjectInterfaces.ISettingItem _userSetItem = MyClass.GetCurrentItem();
                aDBKey = new DBKey()
                {
                    Type = DBType.Physical,
                    Key = _userSetItem.AccountID.ToString()
                };
                DateTime _LastReportDay = Bll.BAccountReport.GetLastReportDateTime(aDBKey);
                if (_LastReportDay.Date == DateTime.Now.Date)
                {
                    SetPhysicalState(new PhysicalStateChangedArgs() { Header = "账户报告数据同步完成", Desc = "完成" });
                    _Success = true;
                }
                else
                {
                    GallaLor.Bll.BAccountReportBothDown _BothDown = Logic.LCenter.BothDown;
                    _BothDown.Progress = new ProgressDelegate(DownDataProgressDelegate);
                    // Both bounds keep the current time of day. For example, a run at 10:00 asks
                    // for now-16 days at 10:00 through now-1 day at 10:00.
                    Logic.LCenter.DataLogic.DownloadAccountReport(_BothDown, DateTime.Now.AddDays(-16), DateTime.Now.AddDays(-1));
                }
                SetPhysicalState(new PhysicalStateChangedArgs() { Header = "账户报告数据同步完成", Desc = "完成" });
            }
            catch (Exception ex)
            {
                MyLog.GallaLor.Print.Error("检查账户报告数据失败", ex);
                return false;
            }
            return _Success;
        }
        #endregion

        #region 检查推广计划报告的更新
        /// <summary>
        /// 检查推广计划报告的更新
        /// </summary>
        /// <returns></returns>
        private bool CheckReportUpdate_Plan()
        {
            // Uses the same date test and 16-day-to-yesterday window as the account report,
            // applied to plan reports.
            bool _Success = true;
            try
            {
                Pro.ProjectInterfaces.ISettingItem _userSetItem = MyClass.GetCurrentItem();
                aDBKey = new DBKey()
                {
                    Type = DBType.Physical,
                    Key = _userSetItem.AccountID.ToString()
                };
                DateTime _LastReportDay = Bll.BPlanReport.GetLastReportDateTime(aDBKey);
                if (_LastReportDay.Date == DateTime.Now.Date)
                {
                    SetPhysicalState(new PhysicalStateChangedArgs() { Header = "推广计划报告数据同步完成", Desc = "完成" });
                    _Success = true;
                }
                else
                {
                    GallaLor.Bll.BAccountReportBothDown _BothDown = Logic.LCenter.BothDown;
                    _BothDown.Progress = new ProgressDelegate(DownDataProgressDelegate);
                    Logic.LCenter.DataLogic.DownloadPlanReport(_BothDown, DateTime.Now.AddDays(-16), DateTime.Now.AddDays(-1));
                }
                SetPhysicalState(new PhysicalStateChangedArgs() { Header = "推广计划报告数据同步完成", Desc = "完成" });
            }
            catch (Exception ex)
            {
                MyLog.GallaLor.Print.Error("检查推广计划报告数据失败", ex);
                return false;
            }
            return _Success;
        }
        #endregion

        #region 检查推广组报告的更新
        /// <summary>
        /// 检查推广组报告的更新
        /// </summary>
        /// <returns></returns>
        private bool CheckReportUpdate_Group()
        {
            // Uses the same date test and window, applied to group reports.
            bool _Success = true;
            try
            {
                Pro.ProjectInterfaces.ISettingItem _userSetItem = MyClass.GetCurrentItem();
                aDBKey = new DBKey()
                {
                    Type = DBType.Physical,
                    Key = _userSetItem.AccountID.ToString()
                };
                DateTime _LastReportDay = Bll.BGroupReport.GetLastReportDateTime(aDBKey);
                if (_LastReportDay.Date == DateTime.Now.Date)
                {
                    SetPhysicalState(new PhysicalStateChangedArgs() { Header = "推广组报告数据同步完成", Desc = "完成" });
                    _Success = true;
                }
                else
                {
                    GallaLor.Bll.BAccountReportBothDown _BothDown = Logic.LCenter.BothDown;
                    _BothDown.Progress = new ProgressDelegate(DownDataProgressDelegate);
                    Logic.LCenter.DataLogic.DownloadGroupReport(_BothDown, DateTime.Now.AddDays(-16), DateTime.Now.AddDays(-1));
                }
                SetPhysicalState(new PhysicalStateChangedArgs() { Header = "推广组报告数据同步完成", Desc = "完成" });
            }
            catch (Exception ex)
            {
                MyLog.GallaLor.Print.Error("检查推广组报告数据失败", ex);
                return false;
            }
            return _Success;
        }
        #endregion

        /// <summary>
        /// 监听账户体检完成项
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void MAccountItem_StateChanged(object sender, PhysicalStateChangedArgs args) {
            // Passes the item's args to SetPhysicalState as received. An empty Header therefore
            // keeps the current header text.
            PhysicalStateChangedArgs _Args = new PhysicalStateChangedArgs();
            _Args.Header = args.Header;
            _Args.Desc = args.Desc;
            _Args.Level = args.Level;
            SetPhysicalState(args);

        }

        /// <summary>
        /// 监听体检中心完成项
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void StructItemCenter_StateChanged(object sender, PhysicalStateChangedArgs args)
        {
            // Forwards the args in the same way as MAccountItem_StateChanged.
            PhysicalStateChangedArgs _Args = new PhysicalStateChangedArgs();
            _Args.Header = args.Header;
            _Args.Desc = args.Desc;
            _Args.Level = args.Level;
            SetPhysicalState(args);
        }

        /// <summary>
        /// 全部数据下载进度展示
        /// </summary>
        /// <param name="e"></param>
        public void DownDataProgressDelegate(ProgressDelegateEventArgs e) {
            // Turns download progress into a Default-level state with a fixed header and the
            // progress text as its description. SetPhysicalState then moves the update to the UI
            // thread.
            PhysicalStateChangedArgs _Args = new PhysicalStateChangedArgs();
            _Args.Header = "正在同步账户...";
            _Args.Desc = e.Desc;
            _Args.Level = MyEnum.PhyLevel.Default;
            SetPhysicalState(_Args);
        }


        /// <summary>
        /// 设置体检状态
        /// </summary>
        /// <param name="args"></param>
        private void SetPhysicalState(PhysicalStateChangedArgs args) {
            // Can be called from the pool thread because the update is queued with BeginInvoke. An
            // empty Header keeps the previous header. Desc and Level are always overwritten, so
            // args built without a Level reset it to the enum's default value.
            _Editor.Dispatcher.BeginInvoke(new Action(() =>
            {
                if (!string.IsNullOrEmpty(args.Header))
                {
                    _Editor.PhysicalHeaderText = args.Header;
                }
                _Editor.PhysicalDescText = args.Desc;
                _Editor.PhysicalLevel = args.Level;
            }));
            
        }

        /// <summary>
        /// 体检结果统计
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="arg"></param>
        private void ItemCenter_LevelChanged(object sender, PhysicalStateChangedArgs arg)
        {
            // Any other level, such as Default, is not counted.
            switch (arg.Level)
            {
                case MyEnum.PhyLevel.Right:
                    right++;
                    break;
                case MyEnum.PhyLevel.Tip:
                    tip++;
                    break;
                case MyEnum.PhyLevel.Warning:
                    warning++;
                    break;
                case MyEnum.PhyLevel.Error:
                    error++;
                    break;
            }
        }

        /// <summary>
        /// Calls subscribers synchronously on the current thread. With no subscribers nothing
        /// happens.
        /// </summary>
        private void OnStateChanged(PhysicalStateChangedArgs args)
        {
            if (this._stateChangedHandler != null)
            {
                this._stateChangedHandler( this, args);
            }
        }

        /// <summary>
        /// 清除体检
        /// </summary>
        public void ClearPhysicalResult()
        {
        }
    }
}
