/*
 * Fetches a URL over HTTP and streams the response body into a local file in 1024-byte chunks, by
 * one of two methods. The first method builds its request through the shared request helper, can
 * switch an "http:" URL to "https:" and ask for gzip, and reports through its ref flag whether the
 * response headers signal compression. It returns the file path, or an empty string after logging
 * a failure. The second method configures a raw HttpWebRequest, saves the body to a temporary path
 * and passes it to the decompression helper to produce the final file. It deletes the temporary
 * file only after a successful decompression and returns true or false. In both methods,
 * exceptions raised inside the try block are logged and become the failure return value.
 */
#region Using Directives

using System;
using System.IO;
using System.Linq;
using System.Net;
using BidSogouLog = Pro.BidSogou.Common.BidSogouLog;
using Pro.Common;
using Pro.Common.Helper.FileHelper;
using Pro.Common.HttpRequest.Enum;

#endregion

namespace Pro.BidSogou.AccountManager.Download
{
    public class DownloadFileHelper
    {
        /// <summary>
        ///     下载文件
        /// </summary>
        /// <param name="downUrl">下载链接</param>
        /// <param name="filename">文件存放本地路径</param>
        /// <param name="useGzip">是否使用Gzip</param>
        /// <param name="needCompress">是否启用解压缩</param>
        /// <returns>文件存放本地路径</returns>
        public static string DownLoadOnlineFile(string downUrl, string filename, Boolean useGzip, ref Boolean needCompress, bool isHttps = true)
        {
            long totalLength = 0;
            long fileCount = 0;
            long[] totals = new long[2];


            HttpWebRequest downloadRequest = null;
            try
            {
                if (isHttps && downUrl.IndexOf("http:") == 0)
                    downUrl = downUrl.Replace("http:", "https:");

                var param = new Pro.Common.HttpRequest.RequestParament(downUrl, RequestMethod.Get);
                param.TimeOut = 360000;

                if (useGzip)
                {
                    // Set replaces any Accept-Encoding value already on the headers instead of
                    // adding a second one.
                    param.Headers.Set("Accept-Encoding", "gzip, deflate");//修改使用gzip Accept-Encoding
                }

                downloadRequest = Pro.Common.HttpRequest.HttpRequestBase.GetHttpRequest(param);
                using (HttpWebResponse downloadResponse = (HttpWebResponse)downloadRequest.GetResponse())
                {
                    totalLength = downloadResponse.ContentLength;
                    #region 判断是否启用解压缩

                    WebHeaderCollection dic = downloadResponse.Headers;

                    // The flag starts false, so a response that carries neither header reports
                    // false back to the caller, whatever value the caller passed in.
                    bool needUnG = false;
                    if (dic.AllKeys.Contains("Content-Encoding"))
                    {
                        String v = dic["Content-Encoding"];
                        // "gzip" must be the whole value, ignoring case, but "deflate" may appear
                        // anywhere. So "GZIP" sets the flag, "deflate, br" sets it, and "x-gzip"
                        // does not.
                        if (v.ToLower().Equals("gzip") || v.ToLower().IndexOf("deflate") >= 0)
                        {
                            needUnG = true;
                        }
                    }

                    // The same matching rule is applied to Content-Disposition, so either header
                    // alone can set the flag.
                    if (dic.AllKeys.Contains("Content-Disposition"))
                    {
                        String v = dic["Content-Disposition"];
                        if (v.ToLower().Equals("gzip") || v.ToLower().IndexOf("deflate") >= 0)
                        {
                            needUnG = true;
                        }
                    }

                    // The ref flag is written only once a response has arrived; if GetResponse
                    // throws, the caller's value is left unchanged.
                    needCompress = needUnG;

                    #endregion
                    using (Stream tempStream = downloadResponse.GetResponseStream())
                    {
                        // FileMode.Create overwrites an existing file at this path or creates a
                        // new one.
                        using (FileStream fs = new FileStream(filename, FileMode.Create))
                        {
                            byte[] buffer = new byte[1024];
                            int tempSize = 0;
                            // The first chunk is read before the loop and later chunks at its end;
                            // the loop stops when Read returns 0, which marks the end of the
                            // stream.
                            tempSize = tempStream.Read(buffer, 0, 1024);
                            while (tempSize > 0)
                            {
                                fs.Write(buffer, 0, tempSize);
                                tempSize = tempStream.Read(buffer, 0, 1024);
                                fileCount += tempSize;
                                totals[0] = fileCount;
                            }
                        }
                    }

                    downloadResponse.Close();
                }
            }
            catch (WebException wx)
            {
                // Callers detect a failure only by the empty string; the detail goes to the log
                // with the WebException status.
                BidSogouLog.BidSogou.Print.Error("网络请求超时：" + wx.Status.ToString() + "，原因：" + wx.Message, wx);
                return "";
            }
            catch (Exception ex)
            {
                // The request exists only if GetHttpRequest succeeded, so it is aborted only in
                // that case before logging.
                if (downloadRequest != null)
                {
                    downloadRequest.Abort();
                    downloadRequest = null;
                }
                BidSogouLog.BidSogou.Print.Error("下载文件失败", ex);
                return "";
            }

            // On success the path passed in is returned unchanged.
            return filename;
        }

        /// <summary>
        /// Returns true only when both the download to GZipFileName and the decompression into
        /// fileName succeed.
        /// </summary>
        public static bool DownLoadOnlineFile(string reportPath, string GZipFileName, string fileName)
        {
            try
            {
                HttpWebRequest dwRequest = (HttpWebRequest)WebRequest.Create(reportPath);
                // A null Proxy sends the request directly instead of through the default system
                // proxy.
                dwRequest.Proxy = null;
                // HttpWebRequest.Timeout is in milliseconds, so GetResponse waits up to six
                // minutes.
                dwRequest.Timeout = 360000;
                dwRequest.Headers.Set("Accept-Encoding", "no-cache");
                dwRequest.ContentType = "application/x-gzip";
                dwRequest.ServicePoint.Expect100Continue = true;
                // ServicePoint is shared by requests to the same host, so raising the connection
                // limit here also affects other requests to that host.
                dwRequest.ServicePoint.ConnectionLimit = Int32.MaxValue;
                dwRequest.KeepAlive = false;
                // KeepAlive false together with HTTP/1.0 closes the connection once the response
                // has been read.
                dwRequest.ProtocolVersion = HttpVersion.Version10;
                using (HttpWebResponse dwResponse = (HttpWebResponse)dwRequest.GetResponse())
                {
                    long totalLength = dwResponse.ContentLength;

                    using (Stream dwstream = dwResponse.GetResponseStream())
                    {
                        using (FileStream fs = new FileStream(GZipFileName, FileMode.Create))
                        {
                            long fileCount = 0;
                            byte[] buffer = new byte[1024];
                            int tempSize = 0;
                            tempSize = dwstream.Read(buffer, 0, 1024);
                            while (tempSize > 0)
                            {
                                fs.Write(buffer, 0, tempSize);
                                tempSize = dwstream.Read(buffer, 0, 1024);
                                fileCount += tempSize;
                            }
                        }
                    }

                    dwResponse.Close();
                }

                // Decompression runs after the using blocks, so the file stream has been closed
                // and flushed before the helper reads the file.
                Boolean unzipResult = MyCompression.UnMakeGZipFile(GZipFileName, fileName);
                if (!unzipResult)
                {
                    // When decompression fails, the temporary file is not deleted and stays on
                    // disk.
                    BidSogouLog.Common.Print.Error("解压下载文件失败!");
                    return false;
                }

                DirectoryHelper.DeleteFile(GZipFileName);
                return true;
            }
            catch (Exception ex)
            {
                // Any exception, including one from decompression or deletion, is logged and
                // returned as false; a partly written file may remain.
                BidSogouLog.Common.Print.Error("下载文件失败", ex);
                return false;
            }
        }
    }
}
