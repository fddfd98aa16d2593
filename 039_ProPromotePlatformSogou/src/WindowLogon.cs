/*
 * A modal login dialog that posts a user name, password and four-character captcha to a login form
 * and reports the outcome through a shared LogonResult object. When the window loads, a pool
 * thread downloads the captcha image with the session cookies and marshals the picture back to the
 * UI thread. Clicking the image fetches a fresh captcha. On submit, the input is checked, copied
 * into the result and posted by SetCookieLogon, whose numeric code decides whether the window
 * closes, shows an error or refreshes the captcha. Every step reads and writes the same
 * LogonResult, including its cookie container, so the captcha fetch and the login post share one
 * session.
 */
namespace Pro.PromotePlatformSogou
{
    using Pro.Log;
    using Pro.ProjectInterfaces;
    using System;
    using System.IO;
    using System.Net;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Threading;
    using System.Web;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows.Threading;

    public partial class WindowLogon : FixedWindow
    {
        /// <summary>
        /// Shared in-and-out state: it supplies the captcha URL, post URL, hidden form fields and
        /// cookies, and it receives the entered credentials, captcha image, response HTML and final
        /// logon_State.
        /// </summary>
        public LogonResult WindowLogonResult { get; set; }

        public WindowLogon()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Event handlers are wired only in this overload; the parameterless constructor just
        /// builds the controls, so a window created with it would not react to clicks or load.
        /// </summary>
        public WindowLogon(LogonResult tempLogonResult) : this()
        {
            this.tbUsername.Text = tempLogonResult.UserName;
            this.tbPassword.Password = tempLogonResult.Password;
            this.WindowLogonResult = tempLogonResult;

            this.btnLogin.Click += new RoutedEventHandler(this.btnOK_Click);
            this.btnCancel.Click += new RoutedEventHandler(this.btnCancel_Click);
            base.Loaded += new RoutedEventHandler(this.WindowLogonLoaded);
            this.imgValidateCode.MouseLeftButtonDown += new MouseButtonEventHandler(this.imgValidateCode_MouseLeftButtonDown);
            this.tbValidateCode.KeyDown += new KeyEventHandler(this.tbValidateCode_KeyDown);

            // Focus goes to the first empty field: a missing user name wins over a missing
            // password, and the captcha box gets focus when both are filled.
            if (string.IsNullOrEmpty(tempLogonResult.UserName))
            {
                this.tbUsername.Focus();
            }
            else if (string.IsNullOrEmpty(tempLogonResult.Password))
            {
                this.tbPassword.Focus();
            }
            else
            {
                this.tbValidateCode.Focus();
            }

            // When IsChange is false the prefilled user name is locked, and the Cancel button is
            // enabled only when IsCancel is true.
            if (!tempLogonResult.IsChange)
            {
                this.tbUsername.IsEnabled = false;
            }
            else
            {
                this.tbUsername.IsEnabled = true;
            }

            this.btnCancel.IsEnabled = tempLogonResult.IsCancel;
        }

        private void tbValidateCode_KeyDown(object sender, KeyEventArgs e)
        {
            // Auto-repeated key presses and keys arriving while the box is not focused are
            // ignored, so holding Enter cannot submit several times.
            if (e.IsRepeat || !tbValidateCode.IsFocused)
            {
                return;
            }
            if (e.Key == Key.Enter)
            {
                // With fewer than four trimmed characters, Enter only keeps focus here; otherwise
                // it runs the same validation and submit path as the login button.
                if (tbValidateCode.Text.Trim().Length < 4)
                {
                    tbValidateCode.Focus();
                }
                else
                {
                    tbValidateCode.Focus();
                    btnOK_Click(null, null);
                }
            }
        }

        private void WindowLogonLoaded(object sender, RoutedEventArgs e)
        {
            this.IsShowClose = false;
            // The captcha download runs on a thread pool thread so the network request does not
            // hold up the window while it appears.
            ThreadPool.QueueUserWorkItem(this.GetImage, this.WindowLogonResult);
        }

        private void imgValidateCode_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Called directly on the UI thread, so a click blocks the window until the new captcha
            // has downloaded.
            this.GetImage(new object());
        }

        private void GetImage(object obj)
        {
            HttpWebRequest request = null;
            try
            {
                //验证码
                request = (HttpWebRequest)WebRequest.Create(new Uri(this.WindowLogonResult.ValidateCodeUrl));
                request.KeepAlive = false;
                // A fresh container is seeded with the session cookies from cookieLogon, so this
                // request carries the same cookies that the later login post uses.
                request.CookieContainer = new CookieContainer();
                request.CookieContainer.Add(this.WindowLogonResult.cookieLogon);
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                {
                    if (response != null)
                    {
                        //将验证码转成byte[]
                        using (Stream stream = response.GetResponseStream())
                        {
                            using (var ms = new System.IO.MemoryStream())
                            {
                                // The response is copied into memory in 512-byte chunks until Read
                                // returns 0, giving the complete image bytes.
                                var buffer = new byte[512];
                                int count = 0;
                                while ((count = stream.Read(buffer, 0, buffer.Length)) > 0)
                                {
                                    ms.Write(buffer, 0, count);
                                }
                                this.WindowLogonResult.cookieLogon.Add(response.Cookies);
                                this.WindowLogonResult.ValidateCodeImage = ms.ToArray();
                            }
                        }
                        this.WindowLogonResult.cookieLogon.Add(response.Cookies);
                    }
                    else
                    {
                        MyLog.PromotePlatformSogou.Print.Error("设置WindowLogon.ImageCode转换错误");
                    }
                }

                // Controls may only be touched on the UI thread, so the image is applied through
                // the dispatcher; when GetImage already runs on that thread, BeginInvoke queues
                // the update to run after it.
                var dispatcher = this.Dispatcher;
                dispatcher.BeginInvoke(new Action(() =>
                {
                    try
                    {
                        ImageBrush ib = new ImageBrush();
                        ImageSourceConverter isc = new ImageSourceConverter();
                        // An empty or missing byte array leaves the previously shown captcha in
                        // place, and a conversion failure is only logged.
                        if (this.WindowLogonResult.ValidateCodeImage != null && this.WindowLogonResult.ValidateCodeImage.Length > 0)
                        {
                            ib.ImageSource = (ImageSource)isc.ConvertFrom(this.WindowLogonResult.ValidateCodeImage);
                            this.imgValidateCode.Source = ib.ImageSource;
                        }
                    }
                    catch (Exception e)
                    {
                        MyLog.PromotePlatformSogou.Print.Error("设置WindowLogon.Image错误", e);
                    }
                }));
            }
            catch (Exception ex)
            {
                MyLog.PromotePlatformSogou.Print.Error("WindowLogon.GetImage 方法错误", ex);
            }
            finally
            {
                // Abort in the finally block releases the request whether the download succeeded
                // or threw.
                if (request != null)
                {
                    request.Abort();
                }
                request = null;
            }
        }

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            // The checks run in order (user name, password, captcha present, captcha exactly four
            // characters) and stop at the first failure, putting focus on the field at fault.
            if (string.IsNullOrEmpty(this.tbUsername.Text.Trim()))
            {
                this.txtMessege.Text = "用户名不能为空!";
                this.tbUsername.Focus();
                return;
            }
            if (string.IsNullOrEmpty(this.tbPassword.Password.Trim()))
            {
                this.txtMessege.Text = "密码不能为空!";
                this.txtMessege.Foreground = new SolidColorBrush(Colors.Red);
                this.tbPassword.Focus();
                return;
            }
            if (string.IsNullOrEmpty(this.tbValidateCode.Text.Trim()))
            {
                this.txtMessege.Text = "验证码不能为空!";
                this.txtMessege.Foreground = new SolidColorBrush(Colors.Red);
                this.tbValidateCode.Focus();
                return;
            }
            // The length is measured after trimming, so "ab12 " passes as four characters while
            // "ab1" and "ab123" are rejected.
            if (this.tbValidateCode.Text.Trim().Length != 4)
            {
                this.txtMessege.Text = "请输入四位验证码!";
                this.txtMessege.Foreground = new SolidColorBrush(Colors.Red);
                this.tbValidateCode.Focus();
                return;
            }
            // The trimmed values must be stored before SetCookieLogon runs, because it builds the
            // post body from WindowLogonResult rather than from the controls.
            this.WindowLogonResult.ValidateCode = this.tbValidateCode.Text.Trim();
            this.WindowLogonResult.UserName = this.tbUsername.Text.Trim();
            this.WindowLogonResult.Password = this.tbPassword.Password.Trim();

            // Codes returned by SetCookieLogon: 1 logged in, 2 phone verification page returned, 0
            // the server showed an error message, -1 no usable response or an exception.
            switch (this.SetCookieLogon())
            {
                case 1:
                    this.WindowLogonResult.logon_State = LogonState.Success;
                    this.txtMessege.Text = "登录成功!";
                    this.txtMessege.Foreground = new SolidColorBrush(Colors.Blue);
                    // On success the window closes and logon_State stays Success in
                    // WindowLogonResult for whoever holds that object.
                    base.Dispatcher.Invoke(new Action(() =>
                    {
                        base.Close();
                    }), null);
                    return;
                // Only the stored credentials are cleared here, because SetCookieLogon has already
                // shown the server message and requested a new captcha.
                case 0:
                    this.WindowLogonResult.UserName = string.Empty;
                    this.WindowLogonResult.Password = string.Empty;
                    this.WindowLogonResult.logon_State = LogonState.Failure;
                    return;
                // Unlike case 0, this path writes its own generic message and refreshes the
                // captcha, since SetCookieLogon did neither for these outcomes.
                case -1:
                    this.WindowLogonResult.UserName = string.Empty;
                    this.WindowLogonResult.Password = string.Empty;
                    this.WindowLogonResult.logon_State = LogonState.Failure;
                    this.txtMessege.Text = "登录失败!";
                    this.txtMessege.Foreground = new SolidColorBrush(Colors.Red);
                    this.GetImage(new object());
                    return;
                // The phone verification case keeps the credentials; the returned page was saved
                // in ResultHtml before the window closes.
                case 2:
                    this.WindowLogonResult.logon_State = LogonState.PhoneLogin;
                    base.Dispatcher.Invoke(new Action(() =>
                    {
                        base.Close();
                    }), null);
                    return;
                default:
                    return;
            }
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            // Cancelling marks the result as Cancel before closing, so the holder of
            // WindowLogonResult can tell it apart from a failed login.
            this.WindowLogonResult.logon_State = LogonState.Cancel;
            base.Dispatcher.Invoke(new Action(() =>
            {
                base.Close();
            }), null);
        }

        /// <summary>
        /// Runs on the UI thread because it is called from the submit handler, which is why it can
        /// write txtMessege and call GetImage directly. Any exception thrown while building or
        /// sending the request, including a failed HiddenDictionary lookup, ends in the catch and
        /// returns -1.
        /// </summary>
        private int SetCookieLogon()
        {
            int num;
            try
            {
                // The hidden fields lt, execution and _eventId come from the earlier login page
                // and are sent back unchanged along with the user input.
                string s = "lt=" + HttpUtility.UrlEncode(this.WindowLogonResult.HiddenDictionary["lt"]);
                s = s + "&execution=" + HttpUtility.UrlEncode(this.WindowLogonResult.HiddenDictionary["execution"]);
                s = s + "&_eventId=" + HttpUtility.UrlEncode(this.WindowLogonResult.HiddenDictionary["_eventId"]);
                // The hidden values, user name and password are URL-encoded because they may
                // contain +, & or =; the captcha is sent as typed.
                s = s + "&username=" + HttpUtility.UrlEncode(this.WindowLogonResult.UserName);
                s = s + "&password=" + HttpUtility.UrlEncode(this.WindowLogonResult.Password);
                s = s + "&validateCode=" + this.WindowLogonResult.ValidateCode;
                // The form body is sent as UTF-8 bytes, so non-ASCII characters reach the server
                // as percent-encoded UTF-8.
                byte[] bytes = Encoding.UTF8.GetBytes(s);
                string text = string.Empty;
                string responseText = string.Empty;

                using (HttpWebResponse httpWebResponse = MyHttpWebRequest.GetHttpWebResponse(this.WindowLogonResult.cookieLogon, this.WindowLogonResult.NextUrl, "POST", bytes, true))
                {
                    if (httpWebResponse != null)
                    {
                        // A gzip Content-Encoding header is matched case-insensitively and the
                        // body is unpacked through MyCompression; any other response is read as
                        // UTF-8 text.
                        if (string.Equals(httpWebResponse.Headers["Content-Encoding"], "gzip", StringComparison.OrdinalIgnoreCase))
                        {
                            responseText = MyCompression.UNMakeGZipToString(httpWebResponse.GetResponseStream(), Encoding.UTF8);
                        }
                        else
                        {
                            using (StreamReader streamReader = new StreamReader(httpWebResponse.GetResponseStream(), Encoding.UTF8))
                            {
                                responseText = streamReader.ReadToEnd();
                            }
                        }
                        if (string.IsNullOrEmpty(responseText))
                        {
                            num = -1;
                        }
                        else if (this.ValidatePhoneLogin(responseText))
                        {
                            this.WindowLogonResult.ResultHtml = responseText;
                            this.WindowLogonResult.cookieLogon.Add(httpWebResponse.Cookies);
                            num = 2;
                        }
                        else
                        {
                            string value = this.ValidateDisplayMSG(responseText);
                            if (value != string.Empty)
                            {
                                // Messages mentioning "代理商" are replaced by a fixed notice; both
                                // branches refresh the captcha and return 0.
                                if (value.Contains("代理商"))
                                {
                                    this.txtMessege.Text = "暂不支持代理商登录!";
                                    this.txtMessege.Foreground = new SolidColorBrush(Colors.Red);
                                    this.GetImage(new object());
                                    num = 0;
                                }
                                else
                                {
                                    this.txtMessege.Text = value;
                                    this.txtMessege.Foreground = new SolidColorBrush(Colors.Red);
                                    this.GetImage(new object());
                                    num = 0;
                                }
                            }
                            else
                            {
                                // With no error message, a final response URI that is still the
                                // login page means the post was bounced back and counts as -1; any
                                // other URI counts as success and its cookies are merged into the
                                // session.
                                text = httpWebResponse.ResponseUri.ToString();
                                if (text.Contains("https://auth.p4p.sogou.com/login?"))
                                {
                                    num = -1;
                                }
                                else
                                {
                                    this.WindowLogonResult.cookieLogon.Add(httpWebResponse.Cookies);
                                    num = 1;
                                }
                            }
                        }
                    }
                    else
                    {
                        num = -1;
                    }
                }
            }
            catch (Exception exception)
            {
                MyLog.PromotePlatformSogou.Print.Error("登录设置 SetCookieLogon 异常：", exception);
                num = -1;
            }
            return num;
        }

        /// <summary>
        /// Returns the inner text of the first span whose id is errorMsg, or an empty string when
        /// none exists. For example, &lt;span class="x" id="errorMsg"&gt;密码错误&lt;/span&gt; yields
        /// "密码错误"; Singleline and the lazy group let the text span lines yet stop at the first
        /// closing span.
        /// </summary>
        private string ValidateDisplayMSG(string html)
        {
            string empty = string.Empty;
            Regex regex = new Regex("<span[^>]*id=\"errorMsg\"[^>]*>(?<error>.*?)</span>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            Match match = regex.Match(html);
            if (match.Success)
            {
                empty = match.Groups["error"].Value;
            }
            return empty;
        }

        /// <summary>
        /// True when a div with class safety_body is later followed by an element whose id is
        /// phoneValidationContainer, anywhere in the page and across line breaks.
        /// </summary>
        private bool ValidatePhoneLogin(string html)
        {
            Regex regex = new Regex("<div[^>]*class=\"safety_body\"[^>]*?>.*?id=\"phoneValidationContainer\">", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            Match match = regex.Match(html);
            return match.Success;
        }
    }
}
