// Stand-in for the Sogou ad platform SDK client (Jwsem.sogouapi): its failure-code groups and status names,
// matching the codes the in-memory SogouPlatform answers with.
using System.Collections.Generic;
using Jwsem.sogouapi.MyEnum;

namespace Jwsem.sogouapi.Common
{
    /// <summary>
    /// Failure codes of an answer header, grouped by why a login failed.
    /// </summary>
    public static class ResHeaderError
    {
        /// <summary>Wrong user name or password, or no such account.</summary>
        public static readonly HashSet<int> DicUserAccountError = new HashSet<int> { 6, 7 };

        /// <summary>Developer token invalid or expired.</summary>
        public static readonly HashSet<int> DicUserTokenError = new HashSet<int> { 8, 9 };

        /// <summary>The account has not authorised API use (needs the web authorisation).</summary>
        public static readonly HashSet<int> DicUserNotAuth = new HashSet<int> { 10 };
    }

    /// <summary>
    /// Status names of the SDK's newer calls.
    /// </summary>
    public static class ApiStatus
    {
        public const ResultStatus OK = ResultStatus.Success;
        public const ResultStatus Failure = ResultStatus.Failure;
    }
}
