// Stand-in for the maker's sign-in/user service client (Jwsem.MainSDK.V2): result types, enums and the local service state.
using System;
using System.Collections.Generic;
using System.Linq;
using Jw.Common;
using Jwsem.MainSDK.V2.MyEnums;

namespace Jwsem.MainSDK.V2
{
    public class ResultHeader
    {
        public int s { get; set; }
        public string des { get; set; }
        public string opr { get; set; }
    }

    public class Result
    {
        public ResutStatus status { get; set; }
        public ResultHeader head { get; set; }

        public string GetFirstErroMsg() => head?.des ?? status.ToString();

        internal static Result Ok() => new Result { status = ResutStatus.Susess };
        internal static Result Fail(ResutStatus s, string msg) => new Result { status = s, head = new ResultHeader { s = (int)s, des = msg } };
    }

    public class Result<T> : Result
    {
        public T body { get; set; }

        internal static Result<T> Ok(T body) => new Result<T> { status = ResutStatus.Susess, body = body };
        internal static new Result<T> Fail(ResutStatus s, string msg) => new Result<T> { status = s, head = new ResultHeader { s = (int)s, des = msg } };
    }

    public enum AccRole { Main = 0, Normal = 0, father = 1 }

    public enum AccPerType { Effective = 0, VIP = 1, ATPer_Boss_Somebody_Else = 2, Paid = 3 }

    public enum UserRole { User = 0, Business = 0, Enterprice = 0, Agent = 1, Vendor = 1, Agency = 1, GroupSupervisor = 2, Employee = 3, Expert = 4 }

    public enum EventName { Show, Click }

    /// <summary>Session handed over by the client shell.</summary>
    public class ResSession
    {
        public string SessionID { get; set; }
        public string Accesstoken { get; set; }
    }

    public class ResSessionDescript : ResSession { }
}

namespace Jwsem.MainSDK.V2.MyEnums
{
    /// <summary>Service answer codes; the success code has several spellings among the callers.</summary>
    public enum ResutStatus
    {
        Susess = 0,
        Success = 0,
        OK = 0,
        ok = 0,
        succ = 0,
        success = 0,
        SUCCESS = 0,
        Successfully = 0,
        成功 = 0,
        Suc = 0,
        Normal = 0,
        Error = 1,
        error = 1,
        ErrorParam = 2,
        NotExist = 3,
        Conflict = 4,
        SoftFailure = 5,
        TokenTimeout = 6,
        NotLogin = 7,
        /// <summary>No licence / permission for the product: the only answer a permission check gets here.</summary>
        NoPermission = 8,
    }

    public enum EGroupVStatus { Normal = 0, Disabled = 1 }

    public enum EMiddleCode { Index = 102 }

    public enum EFunCode { WeixinSQ = 1, CompanyToUser = 2, BidQhFreeTrailPackage = 3, EBidOpenDetailCommit = 4 }

    /// <summary>Kinds of file the user keeps in the service's file store.</summary>
    public enum EFileYunType
    {
        None = 0,
        Data = 1,
        eYingxiaoyun = 2,
        KeywordTabRules = 3,
        RuleTabWord = 4,
        FrCreateUpdate = 5,
        BidQH360FolderRules = 6,
        Bid_Folder = 7,
        bidowl = 8,
    }

    public static class ProductKeyIDs
    {
        public const string ProductSQCName = "ProductSQC";
    }
}
