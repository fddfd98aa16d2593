/*
 * Refreshes per-keyword report totals for a date range behind a modal progress dialog. RunSyncTask
 * starts a task command whose handler calls SyncKeywordReports. That method first downloads any
 * days the store still lacks, running four report kinds for each of two device codes in parallel.
 * It then zeroes every keyword's report fields, recomputes them from the stored day, conversion,
 * custom and landing-page reports, and pushes the new values to the keywords currently on screen.
 * The static syncTask is shared: the download loop reads its cancel flag and the recompute step
 * reports progress through it, so RunSyncTask must have set it first.
 */
using Pro.BidSogou.Client.Common;
using Pro.BidSogou.Model.BidReport;
using Pro.Common;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
namespace BidReportSync
{
    /// <summary>
    /// Instance methods drive one sync run. Static methods do the downloading and parsing and take
    /// all their input as parameters, apart from the shared syncTask that RunDownloadTasks reads.
    /// </summary>
    internal class KeywordReportSyncer
    {
        /// <summary>
        /// Set by RunSyncTask and read without a null check by UpdateKeywordReportData and
        /// RunDownloadTasks. The public static TryDownloadReports reaches RunDownloadTasks, so it
        /// depends on a run having been started. Because the field is static, a second RunSyncTask
        /// replaces it for every instance.
        /// </summary>
        private static Pro.Bidding.Common.TaskCommand syncTask;
        /// <summary>
        /// Returns false, after showing a message dialog, when the task command cannot be created
        /// or an exception is thrown. Otherwise it returns true once the progress dialog closes,
        /// whatever the sync itself achieved, so callers cannot learn the download or update
        /// outcome from this value.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal bool RunSyncTask(Pro.Bidding.SQLite.DBKey dbKey, DateTime startDate, DateTime endDate)
        {
            try
            {
                // A fresh GUID names each command and OnSyncTaskExecute is bound as its handler.
                // The result goes into the static field before anything runs, because the
                // handler's helpers read syncTask.
                syncTask = Pro.Bidding.Common.CmdManager.CreateTaskCommand(Pro.Common.MyTools.NewGuid(), StringLookup.StringTable.XYTDaPH3YJ(72634), StringLookup.StringTable.XYTDaPH3YJ(72656), new Pro.Bidding.Common.TaskCommand.CommandFunEventHandler(OnSyncTaskExecute), true, false);
                // A null command means no progress dialog is shown and nothing is synced; the user
                // sees a message and the caller gets false.
                if (syncTask == null)
                {
                    Pro.BidSogou.Client.ExControls.Windows.MessageDialog.Show(StringLookup.StringTable.XYTDaPH3YJ(60900), StringLookup.StringTable.XYTDaPH3YJ(4188), System.Windows.MessageBoxButton.OK);
                    return false;
                }
                // The progress bar is bound to the task before Excute starts it, so progress
                // reported by the handler has a listener from the first call. The values 500 and
                // null are passed to its constructor as given.
                Pro.BidSogou.Client.Controls.ProgressBar.EditorProgressBar progressBar = new Pro.BidSogou.Client.Controls.ProgressBar.EditorProgressBar(syncTask, 500, null);
                // Seeds the bar at 0 of 1 before the real amount of work is known;
                // UpdateKeywordReportData later reports against the number of keywords as the
                // total.
                syncTask.Report(0, 1, StringLookup.StringTable.XYTDaPH3YJ(72656), null);
                // The argument order dbKey, startDate, endDate must match the indexes 0, 1 and 2
                // that OnSyncTaskExecute reads; changing one side alone makes the casts there
                // fail.
                syncTask.Excute(new object[] { dbKey, startDate, endDate });
                // ShowDialog blocks this caller until the dialog closes, so the true below is
                // returned only after that.
                progressBar.ShowDialog();
                return true;
            }
            catch (Exception ex)
            {
                // Dispatcher.Invoke runs the dialog on the application's UI thread and waits for
                // it to close, so the message is shown there whichever thread RunSyncTask was
                // called on.
                Application.Current.Dispatcher.Invoke(() =>
                {
                    Pro.BidSogou.Client.ExControls.Windows.MessageDialog.Show(StringLookup.StringTable.XYTDaPH3YJ(72634), StringLookup.StringTable.XYTDaPH3YJ(4188), System.Windows.MessageBoxButton.OK);
                });
                Pro.BidSogou.Client.Common.BidSogouClientLog.BidKeyword.Print.Error(ex);
                return false;
            }
        }
        /// <summary>
        /// Task handler: unpacks the three arguments, runs SyncKeywordReports and finishes the task
        /// in the finally block, with true only when the sync returned true. Exceptions thrown here
        /// are logged and shown in a dialog, not rethrown.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnSyncTaskExecute(Pro.Bidding.Common.TaskCommand task, params object[] Params)
        {
            // Starts false so that every path that does not reach a successful sync, including the
            // cancel return and exceptions, completes the task with false.
            bool succeeded = false;
            try
            {
                // When the task is already cancelled, it is completed with null and no work is
                // done; the return still passes through finally, which then calls Complate again
                // with false because succeeded is still false.
                if (task.IsCancel)
                {
                    task.Complate(null, null, StringLookup.StringTable.XYTDaPH3YJ(39084));
                    return;
                }
                // The `as` cast yields null for a wrong type instead of throwing, while the
                // DateTime unboxing casts throw InvalidCastException, which the catch below logs
                // before finally reports failure.
                Pro.Bidding.SQLite.DBKey dbKey = Params[0] as Pro.Bidding.SQLite.DBKey;
                DateTime startDate = (DateTime)Params[1];
                DateTime endDate = (DateTime)Params[2];
                succeeded = SyncKeywordReports(dbKey, startDate, endDate);
            }
            catch (Exception ex)
            {
                Pro.BidSogou.Client.Common.BidSogouClientLog.BidKeyword.Print.Error(StringLookup.StringTable.XYTDaPH3YJ(72684), ex);
                Application.Current.Dispatcher.Invoke(() =>
                {
                    Pro.BidSogou.Client.ExControls.Windows.MessageDialog.Show(StringLookup.StringTable.XYTDaPH3YJ(76332), StringLookup.StringTable.XYTDaPH3YJ(4188), System.Windows.MessageBoxButton.OK);
                });
            }
            finally
            {
                // Runs on every exit path, including the cancel return and after an exception.
                // Example: when SyncKeywordReports returns false after a failed download,
                // succeeded stays false and the task completes with false.
                if (succeeded) task.Complate(true, null, StringLookup.StringTable.XYTDaPH3YJ(13504)); else task.Complate(false, null, StringLookup.StringTable.XYTDaPH3YJ(13638));
            }
        }
        /// <summary>
        /// Returns false when a needed download fails or any step throws. The order reset, update,
        /// refresh matters: the reset zeroes every keyword so that those absent from the new
        /// summary do not keep old figures, the update writes fresh values, and the refresh reads
        /// the rows back for display.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool SyncKeywordReports(Pro.Bidding.SQLite.DBKey dbKey, DateTime startDate, DateTime endDate)
        {
            Pro.BidSogou.AccountManager.Report.Model.TimeSlot timeSlot;
            List<Pro.BidSogou.AccountManager.Report.Model.TimeSlot> missingSlots = default;
            try
            {
                // Both bounds are cut to midnight, so times of day on the inputs are ignored; for
                // example day 3 at 14:30 to day 5 at 09:00 becomes the slot day 3 to day 5.
                timeSlot = new Pro.BidSogou.AccountManager.Report.Model.TimeSlot(startDate.Date, endDate.Date);
                // NeedDownload fills missingSlots through ref with the parts of the range it
                // reports as missing; when it returns false, the keyword figures are rebuilt from
                // what is already stored without any download.
                if (Pro.BidSogou.Bll.BidData.BKeywordDayReportDownloadedDate.NeedDownload(dbKey, timeSlot, ref missingSlots))
                {
                    // A failed download returns before the reset, so the existing keyword figures
                    // stay as they were.
                    if (!TryDownloadReports(dbKey, missingSlots)) return false;
                }
                ResetKeywordReportData(dbKey);
                UpdateKeywordReportData(dbKey, timeSlot);
                RefreshDisplayedKeywords(dbKey);
                return true;
            }
            catch (Exception ex)
            {
                // Errors from download, reset, update or refresh all land here; by then the
                // keyword rows may be partly changed, for example zeroed by the reset but not yet
                // filled.
                Pro.BidSogou.Client.Common.BidSogouClientLog.BidKeyword.Print.Error(StringLookup.StringTable.XYTDaPH3YJ(72714), ex);
                return false;
            }
        }
        /// <summary>
        /// Writes one all-zero template over every keyword row. Each report field that
        /// UpdateKeywordReportData sets and RefreshDisplayedKeywords reads appears in this list; a
        /// report field added there must be added here too, or keywords missing from the new
        /// summary keep their old value.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ResetKeywordReportData(Pro.Bidding.SQLite.DBKey dbKey)
        {
            // UpdateTime is read once, so every reset row gets the same timestamp.
            Pro.BidSogou.Model.BidData.MBidKeyword emptyReport = new Pro.BidSogou.Model.BidData.MBidKeyword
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
            Pro.BidSogou.Model.BidData.MBidKeyword keyword = emptyReport;
            // No filter is given, so every keyword row in the database is updated.
            Pro.BidSogou.Bll.BidData.BBidKeywordBase.Update(dbKey, keyword, new List<Pro.BidSqlite.SqlWhere> {
            });
        }
        /// <summary>
        /// Builds one keyword row per entry of the summary statistics and merges in conversion,
        /// custom and landing-page figures found under the same keyword ID. Keywords that appear
        /// only in the other three dictionaries are not written, because the loop runs over
        /// summaryStats alone. All rows go to the database in one Update call after the loop.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateKeywordReportData(Pro.Bidding.SQLite.DBKey dbKey, Pro.BidSogou.AccountManager.Report.Model.TimeSlot timeSlot)
        {
            // Starts at 1 so the first Report call shows 1 of N; with three keywords the bar goes
            // 1/3, 2/3, 3/3.
            int progress = 1;
            // The statistics are read over a slot whose end is moved by one day with
            // AddEndTimeDay(1); for a requested slot from day 1 to day 7, the queries receive day
            // 1 to day 8.
            Pro.BidSogou.AccountManager.Report.Model.TimeSlot querySlot = timeSlot.AddEndTimeDay(1);
            // All four lookups take the account ID parsed from dbKey.Key with ToLong, not dbKey
            // itself, and return dictionaries keyed by keyword ID.
            Dictionary<long, long> convStats = Pro.BidSogou.Bll.BidReport.BKeywordDayConvReport.GetConvReportStatisByTimeSlot(dbKey.Key.ToLong(), querySlot);
            Dictionary<long, MKeywordDayCustomReport> customStats = Pro.BidSogou.Bll.BidReport.BKeywordDayCustomReport.GetCustomReportStatisByTimeSlot(dbKey.Key.ToLong(), querySlot);
            Dictionary<long, MKeywordDayLandingPageReport> landingStats = Pro.BidSogou.Bll.BidReport.BKeywordDayLandingPageReport.GetLandingPageReportStatisByTimeSlot(dbKey.Key.ToLong(), querySlot);
            Dictionary<long, Pro.BidSogou.Model.BidReport.MKeywordDayReport> summaryStats = Pro.BidSogou.Bll.BidReport.BKeywordDayReport.GetMediaSummaryReportStatisByTimeSlot(dbKey.Key.ToLong(), querySlot);
            List<Pro.BidSogou.Model.BidData.MBidKeyword> keywords = new List<Pro.BidSogou.Model.BidData.MBidKeyword>();
            foreach (KeyValuePair<long, Pro.BidSogou.Model.BidReport.MKeywordDayReport> pair in summaryStats)
            {
                Pro.BidSogou.Model.BidData.MBidKeyword keyword = new Pro.BidSogou.Model.BidData.MBidKeyword
                {
                    KeywordID = pair.Value.KeywordID,
                    RCost = pair.Value.RCost.ToDoubleF2(),
                    RClick = pair.Value.RClick,
                    RImpression = pair.Value.RImpression,
                    RCpc = pair.Value.RCpc.ToDoubleF2(),
                    RCtr = pair.Value.RCtr.ToDoubleF2(),
                    AvgRank = pair.Value.AAvgRank.ToDoubleF2(),
                    UpdateTime = DateTime.Now
                };
                long conv;
                // A missing or zero conversion count leaves Conv and ConvCost unset. Example:
                // RCost 120 with conv 4 gives ConvCost 30; conv 0 is skipped so no division by
                // zero happens.
                if (convStats.TryGetValue(keyword.KeywordID, out conv))
                {
                    if (conv != 0)
                    {
                        keyword.Conv = conv;
                        keyword.ConvCost = keyword.RCost / conv;
                    }
                }
                MKeywordDayCustomReport custom;
                // Copies the six custom counts, then divides RCost by each non-zero count to get
                // that count's cost; a zero count leaves its cost unset. Example: RCost 90 with
                // UsefulConversation 3 gives ConversationCost 30.
                if (customStats.TryGetValue(keyword.KeywordID, out custom))
                {
                    keyword.Conversation = custom.UsefulConversation;
                    keyword.SumConversation = custom.SumConversation;
                    keyword.Customer = custom.UsefulCustomer;
                    keyword.SumCustomer = custom.SumCustomer;
                    keyword.Message = custom.Message;
                    keyword.SumMessage = custom.SumMessage;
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
                    // Itr is Conversation over RClick, Car is Customer over Conversation and Wsr
                    // is Customer over RClick, each skipped when its denominator is zero. The
                    // double cast makes the division fractional even for whole-number counts:
                    // Conversation 3 with RClick 60 gives Itr 0.05, not 0. These ratios are only
                    // set inside this branch, so a keyword without a custom row gets none of them
                    // even when it has clicks.
                    if (keyword.RClick != 0)
                        keyword.Itr = (double)keyword.Conversation / keyword.RClick;
                    if (keyword.Conversation != 0)
                        keyword.Car = (double)keyword.Customer / keyword.Conversation;
                    if (keyword.RClick != 0)
                        keyword.Wsr = (double)keyword.Customer / keyword.RClick;
                }
                MKeywordDayLandingPageReport landing;
                // The nineteen landing-page counts are copied as they are; each cost is RCost over
                // that count and is skipped when the count is zero, as in the custom branch.
                // Example: RCost 60 with Phone 2 gives PhoneCost 30, while Phone 0 leaves
                // PhoneCost unset.
                if (landingStats.TryGetValue(keyword.KeywordID, out landing))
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
                keywords.Add(keyword);
                // Progress goes through the shared syncTask. The cancel flag is not read in this
                // loop, so a cancel during this step does not stop it.
                syncTask.Report(progress++, summaryStats.Count, StringLookup.StringTable.XYTDaPH3YJ(72634), null);
            }
            // One batch write for all built rows after the loop; if it throws, the zeros written
            // by ResetKeywordReportData stay in place and SyncKeywordReports returns false.
            Pro.BidSogou.Bll.BidData.BBidKeywordBase.Update(dbKey, keywords, null, null);
        }
        /// <summary>
        /// Pushes the stored figures to the keywords currently displayed: it takes the IDs from the
        /// display dictionary, loads those rows from dbKey and sends one BidKeywordReport UI event
        /// for each. Keywords that are not on screen get no event.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RefreshDisplayedKeywords(Pro.Bidding.SQLite.DBKey dbKey)
        {
            // Only the keys of this dictionary are used, as the list of keyword IDs to load.
            ConcurrentDictionary<long, Pro.BidSogou.Model.BidData.MBidKeywordView> displayData = Pro.BidSogou.Bll.BidData.BBidKeyword.GetCurrDisplayDataDic();
            // Rows are loaded from the database again after the update, so the UI gets what was
            // stored, not the objects built in UpdateKeywordReportData.
            var keywords = Pro.BidSogou.Bll.BidData.BBidKeyword.GetList(dbKey, displayData.Keys.ToList());
            foreach (var keyword in keywords)
            {
                Pro.Bidding.BidHandler.BidUpdateUIEvent uiEvent = new Pro.Bidding.BidHandler.BidUpdateUIEvent(Pro.Bidding.BidHandler.EBidUpdateUIType.BidKeywordReport);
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
                uiEvent.IsShowReport = true;
                Pro.BidSogou.Common.OperatorUI.UpdateUI(keyword, uiEvent);
            }
            // After all events are sent, ToDisplayCenter is called for dbKey, then the worker
            // thread sleeps 200 ms before SyncKeywordReports returns.
            Pro.BidSogou.Client.BidKeyword.BidKeywordHelper.ToDisplayCenter(dbKey);
            System.Threading.Thread.Sleep(200);
        }
        /// <summary>
        /// Downloads every missing slot and, only when every task succeeds, records each slot
        /// through BKeywordDayReportDownloadedDate.Insert. It returns false for an empty slot list,
        /// because no tasks are built, and for any failed or cancelled task; then no slot is
        /// recorded, although rows from tasks that did finish may already be in the report
        /// databases.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool TryDownloadReports(Pro.Bidding.SQLite.DBKey dbKey, List<Pro.BidSogou.AccountManager.Report.Model.TimeSlot> slots)
        {
            // The account ID is parsed from dbKey.Key; each download method builds its own
            // per-period database keys from it.
            List<DeviceReports.ReportRecord> tasks = BuildDownloadTasks(dbKey.Key.ToLong(), slots);
            if (tasks.Count > 0)
            {
                if (RunDownloadTasks(tasks))
                {
                    foreach (Pro.BidSogou.AccountManager.Report.Model.TimeSlot slot in slots) Pro.BidSogou.Bll.BidData.BKeywordDayReportDownloadedDate.Insert(dbKey, slot);
                    return true;
                }
                else return false;
            }
            else return false;
        }
        /// <summary>
        /// Makes four tasks, in the order day report, conversion, custom and landing page, for each
        /// slot and each device code 1 and 2. Example: two missing slots give 2 × 2 × 4 = 16 tasks.
        /// Each task keeps the account ID through SetTimestamp, the slot through SetSlot and a
        /// number through SetCount (1, 0, 1 and 2 in that order) that RunDownloadTasks passes on as
        /// the reportType argument.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static List<DeviceReports.ReportRecord> BuildDownloadTasks(long accountId, List<Pro.BidSogou.AccountManager.Report.Model.TimeSlot> slots)
        {
            // Device codes as passed to the download calls; the file parsers below map the same
            // codes 1 and 2 read from the files.
            List<int> devices = new List<int> { 1, 2 };
            List<DeviceReports.ReportRecord> tasks = new List<DeviceReports.ReportRecord>();
            foreach (Pro.BidSogou.AccountManager.Report.Model.TimeSlot slot in slots)
            {
                foreach (var device in devices)
                {
                    DeviceReports.ReportRecord dayTask = new DeviceReports.ReportRecord();
                    dayTask.SetTimestamp(accountId);
                    dayTask.device = device;
                    dayTask.SetDetail(ReportKinds.ReportKind.BKeywordDayReport);
                    dayTask.SetCount(1);
                    dayTask.SetSlot(slot);
                    tasks.Add(dayTask);
                    DeviceReports.ReportRecord convTask = new DeviceReports.ReportRecord();
                    convTask.SetTimestamp(accountId);
                    convTask.device = device;
                    convTask.SetDetail(ReportKinds.ReportKind.Conv);
                    convTask.SetCount(0);
                    convTask.SetSlot(slot);
                    tasks.Add(convTask);
                    DeviceReports.ReportRecord customerTask = new DeviceReports.ReportRecord();
                    customerTask.SetTimestamp(accountId);
                    customerTask.device = device;
                    customerTask.SetDetail(ReportKinds.ReportKind.Customer);
                    customerTask.SetCount(1);
                    customerTask.SetSlot(slot);
                    tasks.Add(customerTask);
                    DeviceReports.ReportRecord landingTask = new DeviceReports.ReportRecord();
                    landingTask.SetTimestamp(accountId);
                    landingTask.device = device;
                    landingTask.SetDetail(ReportKinds.ReportKind.BKeywordDayLandingPageReport);
                    landingTask.SetCount(2);
                    landingTask.SetSlot(slot);
                    tasks.Add(landingTask);
                }
            }
            return tasks;
        }
        /// <summary>
        /// Dispatches each task by its detail kind to the matching download method, passing
        /// GetTimestamp as the account ID, t1CgPIJE8U() as the slot, the device, and GetCount as
        /// the report type. Parallel.ForEach returns only after every started iteration finishes,
        /// so the returned flag covers them all. A kind outside the switch is skipped and leaves
        /// the flag as it is.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool RunDownloadTasks(List<DeviceReports.ReportRecord> tasks)
        {
            bool success = true;
            // Tasks run concurrently and only ever clear the shared success flag. Once any task
            // fails, later tasks return early. Cancellation skips tasks that have not started and
            // clears the flag, so a cancelled run returns false.
            Parallel.ForEach(tasks, param =>
            {
                if (syncTask.IsCancel) { success = false; return; }
                if (!success) return;
                switch (param.GetDetail())
                {
                    case ReportKinds.ReportKind.BKeywordDayReport:
                        // Each case turns a false result into a cleared flag; the four download
                        // methods catch their own exceptions, so an error inside them also arrives
                        // here as false.
                        if (!DownloadReportsForRange(param.GetTimestamp(), param.t1CgPIJE8U(), param.device, param.GetCount())) success = false;
                        break;
                    case ReportKinds.ReportKind.Conv:
                        if (!DownloadConvReports(param.GetTimestamp(), param.t1CgPIJE8U(), param.device, param.GetCount())) success = false;
                        break;
                    case ReportKinds.ReportKind.Customer:
                        if (!DownloadCustomReports(param.GetTimestamp(), param.t1CgPIJE8U(), param.device, param.GetCount())) success = false;
                        break;
                    case ReportKinds.ReportKind.BKeywordDayLandingPageReport:
                        if (!DownloadLandingPageReports(param.GetTimestamp(), param.t1CgPIJE8U(), param.device, param.GetCount())) success = false;
                        break;
                }
            });
            return success;
        }
        /// <summary>
        /// Splits a range that ends today: today alone is fetched through DownloadSummaryReports
        /// with the hourly unit, and the rest through DownloadDailyReports with the daily unit.
        /// Example: with today as day 7, a slot from day 1 to day 7 becomes an hourly request for
        /// day 7 and a daily request built from AddEndTimeDay(-1). A range that does not end today
        /// goes to the daily request whole. Exceptions are logged and give false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool DownloadReportsForRange(long accountId, Pro.BidSogou.AccountManager.Report.Model.TimeSlot timeSlot, int device, int reportType)
        {
            try
            {
                Pro.BidSogou.AccountManager.Report.Model.TimeSlot dailySlot = timeSlot;
                if (timeSlot.EndTime.Date == DateTime.Now.Date)
                {
                    // Today's slot has the same start and end day; a failure here returns false
                    // before the daily part is requested.
                    if (!DownloadSummaryReports(accountId, new Pro.BidSogou.AccountManager.Report.Model.TimeSlot(timeSlot.EndTime.Date, timeSlot.EndTime.Date), device, reportType))
                        return false;
                    // When the slot covers only today, this adjusted slot reaches
                    // DownloadDailyReports, which returns true without a request if
                    // StartGreaterThanEnd holds.
                    dailySlot = timeSlot.AddEndTimeDay(-1);
                }
                if (!DownloadDailyReports(accountId, dailySlot, device, reportType))
                    return false;
                return true;
            }
            catch (Exception ex)
            {
                Pro.BidSogou.Client.Common.BidSogouClientLog.BidKeyword.Print.Error(ex);
                return false;
            }
        }
        /// <summary>
        /// Returns true without any request when StartGreaterThanEnd holds, so an empty range
        /// counts as success. It repeats the today check, so a caller that passes a range ending
        /// today straight to this method still has the end moved with AddEndTimeDay(-1) before the
        /// daily request.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool DownloadDailyReports(long accountId, Pro.BidSogou.AccountManager.Report.Model.TimeSlot timeSlot, int device, int reportType)
        {
            if (timeSlot.StartGreaterThanEnd) return true;
            Pro.BidSogou.AccountManager.Report.Model.TimeSlot dailySlot = timeSlot;
            if (timeSlot.EndTime.Date == DateTime.Now.Date)
                dailySlot = timeSlot.AddEndTimeDay(-1);
            return DownloadReport(accountId, dailySlot, device, reportType, Jwsem.sogouapi.MyEnum.EUnitOfTime.Day);
        }
        /// <summary>
        /// Same download path with the hourly unit; DownloadReport then sums each keyword's hourly
        /// rows into one row per day.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool DownloadSummaryReports(long accountId, Pro.BidSogou.AccountManager.Report.Model.TimeSlot timeSlot, int device, int reportType)
        {
            return DownloadReport(accountId, timeSlot, device, reportType, Jwsem.sogouapi.MyEnum.EUnitOfTime.Hour);
        }
        /// <summary>
        /// Reads the downloaded day-report file line by line in the encoding named by a
        /// string-table entry, skips the first two non-empty lines and maps fixed column positions
        /// into MKeywordDayReport rows. Reading stops at the first empty line or at end of file, so
        /// rows after a blank line are not read. Any exception, including a row with fewer than
        /// twelve fields, is logged and gives false; reports then holds only the rows parsed before
        /// it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool ParseDayReportFile(string filePath, int deviceType, int reportType, out List<MKeywordDayReport> reports)
        {
            reports = new List<MKeywordDayReport>();
            try
            {
                Pro.Common.Helper.FileHelper.MyCSVReader lineParser = new Pro.Common.Helper.FileHelper.MyCSVReader();
                using (StreamReader reader = new StreamReader(filePath, Encoding.GetEncoding(StringLookup.StringTable.XYTDaPH3YJ(44112))))
                {
                    int headerLineCount = 2;
                    int lineNumber = 1;
                    while (true)
                    {
                        string line = reader.ReadLine();
                        if (string.IsNullOrEmpty(line))
                            break;
                        var fields = lineParser.GetReadLine(line);
                        // Lines the CSV parser returns as empty are skipped without being counted,
                        // so they neither use up a header slot nor become rows.
                        if (fields == null || fields.Length == 0)
                            continue;
                        // lineNumber starts at 1 and only grows here, so the first two counted
                        // lines are skipped and every later line is data.
                        if (lineNumber <= headerLineCount)
                        {
                            lineNumber++;
                            continue;
                        }
                        MKeywordDayReport report = new MKeywordDayReport();
                        // The date column holds either a plain date or a date and an hour
                        // separated by one space. Example: a date part D with hour part 14 becomes
                        // D at 14:00; the hour is added to midnight, so any time inside the date
                        // part is dropped. With more than one space the split does not give two
                        // parts and reportTime keeps DateTime's default value.
                        int index = fields[1].IndexOf(' ');
                        DateTime reportTime = new DateTime();
                        if (index != -1)
                        {
                            var parts = fields[1].Split(' ');
                            if (parts != null && parts.Length == 2)
                            {
                                reportTime = Pro.Common.StringExtensions.ToDatetime(parts[0]);
                                int hour = Pro.Common.StringExtensions.ToInt(parts[1]);
                                reportTime = new DateTime(reportTime.Year, reportTime.Month, reportTime.Day).AddHours(hour);
                            }
                        }
                        else
                            reportTime = Pro.Common.StringExtensions.ToDatetime(fields[1]);
                        report.SetRDateTime(reportTime);
                        report.SetPlanID(fields[3].ToLong());
                        report.SetGroupID(fields[4].ToLong());
                        report.SetKeywordID(fields[5].ToLong());
                        // Column positions are fixed: 3 feeds SetPlanID, 4 SetGroupID, 5
                        // SetKeywordID, 9 SetRImpression, 8 SetRClick, 6 SetRCost, 10 SetRCtr, 7
                        // SetRCpc and 11 SetAvgRank.
                        report.SetRImpression(fields[9].ToLong());
                        report.SetRClick(fields[8].ToLong());
                        report.SetRCost(fields[6].ToDouble());
                        // CTR is set only when the text contains a percent sign; the part before
                        // it is parsed and rounded to two places, so 3.456% gives 3.46. Without a
                        // percent sign RCtr keeps its default.
                        index = fields[10].IndexOf('%');
                        if (index != -1)
                            report.SetRCtr(Math.Round(fields[10].Substring(0, fields[10].IndexOf('%')).ToDouble(), 2));
                        report.SetRCpc(fields[7].ToDouble());
                        report.SetAvgRank(fields[11].ToDouble());
                        // The report type and device passed by the caller are stamped on every
                        // row; neither is read from the file.
                        report.SetRType(reportType);
                        report.SetDeviceType(deviceType);
                        reports.Add(report);
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                Pro.BidSogou.Client.Common.BidSogouClientLog.BidKeyword.Print.Error(StringLookup.StringTable.XYTDaPH3YJ(72758), ex);
                return false;
            }
        }
        /// <summary>
        /// Asks BuildReport for a download URL, fetches and parses the file, splits the rows across
        /// the per-period databases returned by GetReportDbIndexs and inserts them there. For the
        /// hourly unit, rows are first summed per keyword into one row per day. A missing URL
        /// returns BuildReport's own result, so a successful build with no URL counts as success
        /// with nothing inserted; any exception is logged and gives false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool DownloadReport(long accountId, Pro.BidSogou.AccountManager.Report.Model.TimeSlot timeSlot, int device, int reportType, Jwsem.sogouapi.MyEnum.EUnitOfTime unit)
        {
            bool built;
            string downloadUrl = default;
            try
            {
                // downloadUrl is filled through ref, and the build result and the URL are checked
                // separately below.
                built = Pro.BidSogou.Bll.BidReport.BKeywordDayReport.BuildReport(accountId, timeSlot.StartTime, timeSlot.EndTime, ref downloadUrl, device, reportType, unit);
                if (string.IsNullOrEmpty(downloadUrl))
                {
                    if (built) return true;
                    return false;
                }
                // Files go into a folder under the user's temp path named by the current time in a
                // string-table format, created on first use.
                string folder = System.IO.Path.Combine(Pro.Bidding.ManagerFile.CurrentUserTempPath, System.DateTime.Now.ToString(StringLookup.StringTable.XYTDaPH3YJ(72780)));
                if (!System.IO.Directory.Exists(folder)) System.IO.Directory.CreateDirectory(folder);
                string downloadPath = string.Empty;
                string reportPath = string.Empty;
                // File names carry a timestamp and a unique suffix under a per-day folder, so
                // parallel tasks never share a path. Any existing file is still deleted first.
                string fileName = $"{StringLookup.StringTable.XYTDaPH3YJ(72800)}{System.DateTime.Now.ToString(StringLookup.StringTable.XYTDaPH3YJ(72840))}{Pro.Common.MyTools.NewGuid()}";
                // downloadPath and reportPath share one base name and differ only in the appended
                // suffix; DownLoadOnlineFile receives both, and only reportPath is parsed and
                // later deleted.
                downloadPath = System.IO.Path.Combine(folder, fileName) + StringLookup.StringTable.XYTDaPH3YJ(43788);
                reportPath = System.IO.Path.Combine(folder, fileName) + StringLookup.StringTable.XYTDaPH3YJ(62880);
                // Clears any leftover files at both paths before the download writes them.
                Pro.Bidding.ManagerFile.DeleteIfFileExists(downloadPath, reportPath);
                Pro.BidSogou.AccountManager.Download.DownloadFileHelper.DownLoadOnlineFile(downloadUrl, downloadPath, reportPath);
                List<MKeywordDayReport> reports;
                // If parsing fails, nothing is inserted and the method returns false.
                if (!ParseDayReportFile(reportPath, device, reportType, out reports)) return false;
                // Each entry pairs a key suffix with a sub-range; the target database key is the
                // account ID text followed by that suffix, so account 123 with suffix S goes to
                // key 123S. The filter keeps rows with StartTime <= RDateTime < EndTime, so each
                // sub-range's end is exclusive.
                Dictionary<string, Pro.BidSogou.AccountManager.Report.Model.TimeSlot> dbIndexes = timeSlot.GetReportDbIndexs();
                foreach (var dbIndex in dbIndexes)
                {
                    Pro.Bidding.SQLite.DBKey db = new Pro.Bidding.SQLite.DBKey
                    {
                        Type = Pro.Bidding.SQLite.DBType.Media,
                        Key = accountId.ToString() + dbIndex.Key
                    };
                    List<MKeywordDayReport> rangeReports = reports.FindAll(rpt => { if (rpt.RDateTime >= dbIndex.Value.StartTime && rpt.RDateTime < dbIndex.Value.EndTime) return true; else return false; });
                    if (unit == Jwsem.sogouapi.MyEnum.EUnitOfTime.Hour)
                    {
                        // The first row of a keyword is copied, so the parsed list itself is not
                        // changed, and later rows are added into that copy with Add. Example: rows
                        // for hours 9 and 10 of keyword 55 become one row whose RDateTime, still
                        // 09:00 from the first row, is then cut to midnight.
                        Dictionary<long, MKeywordDayReport> merged = new Dictionary<long, MKeywordDayReport>();
                        foreach (MKeywordDayReport report in rangeReports)
                        {
                            MKeywordDayReport existing;
                            if (merged.TryGetValue(report.KeywordID, out existing))
                                existing.Add(report);
                            else
                                merged[report.KeywordID] = report.Copy();
                        }
                        rangeReports.Clear();
                        foreach (var valuePair in merged)
                        {
                            valuePair.Value.RDateTime = valuePair.Value.RDateTime.Date;
                            rangeReports.Add(valuePair.Value);
                        }
                    }
                    // FindAll does not return null, so the count check is what matters: sub-ranges
                    // with no rows cause no database write.
                    if (rangeReports != null && rangeReports.Count > 0)
                        Pro.BidSogou.Bll.BidReport.BKeywordDayReportBase.InsertBySplicing(db, rangeReports, Pro.BidSqlite.EInsertPattern.Using_REPLACE);
                }
                System.IO.File.Delete(reportPath);
                return true;
            }
            catch (Exception ex)
            {
                Pro.BidSogou.Client.Common.BidSogouClientLog.BidKeyword.Print.Error(ex);
                return false;
            }
        }
        /// <summary>
        /// Returns true at once when AppGlobal.IsConv is false, so the conversion, custom and
        /// landing-page tasks all count as successful while that flag is off. Otherwise it builds a
        /// report, downloads and parses it, and inserts the rows into the per-period databases with
        /// the same exclusive-end split as DownloadReport, with no hourly merge.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool DownloadConvReports(long accountId, Pro.BidSogou.AccountManager.Report.Model.TimeSlot timeSlot, int device, int reportType)
        {
            try
            {
                if (!Pro.BidSogou.Common.AppGlobal.IsConv) return true;
                // An empty URL is a failure here, whereas DownloadReport falls back to a separate
                // build flag.
                string downloadUrl = Pro.BidSogou.Bll.BidReport.BKeywordDayConvReport.BuildReport(accountId, timeSlot.StartTime, timeSlot.EndTime, device, reportType, 3);
                if (string.IsNullOrEmpty(downloadUrl)) return false;
                string filePath = string.Empty;
                string folder = System.IO.Path.Combine(Pro.Bidding.ManagerFile.CurrentUserTempPath, System.DateTime.Now.ToString(StringLookup.StringTable.XYTDaPH3YJ(72780)));
                // The file name is a string-table prefix followed by the current time in a
                // string-table format, inside the same dated temp folder as DownloadReport uses.
                string fileName = $"{StringLookup.StringTable.XYTDaPH3YJ(72888)}{System.DateTime.Now.ToString(StringLookup.StringTable.XYTDaPH3YJ(72840))}";
                if (!System.IO.Directory.Exists(folder)) System.IO.Directory.CreateDirectory(folder);
                filePath = System.IO.Path.Combine(folder, fileName) + StringLookup.StringTable.XYTDaPH3YJ(62880);
                Pro.Bidding.ManagerFile.DeleteIfFileExists(filePath);
                bool downloaded = false;
                Pro.BidSogou.AccountManager.Download.DownloadFileHelper.DownLoadOnlineFile(downloadUrl, filePath, false, ref downloaded, true);
                // The download result is checked, so a failed download returns false before any
                // parsing.
                if (!downloaded) return false;
                // ParseConvReportFile returns an empty list on any error, so an unreadable file
                // leads to no inserts while this method still returns true.
                List<MKeywordDayConvReport> reports = ParseConvReportFile(filePath);
                Dictionary<string, Pro.BidSogou.AccountManager.Report.Model.TimeSlot> dbIndexes = timeSlot.GetReportDbIndexs();
                foreach (var dbIndex in dbIndexes)
                {
                    Pro.Bidding.SQLite.DBKey db = new Pro.Bidding.SQLite.DBKey
                    {
                        Type = Pro.Bidding.SQLite.DBType.Media,
                        Key = accountId.ToString() + dbIndex.Key
                    };
                    // The split compares ReportDate with each sub-range, keeping StartTime <=
                    // ReportDate < EndTime.
                    List<MKeywordDayConvReport> rpts = reports.FindAll(rpt => { if (rpt.ReportDate >= dbIndex.Value.StartTime && rpt.ReportDate < dbIndex.Value.EndTime) return true; else return false; });
                    if (rpts != null && rpts.Count > 0)
                        Pro.BidSogou.Bll.BidReport.BKeywordDayConvReportBase.InsertBySplicing(db, rpts, Pro.BidSqlite.EInsertPattern.Using_REPLACE);
                }
                System.IO.File.Delete(filePath);
                return true;
            }
            catch (Exception ex)
            {
                Pro.BidSogou.Client.Common.BidSogouClientLog.BidKeyword.Print.Error(ex);
                return false;
            }
        }
        /// <summary>
        /// Reads a tab-separated file whose first record is taken as the header row and turns each
        /// data record into a conversion row through ParseConvReportRow. Rows that fail to parse
        /// come back null and are skipped, so one bad record does not lose the rest; any other
        /// exception gives an empty list. All rows from one file share the LastUpdateTime taken at
        /// the start.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static List<MKeywordDayConvReport> ParseConvReportFile(string filePath)
        {
            try
            {
                DateTime updateTime = DateTime.Now;
                // Header positions are looked up by name, so column order in the file does not
                // matter. A header that is absent leaves its index at the default value of
                // ConvReportColumns.
                ConvReportHeaders.ConvReportColumns headerIndex = new ConvReportHeaders.ConvReportColumns();
                List<MKeywordDayConvReport> reports = new List<MKeywordDayConvReport>();
                using (var textReader = new StreamReader(filePath))
                using (var csvReader = new CsvReader.CsvReader(textReader, true, '\t'))
                {
                    string[] headers = csvReader.GetFieldHeaders();
                    if (headers != null)
                    {
                        for (int i = 0; i < headers.Length; i++)
                        {
                            string header = headers[i];
                            // Matching is exact string equality. Column02, Column07 and Column08
                            // are located but ParseConvReportRow does not read them.
                            if (header == StringLookup.StringTable.XYTDaPH3YJ(72932))
                                headerIndex.ReportDate = i;
                            else if (header == StringLookup.StringTable.XYTDaPH3YJ(72946))
                                headerIndex.Column02 = i;
                            else if (header == StringLookup.StringTable.XYTDaPH3YJ(72968))
                                headerIndex.PlanId = i;
                            else if (header == StringLookup.StringTable.XYTDaPH3YJ(72992))
                                headerIndex.GroupId = i;
                            else if (header == StringLookup.StringTable.XYTDaPH3YJ(73014))
                                headerIndex.KeywordId = i;
                            else if (header == StringLookup.StringTable.XYTDaPH3YJ(73036))
                                headerIndex.Column07 = i;
                            else if (header == StringLookup.StringTable.XYTDaPH3YJ(41376))
                                headerIndex.Device = i;
                            else if (header == StringLookup.StringTable.XYTDaPH3YJ(73048))
                                headerIndex.Column08 = i;
                            else if (header == StringLookup.StringTable.XYTDaPH3YJ(42056))
                                headerIndex.Conv = i;
                        }
                    }
                    while (csvReader.ReadNextRecord())
                    {
                        // A fresh array per record, sized to FieldCount; ParseConvReportRow
                        // indexes it with the header positions found above, so a position beyond
                        // the row length throws there and only that row is dropped.
                        string[] row = new string[csvReader.FieldCount];
                        csvReader.CopyCurrentRecordTo(row);
                        var rpt = ParseConvReportRow(row, headerIndex);
                        if (rpt == null)
                            continue;
                        rpt.LastUpdateTime = updateTime;
                        reports.Add(rpt);
                    }
                }
                return reports;
            }
            catch (Exception ex)
            {
                Pro.BidSogou.Client.Common.BidSogouClientLog.BidKeyword.Print.Error(ex);
                return new List<MKeywordDayConvReport>();
            }
        }
        /// <summary>
        /// Maps device code 1 to 0, 2 to 1 and any other value to -1. ReportDate goes through
        /// Convert.ToDateTime, which throws on text it cannot parse; that exception is logged and
        /// the row comes back null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static MKeywordDayConvReport ParseConvReportRow(string[] row, ConvReportHeaders.ConvReportColumns headerIndex)
        {
            try
            {
                MKeywordDayConvReport report = new MKeywordDayConvReport();
                report.PlanID = row[headerIndex.PlanId].ToLong();
                report.GroupID = row[headerIndex.GroupId].ToLong();
                report.KeywordID = row[headerIndex.KeywordId].ToLong();
                int device = row[headerIndex.Device].ToInt();
                switch (device)
                {
                    case 1:
                        report.DeviceType = 0;
                        break;
                    case 2:
                        report.DeviceType = 1;
                        break;
                    default:
                        report.DeviceType = -1;
                        break;
                }
                report.ReportDate = Convert.ToDateTime(row[headerIndex.ReportDate]);
                report.Conv = row[headerIndex.Conv].ToLong();
                return report;
            }
            catch (Exception ex)
            {
                Pro.BidSogou.Client.Common.BidSogouClientLog.BidKeyword.Print.Error(StringLookup.StringTable.XYTDaPH3YJ(73064), ex);
                return null;
            }
        }
        /// <summary>
        /// Same build, download, split and insert sequence as DownloadConvReports, parsing with
        /// ParseCustomReportFile and writing MKeywordDayCustomReport rows through
        /// BKeywordDayCustomReportBase.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool DownloadCustomReports(long accountId, Pro.BidSogou.AccountManager.Report.Model.TimeSlot timeSlot, int device, int reportType)
        {
            try
            {
                if (!Pro.BidSogou.Common.AppGlobal.IsConv) return true;
                string downloadUrl = Pro.BidSogou.Bll.BidReport.BKeywordDayConvReport.BuildReport(accountId, timeSlot.StartTime, timeSlot.EndTime, device, reportType, 3);
                if (string.IsNullOrEmpty(downloadUrl)) return false;
                string filePath = string.Empty;
                string folder = System.IO.Path.Combine(Pro.Bidding.ManagerFile.CurrentUserTempPath, System.DateTime.Now.ToString(StringLookup.StringTable.XYTDaPH3YJ(72780)));
                string fileName = $"{StringLookup.StringTable.XYTDaPH3YJ(73092)}{System.DateTime.Now.ToString(StringLookup.StringTable.XYTDaPH3YJ(72840))}";
                if (!System.IO.Directory.Exists(folder)) System.IO.Directory.CreateDirectory(folder);
                filePath = System.IO.Path.Combine(folder, fileName) + StringLookup.StringTable.XYTDaPH3YJ(62880);
                Pro.Bidding.ManagerFile.DeleteIfFileExists(filePath);
                bool downloaded = false;
                Pro.BidSogou.AccountManager.Download.DownloadFileHelper.DownLoadOnlineFile(downloadUrl, filePath, false, ref downloaded, true);
                List<MKeywordDayCustomReport> reports = ParseCustomReportFile(filePath);
                Dictionary<string, Pro.BidSogou.AccountManager.Report.Model.TimeSlot> dbIndexes = timeSlot.GetReportDbIndexs();
                foreach (var dbIndex in dbIndexes)
                {
                    Pro.Bidding.SQLite.DBKey db = new Pro.Bidding.SQLite.DBKey
                    {
                        Type = Pro.Bidding.SQLite.DBType.Media,
                        Key = accountId.ToString() + dbIndex.Key
                    };
                    List<MKeywordDayCustomReport> rpts = reports.FindAll(rpt => { if (rpt.ReportDate >= dbIndex.Value.StartTime && rpt.ReportDate < dbIndex.Value.EndTime) return true; else return false; });
                    if (rpts != null && rpts.Count > 0)
                        Pro.BidSogou.Bll.BidReport.BKeywordDayCustomReportBase.InsertBySplicing(db, rpts, Pro.BidSqlite.EInsertPattern.Using_REPLACE);
                }
                System.IO.File.Delete(filePath);
                return true;
            }
            catch (Exception ex)
            {
                Pro.BidSogou.Client.Common.BidSogouClientLog.BidKeyword.Print.Error(ex);
                return false;
            }
        }
        /// <summary>
        /// Works like ParseConvReportFile with the custom-report columns. The date, plan, group,
        /// keyword and device columns are located with the same string-table entries as in the
        /// conversion file.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static List<MKeywordDayCustomReport> ParseCustomReportFile(string filePath)
        {
            try
            {
                DateTime updateTime = DateTime.Now;
                CustomReportHeaders.CustomReportColumns headerIndex = new CustomReportHeaders.CustomReportColumns();
                List<MKeywordDayCustomReport> reports = new List<MKeywordDayCustomReport>();
                using (var textReader = new StreamReader(filePath))
                using (var csvReader = new CsvReader.CsvReader(textReader, true, '\t'))
                {
                    string[] headers = csvReader.GetFieldHeaders();
                    if (headers != null)
                    {
                        // A header row with no fields ends parsing before any record is read and
                        // returns an empty list.
                        if (csvReader.FieldCount <= 0)
                            return new List<MKeywordDayCustomReport>();
                        for (int i = 0; i < headers.Length; i++)
                        {
                            string header = headers[i];
                            if (header == StringLookup.StringTable.XYTDaPH3YJ(72932))
                                headerIndex.ReportDate = i;
                            else if (header == StringLookup.StringTable.XYTDaPH3YJ(72946))
                                headerIndex.Column02 = i;
                            else if (header == StringLookup.StringTable.XYTDaPH3YJ(72968))
                                headerIndex.PlanId = i;
                            else if (header == StringLookup.StringTable.XYTDaPH3YJ(72992))
                                headerIndex.GroupId = i;
                            else if (header == StringLookup.StringTable.XYTDaPH3YJ(73014))
                                headerIndex.KeywordId = i;
                            else if (header == StringLookup.StringTable.XYTDaPH3YJ(41376))
                                headerIndex.Device = i;
                            else if (header == StringLookup.StringTable.XYTDaPH3YJ(73036))
                                headerIndex.Column12 = i;
                            else if (header == StringLookup.StringTable.XYTDaPH3YJ(73048))
                                headerIndex.Column13 = i;
                            else if (header == StringLookup.StringTable.XYTDaPH3YJ(42640))
                                headerIndex.UsefulConversation = i;
                            else if (header == StringLookup.StringTable.XYTDaPH3YJ(73134))
                                headerIndex.SumConversation = i;
                            else if (header == StringLookup.StringTable.XYTDaPH3YJ(73164))
                                headerIndex.UsefulCustomer = i;
                            else if (header == StringLookup.StringTable.XYTDaPH3YJ(73178))
                                headerIndex.SumCustomer = i;
                            else if (header == StringLookup.StringTable.XYTDaPH3YJ(73202))
                                headerIndex.Message = i;
                            else if (header == StringLookup.StringTable.XYTDaPH3YJ(73216))
                                headerIndex.SumMessage = i;
                        }
                    }
                    while (csvReader.ReadNextRecord())
                    {
                        string[] row = new string[csvReader.FieldCount];
                        csvReader.CopyCurrentRecordTo(row);
                        var rpt = ParseCustomReportRow(row, headerIndex);
                        if (rpt == null)
                            continue;
                        rpt.LastUpdateTime = updateTime;
                        reports.Add(rpt);
                    }
                }
                return reports;
            }
            catch (Exception ex)
            {
                Pro.BidSogou.Client.Common.BidSogouClientLog.BidKeyword.Print.Error(ex);
                return new List<MKeywordDayCustomReport>();
            }
        }
        /// <summary>
        /// Named columns come from the header positions, while Reserved1 to Reserved6 are read from
        /// fixed positions 12 to 17, each only when the row is long enough, alternating
        /// whole-number and decimal parsing. Example: a 15-field row sets Reserved1 to Reserved3
        /// and leaves the other three unset. Device codes map 1 to 0, 2 to 1 and any other to -1,
        /// as in the conversion rows.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static MKeywordDayCustomReport ParseCustomReportRow(string[] row, CustomReportHeaders.CustomReportColumns headerIndex)
        {
            try
            {
                MKeywordDayCustomReport report = new MKeywordDayCustomReport();
                report.PlanID = row[headerIndex.PlanId].ToLong();
                report.GroupID = row[headerIndex.GroupId].ToLong();
                report.KeywordID = row[headerIndex.KeywordId].ToLong();
                int device = row[headerIndex.Device].ToInt();
                switch (device)
                {
                    case 1:
                        report.DeviceType = 0;
                        break;
                    case 2:
                        report.DeviceType = 1;
                        break;
                    default:
                        report.DeviceType = -1;
                        break;
                }
                // ReportDate uses the ToDatetime extension here, not Convert.ToDateTime as in
                // ParseConvReportRow.
                report.ReportDate = row[headerIndex.ReportDate].ToDatetime();
                report.UsefulConversation = row[headerIndex.UsefulConversation].ToLong();
                report.SumConversation = row[headerIndex.SumConversation].ToLong();
                report.UsefulCustomer = row[headerIndex.UsefulCustomer].ToLong();
                report.SumCustomer = row[headerIndex.SumCustomer].ToLong();
                report.Message = row[headerIndex.Message].ToLong();
                report.SumMessage = row[headerIndex.SumMessage].ToLong();
                if (row.Length > 12)
                {
                    report.Reserved1 = row[12].ToLong();
                }
                if (row.Length > 13)
                {
                    report.Reserved2 = row[13].ToDouble();
                }
                if (row.Length > 14)
                {
                    report.Reserved3 = row[14].ToLong();
                }
                if (row.Length > 15)
                {
                    report.Reserved4 = row[15].ToDouble();
                }
                if (row.Length > 16)
                {
                    report.Reserved5 = row[16].ToLong();
                }
                if (row.Length > 17)
                {
                    report.Reserved6 = row[17].ToDouble();
                }
                return report;
            }
            catch (Exception ex)
            {
                Pro.BidSogou.Client.Common.BidSogouClientLog.BidKeyword.Print.Error(StringLookup.StringTable.XYTDaPH3YJ(73240), ex);
                return null;
            }
        }
        /// <summary>
        /// Same build, download, split and insert sequence as DownloadConvReports for landing-page
        /// rows, with 12 instead of 3 as BuildReport's last argument.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool DownloadLandingPageReports(long accountId, Pro.BidSogou.AccountManager.Report.Model.TimeSlot timeSlot, int device, int reportType)
        {
            try
            {
                if (!Pro.BidSogou.Common.AppGlobal.IsConv) return true;
                string downloadUrl = Pro.BidSogou.Bll.BidReport.BKeywordDayConvReport.BuildReport(accountId, timeSlot.StartTime, timeSlot.EndTime, device, reportType, 12);
                if (string.IsNullOrEmpty(downloadUrl)) return false;
                string filePath = string.Empty;
                string folder = System.IO.Path.Combine(Pro.Bidding.ManagerFile.CurrentUserTempPath, System.DateTime.Now.ToString(StringLookup.StringTable.XYTDaPH3YJ(72780)));
                string fileName = $"{StringLookup.StringTable.XYTDaPH3YJ(73280)}{System.DateTime.Now.ToString(StringLookup.StringTable.XYTDaPH3YJ(72840))}";
                if (!System.IO.Directory.Exists(folder)) System.IO.Directory.CreateDirectory(folder);
                filePath = System.IO.Path.Combine(folder, fileName) + StringLookup.StringTable.XYTDaPH3YJ(62880);
                Pro.Bidding.ManagerFile.DeleteIfFileExists(filePath);
                bool downloaded = false;
                Pro.BidSogou.AccountManager.Download.DownloadFileHelper.DownLoadOnlineFile(downloadUrl, filePath, false, ref downloaded, true);
                List<MKeywordDayLandingPageReport> reports = ParseLandingPageReportFile(filePath);
                Dictionary<string, Pro.BidSogou.AccountManager.Report.Model.TimeSlot> dbIndexes = timeSlot.GetReportDbIndexs();
                foreach (var dbIndex in dbIndexes)
                {
                    Pro.Bidding.SQLite.DBKey db = new Pro.Bidding.SQLite.DBKey
                    {
                        Type = Pro.Bidding.SQLite.DBType.Media,
                        Key = accountId.ToString() + dbIndex.Key
                    };
                    List<MKeywordDayLandingPageReport> rpts = reports.FindAll(rpt => { if (rpt.ReportDate >= dbIndex.Value.StartTime && rpt.ReportDate < dbIndex.Value.EndTime) return true; else return false; });
                    if (rpts != null && rpts.Count > 0)
                        Pro.BidSogou.Bll.BidReport.BKeywordDayLandingPageReportBase.InsertBySplicing(db, rpts, Pro.BidSqlite.EInsertPattern.Using_REPLACE);
                }
                System.IO.File.Delete(filePath);
                return true;
            }
            catch (Exception ex)
            {
                Pro.BidSogou.Client.Common.BidSogouClientLog.BidKeyword.Print.Error(ex);
                return false;
            }
        }
        /// <summary>
        /// Locates the landing-page columns by header name and returns an empty list when the
        /// header row reports no fields. Unlike the conversion and custom parsers, it sets no
        /// LastUpdateTime on the rows.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static List<MKeywordDayLandingPageReport> ParseLandingPageReportFile(string filePath)
        {
            try
            {
                LandingPageReportHeaders.LandingPageReportColumns headerIndex = new LandingPageReportHeaders.LandingPageReportColumns();
                List<MKeywordDayLandingPageReport> reports = new List<MKeywordDayLandingPageReport>();
                using (var textReader = new StreamReader(filePath))
                using (var csvReader = new CsvReader.CsvReader(textReader, true, '\t'))
                {
                    string[] headers = csvReader.GetFieldHeaders();
                    if (headers != null)
                    {
                        if (csvReader.FieldCount <= 0)
                            return new List<MKeywordDayLandingPageReport>();
                        for (int i = 0; i < headers.Length; i++)
                        {
                            string header = headers[i];
                            if (header == StringLookup.StringTable.XYTDaPH3YJ(72946))
                                headerIndex.AccountId = i;
                            else if (header == StringLookup.StringTable.XYTDaPH3YJ(72968))
                                headerIndex.PlanId = i;
                            else if (header == StringLookup.StringTable.XYTDaPH3YJ(72992))
                                headerIndex.GroupId = i;
                            else if (header == StringLookup.StringTable.XYTDaPH3YJ(73014))
                                headerIndex.KeywordId = i;
                            else if (header == StringLookup.StringTable.XYTDaPH3YJ(73036))
                                headerIndex.IdeaId = i;
                            else if (header == StringLookup.StringTable.XYTDaPH3YJ(73048))
                                headerIndex.Searchword = i;
                            else if (header == StringLookup.StringTable.XYTDaPH3YJ(41376))
                                headerIndex.Device = i;
                            else if (header == StringLookup.StringTable.XYTDaPH3YJ(72932))
                                headerIndex.ReportDate = i;
                            else if (header == StringLookup.StringTable.XYTDaPH3YJ(42466))
                                headerIndex.ClickWx = i;
                            else if (header == StringLookup.StringTable.XYTDaPH3YJ(42484))
                                headerIndex.ClickBtnWx = i;
                            else if (header == StringLookup.StringTable.XYTDaPH3YJ(42508))
                                headerIndex.CopyWx = i;
                            else if (header == StringLookup.StringTable.XYTDaPH3YJ(42524))
                                headerIndex.OpenWx = i;
                            else if (header == StringLookup.StringTable.XYTDaPH3YJ(42540))
                                headerIndex.ScanWx = i;
                            else if (header == StringLookup.StringTable.XYTDaPH3YJ(42556))
                                headerIndex.h41gics7Ar = i;
                            else if (header == StringLookup.StringTable.XYTDaPH3YJ(42572))
                                headerIndex.Phone = i;
                            else if (header == StringLookup.StringTable.XYTDaPH3YJ(42586))
                                headerIndex.Download = i;
                            else if (header == StringLookup.StringTable.XYTDaPH3YJ(42606))
                                headerIndex.WSOgri0yTJ = i;
                            else if (header == StringLookup.StringTable.XYTDaPH3YJ(42626))
                                headerIndex.Login = i;
                            else if (header == StringLookup.StringTable.XYTDaPH3YJ(42640))
                                headerIndex.Dialogue = i;
                            else if (header == StringLookup.StringTable.XYTDaPH3YJ(42660))
                                headerIndex.Cart = i;
                            else if (header == StringLookup.StringTable.XYTDaPH3YJ(42672))
                                headerIndex.Order = i;
                            else if (header == StringLookup.StringTable.XYTDaPH3YJ(42686))
                                headerIndex.Payment = i;
                            else if (header == StringLookup.StringTable.XYTDaPH3YJ(42704))
                                headerIndex.Signup = i;
                            else if (header == StringLookup.StringTable.XYTDaPH3YJ(42720))
                                headerIndex.Activity = i;
                            else if (header == StringLookup.StringTable.XYTDaPH3YJ(42740))
                                headerIndex.TConv1 = i;
                            else if (header == StringLookup.StringTable.XYTDaPH3YJ(42756))
                                headerIndex.TConv2 = i;
                            else if (header == StringLookup.StringTable.XYTDaPH3YJ(42772))
                                headerIndex.TConv3 = i;
                        }
                    }
                    // Each record is parsed on its own; a null result is dropped and the loop goes
                    // on with the next record.
                    while (csvReader.ReadNextRecord())
                    {
                        string[] row = new string[csvReader.FieldCount];
                        csvReader.CopyCurrentRecordTo(row);
                        var rpt = ParseLandingPageReportRow(row, headerIndex);
                        if (rpt == null)
                            continue;
                        reports.Add(rpt);
                    }
                }
                return reports;
            }
            catch (Exception ex)
            {
                Pro.BidSogou.Client.Common.BidSogouClientLog.BidKeyword.Print.Error(ex);
                return new List<MKeywordDayLandingPageReport>();
            }
        }
        /// <summary>
        /// Every column is read through the header positions. Device 1 becomes EDeviceType.PC, 2
        /// becomes Mobile and any other code Null. Submit is read from the position stored in
        /// h41gics7Ar and Register from WSOgri0yTJ. Any failing column, such as a position beyond
        /// the row length, is logged and gives null, which the file parser skips.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static MKeywordDayLandingPageReport ParseLandingPageReportRow(string[] row, LandingPageReportHeaders.LandingPageReportColumns headerIndex)
        {
            try
            {
                MKeywordDayLandingPageReport report = new MKeywordDayLandingPageReport();
                report.AccountId = row[headerIndex.AccountId].ToLong();
                report.PlanId = row[headerIndex.PlanId].ToLong();
                report.GroupId = row[headerIndex.GroupId].ToLong();
                report.KeywordId = row[headerIndex.KeywordId].ToLong();
                report.IdeaId = row[headerIndex.IdeaId].ToLong();
                // Searchword is kept as raw text; every other field is parsed.
                report.Searchword = row[headerIndex.Searchword];
                int device = row[headerIndex.Device].ToInt();
                switch (device)
                {
                    case 1:
                        report.Device = Pro.Bidding.Enum.BidEnum.EDeviceType.PC;
                        break;
                    case 2:
                        report.Device = Pro.Bidding.Enum.BidEnum.EDeviceType.Mobile;
                        break;
                    default:
                        report.Device = Pro.Bidding.Enum.BidEnum.EDeviceType.Null;
                        break;
                }
                report.ReportDate = row[headerIndex.ReportDate].ToDatetime();
                report.ClickWx = row[headerIndex.ClickWx].ToLong();
                report.ClickBtnWx = row[headerIndex.ClickBtnWx].ToLong();
                report.CopyWx = row[headerIndex.CopyWx].ToLong();
                report.OpenWx = row[headerIndex.OpenWx].ToLong();
                report.ScanWx = row[headerIndex.ScanWx].ToLong();
                report.Submit = row[headerIndex.h41gics7Ar].ToLong();
                report.Phone = row[headerIndex.Phone].ToLong();
                report.Download = row[headerIndex.Download].ToLong();
                report.Register = row[headerIndex.WSOgri0yTJ].ToLong();
                report.Login = row[headerIndex.Login].ToLong();
                report.Dialogue = row[headerIndex.Dialogue].ToLong();
                report.Cart = row[headerIndex.Cart].ToLong();
                report.Order = row[headerIndex.Order].ToLong();
                report.Payment = row[headerIndex.Payment].ToLong();
                report.Signup = row[headerIndex.Signup].ToLong();
                report.Activity = row[headerIndex.Activity].ToLong();
                report.TConv1 = row[headerIndex.TConv1].ToLong();
                report.TConv2 = row[headerIndex.TConv2].ToLong();
                report.TConv3 = row[headerIndex.TConv3].ToLong();
                return report;
            }
            catch (Exception ex)
            {
                Pro.BidSogou.Client.Common.BidSogouClientLog.BidKeyword.Print.Error(StringLookup.StringTable.XYTDaPH3YJ(73332), ex);
                return null;
            }
        }
    }
}
