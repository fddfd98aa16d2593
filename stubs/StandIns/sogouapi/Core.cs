// Stand-in for the Sogou ad platform SDK client (Jwsem.sogouapi): headers, result envelope and enums; answers come from SogouPlatform (in memory).
using System;
using System.Collections.Generic;
using Jwsem.sogouapi.MyEnum;

namespace Jwsem.sogouapi
{
    /// <summary>
    /// Kind of credential a request is sent with. The in-memory platform treats them all alike.
    /// </summary>
    public enum ETokenType
    {
        Default, Api, Account, Sogou, SessionToken, Download, admin, SSOToken, PlanEnterprise, PasswordToken, Group, APIHeader, ACCOUNTTOKEN
    }

    /// <summary>
    /// Credentials of one ad account (user name and password, or a token handed out at login).
    /// </summary>
    public class ApiHeader
    {
        public ApiHeader()
        {
        }

        public ApiHeader(long accountId, string userName, string password, ETokenType tokenType)
        {
            AccountId = accountId;
            UserName = userName;
            Password = password;
            TokenType = tokenType;
        }

        public long AccountId { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public string Token { get; set; }
        public ETokenType TokenType { get; set; }
    }
}

namespace Jwsem.sogouapi.MyEnum
{
    /// <summary>
    /// Outcome of a call. The SDK spells success several ways; they are one value.
    /// </summary>
    public enum ResultStatus
    {
        Success = 0,
        SUCCESS = Success,
        success = Success,
        successful = Success,
        Succeed = Success,
        OK = Success,
        CODE_20000 = Success,
        Failure = 1,
        AuthError = 2,
        NET_ERROR = 3
    }

    public enum EUnitOfTime
    {
        Day = 1,
        OneDay = Day,
        Hour = 2
    }

    /// <summary>
    /// State of a file the platform builds on request (account download, report).
    /// </summary>
    public enum EGeneratedStaus
    {
        processing = 0,
        Success = 1,
        success = Success,
        Failed = 2,
        fail = Failed,
        Notfound = 3
    }
}

namespace Jwsem.sogouapi.Common
{
    public class ApiFailure
    {
        public int code { get; set; }
        public string message { get; set; }
        public string position { get; set; }
    }

    public partial class ApiResultHeader
    {
        public ResultStatus status { get; set; }
        public string desc { get; set; }
        public List<ApiFailure> failures { get; set; }
    }

    /// <summary>
    /// Envelope of every answer: status, description and the failures of the call.
    /// </summary>
    public class ApiResult
    {
        public ApiResult()
        {
            header = new ApiResultHeader { failures = new List<ApiFailure>() };
        }

        public ApiResultHeader header { get; set; }

        public ResultStatus status
        {
            get { return header.status; }
            set { header.status = value; }
        }

        public string desc
        {
            get { return header.desc; }
            set { header.desc = value; }
        }

        public List<ApiFailure> failures
        {
            get { return header.failures; }
            set { header.failures = value; }
        }

        public string getFirstErroMsg()
        {
            if (failures != null && failures.Count > 0) return failures[0].message;
            return desc;
        }

        internal void Fail(ResultStatus st, int code, string message)
        {
            status = st;
            desc = message;
            failures.Add(new ApiFailure { code = code, message = message });
        }
    }

    public class ApiResult<T> : ApiResult
    {
        public T body { get; set; }
    }

    /// <summary>
    /// User name and password (and the token the platform hands back) of the web-service style calls.
    /// </summary>
    public partial class SogouAuthHeader
    {
        public SogouAuthHeader()
        {
        }

        public SogouAuthHeader(string userName, string password)
        {
            username = userName;
            this.password = password;
        }

        public SogouAuthHeader(string userName, string password, string token) : this(userName, password)
        {
            this.token = token;
        }

        public string username { get; set; }
        public string password { get; set; }
        public string token { get; set; }
    }
}
