using Pro.API.Baidu;
using Pro.ProjectInterfaces;
using Pro.RoutedProtocol;
using Account = Pro.DeskTopVip.WServices.Account;
using Sogou = Pro.API.Sogou;

namespace Pro.DeskTopVip {
    /// <summary>
    /// The account manager's platform logons (its Baidu, 360 and Sogou buttons and a row's refresh),
    /// beneath its screen: the platform's logon (with its login window for what is missing) and the
    /// account the platform reads, as the account service keeps it.
    /// </summary>
    internal static class AccountLogon {
        /// <summary>
        /// This returns an empty string when no error occurred. `account` is set only when the
        /// platform's account info was read. The FinishBoth state returns empty with `account` left
        /// as it was, and callers treat a null account as nothing to do.
        /// </summary>
        internal static string BaiduLogon( string accountname, string password, bool ischange, ref WServices.Account account ) {
            PromotePlatformBaidu.LogonModel model = PromotePlatformBaidu.MyServicePath.Logon( accountname, password, ischange );

            if( model.State == PromotePlatformBaidu.LogonModel.EState.FinishBoth ) { return string.Empty; }

            // FinishTree and None both count as a failed logon and return the same message.
            if( model.State == PromotePlatformBaidu.LogonModel.EState.FinishTree || model.State == PromotePlatformBaidu.LogonModel.EState.None ) {
                return "账户信息错误";
            }

            BaiduAuthHeader header = new BaiduAuthHeader();
            header.Username = model.AccountName;
            header.Password = model.AccountPassword;
            header.Token = "YOUR_BAIDU_DEVELOPER_TOKEN";
            header.Target = string.Empty;
            header.AccessToken = string.Empty;

            ServiceAccount userService = new ServiceAccount( header );
            API.Baidu.AccountService.AccountInfoType accountInfomationType = new API.Baidu.AccountService.AccountInfoType();

            // No target is passed to GetAccountInfo. Any non-null Failures ends the logon, and
            // only the first failure's message is passed back.
            MyResHeader result = userService.GetAccountInfo( null, ref accountInfomationType );
            long token;
            if( result.Failures != null ) {
                return result.Failures[ 0 ].Message;
            }

            // The Baidu userid is used both as the key for SetAccount and as the accountId sent to
            // the service.
            token = accountInfomationType.userid;

            PromotePlatformBaidu.BaiduLogon.SetAccount( token.ToString(), model.AccountName, model.AccountPassword );

            account = new WServices.Account();
            account.accountId = accountInfomationType.userid.ToString();
            account.accountName = header.Username;
            account.password = model.AccountPassword;
            account.platform = (int)PlatformType.BAIDU;
            // The Baidu account is stored with an empty token. The 360 path instead stores the
            // access token from its auth header.
            account.token = "";

            return string.Empty;
        }

        internal static string QH360Logon( string accountname, string password, bool ischange, ref WServices.Account account ) {
            // This clears `account` first, so any early return leaves it null and callers skip the
            // add or update.
            account = null;

            PromotePlatformQH360.LogonModel model = PromotePlatformQH360.QH360Logon.Logon( accountname, password, ischange );

            if( model.State == PromotePlatformQH360.LogonModel.EState.FinishBoth ) { return string.Empty; }

            if( model.State == PromotePlatformQH360.LogonModel.EState.FinishTree || model.State == PromotePlatformQH360.LogonModel.EState.None ) {
                return "账户信息错误";
            }

            // The auth header is looked up by the name the logon produced, not by the name passed
            // in.
            API.QH360.QH360AuthHeader authHeader = PromotePlatformQH360.QH360Logon.GetAuthHeaderByName( model.AccountName );

            API.QH360.APIAccount account1 = new API.QH360.APIAccount( authHeader );
            API.QH360.Model.MAccountInfo account2 = new API.QH360.Model.MAccountInfo();
            API.QH360.Model.Result result = account1.getInfo( ref account2 );

            // Only a non-empty Failures array counts as an error, and the platform's message is
            // replaced by a fixed one.
            if( result.Failures != null && result.Failures.Length > 0 ) {
                return "提交的账户资料错误";
            }

            account = new WServices.Account();
            account.accountId = account2.uid.ToString();
            account.accountName = account2.userName;
            account.password = model.AccountPassword;
            account.platform = (int)PlatformType.QH360;
            account.token = authHeader.accessToken;

            return string.Empty;
        }

        internal static string SogouLogon(string accountname, string password, bool ischange, ref Account account)
        {
            var loginModel = Pro.PromotePlatformSogou.MyServicePath.GetLogonModel(accountname, password, ischange, true);
            // Sogou treats only NotCache as a bad password. Other states besides Error carry on to
            // the API check.
            if (loginModel.State == Pro.PromotePlatformSogou.EState.Error)
            {
                return string.Empty;
            }
            else if (loginModel.State == Pro.PromotePlatformSogou.EState.NotCache)
            {
                return @"账户名或账户密码错误.";
            }

            //查询账户登陆是否正确
            var authHeader1 = new Sogou.SogouAuthHeader();
            var encryption1 = new Sogou.Common.ApiGetPassword();
            authHeader1.Username = loginModel.AccountName;
            
            authHeader1.Password = encryption1.GeneratePwd(loginModel.AccountName, loginModel.AccountPassword, false);
            authHeader1.Token = "-1";

            var serviceAccount1 = new Sogou.Services.ServiceAccount(authHeader1);
            var accountInfo = new Sogou.AccountService.AccountInfoType();
            var reHeaderp = serviceAccount1.GetAccountInfo(ref accountInfo);
            if (reHeaderp.failures != null)
            {
                return reHeaderp.failures[0].message;
            }

            //登陆账户成功
            account = new Account();
            account.accountId = accountInfo.accountid.ToString();
            account.accountName = authHeader1.Username;
            account.password = loginModel.AccountPassword;
            account.platform = (int)PlatformType.SOGOU;
            account.token = "-1";

            return string.Empty;
        }

        /// <summary>
        /// An account the screen is handed (added, or loaded at sign-in) is given to its platform's
        /// logon, so its auth header is found by its user id (as the other edition's
        /// MAccountManager.AccountManager_SettingChanged_Event does).
        /// </summary>
        internal static void SetAccount( ISettingItem item ) {
            switch( item.Platform ) {
                case PlatformType.QH360:
                    PromotePlatformQH360.QH360Logon.SetAccount( item );
                    break;
                case PlatformType.BAIDU:
                    PromotePlatformBaidu.BaiduLogon.SetAccount( item );
                    break;
            }
        }
    }
}
