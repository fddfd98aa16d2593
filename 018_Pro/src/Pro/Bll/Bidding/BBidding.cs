using System;
using System.Collections.Generic;
using System.Linq;
using Pro.Common;
using Pro.Model;
using Pro.Model.Bidding;
using static Pro.Bll.Bidding.BiddingStore;

namespace Pro.Bll.Bidding
{
    /// <summary>
    /// The keywords under bidding of a bidding database, each with its rule.
    /// </summary>
    public class BBidding
    {
        /// <summary>The uuids of all bidding rows of the database.</summary>
        public List<string> GetListbiddinguuid(DBKey key)
        {
            return BiddingStore.Bidding(key).GetKeys(null, null);
        }

        private static List<MBidding> WithRules(DBKey key, List<MBidding> list)
        {
            if (list.Count == 0) return list;
            Dictionary<string, MBiddingRules> rules = Rules(key).GetByKeys(list.Select(b => b.Biddinguuid)).ToDictionary(r => r.Biddinguuid);
            foreach (MBidding b in list)
            {
                MBiddingRules rule;
                if (b.Biddinguuid != null && rules.TryGetValue(b.Biddinguuid, out rule)) b.Rule = rule;
            }
            return list;
        }

        public static MBidding GetMBidding(DBKey key, string biddinguuid)
        {
            return WithRules(key, BiddingStore.Bidding(key).GetByKeys(new[] { biddinguuid })).FirstOrDefault();
        }

        public static List<MBidding> GetList(DBKey key, List<SqlWhere> wheres, List<SqlSort> sorts = null, Pro.BidSqlite.SqlGroup group = null, Pro.BidSqlite.SqlLimit limit = null, params EBidding[] columns)
        {
            return WithRules(key, BiddingStore.Bidding(key).GetList(wheres, sorts, columns == null ? null : columns.Select(c => c.ToString()).ToArray()));
        }

        public static List<MBidding> GetList(DBKey key, IEnumerable<long> keywordIds)
        {
            return GetMBiddingByKeywordIds(key, keywordIds);
        }

        public static List<MBidding> GetList(DBKey key, IEnumerable<string> keywordIds)
        {
            return GetMBiddingByKeywordIds(key, keywordIds);
        }

        public static List<MBidding> GetMBiddingByKeywordIds(DBKey key, System.Collections.IEnumerable keywordIds)
        {
            List<long> ids = Ids(keywordIds);
            if (ids.Count == 0) return new List<MBidding>();
            return WithRules(key, BiddingStore.Bidding(key).GetList(new List<SqlWhere> { In(EBidding.KeywordId.ToString(), ids) }, null));
        }

        /// <summary>
        /// The bidding rows of the keywords without their rules.
        /// </summary>
        public static List<MBidding> GetListSimple(DBKey key, System.Collections.IEnumerable keywordIds)
        {
            List<long> ids = Ids(keywordIds);
            if (ids.Count == 0) return new List<MBidding>();
            return BiddingStore.Bidding(key).GetList(new List<SqlWhere> { In(EBidding.KeywordId.ToString(), ids) }, null);
        }

        /// <summary>
        /// The bidding rows of the keywords with their rule and folder, as the grid shows them.
        /// </summary>
        public static List<MBiddingAll> GetMBiddingAllByKeywordIds(DBKey key, System.Collections.IEnumerable keywordIds)
        {
            List<MBidding> list = GetMBiddingByKeywordIds(key, keywordIds);
            Dictionary<long, MFolderRelation> relations = FolderRelation(key).GetByKeys(list.Select(b => b.KeywordId.ToString())).ToDictionary(r => r.keywordid);
            Dictionary<string, MFolder> folders = Folder(key).GetList(null, null).ToDictionary(f => f.Folderuuid);
            List<MBiddingAll> result = new List<MBiddingAll>();
            foreach (MBidding b in list)
            {
                MBiddingAll all = new MBiddingAll();
                foreach (System.Reflection.PropertyInfo p in typeof(MBiddingAll).GetProperties())
                {
                    System.Reflection.PropertyInfo source = typeof(MBidding).GetProperty(p.Name);
                    if (source != null && p.PropertyType == source.PropertyType) p.SetValue(all, source.GetValue(b, null), null);
                }
                if (b.Rule != null)
                {
                    all.Type = b.Rule.Type;
                    all.MinBid = b.Rule.MinBid;
                    all.MaxBid = b.Rule.MaxBid;
                    all.AdRankBegin = b.Rule.AdRankBegin;
                    all.AdRankEnd = b.Rule.AdRankEnd;
                    all.BRRegion = b.Rule.Region;
                }
                MFolderRelation relation;
                MFolder folder;
                if (relations.TryGetValue(b.KeywordId, out relation) && relation.Folderuuid != null && folders.TryGetValue(relation.Folderuuid, out folder))
                {
                    all.Folderuuid = folder.Folderuuid;
                    all.FolderName = folder.Name;
                }
                result.Add(all);
            }
            return result;
        }

        /// <summary>
        /// The keyword ids (as text) of the bidding rows the conditions select.
        /// </summary>
        public static List<string> GetKeywordIds(DBKey key, List<SqlWhere> wheres, List<SqlSort> sorts = null)
        {
            return BiddingStore.Bidding(key).GetList(wheres, sorts, EBidding.KeywordId.ToString()).Select(b => b.KeywordId.ToString()).ToList();
        }

        /// <summary>
        /// The keyword ids of the bidding rows, handed to the display callback in batches of 500:
        /// Start with the first batch, Back with each later one, End with the last.
        /// </summary>
        public static void GetKeywordIds(DBKey key, List<SqlWhere> wheres, List<SqlSort> sorts, Action<Pro.Common.CommonHandler.CallBackEventArgs, List<string>> display)
        {
            Deliver(GetKeywordIds(key, wheres, sorts), display);
        }

        public static void Deliver(List<string> ids, Action<Pro.Common.CommonHandler.CallBackEventArgs, List<string>> display)
        {
            if (display == null) return;
            Pro.Common.CommonHandler.CallBackEventArgs e = new Pro.Common.CommonHandler.CallBackEventArgs();
            const int size = 500;
            int batches = Math.Max(1, (ids.Count + size - 1) / size);
            for (int i = 0; i < batches; i++)
            {
                List<string> part = ids.Skip(i * size).Take(size).ToList();
                e.AllListId.AddRange(part);
                e.LoadState = i == batches - 1 ? Pro.Common.CommonHandler.CallBackEnumState.End : (i == 0 ? Pro.Common.CommonHandler.CallBackEnumState.Start : Pro.Common.CommonHandler.CallBackEnumState.Back);
                if (batches == 1)
                {
                    e.LoadState = Pro.Common.CommonHandler.CallBackEnumState.Start;
                    display(e, part);
                    e.LoadState = Pro.Common.CommonHandler.CallBackEnumState.End;
                    display(e, new List<string>());
                    return;
                }
                display(e, part);
            }
        }

        public static int GetKeywordBiddingCount(DBKey key, System.Collections.IEnumerable keywordIds = null)
        {
            List<long> ids = Ids(keywordIds);
            return BiddingStore.Bidding(key).Count(keywordIds == null ? null : new List<SqlWhere> { In(EBidding.KeywordId.ToString(), ids) });
        }

        public static int GetKeywordBiddingCountByWhere(DBKey key, List<SqlWhere> wheres)
        {
            return BiddingStore.Bidding(key).Count(wheres);
        }

        /// <summary>
        /// Adds the bidding rows with their rules.
        /// </summary>
        public static int Insert(DBKey key, List<MBidding> list)
        {
            foreach (MBidding b in list.Where(b => string.IsNullOrEmpty(b.Biddinguuid))) b.Biddinguuid = MyTools.NewGuid();
            foreach (MBidding b in list.Where(b => b.CreateTime == default(DateTime))) b.CreateTime = DateTime.Now;
            // A new rule the editors mark to run at once is stored waiting and gets its first round now.
            foreach (MBidding b in list.Where(b => b.IsRunAtOnce)) b.BiddingStatus = EBiddingStatus.Wait;
            int n = BiddingStore.Bidding(key).Insert(list);
            SaveRules(key, list);
            foreach (MBidding b in list.Where(b => b.IsRunAtOnce)) BTask.AddTask(key, b, DateTime.Now);
            return n;
        }

        public static int Update(DBKey key, List<MBidding> list)
        {
            foreach (MBidding b in list) b.UpdateTime = DateTime.Now;
            int n = BiddingStore.Bidding(key).Update(list);
            SaveRules(key, list);
            return n;
        }

        private static void SaveRules(DBKey key, List<MBidding> list)
        {
            List<MBiddingRules> rules = list.Where(b => b.Rule != null).Select(b => { b.Rule.Biddinguuid = b.Biddinguuid; return b.Rule; }).ToList();
            if (rules.Count > 0) Rules(key).Insert(rules);
        }

        /// <summary>
        /// Writes what the price and match-type editors changed to the bidding rows of each keyword: the editors name a
        /// row by its keyword id (SetKeywordId) and raise the Is* flag of each value they set; a new price carries its
        /// mobile price. Each value is written with its copies under the grids' column names, a price with its change.
        /// </summary>
        public static int UpdatePrice(DBKey key, List<MBidding> list)
        {
            var table = BiddingStore.Bidding(key);
            int n = 0;
            foreach (MBidding b in list)
            {
                List<SqlWhere> row = new List<SqlWhere> { Is(EBidding.KeywordId.ToString(), b.KeywordId) };
                var values = new Dictionary<string, object>();
                if (b.IsCurrentPrice) values["CurrentPrice"] = values["CurrentBidingPrice"] = values["onlinePrice"] = b.CurrentPrice;
                if (b.IsCurrentPrice || b.IsMobilePrice) values["MobilePrice"] = values["mobileOnlinePrice"] = b.MobilePrice;
                if (b.IsKeywordStatus) values["KeywordStatus"] = values["WordStatus"] = values["OnlineStatus"] = b.KeywordStatus;
                if (b.IsMatchType) values["MatchType"] = b.MatchType;
                if (b.IsCurrentPostion) values["CurrentPostion"] = (int)b.CurrentPostion;
                if (b.IsCurrentRank) values["CurrentRank"] = b.CurrentRank;
                int changed = 0;
                foreach (KeyValuePair<string, object> v in values) changed = Math.Max(changed, table.UpdateColumn(v.Key, v.Value, row));
                if (b.IsCurrentPrice || b.IsMobilePrice || b.IsCurrentPostion || b.IsCurrentRank) table.Update(table.GetList(row, null), "pricechangevalue", "mobilepricechangevalue", "PcPriceChange", "PostionChange");
                n += changed;
            }
            return n;
        }

        /// <summary>
        /// The bidding rows of one ad account (the desktop's account list drops them with the account).
        /// </summary>
        public static List<MBidding> GetBiddingsByAccountid(DBKey key, string accountId)
        {
            return BiddingStore.Bidding(key).GetList(new List<SqlWhere> { Is(EBidding.AccountId.ToString(), MyConvert.ToLong(accountId)) }, null);
        }

        /// <summary>
        /// How many keywords of the ad account are under bidding.
        /// </summary>
        public static int GetBiddingCountByAccountid(DBKey key, string accountId)
        {
            return BiddingStore.Bidding(key).Count(new List<SqlWhere> { Is(EBidding.AccountId.ToString(), MyConvert.ToLong(accountId)) });
        }

        public static int Delete(DBKey key, List<MBidding> list)
        {
            List<string> uuids = list.Select(b => b.Biddinguuid).ToList();
            Rules(key).DeleteByKeys(uuids);
            return BiddingStore.Bidding(key).DeleteByKeys(uuids);
        }

        /// <summary>
        /// Starts the rows (the page names its once and its loop way): each keeps the way it was
        /// saved with and is set to wait for its next round, its waiting rounds dropped first (a row whose
        /// round is running gets its next one from that round's end).
        /// </summary>
        public static int BiddingStart(DBKey key, List<MBidding> list, EBiddingWays onceWay, EBiddingWays scheduleWay)
        {
            foreach (MBidding b in list)
            {
                b.BiddingPause = EBiddingPause.Open;
                b.BiddingStatus = EBiddingStatus.Wait;
                b.UpdateTime = DateTime.Now;
            }
            int n = BiddingStore.Bidding(key).Update(list, EBidding.BiddingPause.ToString(), EBidding.PauseData.ToString(), EBidding.pause.ToString(), EBidding.BiddingStatus.ToString(), EBidding.BaiduBidStatus.ToString(), "UpdateTime");
            // Under the lock that takes a waiting round to running, so a round taken meanwhile counts as running.
            lock (BTask.NextLock)
            {
                Task(key).Delete(new List<SqlWhere> { In("Biddinguuid", list.Select(b => b.Biddinguuid).ToArray()), Is("Status", BTask.Waiting) });
                List<string> running = BTask.GetRunningTasks(key);
                foreach (MBidding b in list.Where(b => !running.Contains(b.Biddinguuid))) BTask.AddTask(key, b, DateTime.Now);
            }
            return n;
        }

        /// <summary>
        /// The same with the two ways as one pair { once way, schedule way } (the Sogou page's form).
        /// </summary>
        public static int BiddingStart(DBKey key, List<MBidding> list, EBiddingWays[] ways)
        {
            return BiddingStart(key, list, ways[0], ways[1]);
        }

        public static int BiddingPause(DBKey key, List<MBidding> list)
        {
            return BiddingPause(key, list.Select(b => b.Biddinguuid).ToArray()) ? list.Count : 0;
        }

        /// <summary>
        /// Pauses the rows and drops their waiting rounds (a running round ends and queues no next one).
        /// </summary>
        public static bool BiddingPause(DBKey key, string[] biddinguuids)
        {
            List<MBidding> rows = BiddingStore.Bidding(key).GetByKeys(biddinguuids);
            foreach (MBidding b in rows)
            {
                b.BiddingPause = EBiddingPause.Pause;
                b.BiddingStatus = EBiddingStatus.Pause;
            }
            BiddingStore.Bidding(key).Update(rows, EBidding.BiddingPause.ToString(), EBidding.PauseData.ToString(), EBidding.pause.ToString(), EBidding.BiddingStatus.ToString(), EBidding.BaiduBidStatus.ToString());
            Task(key).Delete(new List<SqlWhere> { In("Biddinguuid", biddinguuids), Is("Status", BTask.Waiting) });
            return true;
        }

        /// <summary>
        /// The rows of the uuids that are not paused, paused now, their waiting and running rounds dropped (at start-up
        /// nothing may still be marked as running; the finished rounds stay, with their log lines).
        /// </summary>
        public static List<MBidding> BiddingIniPause(DBKey key, string[] biddinguuids)
        {
            List<MBidding> rows = BiddingStore.Bidding(key).GetByKeys(biddinguuids).Where(b => b.BiddingPause != EBiddingPause.Pause).ToList();
            BiddingPause(key, rows.Select(b => b.Biddinguuid).ToArray());
            Task(key).Delete(new List<SqlWhere> { In("Biddinguuid", biddinguuids), In("Status", new[] { BTask.Waiting, BTask.Running }) });
            return rows;
        }

        public static EBiddingPause GetIsPause(DBKey key, string biddinguuid)
        {
            MBidding b = BiddingStore.Bidding(key).GetByKeys(new[] { biddinguuid }).FirstOrDefault();
            return b == null ? EBiddingPause.Pause : b.BiddingPause;
        }

        /// <summary>
        /// The keyword texts of the keyword ids.
        /// </summary>
        public static List<string> GetKeywords(DBKey key, System.Collections.IEnumerable keywordIds)
        {
            return GetListSimple(key, keywordIds).Select(b => b.Keyword).ToList();
        }

        /// <summary>
        /// The keyword ids of the given ones grouped by their account.
        /// </summary>
        public static Dictionary<long, List<string>> GetMAccountAndKeywordIds(DBKey key, System.Collections.IEnumerable keywordIds)
        {
            return GetListSimple(key, keywordIds).GroupBy(b => b.AccountId).ToDictionary(g => g.Key, g => g.Select(b => b.KeywordId.ToString()).ToList());
        }
    }
}
