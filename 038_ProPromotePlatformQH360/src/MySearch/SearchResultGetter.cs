/*
 * Fetches one search-results page for a keyword and adds the parsed result to the shared context.
 * Extent sends a GET to context.RequestUrl using context.Cookies and merges the reply's cookies
 * back into them. It reads the body as UTF-8, decompressing it first when Content-Encoding is
 * gzip. It then passes the text with context.SingleKeyword to HtmlParsing.GetSearchResultBean and
 * appends the result to context.SearchResult.
 */
using Pro.Common;
using Pro.PromotePlatformBaidu;
using MyHttpWebRequest = Pro.PromotePlatformSogou.MyHttpWebRequest;
using System;
using System.IO;
using System.Net;
using System.Text;

namespace Pro.PromotePlatformQH360.MySearch
{
	internal class SearchResultGetter : IIdeaExtent
	{
		public void Extent(IdeaExtentContext context)
		{
			string requestUrl = context.RequestUrl;
			using (HttpWebResponse httpWebResponse = MyHttpWebRequest.GetHttpWebResponse(context.Cookies, requestUrl, "GET", null))
			{
				context.Cookies.Add(httpWebResponse.Cookies);
				HttpStatusCode statusCode = httpWebResponse.StatusCode;
				if (string.Equals(httpWebResponse.Headers["Content-Encoding"], "gzip", StringComparison.OrdinalIgnoreCase))
				{
					if (!"GET".Equals("HEAD", StringComparison.CurrentCultureIgnoreCase))
					{
						context.SearchResult.Add(HtmlParsing.GetSearchResultBean(context.SingleKeyword, MyCompression.UnMakeGZipToString(httpWebResponse.GetResponseStream(), Encoding.UTF8)));
					}
				}
				else
				{
					using (StreamReader streamReader = new StreamReader(httpWebResponse.GetResponseStream(), Encoding.UTF8))
					{
						context.SearchResult.Add(HtmlParsing.GetSearchResultBean(context.SingleKeyword, streamReader.ReadToEnd()));
					}
				}
			}
		}
	}
}
