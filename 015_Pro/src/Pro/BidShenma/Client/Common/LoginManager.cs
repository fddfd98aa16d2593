/*
 * Handles two account sign-in flows. AccountCallBack_Event asks the user to confirm authorization
 * in a dialog raised on the main form, fetches the account's token, and stores it through
 * AppGlobal. AddAgentAccounts forwards an add request to APIServiceV2 and wraps the outcome in a
 * LoginResult.
 */
using Jw.Common;
using Jw.ExControl;
using Pro.BidShenma.AccountManager;
using Pro.BidSogou.AccountManager.AccountHandler;
using Pro.BidShenma.Client.BidKeyword;
using Pro.BidShenma.Common;
using Pro.Common;
using System;
using System.Windows;
using Jw.SDK.Xiaolu.V4;
using Jw.SDK;
using TokenData = Jw.SDK.Xiaolu.V4.OAuth.Token.TokenData;

namespace Pro.BidShenma.Client.Common
{
    public class LoginManager
    {
        public static LoginResult AccountCallBack_Event(AccountCallbackHandlerEvent callevent)
        {
            bool auth = false;
            // The confirmation dialog is raised through InvokeHelper on the main form, and its
            // answer is stored in auth.
            InvokeHelper.Invoke(SetMainManager.MainForm, new Action(() =>
            {
                auth = WebLoginManager.ConfirmAuthShow(Auth.GetWebLoginSkipUrl(EPlatform.Shenma), EPlatform.Shenma, null);
            }), "", 0);
            // A declined or failed confirmation stops the flow with Failure before any token is
            // requested.
            if (!auth) return new LoginResult { Status = ResultStaus.Failure };

            TokenData tokenData = APIServiceV2.GetTokenData(callevent.AccountId);

            // A missing token or an empty access token is treated as failure, and no stored token
            // changes.
            if (tokenData == null || string.IsNullOrEmpty(tokenData.AccessToken)) return new LoginResult { Status = ResultStaus.Failure };

            InvokeHelper.Invoke(SetMainManager.MainForm, new Action(() =>
            {
                // The token update also goes through the main form, keyed by the account id from
                // the callback.
                AppGlobal.UpdateAccountToken(callevent.AccountId, tokenData.AccessToken);
            }), "", 0);
            return new LoginResult { Status = ResultStaus.Success };
        }

        /// <summary>
        /// Adds the agent's child accounts (with the agent's sign-in) to the user at the maker's service;
        /// on success Data holds the service's answer (ResAccAdds).
        /// </summary>
        public static LoginResult AddAgentAccounts(Jwsem.MainSDK.V2.MyModels.User.AccAdds accAdds)
        {
            var result = APIServiceV2.AddAgentAcounts(accAdds);
            if (result != null && result.status == Jwsem.MainSDK.V2.MyEnums.ResutStatus.Success)
                return new LoginResult { Status = ResultStaus.Success, Data = result.body };
            // A null response yields Failure with a null Message. A non-success response carries
            // its first error message.
            return new LoginResult { Status = ResultStaus.Failure, Message = result?.GetFirstErroMsg() };
        }


    }
}
