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
using Pro.ProjectInterfaces;
using Pro.RoutedProtocol;
using Pro.Tests.Sogou;
using Xunit;
using static Pro.Model.Enum.BaseEnum;

namespace Pro.Tests.SogouBidding
{
    /// <summary>
    /// The Sogou bidding page's rules: a running loop rule's rounds under the page's manager, the page's rule import,
    /// and a bidding folder's rules in the grid.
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
        internal static long Downloaded()
        {
            long id = SogouAccountTests.NewAccountId();
            foreach (cpcType k in SogouBidDataTests.ManagedAccount(id).Keywords) k.cpc += id;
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
        public void TheRuleImportFindsTheSogouKeywordsAndRefusesABadPriceRange()
        {
            long id = Downloaded(), red = id * 10 + 3, white = id * 10 + 4;
            string file = Path.Combine(Path.GetTempPath(), "sogou-rules-" + id + ".csv");
            File.WriteAllText(file, "账户,关键词ID,推广计划名称,推广单元名称,关键词,最低出价,最高出价,目标排名(起),目标排名(止),文件夹\r\n" +
                "flower" + id + "," + red + ",鲜花,玫瑰,红玫瑰" + id + ",0.5,3,1,2,\r\n" +
                "flower" + id + ",,鲜花,玫瑰,白玫瑰" + id + ",0.4,2,2,2,\r\n" +
                "flower" + id + "," + red + ",鲜花,玫瑰,红玫瑰" + id + ",3,1,1,1,\r\n", new UTF8Encoding(true));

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
            // Both are stored paused, as a rule saved without starting it: the 暂停 leaf (pause column) lists them.
            List<SqlWhere> paused = new List<SqlWhere> { new SqlWhere { Connection = ConnectionSign.None, ColumnName = EBidding.pause.ToString(), Search = SearchSign.EqualTo, Value = (int)EBiddingPause.Pause } };
            Assert.Equal(new[] { red, white }, BBidding.GetKeywordIds(new DBKey { Type = DBType.Bid }, paused).Select(long.Parse).Where(k => k == red || k == white).OrderBy(k => k).ToArray());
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
        }
    }
}
