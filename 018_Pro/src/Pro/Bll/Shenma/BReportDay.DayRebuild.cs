/*
 * Rebuilds the stored daily report rows for one sync run, and supplies small predicates that match
 * report rows to a plan, group, keyword, phone, app or idea. RebuildDayReports opens one
 * transaction on the context's connection and deletes the existing day rows in every date range of
 * DateTimeList. It then reads each of up to seven downloaded report files whose path is set and
 * exists, inserting one row per parsed MReportDay. For each file, pending days that got no parsed
 * row receive a zero-valued placeholder row of that file's report type. Success commits and sets
 * ReturnResult to true; a caught exception is logged, sets it to false and rolls back.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.IO;

using Pro.Common;
using Pro.Log;
using Pro.Model;
using Pro.Model.Enum;
using Pro.Model.Shenma;
using Pro.Model.ShenmaReport;

using ICommand = Pro.BidSqlite.ICommand;
namespace Pro.Bll.Shenma
{
    /// <summary>
    /// 神马日报数据的逻辑层
    /// </summary>
    public partial class BReportDay
    {
        private sealed partial class ReportSyncContext
        {
            /// <summary>
            /// 保存日报数据
            /// </summary>
            public void RebuildDayReports()
            {
                // One transaction is begun before the deletes and is committed only once, after
                // the last file is handled, so a failure at any step reaches the single Rollback
                // in the catch.
                DbTransaction transaction = connection.BeginTransaction();
                try
                {
                    DateTime startdate;
                    DateTime enddate;
                    List<SqlWhere> whereList;
                    string startdatestr;
                    string enddatestr;
                    SqlWhere where;
                    ICommand DelCommand;
                    // Each pair is one range, with Key as the start date and Value as the end
                    // date. An empty DateTimeList deletes nothing. The same list is passed to
                    // GetPendingDays below, so the deleted ranges and the placeholder days come
                    // from one source.
                    foreach (KeyValuePair<DateTime, DateTime> item in DateTimeList)
                    {
                        startdate = item.Key;
                        enddate = item.Value;

                        // A fresh condition list is made for each range and holds a single Between
                        // condition on RDateTime, so each delete touches one range only. The
                        // bounds are passed as strings from getStartDatetimeToString and
                        // getEndDatetimeToString, not as DateTime values.
                        whereList = new List<SqlWhere>();

                        //插入前先删除统计对应日期段内的日报表
                        startdatestr = BReportDay.getStartDatetimeToString(startdate);
                        enddatestr = BReportDay.getEndDatetimeToString(enddate); ;
                        where = new SqlWhere();
                        where.ColumnName = EReportDay.RDateTime.ToString();
                        where.Search = SearchSign.Between;
                        where.Value = new string[] { startdatestr, enddatestr };
                        where.Connection = ConnectionSign.And;
                        whereList.Add(where);
                        // The condition has no report-type filter, so rows of every type inside
                        // the range are removed. A type whose file path is empty or missing in
                        // this run is deleted here and not inserted again below.
                        DelCommand = DataAccessLayer.DalRegistry.ShenmaReportDay.GetDeleteCommand(connection, whereList);
                        DataAccessLayer.DalRegistry.ShenmaReportDay.ExecuteNonQuery(DelCommand);
                    }
                    // mReportDay is shared by every callback and placeholder loop below, and each
                    // use overwrites it, so after any block it holds only the last row handled.
                    MReportDay mReportDay;
                    ICommand command;

                    {
                        //解析excel
                        if (!string.IsNullOrEmpty(keywordpath) && File.Exists(keywordpath))
                        {
                            // daysDic is rebuilt from DateTimeList for each file, so rows parsed
                            // from one file never mark a day as filled for another file. Its int
                            // keys are compared with day offsets counted back from CurrentTime in
                            // the callback.
                            Dictionary<int, DateTime> daysDic = BReportDay.GetPendingDays(DateTimeList);
                            // Parsed items arrive one at a time through this callback. Only
                            // MReportDay instances are written, and any other item is ignored.
                            BReportDay.GetKeywordReports(currentUser, keywordpath, aEnCoding, (e) =>
                            {
                                if (e is MReportDay)
                                {
                                    mReportDay = e as MReportDay;
                                    // Each row is inserted as soon as it is parsed, not collected
                                    // first. The callback's own command variable keeps it apart
                                    // from the shared command used by the placeholder loop.
                                    ICommand commanda = DataAccessLayer.DalRegistry.ShenmaReportDay.GetInsertCommand(connection, mReportDay);
                                    DataAccessLayer.DalRegistry.ShenmaReportDay.ExecuteNonQuery(commanda);

                                    // Day offset of the row's date from today, with the time of
                                    // day dropped. With CurrentTime on the 10th and RDateTime on
                                    // the 8th, start is 2. A row dated after CurrentTime gives a
                                    // negative offset, which matches only if GetPendingDays
                                    // produced such a key.
                                    int start = (CurrentTime.Date - mReportDay.RDateTime.Date).Days;
                                    DateTime s;
                                    // Many rows can share one date, so only the first row of a day
                                    // removes its key. Later rows of that day find no key and
                                    // leave the set unchanged.
                                    if (daysDic.TryGetValue(start, out s))
                                    {
                                        daysDic.Remove(start);
                                    }
                                }
                            });
                            // The keys still left are pending days for which the keyword file
                            // produced no row at all, for example a day with no activity.
                            if (daysDic.Count > 0)
                            {
                                foreach (DateTime time in daysDic.Values)
                                {
                                    // Builds one placeholder per missing day with a new uuid,
                                    // KeywordID 0, all five metrics 0, RDateTime at midnight of
                                    // that day and RType Keyword. The stored keyword-type data
                                    // then has a row for every pending day.
                                    mReportDay = new MReportDay();
                                    mReportDay.Accountuuid = currentUser.AccountUuid;
                                    mReportDay.AccountName = currentUser.AccountName;
                                    // The account id is converted through MyConvert.ToLong, while
                                    // the uuid and name are copied from currentUser as they are.
                                    mReportDay.Accountid = MyConvert.ToLong(currentUser.AccountID);

                                    mReportDay.ReportDayuuid = MyTools.NewGuid();
                                    mReportDay.KeywordID = 0;
                                    mReportDay.RClick = 0;
                                    mReportDay.RCost = 0;
                                    mReportDay.RCpc = 0;
                                    mReportDay.RCtr = 0;
                                    mReportDay.RImpression = 0;
                                    mReportDay.RDateTime = time.Date;
                                    mReportDay.RType = (int)ShenmaEnum.ReportItemType.Keyword;
                                    command = DataAccessLayer.DalRegistry.ShenmaReportDay.GetInsertCommand(connection, mReportDay);
                                    DataAccessLayer.DalRegistry.ShenmaReportDay.ExecuteNonQuery(command);
                                }
                            }
                        }
                        //创意
                        if (!string.IsNullOrEmpty(ideapath) && File.Exists(ideapath))
                        {
                            // Same steps as the keyword block, but ReadIdeaReports is given the
                            // Idea type, and placeholders set IdeaID to 0 with RType Idea.
                            Dictionary<int, DateTime> daysDic = BReportDay.GetPendingDays(DateTimeList);
                            BReportDay.ReadIdeaReports(currentUser, ideapath, aEnCoding, (e) =>
                            {
                                if (e is MReportDay)
                                {
                                    mReportDay = e as MReportDay;
                                    ICommand commanda = DataAccessLayer.DalRegistry.ShenmaReportDay.GetInsertCommand(connection, mReportDay);
                                    DataAccessLayer.DalRegistry.ShenmaReportDay.ExecuteNonQuery(commanda);

                                    // Same day-offset rule as for keywords: for example, a row
                                    // dated one day before CurrentTime removes key 1 from this
                                    // file's own daysDic.
                                    int start = (CurrentTime.Date - mReportDay.RDateTime.Date).Days;
                                    DateTime s;
                                    if (daysDic.TryGetValue(start, out s))
                                    {
                                        daysDic.Remove(start);
                                    }
                                }
                            }, ShenmaEnum.ReportItemType.Idea);
                            if (daysDic.Count > 0)
                            {
                                foreach (DateTime time in daysDic.Values)
                                {
                                    mReportDay = new MReportDay();
                                    mReportDay.Accountuuid = currentUser.AccountUuid;
                                    mReportDay.AccountName = currentUser.AccountName;
                                    mReportDay.Accountid = MyConvert.ToLong(currentUser.AccountID);

                                    mReportDay.ReportDayuuid = MyTools.NewGuid();
                                    mReportDay.IdeaID = 0;
                                    mReportDay.RClick = 0;
                                    mReportDay.RCost = 0;
                                    mReportDay.RCpc = 0;
                                    mReportDay.RCtr = 0;
                                    mReportDay.RImpression = 0;
                                    mReportDay.RDateTime = time.Date;
                                    mReportDay.RType = (int)ShenmaEnum.ReportItemType.Idea;
                                    command = DataAccessLayer.DalRegistry.ShenmaReportDay.GetInsertCommand(connection, mReportDay);
                                    DataAccessLayer.DalRegistry.ShenmaReportDay.ExecuteNonQuery(command);
                                }
                            }
                        }
                        //超链
                        if (!string.IsNullOrEmpty(sublinkpath) && File.Exists(sublinkpath))
                        {
                            // Sublink file: same flow, parsed by ReadSublinkReports. Its
                            // placeholders carry SublinkID 0 and RType Sublink.
                            Dictionary<int, DateTime> daysDic = BReportDay.GetPendingDays(DateTimeList);
                            BReportDay.ReadSublinkReports(currentUser, sublinkpath, aEnCoding, (e) =>
                            {
                                if (e is MReportDay)
                                {
                                    mReportDay = e as MReportDay;
                                    ICommand commanda = DataAccessLayer.DalRegistry.ShenmaReportDay.GetInsertCommand(connection, mReportDay);
                                    DataAccessLayer.DalRegistry.ShenmaReportDay.ExecuteNonQuery(commanda);

                                    int start = (CurrentTime.Date - mReportDay.RDateTime.Date).Days;
                                    DateTime s;
                                    if (daysDic.TryGetValue(start, out s))
                                    {
                                        daysDic.Remove(start);
                                    }
                                }
                            });
                            if (daysDic.Count > 0)
                            {
                                foreach (DateTime time in daysDic.Values)
                                {
                                    mReportDay = new MReportDay();
                                    mReportDay.Accountuuid = currentUser.AccountUuid;
                                    mReportDay.AccountName = currentUser.AccountName;
                                    mReportDay.Accountid = MyConvert.ToLong(currentUser.AccountID);

                                    mReportDay.ReportDayuuid = MyTools.NewGuid();
                                    mReportDay.SublinkID = 0;
                                    mReportDay.RClick = 0;
                                    mReportDay.RCost = 0;
                                    mReportDay.RCpc = 0;
                                    mReportDay.RCtr = 0;
                                    mReportDay.RImpression = 0;
                                    mReportDay.RDateTime = time.Date;
                                    mReportDay.RType = (int)ShenmaEnum.ReportItemType.Sublink;
                                    command = DataAccessLayer.DalRegistry.ShenmaReportDay.GetInsertCommand(connection, mReportDay);
                                    DataAccessLayer.DalRegistry.ShenmaReportDay.ExecuteNonQuery(command);
                                }
                            }
                        }
                        //电话
                        if (!string.IsNullOrEmpty(phonepath) && File.Exists(phonepath))
                        {
                            // Phone file: same flow, parsed by ReadPhoneReports. Its placeholders
                            // carry PhoneID 0 and RType Phone.
                            Dictionary<int, DateTime> daysDic = BReportDay.GetPendingDays(DateTimeList);
                            BReportDay.ReadPhoneReports(currentUser, phonepath, aEnCoding, (e) =>
                            {
                                if (e is MReportDay)
                                {
                                    mReportDay = e as MReportDay;
                                    ICommand commanda = DataAccessLayer.DalRegistry.ShenmaReportDay.GetInsertCommand(connection, mReportDay);
                                    DataAccessLayer.DalRegistry.ShenmaReportDay.ExecuteNonQuery(commanda);

                                    int start = (CurrentTime.Date - mReportDay.RDateTime.Date).Days;
                                    DateTime s;
                                    if (daysDic.TryGetValue(start, out s))
                                    {
                                        daysDic.Remove(start);
                                    }
                                }
                            });
                            if (daysDic.Count > 0)
                            {
                                foreach (DateTime time in daysDic.Values)
                                {
                                    mReportDay = new MReportDay();
                                    mReportDay.Accountuuid = currentUser.AccountUuid;
                                    mReportDay.AccountName = currentUser.AccountName;
                                    mReportDay.Accountid = MyConvert.ToLong(currentUser.AccountID);

                                    mReportDay.ReportDayuuid = MyTools.NewGuid();
                                    mReportDay.PhoneID = 0;
                                    mReportDay.RClick = 0;
                                    mReportDay.RCost = 0;
                                    mReportDay.RCpc = 0;
                                    mReportDay.RCtr = 0;
                                    mReportDay.RImpression = 0;
                                    mReportDay.RDateTime = time.Date;
                                    mReportDay.RType = (int)ShenmaEnum.ReportItemType.Phone;
                                    command = DataAccessLayer.DalRegistry.ShenmaReportDay.GetInsertCommand(connection, mReportDay);
                                    DataAccessLayer.DalRegistry.ShenmaReportDay.ExecuteNonQuery(command);
                                }
                            }
                        }
                        //应用推广
                        if (!string.IsNullOrEmpty(apppath) && File.Exists(apppath))
                        {
                            // App file: same flow, parsed by ReadAppReports. Its placeholders
                            // carry APPID 0 and RType App.
                            Dictionary<int, DateTime> daysDic = BReportDay.GetPendingDays(DateTimeList);
                            BReportDay.ReadAppReports(currentUser, apppath, aEnCoding, (e) =>
                            {
                                if (e is MReportDay)
                                {
                                    mReportDay = e as MReportDay;
                                    ICommand commanda = DataAccessLayer.DalRegistry.ShenmaReportDay.GetInsertCommand(connection, mReportDay);
                                    DataAccessLayer.DalRegistry.ShenmaReportDay.ExecuteNonQuery(commanda);

                                    int start = (CurrentTime.Date - mReportDay.RDateTime.Date).Days;
                                    DateTime s;
                                    if (daysDic.TryGetValue(start, out s))
                                    {
                                        daysDic.Remove(start);
                                    }
                                }
                            });
                            if (daysDic.Count > 0)
                            {
                                foreach (DateTime time in daysDic.Values)
                                {
                                    mReportDay = new MReportDay();
                                    mReportDay.Accountuuid = currentUser.AccountUuid;
                                    mReportDay.AccountName = currentUser.AccountName;
                                    mReportDay.Accountid = MyConvert.ToLong(currentUser.AccountID);

                                    mReportDay.ReportDayuuid = MyTools.NewGuid();
                                    mReportDay.APPID = 0;
                                    mReportDay.RClick = 0;
                                    mReportDay.RCost = 0;
                                    mReportDay.RCpc = 0;
                                    mReportDay.RCtr = 0;
                                    mReportDay.RImpression = 0;
                                    mReportDay.RDateTime = time.Date;
                                    mReportDay.RType = (int)ShenmaEnum.ReportItemType.App;
                                    command = DataAccessLayer.DalRegistry.ShenmaReportDay.GetInsertCommand(connection, mReportDay);
                                    DataAccessLayer.DalRegistry.ShenmaReportDay.ExecuteNonQuery(command);
                                }
                            }
                        }
                        //移动落地页
                        if (!string.IsNullOrEmpty(advAppPath) && File.Exists(advAppPath))
                        {
                            Dictionary<int, DateTime> daysDic = BReportDay.GetPendingDays(DateTimeList);
                            // The AdvanceApp file is also parsed by ReadIdeaReports, and only the
                            // type argument differs from the idea block. Its placeholders set
                            // AdvanceAppId 0 and RType AdvanceApp.
                            BReportDay.ReadIdeaReports(currentUser, advAppPath, aEnCoding, (e) =>
                            {
                                if (e is MReportDay)
                                {
                                    mReportDay = e as MReportDay;
                                    ICommand commanda = DataAccessLayer.DalRegistry.ShenmaReportDay.GetInsertCommand(connection, mReportDay);
                                    DataAccessLayer.DalRegistry.ShenmaReportDay.ExecuteNonQuery(commanda);

                                    int start = (CurrentTime.Date - mReportDay.RDateTime.Date).Days;
                                    DateTime s;
                                    if (daysDic.TryGetValue(start, out s))
                                    {
                                        daysDic.Remove(start);
                                    }
                                }
                            }, ShenmaEnum.ReportItemType.AdvanceApp);
                            if (daysDic.Count > 0)
                            {
                                foreach (DateTime time in daysDic.Values)
                                {
                                    mReportDay = new MReportDay();
                                    mReportDay.Accountuuid = currentUser.AccountUuid;
                                    mReportDay.AccountName = currentUser.AccountName;
                                    mReportDay.Accountid = MyConvert.ToLong(currentUser.AccountID);

                                    mReportDay.ReportDayuuid = MyTools.NewGuid();
                                    mReportDay.AdvanceAppId = 0;
                                    mReportDay.RClick = 0;
                                    mReportDay.RCost = 0;
                                    mReportDay.RCpc = 0;
                                    mReportDay.RCtr = 0;
                                    mReportDay.RImpression = 0;
                                    mReportDay.RDateTime = time.Date;
                                    mReportDay.RType = (int)ShenmaEnum.ReportItemType.AdvanceApp;
                                    command = DataAccessLayer.DalRegistry.ShenmaReportDay.GetInsertCommand(connection, mReportDay);
                                    DataAccessLayer.DalRegistry.ShenmaReportDay.ExecuteNonQuery(command);
                                }
                            }
                        }
                        //移动端失量图
                        if (!string.IsNullOrEmpty(advCssPath) && File.Exists(advCssPath))
                        {
                            Dictionary<int, DateTime> daysDic = BReportDay.GetPendingDays(DateTimeList);
                            // The AdvanceCss file goes through ReadIdeaReports as well, with the
                            // AdvanceCss type. Its placeholders set AdvanceCssId 0 and RType
                            // AdvanceCss.
                            BReportDay.ReadIdeaReports(currentUser, advCssPath, aEnCoding, (e) =>
                            {
                                if (e is MReportDay)
                                {
                                    mReportDay = e as MReportDay;
                                    ICommand commanda = DataAccessLayer.DalRegistry.ShenmaReportDay.GetInsertCommand(connection, mReportDay);
                                    DataAccessLayer.DalRegistry.ShenmaReportDay.ExecuteNonQuery(commanda);

                                    int start = (CurrentTime.Date - mReportDay.RDateTime.Date).Days;
                                    DateTime s;
                                    if (daysDic.TryGetValue(start, out s))
                                    {
                                        daysDic.Remove(start);
                                    }
                                }
                            }, ShenmaEnum.ReportItemType.AdvanceCss);
                            // As in every block, placeholders are written only after the whole
                            // file has been read, because a day counts as missing only once no row
                            // for it has come in.
                            if (daysDic.Count > 0)
                            {
                                foreach (DateTime time in daysDic.Values)
                                {
                                    mReportDay = new MReportDay();
                                    mReportDay.Accountuuid = currentUser.AccountUuid;
                                    mReportDay.AccountName = currentUser.AccountName;
                                    mReportDay.Accountid = MyConvert.ToLong(currentUser.AccountID);

                                    mReportDay.ReportDayuuid = MyTools.NewGuid();
                                    mReportDay.AdvanceCssId = 0;
                                    mReportDay.RClick = 0;
                                    mReportDay.RCost = 0;
                                    mReportDay.RCpc = 0;
                                    mReportDay.RCtr = 0;
                                    mReportDay.RImpression = 0;
                                    mReportDay.RDateTime = time.Date;
                                    mReportDay.RType = (int)ShenmaEnum.ReportItemType.AdvanceCss;
                                    command = DataAccessLayer.DalRegistry.ShenmaReportDay.GetInsertCommand(connection, mReportDay);
                                    DataAccessLayer.DalRegistry.ShenmaReportDay.ExecuteNonQuery(command);
                                }
                            }
                        }

                        //提交事务
                        transaction.Commit();
                        // Set only after Commit returns. If Commit itself throws, control goes to
                        // the catch, and ReturnResult ends up false.
                        ReturnResult = true;
                    }
                }
                catch (Exception ex)
                {
                    // ReturnResult is the only outcome the caller sees. The exception is logged
                    // here and not rethrown.
                    ReturnResult = false;
                    MyLog.Bll.Print.Error("保存日报发生错误！", ex);
                    // Rollback runs after the error is logged, so the log entry is written even if
                    // Rollback throws in turn.
                    transaction.Rollback();
                }
            }
        }

        /// <summary>
        /// Holds one plan so that MatchesPlan can be passed as a bool-returning test over
        /// MyReportall items. This form matches Predicate&lt;MyReportall&gt;, as taken by
        /// List.FindAll.
        /// </summary>
        private sealed class PlanFilter
        {
            /// <summary>
            /// Must be set before MatchesPlan is called. At run time it must hold an MPlan, because
            /// the method casts it to reach PlanId.
            /// </summary>
            public VPlan plan;

            public bool MatchesPlan(MyReportall e)
            {
                // A row with PlanID 0 never matches, even when the plan's own PlanId is 0. A row
                // with PlanID 15 matches only a plan whose PlanId is 15.
                return e.PlanID != 0 && e.PlanID == ((MPlan)plan).PlanId;
            }
        }

        /// <summary>
        /// Same pattern as PlanFilter, for a single group.
        /// </summary>
        private sealed class GroupFilter
        {
            /// <summary>
            /// Must be set before use and must hold an MGroup at run time, because MatchesGroup
            /// casts it.
            /// </summary>
            public VGroup group;

            public bool MatchesGroup(MyReportall e)
            {
                // A GroupID of 0 on the row always yields false. Otherwise the row matches when it
                // equals the group's GroupID.
                return e.GroupID != 0 && e.GroupID == ((MGroup)group).GroupID;
            }
        }

        /// <summary>
        /// Same pattern for a single keyword.
        /// </summary>
        private sealed class KeywordFilter
        {
            /// <summary>
            /// Must hold an MKeyWord at run time, because MatchesKeyword casts it to read
            /// KeyWordID.
            /// </summary>
            public VKeyWord keyword;

            public bool MatchesKeyword(MyReportall e)
            {
                // Rows with KeywordID 0, which includes the keyword placeholders written by
                // RebuildDayReports, never match any keyword.
                return e.KeywordID != 0 && e.KeywordID == ((MKeyWord)keyword).KeyWordID;
            }
        }

        /// <summary>
        /// Same pattern for a single phone item.
        /// </summary>
        private sealed class PhoneFilter
        {
            /// <summary>
            /// Must hold an MPhone at run time, because MatchesPhone casts it.
            /// </summary>
            public VPhone Phone;

            public bool MatchesPhone(MyReportall e)
            {
                // Rows with PhoneID 0, such as the phone placeholders above, are excluded. Others
                // match on equal PhoneID.
                return e.PhoneID != 0 && e.PhoneID == ((MPhone)Phone).PhoneID;
            }
        }

        /// <summary>
        /// Same pattern for a single app item.
        /// </summary>
        private sealed class AppFilter
        {
            /// <summary>
            /// Must hold an MAPP at run time, because MatchesApp casts it to read APPID.
            /// </summary>
            public VAPP APP;

            public bool MatchesApp(MyReportall e)
            {
                // Rows with APPID 0, such as the app placeholders above, are excluded. Others
                // match on equal APPID.
                return e.APPID != 0 && e.APPID == ((MAPP)APP).APPID;
            }
        }

        /// <summary>
        /// Same pattern for a single idea.
        /// </summary>
        private sealed class IdeaFilter
        {
            /// <summary>
            /// Must hold an MIdea at run time, because MatchesIdea casts it to read IdeaID.
            /// </summary>
            public VIdea idea;

            public bool MatchesIdea(MyReportall e)
            {
                // Rows with IdeaID 0, such as the idea placeholders above, never match. Others
                // match on equal IdeaID.
                return e.IdeaID != 0 && e.IdeaID == ((MIdea)idea).IdeaID;
            }
        }

        private sealed partial class SublinkFilter
        {
            /// <summary>
            /// Sublink that report rows are compared against, stored in the same way as the single
            /// field of each filter above.
            /// </summary>
            public VSublink sublink;
        }
    }
}
