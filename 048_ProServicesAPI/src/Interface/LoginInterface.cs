using Pro.ServicesAPI.Model.Common;
using Pro.ServicesAPI.Model.Data;
using Pro.ServicesAPI.Services;

namespace Pro.ServicesAPI
{
    /// <summary>
    /// Sign-in to the service. The user signs in by mobile number or mail address; after a failed
    /// try the picture code (its key and the typed text) goes along.
    /// </summary>
    public static class LoginInterface
    {
        public static ServicesResult Login(string mobile, string mail, string password)
        {
            return new UserServices().Login(mobile, mail, password, null, null);
        }

        public static ServicesResult Loginwithv(string mobile, string mail, string password, string codeKey, string code)
        {
            return new UserServices().Login(mobile, mail, password, codeKey ?? string.Empty, code ?? string.Empty);
        }

        /// <summary>
        /// A new picture code; its data is an ImageViewModel.
        /// </summary>
        public static ServicesResult GetCodeImage()
        {
            return new UserServices().GetCodeImage();
        }

        /// <summary>
        /// The products of the signed-in user; its data is a list of ProductViewModel.
        /// </summary>
        public static ServicesResult GetProducts(ProductType productType)
        {
            return new UserServices().GetProducts(productType);
        }
    }

    /// <summary>
    /// The contract of a product: what it grants.
    /// </summary>
    public static class ContractInterface
    {
        /// <summary>
        /// The bidding settings of the contract; its data is a BidContractViewModel.
        /// </summary>
        public static ServicesResult GetBidProductSetting(int contractId)
        {
            return new ContractServices().GetBidProductSetting(contractId);
        }
    }

    /// <summary>
    /// The ad accounts of the user.
    /// </summary>
    public static class AccountInterface
    {
        /// <summary>
        /// The accounts bound to a contract; its data is a list of AccountViewModel.
        /// </summary>
        public static ServicesResult AccountListByContract(string contractId)
        {
            return new AccountServices().ContractAccountList(contractId);
        }
    }
}
