// Stand-in for the maker's client-shell IPC SDK (Jwsem.IPC.*, Jwsem.ClientShell): the shell is not here, so clients never
// connect and every request answers "not connected"; registered request handlers are kept but never called.
using System;
using Jw.Common;
using Jwsem.IPC.Core.MyEnums;
using Jwsem.IPC.SDK.Models;
using Jwsem.IPC.SDK.MyEnums;

namespace Jwsem.IPC.Core.MyEnums
{
    public enum EIpcStatus
    {
        OK = 0,
        Success = 0,
        Error = 1,
        Failure = 1,
        TimeOut = 2,
        Busy = 3,
        Stop = 4,
        NotConnected = 5,
    }
}

namespace Jwsem.IPC.Core.Models
{
    public class IpcResult
    {
        public EIpcStatus Status { get; set; }
        public string Body { get; set; }
    }

    public class IpcResult<T>
    {
        public IpcResult() { }

        public IpcResult(IpcResult from)
        {
            Status = from?.Status ?? EIpcStatus.Error;
        }

        public EIpcStatus Status { get; set; }
        public T Body { get; set; }
    }

    /// <summary>The ready-made failure answers.</summary>
    public static class IpcResultError
    {
        public static class System
        {
            public static IpcResult Error => new IpcResult { Status = EIpcStatus.Error };
            public static IpcResult DataIsNull => new IpcResult { Status = EIpcStatus.Error };
            public static IpcResult DataIllegal => new IpcResult { Status = EIpcStatus.Error };
        }

        public static class Server
        {
            public static IpcResult NotStart => new IpcResult { Status = EIpcStatus.NotConnected };
        }
    }
}

namespace Jwsem.IPC.SDK.MyEnums
{
    public enum EIpcSdkAction
    {
        None = 0,
        Loaded, Launch, InitComplate, LoadComplete, LoadComplate, ClientLoadComplete, GetClientAttach,
        AddAccount, AddAgentAccount, DeleteAccount, ChangeAccount, AccountSign, UserSign, RequestUserInfo, QueryStatus,
        PaymentComplate, UpdateOwingFee, UpdateAdOwing, BidAlarm, BidAlarmModeSet, Bidding, AdNew, ShowPopup, HidePopup, BindingInit,
        UpdateSoft, UpdateSoft_NT, ShareSoft_NT, LoadSoft, LoadSoft_NT, PaySoft, ShowInTab, SessionTimeOut,
        TransLoadComplete, TransAccountToken, ReGetTranData_Login,
    }
}

namespace Jwsem.IPC.SDK.Models
{
    /// <summary>A request the shell sends to the program.</summary>
    public class IpcSdkRequest
    {
        public EIpcSdkAction Action { get; set; }
        public string ActionName { get; set; }
        public string Data { get; set; }
    }
}

namespace Jwsem.IPC.SDK.Models.Req
{
    public class Req_LoadComplete
    {
        public bool Result { get; set; }
    }

    public class Req_ChangeAccount
    {
        public long AccountId { get; set; }
    }

    public class Req_PaymentComplate
    {
        public EProduct ProductID { get; set; }
    }
}

namespace Jwsem.IPC.SDK.Models.Account
{
    using Jwsem.MainSDK.V2.MyModels.User;

    public class Req_AddAccount
    {
        public ResAccList Account { get; set; }
    }

    public class Req_AddAgentAccount
    {
        public EPlatform Platform { get; set; }
    }

    public class Req_DeleteAccount
    {
        public EPlatform Platform { get; set; }
        public System.Collections.Generic.List<long> AccIds { get; set; }
    }

    public class Req_AccTokenStatus
    {
        public long AccountId { get; set; }
        public int Status { get; set; }
    }
}

namespace Jwsem.IPC.SDK.Models.Soft
{
    public class Req_LoadComplete
    {
        public bool Result { get; set; }
    }

    public class Req_PaymentComplete
    {
        public EProduct ProductID { get; set; }
    }

    public class Res_LoginInfo
    {
        public string Name { get; set; }
        public string Pwd { get; set; }
    }
}

namespace Jwsem.IPC.SDK
{
    using Jwsem.IPC.Core.Models;

    /// <summary>Client end of the pipe to the shell; the shell is not here, so it never connects.</summary>
    public class IpcSdkClient
    {
        public IpcSdkClient(string pipeName, bool autoReconnect)
        {
            PipeName = pipeName;
        }

        public string PipeName { get; }

        public Func<IpcSdkRequest, IpcResult> ReceiveRequest { get; set; }

        public event Action<string> ServerConnected;
        public event Action<string> ServerDisconnected;

        public bool IsConnected => false;

        public bool ToConnect(int timeout) => false;

        public IpcResult Request(EIpcSdkAction action, object body, int timeout = 0) => IpcResultError.Server.NotStart;
    }
}

namespace Jwsem.ClientShell
{
    using Jwsem.IPC.Core.Models;

    /// <summary>The program's link to the client shell; the shell is not here.</summary>
    public static class ShellHelper
    {
        public static Func<IpcSdkRequest, IpcResult> Handler { get; private set; }

        public static bool Initialize(Func<IpcSdkRequest, IpcResult> handler, bool autoReconnect)
        {
            Handler = handler;
            return false;
        }

        public static IpcResult Request(EIpcSdkAction action, object body = null, int timeout = 0) => IpcResultError.Server.NotStart;

        public static IpcResult<T> Request<T>(EIpcSdkAction action, object body = null, int timeout = 0) => new IpcResult<T>(IpcResultError.Server.NotStart);

        public static void RequestNoWait(EIpcSdkAction action, object body = null) { }
    }
}
