using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Pro.Model;
using Pro.Model.Bidding;
using Pro.ProBiddingAd.BaseSetManager;
using Xunit;

namespace Pro.Tests.ShenmaModule
{
    /// <summary>
    /// Controls of the Shenma keyword-bidding page's 设置 tab (032) beneath its windows: 查看排名 and 取消调价.
    /// </summary>
    public class SettingsPageControlsTests
    {
        [Fact]
        public void TheRankCheckReportsTheRanksOfTheKeywordsSearchPage()
        {
            long id = BiddingShenmaTests.NewAccountId();
            Dictionary<string, long> words = BiddingPageTests.Alone(id, "红玫瑰", "白玫瑰");
            // A rival bids a little more on 白玫瑰, so it shows second.
            BiddingShenmaTests.AddKeyword(BiddingShenmaTests.NewAccountId(), "白玫瑰" + id, 1.1, "www.rival" + id + ".example");

            // CheckRanking's 查看 on the two (北京): the account's keywords under its key, looked up by GetShenmaRank on the
            // mobile page; the page's RankFresh takes each report under that key.
            Dictionary<long, SetKeywordModule> found = new Dictionary<long, SetKeywordModule>();
            ManualResetEventSlim done = new ManualResetEventSlim();
            FindRankHandler handler = m => { lock (found) if (m.AccountId == id && m.State != RankSate.GetRanking) { found[m.KeywordId] = m; if (found.Count == 2) done.Set(); } };
            SetKeywordDictionary.RankHandlerEvent += handler;
            try
            {
                BiddingShowRankManager.SetKeywordTask(new DBKey { Type = DBType.Shenma, Key = id.ToString() }, "1000", new GetShenmaRank(), true,
                    words.Values.Select(k => k.ToString()).ToList());
                Assert.True(done.Wait(TimeSpan.FromSeconds(60)), "no ranks reported");
            }
            finally
            {
                SetKeywordDictionary.RankHandlerEvent -= handler;
            }

            Assert.Equal(new[] { "Shenma 头部:1", "Shenma 头部:2" }, new[] { found[words["红玫瑰"]], found[words["白玫瑰"]] }.Select(m => m.DBkey.Type + " " + m.PostionType + ":" + m.Rank).ToArray());
            Assert.All(found.Values, m => Assert.False(string.IsNullOrEmpty(m.MobileSnapShotPath)));
        }

        [Fact]
        public void CancelBiddingOffersItsThreeRangesInTheOrderItsHandlerReads()
        {
            // CanelBidding switches on the box's SelectedIndex: 0 the selected keywords, 1 the current account, 2 all accounts.
            string root = System.IO.Path.GetFullPath(System.IO.Path.Combine(AppContext.BaseDirectory, "../../../../.."));
            System.Xml.Linq.XElement box = System.Xml.Linq.XDocument.Load(System.IO.Path.Combine(root, "032_ProProBiddingAdShenma/src/CenterGrid/BiddingSettings.xaml")).Descendants()
                .Single(e => e.Attributes().Any(a => a.Name.LocalName == "Name" && a.Value == "Combo_Delete"));
            Assert.Equal(new[] { "已选择", "当前账户", "所有账户" }, box.Elements().Select(e => (string)e.Attribute("Content")).ToArray());
        }
    }
}
