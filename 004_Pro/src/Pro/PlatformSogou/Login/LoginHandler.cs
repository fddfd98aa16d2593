/*
 * Logs a user into the Sogou platform either silently through the account service or through a
 * login window. Login picks the path from the requested login type: silent-only calls
 * FetchAccountInfo, show-on-failure calls it and falls back to ShowLoginUI when the state is not
 * Success, and every other type goes straight to the window. FetchAccountInfo retries the
 * account-info request on network errors and maps known failure codes to account, token or
 * authorization states. Each path returns a LoginModel; exceptions that reach a catch block are
 * logged and become Failure.
 */
using Jwsem.sogouapi.Api;
using Jwsem.sogouapi.Common;
using Jwsem.sogouapi.Sougou.AccountService;
using Pro.PlatformSogou.Common;
using Pro.PlatformSogou.Platform;
using Pro.API;
using System;
using System.Windows;

namespace Pro.PlatformSogou.Login
{
    /// <summary>
    /// 搜狗平台登录业务类.
    /// </summary>
    internal class LoginHandler
    {
        /// <summary>
        /// 登录.
        /// </summary>
        /// <param name="logonModel">登录数据.</param>
        /// <returns>登录结果.</returns>
        internal LoginModel Login(LoginModel logonModel)
        {
            try
            {
                // Silent mode returns the service result as is, failures included, and never shows
                // a window.
                if (logonModel.LoginType == ELoginType.AutoLoginNoneDisplay)
                    return FetchAccountInfo(logonModel.AccountName, logonModel.AccountPassword);
                else if (logonModel.LoginType == ELoginType.AutoLoginShowDisplay)
                {
                    LoginModel model = FetchAccountInfo(logonModel.AccountName, logonModel.AccountPassword);
                    // Any non-success state, such as AccountError or TokenError, opens the window
                    // with the caller's original model so the user can correct the input.
                    if (model.State != LogonState.Success)
                        return ShowLoginUI(logonModel);
                    
                    return model;
                }
                else
                    return ShowLoginUI(logonModel);
            }
            catch (Exception ex)
            {
                PlatformSogouLog.PlatformSogou.Print.Error("登录异常！", ex);
                // A null logonModel also ends here, since reading its LoginType throws, and yields
                // a plain Failure.
                return new LoginModel() { State = LogonState.Failure };
            }
        }

        private LoginModel ShowLoginUI(LoginModel logonModel)
        {
            // Failure is the result returned if the window cannot be created or shown.
            LoginModel mLogonResult = new LoginModel() { State = LogonState.Failure };
            WindowLoginAPI win = null;
            
            // Dispatcher.Invoke runs the delegate synchronously on the UI thread, so a caller on a
            // worker thread still receives the window result after the dialog closes.
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                try
                {
                    win = new WindowLoginAPI(logonModel);
                    Window Ownerwindow = null != Application.Current.MainWindow ? Application.Current.MainWindow : win;

                    // The window gets the main window as owner only when one exists and it is not
                    // a WindowQCool.
                    if (null != Application.Current.MainWindow && Application.Current.MainWindow.GetType() != typeof(WindowQCool))
                        win.Owner = Application.Current.MainWindow;

                    win.ShowDialog(true);
                    // ResultModel is read after ShowDialog returns, once the dialog has closed.
                    mLogonResult = win.ResultModel;
                }
                catch (Exception ex)
                {
                    PlatformSogouLog.PlatformSogou.Print.Error("登录窗口异常！", ex);
                }
            }));

            return mLogonResult;
        }

        /// <summary>
        /// 调用sogou sdk登录.
        /// </summary>
        /// <param name="logonName"></param>
        /// <param name="password"></param>
        /// <returns>登录结果.</returns>
        internal static LoginModel FetchAccountInfo(string logonName, string password)
        {
            double cost = 0;
            double balance = 0;

            try
            {
                string token = TokenLibrary.SogouUserToken;

                // The token is only checked for presence; an empty name, password or token fails
                // at once as AccountError without calling the service.
                if (string.IsNullOrEmpty(logonName) || string.IsNullOrEmpty(password) || string.IsNullOrEmpty(token))
                {
                    return new LoginModel() { State = LogonState.AccountError };
                }

                ServiceAccount service = new ServiceAccount(new SogouAuthHeader(logonName, password));
                ApiResult<AccountInfoType> res = null;
                // The finally block decrements this counter on every pass, including continue and
                // return paths, so the request is made at most six times (counter values 5 down to
                // 0).
                int cycleCount = 5;

                // 5次尝试登录.
                while (null == res && cycleCount >= 0)
                {
                    try
                    {
                        res = service.getAccountInfo();
                        // A null response goes through finally and, because res is still null,
                        // loops for another attempt without delay.
                        if (res == null)
                            continue;

                        // A failed header or missing body is classified by the first failure code
                        // only; a code in none of the three lists falls through to continue, and
                        // since res is then non-null the loop ends and Failure is returned without
                        // a retry.
                        if ((null != res.header && res.header.IsFail) || null == res.body)
                        {
                            if (null != res.header.failures && res.header.failures.Count > 0)
                            {
                                int curErrorCode = res.header.failures[0].code;
                                if (ResHeaderError.DicUserAccountError.Contains(curErrorCode))
                                {
                                    return new LoginModel() { State = LogonState.AccountError };
                                }
                                else if (ResHeaderError.DicUserTokenError.Contains(curErrorCode))
                                {
                                    return new LoginModel() { State = LogonState.TokenError };
                                }
                                else if (ResHeaderError.DicUserNotAuth.Contains(curErrorCode))
                                {
                                    return new LoginModel() { State = LogonState.UserNotAuth };
                                }
                            }
                            continue;
                        }

                        Int64 accountid = res.body.accountid;
                        cost = res.body.totalCost;
                        balance = res.body.balance;

                        // 账户状态
                        int haccountState = 1;
                        // Account state is 1 for a positive balance and 2 otherwise, e.g. a
                        // balance of 0 or -3.5 gives 2.
                        if (balance <= 0)
                        {
                            haccountState = 2;
                        }

                        return new LoginModel()
                        {
                            State = LogonState.Success,
                            AccountName = logonName,
                            LoginName = logonName,
                            AccountPassword = password,
                            AccountState = haccountState,
                            Cost = cost,
                            Balance = balance,
                            AccountID = accountid
                        };
                    }
                    catch (System.Net.WebException ex)
                    {
                        // Clearing res keeps the loop condition true, so a network error leads to
                        // a retry after a two-second pause.
                        res = null;
                        System.Threading.Thread.Sleep(2000);
                        PlatformSogouLog.PlatformSogou.Print.Error("尝试登录:", ex);
                    }
                    finally
                    {
                        cycleCount--;
                    }

                    if (cycleCount < 0)
                    {
                        break;
                    }
                } // end while. 

                // Reached when every attempt returned null or threw WebException, or after an
                // unrecognised failure response.
                return new LoginModel() { State = LogonState.Failure };
            }
            catch (Exception ex)
            {
                PlatformSogouLog.PlatformSogou.Print.Error("搜狗登录异常！", ex);
                return new LoginModel() { State = LogonState.Failure };
            }
        }
    }
}
