/*
 * Writes an HTML string to a new file under _temphtml beside the application, in a subfolder named
 * for the current hour (yyyyMMddHH), with a GUID file name. It returns a token made of the hour
 * folder and GUID joined by an underscore, or an empty string if anything fails.
 */
using System;
using Pro.Common;
using System.IO;

namespace Pro.ProBiddingAd.Shenma
{
    /// <summary>
    /// 临时HTML文件的管理工具
    /// </summary>
    public class MyHtmlManager
    {
        /// <summary>
        /// Resolved once, from the application's base directory, when the class is first used.
        /// </summary>
        public static string PathBase = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"_temphtml\");

        /// <summary>
        /// 写
        /// </summary>
        /// <param name="html"></param>
        public static string Write(string html)
        {
            string uuid = MyTools.NewGuid();
            string dateHour = DateTime.Now.ToString("yyyyMMddHH");
            string result;
            try
            {
                string pathDir = Path.Combine(PathBase, dateHour);
                if (!Directory.Exists(pathDir))
                {
                    Directory.CreateDirectory(pathDir);
                }

                string file = Path.Combine(pathDir, uuid + ".html");
                File.WriteAllText(file, html);

                // The token names the hour folder and the file without the .html extension;
                // splitting at the first underscore recovers both parts, because the yyyyMMddHH
                // part contains no underscore.
                result = dateHour + "_" + uuid;
            }
            catch (Exception)
            {
                // Any I/O failure yields an empty string instead of an exception, so callers must
                // test for an empty result.
                result = string.Empty;
            }
            return result;
        }
    }
}
