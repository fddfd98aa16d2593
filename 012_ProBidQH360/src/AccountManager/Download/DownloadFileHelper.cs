/*
 * Downloads one URL into a local file and tells the caller whether the server marked the body as
 * gzip or deflate encoded. DownLoadOnlineFile builds a GET request through the shared request
 * helper and copies the response body into the file in 1 KB blocks. It returns the file path on
 * success, or logs the failure and returns an empty string.
 */
using static Pro.BidQH360.Common.BidQH360Log;
using System;
using System.Linq;
using System.Text;
using System.Net;
using System.IO;

namespace Pro.BidQH360.AccountManager.Download
{
    public class DownloadFileHelper
    {
        /// <summary>
        /// Success and failure differ only in the return value: the path passed in, or an empty
        /// string. needCompress is assigned only once a response has arrived, so after an earlier
        /// failure it keeps whatever value the caller passed in.
        /// </summary>
        public static string DownLoadOnlineFile(string downUrl, string filename, bool useGzip, ref bool needCompress, bool isHttps = true)
        {
            long num = 0L;
            long num2 = 0L;
            long[] numArray = new long[2];
            HttpWebRequest request = null;
            try
            {
                if (isHttps && downUrl.IndexOf(@"http://") == 0)
                {
                    downUrl = downUrl.Replace(@"http://", @"https://");
                }
                Pro.Common.HttpRequest.RequestParament parament = new Pro.Common.HttpRequest.RequestParament(downUrl, Pro.Common.HttpRequest.Enum.RequestMethod.GET);
                //增加访问超时时间  下载文件 360秒 == 6 分钟
                parament.TimeOut = 360000;
                if (useGzip)
                {
                    parament.Headers.Set("CONTENT-ENCODING", "gzip");
                }
                request = Pro.Common.HttpRequest.HttpRequestBase.GetHttpRequest(parament);
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                {
                    num = response.ContentLength;
                    WebHeaderCollection headers = response.Headers;
                    bool flag = false;
                    // AllKeys.Contains compares with exact case, so both spellings of the header
                    // are checked, and either one can set the flag. For example, "GZIP" lowercases
                    // to gzip and matches, and "x-deflate" contains deflate and matches. "gzip,
                    // br" fails the exact gzip test and contains no deflate, so it leaves the flag
                    // false.
                    if (headers.AllKeys.Contains("Content-Encoding"))
                    {
                        string str = headers["Content-Encoding"];
                        if (str.ToLower().Equals("gzip") || (str.ToLower().IndexOf("deflate") >= 0))
                        {
                            flag = true;
                        }
                    }
                    if (headers.AllKeys.Contains("CONTENT-ENCODING"))
                    {
                        string str2 = headers["CONTENT-ENCODING"];
                        if (str2.ToLower().Equals("gzip") || (str2.ToLower().IndexOf("deflate") >= 0))
                        {
                            flag = true;
                        }
                    }
                    needCompress = flag;
                    using (Stream stream = response.GetResponseStream())
                    {
                        // FileMode.Create truncates an existing file of the same name, so a
                        // repeated download overwrites the earlier copy.
                        using (FileStream stream2 = new FileStream(filename, FileMode.Create))
                        {
                            byte[] buffer = new byte[0x400];
                            int num3 = 0;
                            num3 = stream.Read(buffer, 0, 0x400);
                            while (num3 > 0)
                            {
                                stream2.Write(buffer, 0, num3);
                                num3 = stream.Read(buffer, 0, 0x400);
                                num2 += num3;
                                numArray[0] = num2;
                            }
                        }
                    }
                    response.Close();
                }
            }
            catch (WebException exception)
            {
                Common.BidQH360Log.BidQH360.Print.Error("获取下载文件异常:" + exception.Status.ToString() + "-" + exception.Message, exception);
                return "";
            }
            catch (Exception exception2)
            {
                // Only this branch aborts the request; a WebException logs and returns at once
                // without calling Abort.
                if (request != null)
                {
                    request.Abort();
                    request = null;
                }
                Common.BidQH360Log.BidQH360.Print.Error("获取下载文件异常:", exception2);
                return "";
            }
            return filename;
        }
    }
}
