// Stand-in for the maker's client-shell link (Jw.Control.IPC, Jw.Control.Shell): the shell is not here, so the link
// never connects and every request answers "failed"; handlers the program registers are kept but never called.
using System;
using System.Collections.Generic;

namespace Jw.Control.IPC
{
    public enum EIpcStatus
    {
        OK = 0,
        Success = 0,
        Succeed = 0,
        Failed = 1,
        Fail = 1,
        InnerError = 2,
        HandleException = 3,
        PostError = 4,
    }

    public class IpcResult
    {
        public EIpcStatus Status { get; set; }
    }

    public class IpcResult<T> : IpcResult
    {
        public T Body { get; set; }
    }

    /// <summary>Header of a request the shell sends.</summary>
    public class IpcReqHead
    {
        public string Unique { get; set; }
    }

    public class ReqAppLoadComplete
    {
        public string Handle { get; set; }
        public bool Result { get; set; }
    }

    public class ResGetStartParam
    {
        public Dictionary<string, string> Param { get; set; }
    }

    public class ResLoginInfo
    {
        public string Name { get; set; }
        public string Pwd { get; set; }
    }

    public class ReqProduct
    {
        public int Product { get; set; }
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

    public class ReqAddAcc
    {
        public string Acc { get; set; }
    }

    public class ReqAddAgent
    {
        public int Platform { get; set; }
    }

    public class ReqDeleteAcc
    {
        public int Platform { get; set; }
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

    public class ReqPayComplete
    {
        public int ProductID { get; set; }
    }

    public class ReqUpdateSession
    {
        public string Session { get; set; }
    }

    public static class IpcClient
    {
        public static Action ConnectedEvent { get; set; }
        public static Action DisconnectedEvent { get; set; }

        public static bool IsConnected => false;

        /// <summary>Opens the link to the shell; there is no shell here, so it fails.</summary>
        public static bool Init(string unique, bool autoReconnect, bool isClient, int timeout) => false;

        public static class RecvEvent
        {
            public static class Acc
            {
                public static Action<IpcReqHead, ReqAddAcc> AddAcc { get; set; }
                public static Action<IpcReqHead, ReqAddAgent> AddAgent { get; set; }
                public static Action<IpcReqHead, ReqDeleteAcc> DeleteAcc { get; set; }
                public static Func<IpcReqHead, ReqAccIsUsing, IpcResult<ResAccIsUsing>> AccIsUsing { get; set; }
            }

            public static class Soft
            {
                public static Action<IpcReqHead, ReqPayComplete> PayComplete { get; set; }
                public static Action<IpcReqHead, ReqUpdateSession> UpdateSession { get; set; }
            }
        }

        public static class Request
        {
            internal static IpcResult<T> NotConnected<T>() => new IpcResult<T> { Status = EIpcStatus.Failed };

            public static class Soft
            {
                public static IpcResult<ResGetStartParam> GetStartParam(int timeout = 0) => NotConnected<ResGetStartParam>();
                public static IpcResult<ResLoginInfo> GetLoginInfo(int timeout = 0) => NotConnected<ResLoginInfo>();
                public static IpcResult<object> AppLoadComplete(ReqAppLoadComplete req) => NotConnected<object>();
                public static IpcResult<object> BindingGuest() => NotConnected<object>();
                public static IpcResult<object> Activated() => NotConnected<object>();
                public static IpcResult<object> AddStartup(ReqAddStartup req) => NotConnected<object>();
                public static IpcResult<object> DeleteStartup(ReqDeleteStartup req) => NotConnected<object>();
                public static IpcResult<ResCheckIsStartup> CheckIsStartup(ReqCheckIsStartup req, int timeout = 0) => NotConnected<ResCheckIsStartup>();
                public static IpcResult<object> AddAutoRun(ReqAddAutoRun req) => NotConnected<object>();
                public static IpcResult<object> DeleteAutoRun(ReqDeleteAutoRun req) => NotConnected<object>();
                public static IpcResult<ResCheckIsAutoRun> CheckIsAutoRun(ReqCheckIsAutoRun req, int timeout = 0) => NotConnected<ResCheckIsAutoRun>();
            }

            public static class Acc
            {
                public static IpcResult<object> DeleteAcc(ReqAddAcc req) => NotConnected<object>();
            }
        }
    }
}

namespace Jw.Control.Shell
{
    public enum ExitCode { Base = 0, IPC = 1, IpcDisconnect = 2 }

    public static class ShellManager
    {
        /// <summary>Joins the program to the shell that started it; there is none here.</summary>
        public static bool Init(bool hostedByShell) => false;

        public static void ToExit(ExitCode code, string message) => Environment.Exit((int)code);
    }
}
