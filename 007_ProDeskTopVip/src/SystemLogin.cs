/*
 * Drives the login window: a single grid holds the login, agreement, register,
 * registration-complete and four password-reset panels, and MyVisibility shows one of them at a
 * time. Captcha images are fetched off the UI thread and pushed back through the Dispatcher. Login
 * runs on a pool thread through Logon, GetUserInfo, AccountList, GetPermissions and a database
 * upgrade, then creates the main window on the UI thread. This window is hidden once the main
 * window reports it has loaded. Registration and password reset call the service directly from the
 * click handlers, and each result code moves the user to the next panel or fills an error
 * property.
 */
using log4net;
using Pro.Analytics;
using Miredor.SoftWare.WPF.MyControl.Option;
using Pro.Common;
using Pro.DalSqlite.Common;
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using Pro.ProjectInterfaces;
using Pro.DeskTopVip.Properties;
using Pro.DeskTopVip.ULogin;
using Pro.DeskTopVip.MyClass;
using Pro.DeskTopVip.Update;
using System.Windows.Media;
using Pro.Model;
using System.Threading;
using Pro.DeskTopVip.WServices;
using System.Collections.Generic;
using Pro.Log;
using Pro.DeskTopVip.Operation;
namespace Pro.DeskTopVip
{
    public partial class SystemLogin : MessageWindow
    {
        #region MyRegion
        /// <summary>
        /// Holds the login fields, read on the UI thread, so that LoginAsync on a pool thread works
        /// from this copy and never reads the controls directly.
        /// </summary>
        private class mLoginAsync
        {
            public string UserName { get; set; }
            public string Password { get; set; }
            public string ImageCode { get; set; }
        }
        /// <summary>
        /// For each panel, the handlers are attached first and that panel's RegEvent is called
        /// after them. The update is queued on the thread pool so it does not run inside window
        /// construction.
        /// </summary>
        public SystemLogin()
        {
            InitializeComponent();
            this.Loaded += SystemLogin_Loaded;
            Button_Online.Click += Button_Online_Click;
            Button_Update.Click += Button_Update_Click;
            Button_Option.Click += Button_Option_Click;
            Button_About.Click += Button_About_Click;
            //login
            MyULogin.Button_Register_Click += MyULogin_Button_Register_Click;
            MyULogin.Button_Login_Click += MyULogin_Button_Login_Click;
            MyULogin.Label_MouseLeftButtonDown += MyULogin_Label_MouseLeftButtonDown;
            MyULogin.Button_PBReset_Click += MyULogin_Button_PBReset_Click;
            MyULogin.RegEvent();
            //UAgreement
            MyUAgreement.Button_OK_Click += MyUAgreement_Button_OK_Click;
            MyUAgreement.Button_Cancel_Click += MyUAgreement_Button_Cancel_Click;
            MyUAgreement.RegEvent();
            //Register
            MyURegister.Button_Register_Click += MyURegister_Button_Register_Click;
            MyURegister.Button_Cancel_Click += MyURegister_Button_Cancel_Click;
            MyURegister.Label_MouseLeftButtonDown += MyURegister_Label_MouseLeftButtonDown;
            MyURegister.RegEvent();
            // Register Complete

            MyURegComplete.Button_Login_Click += MyURegComplete_Button_Login_Click;
            MyURegComplete.RegEvent();

            //found password  step1
            MyUPBResetStep1.Button_Return_Click += MyUPBResetStep1_Button_Return_Click;
            MyUPBResetStep1.Button_Reset_Click += MyUPBResetStep1_Button_Reset_Click;
            MyUPBResetStep1.Button_Register_Click += MyUPBResetStep1_Button_Register_Click;
            MyUPBResetStep1.Label_MouseLeftButtonDown += MyUPBResetStep1_Label_MouseLeftButtonDown;
            MyUPBResetStep1.RegEvent();
            // found password step2
            MyUPBResetStep2.Button_Return_Click += MyUPBResetStep2_Button_Return_Click;
            MyUPBResetStep2.Button_Next_Click += MyUPBResetStep2_Button_Next_Click;
            MyUPBResetStep2.RegEvent();

            // found password step3
            MyUPBResetStep3.Button_Submit_Click += MyUPBResetStep3_Button_Submit_Click;
            MyUPBResetStep3.Button_Return_Click += MyUPBResetStep3_Button_Return_Click;
            MyUPBResetStep3.RegEvent();

            // found password step4
            MyUPBResetStep4.Button_Return_Click += MyUPBResetStep4_Button_Return_Click;
            MyUPBResetStep4.RegEvent();
            // The empty-string state is ignored by SoftUpdate.
            ThreadPool.QueueUserWorkItem(SoftUpdate, "");
        }
        /// <summary>
        /// Also attached to the main window's btnOption in LoginAsync. The startup shortcut is
        /// written only when the dialog returns true and the startup setting is on.
        /// </summary>
        private void Button_Option_Click(object sender, RoutedEventArgs e)
        {
            Operation.Operation operation = new Operation.Operation();
            operation.ShowDialog();
            if (operation.DialogResult.GetValueOrDefault(false) && Settings.Default.SettingStartValue)
            {
                Start();
            }
        }

        private void Start()
        {
            // The shortcut goes in the current user's Startup folder, pointing at the running
            // executable with its base directory as the working directory.
            string path = Environment.GetFolderPath(Environment.SpecialFolder.Startup) + "\\DeskTopVip.lnk";
            Miredor.SoftWare.WPF.MyControl.Option.MyShortcut myShortcut = new Miredor.SoftWare.WPF.MyControl.Option.MyShortcut
            {
                Path = System.Windows.Forms.Application.ExecutablePath.ToString(),//获取启开程序的路径
                WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory,//获取应用程序起始路径
                Arguments = "",
                Description = base.Title
            };
            myShortcut.Save(path);
        }
        /// <summary>
        /// Runs on a pool thread queued by the constructor; obj is unused.
        /// </summary>
        private void SoftUpdate(object obj)
        {
            UpdateManager.StartUpdate();
        }
        private void Button_Update_Click(object sender, RoutedEventArgs e)
        {
            UpdateManager.CheckUpdate();
        }

        private void Button_About_Click(object sender, RoutedEventArgs e)
        {
            About about = new About();
            about.Owner = Application.Current.MainWindow;
            about.ShowDialog();
        }
        private void Button_Online_Click(object sender, RoutedEventArgs e)
        {
            if (Settings.Default.OnlineHelp != "httphttp://" && !string.IsNullOrEmpty(Settings.Default.OnlineHelp))
            {
                Process.Start(new ProcessStartInfo("http://" + Settings.Default.OnlineHelp + "/p2p/chat/chat_gaod.aspx") { UseShellExecute = true });
            }
        }
        /// <summary>
        /// Restores the saved user details first, then loads the first captcha in the background.
        /// </summary>
        private void SystemLogin_Loaded(object sender, RoutedEventArgs e)
        {
            MyULogin.SetUserInfo();
            ThreadPool.QueueUserWorkItem(getImageVcode);
        }
        /// <summary>
        /// Panels are matched by runtime type, not by reference, so every child of MyGrid must be a
        /// different type for exactly one to show. Login, register and reset step 1 get fresh input
        /// and a new captcha when shown. Other panels are only switched.
        /// </summary>
        private void MyVisibility(UIElement uielement)
        {
            if (MyULogin.GetType() == uielement.GetType())
            {
                ThreadPool.QueueUserWorkItem(getImageVcode);
            }
            else if (MyURegister.GetType() == uielement.GetType())
            {
                MyURegister.Mail = string.Empty;
                MyURegister.Mobile = string.Empty;
                MyURegister.Password = string.Empty;
                MyURegister.Password2 = string.Empty;
                ThreadPool.QueueUserWorkItem(getImageVcodeRegister);
            }
            else if (MyUPBResetStep1.GetType() == uielement.GetType())
            {
                MyUPBResetStep1.Mail = string.Empty;
                MyUPBResetStep1.Mobile = string.Empty;
                ThreadPool.QueueUserWorkItem(getImageVcodeResetStep1);
            }
            // Every other child is collapsed, so it takes up no layout space.
            foreach (UIElement uielementMyGrid in MyGrid.Children)
            {
                if (uielement.GetType() == uielementMyGrid.GetType())
                {
                    uielementMyGrid.Visibility = Visibility.Visible;
                }
                else
                {
                    uielementMyGrid.Visibility = Visibility.Collapsed;
                }
            }
        }
        /// <summary>
        /// Returns without touching the UI when the service gives null or throws; the old captcha
        /// stays and exceptions are logged. When called from the label click it runs on the UI
        /// thread, so the service call blocks the window there.
        /// </summary>
        private void getImageVcode(object value)
        {
            byte[] image = null;
            try
            {
                image = ServiceManage.GetImage();
                if (image == null)
                {
                    return;
                }
            }
            catch (Exception ex)
            {
                MyLog.DeskTop.Print.Error("读取图片验证码时产生异常:", ex);
                return;
            }

            // BeginInvoke is needed because this usually runs on a pool thread and WPF controls
            // must be changed on their own thread. The typed code is cleared so it matches the new
            // image.
            this.Dispatcher.BeginInvoke(new Action(delegate
            {
                MyULogin.ImageCode = string.Empty;
                ImageBrush ib = new ImageBrush();
                ImageSourceConverter c = new ImageSourceConverter();
                // ImageSourceConverter decodes the raw bytes; the ImageBrush only carries the
                // result.
                ib.ImageSource = (ImageSource)(c.ConvertFrom(image));
                MyULogin.SetImageSource(ib.ImageSource);
            }));
        }
        /// <summary>
        /// 跳转到注册界面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MyULogin_Button_Register_Click(object sender, RoutedEventArgs e)
        {
            MyVisibility(MyUAgreement);
        }
        /// <summary>
        /// Clears the previous error, then hands a snapshot of the fields to the pool so the window
        /// stays responsive during the network calls.
        /// </summary>
        private void MyULogin_Button_Login_Click(object sender, RoutedEventArgs e)
        {
            MyULogin.CodeError = string.Empty;
            mLoginAsync model = new mLoginAsync() { UserName = MyULogin.UserName, Password = MyULogin.Password, ImageCode = MyULogin.ImageCode };
            ThreadPool.QueueUserWorkItem(new WaitCallback(LoginAsync), model);
        }
        /// <summary>
        /// Each failing step posts its message, clears the wait state and returns. Later steps run
        /// only after the earlier ones succeed.
        /// </summary>
        private void LoginAsync(object value)
        {
            // Asynchronous, so the wait indicator may appear after Logon has already started.
            this.Dispatcher.BeginInvoke(new Action(delegate
                        {
                            MyULogin.LogoningWait(true);
                        }));
            mLoginAsync model = value as mLoginAsync;
            MyResultHeader res = ServiceManage.Logon(model.UserName, model.Password, model.ImageCode);
            if (res.Code != MyResultHeader.ErrorCode.Success)
            {
                this.Dispatcher.BeginInvoke(new Action(delegate
                {
                    string message = res.Message;
                    // A bad-credentials code is replaced by one generic message. Any other failure
                    // shows the server's text.
                    if (res.Code == MyResultHeader.ErrorCode.SysUserLogonError)
                    {
                        message = "您输入的登录相关信息有误";
                    }
                    MyULogin.CodeError = message;
                    MyULogin.LogoningWait(false);
                }));
                return;
            }
            string currentUserId = string.Empty;
            UserInfo ui = new UserInfo();
            // The UserInfo created above is replaced by the out value. Only a null result stops
            // login here; res is then used just for its message.
            res = ServiceManage.GetUserInfo(out ui);
            if (ui == null)
            {
                this.Dispatcher.BeginInvoke(new Action(delegate
                {
                    MyULogin.CodeError = res.Message;
                    MyULogin.LogoningWait(false);
                }));
                return;
            }
            if (ui != null)
            {
                currentUserId = ui.userId;
                // Shared static state set to the user id before the account list and database
                // upgrade run.
                DBKey.UserNameIndex = currentUserId;
            }
            res = ServiceManage.AccountList();
            if (res.Code != MyResultHeader.ErrorCode.Success)
            {
                this.Dispatcher.BeginInvoke(new Action(delegate
                {
                    MyULogin.CodeError = res.Message;
                    MyULogin.LogoningWait(false);
                }));
                return;
            }
            res = ServiceManage.GetPermissions();
            // ui is known to be non-null here.
            AnalyticsManager.RecordLogonSoft(currentUserId, ui.mail);
            // The running assembly version is passed to the upgrade as the client version.
            var currentVersionClient = Assembly.GetExecutingAssembly().GetName().Version.ToString();
            // The user's account database, each account's database and the shared ones are upgraded
            // before the main window opens.
            DBUpdateManger.UpdateAtLogon(currentUserId, currentVersionClient);
            // Invoke is synchronous, so SoftLogin is recorded only after the main window has been
            // shown. RememberPB must be read here because it is a control value.
            this.Dispatcher.Invoke(new Action(delegate
                  {
                      //保存密码
                      MyUserManager.SaveUser(model.UserName, model.Password, MyULogin.RememberPB);
                      MainWindow userWindows = new MainWindow();
                      userWindows.LoadInterface(currentUserId);
                      // Hiding this window is deferred to the main window's own loaded callback,
                      // so the login window stays visible until then.
                      userWindows.CustomLoadedDelegate += new RoutedEventHandler(main_CustomLoadedDelegate);
                      userWindows.btnOption.Click += Button_Option_Click;
                      // The main window always opens at 1200 by 700.
                      userWindows.Width = 1200;
                      userWindows.Height = 700;
                      userWindows.Show();
                  }));
            AnalyticsManager.RecordEvnet(EnumEvnet.SoftLogin, model.UserName);
        }
        /// <summary>
        /// Hides rather than closes this window.
        /// </summary>
        private void main_CustomLoadedDelegate(object sender, RoutedEventArgs e)
        {
            this.Hide();
        }
        /// <summary>
        /// Clicking the captcha label fetches a new image synchronously on the UI thread.
        /// </summary>
        private void MyULogin_Label_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            getImageVcode(null);
        }
        private void MyULogin_Button_PBReset_Click(object sender, RoutedEventArgs e)
        {
            MyVisibility(MyUPBResetStep1);
        }
        /// <summary>
        /// Accepting the agreement is the only route from the login panel's register button to the
        /// register panel.
        /// </summary>
        private void MyUAgreement_Button_OK_Click(object sender, RoutedEventArgs e)
        {
            MyVisibility(MyURegister);
            AnalyticsManager.RecordEvnet(EnumEvnet.PageIntoRegister);
        }

        private void MyUAgreement_Button_Cancel_Click(object sender, RoutedEventArgs e)
        {
            MyVisibility(MyULogin);
        }
        /// <summary>
        /// Same flow as getImageVcode, but it fills the register panel's image and clears its code.
        /// </summary>
        private void getImageVcodeRegister(object value)
        {
            byte[] image = null;
            try
            {
                image = ServiceManage.GetImage();
                if (image == null)
                {
                    return;
                }
            }
            catch (Exception ex)
            {
                MyLog.DeskTop.Print.Error("读取图片验证码时产生异常:", ex);
                return;
            }
            this.Dispatcher.BeginInvoke(new Action(delegate
                        {
                            MyURegister.ImageCode = string.Empty;
                            ImageBrush ib = new ImageBrush();
                            ImageSourceConverter c = new ImageSourceConverter();
                            ib.ImageSource = (ImageSource)(c.ConvertFrom(image));
                            MyURegister.SetImageSource(ib.ImageSource);
                        }));
        }

        /// <summary>
        /// Runs the service call on the UI thread. Each error code goes to the field it concerns,
        /// and a mail-code validation error is shown under the mobile field. On success the login
        /// panel is pre-filled with the registered mail and its password and code are cleared,
        /// ready for the completion panel's login button.
        /// </summary>
        private void MyURegister_Button_Register_Click(object sender, RoutedEventArgs e)
        {
            MyResultHeader res = ServiceManage.Register(MyURegister.Mail, MyURegister.Mobile, MyURegister.Password, string.Empty, MyURegister.ImageCode);
            switch (res.Code)
            {
                case MyResultHeader.ErrorCode.Success:
                    MyULogin.UserName = MyURegister.Mail;
                    MyULogin.Password = string.Empty;
                    MyULogin.ImageCode = string.Empty;
                    MyVisibility(MyURegComplete);
                    AnalyticsManager.RecordEvnet(EnumEvnet.RegisterSucc);
                    break;
                // Any code not listed falls to the general RegisterError below.
                case MyResultHeader.ErrorCode.UserMailIsExist:
                    MyURegister.MailError = res.Message;
                    break;
                case MyResultHeader.ErrorCode.UserMobileIsExist:
                    MyURegister.MobileError = res.Message; //手机号码已经被注册
                    break;
                case MyResultHeader.ErrorCode.SysValidateCode:
                    MyURegister.CodeError = res.Message; //验证码错误
                    break;
                case MyResultHeader.ErrorCode.SysValidateMailCode:
                    MyURegister.MobileError = res.Message;
                    break;
                default:
                    MyURegister.RegisterError = res.Message;
                    break;
            }
        }

        /// <summary>
        /// Going back through MyVisibility also fetches a new login captcha.
        /// </summary>
        private void MyURegister_Button_Cancel_Click(object sender, RoutedEventArgs e)
        {
            MyVisibility(MyULogin);
            AnalyticsManager.RecordEvnet(EnumEvnet.RegisterCancel);
        }

        private void MyURegister_Label_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            getImageVcodeRegister(null);
        }
        /// <summary>
        /// Returns to login with the user name left by a successful registration.
        /// </summary>
        private void MyURegComplete_Button_Login_Click(object sender, RoutedEventArgs e)
        {
            MyVisibility(MyULogin);
        }
        /// <summary>
        /// Same as getImageVcode, but for the reset step 1 panel.
        /// </summary>
        private void getImageVcodeResetStep1(object value)
        {
            byte[] image = null;
            try
            {
                image = ServiceManage.GetImage();
                if (image == null)
                {
                    return;
                }
            }
            catch (Exception ex)
            {
                MyLog.DeskTop.Print.Error("读取图片验证码时产生异常:", ex);
                return;
            }

            this.Dispatcher.BeginInvoke(new Action(delegate
            {
                // This panel uses ImageCodes rather than ImageCode for the typed captcha.
                MyUPBResetStep1.ImageCodes = string.Empty;
                ImageBrush ib = new ImageBrush();
                ImageSourceConverter c = new ImageSourceConverter();
                ib.ImageSource = (ImageSource)(c.ConvertFrom(image));
                MyUPBResetStep1.SetImageSource(ib.ImageSource);
            }));
        }
        private void MyUPBResetStep1_Label_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            getImageVcodeResetStep1(null);
        }
        /// <summary>
        /// Goes straight to the register panel, skipping the agreement panel used by the login
        /// route.
        /// </summary>
        private void MyUPBResetStep1_Button_Register_Click(object sender, RoutedEventArgs e)
        {
            MyVisibility(MyURegister);
        }

        private void MyUPBResetStep1_Button_Return_Click(object sender, RoutedEventArgs e)
        {
            MyVisibility(MyULogin);
        }

        /// <summary>
        /// 下一步按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MyUPBResetStep1_Button_Reset_Click(object sender, RoutedEventArgs e)
        {
            // Checks the mail, mobile and captcha together. On success the mail is stored in
            // GetAuthHeader.UserName before step 2 is shown. A captcha error goes to CodeError,
            // and every other failure is shown under MailError.
            MyResultHeader res = ServiceManage.CheckingAccount(MyUPBResetStep1.Mail, MyUPBResetStep1.Mobile, MyUPBResetStep1.ImageCodes);
            switch (res.Code)
            {
                case MyResultHeader.ErrorCode.Success:
                    GetAuthHeader.UserName = MyUPBResetStep1.Mail;
                    MyVisibility(MyUPBResetStep2);
                    break;
                case MyResultHeader.ErrorCode.SysValidateCode:
                    MyUPBResetStep1.CodeError = res.Message;

                    break;
                default:
                    MyUPBResetStep1.MailError = res.Message;
                    break;
            }
        }
        /// <summary>
        /// Any non-success code stays on step 2 with the message under SafeCodeError. Steps 2 and 3
        /// have no branch in MyVisibility, so their inputs are not cleared when shown.
        /// </summary>
        private void MyUPBResetStep2_Button_Next_Click(object sender, RoutedEventArgs e)
        {
            MyResultHeader res = ServiceManage.CheckingMailCode(MyUPBResetStep2.SafeCode);
            switch (res.Code)
            {
                case MyResultHeader.ErrorCode.Success:
                    MyVisibility(MyUPBResetStep3);
                    break;
                default:
                    MyUPBResetStep2.SafeCodeError = res.Message;
                    break;
            }
        }

        /// <summary>
        /// Every return button in the reset flow goes back to the login panel, not to the previous
        /// step.
        /// </summary>
        private void MyUPBResetStep2_Button_Return_Click(object sender, RoutedEventArgs e)
        {
            MyVisibility(MyULogin);
        }

        private void MyUPBResetStep3_Button_Return_Click(object sender, RoutedEventArgs e)
        {
            MyVisibility(MyULogin);
        }
        /// <summary>
        /// On failure the message and code are logged, a dialog is shown and the panel stays on
        /// step 3 so the user can retry.
        /// </summary>
        private void MyUPBResetStep3_Button_Submit_Click(object sender, RoutedEventArgs e)
        {
            MyResultHeader res = ServiceManage.UpdateUserPasswordMail(MyUPBResetStep3.Password);
            switch (res.Code)
            {
                case MyResultHeader.ErrorCode.Success:
                    MyVisibility(MyUPBResetStep4);
                    break;
                default:
                    MyLog.DeskTop.Print.Error("桌面客户端找回密码出现异常：" + res.Message + "错错误代码" + res.Code);
                    MyMessageDialog.Show( "找回密码出现异常，请联系客服人员",  res);
                    break;
            }
        }
        /// <summary>
        /// The password and captcha text are cleared but the user name is kept. MyVisibility then
        /// fetches a new login captcha.
        /// </summary>
        private void MyUPBResetStep4_Button_Return_Click(object sender, RoutedEventArgs e)
        {
            MyULogin.Password = string.Empty;
            MyULogin.ImageCode = string.Empty;
            MyVisibility(MyULogin);
        }
        #endregion
    }
}
