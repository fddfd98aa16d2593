/*
 * Starts the client against its host process. It initialises the shell manager, wires the IPC
 * callbacks and connects the IPC client, then asks the host for start parameters. From those
 * parameters it sets AppGlobal values, the SDK access token, the login cache and the database user
 * index. Initialize returns true only if it reaches its end; each failing step returns false, and
 * any exception is logged and also turns into false. Once connected, a dropped IPC link makes the
 * client request its own exit.
 */
using System;
using Pro.BidQH360.Client.Common;
using Pro.Common;

namespace Startup
{
    internal class ShellBootstrap
    {
        internal static bool Initialize()
        {
            try
            {
                var ret = Jw.Control.Shell.ShellManager.Init(true);
                if (!ret)
                {
                    BidQH360ClientLog.Client.Print.Error("ShellManager.Init failed!");
                    return false;
                }
                // Callbacks are assigned before IpcClient.Init, so they are in place when the
                // connection it opens starts delivering connect events and account or session
                // requests.
                Jw.Control.IPC.IpcClient.ConnectedEvent = () => Ipc_Connected();
                Jw.Control.IPC.IpcClient.DisconnectedEvent = () => Ipc_Disconnected();
                Jw.Control.IPC.IpcClient.RecvEvent.Acc.AddAcc = (h, req) => AccountIpc.AccountIpcHandlers.HandleAddAcc(h, req);
                Jw.Control.IPC.IpcClient.RecvEvent.Acc.AddAgent = (h, req) => AccountIpc.AccountIpcHandlers.HandleAddAgent(h, req);
                Jw.Control.IPC.IpcClient.RecvEvent.Acc.DeleteAcc = (h, req) => AccountIpc.AccountIpcHandlers.HandleDeleteAcc(h, req);
                Jw.Control.IPC.IpcClient.RecvEvent.Acc.AccIsUsing = (h, req) => AccountIpc.AccountIpcHandlers.HandleAccIsUsing(h, req);
                Jw.Control.IPC.IpcClient.RecvEvent.Soft.PayComplete = (h, req) => SessionIpc.SessionIpcHandlers.HandlePayComplete(h, req);
                Jw.Control.IPC.IpcClient.RecvEvent.Soft.UpdateSession = (h, req) => SessionIpc.SessionIpcHandlers.HandleUpdateSession(h, req);
                ret = Jw.Control.IPC.IpcClient.Init("<ipc-unique-id>", true, true, 300000);
                if (!ret)
                {
                    BidQH360ClientLog.Client.Print.Error("Jw.Control.IPC.IpcServer.Init failed!");
                    return false;
                }
                // Blocks for the host's start parameters. A Failed status also tells the host that
                // loading did not complete (Result false) before returning.
                var response = Jw.Control.IPC.IpcClient.Request.Soft.GetStartParam();
                if (response.Status == Jw.Control.IPC.EIpcStatus.Failed)
                {
                    BidQH360ClientLog.Client.Print.Error("IpcClient.Request.Soft.GetStartParam _ _ " + MyJson.SerializeObject(response));
                    Jw.Control.IPC.IpcClient.Request.Soft.AppLoadComplete(new Jw.Control.IPC.ReqAppLoadComplete() { Result = false, });
                    return false;
                }
                else if (response.Body == null)
                {
                    BidQH360ClientLog.Client.Print.Error("IpcClient.Request.Soft.GetStartParam _ _ response.Body is null!");
                    return false;
                }
                if (response.Body != null)
                {
                    var _param = response.Body.Param;
                    // A null or empty Param dictionary makes Initialize return false through the
                    // else branch below. Each key inside it is optional, and AppGlobal is only
                    // written for keys that are present.
                    if (_param != null && _param.Count > 0)
                    {
                        if (_param.ContainsKey("AppUnique"))
                        {
                            var _appUnique = _param["AppUnique"].ToString();
                            Pro.BidQH360.Common.AppGlobal.AppUnique = _appUnique;
                        }
                        if (_param.ContainsKey("HostHandle"))
                        {
                            var _hostHandle = _param["HostHandle"].ToString();
                            // The handle arrives as text and is turned into an IntPtr through the
                            // ToInt extension.
                            Pro.BidQH360.Common.AppGlobal.HostHandle = new IntPtr(_hostHandle.ToInt());
                        }
                        // The token stays empty when AccessToken is absent, and is still passed to
                        // both SDK configurations before the user and organization lookups below.
                        var _accessToken = string.Empty;
                        if (_param.ContainsKey("AccessToken"))
                        {
                            var _val = _param["AccessToken"].ToString();
                            _accessToken = _val;
                        }
                        Jwsem.MainSDK.V2.Common.ApiConfigSet.SetAccessToken(_accessToken, true);
                        Jw.SDK.Xiaolu.V4.XiaoluConfig.SetAccessToken(_accessToken);
                        // These lookups run before the UserInfo block, which reads
                        // User.CurrentUser and the Organization properties.
                        Jw.SDK.Xiaolu.V4.User.GetUser();
                        Jw.SDK.Xiaolu.V4.Organization.GetCurrentOrganization();
                        Jw.SDK.Xiaolu.V4.Organization.GetOrganizations();
                        var login_info = Jw.Control.IPC.IpcClient.Request.Soft.GetLoginInfo();
                        // Name and password come from a second host request; the ?. operators
                        // leave the fields null when that reply has no body.
                        Jw.Login.V4.Login.LocalUserCache = new Jw.Login.V4.MUserInfo() { Mobile = login_info.Body?.Name, LoginName = login_info.Body?.Name, LoginPwd = login_info.Body?.Pwd };
                        // When the host sends UserInfo, the cache is filled from the SDK's current
                        // user and organizations, each part only where that SDK value is not null.
                        if (_param.ContainsKey("UserInfo"))
                        {
                            var _val = _param["UserInfo"].ToString();
                            var info = new Jwsem.MainSDK.V2.MyModels.User.MUserCache();
                            if (Jw.SDK.Xiaolu.V4.User.CurrentUser != null)
                            {
                                info.Uid = Jw.SDK.Xiaolu.V4.User.CurrentUser.UserId;
                                info.UMid = Jw.SDK.Xiaolu.V4.User.CurrentUser.UmId;
                                info.Gid = Jw.SDK.Xiaolu.V4.User.CurrentUser.OrgId;
                                info.UName = Jw.SDK.Xiaolu.V4.User.CurrentUser.UserName;
                                info.AgName = Jw.SDK.Xiaolu.V4.User.CurrentUser.OrgName;
                                // An OrgId above 0 gives Vendor and anything else gives Business;
                                // for example, OrgId 12 gives Vendor and OrgId 0 gives Business.
                                info.Role = Jw.SDK.Xiaolu.V4.User.CurrentUser.OrgId > 0 ? Jwsem.MainSDK.V2.UserRole.Vendor : Jwsem.MainSDK.V2.UserRole.Business;
                                info.Mobile = Jw.Login.V4.Login.Mobile;
                            }
                            if (Jw.SDK.Xiaolu.V4.Organization.CurrentOrgaization != null)
                            {
                                // The current organization's name replaces the OrgName copied from
                                // the user.
                                info.AgName = Jw.SDK.Xiaolu.V4.Organization.CurrentOrgaization.Name;
                            }
                            if (Jw.SDK.Xiaolu.V4.Organization.Organizations != null && Jw.SDK.Xiaolu.V4.Organization.Organizations.Count > 0)
                            {
                                info.Users = new System.Collections.Generic.List<Jwsem.MainSDK.V2.MyModels.User.MUserCacheItem>();
                                foreach (var item in Jw.SDK.Xiaolu.V4.Organization.Organizations)
                                {
                                    // Each organization becomes an item whose Agid and Gid are
                                    // both its OrgId, with the numeric Status cast to
                                    // EGroupVStatus.
                                    info.Users.Add(new Jwsem.MainSDK.V2.MyModels.User.MUserCacheItem()
                                    {
                                        Agid = item.OrgId,
                                        AgName = item.Name,
                                        Gid = item.OrgId,
                                        Role = item.OrgId > 0 ? Jwsem.MainSDK.V2.UserRole.Vendor : Jwsem.MainSDK.V2.UserRole.Business,
                                        VStatus = (Jwsem.MainSDK.V2.MyEnums.EGroupVStatus)item.Status
                                    });
                                }
                            }
                            Pro.BidQH360.Common.AppGlobal.CurrentUser = info;
                            // The database user index follows the new cache's Uid, which is left
                            // as a new MUserCache holds it when CurrentUser was null.
                            Pro.Bidding.SQLite.DBKey.UserNameIndex = Pro.BidQH360.Common.AppGlobal.CurrentUser.Uid;
                        }
                        if (_param.ContainsKey("DefaultAccID"))
                        {
                            var _accId = _param["DefaultAccID"].ToString();
                            // The account id arrives as text and is converted through the ToLong
                            // extension.
                            Pro.BidQH360.Common.AppGlobal.DefaultAccID = _accId.ToLong();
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
                BidQH360ClientLog.Client.Print.Error("Load Error!", ex);
                return false;
            }
        }

        private static void Ipc_Disconnected()
        {
            try
            {
                // Losing the IPC link asks the shell manager to exit with code ExitCode.Base + 3;
                // failures of that call are only logged.
                Jw.Control.Shell.ShellManager.ToExit(Jw.Control.Shell.ExitCode.Base + 3, "");
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.Client.Print.Error("Ipc_Disconnected", ex);
            }
        }

        private static void Ipc_Connected()
        {
            try
            {
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.Client.Print.Error("Ipc_Connected", ex);
            }
        }
    }
}
