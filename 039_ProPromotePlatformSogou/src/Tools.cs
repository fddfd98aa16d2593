/*
 * Finds opening tags of a given element that carry a given attribute and returns the full text of
 * each tag in document order, rather than the attribute value. Matching ignores case.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Pro.PromotePlatformSogou
{
    class Tools
    {
        /// <summary>
        /// 搜索源码指定元素，返回匹配结果
        /// </summary>
        /// <param name="source"></param>
        /// <param name="element"></param>
        /// <param name="attr"></param>
        /// <returns></returns>
        #region HtmlElementMatch
        public static List<string> HtmlElementMatch(string source, string element, string attr)
        {
            List<string> lst = new List<string>();
            // element and attr are placed into the pattern as regex text, so any regex
            // metacharacters in them take effect.
            var pattern = "<" + element + "[^<>]*?\\s" + attr + "=['\"]?(.*?)['\"]?\\s.*?>";
            // NextMatch resumes after the previous match, so tags are reported once each and in
            // source order.
            for (var match = Regex.Match(source, pattern, RegexOptions.IgnoreCase); match.Success; match = match.NextMatch())
            {
                lst.Add(match.Value);
            }

            return lst;
        }
        #endregion
    }
}
