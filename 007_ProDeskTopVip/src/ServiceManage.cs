/*
 * Wraps one shared web-service client so the desktop app can register, log on, read and update the
 * user's profile and password, manage promotion accounts, and fetch messages and permissions.
 * Initialize is meant to run first to set HTTP options, a cookie store and the proxy flag from
 * settings. Every other method except GetImage then applies the proxy choice, puts a fresh header
 * from GetAuthHeader.Header() on the client, makes one service call and turns the client's
 * ResultHeaderValue into a MyResultHeader. Logon stores the user name and token back on
 * GetAuthHeader, and AccountList and GetPermissions write their results into MyAccount.MySettings.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Security;
using System.Security.Permissions;
using System.Resources;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Controls;
using Pro.DeskTopVip.WServices;
using Pro.Log;
using Pro.ProjectInterfaces;
using Pro.Model;
using Pro.Bll;
using Pro.Common;
using Pro.RoutedProtocol;

namespace Pro.DeskTopVip
{
    public class ServiceManage
    {
        /// <summary>
        /// The one client every method uses. Its AuthHeaderValue, ResultHeaderValue, Proxy and
        /// cookies carry over from call to call, so each method reads the reply header straight
        /// after its own service call, before anything else can use the client.
        /// </summary>
        private static WServices.WServices wservices;
        /// <summary>
        /// False until Initialize copies the saved setting or a caller sets IsSysProxy.
        /// </summary>
        static bool isSysProxy;
        /// <summary>
        /// 系统是否走代理
        /// </summary>
        public static bool IsSysProxy
        {
            // initializeproxy reads this before every request, so a new value applies from the
            // next call without running Initialize again.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get 
            {
                return isSysProxy;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                isSysProxy = value;
            }
        }

        /// <summary>
        /// Runs once, before the class is first used, so wservices exists even if Initialize is
        /// never called; without Initialize the client has no cookie store and IsSysProxy stays
        /// false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static ServiceManage()
        {

            wservices = new WServices.WServices();

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Initialize()
        {
            // With this off, requests that carry a body are sent at once instead of first sending
            // an Expect: 100-continue header and waiting for the server's interim reply.
            System.Net.ServicePointManager.Expect100Continue = false;
            // Gives the client a cookie store so cookies set by one reply are sent on later calls.
            // Calling Initialize again replaces the store and drops the cookies gathered so far.
            wservices.CookieContainer = new System.Net.CookieContainer();            

            // Reads the saved setting only here, so later changes to Settings.Default are not seen
            // until Initialize runs again or IsSysProxy is set directly.
            IsSysProxy = Pro.DeskTopVip.Properties.Settings.Default.IsSysProxy;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static void initializeproxy()
        {
            // When IsSysProxy is true, the client's Proxy is left as it is. Otherwise a fresh
            // proxy without an address (requests go direct) with one bypass entry is set before
            // every request, so a change to IsSysProxy applies from the next call.
            if (IsSysProxy) return;

            System.Net.WebProxy wp = new System.Net.WebProxy();
            // The bypass entry is the string returned by MyExtension.LogSyntax for this number.
            wp.BypassArrayList.Add(MyExtension.LogSyntax(15090));
           
            wservices.Proxy = wp;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static byte[] GetImage()
        {
            // GetImage has no try block, so network and service exceptions reach the caller
            // instead of becoming SysFail. It also leaves AuthHeaderValue as the previous call set
            // it.
            initializeproxy();

            return wservices.getImage();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static MyResultHeader Register(string mail, string mobile, string password, string linkman, string imagecode)
        {
            // This call is outside the try, so an exception thrown while the proxy is set up
            // reaches the caller instead of becoming SysFail. The same holds wherever
            // initializeproxy comes before the try.
            initializeproxy();

            try
            {
                //  获取Auth认证并赋值服务    
                wservices.AuthHeaderValue = GetAuthHeader.Header();

                // All five values go to the service as given, with no encryption here, unlike the
                // password and token in AccountAdd.
                wservices.register(mail, mobile, password, linkman, imagecode);

                // 返回服务结果    
                if (wservices.ResultHeaderValue.status != 0 && wservices.ResultHeaderValue.failures != null)
                {
                    // Only the first failure is reported. A nonzero status with failures null
                    // falls through to the success return. An empty failures array makes
                    // failures[0] throw, which the catch turns into SysFail. Every method below
                    // checks the reply in this same way.
                    return new MyResultHeader
                    {
                        Code = (MyResultHeader.ErrorCode)wservices.ResultHeaderValue.failures[0].code,
                        Message = wservices.ResultHeaderValue.failures[0].message
                    };
                }
                // On success only the reply timestamp is copied; Code and Message keep whatever
                // MyResultHeader gives them by default.
                return new MyResultHeader { Timestamp = wservices.ResultHeaderValue.timestamp };
            }
            catch (System.Exception e)
            {
                // The exception is logged with a fixed text, and the caller gets SysFail with a
                // fixed message instead of the exception's own text.
                MyLog.WebService.Print.Error(MyExtension.LogSyntax(15148), e);
                return new MyResultHeader { Code = MyResultHeader.ErrorCode.SysFail, Message = MyExtension.LogSyntax(15198) };
            }
        }
		
         /// <summary>
         /// 登录
         /// </summary>
         /// <param name="username"></param>
         /// <param name="password"></param>
         /// <param name="imagecode"></param>
         /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static MyResultHeader Logon(string username, string password, string imagecode)
        {
            initializeproxy();

            try
            {
                //  获取Auth认证并赋值服务    
                wservices.AuthHeaderValue = GetAuthHeader.Header();

                // The credentials travel in the auth header object just put on the client, not as
                // call arguments; only imagecode is passed to logOn.
                wservices.AuthHeaderValue.userName = username;
                wservices.AuthHeaderValue.password = password;

                wservices.logOn(imagecode);

                // 返回服务结果    
                if (wservices.ResultHeaderValue.status != 0 && wservices.ResultHeaderValue.failures != null)
                {
                    return new MyResultHeader
                    {
                        Code = (MyResultHeader.ErrorCode)wservices.ResultHeaderValue.failures[0].code,
                        Message = wservices.ResultHeaderValue.failures[0].message
                    };
                }

                // Reached only when the reply check passes, so a failed logon leaves the previous
                // user name and token on GetAuthHeader. Every later method here builds its header
                // through GetAuthHeader.Header().
                GetAuthHeader.UserName = username;

                // resData of the logon reply is kept as the access token.
                GetAuthHeader.AccessToken = wservices.ResultHeaderValue.resData;
                return new MyResultHeader { Timestamp = wservices.ResultHeaderValue.timestamp };
            }
            catch (System.Exception e)
            {
                MyLog.WebService.Print.Error(MyExtension.LogSyntax(15210), e);
                return new MyResultHeader { Code = MyResultHeader.ErrorCode.SysFail, Message = MyExtension.LogSyntax(15254) };
            }
        }
		
        /// <summary>
        /// 获取会员信息
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static MyResultHeader GetUserInfo(out WServices.UserInfo info)
        {
            try
            {
                // Here initializeproxy sits inside the try, so its exceptions become SysFail
                // rather than reaching the caller.
                initializeproxy();
                //  获取Auth认证并赋值服务    
                wservices.AuthHeaderValue = GetAuthHeader.Header();

                // info is assigned before the status check, so on a service failure the caller
                // gets whatever the service returned together with the failure code.
                info = wservices.getUserInfo();

                // 返回服务结果    
                if (wservices.ResultHeaderValue.status != 0 && wservices.ResultHeaderValue.failures != null)
                {
                    return new MyResultHeader
                    {
                        Code = (MyResultHeader.ErrorCode)wservices.ResultHeaderValue.failures[0].code,
                        Message = wservices.ResultHeaderValue.failures[0].message
                    };
                }
                return new MyResultHeader { Timestamp = wservices.ResultHeaderValue.timestamp };
            }
            catch (System.Exception e)
            {
                // An out parameter must be assigned on every path, so the catch sets it to null
                // before returning SysFail.
                info = null;
                MyLog.WebService.Print.Error(MyExtension.LogSyntax(15266), e);
                return new MyResultHeader { Code = MyResultHeader.ErrorCode.SysFail, Message = MyExtension.LogSyntax(15322) };
            }
        }
		
         /// <summary>
         /// 更新普通会员信息
         /// </summary>
         /// <param name="info"></param>
         /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static MyResultHeader UpdateUserInfo(WServices.UserInfo info)
        {
            initializeproxy();

            try
            {
                //  获取Auth认证并赋值服务    
                wservices.AuthHeaderValue = GetAuthHeader.Header();

                // info is sent as given; this method encrypts none of its fields.
                wservices.updateUserInfo(info);

                // 返回服务结果    
                if (wservices.ResultHeaderValue.status != 0 && wservices.ResultHeaderValue.failures != null)
                {
                    return new MyResultHeader
                    {
                        Code = (MyResultHeader.ErrorCode)wservices.ResultHeaderValue.failures[0].code,
                        Message = wservices.ResultHeaderValue.failures[0].message
                    };
                }
                return new MyResultHeader { Timestamp = wservices.ResultHeaderValue.timestamp };
            }
            catch (System.Exception e)
            {
                MyLog.WebService.Print.Error(MyExtension.LogSyntax(15334), e);
                return new MyResultHeader { Code = MyResultHeader.ErrorCode.SysFail, Message = MyExtension.LogSyntax(15396) };
            }
        }
		
        /// <summary>
        /// 检查账号联系方式是否正确
        /// </summary>
        /// <param name="mail"></param>
        /// <param name="mobile"></param>
        /// <param name="imagecode"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static MyResultHeader CheckingAccount(string mail, string mobile, string imagecode)
        {
            initializeproxy();

            try
            {
                //  获取Auth认证并赋值服务    
                wservices.AuthHeaderValue = GetAuthHeader.Header();

                // Sends the contact details and image code for the server to check; a mismatch
                // comes back through the failure list in the reply header.
                wservices.checkingAccount(mail, mobile, imagecode);

                // 返回服务结果    
                if (wservices.ResultHeaderValue.status != 0 && wservices.ResultHeaderValue.failures != null)
                {
                    return new MyResultHeader
                    {
                        Code = (MyResultHeader.ErrorCode)wservices.ResultHeaderValue.failures[0].code,
                        Message = wservices.ResultHeaderValue.failures[0].message
                    };
                }
                return new MyResultHeader { Timestamp = wservices.ResultHeaderValue.timestamp };
            }
            catch (System.Exception e)
            {
                MyLog.WebService.Print.Error(MyExtension.LogSyntax(15408), e);
                return new MyResultHeader { Code = MyResultHeader.ErrorCode.SysFail, Message = MyExtension.LogSyntax(15472) };
            }
        }

        /// <summary>
        /// 检查邮件验证码是否正确
        /// </summary>
        /// <param name="mailcode"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static MyResultHeader CheckingMailCode(string mailcode)
        {
            try
            {
                // As in GetUserInfo, proxy setup is inside the try here.
                initializeproxy();
                //  获取Auth认证并赋值服务    
                wservices.AuthHeaderValue = GetAuthHeader.Header();

                // Only the code is sent; which account it belongs to comes from the auth header
                // set just above.
                wservices.checkingMailCode(mailcode);

                // 返回服务结果    
                if (wservices.ResultHeaderValue.status != 0 && wservices.ResultHeaderValue.failures != null)
                {
                    return new MyResultHeader
                    {
                        Code = (MyResultHeader.ErrorCode)wservices.ResultHeaderValue.failures[0].code,
                        Message = wservices.ResultHeaderValue.failures[0].message
                    };
                }
                return new MyResultHeader { Timestamp = wservices.ResultHeaderValue.timestamp };
            }
            catch (System.Exception e)
            {
                MyLog.WebService.Print.Error(MyExtension.LogSyntax(15484), e);
                return new MyResultHeader { Code = MyResultHeader.ErrorCode.SysFail, Message = MyExtension.LogSyntax(15550) };
            }
        }
		
        /// <summary>
        /// 更新账号密码 邮箱找回密码
        /// </summary>
        /// <param name="password"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static MyResultHeader UpdateUserPasswordMail(string password)
        {
            try
            {
                initializeproxy();
                //  获取Auth认证并赋值服务    
                wservices.AuthHeaderValue = GetAuthHeader.Header();

                // Only the new password is passed; unlike UpdateUserPassword, no old password is
                // sent.
                wservices.updateUserPasswordMail(password);

                // 返回服务结果    
                if (wservices.ResultHeaderValue.status != 0 && wservices.ResultHeaderValue.failures != null)
                {
                    return new MyResultHeader
                    {
                        Code = (MyResultHeader.ErrorCode)wservices.ResultHeaderValue.failures[0].code,
                        Message = wservices.ResultHeaderValue.failures[0].message
                    };
                }
                return new MyResultHeader { Timestamp = wservices.ResultHeaderValue.timestamp };
            }
            catch (System.Exception e)
            {
                MyLog.WebService.Print.Error(MyExtension.LogSyntax(15562), e);
                return new MyResultHeader { Code = MyResultHeader.ErrorCode.SysFail, Message = MyExtension.LogSyntax(15640) };
            }
        }
        /// <summary>
        /// 更新账号密码
        /// </summary>
        /// <param name="passwordold"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static MyResultHeader UpdateUserPassword(string passwordold, string password)
        {
            initializeproxy();

            try
            {
                //  获取Auth认证并赋值服务    
                wservices.AuthHeaderValue = GetAuthHeader.Header();

                // Both passwords are sent as given, without the encryption AccountUpdate applies.
                wservices.updateUserPassword(passwordold, password);

                // 返回服务结果    
                if (wservices.ResultHeaderValue.status != 0 && wservices.ResultHeaderValue.failures != null)
                {
                    return new MyResultHeader
                    {
                        Code = (MyResultHeader.ErrorCode)wservices.ResultHeaderValue.failures[0].code,
                        Message = wservices.ResultHeaderValue.failures[0].message
                    };
                }
                return new MyResultHeader { Timestamp = wservices.ResultHeaderValue.timestamp };
            }
            catch (System.Exception e)
            {
                MyLog.WebService.Print.Error(MyExtension.LogSyntax(15652), e);
                return new MyResultHeader { Code = MyResultHeader.ErrorCode.SysFail, Message = MyExtension.LogSyntax(15722) };
            }
        }

        /// <summary>
        /// 更新推广账户
        /// </summary>
        /// <param name="account"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static MyResultHeader AccountUpdate(WServices.Account account)
        {
            initializeproxy();

            try
            {
                //  获取Auth认证并赋值服务    
                wservices.AuthHeaderValue = GetAuthHeader.Header();
                // The header must be on the client first, since its timestamp is the second input
                // to the encryption; set after, the previous call's timestamp would be used. The
                // caller's account object is changed in place, so it holds encrypted values
                // afterwards, even when the call fails.
                account.password = MyEncryptor.AdvKeyEncrypt(account.password, wservices.AuthHeaderValue.timestamp);
                account.token = MyEncryptor.AdvKeyEncrypt(account.token, wservices.AuthHeaderValue.timestamp);

                wservices.accountUpdate(account);

                // 返回服务结果    
                if (wservices.ResultHeaderValue.status != 0 && wservices.ResultHeaderValue.failures != null)
                {
                    return new MyResultHeader
                    {
                        Code = (MyResultHeader.ErrorCode)wservices.ResultHeaderValue.failures[0].code,
                        Message = wservices.ResultHeaderValue.failures[0].message
                    };
                }
                return new MyResultHeader { Timestamp = wservices.ResultHeaderValue.timestamp };
            }
            catch (System.Exception e)
            {
                MyLog.WebService.Print.Error(MyExtension.LogSyntax(15734), e);
                return new MyResultHeader { Code = MyResultHeader.ErrorCode.SysFail, Message = MyExtension.LogSyntax(15794) };
            }
        }
		
        /// <summary>
        /// 增加推广账户
        /// </summary>
        /// <param name="account"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static MyResultHeader AccountAdd(ref WServices.Account account)
        {
            initializeproxy();

            try
            {
                //  获取Auth认证并赋值服务    
                wservices.AuthHeaderValue = GetAuthHeader.Header();

                // Encrypts against the fresh header's timestamp, as in AccountUpdate. If an
                // exception happens before the service call, the caller's object is left holding
                // these encrypted values.
                account.password = MyEncryptor.AdvKeyEncrypt(account.password, wservices.AuthHeaderValue.timestamp);
                account.token = MyEncryptor.AdvKeyEncrypt(account.token, wservices.AuthHeaderValue.timestamp);

                // Through the ref parameter the caller's variable now refers to the object the
                // server returned. This happens before the status check, so it is replaced even
                // when the reply reports a failure.
                account = wservices.accountAdd(account);

                // 返回服务结果    
                if (wservices.ResultHeaderValue.status != 0 && wservices.ResultHeaderValue.failures != null)
                {
                    return new MyResultHeader
                    {
                        Code = (MyResultHeader.ErrorCode)wservices.ResultHeaderValue.failures[0].code,
                        Message = wservices.ResultHeaderValue.failures[0].message
                    };
                }
                return new MyResultHeader { Timestamp = wservices.ResultHeaderValue.timestamp };
            }
            catch (System.Exception e)
            {
                MyLog.WebService.Print.Error(MyExtension.LogSyntax(15806), e);
                return new MyResultHeader { Code = MyResultHeader.ErrorCode.SysFail, Message = MyExtension.LogSyntax(15860) };
            }
        }
		
         /// <summary>
         /// 删除推广账户
         /// </summary>
         /// <param name="accountUuid"></param>
         /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static MyResultHeader AccountDelete(string accountUuid)
        {
            initializeproxy();

            try
            {
                //  获取Auth认证并赋值服务    
                wservices.AuthHeaderValue = GetAuthHeader.Header();

                // AccountList also calls this from inside its loop, and each such call overwrites
                // the client's AuthHeaderValue and ResultHeaderValue.
                wservices.accountDelete(accountUuid);

                // 返回服务结果    
                if (wservices.ResultHeaderValue.status != 0 && wservices.ResultHeaderValue.failures != null)
                {
                    return new MyResultHeader
                    {
                        Code = (MyResultHeader.ErrorCode)wservices.ResultHeaderValue.failures[0].code,
                        Message = wservices.ResultHeaderValue.failures[0].message
                    };
                }
                return new MyResultHeader { Timestamp = wservices.ResultHeaderValue.timestamp };
            }
            catch (System.Exception e)
            {
                MyLog.WebService.Print.Error(MyExtension.LogSyntax(15872), e);
                return new MyResultHeader { Code = MyResultHeader.ErrorCode.SysFail, Message = MyExtension.LogSyntax(15932) };
            }
        }

        /// <summary>
        /// 获取推广账户列表
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static MyResultHeader AccountList()
        {
            initializeproxy();

            try
            {
                //  获取Auth认证并赋值服务    
                wservices.AuthHeaderValue = GetAuthHeader.Header();

                var accounts = wservices.accountList();
                // Saved before the status check; the loop below decrypts with this value and
                // returns it.
                var timestamp = wservices.ResultHeaderValue.timestamp;

                // 返回服务结果    
                if (wservices.ResultHeaderValue.status != 0 && wservices.ResultHeaderValue.failures != null)
                {
                    return new MyResultHeader
                    {
                        Code = (MyResultHeader.ErrorCode)wservices.ResultHeaderValue.failures[0].code,
                        Message = wservices.ResultHeaderValue.failures[0].message
                    };
                }
                // The list is replaced only after the status check passes, so a failed reply keeps
                // the previous list. A successful reply with a null array leaves it empty.
                MyAccount.MySettings.AddItem = new List<ISettingItem>();

                if (accounts != null)
                {
                    ISettingItem item;
                    foreach (var a in accounts)
                    {
                        if (a.accountId == MyExtension.LogSyntax(15944))
                        {
                            // This removes the account on the server while the list is being read,
                            // and the account is never added to settings. The call reuses the
                            // shared client, so the list reply's timestamp is kept before the loop.
                            AccountDelete(a.accountUuid);
                            continue;
                        }
                        // A new item per account. Skipped accounts never reach this line, so the
                        // list holds only accounts that were kept.
                        item = new ISettingItem();

                        // Both CustomerId and AccountUuid get the server's account UUID.
                        item.CustomerId = item.AccountUuid = a.accountUuid;
                        item.AccountID = a.accountId;
                        item.AccountName = a.accountName;
                        // Casting an int to an enum does not check it, so a platform number
                        // outside PlatformType is stored as it is; state is cast the same way
                        // below.
                        item.Platform = (PlatformType)a.platform;

                        if (!string.IsNullOrEmpty(a.token))
                        {
                            // Decryption uses the timestamp from the list reply header. Server
                            // values are encrypted against that reply, not against the request
                            // header.
                            item.AccessToken = MyEncryptor.AdvKeyDecryption(a.token, timestamp);
                        }
                        else
                        {
                            // When the server sends no token, only GoogleADWords gets a fixed
                            // token string; every other platform keeps AccessToken at its default.
                            switch (item.Platform)
                            {
                                case PlatformType.GoogleADWords:
                                    item.AccessToken = MyExtension.LogSyntax(15950);
                                    break;
                            }
                        }

                        item.State = (StateType)a.state;
                        // The password is decrypted with the same reply timestamp whether or not a
                        // token was present.
                        item.AccountPassword = MyEncryptor.AdvKeyDecryption(a.password, timestamp);

                        MyAccount.MySettings.AddItem.Add(item);
                    }
                }
                // Returns the saved timestamp, since AccountDelete calls in the loop may have
                // replaced ResultHeaderValue.
                return new MyResultHeader { Timestamp = timestamp };
            }
            catch (System.Exception e)
            {
                // As in the other methods, a failure anywhere in the loop discards the reply.
                // AddItem is left holding the items added up to that point.
                MyLog.WebService.Print.Error(MyExtension.LogSyntax(16018), e);
                return new MyResultHeader { Code = MyResultHeader.ErrorCode.SysFail, Message = MyExtension.LogSyntax(16074) };
            }
        }
        /// <summary>
        /// 消息通知
        /// </summary>
        /// <param name="messages"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static MyResultHeader GetMessages(out WServices.MessageItem[] messages)
        {
            initializeproxy();

            try
            {
                //  获取Auth认证并赋值服务    
                wservices.AuthHeaderValue = GetAuthHeader.Header();

                // messages is assigned before the status check, so a failing reply still hands
                // back what the service returned.
                messages = wservices.getMessages();

                // 返回服务结果    
                if (wservices.ResultHeaderValue.status != 0 && wservices.ResultHeaderValue.failures != null)
                {
                    return new MyResultHeader
                    {
                        Code = (MyResultHeader.ErrorCode)wservices.ResultHeaderValue.failures[0].code,
                        Message = wservices.ResultHeaderValue.failures[0].message
                    };
                }
                return new MyResultHeader { Timestamp = wservices.ResultHeaderValue.timestamp };
            }
            catch (System.Exception e)
            {
                MyLog.WebService.Print.Error(MyExtension.LogSyntax(16086), e);
                // Set to null because an out parameter must be assigned before the method returns.
                messages = null;
                return new MyResultHeader { Code = MyResultHeader.ErrorCode.SysFail, Message = MyExtension.LogSyntax(16142) };
            }
        }

        /// <summary>
        /// 推荐功能开关
        /// </summary>
        /// <param name="messages"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static MyResultHeader GetMessageRecommend(out WServices.MessageItem[] messages)
        {
            initializeproxy();

            try
            {
                //  获取Auth认证并赋值服务    
                wservices.AuthHeaderValue = GetAuthHeader.Header();

                // Same flow as GetMessages, but it calls a different service method.
                messages = wservices.getMessageRecommend();

                // 返回服务结果    
                if (wservices.ResultHeaderValue.status != 0 && wservices.ResultHeaderValue.failures != null)
                {
                    return new MyResultHeader
                    {
                        Code = (MyResultHeader.ErrorCode)wservices.ResultHeaderValue.failures[0].code,
                        Message = wservices.ResultHeaderValue.failures[0].message
                    };
                }
                return new MyResultHeader { Timestamp = wservices.ResultHeaderValue.timestamp };
            }
            catch (System.Exception e)
            {
                MyLog.WebService.Print.Error(MyExtension.LogSyntax(16154), e);
                messages = null;
                return new MyResultHeader { Code = MyResultHeader.ErrorCode.SysFail, Message = MyExtension.LogSyntax(16226) };
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static MyResultHeader GetPermissions()
        {
            try
            {
                // Proxy setup is inside the try here, so its exceptions become SysFail.
                initializeproxy();

                //  获取Auth认证并赋值服务    
                wservices.AuthHeaderValue = GetAuthHeader.Header();

                var permissions = wservices.getPermission();

                // The permissions are read before the status check, so a reply that reports a
                // failure still replaces MySettings.Permissions when it carries an array. A null
                // array leaves the previous list as it was.
                if (permissions != null)
                {
                    MyAccount.MySettings.Permissions = new List<IPermissionItem>();

                    IPermissionItem item;
                    foreach (var pms in permissions)
                    {
                        item = new IPermissionItem();
                        // The type number is cast to ProjectType without a range check.
                        item.Type = (ProjectType)pms.type;
                        item.ClassName = pms.className;
                        item.Value = pms.value;

                        MyAccount.MySettings.Permissions.Add(item);
                    }
                }

                // 返回服务结果    
                if (wservices.ResultHeaderValue.status != 0 && wservices.ResultHeaderValue.failures != null)
                {
                    return new MyResultHeader
                    {
                        Code = (MyResultHeader.ErrorCode)wservices.ResultHeaderValue.failures[0].code,
                        Message = wservices.ResultHeaderValue.failures[0].message
                    };
                }
                return new MyResultHeader { Timestamp = wservices.ResultHeaderValue.timestamp };
            }
            catch (System.Exception e)
            {
                MyLog.WebService.Print.Error(MyExtension.LogSyntax(16238), e);
                return new MyResultHeader { Code = MyResultHeader.ErrorCode.SysFail, Message = MyExtension.LogSyntax(16300) };
            }
        }
    }
}
