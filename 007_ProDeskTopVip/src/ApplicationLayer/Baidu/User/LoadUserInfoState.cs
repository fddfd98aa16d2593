/*
 * Fetches account details for the context's user from the Baidu account service and chooses the
 * next load state. The reply header decides between the error state and the count state. The
 * balance and user id are then copied into the user model. The chosen state's Handle runs last, so
 * control moves along the chain inside this single call.
 */
using System;
using System.Runtime.CompilerServices;
using Pro.API;
using Pro.API.Baidu;
using Pro.API.Baidu.AccountService;

namespace Pro.DeskTopVip.ApplicationLayer.Baidu.User
{
    public class LoadUserInfoState
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Handle(LoadUserContext context)
        {
            // When the stored token is null or empty, the fixed placeholder string is sent in its
            // place.
            IAuthHeader authHeader = new BaiduAuthHeader()
            {
                Username = context.UserModel.AccountName,
                Password = context.UserModel.AccountPassword,
                Token = String.IsNullOrEmpty(context.UserModel.AccountToken) ? "YOUR_API_TOKEN" : context.UserModel.AccountToken
            };

            ServiceAccount service = new ServiceAccount(authHeader);

            AccountInfoType acinfo = new AccountInfoType();
            // acinfo is passed by ref so the service can fill or replace it; null is passed as the
            // first argument.
            MyResHeader resHeader = service.GetAccountInfo(null, ref acinfo);

            // Any non-null Failures collection counts as an error, even an empty one.
            if (resHeader.Failures != null)
            {
                context.LoadUserState = new LoadUserErrorState();
            }
            else
            {
                context.LoadUserState = new ItemCountState();
            }
            // These copies run on both branches, so after a failure the model takes whatever
            // acinfo holds.
            context.UserModel.Balance = acinfo.balance;
            context.UserModel.AccountId = acinfo.userid.ToString();
            // The new state must be assigned before this call, because Handle is dispatched
            // through the context's current state.
            context.LoadUserState.Handle(context);
        }
    }
}
