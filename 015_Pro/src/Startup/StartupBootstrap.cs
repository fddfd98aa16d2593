/*
 * Starts the client by initializing the shell manager, wiring the IPC event handlers and opening
 * the IPC channel. It then reads the start parameters sent by the host to fill AppGlobal, the
 * access token and the cached user data. Start returns false at the first failed step, on a failed
 * or empty parameter reply, or on any exception, which it logs. It returns true only after the
 * parameter dictionary has been processed. OnIpcDisconnected is registered as the disconnect
 * handler and ends the shell with the IpcDisconnect exit code.
 */
using Jw.Control.IPC;
using Jw.Control.Shell;
using Jw.SDK.Xiaolu.V4;
using Pro.Bidding.SQLite;
using Jwsem.MainSDK.V2;
using Jwsem.MainSDK.V2.Common;
using Pro.BidShenma.Client.Common;
using Pro.Common;
using System;
using System.Runtime.CompilerServices;
using Jwsem.MainSDK.V2.MyModels.User;
using Pro.BidShenma.Common;
using Jw.Login.V4;
using System.Collections.Generic;

namespace Startup
{
    class StartupBootstrap
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool Start()
        {
            try
            {
                bool result = ShellManager.Init(true);
                if (!result)
                {
                    BidShenmaClientLog.Client.Print.Error("init shell manager fail!");
                    return false;
                }

                //初始化IPC异步回掉
                IpcClient.ConnectedEvent = OnIpcConnected;
                IpcClient.DisconnectedEvent = OnIpcDisconnected;

                //初始化账号信息
                IpcClient.RecvEvent.Acc.AddAcc = Ipc.AccountRequests.AddAccount;
                IpcClient.RecvEvent.Acc.AddAgent = Ipc.AccountRequests.AddAgent;
                IpcClient.RecvEvent.Acc.DeleteAcc = Ipc.AccountRequests.DeleteAccounts;
                IpcClient.RecvEvent.Acc.AccIsUsing = Ipc.AccountRequests.CheckAccountUsing;

                //初始化软件事件
                IpcClient.RecvEvent.Soft.PayComplete = Session.PaymentSessionRequests.HandlePayComplete;
                IpcClient.RecvEvent.Soft.UpdateSession = Session.PaymentSessionRequests.UpdateSession;

                string channelName = "BidShenma";
                // Runs after every handler above is assigned, so events received once the channel
                // is open already have a handler in place.
                result = IpcClient.Init(channelName, true, true, 300000);
                if (!result)
                {
                    BidShenmaClientLog.Client.Print.Error($"init ipc client fail!");
                    return false;
                }

                var r1 = IpcClient.Request.Soft.GetStartParam(0);
                // A failed request is reported back to the host through AppLoadComplete with
                // Result false before returning.
                if (r1.Status == EIpcStatus.Fail)
                {
                    BidShenmaClientLog.Client.Print.Error($"获取IPC传入参数失败了：{r1.Status}");
                    IpcClient.Request.Soft.AppLoadComplete(new ReqAppLoadComplete { Result = false });
                    return false;
                }
                if (r1.Body == null)
                {
                    BidShenmaClientLog.Client.Print.Error($"获取IPC传入参数失败了：r1.BackModel.Body is null");
                    return false;
                }

                if (r1.Body != null)
                {
                    Dictionary<string, string> d = r1.Body.Param;
                    if (d != null && d.Count > 0)
                    {
                        // Each key is optional, and a missing key leaves the matching AppGlobal
                        // value untouched.
                        if (d.ContainsKey("ipcUnique"))
                        {
                            string ipcU = d["ipcUnique"];
                            AppGlobal.AppUnique = ipcU;
                        }

                        if (d.ContainsKey("mianHwnd"))
                        {
                            string m = d["mianHwnd"];
                            // The handle arrives as text and is converted to an integer before
                            // being wrapped in an IntPtr.
                            AppGlobal.HostHandle = new IntPtr(MyConvert.ToInt(m));
                        }

                        // A missing accessToken key leaves an empty string, which is still passed
                        // to both SetAccessToken calls.
                        string at = string.Empty;
                        if (d.ContainsKey("accessToken"))
                        {
                            string atStr = d["accessToken"];
                            at = atStr;
                        }

                        ApiConfigSet.SetAccessToken(at, true);
                        XiaoluConfig.SetAccessToken(at);
                        // These loads run only after the token has been handed to both
                        // configurations. Their results are read back through User.CurrentUser and
                        // the Organization properties further down.
                        User.GetUser();
                        Organization.GetCurrentOrganization();
                        Organization.GetOrganizations();

                        var r2 = IpcClient.Request.Soft.GetLoginInfo(0);
                        // r2.Body may be null, and the null-conditional reads then leave all three
                        // fields null. Mobile and LoginName both take the same Name value.
                        Login.LocalUserCache = new MUserInfo
                        {
                            Mobile = r2.Body?.Name,
                            LoginName = r2.Body?.Name,
                            LoginPwd = r2.Body?.Pwd
                        };

                        // AppGlobal.CurrentUser and DBKey.UserNameIndex are set only when this key
                        // is present.
                        if (d.ContainsKey("baiDuBceV3Name"))
                        {
                            string t = d["baiDuBceV3Name"];
                            // Starts as an empty cache so the organization steps below still have
                            // an object when User.CurrentUser is null.
                            MUserCache ex = new MUserCache();
                            if (User.CurrentUser != null)
                            {
                                // Role follows OrgId: for example, OrgId 12 gives Agent and OrgId
                                // 0 gives User.
                                ex = new MUserCache
                                {
                                    Uid = User.CurrentUser.UserId,
                                    UMid = User.CurrentUser.UmId,
                                    Gid = User.CurrentUser.OrgId,
                                    UName = User.CurrentUser.UserName,
                                    AgName = User.CurrentUser.OrgName,
                                    Role = User.CurrentUser.OrgId > 0 ? UserRole.Agent : UserRole.User,
                                    Mobile = Login.Mobile
                                };
                            }
                            if (Organization.CurrentOrgaization != null)
                            {
                                // The current organization's name replaces the OrgName copied from
                                // the user.
                                ex.AgName = Organization.CurrentOrgaization.Name;
                            }
                            if (Organization.Organizations != null && Organization.Organizations.Count > 0)
                            {
                                // Adds one item per organization, with Agid and Gid both taking
                                // OrgId. Status is cast by numeric value to EGroupVStatus, so the
                                // two enums must keep matching numbers.
                                ex.Users = new List<MUserCacheItem>();
                                foreach (var ag in Organization.Organizations)
                                {
                                    ex.Users.Add(new MUserCacheItem
                                    {
                                        Agid = ag.OrgId,
                                        AgName = ag.Name,
                                        Gid = ag.OrgId,
                                        Role = ag.OrgId > 0 ? UserRole.Agent : UserRole.User,
                                        VStatus = (Jwsem.MainSDK.V2.MyEnums.EGroupVStatus)ag.Status
                                    });
                                }
                            }
                            AppGlobal.CurrentUser = ex;
                            // If User.CurrentUser was null, Uid still holds its default value
                            // here.
                            DBKey.UserNameIndex = AppGlobal.CurrentUser.Uid;
                        }
                        if (d.ContainsKey("defaultAccID"))
                        {
                            string defaultAccId = d["defaultAccID"];
                            AppGlobal.DefaultAccID = MyConvert.ToLong(defaultAccId);
                        }
                    }
                    else
                    {
                        // A null or empty parameter dictionary fails startup before any AppGlobal
                        // value or token is set.
                        return false;
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                // Any exception, including one from the IPC requests or the conversions, ends
                // startup with false after it is logged.
                BidShenmaClientLog.Client.Print.Error($"校验登陆信息异常", ex);
                return false;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void OnIpcDisconnected()
        {
            try
            {
                // Losing the IPC connection ends the client, and the exit reason is passed as an
                // empty string.
                ShellManager.ToExit(ExitCode.IpcDisconnect, "");
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.Client.Print.Error($"BcfKRl4G5irrtuVGdG.kOVfyotKZj", ex);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void OnIpcConnected()
        {
            try
            {
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.Client.Print.Error($"BcfKRl4G5irrtuVGdG.fNdfp9doF0", ex);
            }
        }
    }
}
