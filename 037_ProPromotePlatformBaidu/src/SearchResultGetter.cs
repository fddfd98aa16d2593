/*
 * Issues a GET to the context's request URL with the context's cookies, merges the response
 * cookies back into them, decodes the body as UTF-8 (gunzipping when the response says gzip), and
 * appends the search result parsed for the context's single keyword to the context's results.
 */
using Pro.API;
using MyHttpWebRequest = Pro.PromotePlatformSogou.MyHttpWebRequest;
using Pro.Common;
using System;
using System.Text;
using System.Net;
using System.IO;
using System.Drawing.Imaging;
using System.Web;

namespace Pro.PromotePlatformBaidu
{
    internal class SearchResultGetter : IIdeaExtent
    {
        public void Extent(IdeaExtentContext context)
        {
            string searchUrl = context.RequestUrl;
            using (HttpWebResponse response = MyHttpWebRequest.GetHttpWebResponse(context.Cookies, searchUrl, "GET", null))
            {
                // Merging into the shared cookie collection lets later requests on this context
                // send these cookies.
                context.Cookies.Add(response.Cookies);
                var sta = response.StatusCode;
                // The comparison ignores case; a missing header gives null and takes the plain
                // branch.
                if (string.Equals(response.Headers["Content-Encoding"], "gzip", StringComparison.OrdinalIgnoreCase))
                {// 如果使用了GZip则先解压
                    if (!"HEAD".Equals("GET", StringComparison.CurrentCultureIgnoreCase))//HEAD请求无数据
                    {
                        context.SearchResult.Add(HtmlParsing.GetSearchResultBean(context.SingleKeyword, MyCompression.UnMakeGZipToString(response.GetResponseStream(), Encoding.UTF8)));
                    }
                }
                else
                {
                    // Both branches decode as UTF-8 whatever charset the server declares.
                    using (StreamReader myStreamReader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
                    {
                        context.SearchResult.Add(HtmlParsing.GetSearchResultBean(context.SingleKeyword, myStreamReader.ReadToEnd()));
                    }
                }
            }
        }
    }
}
