using Jwsem.MainSDK.V2.MyModels.User;
using Pro.BidQH360.Common;
using Pro.BidSogou.AccountManager.AccountHandler;

namespace Pro.BidQH360.Client.Common
{
    /// <summary>
    /// The 360 client's account sign-ins at the maker's service.
    /// </summary>
    public class LoginManager
    {
        /// <summary>
        /// Adds the agent's child accounts (with the agent's sign-in) to the user at the maker's service;
        /// on success Data holds the service's answer (ResAccAdds), else Message its error.
        /// </summary>
        public static LoginResult LoginBidAccountAdds(AccAdds accAdds)
        {
            var result = APIServiceV2.AddAgentAcounts(accAdds);
            if (result != null && result.status == Jwsem.MainSDK.V2.MyEnums.ResutStatus.Success)
                return new LoginResult { Status = ResultStaus.Success, Data = result.body };
            return new LoginResult { Status = ResultStaus.Failure, Message = result?.GetFirstErroMsg() };
        }
    }
}
