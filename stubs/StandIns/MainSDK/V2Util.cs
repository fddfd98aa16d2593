// Stand-in for the maker's sign-in/user service client (Jwsem.MainSDK.V2.Util): the answer codes under their helper name.
using Jwsem.MainSDK.V2.MyEnums;

namespace Jwsem.MainSDK.V2.Util
{
    public static class JwStatusCode
    {
        public const ResutStatus OK = ResutStatus.OK;
    }
}
