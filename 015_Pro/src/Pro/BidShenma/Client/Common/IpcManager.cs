/*
 * Connects this client process to a host over the IPC SDK, copies the startup data the host
 * returns into application globals, sends host-initiated requests on to IpcActions, and wraps the
 * requests this side sends out. Initialize must run first: it creates the single static client
 * that every Send method reads, and until that client is connected those methods return NotStart.
 * Losing the server connection ends the process. Every method here catches exceptions, logs them
 * and returns an error result or false, so callers only check the IpcResult or bool.
 */
namespace Pro.BidShenma.Client.Common
{
    using Jwsem.IPC.Core.Models;
    using Jwsem.IPC.SDK;
    using Jwsem.IPC.SDK.Models; 
    using Jwsem.IPC.SDK.Models.Req;
    using Jwsem.IPC.SDK.MyEnums;
    using Jwsem.MainSDK.V2.Common;
    using Pro.BidShenma.Common;
    using Pro.Common;
    using System; 
    using System.Collections.Generic;
    using System.Windows; 

    /// <summary>
    /// 进程通讯管理器
    /// </summary>
    public class IpcManager
    {
        /// <summary>
        /// 通讯 客户端
        /// </summary> 
        private static IpcSdkClient client;

        /// <summary>
        /// 初始化
        /// </summary>
        public static bool Initialize()
        {
            try
            {
                // Event handlers are attached before connecting, so a request or disconnect that
                // arrives once the connection is up already has a handler.
                client = new IpcSdkClient("BidShenma", true);
                // Assigned with = rather than +=, so it replaces any handler set earlier; only one
                // request handler exists.
                client.ReceiveRequest = receive_Request;
                client.ServerDisconnected += client_ServerDisconnected;
                client.ServerConnected += Client_ServerConnected;

                // On a failed connect the method returns false without ever sending InitComplate,
                // so the host gets no load result.
                bool ret = client.ToConnect(6000);
                if (!ret)
                {
                    return false;
                }

                // The reply body to InitComplate carries the startup data as a JSON object of
                // string keys and string values.
                IpcResult status = client.Request(EIpcSdkAction.InitComplate, null, 0);
                if (status.Status == Jwsem.IPC.Core.MyEnums.EIpcStatus.Error)
                {
                    // On an error status the host is told loading failed (Result false) before
                    // returning; the result of that notice is not checked.
                    client.Request(EIpcSdkAction.LoadComplate, new Req_LoadComplete
                    {
                        Result = false,
                    }, 0);
                    return false;
                }

                // A null body returns false without the failure notice sent above.
                if (null == status.Body)
                {
                    return false;
                }

                if (null != status.Body)
                {
                    Dictionary<string, string> datas = MyJson.Deserialize<Dictionary<string, string>>(status.Body);
                    // An empty or undeserializable-to-null dictionary returns false at the else
                    // branch.
                    if (null != datas && datas.Count > 0)
                    {
                        // Each key is optional; a missing key leaves the matching global
                        // unchanged.
                        if (datas.ContainsKey(KeyConfig.AppUniqueKey))
                        {
                            string appunique = datas[KeyConfig.AppUniqueKey];
                            Pro.BidShenma.Common.AppGlobal.AppUnique = appunique;
                        }
                        if (datas.ContainsKey(KeyConfig.HostHandleKey))
                        {
                            string hosthandle = datas[KeyConfig.HostHandleKey];
                            // The handle arrives as a decimal string, e.g. "1234" becomes an
                            // IntPtr of 1234.
                            AppGlobal.HostHandle = new IntPtr(MyConvert.ToInt(hosthandle));
                        }

                        // Both values default to empty strings, so SetSessionId is called even
                        // when neither key is present.
                        string sessionid = string.Empty;
                        if (datas.ContainsKey(KeyConfig.SessionIdKey))
                        {
                            string _sessionid = datas[KeyConfig.SessionIdKey];
                            sessionid = _sessionid;
                        }
                        string otc = string.Empty;
                        if (datas.ContainsKey(KeyConfig.OTCookKey))
                        {
                            string _otc = datas[KeyConfig.OTCookKey];
                            otc = _otc;
                        }
                        ApiConfigSet.SetSessionId(sessionid, otc);

                        if (datas.ContainsKey(KeyConfig.UserInfoKey))
                        {
                            string _userinfo = datas[KeyConfig.UserInfoKey];

                            // User info is a JSON string nested inside the dictionary, so it is
                            // deserialized a second time.
                            var userinfo = MyJson.Deserialize<Jwsem.MainSDK.Models.ResGetInfo>(_userinfo);
                            Pro.BidShenma.Common.AppGlobal.CurrentUser = userinfo;
                            // The SQLite user index follows the current user's Id; if the user
                            // info deserializes to null, this line throws and the catch returns
                            // false.
                            Bidding.SQLite.DBKey.UserNameIndex = BidShenma.Common.AppGlobal.CurrentUser.Id;

                        }

                        if (datas.ContainsKey(KeyConfig.DefaultAccID))
                        {
                            string defaultaccid = datas[KeyConfig.DefaultAccID];
                            // Parsed as a long, unlike the host handle, which goes through ToInt.
                            Pro.BidShenma.Common.AppGlobal.DefaultAccID = MyConvert.ToLong(defaultaccid);
                        }
                    }
                    else
                    {
                        return false;
                    }
                }

                // True as soon as the dictionary had at least one entry, even if none of the known
                // keys were in it.
                return true;
            }
            catch (Exception ex)
            {
                // Any exception, including a JSON parse failure, is logged and reported as false.
                BidShenmaClientLog.Client.Print.Error("[HiddenDebug]:", ex);
                return false;
            }
        }

        /// <summary>
        /// Handles the ServerConnected event of the Client control.
        /// </summary>
        /// <param name="data">The data.</param>
        private static void Client_ServerConnected(string data)
        {
        }

        /// <summary>
        /// Handles the ServerDisconnected event of the Client control.
        /// </summary>
        /// <param name="data">The data.</param>
        private static void client_ServerDisconnected(string data)
        {
            // Exit code 1; the process does not keep running once the host connection is gone.
            Environment.Exit(1);
        }

        /// <summary>
        /// Called by the SDK for each request the host sends; the IpcResult returned here is the
        /// reply.
        /// </summary>
        private static IpcResult receive_Request(IpcSdkRequest reqData)
        {
            try
            {
                switch (reqData.Action)
                {
                    case EIpcSdkAction.AddAccount:
                        return IpcActions.HandleAddAccount(reqData);
                    case EIpcSdkAction.AddAgentAccount:
                        return IpcActions.HandleAddAgentAccount(reqData);
                    case EIpcSdkAction.DeleteAccount:
                        return IpcActions.HandleDeleteAccount(reqData);
                    case EIpcSdkAction.QueryStatus:
                        return IpcActions.HandleQueryStatus(reqData);
                    // The incoming UpdateOwingFee action is handled as a payment completion;
                    // SendPaymentComplete sends the same action in the other direction.
                    case EIpcSdkAction.UpdateOwingFee:
                        return IpcActions.HandlePaymentComplete(reqData);
                    case EIpcSdkAction.ShowPopup:
                        return IpcActions.HandleShowPopup(reqData);
                    case EIpcSdkAction.HidePopup:
                        return IpcActions.HandleHidePopup(reqData);
                    case EIpcSdkAction.BindingInit:
                        return IpcActions.HandleBindingInit(reqData);
                    default:

                        // Actions not listed here get DataIllegal instead of an exception.
                        return IpcResultError.System.DataIllegal;
                }
            }
            catch (Exception ex)
            {
                // A handler that throws is reported to the host as System.Error.
                BidShenmaClientLog.Client.Print.Error("[响应MusRunner]:", ex);
                return IpcResultError.System.Error;
            }
        }

        /// <summary>
        /// Sends the request.
        /// </summary>
        /// <param name="action">The action.</param>
        /// <param name="ojb">The oJB.</param>
        /// <param name="msec">The msec.</param>
        /// <returns>IpcResult.</returns>
        static internal IpcResult SendRequest(EIpcSdkAction action, object ojb, int msec = 0)
        {
            try
            {
                // Client is null when Initialize was never called or threw before creating it;
                // both that case and a dropped connection return NotStart without sending.
                if (client == null || !client.IsConnected)
                {
                    return IpcResultError.Server.NotStart;
                }
                // msec is passed straight through; every caller in this class either forwards its
                // own value or keeps the default of 0.
                return client.Request(action, ojb, msec);

            }
            catch (Exception ex)
            {
                BidShenmaClientLog.Client.Print.Error("[通知MusRunner准备启动]:", ex);
                return IpcResultError.System.Error;
            }
        }

        /// <summary>
        /// Ready for the event.
        /// </summary> 
        static internal IpcResult SendLoadComplete(Req_LoadComplete data, int msec = 0)
        {
            try
            {
                // Reports load status to the host after startup, the same action Initialize sends
                // with Result false on failure.
                return SendRequest(EIpcSdkAction.LoadComplate, data, msec);
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.Client.Print.Error("[HiddenDebug]:", ex);
                return IpcResultError.System.Error;
            }
        }

        static internal IpcResult QueryStatus(int msec = 0)
        {
            try
            {
                // Despite its name, this sends the RequestUserInfo action with no body, not
                // QueryStatus.
                return SendRequest(EIpcSdkAction.RequestUserInfo, null, msec);
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.Client.Print.Error("[HiddenDebug]:", ex);
                return IpcResultError.System.Error;
            }
        }

        static internal IpcResult ChangeAccount(Req_ChangeAccount data)
        {
            try
            {
                // Uses the default wait value of 0 since no msec argument is taken.
                return SendRequest(EIpcSdkAction.ChangeAccount, data);
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.Client.Print.Error("[HiddenDebug]:", ex);
                return IpcResultError.System.Error;
            }
        }

        static internal IpcResult SendPaymentComplete(Req_PaymentComplate data)
        {
            try
            {
                return SendRequest(EIpcSdkAction.UpdateOwingFee, data);
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.Client.Print.Error("[HiddenDebug]:", ex);
                return IpcResultError.System.Error;
            }
        }

        static internal IpcResult SendSimpleAction()
        {
            try
            {
                // UpdateAdOwing carries no body; the host's reply is returned to the caller.
                return SendRequest(EIpcSdkAction.UpdateAdOwing,null);
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.Client.Print.Error("[HiddenDebug]:", ex);
                return IpcResultError.System.Error;
            }
        }

        static internal void SendSimpleActionNoResult()
        {
            try
            {
                // Same request as SendSimpleAction, but the reply is dropped, for callers that
                // only need to notify the host.
                SendRequest(EIpcSdkAction.UpdateAdOwing, null);
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.Client.Print.Error("[HiddenDebug]:", ex);
            }
        }
    }
}
