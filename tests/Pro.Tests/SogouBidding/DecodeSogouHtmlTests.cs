using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Pro.ProBiddingAd.Sogou;
using Xunit;

namespace Pro.Tests.SogouBidding
{
    public class DecodeSogouHtmlTests
    {
        static DecodeSogouHtmlTests()
        {
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
        }

        /// <summary>
        /// The preview page as the Sogou API hands it over: the GBK text, DES (ECB) encrypted with the page key, as hex.
        /// </summary>
        private static string Encrypt(string html)
        {
            byte[] key = Enumerable.Range(0, 8).Select(i => Convert.ToByte("EE62EE40F3A8A842".Substring(i * 2, 2), 16)).ToArray();
            using (DES des = DES.Create())
            {
                des.Mode = CipherMode.ECB;
                des.Key = key;
                byte[] plain = Encoding.GetEncoding("GBK").GetBytes(html);
                byte[] cipher = des.CreateEncryptor().TransformFinalBlock(plain, 0, plain.Length);
                return string.Concat(cipher.Select(b => b.ToString("X2")));
            }
        }

        [Fact]
        public void APcPageIsDecryptedAndLosesItsPagerBlock()
        {
            string page = "<body><div id=\"main\"><h3>鲜花速递</h3></div><div class=\"p\" id=\"sogou_page_2\"><a href=\"?p=2\">2</a><div class=\"np\">下一页</div></div>\n<p>end</p></body>";

            Assert.Equal("<body><div id=\"main\"><h3>鲜花速递</h3></div><p>end</p></body>", DecodeSogouHtml.Decode(Encrypt(page), true));
        }

        [Fact]
        public void AMobilePageLosesItsNextPageLink()
        {
            string page = "<div class=\"ad\">鲜花</div><div class=\"pager\"><a href=\"?p=2\"><span>下一页</span></a></div>";

            Assert.Equal("<div class=\"ad\">鲜花</div><div class=\"pager\"></div>", DecodeSogouHtml.Decode(Encrypt(page), false));
        }
    }
}
