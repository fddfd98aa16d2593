/*
 * Splits a comma-separated response string into a list of entries, blanking bracket and quote
 * characters.
 */
using System;
using System.Collections.Generic;

namespace Pro.GallaLor.CommonClass
{
    public class GetDomain
    {
        /// <summary>
        /// 返回拆分的域名
        /// </summary>
        /// <param name="str">请求传回来的字符串</param>
        /// <returns>域名列表</returns>
        public static List<string> GetDomains(String str)
        {
            List<string> lststr = new List<string>();
            // Null input returns null rather than an empty list. The characters are replaced with
            // spaces, not removed, so ["a.com","b.com"] gives "  a.com " and " b.com  ".
            if (str != null)
            {
                var chars = str.Split(',');
                foreach (var c in chars)
                {
                    lststr.Add(c.Replace('[', ' ').Replace(']',' ').Replace('"',' '));
                }
                return lststr;
            }
            return null;
        }
    }
}
