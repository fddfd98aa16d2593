/*
 * Refreshes the stored keyword report metrics for one account over a date range, with a modal
 * progress bar shown while a task command runs the work. StartReportSync hands dbKey and the two
 * dates to RunSyncTask, which calls SyncReports. SyncReports first downloads any days that
 * BKeywordDayReportDownloadedDate reports missing, then zeroes the keyword rows, rewrites them
 * from per-keyword statistics and pushes the new values to the displayed grid. Missing slots
 * become four download schedules each and run in parallel; each schedule fetches a report, parses
 * tab-separated rows where needed and inserts them into daily databases split by index. The static
 * taskCommand is shared by the progress reporting and the cancellation checks in the static
 * download path, so StartReportSync must set it before any of that runs.
 */
using Audience;
using Jw.SDK;
using Jw.SDK.Feed.Huichuan.Model;
using ShenmaLandingPageReportHeaders;
using Pro.Bidding;
using Pro.Bidding.BidHandler;
using Pro.Bidding.Common;
using Pro.Bidding.Enum;
using Pro.Bidding.SQLite;
using Pro.BidShenma.AccountManager.Download;
using Pro.BidShenma.AccountManager.Report.Model;
using Pro.BidShenma.Bll.BidData;
using Pro.BidShenma.Bll.BidReport;
using Pro.BidShenma.Client;
using Pro.BidShenma.Client.Common;
using Pro.BidShenma.Client.Controls.ProgressBar;
using Pro.BidShenma.Client.ExControls.Windows;
using Pro.BidShenma.Common;
using Pro.BidShenma.Model.BidData;
using Pro.BidShenma.Model.BidReport;
using Pro.Common;
using Scheduling;
using ShenmaCustomReportHeaders;
using ShenmaConvReportHeaders;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using ColumnName = Pro.BidShenma.Model.BidData.ColumnName;

namespace BidReportSync
{
    /// <summary>
    /// Instance methods drive one sync run. The public static download methods can also be called
    /// directly, but DownloadAll reads the static taskCommand, so the field must be set before they
    /// run.
    /// </summary>
    internal class ReportSyncService
    {
        /// <summary>
        /// Set by StartReportSync and read by UpdateKeywordReports for progress and by DownloadAll
        /// for cancellation. Each new call to StartReportSync replaces the command that any code
        /// still running would read.
        /// </summary>
        static TaskCommand taskCommand;

        /// <summary>
        /// Returns false only when the command cannot be created or setup throws. Otherwise it
        /// returns true once the progress dialog closes, whether the sync itself succeeded or not;
        /// the sync's own result goes to Complate in RunSyncTask.
        /// </summary>
        internal bool StartReportSync(DBKey dbKey, DateTime startDate, DateTime endDate)
        {
            try
            {
                // RunSyncTask is registered as the worker for this command, so Excute below
                // reaches it with the same argument list.
                taskCommand = CmdManager.CreateTaskCommand(MyTools.NewGuid(), "更新中...", "更新中...", new TaskCommand.CommandFunEventHandler(RunSyncTask), true, false);

                // A null command means no worker was created, so nothing has started and the
                // caller gets false without a dialog.
                if (taskCommand == null)
                {
                    MessageDialog.Show("获取任务线程错误!", "错误", MessageBoxButton.OK);
                    return false;
                }

                // The progress bar is bound to the command, so the Report and Complate calls made
                // during the run drive this dialog.
                EditorProgressBar progressBar = new EditorProgressBar(taskCommand, 500, null);
                // Seeds the bar at 0 of 1 before the worker starts; UpdateKeywordReports later
                // reports against the real keyword count.
                taskCommand.Report(0, 1, "更新中...");
                // The argument order here must match the Params[0], Params[1] and Params[2]
                // unpacking in RunSyncTask; swapping the dates would swap start and end of the
                // sync slot.
                taskCommand.Excute(dbKey, startDate, endDate);
                // The modal dialog is shown after Excute, so the worker is already queued when the
                // dialog starts blocking this call.
                progressBar.ShowDialog();
                return true;
            }
            catch (Exception ex)
            {
                // The dialog is marshalled through the application dispatcher, so the error box
                // appears on the UI thread even if this catch runs elsewhere.
                Application.Current.Dispatcher.Invoke(() =>
                {
                    MessageDialog.Show("更新中...", "错误", MessageBoxButton.OK);
                });
                BidShenmaClientLog.BidKeyword.Print.Error(ex);
                return false;
            }
        }

        /// <summary>
        /// Worker body for the task command. It unpacks the arguments, runs SyncReports and always
        /// ends with Complate. Exceptions are logged and shown rather than rethrown, so the command
        /// always gets a final state.
        /// </summary>
        private void RunSyncTask(TaskCommand command, params object[] Params)
        {
            bool success = false;

            try
            {
                // A command already cancelled before any work completes with a null result. The
                // return still passes through finally, where success is false, so Complate is
                // called a second time with false.
                if (command.IsCancel)
                {
                    command.Complate(null, null, "退出更新");
                    return;
                }

                // Params holds exactly what StartReportSync passed to Excute: the DBKey, then the
                // start date, then the end date. The casts throw if that order changes, and the
                // catch then reports failure.
                DBKey dbKey = Params[0] as DBKey;
                DateTime startDate = (DateTime)Params[1];
                DateTime endDate = (DateTime)Params[2];
                // success stays false on any exception, so finally reports failure unless
                // SyncReports returned true.
                success = SyncReports(dbKey, startDate, endDate);
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.BidKeyword.Print.Error("更新中数据更新错误", ex);
                Application.Current.Dispatcher.Invoke(() => { MessageDialog.Show("更新中数据更新错误", "错误", MessageBoxButton.OK); });
            }
            finally
            {
                // Runs on every path, including cancellation and exceptions, so the progress
                // dialog always receives a completion.
                if (success)
                    command.Complate(true, null, "更新成功");
                else
                    command.Complate(false, null, "更新失败");
            }
        }

        /// <summary>
        /// The steps run in a fixed order: download missing days, zero the keyword metrics, rebuild
        /// them from stored day reports, then refresh the grid. Any exception or download failure
        /// returns false before the keyword table is touched; once downloads pass, all three update
        /// steps run.
        /// </summary>
        private bool SyncReports(DBKey dbKey, DateTime startDate, DateTime endDate)
        {
            TimeSlot slot;
            List<TimeSlot> missingSlots = null;

            try
            {
                // Only the date parts are kept, so a range such as 3rd 14:30 to 5th 09:00 becomes
                // the slot 3rd 00:00 to 5th 00:00.
                slot = new TimeSlot(startDate.Date, endDate.Date);

                // missingSlots is filled only when download is needed; when nothing is missing the
                // sync goes straight to the keyword update using data already stored.
                if (BKeywordDayReportDownloadedDate.NeedDownload(dbKey, slot, out missingSlots))
                {
                    // A failed or cancelled download stops the sync before any keyword row is
                    // reset, so earlier metrics stay in place.
                    if (!EnsureDaysDownloaded(dbKey, missingSlots))
                        return false;
                }

                // Zeroing runs before UpdateKeywordReports so that the rows it touches never keep
                // values from an earlier range.
                ResetKeywordReports(dbKey);
                // Writes fresh metrics for every keyword that has a media summary in the slot.
                UpdateKeywordReports(dbKey, slot);
                // Runs after the database update, because it reads the rows back from the database
                // rather than using the in-memory list.
                RefreshDisplayedKeywords(dbKey);
                return true;
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.BidKeyword.Print.Error("更新中数据更新错误", ex);
                return false;
            }
        }

        /// <summary>
        /// Writes a zeroed metrics record through BBidKeywordBase.Update, restricted by a single
        /// where clause. The catch only rethrows, so any failure reaches SyncReports, which logs it
        /// and returns false.
        /// </summary>
        private void ResetKeywordReports(DBKey dbKey)
        {
            try
            {
                // Every report and cost field is set to 0 and UpdateTime to now. KeywordID is left
                // unset because the where clause below chooses the rows.
                MBidKeyword empty = new MBidKeyword
                {
                    RCost = 0,
                    RClick = 0,
                    RImpression = 0,
                    RCpc = 0,
                    RCtr = 0,
                    UpdateTime = DateTime.Now,
                    Conv = 0,
                    ConvCost = 0,
                    Car = 0,
                    Conversation = 0,
                    ConversationCost = 0,
                    Customer = 0,
                    CustomerCost = 0,
                    Itr = 0,
                    SumConversation = 0,
                    SumConversationCost = 0,
                    SumCustomer = 0,
                    SumCustomerCost = 0,
                    SumMessage = 0,
                    SumMessageCost = 0,
                    Message = 0,
                    MessageCost = 0,
                    Wsr = 0,
                    AvgRank = 0,
                    ClickWx = 0,
                    ClickBtnWx = 0,
                    CopyWx = 0,
                    OpenWx = 0,
                    ScanWx = 0,
                    Submit = 0,
                    Phone = 0,
                    Download = 0,
                    Register = 0,
                    Login = 0,
                    Dialogue = 0,
                    Cart = 0,
                    Order = 0,
                    Payment = 0,
                    Signup = 0,
                    Activity = 0,
                    TConv1 = 0,
                    TConv2 = 0,
                    TConv3 = 0,
                    ClickWxCost = 0,
                    ClickBtnWxCost = 0,
                    CopyWxCost = 0,
                    OpenWxCost = 0,
                    ScanWxCost = 0,
                    SubmitCost = 0,
                    PhoneCost = 0,
                    DownloadCost = 0,
                    RegisterCost = 0,
                    LoginCost = 0,
                    DialogueCost = 0,
                    CartCost = 0,
                    OrderCost = 0,
                    PaymentCost = 0,
                    SignupCost = 0,
                    ActivityCost = 0,
                    TConv1Cost = 0,
                    TConv2Cost = 0,
                    TConv3Cost = 0,
                };

                // The where clause matches the KeywordID column against dbKey.Key parsed as a
                // long.
                BBidKeywordBase.Update(dbKey, empty, new List<Pro.BidSqlite.SqlWhere>()
                {
                    new Pro.BidSqlite.SqlWhere()
                    {
                        // The column name comes from the enum member's name, so renaming
                        // EBidKeyword.KeywordID changes the column this clause targets.
                        ColumnName = ColumnName.EBidKeyword.KeywordID.ToString(),
                        Search = Pro.BidSqlite.SearchSign.Equal,
                        Value = dbKey.Key.ToLong()
                    },
                });
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Builds one MBidKeyword for each keyword in the media summary and adds conversion,
        /// customer-contact and landing-page figures where those lookups hold the same KeywordID.
        /// Each cost is RCost divided by the matching count, computed only when that count is
        /// non-zero. All rows are written in a single Update call at the end.
        /// </summary>
        private void UpdateKeywordReports(DBKey dbKey, TimeSlot slot)
        {
            try
            {
                // Starts at 1 so the last report reads mediaStats.Count of mediaStats.Count.
                int step = 1;

                // The four statistics queries get the slot adjusted by AddEndTimeDay(1);
                // NeedDownload and the downloads earlier in SyncReports got the unadjusted slot.
                TimeSlot range = slot.AddEndTimeDay(1);

                // Each lookup is keyed by KeywordID. Only mediaStats drives the loop, so a keyword
                // that appears only in the conversion, custom or landing results produces no row.
                Dictionary<long, long> convStats = BKeywordDayConvReport.GetConvReportStatisByTimeSlot(dbKey.Key.ToLong(), range);
                Dictionary<long, MKeywordDayCustomReport> customStats = BKeywordDayCustomReport.GetCustomReportStatisByTimeSlot(dbKey.Key.ToLong(), range);
                Dictionary<long, MKeywordDayLandingPageReport> landingStats = BKeywordDayLandingPageReport.GetLandingPageReportStatisByTimeSlot(dbKey.Key.ToLong(), range);
                Dictionary<long, MKeywordDayReport> mediaStats = BKeywordDayReport.GetMediaSummaryReportStatisByTimeSlot(dbKey.Key.ToLong(), range);

                List<MBidKeyword> keywords = new List<MBidKeyword>();

                // Every keyword added here has its traffic figures set; the other fields are set
                // only when a lookup below finds a match and the denominator is non-zero.
                foreach (KeyValuePair<long, MKeywordDayReport> pair in mediaStats)
                {
                    MBidKeyword keyword = new MBidKeyword();
                    keyword.KeywordID = pair.Value.KeywordID;
                    keyword.RCost = pair.Value.RCost.ToDoubleF2();
                    keyword.RClick = pair.Value.RClick;
                    keyword.RImpression = pair.Value.RImpression;
                    keyword.RCpc = pair.Value.RCpc.ToDoubleF2();
                    keyword.RCtr = pair.Value.RCtr.ToDoubleF2();
                    keyword.AvgRank = pair.Value.AAvgRank.ToDoubleF2();
                    keyword.UpdateTime = DateTime.Now;

                    // A keyword with no conversion entry, or with a count of 0, leaves Conv and
                    // ConvCost unassigned instead of dividing by zero.
                    if (convStats.TryGetValue(keyword.KeywordID, out long conv))
                    {
                        if (conv != 0)
                        {
                            keyword.Conv = conv;
                            // For example, an RCost of 12.50 with 5 conversions gives a ConvCost
                            // of 2.5.
                            keyword.ConvCost = keyword.RCost / conv;
                        }
                    }
                    // The custom report supplies both counts: the Useful* pair for valid
                    // conversations and customers, and the Sum* pair for totals. Each one gets its
                    // own cost ratio.
                    if (customStats.TryGetValue(keyword.KeywordID, out MKeywordDayCustomReport custom))
                    {
                        keyword.Conversation = custom.UsefulConversation;
                        keyword.SumConversation = custom.SumConversation;
                        keyword.Customer = custom.UsefulCustomer;
                        keyword.SumCustomer = custom.SumCustomer;
                        keyword.Message = custom.Message;
                        keyword.SumMessage = custom.SumMessage;

                        // Each cost below is guarded by its own divisor, so a zero count leaves
                        // only that one cost unassigned. For example, RCost 30 with 6 valid
                        // conversations gives ConversationCost 5.
                        if (custom.UsefulConversation != 0)
                            keyword.ConversationCost = keyword.RCost / custom.UsefulConversation;

                        if (custom.SumConversation != 0)
                            keyword.SumConversationCost = keyword.RCost / custom.SumConversation;

                        if (custom.UsefulCustomer != 0)
                            keyword.CustomerCost = keyword.RCost / custom.UsefulCustomer;

                        if (custom.SumCustomer != 0)
                            keyword.SumCustomerCost = keyword.RCost / custom.SumCustomer;

                        if (custom.Message != 0)
                            keyword.MessageCost = keyword.RCost / custom.Message;

                        if (custom.SumMessage != 0)
                            keyword.SumMessageCost = keyword.RCost / custom.SumMessage;

                        // Itr is valid conversations per click; for example, 4 conversations over
                        // 50 clicks gives 0.08. The casts to double keep the result from being
                        // truncated to 0.
                        if (keyword.RClick != 0)
                            keyword.Itr = (double)keyword.Conversation / (double)keyword.RClick;

                        // Car is customers per valid conversation; for example, 3 customers from 4
                        // conversations gives 0.75.
                        if (keyword.Conversation != 0)
                            keyword.Car = (double)keyword.Customer / (double)keyword.Conversation;

                        // Wsr is customers per click. It uses the same RClick guard as Itr, so
                        // both are skipped for a keyword with no clicks.
                        if (keyword.RClick != 0)
                            keyword.Wsr = (double)keyword.Customer / (double)keyword.RClick;
                    }
                    // Copies all nineteen landing-page action counts, then derives a cost for each
                    // action from RCost, following the same zero-guard pattern as the custom
                    // report.
                    if (landingStats.TryGetValue(keyword.KeywordID, out MKeywordDayLandingPageReport landing))
                    {
                        keyword.ClickWx = landing.ClickWx;
                        keyword.ClickBtnWx = landing.ClickBtnWx;
                        keyword.CopyWx = landing.CopyWx;
                        keyword.OpenWx = landing.OpenWx;
                        keyword.ScanWx = landing.ScanWx;
                        keyword.Submit = landing.Submit;
                        keyword.Phone = landing.Phone;
                        keyword.Download = landing.Download;
                        keyword.Register = landing.Register;
                        keyword.Login = landing.Login;
                        keyword.Dialogue = landing.Dialogue;
                        keyword.Cart = landing.Cart;
                        keyword.Order = landing.Order;
                        keyword.Payment = landing.Payment;
                        keyword.Signup = landing.Signup;
                        keyword.Activity = landing.Activity;
                        keyword.TConv1 = landing.TConv1;
                        keyword.TConv2 = landing.TConv2;
                        keyword.TConv3 = landing.TConv3;

                        // For example, RCost 20 with 8 ClickWx actions gives a ClickWxCost of 2.5;
                        // an action count of 0 leaves its cost unassigned.
                        if (landing.ClickWx != 0)
                            keyword.ClickWxCost = keyword.RCost / landing.ClickWx;

                        if (landing.ClickBtnWx != 0)
                            keyword.ClickBtnWxCost = keyword.RCost / landing.ClickBtnWx;

                        if (landing.CopyWx != 0)
                            keyword.CopyWxCost = keyword.RCost / landing.CopyWx;

                        if (landing.OpenWx != 0)
                            keyword.OpenWxCost = keyword.RCost / landing.OpenWx;

                        if (landing.ScanWx != 0)
                            keyword.ScanWxCost = keyword.RCost / landing.ScanWx;

                        if (landing.Submit != 0)
                            keyword.SubmitCost = keyword.RCost / landing.Submit;

                        if (landing.Phone != 0)
                            keyword.PhoneCost = keyword.RCost / landing.Phone;

                        if (landing.Download != 0)
                            keyword.DownloadCost = keyword.RCost / landing.Download;

                        if (landing.Register != 0)
                            keyword.RegisterCost = keyword.RCost / landing.Register;

                        if (landing.Login != 0)
                            keyword.LoginCost = keyword.RCost / landing.Login;

                        if (landing.Dialogue != 0)
                            keyword.DialogueCost = keyword.RCost / landing.Dialogue;

                        if (landing.Cart != 0)
                            keyword.CartCost = keyword.RCost / landing.Cart;

                        if (landing.Order != 0)
                            keyword.OrderCost = keyword.RCost / landing.Order;

                        if (landing.Payment != 0)
                            keyword.PaymentCost = keyword.RCost / landing.Payment;

                        if (landing.Signup != 0)
                            keyword.SignupCost = keyword.RCost / landing.Signup;

                        if (landing.Activity != 0)
                            keyword.ActivityCost = keyword.RCost / landing.Activity;

                        if (landing.TConv1 != 0)
                            keyword.TConv1Cost = keyword.RCost / landing.TConv1;

                        if (landing.TConv2 != 0)
                            keyword.TConv2Cost = keyword.RCost / landing.TConv2;

                        if (landing.TConv3 != 0)
                            keyword.TConv3Cost = keyword.RCost / landing.TConv3;
                    }

                    // Progress is reported once per media keyword, so the bar's total is the
                    // number of keywords in the media summary.
                    keywords.Add(keyword);
                    // Uses the static taskCommand, so this method depends on StartReportSync
                    // having created it.
                    taskCommand.Report(step++, mediaStats.Count, "更新中...");
                }

                // The list goes to Update as a whole with a null where argument; when mediaStats
                // is empty the list is empty too.
                BBidKeywordBase.Update(dbKey, keywords, null);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Pushes the stored metrics of the keywords currently on screen to the UI. The rows are
        /// read back from the database after UpdateKeywordReports, so the grid shows what was
        /// saved. Keywords not in the displayed dictionary are not refreshed.
        /// </summary>
        private void RefreshDisplayedKeywords(DBKey dbKey)
        {
            // The keys of this dictionary are the keyword IDs currently shown; only those are
            // reloaded.
            ConcurrentDictionary<long, MBidKeywordView> displayed = BBidKeyword.GetCurrDisplayDataDic();

            // The column array is empty, so no specific columns are named in the request to
            // GetList.
            List<MBidKeyword> keywords = BBidKeyword.GetList(dbKey, displayed.Keys.ToList(), new ColumnName.EBidKeyword[] { });

            foreach (MBidKeyword keyword in keywords)
            {
                // One KeywordReport event is built for each keyword, with every report and cost
                // field copied across.
                BidUpdateUIEvent uiEvent = new BidUpdateUIEvent(EBidUpdateUIType.KeywordReport);
                uiEvent.KeywordId = keyword.KeywordID;
                uiEvent.RClick = keyword.RClick;
                uiEvent.RCost = keyword.RCost.ToDoubleF2();
                uiEvent.RCpc = keyword.RCpc.ToDoubleF2();
                uiEvent.RCtr = keyword.RCtr.ToDoubleF2();
                uiEvent.RImpression = keyword.RImpression;
                uiEvent.AvgRank = keyword.AvgRank;
                uiEvent.Conv = keyword.Conv;
                uiEvent.ConvCost = keyword.ConvCost;
                uiEvent.Conversation = keyword.Conversation;
                uiEvent.SumConversation = keyword.SumConversation;
                uiEvent.Customer = keyword.Customer;
                uiEvent.SumCustomer = keyword.SumCustomer;
                uiEvent.Message = keyword.Message;
                uiEvent.SumMessage = keyword.SumMessage;
                uiEvent.ConversationCost = keyword.ConversationCost;
                uiEvent.SumConversationCost = keyword.SumConversationCost;
                uiEvent.CustomerCost = keyword.CustomerCost;
                uiEvent.SumCustomerCost = keyword.SumCustomerCost;
                uiEvent.MessageCost = keyword.MessageCost;
                uiEvent.SumMessageCost = keyword.SumMessageCost;
                uiEvent.Itr = keyword.Itr;
                uiEvent.Car = keyword.Car;
                uiEvent.Wsr = keyword.Wsr;
                uiEvent.ClickWx = keyword.ClickWx;
                uiEvent.ClickBtnWx = keyword.ClickBtnWx;
                uiEvent.CopyWx = keyword.CopyWx;
                uiEvent.OpenWx = keyword.OpenWx;
                uiEvent.ScanWx = keyword.ScanWx;
                uiEvent.Submit = keyword.Submit;
                uiEvent.Phone = keyword.Phone;
                uiEvent.Download = keyword.Download;
                uiEvent.Register = keyword.Register;
                uiEvent.Login = keyword.Login;
                uiEvent.Dialogue = keyword.Dialogue;
                uiEvent.Cart = keyword.Cart;
                uiEvent.Order = keyword.Order;
                uiEvent.Payment = keyword.Payment;
                uiEvent.Signup = keyword.Signup;
                uiEvent.Activity = keyword.Activity;
                uiEvent.TConv1 = keyword.TConv1;
                uiEvent.TConv2 = keyword.TConv2;
                uiEvent.TConv3 = keyword.TConv3;
                uiEvent.ClickWxCost = keyword.ClickWxCost;
                uiEvent.ClickBtnWxCost = keyword.ClickBtnWxCost;
                uiEvent.CopyWxCost = keyword.CopyWxCost;
                uiEvent.OpenWxCost = keyword.OpenWxCost;
                uiEvent.ScanWxCost = keyword.ScanWxCost;
                uiEvent.SubmitCost = keyword.SubmitCost;
                uiEvent.PhoneCost = keyword.PhoneCost;
                uiEvent.DownloadCost = keyword.DownloadCost;
                uiEvent.RegisterCost = keyword.RegisterCost;
                uiEvent.LoginCost = keyword.LoginCost;
                uiEvent.DialogueCost = keyword.DialogueCost;
                uiEvent.CartCost = keyword.CartCost;
                uiEvent.OrderCost = keyword.OrderCost;
                uiEvent.PaymentCost = keyword.PaymentCost;
                uiEvent.SignupCost = keyword.SignupCost;
                uiEvent.ActivityCost = keyword.ActivityCost;
                uiEvent.TConv1Cost = keyword.TConv1Cost;
                uiEvent.TConv2Cost = keyword.TConv2Cost;
                uiEvent.TConv3Cost = keyword.TConv3Cost;
                // Marks the event as carrying report values.
                uiEvent.IsShowReport = true;
                // Each keyword gets its own UpdateUI call with both the model and the event.
                OperatorUI.UpdateUI(keyword, uiEvent);
            }

            // A fixed 200 ms pause after the last UI update, before SyncReports returns and the
            // command completes.
            Thread.Sleep(200);
        }

        /// <summary>
        /// Downloads every report kind for each slot and records the slots as downloaded only when
        /// all schedules succeed. A single failure, or a cancel, records none of them. An empty
        /// slot list returns false, because it yields no schedules.
        /// </summary>
        public static bool EnsureDaysDownloaded(DBKey dbKey, List<TimeSlot> slots)
        {
            // Every slot produces four schedules, so for example two missing slots give eight
            // downloads.
            List<ReportDownloadSchedule> schedules = BuildSchedules(dbKey.Key.ToLong(), slots);

            // Zero schedules means there was nothing to fetch, and this counts as failure instead
            // of being recorded.
            if (schedules.Count <= 0)
                return false;

            // DownloadAll returns only after every parallel iteration has finished, so recording
            // starts after all downloads have ended.
            if (DownloadAll(schedules))
            {
                // Each slot is inserted separately, so a partial range can be recorded and its
                // other slots queried again later.
                foreach (TimeSlot slot in slots)
                {
                    BKeywordDayReportDownloadedDate.Insert(dbKey, slot);
                }
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns the schedules in slot order, four per slot. The account ID is read once by the
        /// caller from dbKey.Key and shared by all of them.
        /// </summary>
        private static List<ReportDownloadSchedule> BuildSchedules(long accountId, List<TimeSlot> slots)
        {
            // Each time slot produces four schedules, in this order: keyword traffic, conversions,
            // customer contacts and landing-page actions. The report type and device values set on
            // each are passed unchanged to the matching download method.
            List<ReportDownloadSchedule> schedules = new List<ReportDownloadSchedule>();

            foreach (TimeSlot slot in slots)
            {
                ReportDownloadSchedule keywordSchedule = new ReportDownloadSchedule();
                keywordSchedule.SetAccountId(accountId);
                keywordSchedule.SetReportKind(AudienceKind.Keyword);
                // The keyword schedule sets no device, unlike the three schedules below, and
                // DownloadKeywordReport takes no device argument.
                keywordSchedule.SetReportType(14);
                keywordSchedule.SetTimeSlot(slot);
                schedules.Add(keywordSchedule);

                ReportDownloadSchedule convSchedule = new ReportDownloadSchedule();
                convSchedule.SetAccountId(accountId);
                // device is a public field set directly, and DownloadAll passes it unchanged to
                // the three report downloads that take a device.
                convSchedule.device = 2;
                convSchedule.SetReportKind(AudienceKind.Conv);
                convSchedule.SetReportType(0);
                convSchedule.SetTimeSlot(slot);
                schedules.Add(convSchedule);

                ReportDownloadSchedule customerSchedule = new ReportDownloadSchedule();
                customerSchedule.SetAccountId(accountId);
                customerSchedule.device = 2;
                customerSchedule.SetReportKind(AudienceKind.Customer);
                customerSchedule.SetReportType(1);
                customerSchedule.SetTimeSlot(slot);
                schedules.Add(customerSchedule);

                ReportDownloadSchedule landingSchedule = new ReportDownloadSchedule();
                landingSchedule.SetAccountId(accountId);
                landingSchedule.device = 2;
                landingSchedule.SetReportKind(AudienceKind.LandingPage);
                landingSchedule.SetReportType(2);
                landingSchedule.SetTimeSlot(slot);
                schedules.Add(landingSchedule);
            }

            return schedules;
        }

        /// <summary>
        /// Runs the schedules with Parallel.ForEach and returns false if any download fails or the
        /// command is cancelled. Order across schedules is not guaranteed.
        /// </summary>
        private static bool DownloadAll(List<ReportDownloadSchedule> schedules)
        {
            // One flag is shared by all iterations; any failing schedule sets it to false and
            // nothing sets it back to true.
            bool success = true;
            // Parallel.ForEach blocks until every iteration has returned, so the result read after
            // it covers all schedules.
            Parallel.ForEach(schedules, param =>
            {
                // Cancellation is checked before each schedule starts; a download already running
                // is not interrupted, but the whole result becomes false.
                if (taskCommand.IsCancel)
                {
                    success = false;
                    return;
                }

                // After a failure has been seen, iterations that start later skip their download;
                // iterations already running still finish.
                if (success == false)
                    return;

                // A report kind with no case here downloads nothing and leaves the flag as it is.
                switch (param.GetReportKind())
                {
                    case AudienceKind.Keyword:
                        {
                            if (!DownloadKeywordReport(param.GetAccountId(), param.GetTimeSlot(), param.GetReportType()))
                                success = false;
                            break;
                        }
                    case AudienceKind.Conv:
                        {
                            if (!DownloadConvReport(param.GetAccountId(), param.GetTimeSlot(), param.device, param.GetReportType()))
                                success = false;
                            break;
                        }
                    case AudienceKind.Customer:
                        {
                            if (!DownloadCustomReport(param.GetAccountId(), param.GetTimeSlot(), param.device, param.GetReportType()))
                                success = false;
                            break;
                        }
                    case AudienceKind.LandingPage:
                        {
                            if (!DownloadLandingPageReport(param.GetAccountId(), param.GetTimeSlot(), param.device, param.GetReportType()))
                                success = false;
                            break;
                        }
                }
            });
            return success;
        }

        /// <summary>
        /// Downloads keyword traffic rows for the slot through BKeywordDayReport.DownloadReport,
        /// turns each row into an MKeywordDayReport, then groups them by the slot's report database
        /// indexes and inserts each group. Any exception is logged and returns false.
        /// </summary>
        public static bool DownloadKeywordReport(long accountId, TimeSlot slot, int reportType)
        {
            // rtype is a local copy of the report type, which the callback below stamps on every
            // model.
            int rtype = reportType;

            try
            {
                List<MKeywordDayReport> models = new List<MKeywordDayReport>();

                // The callback receives the authorisation (which supplies the account ID) and a
                // batch of rows. All batches append to the same models list, which is filtered
                // only after DownloadReport returns.
                bool success = BKeywordDayReport.DownloadReport(accountId, slot.StartTime, slot.EndTime,
                    (auth, datas) =>
                    {
                        foreach (var item in datas)
                        {
                            var m = new MKeywordDayReport();
                            m.SetRDateTime(item.Date);
                            m.SetAccountID(auth.AccountId);
                            m.SetPlanID(item.GroupId);
                            m.SetGroupID(item.PlanId);
                            m.SetKeywordID(item.KeywordId);
                            m.SetRImpression((long)item.Display);
                            m.SetRClick((long)item.Click);
                            m.SetRCost(item.Cost);
                            // Ratios are rounded to two places, and a zero divisor gives 0 instead
                            // of dividing. For example, 7 clicks over 300 displays is 0.0233,
                            // stored as 0.02.
                            m.SetRCtr(item.Display != 0 ? Math.Round((double)item.Click / item.Display, 2) : 0);
                            // For example, a cost of 10.0 over 3 clicks gives 3.333, stored as
                            // 3.33; no clicks gives 0.
                            m.SetRCpc(item.Click != 0 ? Math.Round((double)item.Cost / item.Click, 2) : 0);
                            m.SetAvgRank(item.AvgRank);
                            // Every model from one download carries the same report type, taken
                            // from the keyword schedule.
                            m.SetRType(rtype);
                            models.Add(m);
                        }

                        // The callback always returns 0, whatever the batch size.
                        return 0;
                    }
                );

                // A failed download returns before any insert, so nothing from this slot is
                // written.
                if (!success)
                    return false;

                // The keys name the target daily databases and the values are the sub-slots that
                // each database covers.
                Dictionary<string, TimeSlot> indexs = slot.GetReportDbIndexs();

                foreach (var dbIndex in indexs)
                {
                    // The database key joins the account ID and the index key; for example,
                    // account 123 with index key K gives the key "123K".
                    DBKey key = new DBKey()
                    {
                        Type = DBType.TRAFFIC_KEYWORD_DAY_REPORT,
                        Key = accountId.ToString() + dbIndex.Key
                    };

                    // Each sub-slot is half-open: a row dated exactly at EndTime is left out here
                    // and belongs to the next index.
                    List<MKeywordDayReport> list = models.FindAll((rpt) =>
                    {
                        if (rpt.RDateTime >= dbIndex.Value.StartTime && rpt.RDateTime < dbIndex.Value.EndTime)
                            return true;
                        return false;
                    });

                    // Empty groups are skipped, so an index with no rows in the download gets no
                    // insert.
                    if (list != null && list.Count > 0)
                        BKeywordDayReportBase.InsertBySplicing(key, list);
                }
                return true;
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.BidKeyword.Print.Error(ex);
                return false;
            }
        }

        /// <summary>
        /// Requests a conversion report file from BKeywordDayConvReport.BuildReport, downloads it
        /// to a temporary file, parses it and inserts the rows by database index. When
        /// AppGlobal.IsConv is false it returns true without downloading, so DownloadAll still
        /// counts the schedule as successful.
        /// </summary>
        public static bool DownloadConvReport(long accountId, TimeSlot slot, int device, int reportType)
        {
            try
            {
                // Returning true here, not false, lets the other schedules and the downloaded-date
                // recording go ahead when conversion data is switched off.
                if (AppGlobal.IsConv == false)
                    return true;

                // The final argument is 3 here and in DownloadCustomReport, but 12 in
                // DownloadLandingPageReport.
                string online = BKeywordDayConvReport.BuildReport(accountId, slot.StartTime, slot.EndTime, device, reportType, 3);

                // A null or empty result from BuildReport means there is nothing to download, and
                // the schedule fails.
                if (string.IsNullOrEmpty(online))
                    return false;

                string filename = string.Empty;
                // Temporary files go into a per-day folder under the user's temp path, created on
                // first use.
                string path = Path.Combine(ManagerFile.CurrentUserTempPath, DateTime.Now.ToString("yyyy-MM-dd"));
                // The name includes the time down to ten-thousandths of a second, so parallel
                // downloads started at different moments get different files.
                string name = "DOWNLOADPROGRESS_" + DateTime.Now.ToString("yyyyMMdd_HHmmssffff");

                if (!Directory.Exists(path))
                    Directory.CreateDirectory(path);

                filename = Path.Combine(path, name) + ".zip";
                // An existing file with the same name is removed first so the download starts from
                // an empty target.
                ManagerFile.DeleteIfFileExists(filename);

                bool success = false;
                // A null or empty return from DownLoadOnlineFile fails the schedule before any
                // parsing; the ref success flag is not checked afterwards.
                if (string.IsNullOrEmpty(DownloadFileHelper.DownLoadOnlineFile(online, filename, false, ref success, true)))
                    return false;

                // A parse failure returns an empty list; the loop below then inserts nothing and
                // the method still returns true.
                List<MKeywordDayConvReport> models = ParseConvReport(filename);

                // Rows are split across databases the same way as in DownloadKeywordReport, by
                // ReportDate within each half-open sub-slot.
                Dictionary<string, TimeSlot> indexs = slot.GetReportDbIndexs();

                foreach (var dbIndex in indexs)
                {
                    DBKey key = new DBKey()
                    {
                        Type = DBType.TRAFFIC_KEYWORD_DAY_REPORT,
                        Key = accountId.ToString() + dbIndex.Key
                    };

                    var list = models.FindAll((rpt) =>
                    {
                        if (rpt.ReportDate >= dbIndex.Value.StartTime && rpt.ReportDate < dbIndex.Value.EndTime)
                            return true;
                        return false;
                    });

                    if (list != null && list.Count > 0)
                        BKeywordDayConvReportBase.InsertBySplicing(key, list);
                }

                // The temporary file is removed only after every index has been inserted.
                File.Delete(filename);
                return true;
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.BidKeyword.Print.Error(ex);
                return false;
            }
        }

        /// <summary>
        /// Reads the tab-separated file, which has a header row, maps each known header to its
        /// column position, then builds one model per record. All rows share one LastUpdateTime
        /// taken at the start. Any exception is logged and returns an empty list.
        /// </summary>
        private static List<MKeywordDayConvReport> ParseConvReport(string csv)
        {
            try
            {
                // Taken once, so every row parsed from this file gets the same update time.
                DateTime now = DateTime.Now;
                ConvReportColumns headIndex = new ConvReportColumns();
                List<MKeywordDayConvReport> list = new List<MKeywordDayConvReport>();
                using (StreamReader reader = new StreamReader(csv))
                using (CsvReader.CsvReader csvReader = new CsvReader.CsvReader(reader, true, '\t'))
                {
                    // Headers that match no case are ignored. A header that never appears leaves
                    // its index at whatever a new ConvReportColumns holds.
                    string[] headers = csvReader.GetFieldHeaders();
                    if (headers != null)
                    {
                        for (int i = 0; i < headers.Length; i++)
                        {
                            // The match is exact, so a header spelled differently in the file is
                            // not mapped at all.
                            switch (headers[i])
                            {
                                case "日期":
                                    headIndex.ReportDate = i;
                                    break;
                                case "账户ID":
                                    headIndex.Column02 = i;
                                    break;
                                case "推广计划ID":
                                    headIndex.PlanId = i;
                                    break;
                                case "推广单元ID":
                                    headIndex.GroupId = i;
                                    break;
                                case "关键词ID":
                                    headIndex.KeywordId = i;
                                    break;
                                case "创意ID":
                                    headIndex.Column07 = i;
                                    break;
                                case "终端":
                                    headIndex.Device = i;
                                    break;
                                case "搜索词":
                                    headIndex.Column08 = i;
                                    break;
                                case "转化数":
                                    headIndex.Conv = i;
                                    break;
                            }
                        }
                    }
                    // Records are read in file order, and each one is copied into a fresh array
                    // sized to the current field count.
                    while (csvReader.ReadNextRecord())
                    {
                        // A new array per record keeps each model's source values separate from
                        // the next record.
                        string[] values = new string[csvReader.FieldCount];
                        csvReader.CopyCurrentRecordTo(values);

                        // A record that BuildConvReport cannot convert comes back as null and is
                        // skipped; the rest of the file is still parsed.
                        MKeywordDayConvReport model = BuildConvReport(values, headIndex);
                        if (model == null)
                            continue;
                        model.LastUpdateTime = now;
                        list.Add(model);
                    }
                }

                // The caller cannot tell an empty file apart from a failed parse, because both
                // return an empty list.
                return list;
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.BidKeyword.Print.Error(ex);
                return new List<MKeywordDayConvReport>();
            }
        }

        /// <summary>
        /// Converts one record using the header positions. Any conversion error, or an index
        /// outside the record, is logged and returns null so the caller drops only that record.
        /// </summary>
        private static MKeywordDayConvReport BuildConvReport(string[] ValuesArry, ConvReportColumns head)
        {
            try
            {
                MKeywordDayConvReport r = new MKeywordDayConvReport();
                r.PlanID = ValuesArry[head.PlanId].ToLong();
                r.GroupID = ValuesArry[head.GroupId].ToLong();
                r.KeywordID = ValuesArry[head.KeywordId].ToLong();
                // Device codes are remapped: 1 becomes DeviceType 0, 2 becomes 1, and any other
                // value becomes -1.
                int device = ValuesArry[head.Device].ToInt();
                switch (device)
                {
                    case 1:
                        r.DeviceType = 0;
                        break;
                    case 2:
                        r.DeviceType = 1;
                        break;
                    default:
                        r.DeviceType = -1;
                        break;
                }
                // The date uses Convert.ToDateTime, while the custom and landing-page builders use
                // the ToDatetime extension.
                r.ReportDate = Convert.ToDateTime(ValuesArry[head.ReportDate]);
                r.Conv = ValuesArry[head.Conv].ToLong();

                return r;
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.BidKeyword.Print.Error("BuildConvReport Error:", ex);
                return null;
            }
        }

        /// <summary>
        /// Follows the same fetch, download, parse and insert steps as DownloadConvReport, but for
        /// customer-contact rows stored through BKeywordDayCustomReportBase. It also returns true
        /// without downloading when AppGlobal.IsConv is false.
        /// </summary>
        public static bool DownloadCustomReport(long accountId, TimeSlot slot, int device, int reportType)
        {
            try
            {
                if (AppGlobal.IsConv == false)
                    return true;

                // The customer-contact report uses the same report builder as conversions, with
                // its own report type from the schedule.
                string online = BKeywordDayConvReport.BuildReport(accountId, slot.StartTime, slot.EndTime, device, reportType, 3);

                // An empty report address fails this schedule and, through DownloadAll, the whole
                // batch.
                if (string.IsNullOrEmpty(online))
                    return false;

                string filename = string.Empty;
                string path = Path.Combine(ManagerFile.CurrentUserTempPath, DateTime.Now.ToString("yyyy-MM-dd"));
                string name = "DOWNLOADPROGRESS_" + DateTime.Now.ToString("yyyyMMdd_HHmmssffff");

                if (!Directory.Exists(path))
                    Directory.CreateDirectory(path);

                filename = Path.Combine(path, name) + ".zip";
                ManagerFile.DeleteIfFileExists(filename);

                bool success = false;
                if (string.IsNullOrEmpty(DownloadFileHelper.DownLoadOnlineFile(online, filename, false, ref success, true)))
                    return false;

                // A parse failure gives an empty list, so the method still returns true after
                // inserting nothing.
                List<MKeywordDayCustomReport> models = ParseCustomReport(filename);

                Dictionary<string, TimeSlot> indexs = slot.GetReportDbIndexs();

                foreach (var dbIndex in indexs)
                {
                    DBKey key = new DBKey()
                    {
                        Type = DBType.TRAFFIC_KEYWORD_DAY_REPORT,
                        Key = accountId.ToString() + dbIndex.Key
                    };

                    var list = models.FindAll((rpt) =>
                    {
                        if (rpt.ReportDate >= dbIndex.Value.StartTime && rpt.ReportDate < dbIndex.Value.EndTime)
                            return true;
                        return false;
                    });

                    if (list != null && list.Count > 0)
                        BKeywordDayCustomReportBase.InsertBySplicing(key, list);
                }

                File.Delete(filename);
                return true;
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.BidKeyword.Print.Error(ex);
                return false;
            }
        }

        /// <summary>
        /// Parses the customer-contact file the same way as ParseConvReport, with its own header
        /// set covering valid and total conversations, customers and messages. It returns an empty
        /// list if the header row has no fields, and on any exception.
        /// </summary>
        private static List<MKeywordDayCustomReport> ParseCustomReport(string csv)
        {
            try
            {
                DateTime now = DateTime.Now;
                CustomReportColumns headIndex = new CustomReportColumns();
                List<MKeywordDayCustomReport> list = new List<MKeywordDayCustomReport>();
                using (StreamReader reader = new StreamReader(csv))
                using (CsvReader.CsvReader csvReader = new CsvReader.CsvReader(reader, true, '\t'))
                {
                    string[] headers = csvReader.GetFieldHeaders();
                    if (headers != null)
                    {
                        // This check runs only when headers is non-null; a header row with zero
                        // fields ends the parse with no records.
                        if (csvReader.FieldCount <= 0)
                            return new List<MKeywordDayCustomReport>();
                        for (int i = 0; i < headers.Length; i++)
                        {
                            switch (headers[i])
                            {
                                case "日期":
                                    headIndex.ReportDate = i;
                                    break;
                                case "账户ID":
                                    headIndex.Column02 = i;
                                    break;
                                case "推广计划ID":
                                    headIndex.PlanId = i;
                                    break;
                                case "推广单元ID":
                                    headIndex.GroupId = i;
                                    break;
                                case "关键词ID":
                                    headIndex.KeywordId = i;
                                    break;
                                case "终端":
                                    headIndex.Device = i;
                                    break;
                                case "创意ID":
                                    headIndex.Column12 = i;
                                    break;
                                case "搜索词":
                                    headIndex.Column13 = i;
                                    break;
                                case "有效对话数":
                                    headIndex.UsefulConversation = i;
                                    break;
                                case "累计对话数":
                                    headIndex.SumConversation = i;
                                    break;
                                case "有效客户信息数":
                                    headIndex.UsefulCustomer = i;
                                    break;
                                case "累计客户信息数":
                                    headIndex.SumCustomer = i;
                                    break;
                                case "留言数":
                                    headIndex.Message = i;
                                    break;
                                case "累计留言数":
                                    headIndex.SumMessage = i;
                                    break;
                            }
                        }
                    }
                    // Rows that BuildCustomReport rejects are skipped; the others are stamped with
                    // the shared parse time.
                    while (csvReader.ReadNextRecord())
                    {
                        string[] values = new string[csvReader.FieldCount];
                        csvReader.CopyCurrentRecordTo(values);

                        MKeywordDayCustomReport model = BuildCustomReport(values, headIndex);
                        if (model == null)
                            continue;
                        model.LastUpdateTime = now;
                        list.Add(model);
                    }
                }

                return list;
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.BidKeyword.Print.Error(ex);
                return new List<MKeywordDayCustomReport>();
            }
        }

        /// <summary>
        /// Maps one record to a customer-contact model using the header positions, then fills six
        /// reserved fields from fixed positions 12 to 17 without using headers. Any error logs and
        /// returns null.
        /// </summary>
        private static MKeywordDayCustomReport BuildCustomReport(string[] ValuesArry, CustomReportColumns head)
        {
            try
            {
                MKeywordDayCustomReport model = new MKeywordDayCustomReport();
                model.PlanID = ValuesArry[head.PlanId].ToLong();
                model.GroupID = ValuesArry[head.GroupId].ToLong();
                model.KeywordID = ValuesArry[head.KeywordId].ToLong();
                int device = ValuesArry[head.Device].ToInt();
                switch (device)
                {
                    case 1:
                        model.DeviceType = 0;
                        break;
                    case 2:
                        model.DeviceType = 1;
                        break;
                    default:
                        model.DeviceType = -1;
                        break;
                }
                // ToDatetime is an extension method, unlike the Convert.ToDateTime used in
                // BuildConvReport.
                model.ReportDate = ValuesArry[head.ReportDate].ToDatetime();
                model.UsefulConversation = ValuesArry[head.UsefulConversation].ToLong();
                model.SumConversation = ValuesArry[head.SumConversation].ToLong();
                model.UsefulCustomer = ValuesArry[head.UsefulCustomer].ToLong();
                model.SumCustomer = ValuesArry[head.SumCustomer].ToLong();
                model.Message = ValuesArry[head.Message].ToLong();
                model.SumMessage = ValuesArry[head.SumMessage].ToLong();

                // The reserved fields alternate between long and double. Each one is read only
                // when the record is long enough, so for example a 14-field record fills Reserved1
                // and Reserved2 and leaves the rest unset.
                if (ValuesArry.Length > 12)
                {
                    model.Reserved1 = ValuesArry[12].ToLong();
                }
                if (ValuesArry.Length > 13)
                {
                    model.Reserved2 = ValuesArry[13].ToDouble();
                }
                if (ValuesArry.Length > 14)
                {
                    model.Reserved3 = ValuesArry[14].ToLong();
                }
                if (ValuesArry.Length > 15)
                {
                    model.Reserved4 = ValuesArry[15].ToDouble();
                }
                if (ValuesArry.Length > 16)
                {
                    model.Reserved5 = ValuesArry[16].ToLong();
                }
                if (ValuesArry.Length > 17)
                {
                    model.Reserved6 = ValuesArry[17].ToDouble();
                }

                return model;
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.BidKeyword.Print.Error("BuildCustomReport Error", ex);
                return null;
            }
        }

        /// <summary>
        /// Same flow as the other two downloads, but for landing-page action counts, with 12 as the
        /// final BuildReport argument and storage through BKeywordDayLandingPageReportBase. It
        /// returns true without downloading when AppGlobal.IsConv is false.
        /// </summary>
        public static bool DownloadLandingPageReport(long accountId, TimeSlot slot, int device, int reportType)
        {
            try
            {
                // The same IsConv switch as the conversion and customer downloads also turns off
                // this report.
                if (AppGlobal.IsConv == false)
                    return true;

                // The report type comes from the schedule, which sets 2 for this kind.
                string online = BKeywordDayConvReport.BuildReport(accountId, slot.StartTime, slot.EndTime, device, reportType, 12);

                if (string.IsNullOrEmpty(online))
                    return false;

                string filename = string.Empty;
                string path = Path.Combine(ManagerFile.CurrentUserTempPath, DateTime.Now.ToString("yyyy-MM-dd"));
                string name = "DOWNLOADPROGRESS_" + DateTime.Now.ToString("yyyyMMdd_HHmmssffff");

                if (!Directory.Exists(path))
                    Directory.CreateDirectory(path);

                filename = Path.Combine(path, name) + ".zip";
                ManagerFile.DeleteIfFileExists(filename);

                bool success = false;
                if (string.IsNullOrEmpty(DownloadFileHelper.DownLoadOnlineFile(online, filename, false, ref success, true)))
                    return false;

                // Parsed rows are split by ReportDate across the slot's database indexes, as in
                // the other downloads.
                List<MKeywordDayLandingPageReport> models = ParseLandingPageReport(filename);

                Dictionary<string, TimeSlot> indexs = slot.GetReportDbIndexs();

                foreach (var dbIndex in indexs)
                {
                    DBKey key = new DBKey()
                    {
                        Type = DBType.TRAFFIC_KEYWORD_DAY_REPORT,
                        Key = accountId.ToString() + dbIndex.Key
                    };

                    var list = models.FindAll((rpt) =>
                    {
                        if (rpt.ReportDate >= dbIndex.Value.StartTime && rpt.ReportDate < dbIndex.Value.EndTime)
                            return true;
                        return false;
                    });

                    if (list != null && list.Count > 0)
                        BKeywordDayLandingPageReportBase.InsertBySplicing(key, list);
                }

                File.Delete(filename);
                return true;
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.BidKeyword.Print.Error(ex);
                return false;
            }
        }

        /// <summary>
        /// Parses the landing-page action file with a header row, mapping account, plan, group,
        /// keyword, idea, search word, device, date and nineteen action columns. Unlike the other
        /// two parsers, it does not set LastUpdateTime on the rows. Any exception is logged and
        /// returns an empty list.
        /// </summary>
        private static List<MKeywordDayLandingPageReport> ParseLandingPageReport(string csv)
        {
            try
            {
                DateTime now = DateTime.Now;
                LandingPageReportColumns headIndex = new LandingPageReportColumns();
                List<MKeywordDayLandingPageReport> list = new List<MKeywordDayLandingPageReport>();
                using (StreamReader reader = new StreamReader(csv))
                using (CsvReader.CsvReader csvReader = new CsvReader.CsvReader(reader, true, '\t'))
                {
                    string[] headers = csvReader.GetFieldHeaders();
                    if (headers != null)
                    {
                        // A header row with no fields returns an empty list, so the download
                        // inserts nothing and still returns true.
                        if (csvReader.FieldCount <= 0)
                            return new List<MKeywordDayLandingPageReport>();
                        for (int i = 0; i < headers.Length; i++)
                        {
                            // Each header text maps to exactly one model column. Headers that
                            // appear in other reports but not in this list are ignored here.
                            switch (headers[i])
                            {
                                case "账户ID":
                                    headIndex.AccountId = i;
                                    break;
                                case "推广计划ID":
                                    headIndex.PlanId = i;
                                    break;
                                case "推广单元ID":
                                    headIndex.GroupId = i;
                                    break;
                                case "关键词ID":
                                    headIndex.KeywordId = i;
                                    break;
                                case "创意ID":
                                    headIndex.IdeaId = i;
                                    break;
                                case "搜索词":
                                    headIndex.Searchword = i;
                                    break;
                                case "终端":
                                    headIndex.Device = i;
                                    break;
                                case "日期":
                                    headIndex.ReportDate = i;
                                    break;
                                case "复制微信号":
                                    headIndex.ClickWx = i;
                                    break;
                                case "点击微信按钮":
                                    headIndex.ClickBtnWx = i;
                                    break;
                                case "复制微信按钮":
                                    headIndex.CopyWx = i;
                                    break;
                                case "打开微信":
                                    headIndex.OpenWx = i;
                                    break;
                                case "扫描微信":
                                    headIndex.ScanWx = i;
                                    break;
                                case "表单提交量":
                                    headIndex.Submit = i;
                                    break;
                                case "拨打电话":
                                    headIndex.Phone = i;
                                    break;
                                case "下载APP":
                                    headIndex.Download = i;
                                    break;
                                case "注册信息":
                                    headIndex.Register = i;
                                    break;
                                case "登录成功数":
                                    headIndex.Login = i;
                                    break;
                                case "有效对话数":
                                    headIndex.Dialogue = i;
                                    break;
                                case "加入购物车":
                                    headIndex.Cart = i;
                                    break;
                                case "生成订单":
                                    headIndex.Order = i;
                                    break;
                                case "订单支付成功":
                                    headIndex.Payment = i;
                                    break;
                                case "注册会员数":
                                    headIndex.Signup = i;
                                    break;
                                case "有效表单数":
                                    headIndex.Activity = i;
                                    break;
                                case "通目标指标1转化数":
                                    headIndex.TConv1 = i;
                                    break;
                                case "通目标指标2转化数":
                                    headIndex.TConv2 = i;
                                    break;
                                case "通目标指标3转化数":
                                    headIndex.TConv3 = i;
                                    break;
                            }
                        }
                    }
                    while (csvReader.ReadNextRecord())
                    {
                        string[] values = new string[csvReader.FieldCount];
                        csvReader.CopyCurrentRecordTo(values);

                        // Records that cannot be converted are skipped, so one bad row does not
                        // discard the file.
                        MKeywordDayLandingPageReport model = BuildLandingPageReport(values, headIndex);
                        if (model == null)
                            continue;
                        list.Add(model);
                    }
                }

                return list;
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.BidKeyword.Print.Error(ex);
                return new List<MKeywordDayLandingPageReport>();
            }
        }

        /// <summary>
        /// Maps one landing-page record, using every header position the parser found. A missing
        /// header or a bad value throws inside the try, so the record is logged and returned as
        /// null.
        /// </summary>
        private static MKeywordDayLandingPageReport BuildLandingPageReport(string[] ValuesArry, LandingPageReportColumns head)
        {
            try
            {
                MKeywordDayLandingPageReport model = new MKeywordDayLandingPageReport();
                model.AccountId = ValuesArry[head.AccountId].ToLong();
                model.PlanId = ValuesArry[head.PlanId].ToLong();
                model.GroupId = ValuesArry[head.GroupId].ToLong();
                model.KeywordId = ValuesArry[head.KeywordId].ToLong();
                model.IdeaId = ValuesArry[head.IdeaId].ToLong();
                // The search word is kept as the raw string with no conversion, so it can never
                // make the record fail.
                model.Searchword = ValuesArry[head.Searchword];
                // Device codes become enum values: 1 maps to PC, 2 maps to XM, and any other code
                // maps to None.
                int device = ValuesArry[head.Device].ToInt();
                switch (device)
                {
                    case 1:
                        model.Device = BidEnum.EDeviceType.PC;
                        break;
                    case 2:
                        model.Device = BidEnum.EDeviceType.XM;
                        break;
                    default:
                        model.Device = BidEnum.EDeviceType.None;
                        break;
                }
                model.ReportDate = ValuesArry[head.ReportDate].ToDatetime();
                model.ClickWx = ValuesArry[head.ClickWx].ToLong();
                model.ClickBtnWx = ValuesArry[head.ClickBtnWx].ToLong();
                model.CopyWx = ValuesArry[head.CopyWx].ToLong();
                model.OpenWx = ValuesArry[head.OpenWx].ToLong();
                model.ScanWx = ValuesArry[head.ScanWx].ToLong();
                model.Submit = ValuesArry[head.Submit].ToLong();
                model.Phone = ValuesArry[head.Phone].ToLong();
                model.Download = ValuesArry[head.Download].ToLong();
                model.Register = ValuesArry[head.Register].ToLong();
                model.Login = ValuesArry[head.Login].ToLong();
                model.Dialogue = ValuesArry[head.Dialogue].ToLong();
                model.Cart = ValuesArry[head.Cart].ToLong();
                model.Order = ValuesArry[head.Order].ToLong();
                model.Payment = ValuesArry[head.Payment].ToLong();
                model.Signup = ValuesArry[head.Signup].ToLong();
                model.Activity = ValuesArry[head.Activity].ToLong();
                model.TConv1 = ValuesArry[head.TConv1].ToLong();
                model.TConv2 = ValuesArry[head.TConv2].ToLong();
                model.TConv3 = ValuesArry[head.TConv3].ToLong();

                return model;
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.BidKeyword.Print.Error("BuildLandReport Error", ex);
                return null;
            }
        }
    }
}
