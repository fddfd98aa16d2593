/*
 * Handles the account-login callback. It asks for web-login authorization confirmation for
 * EPlatform.Sougou, fetches the account's password from APIServiceV2, and then, through
 * InvokeHelper targeting the main form, saves the account token and binds the account to the
 * bid-speed account manager. A declined confirmation or an empty password returns LoginFaild.
 * Otherwise it returns LoginSuccess with an empty Data string.
 */
using Jw.Common;
using Jw.ExControl;
using Jw.SDK.Xiaolu.V4;
using Pro.BidSogou.Client.BidKeyword;
using System;
using System.Windows;
using Pro.BidSogou.Common;
using Pro.BidSogou.Model.Config;
using Pro.BidSogou.AccountManager.AccountHandler;

namespace Pro.BidSogou.Client.Common
{
    public class LoginManager
    {
        /// <summary>
        /// 接收登陆回调事件
        /// </summary>
        /// <param name="callevent"></param>
        /// <returns></returns>
        public static LoginResult AccountCallBack_Event(AccountCallbackHandlerEvent callevent)
        {

            // Set inside the delegate from the confirmation result; if it stays false, the login
            // fails before the password is requested.
            bool auth=false;

            //需要授权再授权
            InvokeHelper.Invoke(null, delegate()
            {
                auth = WebLoginManager.ConfirmAuthShow(Auth.GetWebLoginSkipUrl(Jw.Common.EPlatform.Sougou), EPlatform.Sougou, null);
            });

            if (!auth)
                return new LoginResult() { Status = AccountManager.AccountHandler.ResultStaus.LoginFaild };

            string pwd = APIServiceV2.GetPassword(callevent.AccountId);
            // A null or empty password fails the login before any account data is saved or bound.
            if (string.IsNullOrEmpty(pwd))
                return new LoginResult() { Status = AccountManager.AccountHandler.ResultStaus.LoginFaild };
            InvokeHelper.Invoke(SetMainManager.MainForm, delegate()
            {
                //保存账户信息
                AppGlobal.UpdateAccountToken(callevent.AccountId, callevent.AccountName, callevent.LoginName, pwd);

                MBAcountAddOfJeson accountModel = new MBAcountAddOfJeson()
                {
                    AccountID = callevent.AccountId,
                    AccountName = callevent.AccountName,
                    Password = pwd,
                    AccountType = Pro.Bidding.Enum.BidEnum.EAccountType.Sougou
                };

                Pro.BidSogou.BidManager.BidSpeedAccountManager.BindSpeedAcount(accountModel);
            }); 

            return new LoginResult() { Status = AccountManager.AccountHandler.ResultStaus.LoginSuccess, Data = string.Empty };
        }

    }
}
