// Stand-in for the second version of the maker's client-shell IPC SDK (Jwsem.IPCSDK.V2, Jwsem.IPC.Enums): the shell is
// not here, so every request answers "no such service".
using System.Collections.Generic;
using Jw.Common;
using Jwsem.IPC.Enums;
using Jwsem.IPCSDK.V2.Model;
using Jwsem.IPCSDK.V2.Model.Soft;

namespace Jwsem.IPC.Enums
{
    public enum EIpcStatus
    {
        OK = 0,
        NonentityService = 1,
    }
}

namespace Jwsem.IPCSDK.V2.Model
{
    public class IpcReqHead
    {
        public string Unique { get; set; }
    }

    public class IpcResult<T>
    {
        public EIpcStatus Status { get; set; }
        public T Body { get; set; }
    }
}

namespace Jwsem.IPCSDK.V2.Model.Acc
{
    using Jwsem.MainSDK.V2.MyModels.User;

    public class ReqAddAcc
    {
        public ResAccList Acc { get; set; }
    }

    public class ReqAddAgent
    {
        public EPlatform Platform { get; set; }
    }

    public class ReqDeleteAcc
    {
        public EPlatform Platform { get; set; }
        public List<long> AccIDs { get; set; }
    }

    public class ReqAccIsUsing
    {
        public long AccID { get; set; }
    }

    public class ResAccIsUsing
    {
        public bool IsUsing { get; set; }
    }
}

namespace Jwsem.IPCSDK.V2.Model.Soft
{
    public class ReqAppLoadComplete
    {
        public string Handle { get; set; }
        public bool Result { get; set; }
    }

    public class ReqProduct
    {
        public EProduct Product { get; set; }
    }

    public class ReqAddStartup : ReqProduct { }
    public class ReqDeleteStartup : ReqProduct { }
    public class ReqCheckIsStartup : ReqProduct { }
    public class ReqAddAutoRun : ReqProduct { }
    public class ReqDeleteAutoRun : ReqProduct { }
    public class ReqCheckIsAutoRun : ReqProduct { }

    public class ResCheckIsStartup
    {
        public bool IsStartup { get; set; }
    }

    public class ResCheckIsAutoRun
    {
        public bool IsAutoRun { get; set; }
    }
}

namespace Jwsem.IPCSDK.V2.IpcClient.Request
{
    public static class Soft
    {
        private static IpcResult<T> NoService<T>() => new IpcResult<T> { Status = EIpcStatus.NonentityService };

        public static IpcResult<object> AppLoadComplete(ReqAppLoadComplete req) => NoService<object>();
        public static IpcResult<object> BindingGuest() => NoService<object>();
        public static IpcResult<object> Activated() => NoService<object>();
        public static IpcResult<object> AddStartup(ReqAddStartup req) => NoService<object>();
        public static IpcResult<object> DeleteStartup(ReqDeleteStartup req) => NoService<object>();
        public static IpcResult<ResCheckIsStartup> CheckIsStartup(ReqCheckIsStartup req, int timeout = 0) => NoService<ResCheckIsStartup>();
        public static IpcResult<object> AddAutoRun(ReqAddAutoRun req) => NoService<object>();
        public static IpcResult<object> DeleteAutoRun(ReqDeleteAutoRun req) => NoService<object>();
        public static IpcResult<ResCheckIsAutoRun> CheckIsAutoRun(ReqCheckIsAutoRun req, int timeout = 0) => NoService<ResCheckIsAutoRun>();
    }
}
