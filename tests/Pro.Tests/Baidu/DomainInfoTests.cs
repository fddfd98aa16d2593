using System.Net;
using Pro.GallaLor.CommonClass;
using StandIns.Web;
using Xunit;

namespace Pro.Tests.Baidu
{
    /// <summary>
    /// Domain info of the check page (003): the account's domains split from their stored list, and each
    /// domain's ICP number read from the lookup site's page (a page made here, served by the local web stand-in).
    /// </summary>
    [Collection("WebProxy")]
    public class DomainInfoTests
    {
        private const string Lookup = "http://www.icpchaxun.com/frame/icp.aspx";

        private static string Icp(LocalWebSites sites, string domain)
        {
            IWebProxy saved = WebRequest.DefaultWebProxy;
            WebRequest.DefaultWebProxy = new WebProxy(sites.ProxyAddress);
            try { return GetICP.GetWebSiteByGet(domain); }
            finally { WebRequest.DefaultWebProxy = saved; }
        }

        [Fact]
        public void IcpNumberIsTheTextOfTheFirstNofollowLink()
        {
            using (var sites = new LocalWebSites())
            {
                sites.SetPage(Lookup, "<html><a href=\"/home\">首页</a><td><a href=\"/x\" rel=\"nofollow\" target=\"_blank\">京ICP备12345678号</a></td>"
                                      + "<a href=\"/y\" rel=\"nofollow\" target=\"_blank\">沪ICP备1号</a></html>");
                Assert.Equal("京ICP备12345678号", Icp(sites, "shop.example"));
                Assert.Contains(sites.Requests, r => r.EndsWith("icpValue=shop.example"));
            }
        }

        [Fact]
        public void NoDomainOrNoRecordGivesNULL()
        {
            using (var sites = new LocalWebSites())
            {
                sites.SetPage(Lookup, "<html><a href=\"/home\">首页</a>没有备案信息</html>");
                Assert.Equal("NULL", Icp(sites, "none.example"));
                Assert.Equal("NULL", GetICP.GetWebSiteByGet(null));
            }
        }

        [Fact]
        public void DomainsAreSplitFromTheStoredList()
        {
            Assert.Equal(new[] { "  a.example ", " b.example  " }, GetDomain.GetDomains("[\"a.example\",\"b.example\"]"));
            Assert.Null(GetDomain.GetDomains(null));
        }
    }
}
