using System.Collections.Generic;
using Pro.Model.Bidding;
using Pro.PromotePlatformSogou;
using Xunit;

namespace Pro.Tests.Sogou
{
    public class SogouSearchPageTests
    {
        /// <summary>
        /// A search-result page made for the test: two top ads, one right ad, one natural result.
        /// </summary>
        private const string Page =
            "<html><body>" +
            "<!--Top ADV Start-->" +
            "<div class=\"biz_rb\" id=\"ad_leftresult_1\"><h3 class=\"biz_title\"><a href=\"http://a.example/x\">甲<em>鲜花</em>店</a></h3>首选花店<cite>www.a.example</cite><span class=\"biz_position\">1</span></div>" +
            "<div class=\"biz_rb\" id=\"ad_leftresult_2\"><h3 class=\"biz_title\"><a href=\"http://www.flower.example/rose\">乙玫瑰</a></h3>当天送达<cite>www.flower.example</cite><span class=\"biz_position\">2</span></div>" +
            "<!--Top ADV End-->" +
            "<div class=\"bizr_rb\"><h3 class=\"bizr_title\"><a href=\"http://c.example\">丙花店</a></h3><div class=\"bizr_ft\">右侧的花</div><div class=\"bizr_fb\"><a>c.example</a></div></div>" +
            "<div class=\"rb\"><h3 class=\"pt\"><a href=\"http://wiki.example/rose\">玫瑰 - 百科</a></h3><div class=\"ft\">玫瑰是蔷薇科植物</div><cite>wiki.example 2014-3-5</cite><div class=\"fb\">快照</div></div>" +
            "</body></html>";

        [Fact]
        public void TheSearchPageIsDecodedIntoItsAds()
        {
            SearchResultHtmlBean bean = MyServicePath.GetAdSearchBean(Page);

            Assert.Equal(2, bean.TopAds.Count);
            Assert.Equal("甲鲜花店", bean.TopAds[0].Adtitle);
            Assert.Equal("http://a.example/x", bean.TopAds[0].Adhref);
            Assert.Equal("首选花店", bean.TopAds[0].Addescription);
            Assert.Equal("www.flower.example", bean.TopAds[1].Adcite);
            Assert.Equal(2, bean.TopAds[1].Position);
            SEMAd right = Assert.Single(bean.RightAds);
            Assert.Equal("丙花店", right.Adtitle);
            Assert.Equal("c.example", right.Adcite);
            SEOAd natural = Assert.Single(bean.SearchContent);
            Assert.Equal("玫瑰 - 百科", natural.Adtitle);
            Assert.Equal("2014-3-5", natural.Receipt);
        }

        [Fact]
        public void OwnAdIsFoundByItsSite()
        {
            SearchResultHtmlBean bean = MyServicePath.GetAdSearchBean(Page);

            MADPostion own = MyServicePath.GetAdPostion(bean, new List<string> { "http://flower.example/" });
            MADPostion none = MyServicePath.GetAdPostion(bean, new List<string> { "http://nobody.example" });

            Assert.Equal(EPostionType.Left, own.Postion);
            Assert.Equal(2, own.Ranking);
            Assert.Equal(EPostionType.None, none.Postion);
            Assert.Equal(0, none.Ranking);
        }

        [Fact]
        public void CompressedTextComesBackTheSame()
        {
            string text = "搜狗推广 search page <div>玫瑰</div> " + new string('x', 3000);

            string packed = MyCompression.Compress(text);
            byte[] packedUtf8 = MyCompression.CompressToByteUtf8(text);

            Assert.NotEqual(text, packed);
            Assert.True(packedUtf8.Length < text.Length);
            Assert.Equal(text, new MyCompression().DECompress(packed));
            Assert.Equal(text, MyCompression.UNMakeGZipToStringUtf8(packedUtf8));
        }
    }
}
