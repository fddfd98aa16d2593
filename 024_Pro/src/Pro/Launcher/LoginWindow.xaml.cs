/*
 * Runs the launcher's sign-in dialog: on load it restores cached user names, saved passwords and
 * the remember/auto-login flags, then checks the typed credentials and signs in on a worker thread
 * so the window stays responsive. The worker chains service calls in a fixed order: user login
 * (with or without an image captcha), product lookup, permission lookup and account lookup, then
 * an optional local database update through UpdateDBHandler. Between steps it checks the IsCancle
 * flag on the shared attempt object. Every UI change made from the worker goes through
 * Dispatcher.Invoke. A per-user named Mutex stops the same user from being signed in twice for one
 * product, and on success the cache and settings are saved and DialogResult becomes true.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.ServiceModel;
using Pro.ServicesAPI;
using Pro.ServicesAPI.Common;
using System.Threading;
using Pro.ServicesAPI.Model.Data;
using Pro.Common;
using System.Windows.Threading;
using System.IO;
using Pro.ServicesAPI.Model.Common;
using Pro.Launcher.Controls;
using Pro.Bidding.Common;
using log4net;

namespace Pro.Launcher
{
    /// <summary>
    /// LoginWindow.xaml 的交互逻辑
    /// </summary>
    public partial class LoginWindow : Window
    {
        /// <summary>
        /// Named mutex for the signed-in user, created in LoginForUser on the UI thread. When the
        /// login fails or is cancelled, it is released and closed in the finally block of Logining;
        /// on success it is handed to ProductMutexConfig.BidBaiduUserMutex.
        /// </summary>
        Mutex m = null;
        /// <summary>
        /// Chosen by the caller of the constructor. It selects the mutex name prefix, the product
        /// requested from LoginForProduct, and the query parameter added to the register and
        /// find-password pages.
        /// </summary>
        private ProductType _productType;

        /// <summary>
        /// 用型户信息
        /// </summary>
        public UserViewModel User { get; set; }

        /// <summary>
        /// 当前产品
        /// </summary>
        public ProductViewModel CurrentProduct { get; set; }

        /// <summary>
        /// 产品列表
        /// </summary>
        public List<ProductViewModel> Products { get; set; }

        /// <summary>
        /// 会员账户
        /// </summary>
        public List<AccountViewModel> Accounts { get; set; }

        /// <summary>
        /// 用户拥有的产品权限
        /// </summary>
        public BidContractViewModel UserProductPermission { get; set; }

        /// <summary>
        /// 记住密码check 试图
        /// </summary>
        public System.Windows.Controls.CheckBox CheckBox_RememberPwd
        {
            get
            {
                return this.Control_Login.CheckBox_RememberPwd;
            }
        }

        /// <summary>
        /// 自动登录Check 试图
        /// </summary>
        public System.Windows.Controls.CheckBox CheckBox_AutoLogin
        {
            get
            {
                return this.Control_Login.CheckBox_AutoLogin;
            }
        }

        /// <summary>
        /// 等录信息
        /// </summary>
        private static MLoginInf mlogininfo = null;

        /// <summary>
        /// 自动登录异步线程
        /// </summary>
        private System.Threading.Timer TimerAutoLogin = null;

        /// <summary>
        /// 界面初始化
        /// </summary>
        private bool IsLoadedFinish = false;

        /// <summary>
        /// 更新本地数据库回调函数
        /// </summary>
        public Common.EventHandler.CallBackHandler UpdateDBHandler = null;

        /// <summary>
        /// 更新用户索引回调函数
        /// </summary>
        public Common.EventHandler.CallBackHandler UpdateUserIndexHandler = null;

        /// <summary>
        /// 用户缓存
        /// </summary>
        private MUserTemps mUserTempSoruces = new MUserTemps();

        /// <summary>
        /// Only wires up events and the icon; no settings or cached users are read until the Loaded
        /// event fires.
        /// </summary>
        public LoginWindow(ProductType productType)
        {
            InitializeComponent();
            this._productType = productType;
            // The login control raises Event_Login for both starting and cancelling a login;
            // Control_Login_Event_Login tells the two cases apart from the state of mlogininfo.
            this.Control_Login.Event_Login += new RoutedEventHandler(Control_Login_Event_Login);
            this.Button_Close.Click += new RoutedEventHandler(Button_Close_Click);
            this.Button_Min.Click += new RoutedEventHandler(Button_Min_Click);
            this.MouseLeftButtonDown += new MouseButtonEventHandler(LogonWindow_MouseLeftButtonDown);
            this.Loaded += new RoutedEventHandler(LoginWindow_Loaded);
            this.Control_Login.Event_RefreshImageCode += new RoutedEventHandler(Control_Login_Event_RefreshImageCode);
            this.Control_Login.Event_TextChanged += new RoutedEventHandler(Control_Login_Event_TextChanged);
            // Both check boxes share one handler, which saves both flags together. While Loaded is
            // still setting their initial values, IsLoadedFinish keeps that handler from writing
            // the settings back.
            this.Control_Login.CheckBox_AutoLogin.Checked += new RoutedEventHandler(CheckBox_AutoLogin_Checked);
            this.Control_Login.CheckBox_AutoLogin.Unchecked += new RoutedEventHandler(CheckBox_AutoLogin_Checked);

            this.Control_Login.CheckBox_RememberPwd.Checked += new RoutedEventHandler(CheckBox_AutoLogin_Checked);
            this.Control_Login.CheckBox_RememberPwd.Unchecked += new RoutedEventHandler(CheckBox_AutoLogin_Checked);
            this.Control_Login.Event_Register += new RoutedEventHandler(Control_Login_Event_Register);
            this.Control_Login.Event_FindPassword += new RoutedEventHandler(Control_Login_Event_FindPassword);
            this.Closing += new System.ComponentModel.CancelEventHandler(LoginWindow_Closing);
            // The icon comes from a pack URI resource in the application assembly, so the file
            // must be built into the launcher as a resource.
            Uri iconUri = new Uri("pack://application:,,,/logo.ico", UriKind.RelativeOrAbsolute);
            this.Icon = BitmapFrame.Create(iconUri);
        }

        /// <summary>
        /// 窗体关闭命令
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LoginWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // In this class the login button is disabled only while callBackUpdateDatabase runs
            // the local database update, so closing is refused only during that update; the
            // message asks the user not to close during the system upgrade.
            if (!this.Control_Login.Button_Login.IsEnabled)
            {
                this.SetErroMessage("请勿关闭,正在执行系统升级");
                e.Cancel = true;
            }
        }

        /// <summary>
        /// 加载玻璃窗口中的控件
        /// </summary>
        /// <param name="control"></param>
        public void SetOptionMenu(UserControl control)
        {
            // Replaces whatever control was in the menu border, so each call shows a single
            // control.
            this.Border_MenuItemsPanel.Child = control;
        }

        /// <summary>
        /// 自动登录或者记住密码事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CheckBox_AutoLogin_Checked(object sender, RoutedEventArgs e)
        {
            // Loaded sets IsChecked on both boxes before IsLoadedFinish becomes true, and this
            // guard stops those programmatic changes from being saved back.
            if (!IsLoadedFinish) return;
            // Auto-login needs a stored password, so ticking it also ticks remember-password. That
            // raises this handler again for the other box, and the second call saves the same
            // flags.
            if (Control_Login.CheckBox_AutoLogin.IsChecked.Value)
                Control_Login.CheckBox_RememberPwd.IsChecked = true;
            // Reads, changes and writes back the whole settings object, so other fields in it keep
            // their stored values.
            AppBidSettingItem setting = AppSystemCofig.GetAppSetting();
            setting.IsAutoLogin = Control_Login.CheckBox_AutoLogin.IsChecked.Value;
            setting.IsRememberPWD = Control_Login.CheckBox_RememberPwd.IsChecked.Value;
            AppSystemCofig.SetAppSetting(setting);
        }

        /// <summary>
        /// 重置用户缓存
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        private void ReSetTempUser(string UserName, string Password, bool IsremberPwd, bool IsAutoLogin)
        {
            // Builds the list that replaces the stored user cache. Each cached entry is kept in
            // its original order, with the matching entry updated in place.
            List<MUserTemp> templist = new List<MUserTemp>();
            // When the password is not remembered, the matching or new entry is stored with an
            // empty password, so selecting that user later fills an empty password box.
            if (!IsremberPwd) Password = string.Empty;
            int index = 0;
            int def = -1;
            foreach (var item in mUserTempSoruces)
            {
                index++;
                // Matching ignores case. For example, with the cache [a, B] and the user name "b",
                // B gets the new password and becomes the default, a loses the default mark, and
                // def becomes 2.
                if (item.un.ToLower() == UserName.ToLower())
                {
                    item.up = Password;
                    item.IsDefault = true;
                    def = index;
                }
                else
                {
                    item.IsDefault = false;
                }
                templist.Add(item);
            }

            // def stays -1 only when no cached name matched, so a new user is appended as the sole
            // default entry.
            if (def == -1)
            {
                //添加
                templist.Add(new MUserTemp()
                {
                    un = UserName,
                    up = Password,
                    IsDefault = true
                });
            }
            // Stores the whole list, which replaces the previous user cache rather than merging
            // with it.
            AppSystemCofig.SetTempUser(templist);
            // The flags passed in are the box states read by SaveConfig after a successful login,
            // so they are stored even if they match the current settings.
            AppBidSettingItem setting = AppSystemCofig.GetAppSetting();
            setting.IsAutoLogin = IsAutoLogin;
            setting.IsRememberPWD = IsremberPwd;
            AppSystemCofig.SetAppSetting(setting);
        }

        /// <summary>
        /// 登录框 变化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Control_Login_Event_TextChanged(object sender, RoutedEventArgs e)
        {
            // Any edit in the login fields clears the previous error so that a stale message is
            // not left showing.
            Control_Login.Label_Error.Content = "";
        }

        /// <summary>
        /// 刷新验证码
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Control_Login_Event_RefreshImageCode(object sender, RoutedEventArgs e)
        {
            Control_Login.Label_Error.Content = "";
            // RefreshImageCode makes a blocking service call, so it runs on a background thread.
            // It marshals its own UI updates through the Dispatcher, and IsBackground stops it
            // from keeping the process alive at exit.
            Thread t = new Thread(RefreshImageCode);
            t.IsBackground = true;
            t.Start();
        }

        /// <summary>
        /// 界面LOAD
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LoginWindow_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // Loaded can run again if the window is reloaded, so the combo box source is
                // emptied before it is refilled from the stored cache.
                this.mUserTempSoruces.Clear();
                // The captcha row starts hidden. It only appears once RefreshImageCode runs after
                // a failed login or a manual refresh, and SetLogin asks for a code only while it
                // is visible.
                this.Control_Login.StackPanel_Code.Visibility = Visibility.Collapsed;
                List<MUserTemp> templist = AppSystemCofig.GetTempUser();
                MUserTemp mshow = new MUserTemp();
                // With an empty or missing cache, mshow stays a fresh MUserTemp that is not in the
                // combo box source, so nothing matches the selection and the password comes from
                // that blank entry.
                if (templist != null && templist.Count > 0)
                {
                    // The first entry is the fallback. The loop then picks the last entry marked
                    // IsDefault, and ReSetTempUser keeps that mark on one entry only.
                    mshow = templist[0];
                    foreach (var item in templist)
                    {
                        if (item.IsDefault) mshow = item;
                        mUserTempSoruces.Add(item);
                    }
                }
                // The cache collection itself is bound as the item source, so removing from it in
                // the delete handler changes what the combo box lists.
                Control_Login.ComboBox_UserName.ItemsSource = mUserTempSoruces;
                Control_Login.Event_UserDelete += new Controls.UserDeleteEventHandler(Control_Login_Event_UserDelete);
                // The initial selection is made before SelectionChanged is hooked below, so the
                // password is set once here and not again through the handler.
                Control_Login.ComboBox_UserName.SelectedItem = mshow;
                Control_Login.Password = mshow.up;
                // From now on, picking another cached user copies that user's stored password into
                // the password box.
                Control_Login.ComboBox_UserName.SelectionChanged += new SelectionChangedEventHandler(ComboBox_UserName_SelectionChanged);
                AppBidSettingItem setting = AppSystemCofig.GetAppSetting();
                // The saved flags are applied while IsLoadedFinish is still false, so the check
                // box handler ignores these assignments.
                Control_Login.CheckBox_RememberPwd.IsChecked = setting.IsRememberPWD;
                Control_Login.CheckBox_AutoLogin.IsChecked = setting.IsAutoLogin;

                // Auto-login only starts when the restored user name and password pass SetLogin.
                // Otherwise SetLogin's error stays on screen and the user signs in by hand.
                if (setting.IsAutoLogin)
                {

                    MLoginInf minfo = null;
                    if (!SetLogin(out minfo))
                    {
                        return;
                    }
                    // The static attempt field must point to the same object that the timer passes
                    // to StartLogin, because the login button handler cancels through this field.
                    mlogininfo = minfo;
                    Control_Login.Button_Login.Content = "取消登录";
                    // A one-shot timer with Timeout.Infinite as the period fires once after 200 ms
                    // on a thread-pool thread. Keeping it in a field keeps the timer referenced
                    // until it fires.
                    TimerAutoLogin = new System.Threading.Timer(StartLogin, mlogininfo, 200, Timeout.Infinite);
                }
                else
                {

                    // When auto-login is off, the window always opens with remember-password
                    // ticked, whatever the stored IsRememberPWD value is.
                    Control_Login.CheckBox_AutoLogin.IsChecked = false;
                    Control_Login.CheckBox_RememberPwd.IsChecked = true;
                }
            }
            catch (Exception ex)
            {
                Pro.Launcher.Log.MyLog.Log.Print.Error("LoginWindow_Loaded Error:", ex);

            }
            finally
            {
                // Set in finally, so the check box handlers start saving even when loading threw
                // part way through.
                IsLoadedFinish = true;
            }
        }

        private void Control_Login_Event_UserDelete(object sender, UserDeleteEventArgs args)
        {
            // Only acts on a delete that names a user; otherwise the cache and the password box
            // are left as they are.
            if (args != null && args.User != null)
            {
                Control_Login.Password = string.Empty;
                // The entry is removed from the bound collection by its user name, and the combo
                // box reflects the removal through its item source.
                mUserTempSoruces.Remove(args.User.un);
                Control_Login.ComboBox_UserName.Focus();
                // The remaining entries are copied into a plain list and stored, which replaces
                // the saved cache so the deleted user is not restored on the next load.
                List<MUserTemp> templist = new List<MUserTemp>();
                foreach (var item in mUserTempSoruces)
                    templist.Add(item);
                AppSystemCofig.SetTempUser(templist);
            }
        }

        /// <summary>
        /// 选中src 变化 密码框同步变化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ComboBox_UserName_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The selection can be null or not an MUserTemp, for example while the item source is
            // being cleared, so the password box is only updated for a real cached entry.
            MUserTemp model = Control_Login.ComboBox_UserName.SelectedItem as MUserTemp;
            if (model != null)
                Control_Login.Password = model.up;

        }



        #region 窗口通用事件
        /// <summary>
        /// 关闭
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_Close_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// 最小化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_Min_Click(object sender, RoutedEventArgs e)
        {
            this.WindowState = WindowState.Minimized;
        }

        /// <summary>
        /// 当鼠标左键按下时，窗口可以随鼠标移动，窗口范围为屏幕工作区。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LogonWindow_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove must only be called while the left button is down, and the check keeps the
            // call within that condition.
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                this.DragMove();
            }
        }
        #endregion

        /// <summary>
        /// 设置登录证
        /// </summary>
        private bool SetLogin(out MLoginInf mtemplogininfo)
        {
            // Builds a fresh attempt object from the current UI state. It must run on the UI
            // thread because it reads controls directly, and both the Loaded and the button-click
            // paths call it there.
            mtemplogininfo = new MLoginInf();
            // Only the user name is trimmed; the password is taken exactly as typed.
            mtemplogininfo.UserName = Control_Login.UserName.Trim();
            mtemplogininfo.Password = Control_Login.Password;
            mtemplogininfo.Code = Control_Login.ImageCode;
            // Button_Refresh.Tag holds the key of the captcha image that RefreshImageCode last
            // loaded, and Loginwithv sends it with the typed code. It stays unset until a captcha
            // has been fetched.
            if (Control_Login.Button_Refresh.Tag != null)
                mtemplogininfo.ImageCodeKey = Control_Login.Button_Refresh.Tag.ToString();
            mtemplogininfo.IsremberPwd = Control_Login.CheckBox_RememberPwd.IsChecked.Value;
            mtemplogininfo.IsAutoLogin = Control_Login.CheckBox_AutoLogin.IsChecked.Value;
            mtemplogininfo.MobileNum = "";
            mtemplogininfo.Email = "";
            // The user name must be an e-mail address or a mobile number. The matching field is
            // filled and the other stays empty, because the login service calls take both fields.
            if (MyValidation.IsEMail(mtemplogininfo.UserName))
            {
                mtemplogininfo.Email = mtemplogininfo.UserName;

            }
            else if (MyValidation.IsMobileNumber(mtemplogininfo.UserName))
            {
                mtemplogininfo.MobileNum = mtemplogininfo.UserName;
            }
            else
            {
                Control_Login.Label_Error.Content = "请输入正确格式的用户名";
                return false;
            }

            // A code is required only while the captcha row is visible, which RefreshImageCode
            // causes; before the first failure the code may stay empty.
            if (string.IsNullOrEmpty(mtemplogininfo.Password))
            {
                Control_Login.Label_Error.Content = "请输入密码";
                return false;
            }
            else if (Control_Login.StackPanel_Code.Visibility == Visibility.Visible && string.IsNullOrEmpty(mtemplogininfo.Code))
            {
                // Focus moves to the code box so the user can type the missing code at once.
                Control_Login.TextBox_Code.Focus();
                Control_Login.Label_Error.Content = "请输入验证码";
                return false;
            }
            // A disabled login button means a database update is still running, so a new attempt
            // is refused without any message.
            if (!Control_Login.Button_Login.IsEnabled) return false;
            return true;
        }

        /// <summary>
        /// 登录按钮事件
        /// </summary>
        private void Control_Login_Event_Login(object sender, RoutedEventArgs e)
        {
            // A cancel request is still pending, because the running worker has not yet reached
            // its finally block and reset IsCancle. Further clicks are ignored until it does.
            if (mlogininfo != null && mlogininfo.IsCancle)
            {
                return;
            }
            // While an attempt is still running, a click acts as cancel: it only sets IsCancle,
            // which the worker checks between its steps, and starts nothing new.
            if (mlogininfo != null && !mlogininfo.IsFinish)
            {
                if (mlogininfo != null && !mlogininfo.IsCancle)
                {
                    mlogininfo.IsCancle = true;
                    return;
                }
            }

            // With no attempt running, or the last one finished, a new attempt is built and
            // validated from the current fields.
            MLoginInf minfo = null;
            if (!SetLogin(out minfo))
            {
                return;
            }
            mlogininfo = minfo;
            // The login runs on a background thread because it makes several blocking service
            // calls. The attempt object is passed as the thread parameter.
            Thread t = new Thread(Logining);
            t.IsBackground = true;
            t.Start(mlogininfo);
        }

        private void StartLogin(object state)
        {
            // Timer callback for auto-login; it runs Logining on the timer's thread-pool thread
            // with the attempt object saved in Loaded.
            Logining(state);
        }

        /// <summary>
        /// 登录
        /// </summary>
        private void Logining(object obj)
        {
            bool isLoginSucess = false;
            bool bCreateNew = false;
            // The cast goes into a local that hides the static field of the same name.
            // LoginForUser, ValidUserInf and SaveConfig read the field, which both callers set to
            // this same object before starting the worker.
            MLoginInf mlogininfo = obj as MLoginInf;
            if (mlogininfo == null) return;

            try
            {
                // Invoke is synchronous, so the button shows the cancel label before any service
                // call starts.
                this.Dispatcher.Invoke(new Action(() =>
                {
                    Control_Login.Button_Login.Content = "取消";
                }));
                // The 3-second wait gives the user time to cancel. IsAutoLogin comes from the
                // check box when the attempt was built, so a manual login with auto-login ticked
                // waits as well.
                if (mlogininfo.IsAutoLogin)
                {
                    System.Threading.Thread.Sleep(3000);
                    if (mlogininfo.IsCancle) return;
                }
                if (mlogininfo.IsCancle) return;
                UserViewModel mUser = null;
                // LoginForUser already shows its own error and refreshes the captcha on failure,
                // so this step just returns. bCreateNew tells the finally block whether a mutex
                // was created and must be released or kept.
                Pro.ServicesAPI.Model.Common.ServicesResult result = LoginForUser(out mUser, out bCreateNew);
                if (result == null || result.Status != ResultStatus.OK) return;

                // The user is stored and the API token is set before the later calls, because the
                // product, permission and account lookups that follow depend on it. User can
                // therefore stay set even when a later step fails.
                User = mUser;
                APIConfig.Token = User.Token;
                if (mlogininfo.IsCancle) return;

                string erromessage = string.Empty;
                List<ProductViewModel> mProducts = new List<ProductViewModel>();
                ProductViewModel mcurrentProduct = null;
                // Each later step follows one pattern: show the service's message and refresh the
                // captcha unless the status is LICENSE_APPDISABLED, then stop without running the
                // remaining steps.
                result = AppLoginUser.LoginForProduct(out mProducts, out mcurrentProduct, _productType, out erromessage);
                if (result == null || result.Status != ResultStatus.OK)
                {
                    SetErroMessage(erromessage);
                    if (result != null && result.Status != ResultStatus.LICENSE_APPDISABLED) RefreshImageCode();
                    return;
                }
                Products = mProducts;
                CurrentProduct = mcurrentProduct;
                if (mlogininfo.IsCancle) return;

                BidContractViewModel mpermission = null;
                // Permissions and accounts are both looked up for the contract of the product
                // chosen by LoginForProduct, so those steps depend on it returning a current
                // product.
                result = AppLoginUser.LoginForPPermission(mcurrentProduct.ContractId, out mpermission, out erromessage);
                if (result == null || result.Status != ResultStatus.OK)
                {
                    SetErroMessage(erromessage);
                    if (result != null && result.Status != ResultStatus.LICENSE_APPDISABLED) RefreshImageCode();
                    return;
                }
                UserProductPermission = mpermission;
                if (mlogininfo.IsCancle) return;

                List<AccountViewModel> maccounts = new List<AccountViewModel>();
                result = AppLoginUser.LoginForPAccount(mcurrentProduct.ContractId, out maccounts, out erromessage);
                if (result == null || result.Status != ResultStatus.OK)
                {
                    SetErroMessage(erromessage);
                    if (result != null && result.Status != ResultStatus.LICENSE_APPDISABLED) RefreshImageCode();
                    return;
                }
                Accounts = maccounts;
                if (mlogininfo.IsCancle) return;

                // The user-index callback gets the signed-in user's id before the database update
                // runs.
                if (UpdateUserIndexHandler != null)
                    this.UpdateUserIndexHandler(User.Id);

                // A failed or throwing database update stops the login, even though the service
                // steps all succeeded.
                if (!callBackUpdateDatabase(Accounts))
                {
                    this.SetErroMessage("系统初始化升级失败");
                    return;
                }
                // Success is recorded before SaveConfig runs. A SaveConfig failure is only logged,
                // and the login still counts as successful.
                isLoginSucess = true;
                SaveConfig();
            }
            catch (Exception ex)
            {
                Pro.Common.Log.CommonLog.ServicesAPI.Print.Error("登录失败异常", ex);
                SetErroMessage("系统异常");
            }
            finally
            {

                // Mutex ownership belongs to a thread, and the mutex was created on the UI thread,
                // so it has to be released on that thread as well.
                System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    try
                    {
                        if (bCreateNew)
                        {
                            // A failed or cancelled attempt releases and closes the mutex so the
                            // same user can sign in again. On success the held mutex is handed to
                            // ProductMutexConfig, which keeps the user marked as signed in after
                            // this window closes.
                            if (!isLoginSucess||mlogininfo.IsCancle)
                            {
                                if (this.m != null)
                                {
                                    m.ReleaseMutex();
                                    m.Close();
                                    m = null;
                                }
                            }
                            else
                            {
                                ProductMutexConfig.BidBaiduUserMutex = m;

                            }

                        }
                    }
                    catch (Exception ex)
                    {
                        Pro.Common.Log.CommonLog.ServicesAPI.Print.Error("信号量释放异常", ex);

                    }
                    // Setting DialogResult to true ends the modal dialog, so the caller's
                    // ShowDialog returns true once the properties above have been filled.
                    if (isLoginSucess && !mlogininfo.IsCancle)
                        this.DialogResult = true;
                    Control_Login.Button_Login.Content = "登录";
                    Control_Login.Button_Login.IsEnabled = true;
                }));
                // This resets the object that the static field still points to. With IsFinish true
                // and IsCancle false, the next click passes the checks in
                // Control_Login_Event_Login and starts a new attempt; nulling the local does not
                // touch the field.
                mlogininfo.IsCancle = false;
                mlogininfo.IsFinish = true;
                mlogininfo = null;
            }
        }

        private bool callBackUpdateDatabase(List<AccountViewModel> accounts)
        {
            try
            {
                // With no handler registered, or no accounts, there is nothing to update, and the
                // result counts as success.
                if (this.UpdateDBHandler != null && accounts != null && accounts.Count > 0)
                {
                    this.Dispatcher.Invoke(new Action(() =>
                    {
                        // Disabling the button also blocks closing the window through
                        // LoginWindow_Closing and makes SetLogin refuse new attempts until the
                        // finally block re-enables it.
                        Control_Login.Button_Login.IsEnabled = false;
                    }));

                    // Groups the accounts' OutId values by platform without duplicates and skips
                    // empty ids. For example, (P1,a), (P1,a), (P2,b) and (P1,"") give {P1:[a],
                    // P2:[b]}.
                    Dictionary<PlatEnum, List<string>> dbs = new Dictionary<PlatEnum, List<string>>();
                    foreach (AccountViewModel model in accounts)
                    {
                        if (string.IsNullOrEmpty(model.OutId)) continue;
                        if (dbs.ContainsKey(model.PlatformCode) && !dbs[model.PlatformCode].Contains(model.OutId))
                        {
                            dbs[model.PlatformCode].Add(model.OutId);
                        }
                        else if (!dbs.ContainsKey(model.PlatformCode))
                        {
                            dbs[model.PlatformCode] = new List<string>();
                            dbs[model.PlatformCode].Add(model.OutId);
                        }
                    }
                    // When every account had an empty OutId, the dictionary stays empty, and the
                    // handler is not called.
                    if (dbs.Count <= 0) return true;
                    //  升级本地数据库，并设置升级状态回调
                    return this.UpdateDBHandler(dbs) == 0;
                }
                else
                {
                    return true;
                }
            }
            catch (Exception ex)
            {
                Pro.Common.Log.CommonLog.ServicesAPI.Print.Error("数据初始化失败:", ex);
                return false;
            }
            finally
            {
                // Runs even after an exception, so the button is always re-enabled. A return from
                // the try block still passes through here first.
                this.Dispatcher.Invoke(new Action(() =>
                {
                    Control_Login.Button_Login.IsEnabled = true;
                }));
            }

        }

        /// <summary>
        /// 登录
        /// </summary>
        /// <returns></returns>
        private Pro.ServicesAPI.Model.Common.ServicesResult LoginForUser(out Pro.ServicesAPI.Model.Data.UserViewModel muser, out bool bCreateNew)
        {
            // The out values are set before anything else, so every early return leaves the caller
            // with a null user and no mutex to release.
            bCreateNew = false;
            muser = null;
            // Starts as LOCAL_EXCEPTION so that the result counts as a failure unless a service
            // call replaces it.
            Pro.ServicesAPI.Model.Common.ServicesResult result = new Pro.ServicesAPI.Model.Common.ServicesResult() { Status = ResultStatus.LOCAL_EXCEPTION };
            // IsFirst selects the plain login call. After one failure on this attempt object,
            // IsFirst is set false, and the call with the captcha key and code is used.
            if (mlogininfo.IsFirst)
            {
                result = LoginInterface.Login(mlogininfo.MobileNum, mlogininfo.Email, mlogininfo.Password);
                if (result.Status == ResultStatus.OK && result.Data != null)
                {
                    muser = result.GetData<UserViewModel>();
                    if (!ValidUserInf(muser)) return new ServicesResult() { Status = ResultStatus.LOCAL_EXCEPTION };
                }
                else
                {
                    // LICENSE_APPDISABLED is reported as a network problem. It leaves IsFirst
                    // unchanged and does not fetch a captcha.
                    if (result.Status == ResultStatus.LICENSE_APPDISABLED)
                    {
                        SetErroMessage("网络错误请检查本地网络");
                        return result;
                    }
                    mlogininfo.IsFirst = false;

                    string message = "用户登录失败";
                    // Only the first failure entry is used: its error code picks between the
                    // generic message, the wrong-credentials message and the wrong-captcha
                    // message, and the raw code and text go to the log.
                    if (result.Failures != null && result.Failures.Count > 0)
                    {
                        if (result.Failures[0].ErrorCode == "10004")
                            message = "用户名密码错误";
                        else if (result.Failures[0].ErrorCode == "10007")
                            message = "验证码错误";
                        Pro.Common.Log.CommonLog.ServicesAPI.Print.Error("用户转换异常： " + result.Failures[0].ErrorCode + " " + result.Failures[0].ErrorMessage + "   [" + mlogininfo.UserName + "]");

                    }
                    else
                        Pro.Common.Log.CommonLog.ServicesAPI.Print.Error("用户转换异常 [" + mlogininfo.UserName + "]");
                    SetErroMessage(message);
                    // Any other failure shows the captcha row and loads a fresh image. From then
                    // on, SetLogin requires a code.
                    RefreshImageCode();
                    return result;
                }
            }
            else
            {
                // Sends the key of the captcha shown, from Button_Refresh.Tag, together with the
                // code the user typed.
                result = LoginInterface.Loginwithv(mlogininfo.MobileNum, mlogininfo.Email, mlogininfo.Password, mlogininfo.ImageCodeKey, mlogininfo.Code);
                if (result.Status == ResultStatus.OK && result.Data != null)
                {
                    muser = result.GetData<UserViewModel>();
                    if (!ValidUserInf(muser)) return new ServicesResult() { Status = ResultStatus.LOCAL_EXCEPTION };
                }
                else
                {
                    if (result.Status == ResultStatus.LICENSE_APPDISABLED)
                    {
                        SetErroMessage("网络错误请检查本地网络");
                        return result;
                    }
                    mlogininfo.IsFirst = false;
                    string message = "用户登录失败";

                    if (result.Failures != null && result.Failures.Count > 0)
                    {
                        if (result.Failures[0].ErrorCode == "10004")
                        {
                            message = "用户名或密码错误";

                        }
                        else if (result.Failures[0].ErrorCode == "10007")
                        {
                            message = "验证码错误";
                        }
                        Pro.Common.Log.CommonLog.ServicesAPI.Print.Error("用户登录异常： " + result.Failures[0].ErrorCode + " " + result.Failures[0].ErrorMessage + "   [" + mlogininfo.UserName + "]");

                    }
                    else
                        Pro.Common.Log.CommonLog.ServicesAPI.Print.Error("用户登录异常 [" + mlogininfo.UserName + "]");
                    SetErroMessage(message);
                    RefreshImageCode();
                    return result;
                }
            }
            // A user that passed ValidUserInf but has no token cannot make the later calls, so the
            // login is stopped here.
            if (string.IsNullOrEmpty(muser.Token))
            {
                Pro.Common.Log.CommonLog.ServicesAPI.Print.Error("用户登录失败： Token is null");
                SetErroMessage("用户登录失败");
                return new ServicesResult() { Status = ResultStatus.LOCAL_EXCEPTION };
            }

            // The id is copied into a local so that the UI-thread lambda names the mutex after
            // this user.
            int userid = muser.Id;
            bool iscreate = false;
            this.Dispatcher.Invoke(new Action(() =>
            {
                // The mutex name joins a fixed prefix, which differs for the BidBaidu product
                // type, with the user id. The same user on another product type therefore gets a
                // separate mutex.
                string mutexpath = "0F86F80A-AA53-B64C-6947-CDF0F052414V-" + userid;
                if (_productType == ProductType.BidBaidu)
                {
                    mutexpath = "3606F80A-AA53-B64C-6947-CDF0F052360F-" + userid;
                }
                // Requests initial ownership. createdNew is false when a mutex with this name
                // already exists, and in that case this thread does not own it.
                m = new Mutex(true, mutexpath, out iscreate);

                // An existing mutex means this user is already signed in for the product, so the
                // handle is closed without any release and the attempt fails with the
                // already-signed-in message.
                if (!iscreate)
                {
                    this.m.Close();
                    m = null;
                    SetErroMessage("用户已登录");
                }
            }));
            // Reports whether the mutex was created, so that the finally block in Logining either
            // releases it or hands it on.
            bCreateNew = iscreate;
            if (!bCreateNew) return new ServicesResult() { Status = ResultStatus.LOCAL_EXCEPTION };

            return result;
        }

        private bool ValidUserInf(UserViewModel muser)
        {
            // A missing user or a non-positive id is treated as a failed login. Otherwise the
            // user's status decides, and only UserStatus.OK is accepted.
            if (muser == null || muser.Id <= 0)
            {
                this.SetErroMessage("用户登录失败");
                Pro.Common.Log.CommonLog.ServicesAPI.Print.Error("用户转换异常： " + mlogininfo.UserName);
                return false;
            }
            else if (muser.Status == UserStatus.OK)
            {
                // Every status other than OK sets its own message and log entry, and the login is
                // refused.
                return true;
            }
            else if (muser.Status == UserStatus.DELETE)
            {
                this.SetErroMessage("用户登录无效");
                Pro.Common.Log.CommonLog.ServicesAPI.Print.Error("用户登录失败 状态： delete");
                return false;
            }
            else if (muser.Status == UserStatus.Pause)
            {
                this.SetErroMessage("用户暂停登录");
                Pro.Common.Log.CommonLog.ServicesAPI.Print.Error("用户登录失败 状态： pause");
                return false;
            }
            else
            {
                this.SetErroMessage("用户状态异常");
                Pro.Common.Log.CommonLog.ServicesAPI.Print.Error("用户状态异常 状态：" + muser.Status);
                return false;
            }
        }

        /// <summary>
        /// 保存配置文件
        /// </summary>
        private bool SaveConfig()
        {
            try
            {
                // The box states are read inside the synchronous Invoke; it returns only after the
                // UI thread has assigned these locals, so the comparison below sees the real
                // values.
                bool isAutoLogin = false;
                bool isRememberPwd = false;
                this.Dispatcher.Invoke(new Action(() =>
                {
                    isRememberPwd = Control_Login.CheckBox_RememberPwd.IsChecked.Value;
                    isAutoLogin = Control_Login.CheckBox_AutoLogin.IsChecked.Value;
                    // Runs on the UI thread because it writes the cache that backs the combo box.
                    // It uses the attempt's user name and the password as typed.
                    this.ReSetTempUser(mlogininfo.UserName, mlogininfo.Password, isRememberPwd, isAutoLogin);
                }));

                // Writes the settings only when the stored flags differ from the box states read
                // above.
                AppBidSettingItem setting = AppSystemCofig.GetAppSetting();
                if (setting.IsAutoLogin != isAutoLogin || setting.IsRememberPWD != isRememberPwd)
                {
                    setting.IsAutoLogin = isAutoLogin;
                    setting.IsRememberPWD = isRememberPwd;
                    AppSystemCofig.SetAppSetting(setting);
                }

                return true;
            }
            catch (Exception ex)
            {
                Pro.Common.Log.CommonLog.ServicesAPI.Print.Error("用户登录SaveConfig 失败[" + mlogininfo.UserName + "]", ex);
            }

            return false;
        }

        /// <summary>
        /// 刷新验证码
        /// </summary>
        /// 
        private void RefreshImageCode()
        {
            try
            {
                // Showing the captcha row is what makes SetLogin demand a code, so a failed login
                // or a manual refresh switches the form into captcha mode.
                this.Dispatcher.Invoke(new Action(() =>
                {
                    Control_Login.StackPanel_Code.Visibility = Visibility.Visible;
                }));
                this.Dispatcher.Invoke(new Action(() =>
                {
                    // The refresh label stays disabled during the fetch and is re-enabled in
                    // finally, so it cannot be clicked again while a fetch is running.
                    Control_Login.Label_Vcode.IsEnabled = false;
                }));
                byte[] imagebytes = null;
                System.Drawing.Image image = null;
                BitmapImage pngcodeError = null;
                // The service call runs on the calling background thread; only the control updates
                // are sent to the UI thread.
                Pro.ServicesAPI.Model.Common.ServicesResult result = LoginInterface.GetCodeImage();
                ImageViewModel codeModel = null;
                if (result.Status == ResultStatus.OK && result.Data != null)
                {
                    codeModel = result.GetData<ImageViewModel>();
                    image = codeModel.GetImage();
                    if (image != null)
                    {
                        // The image is encoded to JPEG bytes on the worker thread, so that only a
                        // byte array, and no drawing object, crosses to the UI thread.
                        MemoryStream stream = new MemoryStream();
                        image.Save(stream, System.Drawing.Imaging.ImageFormat.Jpeg);
                        imagebytes = stream.ToArray();
                    }
                }
                else
                {
                    if (result.Failures != null && result.Failures.Count > 0)
                        Pro.Common.Log.CommonLog.ServicesAPI.Print.Error("用户RefreshImageCode获取失败： " + result.Failures[0].ErrorCode + " " + result.Failures[0].ErrorMessage);
                    else
                        Pro.Common.Log.CommonLog.ServicesAPI.Print.Error("用户RefreshImageCode获取失败");
                }

                // One Invoke sets either the new image with its key or the fallback image, and its
                // own try block keeps a failed conversion from throwing on the UI thread.
                this.Dispatcher.Invoke(new Action(() =>
                {
                    try
                    {
                        if (imagebytes != null)
                        {
                            ImageBrush brush = new ImageBrush();
                            ImageSourceConverter converter = new ImageSourceConverter();
                            // ImageSourceConverter decodes the byte array into a WPF image source.
                            brush.ImageSource = converter.ConvertFrom(imagebytes) as ImageSource;
                            Control_Login.Image_VCode.ImageSource = brush.ImageSource;
                            // The key is stored only together with a successfully shown image, so
                            // SetLogin sends the key that belongs to the image the user sees.
                            Control_Login.Button_Refresh.Tag = codeModel.Key;
                        }
                        else
                        {
                            // On a failed fetch, a placeholder resource image replaces the
                            // captcha, and the previous key is left in Tag.
                            if (pngcodeError == null)
                            {
                                pngcodeError = new BitmapImage(new Uri("pack://application:,,,/Themes/LoginImages/png_code_failure.jpg", UriKind.RelativeOrAbsolute));
                            }
                            Control_Login.Image_VCode.ImageSource = pngcodeError;
                            Control_Login.Label_Error.Content = "验证码获取失败";
                        }
                    }
                    catch (Exception ex)
                    {
                        SetErroMessage("验证码获取失败");
                        Pro.Launcher.Log.MyLog.Log.Print.Error("获取验证码失败", ex);

                    }
                }));
            }
            catch (Exception ex)
            {
                // Failures outside the inner UI block, such as a throwing service call, also show
                // the placeholder image and the error message.
                this.Dispatcher.Invoke(new Action(() =>
                {
                    Control_Login.Image_VCode.ImageSource = new BitmapImage(new Uri("pack://application:,,,/Themes/LoginImages/png_code_failure.jpg", UriKind.RelativeOrAbsolute));
                }));
                SetErroMessage("验证码获取失败");
                Pro.Launcher.Log.MyLog.Log.Print.Error("获取验证码失败", ex);

            }
            finally
            {
                // Runs on every path, so the refresh label never stays disabled.
                this.Dispatcher.Invoke(new Action(() =>
                {
                    Control_Login.Label_Vcode.IsEnabled = true;
                }));
            }
        }

        /// <summary>
        /// 设置错误信息
        /// </summary>
        /// <param name="message"></param>
        private void SetErroMessage(string message)
        {
            // Callable from any thread because the update is marshalled. Focus moves back to the
            // user name box so the user can correct the input.
            this.Dispatcher.Invoke(new Action(() =>
            {
                Control_Login.Label_Error.Content = message;
                this.Control_Login.ComboBox_UserName.Focus();
            }));
        }



        /// <summary>
        /// 找回密码
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Control_Login_Event_FindPassword(object sender, RoutedEventArgs e)
        {
            try
            {
                // Opens the password recovery page in the default browser. The product type adds a
                // query parameter, and other product types get the bare address.
                string findUrl = "http://www.promo-site.example/forgetpwd.html";
                if (System.String.IsNullOrEmpty(findUrl)) return;
                if (_productType == ProductType.BidBing)
                    findUrl += "?xlnum=119018000002102";
                else if (_productType == ProductType.BidBaidu)
                    findUrl += "?xlnum=113018000002102";
                else if (_productType == ProductType.PPC)
                    findUrl += "?xlnum=111018000002102";
                // UseShellExecute lets the shell open the address with the default browser;
                // failures are only logged.
                System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(findUrl) { UseShellExecute = true });
            }
            catch (Exception ex)
            {

                Pro.Common.Log.CommonLog.ServicesAPI.Print.Error("FindPassword Erro:", ex);
            }
        }

        /// <summary>
        /// 注册
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Control_Login_Event_Register(object sender, RoutedEventArgs e)
        {
            try
            {
                // Opens the registration page the same way, with its own product-specific query
                // parameter; other product types get the bare address.
                string regUrl = "http://www.promo-site.example/signup.html";
                if (System.String.IsNullOrEmpty(regUrl)) return;
                if (_productType == ProductType.BidBing)
                    regUrl += "?xlnum=119018000002101";
                else if (_productType == ProductType.BidBaidu)
                    regUrl += "?xlnum=113018000002101";
                else if (_productType == ProductType.PPC)
                    regUrl += "?xlnum=111018000002101";
                System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(regUrl) { UseShellExecute = true });
            }
            catch (Exception ex)
            {

                Pro.Common.Log.CommonLog.ServicesAPI.Print.Error("UserRegistHost Erro:", ex);
            }
        }
    }
}
