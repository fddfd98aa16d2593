/*
 * Fetches a domain's ICP filing with a GET request to an online lookup page, then scrapes the text
 * of the first nofollow, _blank link in the returned HTML; it returns the literal string "NULL"
 * for a null domain or when no link matches.
 */
using System;
using System.Linq;
using System.Text;
using System.Net;
using System.IO;
namespace Pro.GallaLor.CommonClass
{
    public class GetICP
    {
        public static string GetWebSiteByGet(string weburl)   //通过GET方式访问网站并截取ICP备案
        {
            if (weburl != null)
            {
                string html = "http://www.icpchaxun.com/frame/icp.aspx?icpType=-1&icpValue=" + weburl;
                HttpWebRequest requestgetcp = (HttpWebRequest)WebRequest.Create(html);
                requestgetcp.Method = "GET";
                HttpWebResponse responsegetcp = (HttpWebResponse)requestgetcp.GetResponse();
                StreamReader readergetcp = new StreamReader(responsegetcp.GetResponseStream(), Encoding.GetEncoding("utf-8"));
                string resultgetcp = readergetcp.ReadToEnd();
                readergetcp.Close();
                readergetcp.Dispose();
                responsegetcp.Close();
                // Splitting on "<a" and "/a>" leaves each link as a piece shaped like ` href=..
                // rel="nofollow" target="_blank">TEXT<`.
                string[] strs = resultgetcp.Split(new string[] { "<a", "/a>" }, StringSplitOptions.None);
                foreach (string str in strs)
                {
                    if (str.Contains("rel=\"nofollow\" target=\"_blank\""))
                    {
                        int a = str.IndexOf(">");
                        int b = str.IndexOf("<");
                        // The text lies between the first '>' and the first '<': with '>' at index
                        // 40 and '<' at 44, Substring(41, 3) returns the three characters between
                        // them.
                        return str.Substring(a + 1, b - a - 1);
                    }
                }
            }
            return "NULL";
        }
    }
}
