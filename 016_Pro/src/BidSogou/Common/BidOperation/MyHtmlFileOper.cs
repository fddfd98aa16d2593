/*
 * Saves a result page's HTML to disk under a generated name. WriteBid and WriteRank build the name
 * from the device type, the keyword ID and a GuidToLongID value, adding a step number or region
 * name. They pass it to WriteHtml with a per-user folder from ManagerFile. WriteHtml creates the
 * folder if needed, removes any existing file of that name and writes the text. It returns the
 * full path, or an empty string when nothing is written or an error occurs.
 */
using System;
using System.IO;
using System.Threading;
using Pro.Bidding;
using Pro.Bidding.Enum;
using Pro.BidSogou.BidManager.Model;
using Pro.BidSogou.Common;
using static Pro.Bidding.Enum.BidEnum;

namespace Pro.BidSogou.Common.BidOperation
{
    public class MyHtmlFileOper
    {
        static string WriteHtml(string path, string filename, string html)
        {
            try
            {
                // An empty filename aborts before the disk is touched.
                if (string.IsNullOrEmpty(filename)) return string.Empty;
                string filepath = string.Empty;
                if (!Directory.Exists(path)) Directory.CreateDirectory(path);
                filepath = Path.Combine(path, filename);

                if (File.Exists(filepath))
                {
                    FileInfo fileInfo = new FileInfo(filepath);
                    // A read-only file has its attributes reset first, because File.Delete fails
                    // on read-only files.
                    if (fileInfo.Attributes.ToString().IndexOf("ReadOnly") != -1)
                    {
                        fileInfo.Attributes = FileAttributes.Normal;
                        //写下代码，防止文件一直处在被读取的状态下  
                        Thread.Sleep(100);

                        File.Delete(filepath);
                    }
                    File.Delete(filepath);
                }

                // The old file is already removed here, so empty html leaves no file and returns
                // an empty string.
                if (string.IsNullOrEmpty(html)) return string.Empty;

                File.WriteAllText(filepath, html);

                return filepath;
            }
            catch (Exception ex)
            {
                // Failures are logged with the filename and reported to callers as an empty
                // string.
                BidSogouLog.BidSogou.Print.Error("保存的 " + filename + " 报错了", ex);
                return string.Empty;
            }
        }

        public static string WriteBid(MQueue queue, int step)
        {
            string filename = string.Empty;
            if (queue == null || string.IsNullOrEmpty(queue.ResultHtml)) return filename;
            filename = string.Empty;
            // Any device other than PC gets the Mobile_ prefix.
            if (queue.Device == EDeviceType.PC) filename += "PC_";
            else filename += "Mobile_";

            // Example: PC, keyword 42 and step 3 give PC_42_<id>_3.html, where <id> comes from
            // GuidToLongID.
            filename += queue.KeywordID.ToString() + "_" + Pro.Common.MyTools.GuidToLongID().ToString() + "_" + step.ToString() + ".html";

            return WriteHtml(ManagerFile.CurrentUserHtmlBidPath, filename, queue.ResultHtml);
        }

        public static string WriteRank(MQueue queue, string regionname)
        {
            string filename = string.Empty;
            if (queue == null || string.IsNullOrEmpty(queue.ResultHtml)) return filename;
            filename = string.Empty;
            if (queue.Device == EDeviceType.PC) filename += "PC_";
            else filename += "Mobile_";
            // Rank names put the region name between the keyword and the id and carry no step.
            string filenamebase = filename + queue.KeywordID.ToString() + "_" + regionname + "_" + Pro.Common.MyTools.GuidToLongID().ToString() + ".html";

            return WriteHtml(ManagerFile.CurrentUserHtmlRankPath, filenamebase, queue.ResultHtml);
        }
    }
}
