/*
 * Starts the IPC client that links this process to its host and loads the host's start parameters
 * into global state. StartClient must run first: it initializes ShellManager, wires the connect,
 * disconnect, account, payment and session handlers, connects, then requests the start parameters.
 * It returns false on the first failed step, on a missing or empty parameter set, or on any
 * exception, which is logged. Losing the connection later makes OnDisconnected ask ShellManager to
 * exit the process.
 */
using System;
using IpcAccountSync;
using Jw.Control.IPC;
using Jw.Control.Shell;
using Jwsem.MainSDK.V2.Common;
using Jwsem.MainSDK.V2.MyModels.User;
using Pro.BidShenma.Client.Common;
using Pro.Bidding.SQLite;
using Pro.Common;

namespace Startup.Ipc
{
    class IpcBootstrap
    {
        #region IPC
        /// <summary>
        /// 初始化IPC
        /// </summary>
        /// <returns></returns>
        internal static bool StartClient()
        {
            try
            {
                bool flag = ShellManager.Init(true);
                if (!flag)
                {
                    BidShenmaClientLog.Client.Print.Error("ShellManager 初始化失败");
                    return false;
                }
                // Handlers are assigned before IpcClient.Init so they are in place as soon as the
                // client connects.
                IpcClient.ConnectedEvent = OnConnected;
                IpcClient.DisconnectedEvent = OnDisconnected;
                IpcClient.RecvEvent.Acc.AddAcc = AccountIpcHandlers.HandleAddAccount;
                IpcClient.RecvEvent.Acc.AddAgent = AccountIpcHandlers.HandleAddAgent;
                IpcClient.RecvEvent.Acc.DeleteAcc = AccountIpcHandlers.HandleDeleteAccount;
                IpcClient.RecvEvent.Acc.AccIsUsing = AccountIpcHandlers.QueryAccountInUse;
                IpcClient.RecvEvent.Soft.PayComplete = SoftIpcHandlers.HandlePayComplete;
                IpcClient.RecvEvent.Soft.UpdateSession = SoftIpcHandlers.HandleUpdateSession;
                flag = IpcClient.Init(ErrorStrings.StringTable.Get(23064), true, true, 300000);
                if (!flag)
                {
                    BidShenmaClientLog.Client.Print.Error("IpcClient.Init 失败");
                    return false;
                }
                // The start parameters arrive as a key/value map whose keys are looked up in the
                // string table.
                Jw.Control.IPC.IpcResult<Jw.Control.IPC.ResGetStartParam> mb = IpcClient.Request.Soft.GetStartParam();
                // Only a Fail status tells the host that loading failed before returning; a
                // missing body returns false without that notice.
                if (mb.Status == Jw.Control.IPC.EIpcStatus.Fail)
                {
                    BidShenmaClientLog.Client.Print.Error("IPC.IpcClient.Request.Soft.GetStartParam()获取启动参数错误" + mb.Status);
                    // 退出软件
                    IpcClient.Request.Soft.AppLoadComplete(new Jw.Control.IPC.ReqAppLoadComplete() { Result = false });
                    return false;
                }
                if (mb.Body == null)
                {
                    BidShenmaClientLog.Client.Print.Error("IPC.IpcClient.Request.Soft.GetStartParam()获取启动参数错误");
                    return false;
                }
                // Each known key is optional and is read only when present.
                if (mb.Body != null && mb.Body.Param != null && mb.Body.Param.Count > 0)
                {
                    if (mb.Body.Param.ContainsKey(ErrorStrings.StringTable.Get(23332)))
                    {
                        string appUnique = mb.Body.Param[ErrorStrings.StringTable.Get(23332)];
                        Pro.BidShenma.Common.AppGlobal.AppUnique = appUnique;  // 程序运行唯一标识，标识该软件运行
                    }
                    if (mb.Body.Param.ContainsKey(ErrorStrings.StringTable.Get(23354)))
                    {
                        string hostHandle = mb.Body.Param[ErrorStrings.StringTable.Get(23354)];
                        // The handle text is parsed as an int and wrapped in an IntPtr.
                        Pro.BidShenma.Common.AppGlobal.HostHandle = new IntPtr(MyConvert.ToInt(hostHandle));    // 宿主程序句柄，可以理解为 父窗口句柄
                    }
                    string uid = string.Empty;
                    if (mb.Body.Param.ContainsKey(ErrorStrings.StringTable.Get(23378)))
                    {
                        string uidStr = mb.Body.Param[ErrorStrings.StringTable.Get(23378)];
                        uid = uidStr;
                    }
                    string token = string.Empty;
                    if (mb.Body.Param.ContainsKey(ErrorStrings.StringTable.Get(23400)))
                    {
                        string tokenStr = mb.Body.Param[ErrorStrings.StringTable.Get(23400)];
                        token = tokenStr;
                    }

                    // Called even when the uid or token key is absent, in which case an empty
                    // string is passed for it.
                    ApiConfigSet.SetSessionId(uid, token);
                    if (mb.Body.Param.ContainsKey(ErrorStrings.StringTable.Get(23426)))
                    {
                         string userJson = mb.Body.Param[ErrorStrings.StringTable.Get(23426)];
                        // The deserialized user becomes the current user, and its Uid becomes the
                        // local database user index.
                        MUserCache muc = MyJson.Deserialize<MUserCache>(userJson);
                        Pro.BidShenma.Common.AppGlobal.CurrentUser = muc;
                        DBKey.UserNameIndex = Pro.BidShenma.Common.AppGlobal.CurrentUser.Uid;
                    }
                    if (mb.Body.Param.ContainsKey(ErrorStrings.StringTable.Get(23438)))
                    {
                        string defaultAccId = mb.Body.Param[ErrorStrings.StringTable.Get(23438)];
                        Pro.BidShenma.Common.AppGlobal.DefaultAccID = MyConvert.ToLong(defaultAccId);
                    }
                }
                else
                {
                    // An absent or empty parameter map counts as failure.
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.Client.Print.Error(ErrorStrings.StringTable.Get(23466), ex);
                return false;
            }
        }

        /// <summary>
        /// 短连接断开
        /// </summary>
        private static void OnDisconnected()
        {
            try
            {
                // Exit is requested with the IPC exit code; a failure here is only logged.
                ShellManager.ToExit(ExitCode.IPC, "");
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.Client.Print.Error(ErrorStrings.StringTable.Get(23498), ex);
            }
        }

        /// <summary>
        /// 监听IPC连接事件
        /// </summary>
        private static void OnConnected()
        {
            try
            {

            }
            catch (Exception ex)
            {
                BidShenmaClientLog.Client.Print.Error(ErrorStrings.StringTable.Get(23536), ex);
            }
        }
        #endregion
    }
}
