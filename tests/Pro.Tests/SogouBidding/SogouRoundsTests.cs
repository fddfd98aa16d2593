using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Jwsem.sogouapi;
using Jwsem.sogouapi.Model;
using Pro.Bll.Bidding;
using Pro.Bll.ImportExport.Bidding;
using Pro.Bll.Sogou;
using Pro.Common;
using Pro.Model;
using Pro.Model.Bidding;
using Pro.Model.Sogou;
using Pro.Model.TreeModels;
using Pro.ProBiddingAd.Sogou;
using Pro.ProBiddingAd.Sogou.Common;
using Pro.ProjectInterfaces;
using Pro.RoutedProtocol;
using Pro.Tests.Sogou;
using Xunit;
using static Pro.Model.Enum.BaseEnum;

namespace Pro.Tests.SogouBidding
{
    /// <summary>
    /// The Sogou bidding page's rules: a running loop rule's rounds under the page's manager, the page's rule import,
    /// and the bidding folders: a folder's rules in the grid, 添加至调价文件夹, a folder listed, renamed and deleted.
    /// </summary>
    [Collection("Sogou")]
    public class SogouRoundsTests
    {
        static SogouRoundsTests()
        {
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            WpfTypesOnLinux.Install();
        }

        /// <summary>
        /// A downloaded account (红玫瑰 id*10+3 and 白玫瑰 id*10+4 in the plan 鲜花, group 玫瑰), each keyword alone on its
        /// search page, that the page's bidding works on.
        /// </summary>
        internal static long Downloaded(Action<SogouPlatformAccount> change = null)
        {
            long id = SogouAccountTests.NewAccountId();
            SogouPlatformAccount account = SogouBidDataTests.ManagedAccount(id);
            foreach (cpcType k in account.Keywords) k.cpc += id;
            if (change != null) change(account);
            ProjectMain.Settings.Add(new ISettingItem { AccountID = id.ToString(), AccountName = "flower" + id, AccountPassword = "pw", Platform = PlatformType.SogouWeb });
            Assert.Equal(ResultRouted.EState.Complete, SogouBidDataTests.AccountDownload(id, "pw").State);
            return id;
        }

        [Fact]
        public void ARunningLoopRuleRunsItsNextRoundsAndNoneOncePaused()
        {
            long id = Downloaded(), red = id * 10 + 3;
            DBKey bid = new DBKey { Type = DBType.Bid };
            VKeyWord k = BKeyword.GetBiddingList(new DBKey { Type = DBType.Account, Key = id.ToString() }, new List<string> { red.ToString() }).Single();
            // The PC editor's save (BiddingRule under 倍赢): a running loop rule, run at once, its next round due at once.
            BBidding.Insert(new DBKey { Type = DBType.倍赢 }, new List<MBidding> { new MBidding { AccountId = id, CampaignId = k.PlanID, AdGroupId = k.GroupID, KeywordId = red,
                Keyword = k.KeyWord, CurrentPrice = k.PriceBackup, Ways = EBiddingWays.循环出价, BiddingPause = EBiddingPause.恢复任务, IsRunAtOnce = true,
                Rule = new MBiddingRules { AdRankBegin = 1, AdRankEnd = 1, MinBid = 0.1, MaxBid = 5, Region = "1000", ScheduleInterval = 0 } } });
            string uuid = BBidding.GetListSimple(bid, new[] { red }).Single().Biddinguuid;
            Func<int> ended = () => BTask.GetTaskuuidByBiddinguuid(bid, uuid).Count(t => t.Status == ECompleteStatus.BidSucced);
            Func<bool> pending = () => BTask.GetTaskuuidByBiddinguuid(bid, uuid).Any(t => t.Status != ECompleteStatus.BidSucced);

            // The page's bidding manager runs round 1, then the rounds each one queues.
            string running;
            ProjectMain.BiddingManager.ShowContinueControl(out running);
            ProjectMain.BiddingManager.InitPause();
            Stopwatch wait = Stopwatch.StartNew();
            while (ended() < 3 && wait.Elapsed < TimeSpan.FromSeconds(60)) Thread.Sleep(300);
            Assert.True(ended() >= 3, "rounds run: " + ended());

            // The page's 暂停 (But_Pause_Click): the queued round is dropped and none follows.
            BBidding.BiddingPause(bid, BBidding.GetList(bid, new List<string> { red.ToString() }));
            wait.Restart();
            while (pending() && wait.Elapsed < TimeSpan.FromSeconds(30)) Thread.Sleep(300);
            int last = ended();
            Thread.Sleep(4000);
            Assert.False(pending());
            Assert.Equal(last, ended());
        }

        [Fact]
        public void RulesOnAnyProvinceReadTheirRankOnThePcAndMobilePages()
        {
            long id = Downloaded(), red = id * 10 + 3, white = id * 10 + 4;
            DBKey page = new DBKey { Type = DBType.Account, Key = id.ToString() };
            // The editors' once rules on a province of their plan (its code in the platform's region table): 红玫瑰 PC on 天津
            // (BiddingRule under 倍赢), 白玫瑰 mobile on 广东 (BiddingRuleMobile under 移动调价).
            Func<long, EBiddingWays, string, MBidding> rule = (keywordId, way, province) =>
            {
                VKeyWord k = BKeyword.GetBiddingList(page, new List<string> { keywordId.ToString() }).Single();
                return new MBidding { AccountId = id, CampaignId = k.PlanID, AdGroupId = k.GroupID, KeywordId = keywordId, Keyword = k.KeyWord, CurrentPrice = k.PriceBackup,
                    Ways = way, BiddingPause = EBiddingPause.启用, IsRunAtOnce = true, Rule = new MBiddingRules { AdRankBegin = 1, AdRankEnd = 1, MinBid = 0.1, MaxBid = 5,
                    Region = Jwsem.sogouapi.Common.RegionBiddingManager.GetRegionItemByText(province).areacode } };
            };
            BBidding.Insert(new DBKey { Type = DBType.倍赢 }, new List<MBidding> { rule(red, EBiddingWays.调整一次, "天津") });
            BBidding.Insert(new DBKey { Type = DBType.移动调价 }, new List<MBidding> { rule(white, EBiddingWays.单次出价, "广东") });

            // The page's bidding manager runs their rounds, each reading its rank on the province's page.
            string running;
            ProjectMain.BiddingManager.ShowContinueControl(out running);
            ProjectMain.BiddingManager.InitPause();
            Stopwatch wait = Stopwatch.StartNew();
            Func<List<MBidding>> rows = () => BBidding.GetListSimple(new DBKey { Type = DBType.Bid }, new[] { red, white }).OrderBy(b => b.KeywordId).ToList();
            while (rows().Any(b => b.FinishDate == default(DateTime)) && wait.Elapsed < TimeSpan.FromSeconds(90)) Thread.Sleep(500);
            Assert.Equal(new[] { ECompleteStatus.BidSucced, ECompleteStatus.BidSucced }, rows().Select(b => b.CompleteStatus).ToArray());
        }

        [Fact]
        public void TheRuleImportFindsTheSogouKeywordsAndRefusesABadPriceRange()
        {
            // The plan's mobile rate is 0.5 and 白玫瑰 is at 1.25, so its mobile bid is a half cent.
            long id = Downloaded(a => { a.Plans[0].mobilePriceRate = 0.5; a.Keywords[1].price = 1.25; }), red = id * 10 + 3, white = id * 10 + 4;
            string file = Path.Combine(Path.GetTempPath(), "sogou-rules-" + id + ".csv");
            File.WriteAllText(file, "账户,关键词ID,推广计划名称,推广单元名称,关键词,最低出价,最高出价,目标排名(起),目标排名(止),文件夹\r\n" +
                "flower" + id + "," + red + ",鲜花,玫瑰,红玫瑰" + id + ",0.5,3,1,2,\r\n" +
                "flower" + id + ",,鲜花,玫瑰,白玫瑰" + id + ",0.4,2,2,2,\r\n" +
                "flower" + id + "," + red + ",鲜花,玫瑰,红玫瑰" + id + ",3,1,1,1,\r\n", new UTF8Encoding(true));
            // 红玫瑰 already has a running loop rule (the PC editor's save).
            BBidding.Insert(new DBKey { Type = DBType.倍赢 }, new List<MBidding> { new MBidding { AccountId = id, KeywordId = red, Keyword = "红玫瑰" + id, Ways = EBiddingWays.循环出价,
                BiddingPause = EBiddingPause.恢复任务, Rule = new MBiddingRules { AdRankBegin = 1, AdRankEnd = 1, MinBid = 0.1, MaxBid = 5, ScheduleInterval = 30,
                Type = EBiddingRulesType.指定范围_左侧, Region = "1100" } } });

            // 导入 of the page's import window (Import_Submit_Command_Click) with the page's accounts.
            DBKey key = new DBKey { Type = DBType.SogouBidding };
            ImportBidOperat import = new ImportBidOperat(file, DBType.SogouBidding, key.Type.GetAttachBinderDataValue(), DBType.SogouBidding, ImportType.AddEdit, default(Pro.Model.Enum.DataType),
                key, new Dictionary<string, long> { { "flower" + id, id } });
            ManualResetEventSlim done = new ManualResetEventSlim();
            import.ProgressCompleted += (s, e) => done.Set();
            import.StartParsing();
            Assert.True(done.Wait(TimeSpan.FromSeconds(30)));
            File.Delete(file);

            Assert.Equal(new[] { "成功", "成功", "失败：出价范围不正确" }, import.LiCsvData.Select(r => r.Last()).ToArray());
            List<MBidding> rules = BBidding.GetList(new DBKey { Type = DBType.Bid }, new List<string> { red.ToString(), white.ToString() }).OrderBy(b => b.KeywordId).ToList();
            Assert.Equal(new[] { "0.5-3:1-2", "0.4-2:2-2" }, rules.Select(b => b.Rule.MinBid + "-" + b.Rule.MaxBid + ":" + b.Rule.AdRankBegin + "-" + b.Rule.AdRankEnd).ToArray());
            // 红玫瑰's rule keeps its way and runs on; the new one is stored paused, as 暂停 stores a rule (its pause and state).
            Assert.Equal(new[] { EBiddingWays.循环出价, EBiddingWays.Once }, rules.Select(b => b.Ways).ToArray());
            Assert.Equal(new[] { EBiddingPause.恢复任务, EBiddingPause.Pause }, rules.Select(b => b.BiddingPause).ToArray());
            Assert.Equal(EBiddingStatus.Pause, rules[1].BiddingStatus);
            // 红玫瑰's rule keeps its interval, type and region; the new one gets the editor's default region (all regions).
            Assert.Equal(new[] { "30:指定范围_左侧:1100", "0:NONE:1000" }, rules.Select(b => b.Rule.ScheduleInterval + ":" + b.Rule.Type + ":" + b.Rule.Region).ToArray());
            // The new one takes from 白玫瑰 what the PC editor takes: names, match type, state, url, the plan's rate and its mobile bid,
            // rounded as the page's rounds round it (half away from zero); the editor stores the keyword lookup's mobile bid.
            Assert.Equal(0.63, BKeyword.GetBiddingList(new DBKey { Type = DBType.Account, Key = id.ToString() }, new List<string> { white.ToString() }).Single().VMobilePrice);
            Assert.Equal("鲜花/玫瑰/1/35/http://flower.example/0.5/0.63/0.63", rules[1].Campaign + "/" + rules[1].AdGroupName + "/" + rules[1].MatchType + "/" + rules[1].KeywordStatus
                + "/" + rules[1].Visiturl + "/" + rules[1].PriceRatio + "/" + rules[1].MobilePrice + "/" + rules[1].InitMobilePrice);
        }

        [Fact]
        public void AFolderNodeListsItsRulesByStateSearchAndSort()
        {
            long first = 600000000L + new Random().Next(1, 99999999);
            string tag = first.ToString();
            // The editors' saves (BiddingRule under 倍赢): 红玫瑰 and 白玫瑰 running, 百合 paused; 绿萝 running, in another folder.
            Func<long, string, EBiddingPause, MBidding> rule = (keywordId, word, pause) => new MBidding { KeywordId = keywordId, Keyword = word + tag, Ways = EBiddingWays.循环出价,
                BiddingPause = pause, Rule = new MBiddingRules { AdRankBegin = 1, AdRankEnd = 1, MinBid = 0.5, MaxBid = 3 } };
            BBidding.Insert(new DBKey { Type = DBType.倍赢 }, new List<MBidding> { rule(first, "红玫瑰", EBiddingPause.恢复任务), rule(first + 1, "白玫瑰", EBiddingPause.恢复任务),
                rule(first + 2, "百合", EBiddingPause.暂停), rule(first + 3, "绿萝", EBiddingPause.恢复任务) });

            // 添加至调价文件夹 on the page (its bidding key) puts them into two folders.
            DBKey bid = new DBKey { Type = DBType.Bid };
            MFolder flowers = new MFolder { Folderuuid = Guid.NewGuid().ToString(), Name = "鲜花" + tag }, plants = new MFolder { Folderuuid = Guid.NewGuid().ToString(), Name = "绿植" + tag };
            new BFolder().ResetFolder(bid, flowers, new List<string> { first.ToString(), (first + 1).ToString(), (first + 2).ToString() });
            new BFolder().ResetFolder(bid, plants, new List<string> { (first + 3).ToString() });

            // The folder's node (GetLocalFolderList: BiddingFolder, its id) read as the grid's load reads a folder (case 3): its
            // folder, a quick search on the pause column, the search bar's text, sorted by the keyword column.
            Assert.Equal(TreeItemType.FolderList, TreeItemType.BiddingFolder);
            Func<SqlWhere, long[]> grid = where =>
            {
                List<SqlWhere> wheres = new List<SqlWhere> { new SqlWhere { ColumnName = EFolder.Folderuuid.ToString(), Search = SearchSign.EqualTo, Value = flowers.Folderuuid } };
                if (where != null) wheres.Add(where);
                return BFolderRelation.GetKeywordIds(bid, wheres, new List<SqlSort> { new SqlSort { ColumnName = EBidding.keyword.ToString(), Order = Order.Asc } }).Select(long.Parse).ToArray();
            };
            Assert.Equal(new[] { first + 1, first + 2, first }, grid(null));
            Assert.Equal(new[] { first + 1, first }, grid(new SqlWhere { Connection = ConnectionSign.None, ColumnName = EBidding.pause.ToString(), Search = SearchSign.EqualTo, Value = (int)EBiddingPause.Bidding })); // 启动
            Assert.Equal(new[] { first + 2 }, grid(new SqlWhere { Connection = ConnectionSign.None, ColumnName = EBidding.pause.ToString(), Search = SearchSign.EqualTo, Value = (int)EBiddingPause.Pause })); // 暂停
            Assert.Equal(new[] { first + 1, first }, grid(new SqlWhere { Connection = ConnectionSign.None, Wheres = new List<SqlWhere>
                { new SqlWhere { Connection = ConnectionSign.Or, ColumnName = EBidding.keyword.ToString(), Search = SearchSign.Like, Value = "%玫瑰%" } } }));

            // 调价分析's rows of the folder (its key): no round has ended, so 完成时间 is blank.
            Assert.All(BTask.GetAnalyticList(new DBKey { Type = DBType.BiddingSogou }, grid(null)), v =>
                { Pro.ProBiddingAd.Sogou.Model.BidSogouAnalyticView row = new Pro.ProBiddingAd.Sogou.Model.BidSogouAnalyticView(); row.Copy(v); Assert.Null(row.EndTime); });
        }

        [Fact]
        public void AddingToANewFolderTakesTheKeywordsWithRules()
        {
            long first = 600000000L + new Random().Next(1, 99999999);
            // The PC editor's save (BiddingRule under 倍赢) gives 红玫瑰 and 白玫瑰 rules; 百合 has none.
            BBidding.Insert(new DBKey { Type = DBType.倍赢 }, new List<MBidding> { new MBidding { KeywordId = first, Keyword = "红玫瑰", Ways = EBiddingWays.循环出价 },
                new MBidding { KeywordId = first + 1, Keyword = "白玫瑰", Ways = EBiddingWays.循环出价 } });

            // The page's rule lookup (_loadBiddinguuidData) under its bidding key and columns.
            DBKey bid = new DBKey { Type = DBType.Bid };
            BiddinguuidManager.DicClear();
            foreach (MBidding m in BBidding.GetList(bid, null, null, null, null, new EBidding[] { EBidding.SOGOU_KEYWORDID, EBidding.BIDDINGUUID }))
                BiddinguuidManager.DicAdd(m.KeywordId.ToString(), m.Biddinguuid);

            // 添加至调价文件夹 → 新建调价文件夹 (Cbox_Folder_SelectionChanged) with the three selected: the new folder is saved,
            // then the keywords with a rule go in.
            List<string> selected = new List<string> { first.ToString(), (first + 1).ToString(), (first + 2).ToString() };
            List<string> ruled = selected.Where(BiddinguuidManager.DicFind).ToList();
            MFolder folder = new MFolder { Folderuuid = Guid.NewGuid().ToString(), Name = "鲜花" + first, CreateTime = DateTime.Now };
            bool saved;
            new BFolder().SaveFolder(bid, folder, new List<string>(), out saved);
            new BFolder().ResetFolder(bid, folder, ruled);
            Assert.Equal(new[] { "鲜花" + first, "鲜花" + first, "" }, selected.Select(k => BFolderRelation.FolderName(bid, long.Parse(k))).ToArray());
        }

        [Fact]
        public void AFolderIsFilledListedRenamedAndDeletedWithItsKeywordsLeavingIt()
        {
            long first = 600000000L + new Random().Next(1, 99999999);
            string tag = first.ToString();
            BBidding.Insert(new DBKey { Type = DBType.倍赢 }, new List<MBidding> { new MBidding { KeywordId = first, Keyword = "红玫瑰" + tag, Ways = EBiddingWays.循环出价 },
                new MBidding { KeywordId = first + 1, Keyword = "白玫瑰" + tag, Ways = EBiddingWays.循环出价 } });
            DBKey bid = new DBKey { Type = DBType.Bid };
            MFolder flowers = new MFolder { Folderuuid = Guid.NewGuid().ToString(), Name = "鲜花" + tag, CreateTime = DateTime.Now },
                plants = new MFolder { Folderuuid = Guid.NewGuid().ToString(), Name = "绿植" + tag, CreateTime = DateTime.Now.AddMinutes(-1) };
            new BFolder().ResetFolder(bid, flowers, new List<string> { first.ToString() });
            new BFolder().ResetFolder(bid, plants, new List<string>());
            // 添加至调价文件夹 into 鲜花 through the combo's item (its id and name): it keeps 红玫瑰 and its row, and takes 白玫瑰.
            new BFolder().ResetFolder(bid, new MFolder { Folderuuid = flowers.Folderuuid, Name = flowers.Name }, new List<string> { (first + 1).ToString() });
            Assert.Equal(new[] { "鲜花" + tag, "鲜花" + tag }, new[] { first, first + 1 }.Select(k => BFolderRelation.FolderName(bid, k)).ToArray());

            // The 文件夹 tab and the folder combo (GetLocalFolderList on the hidden folder node, its key the page's bidding key):
            // newest first.
            Func<string[]> listed = () => BFolder.GetTreeFolders(bid).Where(f => f.Name.EndsWith(tag)).OrderByDescending(f => f.CreateTime).Select(f => f.Name).ToArray();
            Assert.Equal(new[] { "鲜花" + tag, "绿植" + tag }, listed());

            // F2 on the folder node (FolderEditCommand: EditFolderExcute takes the node's type, BiddingFolder) and the rename
            // window's 确定 (EditBiddingFolder under its key): another folder's name is refused, a new one saved.
            Assert.Equal(TreeItemType.BiddingFolder, TreeItemType.BiddingFolderItem);
            MFolder edited = BFolder.GetMFolder(bid, flowers.Folderuuid);
            DBKey window = new DBKey { Type = DBType.SogouBidding };
            Assert.True(BFolder.IsExistFolderName(window, "绿植" + tag, edited.Folderuuid));
            edited.Name = "花卉" + tag;
            Assert.False(BFolder.IsExistFolderName(window, edited.Name, edited.Folderuuid));
            new BFolder().Update(window, new List<MFolder> { edited }, null);
            Assert.Equal(new[] { "花卉" + tag, "绿植" + tag }, listed());
            Assert.Equal("花卉" + tag, BFolderRelation.FolderName(bid, first + 1));

            // Delete on the folder node (FolderDeleteCommand: DeleteFolderExcute): the folder goes, its keywords leave it and
            // keep their rules.
            Assert.True(BFolder.Delete(bid, flowers.Folderuuid));
            Assert.Equal(new[] { "绿植" + tag }, listed());
            Assert.Equal(new[] { "", "" }, new[] { first, first + 1 }.Select(k => BFolderRelation.FolderName(bid, k)).ToArray());
            Assert.Equal(2, BBidding.GetList(bid, new[] { first, first + 1 }).Count);
        }
    }
}
