/*
 * Downloads keyword report data for one account over a date range and turns it into per-keyword
 * totals shown in the keyword grid. RunSync starts a task command with a progress dialog, and the
 * command runs ExecuteSync, which calls SyncReports. SyncReports asks which days still lack data,
 * and for those runs keyword, conversion, custom and landing-page downloads in parallel, each
 * storing rows in per-period report databases. It then zeroes the account's keyword report
 * columns, recomputes them from stored aggregates and sends one UI update per displayed keyword.
 * The static taskCommand, set by RunSync, carries progress and cancellation through every step.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Jwsem.qh360api.Api;
using Jwsem.qh360api.Common;
using Jwsem.qh360api.Model.MReportInfo;
using Pro.Bidding.BidHandler;
using Pro.Bidding.Common;
using Pro.BidQH360.Bll.BidData;
using Pro.BidQH360.Bll.BidReport;
using Pro.BidQH360.AccountManager.Download;
using Pro.BidQH360.AccountManager.Report.Model;
using Pro.BidQH360.Client.Common;
using Pro.BidQH360.Client.Controls.ProgressBar;
using Pro.BidQH360.Client.ExControls.Windows;
using Pro.BidQH360.Common;
using Pro.BidQH360.Model.BidData;
using Pro.BidQH360.Model.BidData.ColumnName;
using Pro.BidQH360.Model.BidReport;
using Pro.Bidding;
using Pro.Bidding.Enum;
using Pro.Bidding.SQLite;
using Pro.BidSqlite;
using Pro.Common;
using ReportLevel = Pro.API.QH360.MyEnum.ReportLevel;
using ReportDeviceType = Pro.API.QH360.MyEnum.ReportDeviceType;
using ResourceStrings;
using KeywordReports.CustomReportHeaders;
using KeywordReports.LandingPageReportHeaders;
using KeywordReports.ConvReportHeaders;
using KeywordReports.ReportKinds;
using KeywordReports.DownloadTasks;

namespace BidReportSync
{
    /// <summary>
    /// Instance methods carry one sync run from the dialog to the UI refresh. The download, fetch
    /// and parse helpers are static, and the public ones can be called on their own.
    /// RunDownloadTasks still reads the static taskCommand, so they need RunSync to have set it
    /// first.
    /// </summary>
    class KeywordReportSyncService
    {
        /// <summary>
        /// Shared between the UI-facing run and the parallel download workers:
        /// ApplyReportStatistics reports progress through it and RunDownloadTasks polls it for
        /// cancellation. Each RunSync call replaces it, so the command stored last is the one every
        /// reader sees.
        /// </summary>
        private static TaskCommand taskCommand;

        /// <summary>
        /// Returns false when the command cannot be created or when setup throws. Otherwise it
        /// returns true once the progress dialog's ShowDialog returns, whatever the sync's own
        /// outcome; that outcome reaches the command only through Complate in ExecuteSync.
        /// </summary>
        internal bool RunSync(DBKey dbKey, DateTime startTime, DateTime endTime)
        {
            try
            {
                // ExecuteSync is handed over as the command's work callback under a new id. The
                // actual work therefore runs when Excute is called below, and receives the object
                // array given there.
                taskCommand = CmdManager.CreateTaskCommand(
                    Pro.Common.MyTools.NewGuid(),
                    StringTable.cGtGgej2Uo(74842),
                    StringTable.cGtGgej2Uo(74864),
                    ExecuteSync,
                    true,
                    false
                );

                // A null command means nothing was scheduled, so the user sees a dialog and no
                // sync work starts.
                if (taskCommand == null)
                {
                    MessageDialog.Show(StringTable.cGtGgej2Uo(60802), StringTable.cGtGgej2Uo(4378),
                        System.Windows.MessageBoxButton.OK);
                    return false;
                }

                // The dialog is built around the command before Excute starts the work, so the
                // initial Report below and every later progress call already have a view to land
                // on.
                EditorProgressBar dialog =
                    new EditorProgressBar(taskCommand, 500, null);
                taskCommand.Report(0, 1, StringTable.cGtGgej2Uo(74864));
                // The array order dbKey, startTime, endTime is the contract with ExecuteSync.
                // ExecuteSync unpacks Params purely by position and casts indexes 1 and 2 straight
                // to DateTime.
                taskCommand.Excute(new object[] { dbKey, startTime, endTime });
                dialog.ShowDialog();
                return true;
            }
            catch (Exception ex)
            {
                // The error dialog is raised through the application dispatcher, the same pattern
                // ExecuteSync uses on its worker path. The exception is then logged and false is
                // returned.
                System.Windows.Application.Current.Dispatcher.Invoke((() =>
                {
                    MessageDialog.Show(StringTable.cGtGgej2Uo(74842), StringTable.cGtGgej2Uo(4378), System.Windows.MessageBoxButton.OK);
                }));
                BidQH360ClientLog.BidKeyword.Print.Error(ex);
                return false;
            }
        }

        /// <summary>
        /// Work callback for the command. The finally block passes the outcome to Complate. It
        /// passes true only when SyncReports returned true, and false after cancellation, a failed
        /// sync, or any exception while unpacking parameters or running the sync.
        /// </summary>
        private void ExecuteSync(TaskCommand command, params object[] Params)
        {
            bool flag = false;
            try
            {
                // Cancellation is checked once, before any parameter is read. A command cancelled
                // before this point completes with the cancel message here, and the finally block
                // still runs afterwards with flag false.
                if (command.IsCancel)
                {
                    command.Complate(null, null, StringTable.cGtGgej2Uo(39198));
                    return;
                }

                // The as cast gives null for a value of another type instead of throwing. The
                // DateTime casts throw InvalidCastException for a mismatched entry, which the
                // catch below turns into a failed completion.
                DBKey accountId = Params[0] as DBKey;
                DateTime startTime = (DateTime)Params[1];
                DateTime endTime = (DateTime)Params[2];

                flag = SyncReports(accountId, startTime, endTime);

                // The usage event is sent after SyncReports returns, whether it returned true or
                // false, because SyncReports catches its own exceptions.
                TrackBiddingManager.ClickV2Async(EBiddingModuleCodeV2.AccountAnalysis, 6002000,
                    StringTable.cGtGgej2Uo(50850), "");
            }
            catch (Exception exception)
            {
                // The log entry is written first. The error dialog is then shown through
                // Dispatcher.Invoke, which runs the window call on the UI thread. flag stays
                // false, so the finally block completes with failure.
                BidQH360ClientLog.BidKeyword.Print.Error(StringTable.cGtGgej2Uo(74892), exception);
                System.Windows.Application.Current.Dispatcher.Invoke((() =>
                {
                    MessageDialog.Show(StringTable.cGtGgej2Uo(78918), StringTable.cGtGgej2Uo(4378),
                        System.Windows.MessageBoxButton.OK);

                }));
            }
            finally
            {
                if (flag)
                    command.Complate(true, null, StringTable.cGtGgej2Uo(14060));
                else
                    command.Complate(false, null, StringTable.cGtGgej2Uo(14182));
            }
        }

        /// <summary>
        /// Order matters here. Missing days are downloaded first, and a failed download returns
        /// false before anything is cleared, so the keyword grid keeps its previous figures. The
        /// columns are zeroed, recomputed and pushed to the view only after a successful download
        /// or when nothing was missing. Any exception in these steps is logged and turns into
        /// false.
        /// </summary>
        private bool SyncReports(DBKey dbKey, DateTime startTime, DateTime endTime)
        {
            try
            {
                // Both ends are cut to midnight. A start at 15:30 and an end at 09:00 two days
                // later give a slot from the first midnight to the last. The time of day chosen by
                // the caller never reaches the download or query code.
                TimeSlot timeSlot = new TimeSlot(startTime.Date, endTime.Date);
                List<TimeSlot> newBKRTimeSlots = null;
                // NeedDownload hands back, through its out parameter, the slots of this range that
                // still need keyword data. When it returns false, the download step is skipped and
                // the rows already stored are used as they are.
                if (BKeywordDayReportDownloadedDate.NeedDownload(dbKey, timeSlot, out newBKRTimeSlots))
                {
                    if (!EnsureDownloaded(dbKey, newBKRTimeSlots))
                        return false;
                }
                // Zeroing comes before recomputation because ApplyReportStatistics writes only
                // keywords that appear in the summary report. A keyword with no rows in the range
                // keeps the zeros set here instead of figures from an earlier sync.
                ClearKeywordReportData(dbKey);
                ApplyReportStatistics(dbKey, timeSlot);
                // Refresh runs last so that BBidKeyword.GetList reads the values just written by
                // ApplyReportStatistics.
                RefreshKeywordView(dbKey);
                return true;
            }
            catch (Exception exception)
            {
                BidQH360ClientLog.BidKeyword.Print.Error(StringTable.cGtGgej2Uo(74922), exception);
                return false;
            }
        }

        private void RefreshKeywordView(DBKey dbKey)
        {
            ConcurrentDictionary<long, MBidKeywordView> currViews = BBidKeyword.GetCurrDisplayDataDic();
            // The id list is a copy of the dictionary keys taken at this moment. An empty
            // EBidKeyword array is passed as the column argument.
            List<MBidKeyword> keywords =
                BBidKeyword.GetList(dbKey, currViews.Keys.ToList(), Array.Empty<EBidKeyword>());

            foreach (MBidKeyword keyword in keywords)
            {
                // A new event is built per keyword rather than reused, so each UpdateUI call
                // receives its own object, whose KeywordId identifies the row.
                BidUpdateUIEvent bidUpdateUiEvent =
                    new BidUpdateUIEvent(EBidUpdateUIType.KeywordRReport);
                bidUpdateUiEvent.KeywordId = keyword.KeywordID;
                bidUpdateUiEvent.RClick = keyword.RClick;
                bidUpdateUiEvent.RCost = keyword.RCost.ToDoubleF2();
                bidUpdateUiEvent.RCpc = keyword.RCpc.ToDoubleF2();
                bidUpdateUiEvent.RCtr = keyword.RCtr.ToDoubleF2();
                bidUpdateUiEvent.RImpression = keyword.RImpression;
                bidUpdateUiEvent.AvgRank = keyword.AvgRank;
                bidUpdateUiEvent.Conv = keyword.Conv;
                bidUpdateUiEvent.ConvCost = keyword.ConvCost;
                bidUpdateUiEvent.Conversation = keyword.Conversation;
                bidUpdateUiEvent.SumConversation = keyword.SumConversation;
                bidUpdateUiEvent.Customer = keyword.Customer;
                bidUpdateUiEvent.SumCustomer = keyword.SumCustomer;
                bidUpdateUiEvent.Message = keyword.Message;
                bidUpdateUiEvent.SumMessage = keyword.SumMessage;
                bidUpdateUiEvent.ConversationCost = keyword.ConversationCost;
                bidUpdateUiEvent.SumConversationCost = keyword.SumConversationCost;
                bidUpdateUiEvent.CustomerCost = keyword.CustomerCost;
                bidUpdateUiEvent.SumCustomerCost = keyword.SumCustomerCost;
                bidUpdateUiEvent.MessageCost = keyword.MessageCost;
                bidUpdateUiEvent.SumMessageCost = keyword.SumMessageCost;
                bidUpdateUiEvent.Itr = keyword.Itr;
                bidUpdateUiEvent.Car = keyword.Car;
                bidUpdateUiEvent.Wsr = keyword.Wsr;
                bidUpdateUiEvent.ClickWx = keyword.ClickWx;
                bidUpdateUiEvent.ClickBtnWx = keyword.ClickBtnWx;
                bidUpdateUiEvent.CopyWx = keyword.CopyWx;
                bidUpdateUiEvent.OpenWx = keyword.OpenWx;
                bidUpdateUiEvent.ScanWx = keyword.ScanWx;
                bidUpdateUiEvent.Submit = keyword.Submit;
                bidUpdateUiEvent.Phone = keyword.Phone;
                bidUpdateUiEvent.Download = keyword.Download;
                bidUpdateUiEvent.Register = keyword.Register;
                bidUpdateUiEvent.Login = keyword.Login;
                bidUpdateUiEvent.Dialogue = keyword.Dialogue;
                bidUpdateUiEvent.Cart = keyword.Cart;
                bidUpdateUiEvent.Order = keyword.Order;
                bidUpdateUiEvent.Payment = keyword.Payment;
                bidUpdateUiEvent.Signup = keyword.Signup;
                bidUpdateUiEvent.Activity = keyword.Activity;
                bidUpdateUiEvent.TConv1 = keyword.TConv1;
                bidUpdateUiEvent.TConv2 = keyword.TConv2;
                bidUpdateUiEvent.TConv3 = keyword.TConv3;
                bidUpdateUiEvent.ClickWxCost = keyword.ClickWxCost;
                bidUpdateUiEvent.ClickBtnWxCost = keyword.ClickBtnWxCost;
                bidUpdateUiEvent.CopyWxCost = keyword.CopyWxCost;
                bidUpdateUiEvent.OpenWxCost = keyword.OpenWxCost;
                bidUpdateUiEvent.ScanWxCost = keyword.ScanWxCost;
                bidUpdateUiEvent.SubmitCost = keyword.SubmitCost;
                bidUpdateUiEvent.PhoneCost = keyword.PhoneCost;
                bidUpdateUiEvent.DownloadCost = keyword.DownloadCost;
                bidUpdateUiEvent.RegisterCost = keyword.RegisterCost;
                bidUpdateUiEvent.LoginCost = keyword.LoginCost;
                bidUpdateUiEvent.DialogueCost = keyword.DialogueCost;
                bidUpdateUiEvent.CartCost = keyword.CartCost;
                bidUpdateUiEvent.OrderCost = keyword.OrderCost;
                bidUpdateUiEvent.PaymentCost = keyword.PaymentCost;
                bidUpdateUiEvent.SignupCost = keyword.SignupCost;
                bidUpdateUiEvent.ActivityCost = keyword.ActivityCost;
                bidUpdateUiEvent.TConv1Cost = keyword.TConv1Cost;
                bidUpdateUiEvent.TConv2Cost = keyword.TConv2Cost;
                bidUpdateUiEvent.TConv3Cost = keyword.TConv3Cost;
                // IsShowReport is set to true on every event. This includes keywords whose metrics
                // were all zeroed because they had no report rows.
                bidUpdateUiEvent.IsShowReport = true;
                OperatorUI.UpdateUI(keyword, bidUpdateUiEvent);
            }

            // After the last event the worker pauses 200 ms, which delays SyncReports' return, and
            // the command's completion, by that amount.
            Thread.Sleep(200);
        }

        /// <summary>
        /// Rebuilds each keyword's report columns from four per-keyword aggregates over the range:
        /// the media summary, conversion counts, the custom report and the landing-page report. One
        /// MBidKeyword is created per keyword in the summary dictionary. The other three only
        /// enrich those rows, so a keyword present only in them gets nothing written. All rows are
        /// written back in a single Update after the loop.
        /// </summary>
        private void ApplyReportStatistics(DBKey dbKey, TimeSlot timeSlot)
        {
            int index = 1;
            // The aggregate queries receive the slot with its end moved by one day through
            // AddEndTimeDay(1). The slot from SyncReports ends at midnight of the last chosen day,
            // so a range from day D to day D+2 is queried as D to D+3.
            TimeSlot queryTimeSlot = timeSlot.AddEndTimeDay(1);
            // Each aggregate is looked up by the account id taken from dbKey.Key. The loop below
            // relies on every dictionary being keyed by keyword id when it calls TryGetValue.
            Dictionary<long, long> convReportStatisByTimeSlot =
                BKeywordDayConvReport.GetConvReportStatisByTimeSlot(dbKey.Key.ToLong(), queryTimeSlot);
            Dictionary<long, MKeywordDayCustomReport> customReportStatisByTimeSlot =
                BKeywordDayCustomReport.GetCustomReportStatisByTimeSlot(dbKey.Key.ToLong(), queryTimeSlot);
            Dictionary<long, MKeywordDayLandingPageReport> pageReportStatisByTimeSlot =
                BKeywordDayLandingPageReport.GetLandingPageReportStatisByTimeSlot(dbKey.Key.ToLong(), queryTimeSlot);
            Dictionary<long, MKeywordDayReport> statisByTimeSlot =
                BKeywordDayReport.GetMediaSummaryReportStatisByTimeSlot(dbKey.Key.ToLong(), queryTimeSlot);

            List<MBidKeyword> lstBidKeyword = new List<MBidKeyword>();
            foreach (KeyValuePair<long, MKeywordDayReport> keyValuePair in statisByTimeSlot)
            {
                // Only the fields set in this loop are filled. The rest keep the values a new
                // MBidKeyword starts with, and that is what Update receives for keywords lacking
                // conversion, custom or landing-page data.
                MBidKeyword mbidKeyword = new MBidKeyword();
                mbidKeyword.KeywordID = keyValuePair.Value.KeywordID;
                mbidKeyword.RCost = keyValuePair.Value.RCost.ToDoubleF2();
                mbidKeyword.RClick = keyValuePair.Value.RClick;
                mbidKeyword.RImpression = keyValuePair.Value.RImpression;
                mbidKeyword.RCpc = keyValuePair.Value.RCpc.ToDoubleF2();
                mbidKeyword.RCtr = keyValuePair.Value.RCtr.ToDoubleF2();
                mbidKeyword.AvgRank = keyValuePair.Value.AAvgRank.ToDoubleF2();
                mbidKeyword.UpdateTime = DateTime.Now;
                long convCount;
                // Conv and ConvCost are set only for a nonzero conversion count. For example,
                // RCost 150 with 4 conversions gives ConvCost 37.5, while 0 conversions leaves
                // both fields at their defaults instead of dividing by zero.
                if (convReportStatisByTimeSlot.TryGetValue(mbidKeyword.KeywordID, out convCount))
                {
                    if (convCount != 0L)
                    {
                        mbidKeyword.Conv = convCount;
                        mbidKeyword.ConvCost = mbidKeyword.RCost / (double)convCount;
                    }
                }

                // Custom report counts are copied as they are. Each matching cost is RCost divided
                // by that count and is skipped when the count is zero; with RCost 90 and
                // UsefulCustomer 3, CustomerCost is 30.
                MKeywordDayCustomReport keywordDayCustomReport;
                if (customReportStatisByTimeSlot.TryGetValue(mbidKeyword.KeywordID, out keywordDayCustomReport))
                {
                    mbidKeyword.Conversation = keywordDayCustomReport.UsefulConversation;
                    mbidKeyword.SumConversation = keywordDayCustomReport.SumConversation;
                    mbidKeyword.Customer = keywordDayCustomReport.UsefulCustomer;
                    mbidKeyword.SumCustomer = keywordDayCustomReport.SumCustomer;
                    mbidKeyword.Message = keywordDayCustomReport.Message;
                    mbidKeyword.SumMessage = keywordDayCustomReport.SumMessage;
                    if (keywordDayCustomReport.UsefulConversation != 0L)
                        mbidKeyword.ConversationCost =
                            mbidKeyword.RCost / (double)keywordDayCustomReport.UsefulConversation;
                    if (keywordDayCustomReport.SumConversation != 0L)
                        mbidKeyword.SumConversationCost =
                            mbidKeyword.RCost / (double)keywordDayCustomReport.SumConversation;
                    if (keywordDayCustomReport.UsefulCustomer != 0L)
                        mbidKeyword.CustomerCost = mbidKeyword.RCost / (double)keywordDayCustomReport.UsefulCustomer;
                    if (keywordDayCustomReport.SumCustomer != 0L)
                        mbidKeyword.SumCustomerCost = mbidKeyword.RCost / (double)keywordDayCustomReport.SumCustomer;
                    if (keywordDayCustomReport.Message != 0L)
                        mbidKeyword.MessageCost = mbidKeyword.RCost / (double)keywordDayCustomReport.Message;
                    if (keywordDayCustomReport.SumMessage != 0L)
                        mbidKeyword.SumMessageCost = mbidKeyword.RCost / (double)keywordDayCustomReport.SumMessage;
                    // Itr, Car and Wsr are plain ratios, not percentages. With 200 clicks, 10
                    // useful conversations and 4 useful customers, Itr is 0.05, Car 0.4 and Wsr
                    // 0.02. Each is skipped when its divisor is zero.
                    if (mbidKeyword.RClick != 0L)
                        mbidKeyword.Itr = (double)mbidKeyword.Conversation / (double)mbidKeyword.RClick;
                    if (mbidKeyword.Conversation != 0L)
                        mbidKeyword.Car = (double)mbidKeyword.Customer / (double)mbidKeyword.Conversation;
                    if (mbidKeyword.RClick != 0L)
                        mbidKeyword.Wsr = (double)mbidKeyword.Customer / (double)mbidKeyword.RClick;
                }

                // Landing-page counts are copied for all nineteen actions. Each nonzero count gets
                // a cost of RCost divided by that count; with RCost 120 and Phone 8, PhoneCost is
                // 15.
                MKeywordDayLandingPageReport landingPageReportData;
                if (pageReportStatisByTimeSlot.TryGetValue(mbidKeyword.KeywordID, out landingPageReportData))
                {
                    mbidKeyword.ClickWx = landingPageReportData.ClickWx;
                    mbidKeyword.ClickBtnWx = landingPageReportData.ClickBtnWx;
                    mbidKeyword.CopyWx = landingPageReportData.CopyWx;
                    mbidKeyword.OpenWx = landingPageReportData.OpenWx;
                    mbidKeyword.ScanWx = landingPageReportData.ScanWx;
                    mbidKeyword.Submit = landingPageReportData.Submit;
                    mbidKeyword.Phone = landingPageReportData.Phone;
                    mbidKeyword.Download = landingPageReportData.Download;
                    mbidKeyword.Register = landingPageReportData.Register;
                    mbidKeyword.Login = landingPageReportData.Login;
                    mbidKeyword.Dialogue = landingPageReportData.Dialogue;
                    mbidKeyword.Cart = landingPageReportData.Cart;
                    mbidKeyword.Order = landingPageReportData.Order;
                    mbidKeyword.Payment = landingPageReportData.Payment;
                    mbidKeyword.Signup = landingPageReportData.Signup;
                    mbidKeyword.Activity = landingPageReportData.Activity;
                    mbidKeyword.TConv1 = landingPageReportData.TConv1;
                    mbidKeyword.TConv2 = landingPageReportData.TConv2;
                    mbidKeyword.TConv3 = landingPageReportData.TConv3;
                    if (landingPageReportData.ClickWx != 0L)
                        mbidKeyword.ClickWxCost = mbidKeyword.RCost / (double)landingPageReportData.ClickWx;
                    if (landingPageReportData.ClickBtnWx != 0L)
                        mbidKeyword.ClickBtnWxCost = mbidKeyword.RCost / (double)landingPageReportData.ClickBtnWx;
                    if (landingPageReportData.CopyWx != 0L)
                        mbidKeyword.CopyWxCost = mbidKeyword.RCost / (double)landingPageReportData.CopyWx;
                    if (landingPageReportData.OpenWx != 0L)
                        mbidKeyword.OpenWxCost = mbidKeyword.RCost / (double)landingPageReportData.OpenWx;
                    if (landingPageReportData.ScanWx != 0L)
                        mbidKeyword.ScanWxCost = mbidKeyword.RCost / (double)landingPageReportData.ScanWx;
                    if (landingPageReportData.Submit != 0L)
                        mbidKeyword.SubmitCost = mbidKeyword.RCost / (double)landingPageReportData.Submit;
                    if (landingPageReportData.Phone != 0L)
                        mbidKeyword.PhoneCost = mbidKeyword.RCost / (double)landingPageReportData.Phone;
                    if (landingPageReportData.Download != 0L)
                        mbidKeyword.DownloadCost = mbidKeyword.RCost / (double)landingPageReportData.Download;
                    if (landingPageReportData.Register != 0L)
                        mbidKeyword.RegisterCost = mbidKeyword.RCost / (double)landingPageReportData.Register;
                    if (landingPageReportData.Login != 0L)
                        mbidKeyword.LoginCost = mbidKeyword.RCost / (double)landingPageReportData.Login;
                    if (landingPageReportData.Dialogue != 0L)
                        mbidKeyword.DialogueCost = mbidKeyword.RCost / (double)landingPageReportData.Dialogue;
                    if (landingPageReportData.Cart != 0L)
                        mbidKeyword.CartCost = mbidKeyword.RCost / (double)landingPageReportData.Cart;
                    if (landingPageReportData.Order != 0L)
                        mbidKeyword.OrderCost = mbidKeyword.RCost / (double)landingPageReportData.Order;
                    if (landingPageReportData.Payment != 0L)
                        mbidKeyword.PaymentCost = mbidKeyword.RCost / (double)landingPageReportData.Payment;
                    if (landingPageReportData.Signup != 0L)
                        mbidKeyword.SignupCost = mbidKeyword.RCost / (double)landingPageReportData.Signup;
                    if (landingPageReportData.Activity != 0L)
                        mbidKeyword.ActivityCost = mbidKeyword.RCost / (double)landingPageReportData.Activity;
                    if (landingPageReportData.TConv1 != 0L)
                        mbidKeyword.TConv1Cost = mbidKeyword.RCost / (double)landingPageReportData.TConv1;
                    if (landingPageReportData.TConv2 != 0L)
                        mbidKeyword.TConv2Cost = mbidKeyword.RCost / (double)landingPageReportData.TConv2;
                    if (landingPageReportData.TConv3 != 0L)
                        mbidKeyword.TConv3Cost = mbidKeyword.RCost / (double)landingPageReportData.TConv3;
                }

                lstBidKeyword.Add(mbidKeyword);
                // Progress advances once per keyword through the static taskCommand, so with 250
                // summary rows the reports run from 1 of 250 up to 250 of 250. An empty summary
                // dictionary reports nothing and leads to an Update with an empty list.
                taskCommand.Report(index++, statisByTimeSlot.Count, StringTable.cGtGgej2Uo(74842));
            }

            // All computed rows are written in one Update call after the loop, so nothing from
            // this method reaches the database until every keyword has been computed.
            BBidKeywordBase.Update(dbKey, lstBidKeyword);
        }

        /// <summary>
        /// Resets the report columns of every keyword in the account before new statistics are
        /// applied. A template MBidKeyword is built with zero in each report, conversion, custom
        /// and landing-page metric and the current time in UpdateTime. It is passed to Update with
        /// a filter on AccountID, so keywords of other accounts are not touched.
        /// </summary>
        private void ClearKeywordReportData(DBKey dbKey)
        {
            MBidKeyword bidKeywordData = new MBidKeyword();
            bidKeywordData.RCost = 0.0;
            bidKeywordData.RClick = 0L;
            bidKeywordData.RImpression = 0L;
            bidKeywordData.RCpc = 0.0;
            bidKeywordData.RCtr = 0.0;
            bidKeywordData.UpdateTime = DateTime.Now;
            bidKeywordData.Conv = 0L;
            bidKeywordData.ConvCost = 0.0;
            bidKeywordData.Car = 0.0;
            bidKeywordData.Conversation = 0L;
            bidKeywordData.ConversationCost = 0.0;
            bidKeywordData.Customer = 0L;
            bidKeywordData.CustomerCost = 0.0;
            bidKeywordData.Itr = 0.0;
            bidKeywordData.SumConversation = 0L;
            bidKeywordData.SumConversationCost = 0.0;
            bidKeywordData.SumCustomer = 0L;
            bidKeywordData.SumCustomerCost = 0.0;
            bidKeywordData.SumMessage = 0L;
            bidKeywordData.SumMessageCost = 0.0;
            bidKeywordData.Message = 0L;
            bidKeywordData.MessageCost = 0.0;
            bidKeywordData.Wsr = 0.0;
            bidKeywordData.AvgRank = 0.0;
            bidKeywordData.ClickWx = 0L;
            bidKeywordData.ClickBtnWx = 0L;
            bidKeywordData.CopyWx = 0L;
            bidKeywordData.OpenWx = 0L;
            bidKeywordData.ScanWx = 0L;
            bidKeywordData.Submit = 0L;
            bidKeywordData.Phone = 0L;
            bidKeywordData.Download = 0L;
            bidKeywordData.Register = 0L;
            bidKeywordData.Login = 0L;
            bidKeywordData.Dialogue = 0L;
            bidKeywordData.Cart = 0L;
            bidKeywordData.Order = 0L;
            bidKeywordData.Payment = 0L;
            bidKeywordData.Signup = 0L;
            bidKeywordData.Activity = 0L;
            bidKeywordData.TConv1 = 0L;
            bidKeywordData.TConv2 = 0L;
            bidKeywordData.TConv3 = 0L;
            bidKeywordData.ClickWxCost = 0.0;
            bidKeywordData.ClickBtnWxCost = 0.0;
            bidKeywordData.CopyWxCost = 0.0;
            bidKeywordData.OpenWxCost = 0.0;
            bidKeywordData.ScanWxCost = 0.0;
            bidKeywordData.SubmitCost = 0.0;
            bidKeywordData.PhoneCost = 0.0;
            bidKeywordData.DownloadCost = 0.0;
            bidKeywordData.RegisterCost = 0.0;
            bidKeywordData.LoginCost = 0.0;
            bidKeywordData.DialogueCost = 0.0;
            bidKeywordData.CartCost = 0.0;
            bidKeywordData.OrderCost = 0.0;
            bidKeywordData.PaymentCost = 0.0;
            bidKeywordData.SignupCost = 0.0;
            bidKeywordData.ActivityCost = 0.0;
            bidKeywordData.TConv1Cost = 0.0;
            bidKeywordData.TConv2Cost = 0.0;
            bidKeywordData.TConv3Cost = 0.0;

            MBidKeyword data = bidKeywordData;
            // The filter compares AccountID for equality with dbKey.Key converted by ToLong. This
            // is the same account id that ApplyReportStatistics uses for its queries.
            BBidKeywordBase.Update(dbKey, data, new List<SqlWhere>()
            {
                new SqlWhere()
                {
                    ColumnName = EBidKeyword.AccountID.ToString(),
                    Search = SearchSign.Equal,
                    Value = (object)dbKey.Key.ToLong()
                }
            });
        }

        /// <summary>
        /// Downloads every report kind for the given slots and marks the slots as downloaded only
        /// when all tasks succeed. An empty slot list produces no tasks and returns false. Because
        /// RunDownloadTasks reads the static taskCommand, this needs a command set by RunSync even
        /// when called directly.
        /// </summary>
        public static bool EnsureDownloaded(DBKey dbKey, List<TimeSlot> timeSlots)
        {
            var list = BuildDownloadTasks(dbKey.Key.ToLong(), timeSlots);
            if (list.Count <= 0)
                return false;
            if (RunDownloadTasks(list))
            {
                // Each slot is recorded through Insert only after the whole batch has succeeded.
                // After any failure, none of them are recorded.
                foreach (TimeSlot timeSlot in timeSlots)
                    BKeywordDayReportDownloadedDate.Insert(dbKey, timeSlot);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Creates the download batch. For each slot it adds one keyword task with device 0, plus
        /// conversion, customer and landing-page tasks for each of devices 1 and 2. That makes
        /// seven tasks per slot, so two missing slots give fourteen tasks, all carrying the same
        /// account id.
        /// </summary>
        private static List<ReportDownloadTask> BuildDownloadTasks(
  long accountId,
  List<TimeSlot> timeSlots)
        {
            List<int> devices = new List<int>()
              {
                1,
                2
              };
            List<ReportDownloadTask> downloadTasks = new List<ReportDownloadTask>();
            foreach (TimeSlot timeSlot in timeSlots)
            {
                ReportDownloadTask keywordTask = new ReportDownloadTask();
                keywordTask.SetAccountId(accountId);
                keywordTask.device = 0;
                keywordTask.SetReportKind(ReportKind.Keyword);
                // The level is passed on to the download methods as their level argument.
                // Keyword uses 1, conv 0, customer 1 and landing page 2.
                keywordTask.SetLevel(1);
                keywordTask.SetSlot(timeSlot);
                downloadTasks.Add(keywordTask);
                // Device-specific tasks are added in groups of three, first for device 1 and then
                // for device 2. List order does not fix run order, because RunDownloadTasks
                // processes the tasks in parallel.
                foreach (int device in devices)
                {
                    ReportDownloadTask convTask = new ReportDownloadTask();
                    convTask.SetAccountId(accountId);
                    convTask.device = device;
                    convTask.SetReportKind(ReportKind.Conv);
                    convTask.SetLevel(0);
                    convTask.SetSlot(timeSlot);
                    downloadTasks.Add(convTask);
                    ReportDownloadTask customerTask = new ReportDownloadTask();
                    customerTask.SetAccountId(accountId);
                    customerTask.device = device;
                    customerTask.SetReportKind(ReportKind.Customer);
                    customerTask.SetLevel(1);
                    customerTask.SetSlot(timeSlot);
                    downloadTasks.Add(customerTask);
                    ReportDownloadTask landingPageTask = new ReportDownloadTask();
                    landingPageTask.SetAccountId(accountId);
                    landingPageTask.device = device;
                    landingPageTask.SetReportKind(ReportKind.LandingPage);
                    landingPageTask.SetLevel(2);
                    landingPageTask.SetSlot(timeSlot);
                    downloadTasks.Add(landingPageTask);
                }
            }
            return downloadTasks;
        }

        /// <summary>
        /// Runs all tasks with Parallel.ForEach, which returns only after every iteration has
        /// finished. The result is collected in one shared flag that starts true. Any failed
        /// download or a cancellation sets it to false, and nothing sets it back to true.
        /// </summary>
        private static bool RunDownloadTasks(List<ReportDownloadTask> tasks)
        {
            bool isSuccess = true;
            Parallel.ForEach<ReportDownloadTask>(tasks, task =>
            {
                // Cancellation stops only tasks that have not started, and makes the result false.
                if (taskCommand.IsCancel)
                {
                    isSuccess = false;
                    return;
                }
                // Once a failure is recorded, tasks that start afterwards skip their download.
                // Tasks already running still complete and may still store their rows.
                if (!isSuccess)
                    return;
                // A report kind outside these four cases leaves isSuccess unchanged, so such a
                // task counts as success.
                switch (task.GetReportKind())
                {
                    // Each download helper gets the task's account, slot, device and level
                    // unchanged. Their own try/catch blocks turn exceptions into false, which
                    // clears isSuccess.
                    case ReportKind.Keyword:
                        if (!DownloadKeywordReports(task.GetAccountId(), task.GetSlot(), task.device,
                            task.GetLevel()))
                            isSuccess = false;
                        break;
                    case ReportKind.Conv:
                        if (!DownloadConvReports(task.GetAccountId(), task.GetSlot(), task.device,
                            task.GetLevel()))
                            isSuccess = false;
                        break;
                    case ReportKind.Customer:
                        if (!DownloadCustomReports(task.GetAccountId(), task.GetSlot(), task.device,
                            task.GetLevel()))
                            isSuccess = false;
                        break;
                    case ReportKind.LandingPage:
                        if (!DownloadLandingPageReports(task.GetAccountId(), task.GetSlot(), task.device,
                            task.GetLevel()))
                            isSuccess = false;
                        break;
                }
            });
            return isSuccess;
        }

        /// <summary>
        /// Fetches keyword rows for the slot, adding today's real-time rows when the slot ends
        /// today. It stores them into each per-period report database the slot spans, and remaps
        /// the device value before using it in requests. Any exception is logged and returns false.
        /// </summary>
        public static bool DownloadKeywordReports(
  long accountId,
  TimeSlot timeSlot,
  int device,
  int level)
        {
            try
            {
                // Device 1 becomes 2, 2 becomes 1, and any other value becomes 0.
                // BuildDownloadTasks passes 0 for keyword tasks, so that value stays 0.
                switch (device)
                {
                    case 1:
                        device = 2;
                        break;
                    case 2:
                        device = 1;
                        break;
                    default:
                        device = 0;
                        break;
                }
                var list = new List<MKeywordDayReport>();
                List<MKeywordDayReport> reports;
                if (!FetchKeywordReports(accountId, timeSlot, device, level, out reports))
                    return false;
                list.AddRange(reports);
                // FetchKeywordReports drops today from its own request range. So when the slot
                // ends today, the current day's rows come from the real-time endpoint and are
                // appended here.
                if (timeSlot.EndTime.Date == DateTime.Now.Date)
                {
                    List<MKeywordDayReport> nowReports;
                    if (!FetchNowKeywordReports(accountId, device, level, out nowReports))
                        return false;
                    list.AddRange(nowReports);
                }

                // GetReportDbIndexs splits the slot into parts keyed by a string. The database key
                // is the account id followed by that string, so each part lands in its own report
                // database.
                Dictionary<string, TimeSlot> reportDbIndexs = timeSlot.GetReportDbIndexs();
                foreach (KeyValuePair<string, TimeSlot> dbIndex in reportDbIndexs)
                {
                    var dbIndex1 = dbIndex;
                    DBKey dbKey = new DBKey()
                    {
                        Type = DBType.Report,
                        Key = accountId + dbIndex1.Key
                    };
                    // Rows are assigned to a part by RDateTime in a half-open interval, start
                    // included and end excluded. A row dated exactly at a part's end therefore
                    // goes to the next part, and a row outside every part is not stored.
                    List<MKeywordDayReport> lstRpts = list.FindAll((Predicate<MKeywordDayReport>)(rpt =>
                    {
                        if (rpt.RDateTime >= dbIndex1.Value.StartTime && rpt.RDateTime < dbIndex1.Value.EndTime)
                            return true;
                        return false;
                    }));
                    // Parts with no matching rows make no insert call. The rest use the
                    // IfNotExistsToUpdate pattern, the same one the conversion, custom and
                    // landing-page downloads use.
                    if (lstRpts != null && lstRpts.Count > 0)
                        BKeywordDayReportBase.InsertBySplicing(dbKey, lstRpts, EInsertPattern.IfNotExistsToUpdate);
                }

                return true;
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.BidKeyword.Print.Error(ex);
                return false;
            }
        }

        /// <summary>
        /// Returns historical keyword rows for the slot. When the slot ends today, its end is moved
        /// back one day so that today is left to FetchNowKeywordReports. If that makes the start
        /// later than the end, as for a slot covering only today, it returns true with an empty
        /// list and makes no request.
        /// </summary>
        public static bool FetchKeywordReports(
  long accountId,
  TimeSlot timeSlot,
  int device,
  int level,
  out List<MKeywordDayReport> reports)
        {
            TimeSlot querySlot = timeSlot;
            if (timeSlot.EndTime.Date == DateTime.Now.Date)
                querySlot = timeSlot.AddEndTimeDay(-1);
            reports = new List<MKeywordDayReport>();
            if (querySlot.StartGreaterThanEnd)
                return true;
            int totalPage;
            // The page count is fetched first, and the pages only after it succeeds. If either
            // step fails, false is returned and callers then ignore whatever reports holds.
            if (!GetKeywordReportPageCount(accountId, querySlot, device, level, out totalPage) ||
                !GetKeywordReportPages(accountId, querySlot, device, level, totalPage, out reports))
                return false;
            return true;
        }

        /// <summary>
        /// Asks the report service how many pages the keyword report has for the slot. Dates are
        /// formatted with a resource format string. Level and device are cast to ReportLevel and
        /// ReportDeviceType and sent as ToString output, which is the member name or, for an
        /// undefined value, the number itself.
        /// </summary>
        private static bool GetKeywordReportPageCount(long accountId, TimeSlot timeSlot, int device, int level, out int totalPage)
        {
            totalPage = 0;
            try
            {
                APIAuthHeader authHeader = AppGlobal.GetAuthHeader(accountId);
                ReportService reportService = new ReportService(authHeader);
                reportKeywordCountReq req = new reportKeywordCountReq();
                req.startDate = timeSlot.StartTime.ToString(StringTable.cGtGgej2Uo(5764));
                req.endDate = timeSlot.EndTime.ToString(StringTable.cGtGgej2Uo(5764));
                req.level = ((ReportLevel)level).ToString();
                req.type = ((ReportDeviceType)device).ToString();
                APIResult<reportReportCountRsp> result = reportService.keywordCount(req);
                reportReportCountRsp body = result.body;
                // Success needs both a SUCCESS status and a non-negative page count. Zero pages
                // counts as success and leads to no page requests.
                if (result.status == ResultStatus.SUCCESS && body.totalPage >= 0)
                    totalPage = body.totalPage;
                else
                {
                    BidQH360ClientLog.BidKeyword.Print.Error(StringTable.cGtGgej2Uo(74966));
                    // On failure, one general message is logged. It is followed either by a
                    // message for a page count not above zero or by the first failure's code and
                    // message, and false is returned in both cases.
                    if (body.totalPage <= 0)
                        BidQH360ClientLog.BidKeyword.Print.Error(StringTable.cGtGgej2Uo(74992));
                    else if (result.failures != null && result.failures.Count > 0)
                        BidQH360ClientLog.BidKeyword.Print.Error(StringTable.cGtGgej2Uo(75004) + result.failures[0].code + StringTable.cGtGgej2Uo(44426) + result.failures[0].message + StringTable.cGtGgej2Uo(69764));
                    return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.BidKeyword.Print.Error(StringTable.cGtGgej2Uo(75010), ex);
                return false;
            }
        }

        /// <summary>
        /// Requests pages 1 through totalPage one after another, building a new auth header,
        /// service and request for each page. Pages with no keyword items are skipped. The first
        /// failed page logs and returns false, and callers leave the rows gathered so far unused.
        /// </summary>
        private static bool GetKeywordReportPages(
  long accountId,
  TimeSlot timeSlot,
  int device,
  int level,
  int totalPage,
  out List<MKeywordDayReport> reports)
        {
            reports = new List<MKeywordDayReport>();
            try
            {
                // For totalPage 3 the requests are pages 1, 2 and 3. For 0 the loop does not run
                // and true is returned with an empty list.
                for (int page = 1; page <= totalPage; ++page)
                {
                    APIAuthHeader authHeader = AppGlobal.GetAuthHeader(accountId);
                    ReportService reportService = new ReportService(authHeader);
                    reportKeywordReq req = new reportKeywordReq();
                    req.startDate = timeSlot.StartTime.ToString(StringTable.cGtGgej2Uo(5764));
                    req.endDate = timeSlot.EndTime.ToString(StringTable.cGtGgej2Uo(5764));
                    req.level = ((ReportLevel)level).ToString();
                    req.type = ((ReportDeviceType)device).ToString();
                    req.page = page;
                    APIResult<reportKeywordRsp> result = reportService.keyword(req);
                    reportKeywordRsp body = result.body;
                    if (result.status == ResultStatus.SUCCESS)
                    {
                        if (body != null && body.keywordList != null && body.keywordList.Count > 0)
                            reports.AddRange(ConvertKeywordItems(accountId, body.keywordList));
                    }
                    else
                    {
                        BidQH360ClientLog.BidKeyword.Print.Error(StringTable.cGtGgej2Uo(75068));
                        if (result.failures != null && result.failures.Count > 0)
                            BidQH360ClientLog.BidKeyword.Print.Error(StringTable.cGtGgej2Uo(75004) + result.failures[0].code + StringTable.cGtGgej2Uo(44426) + result.failures[0].message + StringTable.cGtGgej2Uo(69764));
                        return false;
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.BidKeyword.Print.Error(StringTable.cGtGgej2Uo(75010), ex);
                return false;
            }
        }

        /// <summary>
        /// Same two steps as FetchKeywordReports, against the real-time endpoints, which take level
        /// and device but no dates.
        /// </summary>
        public static bool FetchNowKeywordReports(long accountId, int device, int level, out List<MKeywordDayReport> reports)
        {
            reports = new List<MKeywordDayReport>();
            int totalPage;
            if (!GetNowKeywordReportPageCount(accountId, device, level, out totalPage) || !GetNowKeywordReportPages(accountId, device, level, totalPage, out reports))
                return false;
            return true;
        }

        /// <summary>
        /// Real-time counterpart of GetKeywordReportPageCount. The request carries level and device
        /// converted the same way, and success needs a SUCCESS status with a non-negative page
        /// count.
        /// </summary>
        private static bool GetNowKeywordReportPageCount(long accountId, int device, int level, out int totalPage)
        {
            totalPage = 0;
            try
            {
                APIAuthHeader authHeader = AppGlobal.GetAuthHeader(accountId);
                ReportService reportService = new ReportService(authHeader);
                reportKeywordNowCountReq req = new reportKeywordNowCountReq();
                req.level = ((ReportLevel)level).ToString();
                req.type = ((ReportDeviceType)device).ToString();
                APIResult<reportReportCountRsp> result = reportService.keywordNowCount(req);
                reportReportCountRsp body = result.body;
                if (result.status == ResultStatus.SUCCESS && body.totalPage >= 0)
                    totalPage = body.totalPage;
                else
                {
                    BidQH360ClientLog.BidKeyword.Print.Error(StringTable.cGtGgej2Uo(75098));
                    if (body.totalPage <= 0)
                        BidQH360ClientLog.BidKeyword.Print.Error(StringTable.cGtGgej2Uo(74992));
                    else if (result.failures != null && result.failures.Count > 0)
                        BidQH360ClientLog.BidKeyword.Print.Error(StringTable.cGtGgej2Uo(75004) + result.failures[0].code + StringTable.cGtGgej2Uo(44426) + result.failures[0].message + StringTable.cGtGgej2Uo(69764));
                    return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.BidKeyword.Print.Error(StringTable.cGtGgej2Uo(75010), ex);
                return false;
            }
        }

        /// <summary>
        /// Real-time counterpart of GetKeywordReportPages. It pages from 1 through totalPage and
        /// converts each non-empty item list with ConvertKeywordItems.
        /// </summary>
        private static bool GetNowKeywordReportPages(
  long accountId,
  int device,
  int level,
  int totalPage,
  out List<MKeywordDayReport> reports)
        {
            reports = new List<MKeywordDayReport>();
            try
            {
                for (int page = 1; page <= totalPage; ++page)
                {
                    APIAuthHeader authHeader = AppGlobal.GetAuthHeader(accountId);
                    ReportService reportService = new ReportService(authHeader);
                    reportKeywordNowReq req = new reportKeywordNowReq();
                    req.level = ((ReportLevel)level).ToString();
                    req.type = ((ReportDeviceType)device).ToString();
                    req.page = page;
                    APIResult<reportKeywordRsp> result = reportService.keywordNow(req);
                    reportKeywordRsp body = result.body;
                    if (result.status == ResultStatus.SUCCESS)
                    {
                        if (body != null && body.keywordList != null && body.keywordList.Count > 0)
                            reports.AddRange(ConvertKeywordItems(accountId, body.keywordList));
                    }
                    else
                    {
                        BidQH360ClientLog.BidKeyword.Print.Error(StringTable.cGtGgej2Uo(75128));
                        if (result.failures != null && result.failures.Count > 0)
                            BidQH360ClientLog.BidKeyword.Print.Error(StringTable.cGtGgej2Uo(75004) + result.failures[0].code + StringTable.cGtGgej2Uo(44426) + result.failures[0].message + StringTable.cGtGgej2Uo(69764));
                        return false;
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.BidKeyword.Print.Error(StringTable.cGtGgej2Uo(75010), ex);
                return false;
            }
        }

        /// <summary>
        /// Maps API keyword items to MKeywordDayReport rows for the account. RCtr is clicks over
        /// views times 100, rounded to two places, and RCpc is cost over clicks, rounded likewise.
        /// For example, 3 clicks on 120 views at a cost of 7.5 give RCtr 2.5 and RCpc 2.5. Either
        /// value stays at its default when its divisor is zero.
        /// </summary>
        private static List<MKeywordDayReport> ConvertKeywordItems(long accountId, List<reportKeywordItem> items)
        {
            List<MKeywordDayReport> list = new List<MKeywordDayReport>();
            foreach (reportKeywordItem reportKeywordItem in items)
            {
                MKeywordDayReport mkeywordDayReport = new MKeywordDayReport();
                mkeywordDayReport.AccountID = accountId;
                mkeywordDayReport.PlanID = reportKeywordItem.campaignId;
                mkeywordDayReport.GroupID = reportKeywordItem.groupId;
                mkeywordDayReport.KeywordID = reportKeywordItem.keywordId;
                mkeywordDayReport.RImpression = reportKeywordItem.views;
                mkeywordDayReport.RCost = (double)reportKeywordItem.totalCost;
                mkeywordDayReport.RClick = reportKeywordItem.clicks;
                mkeywordDayReport.AvgRank = StringExtensions.ToDouble(reportKeywordItem.avgPosition);
                if (reportKeywordItem.views != 0)
                    mkeywordDayReport.RCtr = Math.Round((double)mkeywordDayReport.RClick / mkeywordDayReport.RImpression * 100.0, 2);
                if (reportKeywordItem.clicks != 0)
                    mkeywordDayReport.RCpc = Math.Round(mkeywordDayReport.RCost / (double)mkeywordDayReport.RClick, 2);
                // DeviceType is 1 when the item's type equals one resource string, and 0 for any
                // other value.
                if (reportKeywordItem.type == StringTable.cGtGgej2Uo(75162))
                    mkeywordDayReport.DeviceType = 1;
                else
                    mkeywordDayReport.DeviceType = 0;
                // The RDateTime parsed here is what DownloadKeywordReports uses to route each row
                // to its report database.
                mkeywordDayReport.RDateTime = reportKeywordItem.date.ToDatetime();
                list.Add(mkeywordDayReport);
            }

            return list;
        }

        /// <summary>
        /// Downloads the conversion report file for the slot and stores its rows by report
        /// database. When AppGlobal.IsConv is false it returns true without downloading, so the
        /// task counts as success in RunDownloadTasks. An empty URL from BuildReport, or an empty
        /// result from the file download, returns false.
        /// </summary>
        public static bool DownloadConvReports(long accountId, TimeSlot timeSlot, int device, int level)
        {
            try
            {
                if (!AppGlobal.IsConv)
                    return true;
                // The custom report download calls this same builder with the same arguments. Only
                // the landing-page download passes a different last argument.
                string reportUrl = BKeywordDayConvReport.BuildReport(accountId, timeSlot.StartTime, timeSlot.EndTime, device, level, 3);
                if (string.IsNullOrEmpty(reportUrl))
                    return false;
                string filePath = string.Empty;
                // The file goes into a subfolder of the user's temp path named from the current
                // time, created when missing. The file name is a kind-specific prefix plus a
                // timestamp and an extension, and any file already at that path is deleted first.
                string path = System.IO.Path.Combine(ManagerFile.CurrentUserTempPath,
                    DateTime.Now.ToString(StringTable.cGtGgej2Uo(75178)));
                string fileName = StringTable.cGtGgej2Uo(75198) +
                        DateTime.Now.ToString(StringTable.cGtGgej2Uo(75242));
                if (!Directory.Exists(path))
                    Directory.CreateDirectory(path);
                filePath = System.IO.Path.Combine(path, fileName) + StringTable.cGtGgej2Uo(62782);
                ManagerFile.DeleteIfFileExists(filePath);
                bool downloadFlag = false;
                // DownLoadOnlineFile signals failure through an empty or null return value, and
                // that ends this method with false.
                if (string.IsNullOrEmpty(DownloadFileHelper.DownLoadOnlineFile(reportUrl, filePath, false, ref downloadFlag, true)))
                    return false;
                // ParseConvReportFile returns an empty list when reading fails. In that case no
                // rows are inserted and the method still returns true.
                List<MKeywordDayConvReport> keywordDayConvReportList = ParseConvReportFile(filePath);
                Dictionary<string, TimeSlot> reportDbIndexs = timeSlot.GetReportDbIndexs();
                foreach (KeyValuePair<string, TimeSlot> dbIndex in reportDbIndexs)
                {
                    var dbIndex1 = dbIndex;
                    DBKey dbKey = new DBKey()
                    {
                        Type = DBType.Report,
                        Key = accountId.ToString() + dbIndex1.Key
                    };
                    // Same half-open split by date as for keyword rows, using ReportDate.
                    List<MKeywordDayConvReport> lstRpts = keywordDayConvReportList.FindAll((Predicate<MKeywordDayConvReport>)(rpt =>
                    {
                        if (rpt.ReportDate >= dbIndex1.Value.StartTime && rpt.ReportDate < dbIndex1.Value.EndTime)
                            return true;
                        return false;
                    }));
                    if (lstRpts != null && lstRpts.Count > 0)
                        BKeywordDayConvReportBase.InsertBySplicing(dbKey, lstRpts, EInsertPattern.IfNotExistsToUpdate);
                }

                File.Delete(filePath);
                return true;
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.BidKeyword.Print.Error(ex);
                return false;
            }
        }

        /// <summary>
        /// Reads a tab-separated file with a header row. Each header equal to one of the known
        /// resource strings sets the matching column index, and other headers are ignored. Every
        /// data row is parsed with ParseConvReportRow, rows that come back null are dropped, and
        /// all kept rows get the single timestamp taken at the start. Any read error is logged and
        /// yields an empty list.
        /// </summary>
        private static List<MKeywordDayConvReport> ParseConvReportFile(string filePath)
        {
            try
            {
                DateTime now = DateTime.Now;
                ConvReportColumnIndexes columnIndexes = new ConvReportColumnIndexes();
                List<MKeywordDayConvReport> keywordDayConvReportList = new List<MKeywordDayConvReport>();
                using (StreamReader reader = new StreamReader(filePath))
                {
                    using (CsvReader.CsvReader csvReader = new CsvReader.CsvReader((TextReader)reader, true, '\t'))
                    {
                        string[] fieldHeaders = csvReader.GetFieldHeaders();
                        // When the reader gives no headers, every index keeps the value
                        // ConvReportColumnIndexes starts with, and rows are still read using those
                        // indexes.
                        if (fieldHeaders != null)
                        {
                            for (int index = 0; index < fieldHeaders.Length; ++index)
                            {
                                string header = fieldHeaders[index];
                                if (header == StringTable.cGtGgej2Uo(75290))
                                    columnIndexes.ReportDateIndex = index;
                                else if (header == StringTable.cGtGgej2Uo(75304))
                                    columnIndexes.Column02 = index;
                                else if (header == StringTable.cGtGgej2Uo(75326))
                                    columnIndexes.PlanIdIndex = index;
                                else if (header == StringTable.cGtGgej2Uo(75350))
                                    columnIndexes.GroupIdIndex = index;
                                else if (header == StringTable.cGtGgej2Uo(75372))
                                    columnIndexes.KeywordIdIndex = index;
                                else if (header == StringTable.cGtGgej2Uo(75394))
                                    columnIndexes.Column07 = index;
                                else if (header == StringTable.cGtGgej2Uo(42080))
                                    columnIndexes.DeviceIndex = index;
                                else if (header == StringTable.cGtGgej2Uo(70834))
                                    columnIndexes.Column08 = index;
                                else if (header == StringTable.cGtGgej2Uo(42736))
                                    columnIndexes.ConvIndex = index;
                            }
                        }

                        while (csvReader.ReadNextRecord())
                        {
                            // Each record is copied into a fresh array sized to FieldCount, so the
                            // parsed row objects do not share a buffer.
                            string[] strArray = new string[csvReader.FieldCount];
                            csvReader.CopyCurrentRecordTo(strArray);
                            MKeywordDayConvReport keywordDayConvReport = ParseConvReportRow(strArray, columnIndexes);
                            if (keywordDayConvReport == null)
                                continue;
                            keywordDayConvReport.LastUpdateTime = now;
                            keywordDayConvReportList.Add(keywordDayConvReport);
                        }
                    }
                }

                return keywordDayConvReportList;
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.BidKeyword.Print.Error(ex);
                return new List<MKeywordDayConvReport>();
            }
        }

        /// <summary>
        /// Parses one conversion row using the mapped indexes. Device code 1 becomes PC, 2 becomes
        /// Mobile and anything else becomes UnKnown. ReportDate uses Convert.ToDateTime, which
        /// reads by the current culture and throws on text it cannot read. That and any missing
        /// column are caught, logged and turned into null, so the caller skips the row.
        /// </summary>
        private static MKeywordDayConvReport ParseConvReportRow(
  string[] fields,
  ConvReportColumnIndexes columnIndexes)
        {
            try
            {
                MKeywordDayConvReport dayConvReport = new MKeywordDayConvReport();
                dayConvReport.PlanID = fields[columnIndexes.PlanIdIndex].ToLong();
                dayConvReport.GroupID = fields[columnIndexes.GroupIdIndex].ToLong();
                dayConvReport.KeywordID = fields[columnIndexes.KeywordIdIndex].ToLong();
                int deviceCode = fields[columnIndexes.DeviceIndex].ToInt();
                switch (deviceCode)
                {
                    case 1:
                        dayConvReport.DeviceType = BidEnum.EDeviceType.PC;
                        break;
                    case 2:
                        dayConvReport.DeviceType = BidEnum.EDeviceType.Mobile;
                        break;
                    default:
                        dayConvReport.DeviceType = BidEnum.EDeviceType.UnKnown;
                        break;
                }

                dayConvReport.ReportDate = Convert.ToDateTime(fields[columnIndexes.ReportDateIndex]);
                dayConvReport.Conv = fields[columnIndexes.ConvIndex].ToLong();
                return dayConvReport;
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.BidKeyword.Print.Error(StringTable.cGtGgej2Uo(75406), ex);
                return null;
            }
        }

        /// <summary>
        /// Same download, split and insert flow as DownloadConvReports, with its own file prefix,
        /// ParseCustomReportFile and the custom report table. It also returns true without doing
        /// any work when AppGlobal.IsConv is false.
        /// </summary>
        public static bool DownloadCustomReports(long accountId, TimeSlot timeSlot, int device, int level)
        {
            try
            {
                if (!AppGlobal.IsConv)
                    return true;
                string reportUrl = BKeywordDayConvReport.BuildReport(accountId, timeSlot.StartTime, timeSlot.EndTime, device, level, 3);
                if (string.IsNullOrEmpty(reportUrl))
                    return false;
                string filePath = string.Empty;
                string path = System.IO.Path.Combine(ManagerFile.CurrentUserTempPath,
                    DateTime.Now.ToString(StringTable.cGtGgej2Uo(75178)));
                string fileName = StringTable.cGtGgej2Uo(75434) +
                        DateTime.Now.ToString(StringTable.cGtGgej2Uo(75242));
                if (!Directory.Exists(path))
                    Directory.CreateDirectory(path);
                filePath = System.IO.Path.Combine(path, fileName) + StringTable.cGtGgej2Uo(62782);
                ManagerFile.DeleteIfFileExists(filePath);
                bool downloadFlag = false;
                if (string.IsNullOrEmpty(DownloadFileHelper.DownLoadOnlineFile(reportUrl, filePath, false, ref downloadFlag, true)))
                    return false;
                List<MKeywordDayCustomReport> keywordDayCustomReportList = ParseCustomReportFile(filePath);
                Dictionary<string, TimeSlot> reportDbIndexs = timeSlot.GetReportDbIndexs();
                foreach (KeyValuePair<string, TimeSlot> dbIndex in reportDbIndexs)
                {
                    var dbIndex1 = dbIndex;
                    DBKey dbKey = new DBKey()
                    {
                        Type = DBType.Report,
                        Key = accountId.ToString() + dbIndex1.Key
                    };
                    List<MKeywordDayCustomReport> lstRpts = keywordDayCustomReportList.FindAll((Predicate<MKeywordDayCustomReport>)(rpt =>
                    {
                        if (rpt.ReportDate >= dbIndex1.Value.StartTime && rpt.ReportDate < dbIndex1.Value.EndTime)
                            return true;
                        return false;
                    }));
                    if (lstRpts != null && lstRpts.Count > 0)
                        BKeywordDayCustomReportBase.InsertBySplicing(dbKey, lstRpts, EInsertPattern.IfNotExistsToUpdate);
                }

                File.Delete(filePath);
                return true;
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.BidKeyword.Print.Error(ex);
                return false;
            }
        }

        /// <summary>
        /// Same reading scheme as ParseConvReportFile, with custom headers mapped to conversation,
        /// customer and message columns. When headers exist but FieldCount is zero or less, it
        /// returns an empty list before reading any record.
        /// </summary>
        private static List<MKeywordDayCustomReport> ParseCustomReportFile(string filePath)
        {
            try
            {
                DateTime now = DateTime.Now;
                CustomReportColumnIndexes columnIndexes = new CustomReportColumnIndexes();
                List<MKeywordDayCustomReport> keywordDayCustomReportList = new List<MKeywordDayCustomReport>();
                using (StreamReader reader = new StreamReader(filePath))
                {
                    using (CsvReader.CsvReader csvReader = new CsvReader.CsvReader((TextReader)reader, true, '\t'))
                    {
                        string[] fieldHeaders = csvReader.GetFieldHeaders();
                        if (fieldHeaders != null)
                        {
                            if (csvReader.FieldCount <= 0)
                                return new List<MKeywordDayCustomReport>();
                            for (int index = 0; index < fieldHeaders.Length; ++index)
                            {
                                string header = fieldHeaders[index];
                                if (header == StringTable.cGtGgej2Uo(75290))
                                    columnIndexes.ReportDateIndex = index;
                                else if (header == StringTable.cGtGgej2Uo(75304))
                                    columnIndexes.Column02 = index;
                                else if (header == StringTable.cGtGgej2Uo(75326))
                                    columnIndexes.PlanIdIndex = index;
                                else if (header == StringTable.cGtGgej2Uo(75350))
                                    columnIndexes.GroupIdIndex = index;
                                else if (header == StringTable.cGtGgej2Uo(75372))
                                    columnIndexes.KeywordIdIndex = index;
                                else if (header == StringTable.cGtGgej2Uo(42080))
                                    columnIndexes.DeviceIndex = index;
                                else if (header == StringTable.cGtGgej2Uo(75394))
                                    columnIndexes.Column12 = index;
                                else if (header == StringTable.cGtGgej2Uo(70834))
                                    columnIndexes.Column13 = index;
                                else if (header == StringTable.cGtGgej2Uo(43320))
                                    columnIndexes.UsefulConversationIndex = index;
                                else if (header == StringTable.cGtGgej2Uo(75476))
                                    columnIndexes.SumConversationIndex = index;
                                else if (header == StringTable.cGtGgej2Uo(75506))
                                    columnIndexes.UsefulCustomerIndex = index;
                                else if (header == StringTable.cGtGgej2Uo(75520))
                                    columnIndexes.SumCustomerIndex = index;
                                else if (header == StringTable.cGtGgej2Uo(75544))
                                    columnIndexes.MessageIndex = index;
                                else if (header == StringTable.cGtGgej2Uo(75558))
                                    columnIndexes.SumMessageIndex = index;
                            }
                        }

                        while (csvReader.ReadNextRecord())
                        {
                            string[] strArray = new string[csvReader.FieldCount];
                            csvReader.CopyCurrentRecordTo(strArray);
                            MKeywordDayCustomReport keywordDayCustomReport = ParseCustomReportRow(strArray, columnIndexes);
                            if (keywordDayCustomReport == null)
                                continue;
                            keywordDayCustomReport.LastUpdateTime = now;
                            keywordDayCustomReportList.Add(keywordDayCustomReport);
                        }
                    }
                }

                return keywordDayCustomReportList;
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.BidKeyword.Print.Error(ex);
                return new List<MKeywordDayCustomReport>();
            }
        }

        /// <summary>
        /// Parses one custom row. Device code 1 is stored as 0, 2 as 1 and anything else as -1, as
        /// plain integers unlike the enum used for conversion rows. ReportDate goes through
        /// ToDatetime rather than Convert.ToDateTime.
        /// </summary>
        private static MKeywordDayCustomReport ParseCustomReportRow(
  string[] fields,
  CustomReportColumnIndexes columnIndexes)
        {
            try
            {
                MKeywordDayCustomReport dayCustomReport = new MKeywordDayCustomReport();
                dayCustomReport.PlanID = fields[columnIndexes.PlanIdIndex].ToLong();
                dayCustomReport.GroupID = fields[columnIndexes.GroupIdIndex].ToLong();
                dayCustomReport.KeywordID = fields[columnIndexes.KeywordIdIndex].ToLong();
                int deviceCode = fields[columnIndexes.DeviceIndex].ToInt();
                switch (deviceCode)
                {
                    case 1:
                        dayCustomReport.DeviceType = 0;
                        break;
                    case 2:
                        dayCustomReport.DeviceType = 1;
                        break;
                    default:
                        dayCustomReport.DeviceType = -1;
                        break;
                }

                dayCustomReport.ReportDate = fields[columnIndexes.ReportDateIndex].ToDatetime();
                dayCustomReport.UsefulConversation = fields[columnIndexes.UsefulConversationIndex].ToLong();
                dayCustomReport.SumConversation = fields[columnIndexes.SumConversationIndex].ToLong();
                dayCustomReport.UsefulCustomer = fields[columnIndexes.UsefulCustomerIndex].ToLong();
                dayCustomReport.SumCustomer = fields[columnIndexes.SumCustomerIndex].ToLong();
                dayCustomReport.Message = fields[columnIndexes.MessageIndex].ToLong();
                dayCustomReport.SumMessage = fields[columnIndexes.SumMessageIndex].ToLong();
                // Reserved1 to Reserved6 come from fixed positions 12 to 17, not from the header
                // mapping, and each is read only when the row is long enough. A row of 15 fields
                // fills Reserved1 to Reserved3 and leaves the rest unset. Positions 12, 14 and 16
                // are read as long, and 13, 15 and 17 as double.
                if (fields.Length > 12)
                {
                    dayCustomReport.Reserved1 = fields[12].ToLong();
                }

                if (fields.Length > 13)
                {
                    dayCustomReport.Reserved2 = fields[13].ToDouble();
                }

                if (fields.Length > 14)
                {
                    dayCustomReport.Reserved3 = fields[14].ToLong();
                }

                if (fields.Length > 15)
                {
                    dayCustomReport.Reserved4 = fields[15].ToDouble();
                }

                if (fields.Length > 16)
                {
                    dayCustomReport.Reserved5 = fields[16].ToLong();
                }

                if (fields.Length > 17)
                {
                    dayCustomReport.Reserved6 = fields[17].ToDouble();
                }

                return dayCustomReport;
            }
            catch (Exception ex)
            {
                // Any failure, such as a mapped index beyond the row's length, is logged and
                // returns null, so the row is dropped by ParseCustomReportFile.
                BidQH360ClientLog.BidKeyword.Print.Error(StringTable.cGtGgej2Uo(75582), ex);
                return null;
            }
        }

        /// <summary>
        /// Landing-page counterpart of DownloadConvReports. It passes 12 instead of 3 as
        /// BuildReport's last argument, uses its own file prefix and parser, and stores into the
        /// landing-page table. It also returns true without doing any work when AppGlobal.IsConv is
        /// false.
        /// </summary>
        public static bool DownloadLandingPageReports(long accountId, TimeSlot timeSlot, int device, int level)
        {
            try
            {
                if (!AppGlobal.IsConv)
                    return true;
                string reportUrl = BKeywordDayConvReport.BuildReport(accountId, timeSlot.StartTime, timeSlot.EndTime, device, level, 12);
                if (string.IsNullOrEmpty(reportUrl))
                    return false;
                string filePath = string.Empty;
                string path = System.IO.Path.Combine(ManagerFile.CurrentUserTempPath,
                    DateTime.Now.ToString(StringTable.cGtGgej2Uo(75178)));
                string fileName = StringTable.cGtGgej2Uo(75622) +
                        DateTime.Now.ToString(StringTable.cGtGgej2Uo(75242));
                if (!Directory.Exists(path))
                    Directory.CreateDirectory(path);
                filePath = System.IO.Path.Combine(path, fileName) + StringTable.cGtGgej2Uo(62782);
                ManagerFile.DeleteIfFileExists(filePath);
                bool downloadFlag = false;
                if (string.IsNullOrEmpty(DownloadFileHelper.DownLoadOnlineFile(reportUrl, filePath, false, ref downloadFlag, true)))
                    return false;
                List<MKeywordDayLandingPageReport> pageReportList = ParseLandingPageReportFile(filePath);
                Dictionary<string, TimeSlot> reportDbIndexs = timeSlot.GetReportDbIndexs();
                foreach (KeyValuePair<string, TimeSlot> dbIndex in reportDbIndexs)
                {
                    var dbIndex1 = dbIndex;
                    DBKey dbKey = new DBKey()
                    {
                        Type = DBType.Report,
                        Key = accountId.ToString() + dbIndex1.Key
                    };
                    List<MKeywordDayLandingPageReport> lstRpts = pageReportList.FindAll((Predicate<MKeywordDayLandingPageReport>)(rpt =>
                    {
                        if (rpt.ReportDate >= dbIndex1.Value.StartTime && rpt.ReportDate < dbIndex1.Value.EndTime)
                            return true;
                        return false;
                    }));
                    if (lstRpts != null && lstRpts.Count > 0)
                        BKeywordDayLandingPageReportBase.InsertBySplicing(dbKey, lstRpts, EInsertPattern.IfNotExistsToUpdate);
                }

                File.Delete(filePath);
                return true;
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.BidKeyword.Print.Error(ex);
                return false;
            }
        }

        /// <summary>
        /// Maps up to 27 headers to indexes: the account, plan, group, keyword and idea ids, the
        /// search word, device, date and the nineteen action counts. Unlike the other two parsers,
        /// it sets no LastUpdateTime on the rows.
        /// </summary>
        private static List<MKeywordDayLandingPageReport> ParseLandingPageReportFile(string filePath)
        {
            try
            {
                LandingPageReportColumnIndexes columnIndexes = new LandingPageReportColumnIndexes();
                List<MKeywordDayLandingPageReport> pageReportList = new List<MKeywordDayLandingPageReport>();
                using (StreamReader reader = new StreamReader(filePath))
                {
                    using (CsvReader.CsvReader csvReader = new CsvReader.CsvReader((TextReader)reader, true, '\t'))
                    {
                        string[] fieldHeaders = csvReader.GetFieldHeaders();
                        if (fieldHeaders != null)
                        {
                            // A header row with no fields returns an empty list before any record
                            // is read.
                            if (csvReader.FieldCount <= 0)
                                return new List<MKeywordDayLandingPageReport>();
                            for (int index = 0; index < fieldHeaders.Length; ++index)
                            {
                                string header = fieldHeaders[index];
                                if (header == StringTable.cGtGgej2Uo(75304))
                                    columnIndexes.AccountIdIndex = index;
                                else if (header == StringTable.cGtGgej2Uo(75326))
                                    columnIndexes.PlanIdIndex = index;
                                else if (header == StringTable.cGtGgej2Uo(75350))
                                    columnIndexes.GroupIdIndex = index;
                                else if (header == StringTable.cGtGgej2Uo(75372))
                                    columnIndexes.KeywordIdIndex = index;
                                else if (header == StringTable.cGtGgej2Uo(75394))
                                    columnIndexes.IdeaIdIndex = index;
                                else if (header == StringTable.cGtGgej2Uo(70834))
                                    columnIndexes.SearchwordIndex = index;
                                else if (header == StringTable.cGtGgej2Uo(42080))
                                    columnIndexes.DeviceIndex = index;
                                else if (header == StringTable.cGtGgej2Uo(75290))
                                    columnIndexes.ReportDateIndex = index;
                                else if (header == StringTable.cGtGgej2Uo(43146))
                                    columnIndexes.ClickWxIndex = index;
                                else if (header == StringTable.cGtGgej2Uo(43164))
                                    columnIndexes.ClickBtnWxIndex = index;
                                else if (header == StringTable.cGtGgej2Uo(43188))
                                    columnIndexes.CopyWxIndex = index;
                                else if (header == StringTable.cGtGgej2Uo(43204))
                                    columnIndexes.OpenWxIndex = index;
                                else if (header == StringTable.cGtGgej2Uo(43220))
                                    columnIndexes.ScanWxIndex = index;
                                else if (header == StringTable.cGtGgej2Uo(43236))
                                    columnIndexes.SubmitIndex = index;
                                else if (header == StringTable.cGtGgej2Uo(43252))
                                    columnIndexes.PhoneIndex = index;
                                else if (header == StringTable.cGtGgej2Uo(43266))
                                    columnIndexes.DownloadIndex = index;
                                else if (header == StringTable.cGtGgej2Uo(43286))
                                    columnIndexes.RegisterIndex = index;
                                else if (header == StringTable.cGtGgej2Uo(43306))
                                    columnIndexes.LoginIndex = index;
                                else if (header == StringTable.cGtGgej2Uo(43320))
                                    columnIndexes.DialogueIndex = index;
                                else if (header == StringTable.cGtGgej2Uo(43340))
                                    columnIndexes.CartIndex = index;
                                else if (header == StringTable.cGtGgej2Uo(43352))
                                    columnIndexes.OrderIndex = index;
                                else if (header == StringTable.cGtGgej2Uo(43366))
                                    columnIndexes.PaymentIndex = index;
                                else if (header == StringTable.cGtGgej2Uo(43384))
                                    columnIndexes.SignupIndex = index;
                                else if (header == StringTable.cGtGgej2Uo(43400))
                                    columnIndexes.ActivityIndex = index;
                                else if (header == StringTable.cGtGgej2Uo(43420))
                                    columnIndexes.TConv1Index = index;
                                else if (header == StringTable.cGtGgej2Uo(43436))
                                    columnIndexes.TConv2Index = index;
                                else if (header == StringTable.cGtGgej2Uo(43452))
                                    columnIndexes.TConv3Index = index;
                            }
                        }

                        while (csvReader.ReadNextRecord())
                        {
                            string[] strArray = new string[csvReader.FieldCount];
                            csvReader.CopyCurrentRecordTo(strArray);
                            MKeywordDayLandingPageReport landingPageReport = ParseLandingPageReportRow(strArray, columnIndexes);
                            if (landingPageReport == null)
                                continue;
                            pageReportList.Add(landingPageReport);
                        }
                    }
                }

                return pageReportList;
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.BidKeyword.Print.Error(ex);
                return new List<MKeywordDayLandingPageReport>();
            }
        }

        /// <summary>
        /// Parses one landing-page row. Ids and the nineteen counts go through ToLong, the search
        /// word is kept as raw text, and the device code maps 1 to PC, 2 to Mobile and anything
        /// else to UnKnown. Any exception is logged and returns null, so the row is skipped.
        /// </summary>
        private static MKeywordDayLandingPageReport ParseLandingPageReportRow(
  string[] fields,
  LandingPageReportColumnIndexes columnIndexes)
        {
            try
            {
                MKeywordDayLandingPageReport landingPageReport = new MKeywordDayLandingPageReport();
                landingPageReport.AccountId = fields[columnIndexes.AccountIdIndex].ToLong();
                landingPageReport.PlanId = fields[columnIndexes.PlanIdIndex].ToLong();
                landingPageReport.GroupId = fields[columnIndexes.GroupIdIndex].ToLong();
                landingPageReport.KeywordId = fields[columnIndexes.KeywordIdIndex].ToLong();
                landingPageReport.IdeaId = fields[columnIndexes.IdeaIdIndex].ToLong();
                landingPageReport.Searchword = fields[columnIndexes.SearchwordIndex];
                int deviceCode = fields[columnIndexes.DeviceIndex].ToInt();
                switch (deviceCode)
                {
                    case 1:
                        landingPageReport.Device = BidEnum.EDeviceType.PC;
                        break;
                    case 2:
                        landingPageReport.Device = BidEnum.EDeviceType.Mobile;
                        break;
                    default:
                        landingPageReport.Device = BidEnum.EDeviceType.UnKnown;
                        break;
                }

                landingPageReport.ReportDate = fields[columnIndexes.ReportDateIndex].ToDatetime();
                landingPageReport.ClickWx = fields[columnIndexes.ClickWxIndex].ToLong();
                landingPageReport.ClickBtnWx = fields[columnIndexes.ClickBtnWxIndex].ToLong();
                landingPageReport.CopyWx = fields[columnIndexes.CopyWxIndex].ToLong();
                landingPageReport.OpenWx = fields[columnIndexes.OpenWxIndex].ToLong();
                landingPageReport.ScanWx = fields[columnIndexes.ScanWxIndex].ToLong();
                landingPageReport.Submit = fields[columnIndexes.SubmitIndex].ToLong();
                landingPageReport.Phone = fields[columnIndexes.PhoneIndex].ToLong();
                landingPageReport.Download = fields[columnIndexes.DownloadIndex].ToLong();
                landingPageReport.Register = fields[columnIndexes.RegisterIndex].ToLong();
                landingPageReport.Login = fields[columnIndexes.LoginIndex].ToLong();
                landingPageReport.Dialogue = fields[columnIndexes.DialogueIndex].ToLong();
                landingPageReport.Cart = fields[columnIndexes.CartIndex].ToLong();
                landingPageReport.Order = fields[columnIndexes.OrderIndex].ToLong();
                landingPageReport.Payment = fields[columnIndexes.PaymentIndex].ToLong();
                landingPageReport.Signup = fields[columnIndexes.SignupIndex].ToLong();
                landingPageReport.Activity = fields[columnIndexes.ActivityIndex].ToLong();
                landingPageReport.TConv1 = fields[columnIndexes.TConv1Index].ToLong();
                landingPageReport.TConv2 = fields[columnIndexes.TConv2Index].ToLong();
                landingPageReport.TConv3 = fields[columnIndexes.TConv3Index].ToLong();
                return landingPageReport;
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.BidKeyword.Print.Error(StringTable.cGtGgej2Uo(75674), ex);
                return null;
            }
        }
    }
}
