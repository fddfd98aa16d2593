using System;
using System.Collections.Generic;
using System.Linq;
using Pro.API.Shenma;
using Pro.Bll.Bidding;
using Pro.Bll.Shenma;
using Pro.Common;
using Pro.Model;
using Pro.Model.Bidding;
using Pro.Model.Enum;
using Pro.Model.Shenma;
using static Pro.Model.Enum.BaseEnum;

namespace Pro.Bll.ImportExport.Bidding
{
    /// <summary>
    /// Imports a file of keywords to bid: each row names an account, a keyword id (or the plan,
    /// group and keyword), the price limits and the target rank; the keyword gets a bidding rule
    /// and, with a folder column, a place in that bidding folder.
    /// Columns: 账户, 关键词ID, 推广计划名称, 推广单元名称, 关键词, 最低出价, 最高出价, 目标排名(起), 目标排名(止), 文件夹.
    /// </summary>
    public class ImportBidOperat : ImportOperatBase
    {
        private readonly ImportType importType;
        private readonly DataType dataType;
        private readonly Dictionary<string, long> accounts;

        public ImportBidOperat(string filePath, DBType sourceType, string sourceName, DBType targetType, ImportType importType, DataType dataType, DBKey key, Dictionary<string, long> accounts)
            : base(filePath, key)
        {
            this.importType = importType;
            this.dataType = dataType;
            this.accounts = accounts ?? new Dictionary<string, long>();
            AddBidFolder = new List<MFolder>();
        }

        /// <summary>The same import for the bidder of a network given by its number.</summary>
        public ImportBidOperat(string filePath, DBType sourceType, int network, DBType targetType, ImportType importType, DataType dataType, DBKey key, Dictionary<string, long> accounts)
            : this(filePath, sourceType, network.ToString(), targetType, importType, dataType, key, accounts)
        {
        }

        /// <summary>The bidding folders the import made.</summary>
        public List<MFolder> AddBidFolder { get; private set; }

        protected override string ImportRow(List<string> row)
        {
            string accountName = Cell(row, "账户", "账户名称");
            long accountId;
            if (!accounts.TryGetValue(accountName, out accountId))
            {
                if (accounts.Count == 1 && accountName.Length == 0) accountId = accounts.Values.First();
                else return "失败：账户不存在";
            }
            DBKey accountKey = new DBKey { Type = DBType.Shenma, Key = accountId.ToString() };
            // The Sogou page's import looks its keywords up in the account's Sogou keyword store.
            bool sogou = BiddingStore.BiddingKey(Key).Type == DBType.SogouBidding;
            VKeyWord keyword = null;
            long keywordId;
            if (long.TryParse(Cell(row, "关键词ID", "关键词id"), out keywordId))
                keyword = sogou ? SogouKeyword(accountId, k => true, keywordId.ToString()) : BKeyWord.GetBiddingList(accountKey, new List<string> { keywordId.ToString() }).FirstOrDefault();
            if (keyword == null)
            {
                string plan = Cell(row, "推广计划名称", "推广计划"), group = Cell(row, "推广单元名称", "推广单元"), word = Cell(row, "关键词");
                VPlan p = sogou ? null : BPlan.GetList(accountKey, null).FirstOrDefault(x => x.PlanName == plan);
                VGroup g = p == null ? null : BGroup.GetList(accountKey, null).FirstOrDefault(x => x.Planuuid == p.Planuuid && x.GroupName == group);
                keyword = sogou ? SogouKeyword(accountId, k => k.VPlanName == plan && k.VGroupName == group && k.KeyWord == word)
                    : g == null ? null : BKeyWord.GetList(accountKey, null).FirstOrDefault(x => x.Groupuuid == g.Groupuuid && x.KeyWord == word);
                // Found by name, the Shenma keyword is read again as the lookup by id gives it: with its plan's and group's names and its plan's rate.
                if (!sogou && keyword != null && keyword.KeyWordID > 0) keyword = BKeyWord.GetBiddingList(accountKey, new List<string> { keyword.KeyWordID.ToString() }).First();
            }
            if (keyword == null || keyword.KeyWordID <= 0) return "失败：关键词不存在或未上传";

            double min, max;
            int begin, end;
            if (!double.TryParse(Cell(row, "最低出价"), out min) || !double.TryParse(Cell(row, "最高出价"), out max) || min <= 0 || max < min)
                return "失败：出价范围不正确";
            if (!int.TryParse(Cell(row, "目标排名(起)", "目标排名起", "目标排名"), out begin)) begin = 1;
            if (!int.TryParse(Cell(row, "目标排名(止)", "目标排名止"), out end)) end = begin;
            if (begin < 1 || end < begin) return "失败：目标排名不正确";

            MBidding held = BBidding.GetList(Key, new[] { keyword.KeyWordID }).FirstOrDefault();
            if (held != null && importType == ImportType.OnlyAdd) return "失败：关键词已在调价中";
            if (held == null && importType == ImportType.OnlyEdit) return "失败：关键词未调价";
            MBidding bidding = held ?? new MBidding { Biddinguuid = MyTools.NewGuid(), CreateTime = DateTime.Now, BiddingPause = EBiddingPause.Pause, BiddingStatus = EBiddingStatus.Pause, Ways = EBiddingWays.Once };
            bidding.KeywordId = keyword.KeyWordID;
            bidding.AccountId = accountId;
            bidding.Keyword = keyword.KeyWord;
            bidding.CampaignId = keyword.PlanID;
            bidding.AdGroupId = keyword.GroupID;
            bidding.UpdateTime = DateTime.Now;
            if (held == null)
            {
                bidding.InitPrice = keyword.Price;
                bidding.CurrentPrice = keyword.Price;
                // A new rule takes from the keyword what the page's PC rule editor gives a new rule: its price, the names, match type, state,
                // quality and url, the plan's mobile rate (Shenma's editor counts a rate of 0 as 1) and the mobile bid it gives.
                bidding.Campaign = keyword.VPlanName;
                bidding.AdGroupName = keyword.VGroupName;
                bidding.MatchType = (int)keyword.MatchTypeBackup;
                bidding.KeywordStatus = (int)keyword.OnlineStatus;
                bidding.KeywordPause = ((int)keyword.PauseBackup).ToBool();
                bidding.QualityScope = keyword.Quality.ToInt();
                bidding.MobileQuality = keyword.MobileQuality;
                bidding.Visiturl = keyword.Url;
                bidding.PriceRatio = MyConvert.ToDouble(keyword.VPriceRatio);
                if (bidding.PriceRatio == 0 && !sogou) bidding.PriceRatio = 1;
                bidding.MobilePrice = bidding.InitMobilePrice = Math.Round(keyword.Price * bidding.PriceRatio, 2, MidpointRounding.AwayFromZero);
            }
            // An edited rule keeps its prices and rule (interval, type, region...) and takes the file's price limits and target ranks;
            // a new one gets the region the page's rule editor gives a new rule.
            bidding.Rule = held != null && held.Rule != null ? held.Rule
                : new MBiddingRules { Biddinguuid = bidding.Biddinguuid, Rulesuuid = MyTools.NewGuid(), CreateTime = DateTime.Now, Region = DefaultRegion(sogou, accountId, keyword.PlanID) };
            bidding.Rule.MinBid = min;
            bidding.Rule.MaxBid = max;
            bidding.Rule.AdRankBegin = begin;
            bidding.Rule.AdRankEnd = end;
            bidding.Rule.UpdateTime = DateTime.Now;
            if (held == null) BBidding.Insert(Key, new List<MBidding> { bidding });
            else BBidding.Update(Key, new List<MBidding> { bidding });

            string folder = Cell(row, "文件夹", "调价文件夹");
            if (dataType == DataType.BiddingFolder && folder.Length > 0)
            {
                string folderuuid = BFolder.GetFolderuuid(Key, folder);
                if (string.IsNullOrEmpty(folderuuid))
                {
                    MFolder f = new MFolder { Folderuuid = MyTools.NewGuid(), Name = folder, Accountid = accountId, IsNewFolder = true, CreateTime = DateTime.Now, UpdateTime = DateTime.Now };
                    BFolder.Insert(Key, f);
                    AddBidFolder.Add(f);
                    folderuuid = f.Folderuuid;
                }
                BFolderRelation.Delete(Key, new[] { keyword.KeyWordID });
                BFolderRelation.Insert(Key, new List<MFolderRelation> { new MFolderRelation { Folderuuid = folderuuid, keywordid = keyword.KeyWordID } });
            }
            return Success;
        }

        /// <summary>
        /// The region the page's rule editor gives a new rule (the plan's default): the plan's first region, else the
        /// account's, else 1000. Shenma's are names (the city after a province's dash, else the province's first city),
        /// Sogou's codes (1: all regions).
        /// </summary>
        private static string DefaultRegion(bool sogou, long accountId, long planId)
        {
            string region;
            if (sogou)
            {
                DBKey key = new DBKey { Type = DBType.Account, Key = accountId.ToString() };
                var plan = Sogou.BPlan.GetListByPlanId(key, new[] { planId.ToString() }).FirstOrDefault();
                var account = Sogou.BAccount.GetMAccount(key);
                string regions = plan != null && !string.IsNullOrEmpty(plan.Regions) && plan.Regions != "[]" ? plan.Regions : account == null ? null : account.Regions;
                region = (regions ?? string.Empty).Trim('[', ']').Split(',')[0];
                if (region == "1") region = "1000";
            }
            else
            {
                DBKey key = new DBKey { Type = DBType.Plan_Shenma, Key = accountId.ToString() };
                VPlan plan = BPlan.GetListByPlanId(key, planId.ToString()).FirstOrDefault();
                MAccount account = BAccount.GetMAccount(key);
                List<string> names = plan == null ? null : (plan.Regions ?? string.Empty).Deserialize<List<string>>();
                if (names == null || names.Count == 0) names = (account == null ? null : (account.Regions ?? string.Empty).Deserialize<List<string>>()) ?? new List<string>();
                string city = names.Count == 0 || names[0] == "所有地域" ? null
                    : names.SelectMany(n => n.Contains("-") ? new[] { n.Substring(n.IndexOf('-') + 1) } : RegionManagerV3.GetCityRegionsByName(n).Select(c => c.areaname)).FirstOrDefault();
                region = city == null ? string.Empty : RegionManagerV3.GetRegionCode(city);
            }
            int code;
            return int.TryParse(region, out code) ? region : "1000";
        }

        /// <summary>
        /// The first of the account's Sogou keywords (those ids, or all) that match, as the row's keyword with what a new rule takes from it.
        /// </summary>
        private static VKeyWord SogouKeyword(long accountId, Func<Pro.Model.Sogou.VKeyWord, bool> match, params string[] keywordIds)
        {
            DBKey key = new DBKey { Type = DBType.Account, Key = accountId.ToString() };
            Pro.Model.Sogou.VKeyWord k = Sogou.BKeyword.GetBiddingList(key, keywordIds.Length > 0 ? keywordIds.ToList() : Sogou.BKeyword.GetKeywordIds(key, null, null)).FirstOrDefault(match);
            return k == null ? null : new VKeyWord { KeyWordID = k.KeyWordID, KeyWord = k.KeyWord, PlanID = k.PlanID, GroupID = k.GroupID, Price = k.Price,
                VPlanName = k.VPlanName, VGroupName = k.VGroupName, MatchTypeBackup = (ShenmaEnum.MatchType)k.MatchTypeBackup, OnlineStatus = (ShenmaEnum.OnlineStatus)k.OnlineStatus,
                PauseBackup = (ShenmaEnum.Status)k.PauseBackup, Quality = k.Quality, Url = k.Url, VPriceRatio = k.VPriceRate.ToString() };
        }
    }

    /// <summary>
    /// State of an import or export.
    /// </summary>
    public enum EImoprtExportState
    {
        Successfull,
        Error,
        // The names the Sogou keyword-bidding page's rule export reads (a saved file, a failed export).
        Save = Successfull,
        Fail = Error
    }
}
