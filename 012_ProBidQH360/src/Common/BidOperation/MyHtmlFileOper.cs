/*
 * Saves an MQueue item's result HTML as a file in the current user's bid or rank folder. WriteBid
 * and WriteRank build the file name from the device, the keyword ID, a value from
 * MyTools.GuidToLongID, and a step number or region name. WriteCommonString replaces any existing
 * file of that name and returns the full path, or an empty string when nothing was written.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Pro.BidQH360.BidManager.Model;
using Pro.BidQH360.Common;
using Pro.Bidding;
using Pro.Common;
using Pro.BidQH360.Platform;

namespace Pro.BidQH360.Common.BidOperation
{
    public class MyHtmlFileOper
    {
        private static string WriteCommonString(string dir, string fileName, string htmlText)
        {
            try
            {
                // An empty name returns before the directory is touched.
                if (string.IsNullOrEmpty(fileName))
                    return string.Empty;
                string fileurl = string.Empty;
                if (!Directory.Exists(dir))
                    Directory.CreateDirectory(dir);
                fileurl = System.IO.Path.Combine(dir, fileName);
                // The old file is removed before the empty-text check below, so a call with empty
                // text deletes it and still returns an empty string.
                if (File.Exists(fileurl))
                {
                    FileInfo fileA = new FileInfo(fileurl);
                    // 先去除File的ReadOnly属性,新的文件为系统权限 使用一般权限后会无法删除
                    if (fileA.Attributes.ToString().IndexOf("ReadOnly") != -1)
                    {
                        fileA.Attributes = FileAttributes.Normal;
                        Thread.Sleep(100);
                        File.Delete(fileurl);
                    }

                    File.Delete(fileurl);
                }
                if (string.IsNullOrEmpty(htmlText))
                    return string.Empty;

                // WriteAllText writes UTF-8 without a BOM. Any failure in this method is logged
                // and returns an empty string.
                File.WriteAllText(fileurl, htmlText);
                return fileurl;
            }
            catch (Exception ex)
            {
                BidQH360Log.Common.Print.Error("保存" + fileName + "错误，fileName:", ex);
                return string.Empty;
            }
        }

        public static string WriteBid(MQueue queue, int step)
        {
            string fileUrl = string.Empty;
            if (queue == null || string.IsNullOrEmpty(queue.ResultHtml))
                return fileUrl;
            fileUrl = string.Empty;
            // Any device other than Mobile gets the "PC_" prefix.
            if (queue.Device == Bidding.Enum.BidEnum.EDeviceType.Mobile)
                fileUrl += "Mob_";
            else
                fileUrl += "PC_";
            // Example: a Mobile item with KeywordID 12345 and step 2 gives
            // "Mob_12345_<id>_2.html".
            fileUrl += queue.KeywordID.ToString() + "_" + MyTools.GuidToLongID().ToString() + "_" + step.ToString() + ".html";
            return WriteCommonString(ManagerFile.CurrentUserHtmlBidPath, fileUrl, queue.ResultHtml);
        }

        public static string WriteRank(MQueue queue, string regionname)
        {
            string fileUrl = string.Empty;
            if (queue == null || string.IsNullOrEmpty(queue.ResultHtml))
                return fileUrl;
            fileUrl = string.Empty;
            if (queue.Device == Bidding.Enum.BidEnum.EDeviceType.Mobile)
                fileUrl += "Mob_";
            else
                fileUrl += "PC_";
            // A null regionname is concatenated as empty text, which gives a name ending in
            // "_.html".
            fileUrl += queue.KeywordID.ToString() + "_" + MyTools.GuidToLongID().ToString() + "_" + regionname + ".html";
            return WriteCommonString(ManagerFile.CurrentUserHtmlRankPath, fileUrl, queue.ResultHtml);
        }
    }
}
