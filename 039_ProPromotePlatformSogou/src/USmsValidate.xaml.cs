/*
 * A WPF dialog that completes an SMS-based second login step against auth.p4p.sogou.com, after a
 * first logon has returned an HTML page. The constructor copies the first logon's cookies,
 * credentials and HTML into SmsResult and parses that HTML for the image-code URL, the form's post
 * URL and two hidden field values. On load, and on each click of the image, the image code is
 * fetched. The user then requests an SMS code, and submitting posts the form. Cookies from every
 * response are added to SmsResult.cookieLogon, and SmsResult.SmsResultState records the outcome
 * for whoever reads SmsResult after the window closes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Net;
using System.IO;
using Pro.Common;
using MelriRio.Controls;
using Pro.ProjectInterfaces;
using System.Threading;
using System.Windows.Media;
using System.Text.RegularExpressions;
using Pro.Log;
using System.Windows.Input;

namespace Pro.PromotePlatformSogou
{
    public partial class USmsValidate : FixedWindow
    {

        /// <summary>
        /// Input from the first logon step. It is read only by IniData, which copies its cookies,
        /// credentials and HTML into SmsResult.
        /// </summary>
        public LogonResult SmsLoginResult { get; set; }
        /// <summary>
        /// Output of the dialog. It holds the cookies gathered across requests, the URLs and hidden
        /// fields parsed from the logon HTML, and the final SmsResultState, which is MobileSMSFail,
        /// MobileSMSSuccess, SMSFail, SMSSuccess or cancel.
        /// </summary>
        public SMSResult SmsResult { get; set; }

        /// <summary>
        /// Trimmed copies of the three text boxes. submitSMS_Click takes them and validates them
        /// before SMSLogin reads them into the post body.
        /// </summary>
        private string txtphone = string.Empty;
        private string txtphoneValidateCode = string.Empty;
        private string txtimgvalidcode = string.Empty;

        /// <summary>
        /// The order matters: SmsResult must exist before IniData fills it, and IniData must set
        /// ValidateCodeUrl before the Loaded handler fetches the image.
        /// </summary>
        public USmsValidate(LogonResult tempresult)
        {
            InitializeComponent();
            SmsLoginResult = tempresult;
            SmsResult = new SMSResult();
            IniData();
            Loaded += new RoutedEventHandler(USmsValidate_Loaded);
            imgValidateCode.MouseLeftButtonDown += new MouseButtonEventHandler(imgValidateCode_MouseLeftButtonDown);
        }

        /// <summary>
        /// This constructor only builds the visual tree and leaves SmsLoginResult and SmsResult
        /// unset.
        /// </summary>
        public USmsValidate()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Refreshes the image code on the UI thread. The download runs synchronously inside the
        /// click handler, so the window waits for the response.
        /// </summary>
        void imgValidateCode_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            GetImage(new object());
        }

        /// <summary>
        /// The first image fetch is queued on the thread pool. GetImage then sends its UI update
        /// back through Dispatcher.BeginInvoke. The state argument is ignored by GetImage.
        /// </summary>
        void USmsValidate_Loaded(object sender, RoutedEventArgs e)
        {
            IsShowClose = false;
            this.phoneNumber.Focus();
            ThreadPool.QueueUserWorkItem(new WaitCallback(GetImage), SmsResult);
        }

        /// <summary>
        /// Asks the server to send an SMS code to the entered phone number. This runs synchronously
        /// on the UI thread.
        /// </summary>
        private void FetchCode_Click(object sender, RoutedEventArgs e)
        {
            FetchCode.Suspend();
            // Adds a time-based query parameter t, computed by MyTools from the current time.
            string timer = (MyTools.GetDatatimeToJavaCalendarTimeInMillis(System.DateTime.Now)).ToString();
            string FetchCodeUrl = "https://auth.p4p.sogou.com/getSecurityCode.json?t=" + timer;
            string phoneStr = phoneNumber.Text.Trim();
            string postStr = string.Empty;
            postStr += "phoneNumber=" + phoneStr;
            byte[] pagedata = System.Text.Encoding.UTF8.GetBytes(postStr);
            string rehtml = string.Empty;


            using (HttpWebResponse wr = MyHttpWebRequest.GetHttpWebResponse(SmsResult.cookieLogon, FetchCodeUrl, "post", pagedata, true))
            {
                if (wr != null)
                {

                    // The body is gzip-decoded only when Content-Encoding says gzip; otherwise it
                    // is read as plain UTF-8.
                    if (string.Equals(wr.Headers["Content-Encoding"], "gzip", StringComparison.OrdinalIgnoreCase))
                    {
                        rehtml = MyCompression.UNMakeGZipToString(wr.GetResponseStream(), Encoding.UTF8);
                    }
                    else
                    {
                        using (StreamReader sr = new StreamReader(wr.GetResponseStream(), Encoding.UTF8))
                        {
                            rehtml = sr.ReadToEnd();
                        }
                    }
                    if (!string.IsNullOrEmpty(rehtml))
                    {
                        SmsResultData smsdata = MyJson.Deserialize<SmsResultData>(rehtml);
                        // Only status "0" and status "1" change anything. Any other status, or an
                        // empty body, leaves SmsResultState and FetchCode as they were after
                        // Suspend.
                        switch (smsdata.status)
                        {
                            case "1":
                                SmsResult.SmsResultState = SMSState.MobileSMSFail;
                                // Strips surrounding brackets from the message. For example,
                                // "[phone not bound]" is shown as "phone not bound".
                                txtSMSMessage.Text = smsdata.msg.ToString().TrimStart('[').TrimEnd(']').Trim();
                                FetchCode.Stop();
                                break;
                            case "0":
                                // The response cookies are kept so that the later SMSLogin post
                                // carries them.
                                SmsResult.cookieLogon.Add(wr.Cookies);
                                SmsResult.SmsResultState = SMSState.MobileSMSSuccess;
                                FetchCode.Start();
                                break;
                        }
                    }
                }

            }
        }

        /// <summary>
        /// Checks run in a fixed order, and the first failure shows a message and returns. The
        /// order is phone present, phone format, last SMS request not failed, SMS code present,
        /// then image code present.
        /// </summary>
        private void submitSMS_Click(object sender, RoutedEventArgs e)
        {

            txtphone = phoneNumber.Text.Trim();
            txtphoneValidateCode = phoneValidateCode.Text.Trim();
            txtimgvalidcode = imgvalidcode.Text.Trim();
            if (string.IsNullOrEmpty(this.txtphone))
            {
                txtSMSMessage.Text = "请输入密保手机!";
                phoneNumber.Focus();
                return;
            }
            else
            {
                // Requires exactly 11 digits starting with 1. For example, "13800138000" passes,
                // while "23800138000" and "1380013800" fail.
                Regex r = new Regex(@"^1\d{10}$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
                Match mc = r.Match(txtphone);
                if (!mc.Success)
                {
                    txtSMSMessage.Text = "请输入正确格式的手机号!";
                    FetchCode.Focus();
                    return;
                }
            }
            // A failed SMS request blocks submission until FetchCode succeeds and overwrites the
            // state.
            if (SmsResult.SmsResultState == SMSState.MobileSMSFail)
            {
                txtSMSMessage.Text = "请重新获取验证码!";
                FetchCode.Focus();
                return;
            }
            if (string.IsNullOrEmpty(txtphoneValidateCode))
            {
                txtSMSMessage.Text = "请输入短信验证码!";
                phoneValidateCode.Focus();
                return;
            }
            if (string.IsNullOrEmpty(txtimgvalidcode))
            {
                txtSMSMessage.Text = "请输入图形验证码!";
                imgvalidcode.Focus();
                return;
            }
            //短信登录方法
            SMSLogin();
            // SMSLogin runs synchronously and sets SmsResultState, so the check here sees its
            // result. On failure, SMSLogin has already written the error text.
            if (SmsResult.SmsResultState == SMSState.SMSSuccess)
            {

                Dispatcher.Invoke(new Action(() =>
                            {
                                txtSMSMessage.Foreground = new SolidColorBrush(Colors.Blue);
                                txtSMSMessage.Text = "登录成功!";
                                this.Close();
                            }));
            }
        }

        /// <summary>
        /// Marks the outcome as cancel before closing, so a caller reading SmsResult can tell a
        /// cancel from a failure.
        /// </summary>
        private void cacelSMS_Click(object sender, RoutedEventArgs e)
        {
            SmsResult.SmsResultState = SMSState.cancel;
            Dispatcher.Invoke(new Action(() =>
                            {
                                this.Close();
                            }));
        }
        /// <summary>
        /// Downloads the image code with the collected cookies, stores the bytes in
        /// SmsResult.ValidateCodeImage, adds the response cookies, and then displays the image on
        /// the UI thread. It can be called from the thread pool or from the UI thread.
        /// </summary>
        private void GetImage(object obj)
        {

            HttpWebRequest webRequest = null;
            try
            {
                // ValidateCodeUrl stays unset when IniData did not find both URLs, and in that
                // case nothing is fetched.
                if (SmsResult.ValidateCodeUrl == null)
                    return;
                webRequest = (HttpWebRequest)HttpWebRequest.Create(new Uri(SmsResult.ValidateCodeUrl));
                webRequest.KeepAlive = false;
                webRequest.CookieContainer = new CookieContainer();
                webRequest.CookieContainer.Add(SmsResult.cookieLogon);
                using (HttpWebResponse webResponse = (HttpWebResponse)webRequest.GetResponse())
                {
                    if (webResponse != null)
                    {
                        using (Stream stream = webResponse.GetResponseStream())
                        {
                            using (MemoryStream ms = new MemoryStream())
                            {
                                // Copies the response into memory in 512-byte chunks until Read
                                // returns 0.
                                byte[] buffer = new byte[512];
                                int length = 0;
                                while ((length = stream.Read(buffer, 0, buffer.Length)) > 0)
                                {
                                    ms.Write(buffer, 0, length);
                                }
                                SmsResult.ValidateCodeImage = ms.ToArray();
                            }
                        }
                        SmsResult.cookieLogon.Add(webResponse.Cookies);
                    }
                    else
                    {
                        MyLog.PromotePlatformSogou.Print.Error("设置SmsResult.ImageCode转换错误");
                    }
                }
                // Queued with BeginInvoke so the image is decoded and assigned on the UI thread.
                // An empty or missing byte array leaves the current image unchanged.
                Dispatcher.BeginInvoke(new Action(() =>
                {
                    try
                    {
                        ImageBrush registerImage = new ImageBrush();
                        ImageSourceConverter imgsc = new ImageSourceConverter();
                        if (SmsResult.ValidateCodeImage != null && SmsResult.ValidateCodeImage.Length > 0)
                        {
                            registerImage.ImageSource = (ImageSource)imgsc.ConvertFrom(SmsResult.ValidateCodeImage);
                            imgValidateCode.Source = registerImage.ImageSource;
                        }
                    }
                    catch (Exception ec)
                    {
                        MyLog.PromotePlatformSogou.Print.Error("设置SmsResult.ImageCode错误", ec);
                    }
                }));
            }
            catch (Exception error)
            {
                MyLog.PromotePlatformSogou.Print.Error("SmsResult.GetImage 方法错误", error);
            }
            finally
            {
                // The request is aborted in every case once the response has been handled.
                if (webRequest != null)
                    webRequest.Abort();
                webRequest = null;
            }

        }
        /// <summary>
        /// Parsed values are stored only when both the post URL and the image URL were found.
        /// Otherwise NextUrl, HiddenDictionary and ValidateCodeUrl are left as SMSResult
        /// initialized them.
        /// </summary>
        private void IniData()
        {
            SmsResult.cookieLogon = SmsLoginResult.cookieLogon;
            SmsResult.UserName = SmsLoginResult.UserName;
            SmsResult.Password = SmsLoginResult.Password;
            SmsResult.ResultHtml = SmsLoginResult.ResultHtml;
            if (!string.IsNullOrEmpty(SmsResult.ResultHtml))
            {
                string href = string.Empty;
                string validCodeUrl = string.Empty;
                Dictionary<string, string> dicHiddenInfo = new Dictionary<string, string>();
                RegexGetValue(SmsResult.ResultHtml, ref href, ref validCodeUrl, ref dicHiddenInfo);
                if (href != string.Empty && validCodeUrl != string.Empty)
                {
                    SmsResult.NextUrl = href;
                    SmsResult.HiddenDictionary = dicHiddenInfo;
                    SmsResult.ValidateCodeUrl = validCodeUrl;
                }
            }

        }
        /// <summary>
        /// Every early exit clears both href and validCodeUrl, so a caller can test either one for
        /// failure. dicHiddenInfo is filled in place, and only after both URLs are found.
        /// </summary>
        private void RegexGetValue(string aHtml, ref string href, ref string validCodeUrl, ref Dictionary<string, string> dicHiddenInfo)
        {
            if (string.IsNullOrEmpty(aHtml))
            {
                href = string.Empty;
                validCodeUrl = string.Empty;
                return;
            }
            List<string> listImg = Tools.HtmlElementMatch(aHtml, "img", "src");
            if (listImg == null || listImg.Count < 1)
            {
                href = string.Empty;
                validCodeUrl = string.Empty;
                return;
            }
            // The capture needs at least one character and stops at the next quote, for example
            // src="/code?id=3" gives "/code?id=3".
            Regex r = new Regex(@"src=""(?<codeurl>[^""].*?)""", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            // Picks the first img tag whose text contains validCodeId.
            string imgTag = listImg.Find(p => p.Contains("validCodeId"));
            if (imgTag == null)
            {
                href = string.Empty;
                validCodeUrl = string.Empty;
                return;
            }
            Match mc = r.Match(imgTag);
            validCodeUrl = "https://auth.p4p.sogou.com" + mc.Groups["codeurl"].Value;
            List<string> listForm = Tools.HtmlElementMatch(aHtml, "form", "action");
            if (listForm == null || listForm.Count < 1)
            {
                href = string.Empty;
                validCodeUrl = string.Empty;
                return;
            }
            r = new Regex(@"action=""(?<posturl>[^""].*?)""", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            // Picks the first form whose text contains phoneValidationModel, and its action
            // becomes the post target.
            string formTag = listForm.Find(p => p.Contains("phoneValidationModel"));
            if (formTag == null)
            {
                href = string.Empty;
                validCodeUrl = string.Empty;
                return;
            }
            mc = r.Match(formTag);
            href = "https://auth.p4p.sogou.com" + mc.Groups["posturl"].Value;
            List<string> listInput = Tools.HtmlElementMatch(aHtml, "input", "value");
            // Every input whose text contains "hidden" is checked, but only the fields named
            // execution and _eventId are recorded. A second input with either name makes
            // Dictionary.Add throw.
            foreach (var he in listInput.FindAll(p => p.Contains("hidden")))
            {
                r = new Regex(@"value=""(?<hiddenvalue>[^""].*?)""", RegexOptions.IgnoreCase | RegexOptions.Singleline);
                mc = r.Match(he);
                if (he.Contains(@"name=""execution"""))
                {
                    dicHiddenInfo.Add("execution", mc.Groups["hiddenvalue"].Value);
                }
                if (he.Contains(@"name=""_eventId"""))
                {
                    dicHiddenInfo.Add("_eventId", mc.Groups["hiddenvalue"].Value);
                }
            }
        }

        /// <summary>
        /// Posts the form to NextUrl with the hidden fields and the three user inputs. It then
        /// classifies the reply, shows any error text, and sets SmsResultState to SMSSuccess or
        /// SMSFail.
        /// </summary>
        private void SMSLogin()
        {
            // Both hidden keys must be present, or the indexer throws. Their values and the three
            // user inputs are URL-encoded.
            string phoneStr = "execution=" + System.Web.HttpUtility.UrlEncode(SmsResult.HiddenDictionary["execution"]);
            phoneStr += "&_eventId=" + System.Web.HttpUtility.UrlEncode(SmsResult.HiddenDictionary["_eventId"]);
            phoneStr += "&phoneNumber=" + System.Web.HttpUtility.UrlEncode(txtphone);
            phoneStr += "&phoneValidateCode=" + System.Web.HttpUtility.UrlEncode(txtphoneValidateCode);
            phoneStr += "&imgvalidcode=" + System.Web.HttpUtility.UrlEncode(txtimgvalidcode);
            byte[] pagedata = System.Text.Encoding.UTF8.GetBytes(phoneStr);
            string rehtml = string.Empty;
            using (HttpWebResponse wr = MyHttpWebRequest.GetHttpWebResponse(SmsResult.cookieLogon,SmsResult.NextUrl, "POST", pagedata, true))
            {
                if (wr != null)
                {
                    if (string.Equals(wr.Headers["Content-Encoding"], "gzip", StringComparison.OrdinalIgnoreCase))
                    {
                        rehtml = MyCompression.UNMakeGZipToString(wr.GetResponseStream(), Encoding.UTF8);
                    }
                    else
                    {
                        using (StreamReader sr = new StreamReader(wr.GetResponseStream(), Encoding.UTF8))
                        {
                            rehtml = sr.ReadToEnd();
                        }
                    }
                    // An empty reply and a missing response are both treated as failure with the
                    // same message.
                    if (string.IsNullOrEmpty(rehtml))
                    {
                        txtSMSMessage.Text = "短信验证有误,请重新短信登录!";
                        SmsResult.SmsResultState = SMSState.SMSFail;
                        return;
                    }
                    else
                    {
                        // A non-empty error message in the reply means the server rejected the
                        // codes. An empty result is taken as success, and only then are the
                        // response cookies kept.
                        string rest = ValSmsLogin(rehtml);
                        if (!string.IsNullOrEmpty(rest))
                        {
                            txtSMSMessage.Text = rest;
                            SmsResult.SmsResultState = SMSState.SMSFail;
                            return;
                        }
                        SmsResult.cookieLogon.Add(wr.Cookies);
                        SmsResult.SmsResultState = SMSState.SMSSuccess;
                        return;
                    }
                }
                else
                {
                    txtSMSMessage.Text = "短信验证有误,请重新短信登录!";
                    SmsResult.SmsResultState = SMSState.SMSFail;
                }
            }
        }

        /// <summary>
        /// Returns the text of the errorMsg span inside the errorMsgContainer paragraph, or an
        /// empty string when that block is absent. For example, `&lt;p id="errorMsgContainer"
        /// class="e"&gt;&lt;span id="errorMsg"&gt;Wrong code&lt;/span&gt;` yields "Wrong code". The
        /// pattern needs at least one non-'&gt;' character right after the container id's closing
        /// quote.
        /// </summary>
        private string ValSmsLogin(string html)
        {
            string rest = string.Empty;
            Regex regex = new Regex("<p[^>]*id=\"errorMsgContainer\"[^>].*?id=\"errorMsg\"[^>]*?>(?<errmsg>.*?)</span>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            Match mc = regex.Match(html);
            if (mc.Success)
            {
                rest = mc.Groups["errmsg"].Value;
            }
            return rest;
        }
	}
}
