/*
 * Downloads a remote resource over HTTP into a local file, returning the file path on success and
 * an empty string on any failure. The GET overload can rewrite the URL prefix, can add a request
 * header, and reports through needCompress whether the response headers matched the markers it
 * tests. The POST overload sends a byte body and inspects no headers. Both copy the body in
 * 1024-byte chunks and log errors instead of throwing.
 */
using Pro.Common.HttpRequest;
using Pro.Common.HttpRequest.Enum;
using System;
using System.IO;
using System.Linq;
using System.Net;

namespace Pro.BidShenma.AccountManager.Download
{
public class DownloadFileHelper
{
		/// <summary>
		/// needCompress is assigned only once a response arrives; if the request fails first, the
		/// caller's value stays unchanged.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static string DownLoadOnlineFile(string downUrl, string filename, bool useGzip, ref bool needCompress, bool isHttps = true)
		{
			HttpWebRequest httpRequest = null;
			try
			{
				// IndexOf returning zero means downUrl starts with the first string; only then,
				// and only when isHttps is true, is Replace applied, and other URLs are requested
				// as given.
				if (isHttps && downUrl.IndexOf(TBO2CNQcJ1fTlmLpFWX.uI1a0yQFHan5K6JUElO.ugwVA7rvPl(211902)) == 0)
				{
					downUrl = downUrl.Replace(TBO2CNQcJ1fTlmLpFWX.uI1a0yQFHan5K6JUElO.ugwVA7rvPl(211902), TBO2CNQcJ1fTlmLpFWX.uI1a0yQFHan5K6JUElO.ugwVA7rvPl(211920));
				}
				RequestParament requestParament = new RequestParament(downUrl, RequestMethod.GET);
				requestParament.TimeOut = 360000;
				if (useGzip)
				{
					requestParament.Headers.Set(TBO2CNQcJ1fTlmLpFWX.uI1a0yQFHan5K6JUElO.ugwVA7rvPl(217378), TBO2CNQcJ1fTlmLpFWX.uI1a0yQFHan5K6JUElO.ugwVA7rvPl(217412));
				}
				httpRequest = Pro.Common.HttpRequest.HttpRequestBase.GetHttpRequest(requestParament);
				// GetResponse throws WebException for connection failures and error status codes,
				// so those reach the first catch before any file is created.
				using (HttpWebResponse httpWebResponse = (HttpWebResponse)httpRequest.GetResponse())
				{
					long contentLength = httpWebResponse.ContentLength;
					WebHeaderCollection headers = httpWebResponse.Headers;
					bool flag = false;
					// flag becomes true when either response header is present and its lowercased
					// value equals one string or contains another; when both headers are missing
					// it stays false.
					if (headers.AllKeys.Contains(TBO2CNQcJ1fTlmLpFWX.uI1a0yQFHan5K6JUElO.ugwVA7rvPl(217438)))
					{
						string text = headers[TBO2CNQcJ1fTlmLpFWX.uI1a0yQFHan5K6JUElO.ugwVA7rvPl(217438)];
						if (text.ToLower().Equals(TBO2CNQcJ1fTlmLpFWX.uI1a0yQFHan5K6JUElO.ugwVA7rvPl(217474)) || text.ToLower().IndexOf(TBO2CNQcJ1fTlmLpFWX.uI1a0yQFHan5K6JUElO.ugwVA7rvPl(217508)) >= 0)
						{
							flag = true;
						}
					}
					if (headers.AllKeys.Contains(TBO2CNQcJ1fTlmLpFWX.uI1a0yQFHan5K6JUElO.ugwVA7rvPl(217518)))
					{
						string text2 = headers[TBO2CNQcJ1fTlmLpFWX.uI1a0yQFHan5K6JUElO.ugwVA7rvPl(217518)];
						if (text2.ToLower().Equals(TBO2CNQcJ1fTlmLpFWX.uI1a0yQFHan5K6JUElO.ugwVA7rvPl(217474)) || text2.ToLower().IndexOf(TBO2CNQcJ1fTlmLpFWX.uI1a0yQFHan5K6JUElO.ugwVA7rvPl(217508)) >= 0)
						{
							flag = true;
						}
					}
					needCompress = flag;
					using (Stream responseStream = httpWebResponse.GetResponseStream())
					{
						// FileMode.Create truncates an existing file, so an earlier download under
						// the same name is replaced even if this one fails partway.
						using (FileStream fileStream = new FileStream(filename, FileMode.Create))
						{
							long num = 0L;
							long[] array = new long[2];
							byte[] array2 = new byte[1024];
							int num2 = 0;
							// Each pass writes exactly the count Read returned, which may be under
							// 1024; a zero return ends the loop, so an empty body yields an empty
							// file.
							num2 = responseStream.Read(array2, 0, 1024);
							while (num2 > 0)
							{
								fileStream.Write(array2, 0, num2);
								num2 = responseStream.Read(array2, 0, 1024);
								num += (long)num2;
								array[0] = num;
							}
						}
					}
					httpWebResponse.Close();
				}
			}
			catch (WebException ex)
			{
				Pro.BidShenma.Common.BidShenmaLog.BidShenma.Print.Error(TBO2CNQcJ1fTlmLpFWX.uI1a0yQFHan5K6JUElO.ugwVA7rvPl(217546) + ex.Status.ToString() + TBO2CNQcJ1fTlmLpFWX.uI1a0yQFHan5K6JUElO.ugwVA7rvPl(217560) + ex.Message, ex);
				return "";
			}
			catch (Exception arg)
			{
				// Unlike the WebException branch, this branch aborts the request before logging;
				// both return the same empty string, so the result does not show which failure
				// occurred.
				if (httpRequest != null)
				{
					httpRequest.Abort();
					httpRequest = null;
				}
				Pro.BidShenma.Common.BidShenmaLog.BidShenma.Print.Error(TBO2CNQcJ1fTlmLpFWX.uI1a0yQFHan5K6JUElO.ugwVA7rvPl(217576), arg);
				return "";
			}
			return filename;
		}

		/// <summary>
		/// Posts postData and saves the response with the same copy loop, but forces HTTP/1.0 with
		/// keep-alive and Expect100Continue.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static string DownLoadOnlineFile(string downUrl, string fileName, byte[] postData)
		{
			HttpWebRequest httpRequest = null;
			try
			{
				RequestParament requestParament = new RequestParament(downUrl, RequestMethod.POST);
				requestParament.TimeOut = 360000;
				requestParament.Headers.Set(TBO2CNQcJ1fTlmLpFWX.uI1a0yQFHan5K6JUElO.ugwVA7rvPl(217378), TBO2CNQcJ1fTlmLpFWX.uI1a0yQFHan5K6JUElO.ugwVA7rvPl(217594));
				requestParament.KeepAlive = true;
				requestParament.HttpwebVersion = HttpVersion.Version10;
				requestParament.ContentType = TBO2CNQcJ1fTlmLpFWX.uI1a0yQFHan5K6JUElO.ugwVA7rvPl(217630);
				requestParament.Expect100Continue = true;
				requestParament.Data = postData;
				httpRequest = Pro.Common.HttpRequest.HttpRequestBase.GetHttpRequest(requestParament);
				using (HttpWebResponse httpWebResponse = (HttpWebResponse)httpRequest.GetResponse())
				{
					long contentLength = httpWebResponse.ContentLength;
					using (Stream responseStream = httpWebResponse.GetResponseStream())
					{
						using (FileStream fileStream = new FileStream(fileName, FileMode.Create))
						{
							long num = 0L;
							byte[] array = new byte[1024];
							int num2 = 0;
							num2 = responseStream.Read(array, 0, 1024);
							while (num2 > 0)
							{
								fileStream.Write(array, 0, num2);
								num2 = responseStream.Read(array, 0, 1024);
								num += (long)num2;
							}
						}
					}
					httpWebResponse.Close();
				}
			}
			catch (WebException ex)
			{
				Pro.BidShenma.Common.BidShenmaLog.BidShenma.Print.Error(TBO2CNQcJ1fTlmLpFWX.uI1a0yQFHan5K6JUElO.ugwVA7rvPl(217546) + ex.Status.ToString() + TBO2CNQcJ1fTlmLpFWX.uI1a0yQFHan5K6JUElO.ugwVA7rvPl(217560) + ex.Message, ex);
				return "";
			}
			catch (Exception arg)
			{
				if (httpRequest != null)
				{
					httpRequest.Abort();
					httpRequest = null;
				}
				Pro.BidShenma.Common.BidShenmaLog.BidShenma.Print.Error(TBO2CNQcJ1fTlmLpFWX.uI1a0yQFHan5K6JUElO.ugwVA7rvPl(217576), arg);
				return "";
			}
			return fileName;
		}
}
}
