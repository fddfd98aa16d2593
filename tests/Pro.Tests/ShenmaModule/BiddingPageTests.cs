using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using Jwsem.shenmaapi;
using Pro.API.Shenma;
using Pro.API.Shenma.Model;
using Pro.Bll.Bidding;
using Pro.Bll.Shenma;
using Pro.Common;
using Pro.Model;
using Pro.Model.Bidding;
using Pro.Model.Shenma;
using Pro.ProBiddingAd.Common;
using Pro.ProBiddingAd.Shenma;
using Pro.ProBiddingAd.Shenma.Common;
using Pro.ProjectInterfaces;
using Pro.RoutedProtocol;
using Xunit;

namespace Pro.Tests.ShenmaModule
{
    /// <summary>
    /// The Shenma keyword-bidding page (032) on the platform stand-in, through the calls the page makes with its keys
    /// (its code-behind names WPF types): 账户下载, the account tree, a plan's keywords in the grid, the rule window's
    /// save, and the rounds of the page's bidding manager.
    /// </summary>
    public class BiddingPageTests
    {
        private static long Keyword(ShenmaAuthHeader header, long groupId, string word, double? price, string url)
        {
            List<MKeywordInfo> keywords = new List<MKeywordInfo>();
            new KeywordService(header).addKeyword(new List<MKeywordInfo> { new MKeywordInfo { adgroupId = groupId, keyword = word, price = price, destinationUrl = url } }, ref keywords);
            return keywords[0].keywordId.Value;
        }

        private static long Group(ShenmaAuthHeader header, string plan, string group, bool paused)
        {
            List<MCampaignInfo> campaigns = new List<MCampaignInfo>();
            new CampaignService(header).addCampaign(new List<MCampaignInfo> { new MCampaignInfo { campaignName = plan } }, ref campaigns);
            List<MAdgroupInfo> groups = new List<MAdgroupInfo>();
            new AdgroupService(header).addAdgroup(new List<MAdgroupInfo> { new MAdgroupInfo { campaignId = campaigns[0].campaignId, adgroupName = group, maxPrice = 1, pause = paused } }, ref groups);
            return groups[0].adgroupId.Value;
        }

        private static ResultRouted AccountDownload(long id, string password)
        {
            RuntimeHelpers.RunClassConstructor(typeof(ProjectMain).TypeHandle);
            ISettingItem setting = new ISettingItem { AccountID = id.ToString(), AccountName = "page" + id, AccountPassword = password, Platform = PlatformType.Shenma };
            return RoutedManager.Send(new Routed { Navigation = NavigationType.Account, Operation = OperationType.AccountRunDownload, Value = setting });
        }

        /// <summary>
        /// A new user's account of two plans: 鲜花 with the groups 玫瑰 (红玫瑰 at 2, 白玫瑰 at its group's 1) and 百合
        /// (百合 at 1.5), 绿植 with 多肉 (仙人掌 at 1); the keyword ids by their word (without the account id).
        /// </summary>
        private static Dictionary<string, long> TwoPlans(long id)
        {
            ShenmaWeb.RegisterUser(id, "page" + id, "pw");
            ShenmaAuthHeader header = new ShenmaAuthHeader(id, "page" + id, "pw", "token");
            List<MCampaignInfo> plans = new List<MCampaignInfo>();
            new CampaignService(header).addCampaign(new List<MCampaignInfo> { new MCampaignInfo { campaignName = "鲜花" }, new MCampaignInfo { campaignName = "绿植" } }, ref plans);
            List<MAdgroupInfo> groups = new List<MAdgroupInfo>();
            new AdgroupService(header).addAdgroup(new List<MAdgroupInfo>
            {
                new MAdgroupInfo { campaignId = plans[0].campaignId, adgroupName = "玫瑰", maxPrice = 1 },
                new MAdgroupInfo { campaignId = plans[0].campaignId, adgroupName = "百合", maxPrice = 1 },
                new MAdgroupInfo { campaignId = plans[1].campaignId, adgroupName = "多肉", maxPrice = 1 }
            }, ref groups);
            return new Dictionary<string, long>
            {
                { "红玫瑰", Keyword(header, groups[0].adgroupId.Value, "红玫瑰" + id, 2.0, null) },
                { "白玫瑰", Keyword(header, groups[0].adgroupId.Value, "白玫瑰" + id, null, null) },
                { "百合", Keyword(header, groups[1].adgroupId.Value, "百合" + id, 1.5, null) },
                { "仙人掌", Keyword(header, groups[2].adgroupId.Value, "仙人掌" + id, 1.0, null) }
            };
        }

        /// <summary>
        /// The keyword ids a grid load of the page hands on at its end (_loadIdList: the node's conditions and KeywordId
        /// &gt; 0), started as the page starts it.
        /// </summary>
        private static Func<List<string>> Load(DBKey node, SqlSort sort, params SqlWhere[] conditions)
        {
            List<string> ids = null;
            ManualResetEventSlim loaded = new ManualResetEventSlim();
            List<SqlWhere> wheres = conditions.Concat(new[] { new SqlWhere { Connection = ConnectionSign.AND, ColumnName = EKeyWord.KeywordId.ToString(), Search = SearchSign.GreaterThan, Value = 0 } }).ToList();
            BKeyWord.GetKeywordIdsBiding(node, wheres, sort == null ? new List<SqlSort>() : new List<SqlSort> { sort }, (e, list) =>
            {
                if (e.LoadState != CommonHandler.CallBackEnumState.End) return;
                ids = e.AllListId;
                loaded.Set();
            });
            return () => { Assert.True(loaded.Wait(TimeSpan.FromSeconds(20))); return ids; };
        }

        /// <summary>
        /// A downloaded account whose keywords (by word, without the account id) stand alone on their search page with
        /// their group's idea, so a round finds them first; the API account that reads the ranks is queued.
        /// </summary>
        internal static Dictionary<string, long> Alone(long id, params string[] words)
        {
            ShenmaWeb.RegisterUser(id, "page" + id, "pw");
            ShenmaAuthHeader header = new ShenmaAuthHeader(id, "page" + id, "pw", "token");
            string site = "www.page" + id + ".example";
            long group = Group(header, "鲜花", "玫瑰", false);
            List<MCreativeInfo> ideas = new List<MCreativeInfo>();
            new CreativeService(header).addCreative(new List<MCreativeInfo> { new MCreativeInfo { adgroupId = group, title = "送花", displayUrl = site, destinationUrl = "http://" + site + "/" } }, ref ideas);
            Dictionary<string, long> ids = words.ToDictionary(w => w, w => Keyword(header, group, w + id, 1.0, "http://" + site + "/"));
            Assert.Equal(ResultRouted.EState.Complete, AccountDownload(id, "pw").State);
            BQueueAccount.AddAccount(new MAccountInf("page" + id, "pw", AccountChannelType.ApiAccount, AccountState.Normal));
            return ids;
        }

        /// <summary>
        /// A rule as the rule editors save it (AddRuleOption): run at once, with the editor's way, state and interval.
        /// </summary>
        internal static MBidding Rule(long id, long keywordId, EBiddingWays way, EBiddingPause pause, int interval)
        {
            VKeyWord k = BKeyWord.GetBiddingList(new DBKey { Type = DBType.Bidding, Key = id.ToString() }, new List<string> { keywordId.ToString() }).Single();
            return new MBidding
            {
                IsRunAtOnce = true, AccountId = id, CampaignId = k.PlanID, AdGroupId = k.GroupID, KeywordId = k.KeyWordID, Keyword = k.KeyWord, CurrentPrice = k.Price,
                Ways = way, BiddingPause = pause, Rule = new MBiddingRules { AdRankBegin = 1, AdRankEnd = 1, MinBid = 0.3, MaxBid = 5, Region = "1000", ScheduleInterval = interval }
            };
        }

        /// <summary>
        /// The plan of an account of <see cref="Alone"/> targets the regions, and the account is downloaded again.
        /// </summary>
        private static void Target(long id, params string[] regions)
        {
            List<MCampaignInfo> plans = new List<MCampaignInfo>();
            new CampaignService(new ShenmaAuthHeader(id, "page" + id, "pw", "token")).updateCampaign(new List<MCampaignInfo>
                { new MCampaignInfo { campaignId = BPlan.GetList(new DBKey { Type = DBType.Plan_Shenma, Key = id.ToString() }, null).Single().PlanId, regionTarget = regions.ToList() } }, ref plans);
            Assert.Equal(ResultRouted.EState.Complete, AccountDownload(id, "pw").State);
        }

        /// <summary>
        /// 导入调价规则 of the page's import window (its key and accounts) on the rows (账户,关键词ID,最低出价,最高出价,目标排名(起),目标排名(止)
        /// and, for a keyword found by name, 推广计划名称,推广单元名称,关键词);
        /// the keywords' rules after it.
        /// </summary>
        private static List<MBidding> Import(long id, string rows, params long[] keywordIds)
        {
            string file = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "shenma-rules-" + id + ".csv");
            System.IO.File.WriteAllText(file, "账户,关键词ID,最低出价,最高出价,目标排名(起),目标排名(止),推广计划名称,推广单元名称,关键词\r\n" + rows, new System.Text.UTF8Encoding(true));
            DBKey key = new DBKey { Type = DBType.Bidding };
            Pro.Bll.ImportExport.Bidding.ImportBidOperat import = new Pro.Bll.ImportExport.Bidding.ImportBidOperat(file, DBType.Bidding, key.Type.GetAttachBinderDataValue(), DBType.Bidding,
                Pro.Model.Enum.BaseEnum.ImportType.AddEdit, default(Pro.Model.Enum.DataType), key, new Dictionary<string, long> { { "page" + id, id } });
            ManualResetEventSlim done = new ManualResetEventSlim();
            import.ProgressCompleted += (s, e) => done.Set();
            import.StartParsing();
            Assert.True(done.Wait(TimeSpan.FromSeconds(30)));
            System.IO.File.Delete(file);
            return BBidding.GetList(key, keywordIds.Select(k => k.ToString()).ToList()).OrderBy(b => b.KeywordId).ToList();
        }

        /// <summary>
        /// What the page's bidding manager (its own timer) reports at the end of the next round of each keyword (CompleteBidding_Event),
        /// the rounds queued by start.
        /// </summary>
        internal static Dictionary<long, BiddingShenmaManager.CompleteBiddingInfo> Rounds(Action start, params long[] keywordIds)
        {
            Dictionary<long, BiddingShenmaManager.CompleteBiddingInfo> ended = new Dictionary<long, BiddingShenmaManager.CompleteBiddingInfo>();
            BiddingShenmaManager.DelegateCompleteBidding done = info => { lock (ended) if (keywordIds.Contains(info.KeywordId)) ended[info.KeywordId] = info; };
            ProjectMain.BiddingManager.CompleteBidding_Event += done;
            start();
            ProjectMain.BiddingManager.StartTimer();
            Stopwatch wait = Stopwatch.StartNew();
            while (wait.Elapsed < TimeSpan.FromSeconds(90)) { lock (ended) if (ended.Count == keywordIds.Length) break; Thread.Sleep(200); }
            ProjectMain.BiddingManager.CompleteBidding_Event -= done;
            lock (ended) Assert.Equal(keywordIds.OrderBy(k => k), ended.Keys.OrderBy(k => k));
            return ended;
        }

        [Fact]
        public void AFinishedDownloadFillsThatAccountsTree()
        {
            long id = BiddingShenmaTests.NewAccountId();
            TwoPlans(id);
            Assert.Equal(ResultRouted.EState.Complete, AccountDownload(id, "pw").State);

            // What the page's reload after a finished download (ReLoadDataView, TreeLoading) reads for the account node:
            // its plans, then each plan's groups.
            DBKey node = new DBKey { Type = DBType.Bidding, Key = id.ToString() };
            List<MPlan> plans = BPlan.GetTreePlans(node);
            Assert.Equal(new[] { "绿植", "鲜花" }, plans.Select(p => p.Name).ToArray());
            Assert.Equal(new[] { "多肉" }, BGroup.GetTreeGroups(node, plans[0].Id, EGroup.Special).Select(g => g.Name).ToArray());
            Assert.Equal(new[] { "玫瑰", "百合" }, BGroup.GetTreeGroups(node, plans[1].Id, EGroup.Special).Select(g => g.Name).ToArray());
        }

        [Fact]
        public void KeywordsWithRulesGoIntoAFolderThatListsThem()
        {
            long id = BiddingShenmaTests.NewAccountId();
            Dictionary<string, long> words = TwoPlans(id);
            Assert.Equal(ResultRouted.EState.Complete, AccountDownload(id, "pw").State);
            DBKey bids = new DBKey { Type = DBType.Bidding };
            // Rules on two of them, saved without a first round.
            List<MBidding> rules = new List<MBidding> { Rule(id, words["红玫瑰"], EBiddingWays.Loop, EBiddingPause.Resume, 5), Rule(id, words["百合"], EBiddingWays.Once, EBiddingPause.Resume, 30) };
            rules.ForEach(r => r.IsRunAtOnce = false);
            BBidding.Insert(new DBKey { Type = DBType.Bidding_Shenma }, rules);

            // 添加至调价文件夹 on three keywords takes those the page's rule lookup (loadBiddinguuidData's columns) finds.
            HashSet<long> ruled = new HashSet<long>(BBidding.GetList(bids, null, null, null, null, EBidding.BiddingStatus, EBidding.Biddinguuid, EBidding.KeywordId).Select(b => b.KeywordId));
            List<string> taken = new[] { "红玫瑰", "百合", "仙人掌" }.Select(w => words[w]).Where(ruled.Contains).Select(k => k.ToString()).ToList();
            Assert.Equal(new[] { words["红玫瑰"], words["百合"] }, taken.Select(long.Parse));

            // Into a new folder (AddBiddingFolder, SaveFolder, ResetFolder): the 文件夹 tab's node (TreeLoading), whose
            // grid query (type 3 with the node's uuid) lists them.
            MFolder folder = new MFolder { Folderuuid = MyTools.NewGuid(), Name = "花束" + id };
            bool saved;
            new BFolder().SaveFolder(bids, folder, new List<string>(), out saved);
            new BFolder().ResetFolder(bids, folder, taken);
            List<MBiddingFolder> nodes = BFolder.GetTreeFolders(bids);
            Assert.Contains(nodes, n => n.Id == folder.Folderuuid && n.Name == folder.Name);
            SqlWhere inFolder = new SqlWhere { Connection = ConnectionSign.AND, ColumnName = EFolder.Folderuuid.ToString(), Search = SearchSign.EqualTo, Value = folder.Folderuuid };
            Assert.Equal(taken.OrderBy(k => k), BFolderRelation.GetKeywordIds(bids, new List<SqlWhere> { inFolder }).OrderBy(k => k));

            // The 调价分析 page's 已完成 counts of the account and the folder node (on aliases B and FFR) count 红玫瑰's queued round.
            BTask.AddTask(new DBKey { Type = DBType.Bidding_Shenma }, rules[0], DateTime.Now.AddHours(1));
            DBKey page = new DBKey { Type = DBType.Shenma_Bidding };
            Assert.Equal(1, BTask.GetKeywordTaskCountByWhere(page, new List<SqlWhere> { new SqlWhere { Connection = ConnectionSign.AND, Search = SearchSign.EQUAL, TableName = "B", Value = id, ColumnName = EBidding.AccountId.ToString() } }));
            Assert.Equal(1, BTask.GetKeywordTaskCountForFoldByWhere(page, new List<SqlWhere> { new SqlWhere { Connection = ConnectionSign.AND, Search = SearchSign.EQUAL, TableName = "FFR", ColumnName = EFolder.Folderuuid.ToString(), Value = folder.Folderuuid } }));

            // Its folder node lists their rule rows (_loadDataView: Id IN the folder's keyword ids); as no round has ended, 完成时间 is blank.
            List<string> listed = BTask.GetKeywordAnsylistIds(page, new List<SqlWhere> { new SqlWhere { Connection = ConnectionSign.AND, ColumnName = EBidding.Id.ToString(), Search = SearchSign.IN,
                Value = BFolderRelation.GetKeywordIds(page, new List<SqlWhere> { inFolder }, null).ToArray() } }, null);
            Assert.Equal(taken.OrderBy(k => k), listed.OrderBy(k => k));
            Assert.All(BTask.GetAnalyticList(page, listed), v =>
                { Pro.ProBiddingAd.Shenma.Model.BidShenmaAnalyticView row = new Pro.ProBiddingAd.Shenma.Model.BidShenmaAnalyticView(); row.Copy(v); Assert.Null(row.EndTime); });
        }

        [Fact]
        public void TheGridLoadsAgainForEachClickSearchAndSort()
        {
            long id = BiddingShenmaTests.NewAccountId();
            Dictionary<string, long> words = TwoPlans(id);
            Assert.Equal(ResultRouted.EState.Complete, AccountDownload(id, "pw").State);
            DBKey node = new DBKey { Type = DBType.Bidding, Key = id.ToString() };
            MPlan flowers = BPlan.GetTreePlans(node).Single(p => p.Name == "鲜花");
            string roses = BGroup.GetTreeGroups(node, flowers.Id, EGroup.Special).Single(g => g.Name == "玫瑰").Id;

            // The account, the plan and the group clicked in turn, then a search in the group and a price sort of the
            // plan, each load started before the one before it ended (_loadDataView's conditions for each).
            SqlWhere inPlan = new SqlWhere { Connection = ConnectionSign.AND, ColumnName = EKeyWord.PlanID.ToString(), Search = SearchSign.EqualTo, Value = flowers.Id };
            SqlWhere inGroup = new SqlWhere { Connection = ConnectionSign.AND, ColumnName = EKeyWord.GroupID.ToString(), Search = SearchSign.EqualTo, Value = roses };
            SqlWhere search = new SqlWhere { Connection = ConnectionSign.AND, Wheres = new List<SqlWhere> { new SqlWhere { Connection = ConnectionSign.OR, ColumnName = EKeyWord.Keyword.ToString(), Search = SearchSign.Like, Value = "%红%" } } };
            Func<List<string>> account = Load(node, null), plan = Load(node, null, inPlan), group = Load(node, null, inGroup), found = Load(node, null, inGroup, search);
            Func<List<string>> sorted = Load(node, new SqlSort { ColumnName = EKeyWord.Price.ToString(), Order = Order.Asc }, inPlan);

            Func<string[], long[]> ids = names => names.Select(n => words[n]).ToArray();
            Assert.Equal(ids(new[] { "红玫瑰", "白玫瑰", "百合", "仙人掌" }).OrderBy(k => k), account().Select(long.Parse).OrderBy(k => k));
            Assert.Equal(ids(new[] { "红玫瑰", "白玫瑰", "百合" }).OrderBy(k => k), plan().Select(long.Parse).OrderBy(k => k));
            Assert.Equal(ids(new[] { "红玫瑰", "白玫瑰" }).OrderBy(k => k), group().Select(long.Parse).OrderBy(k => k));
            Assert.Equal(ids(new[] { "红玫瑰" }), found().Select(long.Parse));
            Assert.Equal(ids(new[] { "白玫瑰", "百合", "红玫瑰" }), sorted().Select(long.Parse));
        }

        [Fact]
        public void RulesOfDownloadedKeywordsCarryTheirPricesAndMatchTypesAndAreRestoredToThePrices()
        {
            long id = BiddingShenmaTests.NewAccountId();
            Dictionary<string, long> words = TwoPlans(id);
            List<MKeywordInfo> held = new List<MKeywordInfo>();
            new KeywordService(new ShenmaAuthHeader(id, "page" + id, "pw", "token")).updateKeyword(new List<MKeywordInfo>
                { new MKeywordInfo { keywordId = words["红玫瑰"], matchType = 2 }, new MKeywordInfo { keywordId = words["白玫瑰"], matchType = 1 } }, ref held);
            Assert.Equal(ResultRouted.EState.Complete, AccountDownload(id, "pw").State);
            DBKey node = new DBKey { Type = DBType.Bidding, Key = id.ToString() };
            List<string> ids = new[] { words["红玫瑰"], words["白玫瑰"] }.Select(k => k.ToString()).ToList();
            // The rule editors' read: the match type a rule is stored with (MatchTypeBackup).
            Assert.Equal(new[] { 2, 1 }, BKeyWord.GetBiddingList(node, ids).Select(k => (int)k.MatchTypeBackup).ToArray());

            // The rule window's save (AddRuleOption): the keyword's price as the page takes it (its PriceBackup, else
            // its GroupPrice), which the rule starts from.
            List<MBidding> rules = BKeyWord.GetBiddingList(node, ids).Select(k =>
            {
                MBidding rule = new MBidding { AccountId = id, Ways = EBiddingWays.Once, BiddingPause = EBiddingPause.Resume, Rule = new MBiddingRules { AdRankBegin = 1, AdRankEnd = 1, MinBid = 0.3, MaxBid = 5, Region = "1000" } };
                SaveBiddingManger.getBiddingModel(k, ref rule);
                rule.InitPrice = rule.CurrentPrice;
                return rule;
            }).ToList();
            BBidding.Insert(new DBKey { Type = DBType.Bidding_Shenma }, rules);

            // The keywords are bid up; 恢复初始出价 (SetRestorePrice) sends the rules' starting prices back.
            ShenmaAuthHeader header = BiddingShenmaInstance.getAuthHeader(id);
            new KeywordService(header).updateKeyword(ids.Select(k => new MKeywordInfo { keywordId = long.Parse(k), price = 3.0 }).ToList(), ref held);
            List<MBiddingAll> restore = BBidding.GetMBiddingAllByKeywordIds(new DBKey { Type = DBType.Bidding }, ids).FindAll(b => b.InitPrice != 0 && b.BiddingStatus != EBiddingStatus.ToPause && b.BiddingStatus != EBiddingStatus.Pause);
            new KeywordService(header).updateKeyword(restore.Select(b => new MKeywordInfo { keywordId = b.KeywordId, price = b.InitPrice }).ToList(), ref held);
            new KeywordService(header).getKeywordByKeywordId(ids.Select(long.Parse).ToArray(), ref held);
            Assert.Equal(new double?[] { 2.0, 1.0 }, held.Select(k => k.price).ToArray());
        }

        [Fact]
        public void DownloadedKeywordsAreShownGetRulesAndAreBidToTheRivalsRanks()
        {
            // The account: a plan with two keywords (one with its own address, one shown by its group's idea only) and
            // a plan whose group is paused; rivals bid a little more on each keyword.
            long id = BiddingShenmaTests.NewAccountId(), other = BiddingShenmaTests.NewAccountId();
            string site = "www.page" + id + ".example", red = "红玫瑰" + id, white = "白玫瑰" + id, cactus = "仙人掌" + id;
            ShenmaWeb.RegisterUser(id, "page" + id, "pw");
            ShenmaWeb.RegisterUser(other, "page" + other, "pw");
            ShenmaAuthHeader header = new ShenmaAuthHeader(id, "page" + id, "pw", "token");
            long roses = Group(header, "鲜花", "玫瑰", false);
            long redId = Keyword(header, roses, red, 2.0, "http://" + site + "/red"), whiteId = Keyword(header, roses, white, 1.0, null);
            List<MCreativeInfo> ideas = new List<MCreativeInfo>();
            new CreativeService(header).addCreative(new List<MCreativeInfo> { new MCreativeInfo { adgroupId = roses, title = "送花", displayUrl = site, destinationUrl = "http://" + site + "/" } }, ref ideas);
            long cactusId = Keyword(header, Group(header, "绿植", "多肉", true), cactus, 1.0, "http://" + site + "/c");
            BiddingShenmaTests.AddKeyword(BiddingShenmaTests.NewAccountId(), red, 2.1, "www.r1" + id + ".example");
            BiddingShenmaTests.AddKeyword(BiddingShenmaTests.NewAccountId(), white, 1.1, "www.r2" + id + ".example");

            // 账户下载 of two accounts: the second with a wrong password is refused with the platform's reason.
            Assert.Equal(ResultRouted.EState.Complete, AccountDownload(id, "pw").State);
            ResultRouted refused = AccountDownload(other, "wrong");
            Assert.Equal(ResultRouted.EState.fail, refused.State);
            Assert.Contains("用户名或密码错误", (string)refused.Value);

            // The account node's key (BiddingSettingLoad) gives its plans, each plan node (TreePlan) its groups.
            DBKey node = new DBKey { Type = DBType.Bidding, Key = id.ToString() };
            List<MPlan> plans = BPlan.GetTreePlans(node);
            Assert.Equal(new[] { "绿植", "鲜花" }, plans.Select(p => p.Name).ToArray());
            Assert.Equal("玫瑰", Assert.Single(BGroup.GetTreeGroups(node, plans[1].Id, EGroup.Special)).Name);
            Assert.Empty(BPlan.GetTreePlans(new DBKey { Type = DBType.Bidding, Key = other.ToString() }));

            // A plan click: the page's keyword ids of the plan (_loadDataView, _loadIdList), then its rows (LoadDataByIndex).
            List<string> ids = null;
            ManualResetEventSlim loaded = new ManualResetEventSlim();
            BKeyWord.GetKeywordIdsBiding(node, new List<SqlWhere>
            {
                new SqlWhere { Connection = ConnectionSign.AND, ColumnName = EKeyWord.PlanID.ToString(), Search = SearchSign.EqualTo, Value = plans[1].Id },
                new SqlWhere { Connection = ConnectionSign.AND, ColumnName = EKeyWord.KeywordId.ToString(), Search = SearchSign.GreaterThan, Value = 0 }
            }, new List<SqlSort>(), (e, list) =>
            {
                if (e.LoadState != CommonHandler.CallBackEnumState.End) return;
                ids = e.AllListId;
                loaded.Set();
            });
            Assert.True(loaded.Wait(TimeSpan.FromSeconds(20)));
            List<VKeyWord> rows = BKeyWord.GetBiddingList(node, ids).OrderBy(k => k.Price).ToList();
            Assert.Equal(new[] { white, red }, rows.Select(k => k.KeyWord).ToArray());
            Assert.Equal(new[] { 1.0, 2.0 }, rows.Select(k => k.Price).ToArray());

            // The rule window's save (BiddingRule.AddRuleOption) on these and the paused group's keyword.
            ids.Add(cactusId.ToString());
            List<MBidding> rules = BKeyWord.GetBiddingList(node, ids).Select(k => new MBidding
            {
                IsRunAtOnce = true, AccountId = id, CampaignId = k.PlanID, Campaign = k.VPlanName, AdGroupId = k.GroupID, AdGroupName = k.VGroupName,
                KeywordId = k.KeyWordID, Keyword = k.KeyWord, CurrentPrice = k.Price, Ways = EBiddingWays.Once, BiddingPause = EBiddingPause.Resume,
                Rule = new MBiddingRules { AdRankBegin = 1, AdRankEnd = 1, MinBid = 0.3, MaxBid = 5, Region = "1000" }
            }).ToList();
            DBKey bids = new DBKey { Type = DBType.Bidding_Shenma };
            BBidding.Insert(bids, rules);
            MBidding redRule = BBidding.GetListSimple(bids, new[] { redId.ToString() }).Single();
            Assert.Equal(new[] { "鲜花", "玫瑰" }, new[] { redRule.Campaign, redRule.AdGroupName });
            Assert.Equal("绿植", BBidding.GetListSimple(bids, new[] { cactusId.ToString() }).Single().Campaign);

            // The page's bidding manager runs the first rounds, reading ranks through an API account's preview.
            Dictionary<long, BidTemplate.MUpdateInfo> shown = new Dictionary<long, BidTemplate.MUpdateInfo>();
            ProjectMain.BiddingManager.UpdateBidInfo_Event += info => { lock (shown) shown[info.KeywordId] = info; };
            BQueueAccount.AddAccount(new MAccountInf("page" + id, "pw", AccountChannelType.ApiAccount, AccountState.Normal));
            ProjectMain.BiddingManager.StartTimer();
            Stopwatch wait = Stopwatch.StartNew();
            while (BBidding.GetListSimple(bids, ids).Any(b => b.FinishDate == default(DateTime)) && wait.Elapsed < TimeSpan.FromSeconds(90))
                Thread.Sleep(500);

            List<MKeywordInfo> held = new List<MKeywordInfo>();
            new KeywordService(header).getKeywordByKeywordId(new[] { redId, whiteId, cactusId }, ref held);
            Assert.Equal(new double?[] { 2.2, 1.2, 1.0 }, held.Select(k => k.price).ToArray());
            lock (shown) Assert.Equal(new[] { 1, 1 }, new[] { shown[redId].AdPostion.Ranking, shown[whiteId].AdPostion.Ranking });
            Assert.Equal(ECompleteStatus.AdGroupStateSuspend, BBidding.GetListSimple(bids, new[] { cactusId.ToString() }).Single().CompleteStatus);
        }

        [Fact]
        public void LoopRulesGoOnWhileRunningAndStopWhenPausedAndOnceRulesRunOnce()
        {
            long id = BiddingShenmaTests.NewAccountId();
            Dictionary<string, long> words = Alone(id, "红玫瑰", "绿萝", "白玫瑰");
            long red = words["红玫瑰"], green = words["绿萝"], white = words["白玫瑰"];
            DBKey bids = new DBKey { Type = DBType.Bidding };
            Func<long, MBidding> stored = k => BBidding.GetListSimple(bids, new[] { k }).Single();
            // The page's 启动/暂停 quick searches on the account node (BiddingId, PauseData).
            Func<EBiddingPause, long[]> listed = state => BBidding.GetKeywordIds(bids, new List<SqlWhere>
            {
                new SqlWhere { Connection = ConnectionSign.AND, ColumnName = EBidding.BiddingId.ToString(), Search = SearchSign.EqualTo, Value = id.ToString() },
                new SqlWhere { Connection = ConnectionSign.AND, ColumnName = EBidding.PauseData.ToString(), Search = SearchSign.EqualTo, Value = (int)state }
            }).Select(long.Parse).OrderBy(k => k).ToArray();

            // Saved by the editors: a PC loop rule, a mobile loop rule, a PC once rule (the PC editor stores 30 for it).
            Dictionary<long, BiddingShenmaManager.CompleteBiddingInfo> first = Rounds(() => BBidding.Insert(new DBKey { Type = DBType.Bidding_Shenma }, new List<MBidding>
            {
                Rule(id, red, EBiddingWays.Loop, EBiddingPause.Resume, 5), Rule(id, green, EBiddingWays.Time, EBiddingPause.Start, 5), Rule(id, white, EBiddingWays.Once, EBiddingPause.Resume, 30)
            }), red, green, white);
            Assert.Equal(new[] { true, true, false }, new[] { red, green, white }.Select(k => first[k].IsaddTask).ToArray());
            Assert.Equal(new[] { red, green }.OrderBy(k => k), listed(EBiddingPause.Open));
            Assert.Equal(new[] { white }, listed(EBiddingPause.Close));

            // 开启PC调价 on the PC rules (the once one and the running loop one); 暂停调价 on the loop one while its round runs.
            BidTemplate.DelegateUpdateBidInfo pause = info => { if (info.IsIniBid && info.KeywordId == red) BBidding.BiddingPause(bids, new List<MBidding> { stored(red) }); };
            ProjectMain.BiddingManager.UpdateBidInfo_Event += pause;
            Dictionary<long, BiddingShenmaManager.CompleteBiddingInfo> again = Rounds(() => BBidding.BiddingStart(bids, BBidding.GetListSimple(bids, new[] { red, white }), EBiddingWays.逐词出价, EBiddingWays.分时出价), red, white);
            ProjectMain.BiddingManager.UpdateBidInfo_Event -= pause;
            Assert.Equal(new[] { false, false }, new[] { red, white }.Select(k => again[k].IsaddTask).ToArray());
            Assert.Equal(EBiddingWays.Once, stored(white).Ways);
            Assert.Empty(BTask.GetTaskuuidByBiddinguuid(bids, stored(red).Biddinguuid).Where(t => t.Status == ECompleteStatus.Waiting));
            Assert.Equal(new[] { green }, listed(EBiddingPause.Open));
            Assert.Equal(new[] { red, white }.OrderBy(k => k), listed(EBiddingPause.Close));
        }

        /// <summary>
        /// The page's single-node quick search on the bidding table (BiddingSettings.DataViewLoading, query type 2): the account
        /// node's BiddingId, a plan node's PlanId or a group node's GroupId, and the leaf's column.
        /// </summary>
        private static long[] Listed(long id, SqlWhere node, EBidding leaf, SearchSign sign, object value)
        {
            List<SqlWhere> wheres = new List<SqlWhere> { new SqlWhere { Connection = ConnectionSign.AND, ColumnName = EBidding.BiddingId.ToString(), Search = SearchSign.EqualTo, Value = id.ToString() } };
            if (node != null) wheres.Add(node);
            wheres.Add(new SqlWhere { Connection = ConnectionSign.AND, ColumnName = leaf.ToString(), Search = sign, Value = value });
            return BBidding.GetKeywordIds(new DBKey { Type = DBType.Bidding }, wheres).Select(long.Parse).OrderBy(k => k).ToArray();
        }

        [Fact]
        public void AMobileEditorsOnceRuleIsBidOnceAsMobileAndListedAsOne()
        {
            long id = BiddingShenmaTests.NewAccountId();
            long word = Alone(id, "吊兰")["吊兰"];
            bool mobile = false;
            BidTemplate.DelegateUpdateBidInfo seen = info => { if (info.KeywordId == word && info.isMobileBidModel) mobile = true; };
            ProjectMain.BiddingManager.UpdateBidInfo_Event += seen;

            // The mobile editor's once (getBiddingRule with 单次, running as Start) saved by its AddRuleOption.
            Dictionary<long, BiddingShenmaManager.CompleteBiddingInfo> first = Rounds(() => BBidding.Insert(new DBKey { Type = DBType.Bidding_Shenma }, new List<MBidding> { Rule(id, word, EBiddingWays.逐词移动出价, EBiddingPause.Start, 30) }), word);
            ProjectMain.BiddingManager.UpdateBidInfo_Event -= seen;
            Assert.True(mobile);
            Assert.False(first[word].IsaddTask);
            MBidding rule = BBidding.GetListSimple(new DBKey { Type = DBType.Bidding }, new[] { word }).Single();
            Assert.Equal("移动-单次出价", new Pro.ProBiddingAd.Shenma.Model.MBidKeywordView { BiddingPause = rule.BiddingPause, Ways = rule.Ways }.BiddingShowSetting);
            Assert.Equal(new[] { word }, Listed(id, null, EBidding.ModuleKey, SearchSign.EqualTo, (int)TaskWay.OnceSearchMobile));
            Assert.Empty(Listed(id, null, EBidding.ModuleKey, SearchSign.EqualTo, (int)TaskWay.OnceSearchDesktop));
        }

        [Theory]
        [InlineData(EBiddingWays.Mobile_Rank)]
        [InlineData(EBiddingWays.Once)]
        public void ARoundHoldsTheMobileBidAtTheRulesPriceRatio(EBiddingWays way)
        {
            long id = BiddingShenmaTests.NewAccountId();
            Dictionary<string, long> words = Alone(id, "兰花", "茉莉");
            // Rivals bid a little more on both, so each round raises the price from the second place to the first.
            foreach (string word in words.Keys) BiddingShenmaTests.AddKeyword(BiddingShenmaTests.NewAccountId(), word + id, 1.1, "www.r" + word.Length + id + ".example");
            // The mobile or PC editor's save on a plan at rate 1.5 (AddRuleOption): the ratio, and the mobile bid as the price times it.
            List<MBidding> rules = words.Values.Select(k =>
            {
                MBidding r = Rule(id, k, way, EBiddingPause.Resume, 0);
                r.PriceRatio = 1.5;
                r.InitPrice = r.CurrentPrice;
                r.InitMobilePrice = r.MobilePrice = Math.Round(r.CurrentPrice * 1.5, 2, MidpointRounding.AwayFromZero);
                return r;
            }).ToList();
            Dictionary<long, BidTemplate.MUpdateInfo> shown = new Dictionary<long, BidTemplate.MUpdateInfo>();
            BidTemplate.DelegateUpdateBidInfo seen = info => { lock (shown) shown[info.KeywordId] = info; };
            ProjectMain.BiddingManager.UpdateBidInfo_Event += seen;
            Dictionary<long, BiddingShenmaManager.CompleteBiddingInfo> ended = Rounds(() => BBidding.Insert(new DBKey { Type = DBType.Bidding_Shenma }, rules), words.Values.ToArray());
            ProjectMain.BiddingManager.UpdateBidInfo_Event -= seen;

            // The rule row and the last live update hold the price and its mobile bid; the price and the rank rose.
            foreach (long k in words.Values)
            {
                MBidding row = BBidding.GetListSimple(new DBKey { Type = DBType.Bidding }, new[] { k.ToString() }).Single();
                Assert.True(row.CurrentPrice > 1.1, "price " + row.CurrentPrice);
                Assert.Equal(Math.Round(row.CurrentPrice * 1.5, 2, MidpointRounding.AwayFromZero), row.MobilePrice);
                lock (shown) Assert.Equal(new[] { row.CurrentPrice, row.MobilePrice }, new[] { shown[k].Price, shown[k].MobilePrice });
                Assert.Equal(new[] { "1", "1", "1" }, new[] { ended[k].PCPriceChange, ended[k].MobilePriceChange, way == EBiddingWays.Once ? ended[k].PCRankChange : ended[k].MobileRankChange });
            }
            // The 调价分析 grid's row takes the round's end as its end handler does, and tells the grid.
            List<string> told = new List<string>();
            Pro.ProBiddingAd.Shenma.Model.BidShenmaAnalyticView view = new Pro.ProBiddingAd.Shenma.Model.BidShenmaAnalyticView();
            view.PropertyChanged += (s, e) => told.Add(e.PropertyName);
            foreach (long k in words.Values) view.EndTime = ended[k].Bidding.FinishDate;
            Assert.Equal(new[] { "EndTime", "EndTime" }, told);
        }

        [Fact]
        public void AfterARoundTheQuickSearchesOfAPlanOrGroupFindItsRulesByStateWayAndRoundState()
        {
            long id = BiddingShenmaTests.NewAccountId();
            Dictionary<string, long> words = Alone(id, "红玫瑰", "白玫瑰");
            long red = words["红玫瑰"], white = words["白玫瑰"];
            Rounds(() => BBidding.Insert(new DBKey { Type = DBType.Bidding_Shenma }, new List<MBidding>
            {
                Rule(id, red, EBiddingWays.Loop, EBiddingPause.Resume, 5), Rule(id, white, EBiddingWays.Once, EBiddingPause.Resume, 30)
            }), red, white);
            MBidding rule = BBidding.GetListSimple(new DBKey { Type = DBType.Bidding }, new[] { red }).Single();
            SqlWhere plan = new SqlWhere { Connection = ConnectionSign.AND, ColumnName = EBidding.PlanId.ToString(), Search = SearchSign.EqualTo, Value = rule.CampaignId.ToString() };
            SqlWhere group = new SqlWhere { Connection = ConnectionSign.AND, ColumnName = EBidding.GroupId.ToString(), Search = SearchSign.EqualTo, Value = rule.AdGroupId.ToString() };

            // 启动/暂停 on the plan node, 搜索循环运行/搜索单次运行 on the group node.
            Assert.Equal(new[] { red }, Listed(id, plan, EBidding.PauseData, SearchSign.EqualTo, (int)EBiddingPause.Open));
            Assert.Equal(new[] { white }, Listed(id, plan, EBidding.PauseData, SearchSign.EqualTo, (int)EBiddingPause.Close));
            Assert.Equal(new[] { red }, Listed(id, group, EBidding.ModuleKey, SearchSign.EqualTo, (int)TaskWay.LoopSearchDesktop));
            Assert.Equal(new[] { white }, Listed(id, group, EBidding.ModuleKey, SearchSign.EqualTo, (int)TaskWay.OnceSearchDesktop));

            // Both rounds reached the rank: the rules are under 调价状态's finished leaf, whose header the row's state shows.
            Assert.Equal(new[] { red, white }.OrderBy(k => k), Listed(id, plan, EBidding.BaiduBidStatus, SearchSign.In, new object[] { (int)EBiddingStatus.Finish }));
            string shown = new Pro.ProBiddingAd.Shenma.Model.MBidKeywordView { BiddingPause = rule.BiddingPause, BiddingStatus = rule.BiddingStatus }.BiddingStatusShow;
            Assert.Equal(new[] { "调价结束", "调价结束" }, new[] { EnumExtensions.GetAttachBinderData(EBiddingStatus.Finish), shown });
        }

        [Fact]
        public void ASecondStartOfARunningLoopRuleKeepsOneChainOfRounds()
        {
            long id = BiddingShenmaTests.NewAccountId();
            long word = Alone(id, "红玫瑰")["红玫瑰"];
            DBKey bids = new DBKey { Type = DBType.Bidding };
            Rounds(() => BBidding.Insert(new DBKey { Type = DBType.Bidding_Shenma }, new List<MBidding> { Rule(id, word, EBiddingWays.Loop, EBiddingPause.Resume, 5) }), word);

            // 开启PC调价 on the running rule: its round runs now and queues the next one, the only one waiting.
            Rounds(() => BBidding.BiddingStart(bids, BBidding.GetListSimple(bids, new[] { word }), EBiddingWays.逐词出价, EBiddingWays.分时出价), word);
            string uuid = BBidding.GetListSimple(bids, new[] { word }).Single().Biddinguuid;
            Assert.Single(BTask.GetTaskuuidByBiddinguuid(bids, uuid).Where(t => t.Status == ECompleteStatus.Waiting));
        }

        /// <summary>The rounds of the rule of the keyword that wait or run.</summary>
        private static int Open(long keywordId)
        {
            DBKey bids = new DBKey { Type = DBType.Bidding };
            return BTask.GetTaskuuidByBiddinguuid(bids, BBidding.GetListSimple(bids, new[] { keywordId }).Single().Biddinguuid).Count(t => (int)t.Status == BTask.Waiting || (int)t.Status == BTask.Running);
        }

        [Fact]
        public void StartingOneRuleKeepsTheOtherRulesNextRounds()
        {
            long id = BiddingShenmaTests.NewAccountId();
            Dictionary<string, long> words = Alone(id, "红玫瑰", "绿萝", "吊兰");
            long red = words["红玫瑰"], green = words["绿萝"], orchid = words["吊兰"];
            DBKey bids = new DBKey { Type = DBType.Bidding };
            Rounds(() => BBidding.Insert(new DBKey { Type = DBType.Bidding_Shenma }, new List<MBidding>
            {
                Rule(id, red, EBiddingWays.Loop, EBiddingPause.Resume, 10), Rule(id, green, EBiddingWays.Time, EBiddingPause.Start, 10), Rule(id, orchid, EBiddingWays.Loop, EBiddingPause.Resume, 10)
            }), red, green, orchid);

            // 开启PC调价 on 红玫瑰: 绿萝 and 吊兰 keep their next round.
            BBidding.BiddingStart(bids, BBidding.GetListSimple(bids, new[] { red }), EBiddingWays.逐词出价, EBiddingWays.分时出价);
            Assert.Equal(new[] { 1, 1 }, new[] { green, orchid }.Select(Open).ToArray());
        }

        [Fact]
        public void PausingAndStartingRulesWhileOnesRoundRunsKeepsOneChainEach()
        {
            long id = BiddingShenmaTests.NewAccountId();
            Dictionary<string, long> words = Alone(id, "红玫瑰", "绿萝");
            long red = words["红玫瑰"], green = words["绿萝"];
            DBKey bids = new DBKey { Type = DBType.Bidding };

            // 暂停 on 红玫瑰, then 开启 on both, while 红玫瑰's first round runs: its round's end queues its next one, 绿萝 gets one.
            BidTemplate.DelegateUpdateBidInfo start = info =>
            {
                if (!info.IsIniBid || info.KeywordId != red) return;
                BBidding.BiddingPause(bids, BBidding.GetListSimple(bids, new[] { red }));
                BBidding.BiddingStart(bids, BBidding.GetListSimple(bids, new[] { red, green }), EBiddingWays.逐词出价, EBiddingWays.分时出价);
            };
            ProjectMain.BiddingManager.UpdateBidInfo_Event += start;
            Rounds(() => BBidding.Insert(new DBKey { Type = DBType.Bidding_Shenma }, new List<MBidding>
            {
                Rule(id, red, EBiddingWays.Loop, EBiddingPause.Resume, 10), Rule(id, green, EBiddingWays.Loop, EBiddingPause.Resume, 10)
            }), red, green);
            ProjectMain.BiddingManager.UpdateBidInfo_Event -= start;
            Assert.Equal(new[] { 1, 1 }, new[] { red, green }.Select(Open).ToArray());
        }

        [Fact]
        public void QueuedRulesListAsWaitingAndRoundsUnderTheirOutcomesLeaf()
        {
            long id = BiddingShenmaTests.NewAccountId();
            Dictionary<string, long> words = Alone(id, "红玫瑰", "白玫瑰");
            long red = words["红玫瑰"], white = words["白玫瑰"];
            List<MKeywordInfo> held = new List<MKeywordInfo>();
            new KeywordService(new ShenmaAuthHeader(id, "page" + id, "pw", "token")).updateKeyword(new List<MKeywordInfo> { new MKeywordInfo { keywordId = white, pause = true } }, ref held);
            DBKey bids = new DBKey { Type = DBType.Bidding };

            // Each rule as its round starts: under 调价状态's 等待调价 leaf, the grid's 调价状态 column reading so.
            Dictionary<long, string> waiting = new Dictionary<long, string>();
            BidTemplate.DelegateUpdateBidInfo seen = info =>
            {
                if (!info.IsIniBid || (info.KeywordId != red && info.KeywordId != white)) return;
                MBidding rule = BBidding.GetListSimple(bids, new[] { info.KeywordId }).Single();
                string shown = new Pro.ProBiddingAd.Shenma.Model.MBidKeywordView { BiddingPause = rule.BiddingPause, BiddingStatus = rule.BiddingStatus }.BiddingStatusShow;
                bool listed = Listed(id, null, EBidding.BaiduBidStatus, SearchSign.In, new object[] { (int)EBiddingStatus.Wait }).Contains(info.KeywordId);
                lock (waiting) waiting[info.KeywordId] = listed + " " + shown;
            };
            ProjectMain.BiddingManager.UpdateBidInfo_Event += seen;
            Rounds(() => BBidding.Insert(new DBKey { Type = DBType.Bidding_Shenma }, new List<MBidding>
            {
                Rule(id, red, EBiddingWays.Once, EBiddingPause.Resume, 30), Rule(id, white, EBiddingWays.Once, EBiddingPause.Resume, 30)
            }), red, white);
            ProjectMain.BiddingManager.UpdateBidInfo_Event -= seen;
            lock (waiting) Assert.Equal(new[] { "True 等待调价", "True 等待调价" }, new[] { waiting[red], waiting[white] });

            // 调价详情's 成功 and 关键词状态失败 (a paused keyword) leaves, on one node (Exception) and on checked items.
            object[] success = { (int)EBiddingCompleteStatus.UpdatedAccountInDatabase, (int)EBiddingCompleteStatus.HttpSuccess, (int)EBiddingCompleteStatus.SuccessCalculatedYesUpdateAccountYes, (int)EBiddingCompleteStatus.SuccessCalculatedNoUpdateAccountYes };
            object[] keywordState = { (int)EBiddingCompleteStatus.HttpResultKeywordPausingPending, (int)EBiddingCompleteStatus.ResultBiddingDCtlLessStep, (int)EBiddingCompleteStatus.ItemIsPause,
                (int)EBiddingCompleteStatus.ResultFromBiddingFailKeywordYesNoWords, (int)EBiddingCompleteStatus.ResultFromBiddingFailKeywordIsDeleted };
            Assert.Equal(new[] { red }, Listed(id, null, EBidding.Exception, SearchSign.In, success));
            Assert.Equal(new[] { white }, Listed(id, null, EBidding.Exception, SearchSign.In, keywordState));
            Assert.Equal(new[] { red }, Listed(id, null, EBidding.BiddingCompleteStatus, SearchSign.Contain, success));
            Assert.Equal(new[] { white }, Listed(id, null, EBidding.BiddingCompleteStatus, SearchSign.Contain, keywordState));
        }

        [Fact]
        public void TheQuickSearchGridSortsRulesByTheirPriceQualityStatusAndMobileRatio()
        {
            long id = BiddingShenmaTests.NewAccountId();
            Dictionary<string, long> words = Alone(id, "红玫瑰", "绿萝", "吊兰");
            long red = words["红玫瑰"], green = words["绿萝"], orchid = words["吊兰"];
            DBKey bids = new DBKey { Type = DBType.Bidding };
            // The editors' saves, with the keyword's quality, status and mobile ratio (红玫瑰 3, 2, 1.5; 绿萝 5, 0, 0.5; 吊兰 1, 1, 2).
            Dictionary<long, double[]> kept = new Dictionary<long, double[]> { { red, new[] { 3, 2, 1.5 } }, { green, new[] { 5, 0, 0.5 } }, { orchid, new[] { 1, 1, 2.0 } } };
            BBidding.Insert(new DBKey { Type = DBType.Bidding_Shenma }, new[] { red, green, orchid }.Select(k =>
            {
                MBidding rule = Rule(id, k, EBiddingWays.Loop, EBiddingPause.Resume, 10);
                rule.IsRunAtOnce = false;
                rule.QualityScope = (int)kept[k][0];
                rule.KeywordStatus = (int)kept[k][1];
                rule.PriceRatio = kept[k][2];
                return rule;
            }).ToList());

            // The page's price edit of 绿萝 and 吊兰 (UpdatePrice with the prices the platform took; 红玫瑰 keeps its 1.0), then the
            // grid's price sort on the account node.
            BBidding.UpdatePrice(bids, new List<MBidding> { new MBidding { KeywordId = green, CurrentPrice = 1.2, IsCurrentPrice = true }, new MBidding { KeywordId = orchid, CurrentPrice = 0.6, IsCurrentPrice = true } });
            List<SqlWhere> account = new List<SqlWhere> { new SqlWhere { Connection = ConnectionSign.AND, ColumnName = EBidding.BiddingId.ToString(), Search = SearchSign.EqualTo, Value = id.ToString() } };
            Func<EBidding, Order, long[]> sorted = (column, order) => BBidding.GetKeywordIds(bids, account, new List<SqlSort> { new SqlSort { ColumnName = column.ToString(), Order = order } }).Select(long.Parse).ToArray();
            Assert.Equal(new[] { orchid, red, green }, sorted(EBidding.CurrentBidingPrice, Order.Asc));
            Assert.Equal(new[] { green, red, orchid }, sorted(EBidding.CurrentBidingPrice, Order.Desc));
            // The quality, status and mobile ratio sorts of the bidding (WordStatus, CurrentMobileRatio) and folder paths.
            Assert.Equal(new[] { orchid, red, green }, sorted(EBidding.Quality, Order.Asc));
            Assert.Equal(new[] { green, orchid, red }, sorted(EBidding.WordStatus, Order.Asc));
            Assert.Equal(new[] { red, orchid, green }, sorted(EBidding.OnlineStatus, Order.Desc));
            Assert.Equal(new[] { green, red, orchid }, sorted(EBidding.CurrentMobileRatio, Order.Asc));
            Assert.Equal(new[] { orchid, red, green }, sorted(EBidding.MobileRatio, Order.Desc));
        }

        [Fact]
        public void TheRuleImportKeepsAnEditedRuleAndGivesANewOneItsPlansRegion()
        {
            long id = BiddingShenmaTests.NewAccountId();
            Dictionary<string, long> words = Alone(id, "红玫瑰", "白玫瑰");
            // The plan targets 广东 (the province); 红玫瑰 has a loop rule (interval 10, right side, 1100) whose round raised it from 0.80 to 1.00 (mobile at 1.5).
            Target(id, "广东");
            MBidding loop = Rule(id, words["红玫瑰"], EBiddingWays.Loop, EBiddingPause.Resume, 10);
            loop.IsRunAtOnce = false;
            loop.InitPrice = 0.8;
            loop.InitMobilePrice = 1.2;
            loop.MobilePrice = 1.5;
            loop.Rule.Type = EBiddingRulesType.RIGHT;
            loop.Rule.Region = "1100";
            BBidding.Insert(new DBKey { Type = DBType.Bidding_Shenma }, new List<MBidding> { loop });

            List<MBidding> rules = Import(id, "page" + id + "," + words["红玫瑰"] + ",0.5,3,2,3\r\npage" + id + "," + words["白玫瑰"] + ",0.4,2,1,1\r\n", words["红玫瑰"], words["白玫瑰"]);
            // The new rule's region is the province's first city, which its 调价地域 column shows.
            Assert.Equal("广州", RegionManagerV3.GetRegionText(rules[1].Rule.Region));
            Assert.Equal(new[] { "0.5-3:2-3:10:" + EBiddingRulesType.RIGHT + ":1100", "0.4-2:1-1:0:NONE:" + RegionManagerV3.GetRegionCode("广州") },
                rules.Select(b => b.Rule.MinBid + "-" + b.Rule.MaxBid + ":" + b.Rule.AdRankBegin + "-" + b.Rule.AdRankEnd + ":" + b.Rule.ScheduleInterval + ":" + b.Rule.Type + ":" + b.Rule.Region).ToArray());
            // The edited rule keeps its prices, as the editors' 修改 keeps them.
            Assert.Equal("0.8/1/1.2/1.5", rules[0].InitPrice + "/" + rules[0].CurrentPrice + "/" + rules[0].InitMobilePrice + "/" + rules[0].MobilePrice);
        }

        [Theory]
        [InlineData(1.5, 1.5)]
        [InlineData(0, 1)]
        public void ANewRuleFromTheImportTakesTheKeywordsNamesAndThePlansMobileRateAsThePcEditorDoes(double planRate, double ratio)
        {
            long id = BiddingShenmaTests.NewAccountId();
            Dictionary<string, long> words = Alone(id, "红玫瑰", "白玫瑰");
            DBKey account = new DBKey { Type = DBType.Plan_Shenma, Key = id.ToString() };
            BPlan.UpdateSet(account, new VPlan { PriceRatio = planRate }, null);
            // 红玫瑰 by its id, 白玫瑰 by its plan, group and word; both at 1.00.
            List<MBidding> rules = Import(id, "page" + id + "," + words["红玫瑰"] + ",0.5,3,1,1\r\npage" + id + ",,0.4,2,1,1,鲜花,玫瑰,白玫瑰" + id + "\r\n", words["红玫瑰"], words["白玫瑰"]);
            Assert.Equal(2, rules.Count);
            foreach (MBidding b in rules)
            {
                VKeyWord k = BKeyWord.GetBiddingList(account, new List<string> { b.KeywordId.ToString() }).Single();
                Assert.Equal("鲜花/玫瑰/" + (int)k.MatchTypeBackup + "/" + (int)Pro.Model.Enum.ShenmaEnum.OnlineStatus.Shenma_KeyWord_Effective + "/http://www.page" + id + ".example//" + ratio + "/" + ratio + "/" + ratio,
                    b.Campaign + "/" + b.AdGroupName + "/" + b.MatchType + "/" + b.KeywordStatus + "/" + b.Visiturl + "/" + b.PriceRatio + "/" + b.MobilePrice + "/" + b.InitMobilePrice);
            }
        }

        [Theory]
        [InlineData("广东-深圳", "深圳")]
        [InlineData("辽宁-鞍山", "鞍山")]
        public void ANewRuleForAPlanOnACityIsStoredOnThatCityAndBidThere(string region, string city)
        {
            long id = BiddingShenmaTests.NewAccountId();
            Dictionary<string, long> words = Alone(id, "红玫瑰", "白玫瑰");
            Target(id, region);
            List<MBidding> rules = Import(id, "page" + id + "," + words["红玫瑰"] + ",0.5,3,1,1\r\npage" + id + "," + words["白玫瑰"] + ",0.4,2,1,1\r\n", words["红玫瑰"], words["白玫瑰"]);
            Assert.Equal(new[] { city, city }, rules.Select(b => RegionManagerV3.GetRegionText(b.Rule.Region)).ToArray());
            // The round looks the rank up on the city's search page (BiddingShenmaInstance, BQueueGetPreview: 省-市; 鞍山, not 安徽-马鞍山).
            MRegionCodeItem page = ShenmaWebRegionManager.GetItemByBiddingCode(rules[1].Rule.Region);
            Assert.Equal(region, ShenmaWebRegionManager.GetProvinceItemByCode(page.parentareacode).ProvinceItem.areaname + "-" + page.areaname);
            BidTemplate engine = new BidTemplate(DBType.BiddingShenma, new BiddingShenmaInstance(), new Pro.Bidding.Model.MBidSleep { LocalSleep = 0 }) { MinInterval = 0.2 };
            Assert.Equal(ECompleteStatus.BidSucced, engine.RunBidTask(new MRunTask { Bidding = rules[0], Rule = rules[0].Rule }));
        }

        [Fact]
        public void TheRuleEditorsOfferTheRegionsOfTheKeywordsPlan()
        {
            long id = BiddingShenmaTests.NewAccountId();
            Dictionary<string, long> words = Alone(id, "红玫瑰", "白玫瑰");
            Target(id, "湖北");
            // InitLoadingRegions: the keywords by account, the regions they share (指定地域 and its list).
            Dictionary<string, MRegionProvinceItem> shared = BiddingGetPlanRegions.GetRegionsByKeywordid(new Dictionary<long, List<string>> { { id, words.Values.Select(k => k.ToString()).ToList() } });
            MRegionProvinceItem province = Assert.Single(shared.Values);
            Assert.Equal(new[] { "湖北", "武汉" }, new[] { province.ProvinceItem.areaname, province.CityItems[0].areaname });
        }

        [Fact]
        public void TheAnalysisGridShowsEachRulesRegionDeviceGroupsRanksPricesAndEndAndFiltersByTheChanges()
        {
            long id = BiddingShenmaTests.NewAccountId();
            Dictionary<string, long> words = Alone(id, "红玫瑰", "白玫瑰");
            long red = words["红玫瑰"], white = words["白玫瑰"];
            // Rivals bid a little more on both, so each round raises the price from the second place to the first.
            foreach (string word in words.Keys) BiddingShenmaTests.AddKeyword(BiddingShenmaTests.NewAccountId(), word + id, 1.1, "www.r" + word.Length + id + ".example");
            // The editors' saves (getBiddingModel): a PC rule on 广州 and a mobile one with its starting mobile price.
            Func<long, EBiddingWays, MBidding> rule = (k, way) =>
            {
                MBidding r = Rule(id, k, way, EBiddingPause.Resume, 0);
                SaveBiddingManger.getBiddingModel(BKeyWord.GetBiddingList(new DBKey { Type = DBType.Bidding, Key = id.ToString() }, new List<string> { k.ToString() }).Single(), ref r);
                r.InitPrice = r.InitMobilePrice = r.MobilePrice = r.CurrentPrice;
                return r;
            };
            List<MBidding> rules = new List<MBidding> { rule(red, EBiddingWays.Once), rule(white, EBiddingWays.Mobile_Rank) };
            rules[0].Rule.Region = RegionManagerV3.GetRegionCode("广州");
            Rounds(() => BBidding.Insert(new DBKey { Type = DBType.Bidding_Shenma }, rules), red, white);

            // 调价分析's rows by the page's key (LoadDataByIndex, 导出).
            List<Pro.ProBiddingAd.Shenma.Model.BidShenmaAnalyticView> rows = BTask.GetAnalyticList(new DBKey { Type = DBType.Shenma_Bidding }, new[] { red, white }).OrderBy(v => v.KeywordId != red).Select(v =>
                { Pro.ProBiddingAd.Shenma.Model.BidShenmaAnalyticView row = new Pro.ProBiddingAd.Shenma.Model.BidShenmaAnalyticView(); row.Copy(v); return row; }).ToList();
            Assert.Equal(new[] { "广州 计算机 鲜花 玫瑰 头:2 头:1 1 BidSucced", "北京 移动设备 鲜花 玫瑰 头:2 头:1 1 BidSucced" },
                rows.Select(r => string.Join(" ", r.ShowRegion, r.ShowDevice, r.CampaignName, r.AdGroupName, r.ShowOrgRank, r.ShowCurrentRank, r.PostionChange, r.ShowStatus)).ToArray());
            List<MBidding> stored = BBidding.GetListSimple(new DBKey { Type = DBType.Bidding }, new[] { red.ToString(), white.ToString() }).OrderBy(b => b.KeywordId != red).ToList();
            Assert.True(rows[1].InitMobilePrice == 1.0 && rows[1].MobilePrice > 1.1, "mobile " + rows[1].MobilePrice);
            Assert.Equal(stored.Select(b => (DateTime?)b.FinishDate).ToArray(), rows.Select(r => r.EndTime).ToArray());
            // Scrolled, the grid puts the next page's loaded row into the shown one (ProCopyItem): it shows 白玫瑰's rule, and tells the grid.
            List<string> told = new List<string>();
            rows[0].PropertyChanged += (s, e) => told.Add(e.PropertyName);
            rows[0].Copy(rows[1]);
            Assert.Equal(new object[] { white, "白玫瑰" + id, "北京 移动设备", rows[1].MobilePrice, rows[1].EndTime }, new object[] { rows[0].KeywordId, rows[0].Keyword, rows[0].ShowRegion + " " + rows[0].ShowDevice, rows[0].MobilePrice, rows[0].EndTime });
            Assert.Contains("", told);

            // The page's 价格变化 and 排名变化 filters on the account node (_loadDataView): both rose.
            Func<string, SearchSign, List<long>> filtered = (column, sign) => BTask.GetKeywordAnsylistIds(new DBKey { Type = DBType.Shenma_Bidding }, new List<SqlWhere>
                { new SqlWhere { Connection = ConnectionSign.AND, ColumnName = EBidding.AccountId.ToString(), Search = SearchSign.EQUAL, Value = id.ToString() },
                  new SqlWhere { Connection = ConnectionSign.AND, ColumnName = column, Search = sign, Value = 0 } }, null).Select(long.Parse).OrderBy(k => k != red).ToList();
            Assert.Equal(new[] { red, white }, filtered("PcPriceChange", SearchSign.Greater));
            Assert.Empty(filtered("PcPriceChange", SearchSign.EQUAL));
            Assert.Equal(new[] { red, white }, filtered("PostionChange", SearchSign.Greater));
            Assert.Empty(filtered("PostionChange", SearchSign.Less));
        }

        [Theory]
        [InlineData("032_ProProBiddingAdShenma/src/CenterGrid/BiddingAnalyzes.xaml")]
        [InlineData("033_ProProBiddingAdSogou/src/CenterGrid/biddinganalyzes.xaml")]
        public void EachSortableAnalysisHeaderSortsByAColumnOfTheRuleRow(string page)
        {
            // The 调价分析 grid sends a header's SortMemberPath (else its binding's path) to the page's sort (ProSortBindingDataIndex).
            string root = System.IO.Path.GetFullPath(System.IO.Path.Combine(AppContext.BaseDirectory, "../../../../.."));
            List<string> sorts = System.Xml.Linq.XDocument.Load(System.IO.Path.Combine(root, page)).Descendants().Where(e => e.Name.LocalName.EndsWith("Column") && (string)e.Attribute("CanUserSort") != "False")
                .Select(e => (string)e.Attribute("SortMemberPath") ?? System.Text.RegularExpressions.Regex.Match((string)e.Attribute("Binding") ?? "", @"\{Binding (\w+)").Groups[1].Value).Where(n => n != "").ToList();
            Assert.True(sorts.Count >= 8, string.Join(",", sorts));
            // Each names a value the bidding row stores (a column no row fills sorts nothing).
            Assert.All(sorts.SelectMany(n => n.Split(',')), n => Assert.NotNull(typeof(MBidding).GetProperty(n, System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.IgnoreCase)));
        }

        [Fact]
        public void RoundsLeftRunningAreOfferedAtTheStartAndRunOn()
        {
            long id = BiddingShenmaTests.NewAccountId();
            Dictionary<string, long> words = Alone(id, "红玫瑰", "白玫瑰");
            List<MBidding> rules = words.Values.Select(k => Rule(id, k, EBiddingWays.Once, EBiddingPause.Resume, 0)).ToList();
            rules.ForEach(r => r.IsRunAtOnce = false);
            BBidding.Insert(new DBKey { Type = DBType.Bidding_Shenma }, rules);
            // A stopped program left a round of each running; the page's timer (started by another test) takes none meanwhile.
            ProjectMain.BiddingManager.MaxNumber = 0;
            try
            {
                foreach (MBidding r in rules)
                    BManager.ICommand_TaskInsert(DBType.BiddingShenma, new MTask { Biddinguuid = r.Biddinguuid, BeginTime = DateTime.Now, Status = (ECompleteStatus)BTask.Running, Priority = 9 });
                // The module's start (BiddingManager.Initialize), then what the page's start counts for its 继续/取消 tip
                // (ShowContinueControl: the running rounds).
                ProjectMain.BiddingManager.Initialize();
                Assert.Equal(rules.Select(r => r.Biddinguuid).OrderBy(u => u), BTask.GetRunningTasks(new DBKey { Type = DBType.BiddingShenma }).Intersect(rules.Select(r => r.Biddinguuid)).OrderBy(u => u));
            }
            finally
            {
                ProjectMain.BiddingManager.MaxNumber = 10;
            }
            // 继续 (ButtonContinue_Click): the page's timer runs them.
            Rounds(() => { }, words.Values.ToArray());
        }

        [Fact]
        public void AFinishedRoundsTaskRowKeepsItsRule()
        {
            long id = BiddingShenmaTests.NewAccountId();
            long word = Alone(id, "百合")["百合"];
            DBKey bids = new DBKey { Type = DBType.Bidding };
            DateTime before = DateTime.Now.AddSeconds(-1);

            Rounds(() => BBidding.Insert(new DBKey { Type = DBType.Bidding_Shenma }, new List<MBidding> { Rule(id, word, EBiddingWays.Once, EBiddingPause.Resume, 30) }), word);

            MBidding rule = BBidding.GetListSimple(bids, new[] { word }).Single();
            MTask round = Assert.Single(BTask.GetTaskuuidByBiddinguuid(bids, rule.Biddinguuid));
            Assert.Equal(rule.CompleteStatus, round.Status);
            Assert.InRange(round.BeginTime, before, round.EndTime);
        }
    }
}
