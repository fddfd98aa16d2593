using System.Collections.Generic;
using Jwsem.qh360api.Common;
using Pro.Bidding.Model.Common;
using Pro.BidQH360.Common;
using BidEnum = Pro.Bidding.Enum.BidEnum;

namespace Pro.BidQH360.AccountManager.AccountToken
{
    /// <summary>
    /// Whether an account can be bid on: it must be one of the current accounts and its sign-in
    /// must have given a token.
    /// </summary>
    public class BidGetAccountInf
    {
        /// <summary>
        /// Failure codes after which the account has to sign in again.
        /// </summary>
        public static readonly List<int> DicReLoginCodes = new List<int> { ErrorCodes.TokenInvalid };

        /// <summary>
        /// The account with BidStatus QH360_Complete_Ok, or with the reason it cannot bid
        /// (unknown account, or sign-in refused).
        /// </summary>
        /// <param name="freshToken">sign in again even when a token is held</param>
        /// <param name="showLogin">kept for the callers; no sign-in window is shown here</param>
        public static MBidAccount GetValidAccountInf(long accountId, bool freshToken, bool showLogin)
        {
            MBidAccount account = AppGlobal.GetCurrentAccount(accountId);
            if (account == null)
                return new MBidAccount { AccountId = accountId, BidStatus = BidEnum.ECompleteStatus.eAccountVerifyFail };
            APIAuthHeader header = freshToken ? AppGlobal.GetAuthHeaderFreshToken(accountId, showLogin) : AppGlobal.GetAuthHeader(accountId);
            account.BidStatus = header != null && !string.IsNullOrEmpty(header.accessToken)
                ? BidEnum.ECompleteStatus.QH360_Complete_Ok
                : BidEnum.ECompleteStatus.QH360_Complete_CookieInvalid;
            return account;
        }

        /// <summary>
        /// Whether the account can be bid on now (one of the current accounts, with a sign-in token).
        /// </summary>
        public static bool ValidAccount(long accountId)
        {
            return GetValidAccountInf(accountId, false, false).BidStatus == BidEnum.ECompleteStatus.QH360_Complete_Ok;
        }
    }
}
