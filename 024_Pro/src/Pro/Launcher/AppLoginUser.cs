/*
 * Fetches, in three server calls, what a signed-in user may use: the products for a product type,
 * the settings for a contract, and the accounts under that contract. Each method follows the same
 * shape. The outputs are reset first. A successful result with data is unpacked and the server
 * result returned as is. A WebExceptionError result is passed through with a network message. Any
 * other failure is logged and replaced by a new DataError result. The caller uses the ContractId
 * found by LoginForProduct for the other two calls.
 */
using Pro.Common;
using ResutHeader = Pro.BidSogou.ServicesDeploy.ResutHeader;
using Pro.Common.HttpRequest;
using Pro.Common.Log;
using Pro.ServicesAPI;
using Pro.ServicesAPI.Common;
using Pro.ServicesAPI.Model;
using Pro.ServicesAPI.Model.Common;
using Pro.ServicesAPI.Model.Data;
using Pro.ServicesAPI.ServicesDeploy;
using System.Collections.Generic;

namespace Pro.Launcher
{
    /// <summary>
    /// 用户登录信息
    /// </summary>
    public static class AppLoginUser
    {
        #region 功能

        /// <summary>
        /// 根据指定产品用户登录
        /// </summary>
        public static ServicesResult LoginForProduct(out List<ProductViewModel> products,out  ProductViewModel currentProduct, ProductType _productType, out string msg)
        {
            // Outputs are set before any call so every return path leaves them defined; products
            // stays an empty list unless the server returns data.
            products = new List<ProductViewModel>();
            currentProduct = null;
            msg = string.Empty;

            List<ProductViewModel> userProducts = null;

            ServicesResult res = LoginInterface.GetProducts(_productType);
            if (res.Status == ResultStatus.Suceess && res.Data != null)
            {
                // A null here means the data could not be read as a product list; this is reported
                // as missing product permission rather than as an empty success.
                userProducts = res.GetData<List<ProductViewModel>>();
                if (userProducts == null)
                {
                    msg = "用户无产品权限";
                    CommonLog.ServicesAPI.Print.Error("用户无产品权限");
                    return new ServicesResult() { Status = ResultStatus.DataError };
                }
                products = userProducts;
                // Picks the first product whose type matches the requested one; later entries of
                // the same type are ignored.
                foreach (var item in products)
                {
                    if (item.ProductType == _productType)
                    {
                        currentProduct = item;
                        break;
                    }
                }
                // A missing match or a negative ContractId rejects the login, while a ContractId
                // of 0 is accepted; products has already been filled even on this DataError path.
                if (currentProduct == null || currentProduct.ContractId < 0)
                {
                    msg = "用户无权限登录";
                    CommonLog.ServicesAPI.Print.Error("用户无权限登录 值解析为空： " + _productType);
                    return new ServicesResult() { Status = ResultStatus.DataError };
                }
                // Returning res rather than a new result hands the server's Success status back to
                // the caller.
                return res;
            }
            else if (res.Status == ResultStatus.WebExceptionError)
            {
                // The original result is returned so the caller can tell a network failure apart
                // from DataError.
                msg = "网络错误请检查本地网络";
                return res;
            }
            else
            {
                msg = "用户无权限登录";
                // Only the first failure entry is written to the log.
                if (res.Failures != null && res.Failures.Count > 0)
                    CommonLog.ServicesAPI.Print.Error("用户无权限登录： " + res.Failures[0].ErrorCode + " " + res.Failures[0].ErrorMessage);
                else
                    CommonLog.ServicesAPI.Print.Error("用户无权限登录");
                return new ServicesResult() { Status = ResultStatus.DataError };
            }
        }

        /// <summary>
        /// Loads the contract settings for a contract id into userProductPermission, with msg set
        /// for display on every failure path.
        /// </summary>
        public static ServicesResult LoginForPPermission(int ContractId,out BidContractViewModel userProductPermission, out string msg)
        {
            userProductPermission = null;
            msg = string.Empty;

            ServicesResult res = ContractInterface.GetBidProductSetting(ContractId);//云配置
            if (res.Status == ResultStatus.Suceess && res.Data != null)
            {
                // Data that cannot be read as a BidContractViewModel is treated like a refused
                // request.
                BidContractViewModel ps = res.GetData<BidContractViewModel>();
                if (ps == null)
                {
                    msg = "用户权限获取失败";
                    CommonLog.ServicesAPI.Print.Error("用户权限获取失败");
                    return new ServicesResult() { Status = ResultStatus.DataError };
                }
                userProductPermission = ps;
                return res;
            }
            else if (res.Status == ResultStatus.WebExceptionError)
            {
                msg = "网络错误请检查本地网络";
                return res;
            }
            else
            {
                msg = "用户权限获取失败";
                if (res.Failures != null && res.Failures.Count > 0)
                    CommonLog.ServicesAPI.Print.Error("用户权限获取失败： " + res.Failures[0].ErrorCode + " " + res.Failures[0].ErrorMessage);
                else
                    CommonLog.ServicesAPI.Print.Error("用户权限获取失败");
                return new ServicesResult() { Status = ResultStatus.DataError };
            }
        }

        /// <summary>
        /// Loads the accounts under a contract, decrypts each stored password and attaches access
        /// tokens fetched in one batch request. A failed token request does not fail the call: the
        /// server result is still returned and the accounts just lack tokens.
        /// </summary>
        internal static ServicesResult LoginForPAccount(int ContractId, out List<AccountViewModel> accounts, out string msg)
        {
            accounts = null;
            msg = string.Empty;

            ServicesResult res = AccountInterface.AccountListByContract(ContractId.ToString());
            if (res.Status == ResultStatus.Suceess && res.Data != null)
            {
                // A null list becomes empty, so a success with no usable data yields an empty
                // accounts list.
                List<AccountViewModel> acounts = res.GetData<List<AccountViewModel>>();
                if (acounts == null)
                    acounts = new List<AccountViewModel>();


                List<AccountViewModel> paccounts = new List<AccountViewModel>();
                List<long> paids = new List<long>();
                foreach (AccountViewModel item in acounts)
                {
                    try
                    {
                        // If decryption throws, the account is logged by id and left out of the
                        // result, because Add only runs after the decryption.
                        item.Password = MyEncryptor.AccPwd.MyDecryption(item.Password);
                        paccounts.Add(item);
                        // Collects each distinct PlatformAccountID of a Normal account once; for
                        // example Normal accounts with ids 7, 7 and 9 give a request for [7, 9].
                        if (!paids.Contains(item.PlatformAccountID) && item.Status == AccountStatus.Normal)
                            paids.Add(item.PlatformAccountID);
                    }
                    catch 
                    {
                        CommonLog.ServicesAPI.Print.Error("用户账户API P解析失败："+item.AccountId);
                    }
                    
                }

                if (paids.Count > 0)
                {
                    ReqTokens reqP = new ReqTokens();
                    reqP.accids = new List<long>();
                    reqP.accids.AddRange(paids);

                    Apis api = new Apis();
                    var restoken = api.GetTokens(reqP);
                    // Tokens are applied only when the response, its body and its header are
                    // present and the header status is OK; otherwise the accounts keep whatever
                    // AccessToken they already had.
                    if (restoken != null && restoken.Body != null && restoken.Header != null && restoken.Header.Status == ResutHeader.ResutStatus.OK)
                    {
                        var tomodel = restoken.Body as List<ResToken>;
                        if (tomodel != null && tomodel.Count > 0)
                        {
                            foreach (ResToken token in tomodel)
                            {
                                // Every Normal account carrying the token's aid gets that token,
                                // so two accounts sharing one platform id share one token; the
                                // work is tokens times accounts.
                                foreach (var a in paccounts)
                                {
                                    if(a.Status==AccountStatus.Normal)
                                    if (token.aid == a.PlatformAccountID)
                                        a.AccessToken = token.at;
                                }
                            }
                        }
                    }
                }
                accounts = paccounts;
                return res;
            }
            else if (res.Status == ResultStatus.WebExceptionError)
            {
                msg = "网络错误请检查本地网络";
                return res;
            }
            else
            {
                msg = "用户账户获取失败";
                if (res.Failures != null && res.Failures.Count > 0)
                    CommonLog.ServicesAPI.Print.Error("用户账户获取失败： " + res.Failures[0].ErrorCode + " " + res.Failures[0].ErrorMessage);
                else
                    CommonLog.ServicesAPI.Print.Error("用户账户获取失败");
                return new ServicesResult() { Status = ResultStatus.DataError };
            }
        }
        #endregion
    }
}
