/*
 * Connects the client to its host shell over IPC and answers requests the shell sends back.
 * Initialize registers _HandleIpcRequest with ShellHelper. It then asks the shell for a string
 * dictionary of client attach data and copies its entries into AppGlobal, the API session settings
 * and the database user index. After that, _HandleIpcRequest routes each incoming action name to a
 * RequestRouter handler.
 */
using System;
using System.Collections.Generic;
using Jwsem.ClientShell;
using Jwsem.IPC.Core.Models;
using Jwsem.IPC.Core.MyEnums;
using Jwsem.IPC.SDK;
using Jwsem.IPC.SDK.Models;
using Jwsem.IPC.SDK.Models.Soft;
using Jwsem.IPC.SDK.MyEnums;
using Jwsem.MainSDK.V2.Common;
using Jwsem.MainSDK.V2.MyModels.User;
using Jwsem.MQSDK.Model.Response;
using Pro.Bidding.SQLite;
using Pro.BidShenma.Client.Common;
using Pro.BidShenma.Common;
using Pro.Common;

namespace ShellStartup
{
    class ShellApiIpcInit
    {
        internal static bool Initialize()
        {
            try
            {
                // A false result ends initialization before any request is sent.
                var bo = ShellHelper.Initialize(_HandleIpcRequest, true);
                if (!bo)
                {
                    BidShenmaClientLog.Client.Print.Error("启动ShellHelper失败");
                    return false;
                }

                // 获取安装路径
                var r = ShellHelper.Request<Dictionary<string, string>>(EIpcSdkAction.GetClientAttach);
                // Only a Failure status tells the shell that loading did not complete; a null body
                // returns false without that notice.
                if (r.Status == EIpcStatus.Failure)
                {
                    BidShenmaClientLog.Client.Print.Error("获取安装路径失败" + MyJson.SerializeObject(r));
                    ShellHelper.Request(EIpcSdkAction.ClientLoadComplete, new Req_LoadComplete() { Result = false });
                    return false;
                }

                if (r.Body == null)
                {
                    BidShenmaClientLog.Client.Print.Error("获取默认地址为空");
                    return false;
                }
                if (r.Body != null)
                {
                    var arr = r.Body;
                    // An empty dictionary also returns false, while any single missing key is just
                    // skipped.
                    if (arr != null && arr.Count > 0)
                    {
                        if (arr.ContainsKey("appUnique"))
                        {
                            var appUnique = arr["appUnique"];
                            AppGlobal.AppUnique = appUnique;
                        }
                        if (arr.ContainsKey("handle"))
                        {
                            var ptrStr = arr["handle"];
                            // The handle arrives as text and goes through MyConvert.ToInt before
                            // becoming an IntPtr.
                            var ptr = new IntPtr(MyConvert.ToInt(ptrStr));
                            AppGlobal.HostHandle = ptr;
                        }
                        var sid = string.Empty;
                        if (arr.ContainsKey("sid"))
                        {
                            var sid0 = arr["sid"];
                            sid = sid0;
                        }
                        var tk = string.Empty;
                        if (arr.ContainsKey("tk"))
                        {
                            var tk0 = arr["tk"];
                            tk = tk0;
                        }
                        // Called whether or not the keys exist, so a missing sid or tk is passed
                        // as an empty string.
                        ApiConfigSet.SetSessionId(sid, tk);
                        if (arr.ContainsKey("userInfo"))
                        {
                            var userInfo = arr["userInfo"];
                            // The cached user's Uid becomes the database user index; if
                            // deserialization yields null, the Uid access throws and the outer
                            // catch returns false.
                            var temp = MyJson.Deserialize<MUserCache>(userInfo);
                            AppGlobal.CurrentUser = temp;
                            DBKey.UserNameIndex = AppGlobal.CurrentUser.Uid;
                        }
                        if (arr.ContainsKey("againstID"))
                        {
                            var temp1 = arr["againstID"];
                            // The againstID text is converted to a long and stored as the default
                            // account id.
                            AppGlobal.DefaultAccID = MyConvert.ToLong(temp1);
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
                BidShenmaClientLog.Client.Print.Error("ShellApi初始化异常", ex);
                return false;
            }
        }

        private static IpcResult _HandleIpcRequest(IpcSdkRequest arg)
        {
            try
            {
                // Action names are matched as exact strings, and each known one goes to its
                // RequestRouter handler.
                switch (arg.ActionName)
                {
                    case "ClientRefreshUserInfo": // 刷新用户信息
                        return RequestRouter.HandleClientRefreshUserInfo(arg);
                    case "ClientAfterSaleRedirectNotify": // 售后重定向通知
                        return RequestRouter.HandleClientAfterSaleRedirectNotify(arg);
                    case "ArgumentKeepAlive": // 代理保活通知
                        return RequestRouter.HandleArgumentKeepAlive(arg);
                    case "ArgumentSwitchAgainst": // 切Against通知
                        return RequestRouter.HandleArgumentSwitchAgainst(arg);
                    case "UnknownAction5":
                        return RequestRouter.HandleAction5(arg);
                    case "UnknownAction6":
                        return RequestRouter.HandleAction6(arg);
                    default:
                        // Unrecognised actions get DataIllegal, and a handler that throws yields
                        // the System error result instead.
                        return IpcResultError.System.DataIllegal;
                }
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.Client.Print.Error("ShellApi接收处理异常", ex);
                return IpcResultError.System.Error;
            }
        }

    }
}
