/*
 * Connects this client to its host over an IPC pipe, applies the startup parameters the host sends
 * back, and routes the host's requests to IpcActions handlers. Initialize must succeed before the
 * Send methods work, because they all go through SendRequest. SendRequest returns a not-started
 * error while the shared ipcClient is null or disconnected. Losing the server connection ends the
 * process with exit code 1. Every method catches exceptions, logs them, and returns false or an
 * error result instead of throwing.
 */
using Jwsem.IPC.Core.Models;
using Jwsem.IPC.SDK;
using Jwsem.IPC.SDK.Models;
using Jwsem.IPC.SDK.Models.Req;
using Jwsem.IPC.SDK.MyEnums;
using Jwsem.MainSDK.Models;
using Jwsem.MainSDK.V2.Common;
using Pro.Bidding.Model.Common;
using Pro.Bidding.SQLite;
using Pro.BidQH360.Client.Common;
using Pro.BidQH360.Common;
using Pro.Common;
using System;
using System.Collections.Generic;

namespace Pro.BidQH360.Client.Common
{
    public partial class IpcManager
    {
        /// <summary>
        /// Shared connection created by Initialize and read by SendRequest; it is null until
        /// Initialize runs.
        /// </summary>
        static IpcSdkClient ipcClient = null;

        public static bool Initialize()
        {
            try
            {
                // 启动通知器
                ipcClient = new IpcSdkClient(BidQH360_WPFClient_IPCPipeServerName, true);

                // 启动时，pipe连接请求回调
                ipcClient.ReceiveRequest = IpcClient_ReceiveRequest;

                // Any disconnect from the server terminates this process with exit code 1.
                ipcClient.ServerDisconnected += (a) => { Environment.Exit(1); };
                ipcClient.ServerConnected += (a) => { };

                // Returns false if the connection is not made within the 6000 timeout passed to
                // ToConnect.
                var result = ipcClient.ToConnect(6000);
                if (!result) return false;
                // Announces Loaded; the host's reply body is the dictionary of startup parameters
                // read below.
                var resultLaunch = ipcClient.Request(EIpcSdkAction.Loaded, null);
                // On a timeout the host is told loading failed, via LoadComplete with Result
                // false, before returning. Other statuses fall through to the body checks.
                if (resultLaunch.Status == Jwsem.IPC.Core.MyEnums.EIpcStatus.TimeOut)
                {
                    ipcClient.Request(EIpcSdkAction.LoadComplete, new Req_LoadComplete { Result = false });
                    return false;
                }

                // A null body, or a dictionary that is null or empty, counts as failure; an absent
                // key just leaves its global unchanged.
                if (resultLaunch.Body == null) return false;
                if (resultLaunch.Body != null)
                {
                    var apiHeader = MyJson.Deserialize<Dictionary<string, string>>(resultLaunch.Body);
                    if (apiHeader != null && apiHeader.Count > 0)
                    {
                        if (apiHeader.ContainsKey("AppUnique"))
                        {
                            string value = apiHeader["AppUnique"];
                            // AppUnique is stored as the raw string from the host.
                            AppGlobal.AppUnique = value;
                        }

                        if (apiHeader.ContainsKey(AppConst.IpcPara.HostHandle))
                        {
                            string value = apiHeader[AppConst.IpcPara.HostHandle];
                            AppGlobal.HostHandle = new IntPtr(MyConvert.ToInt(value));
                        }

                        // Session and client IDs default to empty strings, and SetSessionId is
                        // called even when neither key is present.
                        string sid = string.Empty;
                        if (apiHeader.ContainsKey("QH360SessionId"))
                        {
                            string value = apiHeader["QH360SessionId"];
                            sid = value;
                        }
                        string cid = string.Empty;
                        if (apiHeader.ContainsKey("QH360ClientId"))
                        {
                            string value = apiHeader["QH360ClientId"];
                            cid = value;
                        }

                        ApiConfigSet.SetSessionId(sid, cid);

                        if (apiHeader.ContainsKey(AppConst.IpcPara.CurrentUser))
                        {
                            string value = apiHeader[AppConst.IpcPara.CurrentUser];
                            // The user's Id also goes into the static DBKey.UserNameIndex; if
                            // deserialization yields null, reading Id throws and the catch makes
                            // Initialize return false.
                            var userModel = MyJson.Deserialize<Jwsem.MainSDK.V2.MyModels.User.MUserCache>(value);
                            AppGlobal.CurrentUser = userModel;

                            DBKey.UserNameIndex = AppGlobal.CurrentUser.Id;
                        }

                        if (apiHeader.ContainsKey(AppConst.IpcPara.DefaultAccID))
                        {
                            string value = apiHeader[AppConst.IpcPara.DefaultAccID];
                            // The account ID string is converted to a long with MyConvert.ToLong.
                            AppGlobal.DefaultAccID = MyConvert.ToLong(value);
                        }
                    }
                    else
                    {
                        return false;
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.Client.Print.Error("Client Init", ex);
                return false;
            }
        }

        /// <summary>
        /// The SDK calls this for each request from the host; it maps the action to an IpcActions
        /// handler and returns that handler's result to the sender. Unlisted actions get
        /// DataIllegal, and handler exceptions get a system error.
        /// </summary>
        static IpcResult IpcClient_ReceiveRequest(IpcSdkRequest arg)
        {
            try
            {
                switch (arg.Action)
                {
                    case EIpcSdkAction.Launch:
                        return IpcActions.AddAccount(arg);
                    case EIpcSdkAction.AddAccount:
                        return IpcActions.AddAgentAccount(arg);
                    case EIpcSdkAction.DeleteAccount:
                        return IpcActions.DeleteAccount(arg);
                    case EIpcSdkAction.AccountSign:
                        return IpcActions.CheckStatus(arg);
                    case EIpcSdkAction.PaymentComplate:
                        return IpcActions.PaymentComplete(arg);
                    case EIpcSdkAction.BidAlarm:
                        return IpcActions.ShowPopup(arg);
                    case EIpcSdkAction.Bidding:
                        return IpcActions.HidePopup(arg);
                    case EIpcSdkAction.AdNew:
                        return IpcActions.ActivateBinding(arg);
                    default:
                        return IpcResultError.System.DataIllegal;
                }
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.Client.Print.Error("ClientReceive", ex);
                return IpcResultError.System.Error;
            }
        }

        /// <summary>
        /// Every Send wrapper goes through here; returnTimeOut reaches the SDK unchanged, with 0 as
        /// the default.
        /// </summary>
        internal static IpcResult SendRequest(EIpcSdkAction action, object body, int returnTimeOut = 0)
        {
            try
            {
                if (ipcClient == null || !ipcClient.IsConnected) return IpcResultError.Server.NotStart;
                return ipcClient.Request(action, body, returnTimeOut);
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.Client.Print.Error("IpcClient_WriteString", ex);
                return IpcResultError.System.Error;
            }
        }

        /// <summary>
        /// Sends LoadComplete with the given model; the wrappers below differ only in the action
        /// and body they hand to SendRequest.
        /// </summary>
        internal static IpcResult SendLoadComplete(Req_LoadComplete loadComplete, int returnTimeOut = 0)
        {
            try
            {
                return SendRequest(EIpcSdkAction.LoadComplete, loadComplete, returnTimeOut);
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.Client.Print.Error("IpcClient_SendMessage_LoadComplate", ex);
                return IpcResultError.System.Error;
            }
        }

        internal static IpcResult SendQuery(int returnTimeOut = 0)
        {
            try
            {
                // UserSign is sent with a null body.
                return SendRequest(EIpcSdkAction.UserSign, null, returnTimeOut);
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.Client.Print.Error("IpcClient_SendMessage_UserSign", ex);
                return IpcResultError.System.Error;
            }
        }

        internal static IpcResult SendChangeAccount(Req_ChangeAccount req)
        {
            try
            {
                return SendRequest(EIpcSdkAction.ChangeAccount, req);
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.Client.Print.Error("IpcClient_SendMessage_ChangeAccount", ex);
                return IpcResultError.System.Error;
            }
        }

        internal static IpcResult SendPaymentComplete(Req_PaymentComplate model)
        {
            try
            {
                return SendRequest(EIpcSdkAction.PaymentComplate, model);
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.Client.Print.Error("IpcClient_SendMessage_PaymentComplate", ex);
                return IpcResultError.System.Error;
            }
        }

        internal static IpcResult SendSync()
        {
            try
            {
                // BidAlarmModeSet is sent with a null body and the default timeout.
                return SendRequest(EIpcSdkAction.BidAlarmModeSet, null);
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.Client.Print.Error("IpcClient_SendMessage_BidAlarmModeSet", ex);
                return IpcResultError.System.Error;
            }
        }
    }
}
