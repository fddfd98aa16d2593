using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using Pro.ProIdeaSearch.Common;
using Pro.ProIdeaSearch.Model;
using StandIns.Web;
using Xunit;

namespace Pro.Tests.Baidu
{
    /// <summary>
    /// Idea search (034): the search page for a keyword (a page made here, served by the local web stand-in)
    /// is read for its ads, which become ideas rated by position, and the ideas are exported to a file.
    /// </summary>
    [Collection("WebProxy")]
    public class IdeaSearchTests
    {
        private const string Page =
            "<html><body>" +
            "<div id=\"3001\" class=\"ec_pp_f\"><h3><a href=\"http://a.example/\">鲜花 <em>速递</em></a></h3>" +
            "<div class=\"ec_desc\">同城鲜花,3小时送达</div><span class=\"ec_url\">www.a.example</span></div>" +
            "<div id=\"3002\"><h3><a href=\"http://b.example/\">花店</a></h3><div class=\"c-abstract\">玫瑰,百合</div><span class=\"c-showurl\">b.example</span></div>" +
            "<div id=\"4001\"><h3><a href=\"http://c.example/\">买花</a></h3><div class=\"ec_desc\">全国配送</div><span class=\"ec_url\">c.example</span></div>" +
            "<div id=\"content\">自然结果</div></body></html>";

        [Fact]
        public void AdsOfTheSearchPageBecomeRatedIdeasAndAreExported()
        {
            var ideas = new List<MIdea>();
            using (var sites = new LocalWebSites())
            {
                sites.SetPage("http://www.baidu.com/s?wd=", Page);
                IWebProxy saved = WebRequest.DefaultWebProxy;
                WebRequest.DefaultWebProxy = new WebProxy(sites.ProxyAddress);
                try
                {
                    IdeaSearchManager.ThreadDelety = 0;
                    IdeaSearchManager.DoSearch(new List<string> { "鲜花" });
                    // The search runs on its own worker; the pool is read once it has asked for the page.
                    var waited = System.Diagnostics.Stopwatch.StartNew();
                    while (sites.Requests.Count == 0 && waited.ElapsedMilliseconds < 10000) System.Threading.Thread.Sleep(20);
                    for (int i = 0; i < 3; i++) ideas.Add(IdeaSearchManager.ReadPoolData());
                }
                finally
                {
                    WebRequest.DefaultWebProxy = saved;
                }
                Assert.Contains(sites.Requests, r => r.StartsWith("http://www.baidu.com/s?wd="));
            }

            Assert.Equal(new[] { "鲜花 速递", "花店", "买花" }, ideas.ConvertAll(i => i.IdeaTitle));
            Assert.Equal(new[] { "5", "5", "2" }, ideas.ConvertAll(i => i.Rank));
            Assert.All(ideas, i => Assert.Equal("鲜花", i.Keyword));

            string file = Path.Combine(Path.GetTempPath(), "ideas_" + System.Guid.NewGuid().ToString("N") + ".csv");
            try
            {
                var export = new ExportSearchIdea(ideas);
                export.ExportTo(file);
                Assert.True(export.ExportSuccess);
                string[] lines = File.ReadAllLines(file, Encoding.Unicode);
                Assert.Equal("创意标题\t创意描述1\t创意描述2\t显示URL", lines[0]);
                Assert.Equal("鲜花 速递\t\"同城鲜花,3小时送达\"\t\twww.a.example", lines[1]);
                Assert.Equal("花店\t\"玫瑰,百合\"\t\tb.example", lines[2]);
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
