/*
 * Serves as the client-side endpoint for IPC messages exchanged with a shell. Inbound handlers
 * take an IpcSdkRequest whose Data is JSON, deserialize it with MyJson, check it, and then act on
 * AppGlobal account state or ApiConfigSet session settings before answering with an IpcResult.
 * Outbound helpers send product, load, token and session actions through ShellHelper.Request or
 * RequestNoWait. Requests aimed at another platform or product are answered Success without
 * changing anything. Each method catches its own exceptions and logs them through ClientLog;
 * methods that return a result then return an error result, and void methods simply return.
 */
using System;
namespace IpcHandlers {
    using IpcResult = Jwsem.IPC.Core.Models.IpcResult;
    using ClientLog = Pro.BidQH360.Client.Common.BidQH360ClientLog;
    using IpcResultError = Jwsem.IPC.Core.Models.IpcResultError;
    /// <summary>
    /// Has only static methods and no fields, so any state the handlers share lives in AppGlobal or
    /// ApiConfigSet.
    /// </summary>
    internal class IpcRequestHandlers {
        /// <summary>
        /// Handles an add-account notice: it validates Data, ignores accounts that are not on
        /// baidu, reloads the account list, and tells the UI when this is the first account.
        /// Returns DataIsNull for null or empty Data, and DataIllegal when the JSON deserializes to
        /// null.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static IpcResult HandleAddAccount(Jwsem.IPC.SDK.Models.IpcSdkRequest a) {
            try {
                if (string.IsNullOrEmpty(a.Data)) {
                    return IpcResultError.System.DataIsNull;
                }
                Jwsem.IPC.SDK.Models.Account.Req_AddAccount A = Pro.Common.MyJson.Deserialize<Jwsem.IPC.SDK.Models.Account.Req_AddAccount>(a.Data);
                if (A == null) {
                    return IpcResultError.System.DataIllegal;
                }
                // A.Account is read without a null check; if it is null, the resulting exception
                // is caught below and Error is returned.
                if (A.Account.Plat != Jw.Common.EPlatform.baidu) {
                    return new Jwsem.IPC.Core.Models.IpcResult() {
                        Status = Jwsem.IPC.Core.MyEnums.EIpcStatus.Success
                    };
                }
                // first must be read before FreshAccountList runs, because the refresh can fill
                // the account collections and would hide the change from empty to non-empty.
                // Example: CurrentAccounts.Count is 0 and the refresh leaves one entry in
                // UserAccounts, so the UI handler receives that entry with IsFirstAdd true.
                bool first = Pro.BidQH360.Common.AppGlobal.CurrentAccounts.Count == 0;
                Pro.BidQH360.Common.AppGlobal.FreshAccountList();
                // The UI callback runs only when a handler is registered, the list was empty
                // before the refresh, and UserAccounts now has an entry; the Count > 0 test keeps
                // the index 0 read below in range.
                if (Pro.BidQH360.Common.AppGlobal.AccountAddUIHandler != null && first && Pro.BidQH360.Common.AppGlobal.UserAccounts.Count > 0) {
                    // IsFirstAdd is always true here because first is part of the guard; the
                    // account is looked up by the Aid of the first user account.
                    Pro.BidQH360.AccountManager.AccountEventArgs e = new Pro.BidQH360.AccountManager.AccountEventArgs() {
                        Account = Pro.BidQH360.Common.AppGlobal.GetCurrentAccount(Pro.BidQH360.Common.AppGlobal.UserAccounts[0].Aid),
                        IsFirstAdd = first,
                        IsShowDownLoadTip = false
                    };
                    Pro.BidQH360.Common.AppGlobal.AccountAddUIHandler(e);
                }
                return new Jwsem.IPC.Core.Models.IpcResult() {
                    Status = Jwsem.IPC.Core.MyEnums.EIpcStatus.Success
                };
            } catch (Exception Ex) {
                ClientLog.Client.Print.Error(QtGFSeagx8UuPKoM1s.gEpIi2CAarLO9sBfaL.erajzXmDwI(21186), Ex);
                return IpcResultError.System.Error;
            }
        }
        /// <summary>
        /// Follows the same flow as HandleAddAccount, except that the platform is read directly
        /// from A.Platform rather than from a nested Account object.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static IpcResult HandleAddAgentAccount(Jwsem.IPC.SDK.Models.IpcSdkRequest a) {
            try {
                if (string.IsNullOrEmpty(a.Data)) {
                    return IpcResultError.System.DataIsNull;
                }
                Jwsem.IPC.SDK.Models.Account.Req_AddAgentAccount A = Pro.Common.MyJson.Deserialize<Jwsem.IPC.SDK.Models.Account.Req_AddAgentAccount>(a.Data);
                if (A == null) {
                    return IpcResultError.System.DataIllegal;
                }
                if (A.Platform != Jw.Common.EPlatform.baidu) {
                    return new Jwsem.IPC.Core.Models.IpcResult() {
                        Status = Jwsem.IPC.Core.MyEnums.EIpcStatus.Success
                    };
                }
                bool first = Pro.BidQH360.Common.AppGlobal.CurrentAccounts.Count == 0;
                Pro.BidQH360.Common.AppGlobal.FreshAccountList();
                if (Pro.BidQH360.Common.AppGlobal.AccountAddUIHandler != null && first && Pro.BidQH360.Common.AppGlobal.UserAccounts.Count > 0) {
                    Pro.BidQH360.AccountManager.AccountEventArgs e = new Pro.BidQH360.AccountManager.AccountEventArgs() {
                        Account = Pro.BidQH360.Common.AppGlobal.GetCurrentAccount(Pro.BidQH360.Common.AppGlobal.UserAccounts[0].Aid),
                        IsFirstAdd = first,
                        IsShowDownLoadTip = false
                    };
                    Pro.BidQH360.Common.AppGlobal.AccountAddUIHandler(e);
                }
                return new Jwsem.IPC.Core.Models.IpcResult() {
                    Status = Jwsem.IPC.Core.MyEnums.EIpcStatus.Success
                };
            } catch (Exception Ex) {
                ClientLog.Client.Print.Error(QtGFSeagx8UuPKoM1s.gEpIi2CAarLO9sBfaL.erajzXmDwI(21210), Ex);
                return IpcResultError.System.Error;
            }
        }
        /// <summary>
        /// Removes the accounts whose ids are listed in the request, through
        /// AppGlobal.DeleteAccount.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static IpcResult HandleDeleteAccounts(Jwsem.IPC.SDK.Models.IpcSdkRequest a) {
            try {
                if (string.IsNullOrEmpty(a.Data)) {
                    return IpcResultError.System.DataIsNull;
                }
                Jwsem.IPC.SDK.Models.Account.Req_DeleteAccount A = Pro.Common.MyJson.Deserialize<Jwsem.IPC.SDK.Models.Account.Req_DeleteAccount>(a.Data);
                if (A == null) {
                    return IpcResultError.System.DataIllegal;
                }
                // Returns Success without deleting when the platform is not baidu, when AccIds is
                // null, or when AccIds is empty; the || short-circuits, so Count is read only when
                // AccIds is non-null. Example: baidu with an empty AccIds gives !(true) || true,
                // so nothing is deleted.
                if (!(A.Platform == Jw.Common.EPlatform.baidu && A.AccIds != null) || A.AccIds.Count == 0) {
                    return new Jwsem.IPC.Core.Models.IpcResult() {
                        Status = Jwsem.IPC.Core.MyEnums.EIpcStatus.Success
                    };
                }
                Pro.BidQH360.Common.AppGlobal.DeleteAccount(A.AccIds);
                return new Jwsem.IPC.Core.Models.IpcResult() {
                    Status = Jwsem.IPC.Core.MyEnums.EIpcStatus.Success
                };
            } catch (Exception Ex) {
                ClientLog.Client.Print.Error(QtGFSeagx8UuPKoM1s.gEpIi2CAarLO9sBfaL.erajzXmDwI(21244), Ex);
                return IpcResultError.System.Error;
            }
        }
        /// <summary>
        /// Replies Success to any request without reading its Data.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static IpcResult HandleAcknowledge(Jwsem.IPC.SDK.Models.IpcSdkRequest a) {
            try {
                return new Jwsem.IPC.Core.Models.IpcResult() {
                    Status = Jwsem.IPC.Core.MyEnums.EIpcStatus.Success
                };
            } catch (Exception Ex) {
                ClientLog.Client.Print.Error(QtGFSeagx8UuPKoM1s.gEpIi2CAarLO9sBfaL.erajzXmDwI(21274), Ex);
                return IpcResultError.System.Error;
            }
        }
        /// <summary>
        /// Validates Data and deserializes Req_PaymentComplete; after that, both the BidQH360 path
        /// and the other-product path return Success, so the reply differs only for empty or
        /// illegal Data or an exception.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static IpcResult HandlePaymentComplete(Jwsem.IPC.SDK.Models.IpcSdkRequest a) {
            try {
                if (string.IsNullOrEmpty(a.Data)) {
                    return IpcResultError.System.DataIsNull;
                }
                Jwsem.IPC.SDK.Models.Soft.Req_PaymentComplete A = Pro.Common.MyJson.Deserialize<Jwsem.IPC.SDK.Models.Soft.Req_PaymentComplete>(a.Data);
                if (A == null) {
                    return IpcResultError.System.DataIllegal;
                }
                if (!(A.ProductID == Jw.Common.EProduct.BidQH360)) {
                    return new Jwsem.IPC.Core.Models.IpcResult() {
                        Status = Jwsem.IPC.Core.MyEnums.EIpcStatus.Success
                    };
                }
                return new Jwsem.IPC.Core.Models.IpcResult() {
                    Status = Jwsem.IPC.Core.MyEnums.EIpcStatus.Success
                };
            } catch (Exception Ex) {
                ClientLog.Client.Print.Error(QtGFSeagx8UuPKoM1s.gEpIi2CAarLO9sBfaL.erajzXmDwI(21306), Ex);
                return IpcResultError.System.Error;
            }
        }
        /// <summary>
        /// Sends a load-complete message to the shell with TransLoadComplete and returns the
        /// shell's reply; b is passed through unchanged and defaults to 0.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static IpcResult NotifyLoadComplete(Jwsem.IPC.SDK.Models.Soft.Req_LoadComplete a, int b = 0) {
            try {
                return Jwsem.ClientShell.ShellHelper.Request(Jwsem.IPC.SDK.MyEnums.EIpcSdkAction.TransLoadComplete, a, b);
            } catch (Exception Ex) {
                ClientLog.Client.Print.Error(QtGFSeagx8UuPKoM1s.gEpIi2CAarLO9sBfaL.erajzXmDwI(21340), Ex);
                return IpcResultError.System.Error;
            }
        }
        /// <summary>
        /// Replies with the main window's Win32 handle, written as a decimal string in Body.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static IpcResult GetMainWindowHandle(Jwsem.IPC.SDK.Models.IpcSdkRequest a) {
            try {
                // Starts at IntPtr.Zero, so Body is "0" when MainForm is null or the delegate does
                // not run.
                IntPtr handle = IntPtr.Zero;
                // WPF objects belong to the thread that created them, so the handle is read inside
                // a delegate passed to InvokeHelper.Invoke together with MainForm, a log string
                // and 2000.
                Pro.BidQH360.Client.Common.InvokeHelper.Invoke(Pro.BidQH360.Client.BidKeyword.SetMainManager.MainForm, () => {
                    // MainForm is read again when the delegate runs; a null form leaves handle at
                    // zero, and WindowInteropHelper.Handle is also zero if the window has no
                    // native source yet.
                    if (Pro.BidQH360.Client.BidKeyword.SetMainManager.MainForm != null)
                        handle = new System.Windows.Interop.WindowInteropHelper(Pro.BidQH360.Client.BidKeyword.SetMainManager.MainForm).Handle;
                }
                , QtGFSeagx8UuPKoM1s.gEpIi2CAarLO9sBfaL.erajzXmDwI(21368), 2000);
                return new Jwsem.IPC.Core.Models.IpcResult() {
                    Status = Jwsem.IPC.Core.MyEnums.EIpcStatus.Success,
                    Body = handle.ToString()
                };
            } catch (Exception Ex) {
                ClientLog.Client.Print.Error(QtGFSeagx8UuPKoM1s.gEpIi2CAarLO9sBfaL.erajzXmDwI(21368), Ex);
                return IpcResultError.System.Error;
            }
        }
        /// <summary>
        /// Sends UpdateSoft with the BidQH360 product id cast to int; nothing is returned, so
        /// callers see no outcome, and any exception thrown by the call is logged and swallowed.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SendProductNoticeAction20() {
            try {
                Jwsem.ClientShell.ShellHelper.RequestNoWait(Jwsem.IPC.SDK.MyEnums.EIpcSdkAction.UpdateSoft, (int)Jw.Common.EProduct.BidQH360);
            } catch (Exception Ex) {
                ClientLog.Client.Print.Error(QtGFSeagx8UuPKoM1s.gEpIi2CAarLO9sBfaL.erajzXmDwI(21390), Ex);
            }
        }
        /// <summary>
        /// Same pattern as the UpdateSoft sender, using ShareSoft_NT.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SendProductNoticeAction21() {
            try {
                Jwsem.ClientShell.ShellHelper.RequestNoWait(Jwsem.IPC.SDK.MyEnums.EIpcSdkAction.ShareSoft_NT, (int)Jw.Common.EProduct.BidQH360);
            } catch (Exception Ex) {
                ClientLog.Client.Print.Error(QtGFSeagx8UuPKoM1s.gEpIi2CAarLO9sBfaL.erajzXmDwI(21414), Ex);
            }
        }
        /// <summary>
        /// Unlike the notice senders, this calls Request with LoadSoft and returns the shell's
        /// IpcResult to the caller, with 0 as the third argument.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static IpcResult RequestProductStatusAction22() {
            try {
                return Jwsem.ClientShell.ShellHelper.Request(Jwsem.IPC.SDK.MyEnums.EIpcSdkAction.LoadSoft, (int)Jw.Common.EProduct.BidQH360, 0);
            } catch (Exception Ex) {
                ClientLog.Client.Print.Error(QtGFSeagx8UuPKoM1s.gEpIi2CAarLO9sBfaL.erajzXmDwI(21444), Ex);
                return IpcResultError.System.Error;
            }
        }
        /// <summary>
        /// Same fire-and-forget pattern, using UpdateSoft_NT.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SendProductNoticeAction23() {
            try {
                Jwsem.ClientShell.ShellHelper.RequestNoWait(Jwsem.IPC.SDK.MyEnums.EIpcSdkAction.UpdateSoft_NT, (int)Jw.Common.EProduct.BidQH360);
            } catch (Exception Ex) {
                ClientLog.Client.Print.Error(QtGFSeagx8UuPKoM1s.gEpIi2CAarLO9sBfaL.erajzXmDwI(21476), Ex);
            }
        }
        /// <summary>
        /// Same fire-and-forget pattern, using LoadSoft_NT.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SendProductNoticeAction24() {
            try {
                Jwsem.ClientShell.ShellHelper.RequestNoWait(Jwsem.IPC.SDK.MyEnums.EIpcSdkAction.LoadSoft_NT, (int)Jw.Common.EProduct.BidQH360);
            } catch (Exception Ex) {
                ClientLog.Client.Print.Error(QtGFSeagx8UuPKoM1s.gEpIi2CAarLO9sBfaL.erajzXmDwI(21500), Ex);
            }
        }
        /// <summary>
        /// Calls Request with PaySoft and the BidQH360 id, and returns the shell's reply.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static IpcResult RequestProductStatusAction25() {
            try {
                return Jwsem.ClientShell.ShellHelper.Request(Jwsem.IPC.SDK.MyEnums.EIpcSdkAction.PaySoft, (int)Jw.Common.EProduct.BidQH360, 0);
            } catch (Exception Ex) {
                ClientLog.Client.Print.Error(QtGFSeagx8UuPKoM1s.gEpIi2CAarLO9sBfaL.erajzXmDwI(21530), Ex);
                return IpcResultError.System.Error;
            }
        }
        /// <summary>
        /// Reads a ResSession JSON from the request and stores its SessionID and Accesstoken
        /// through ApiConfigSet.SetSessionId; only the object itself is null-checked, and the two
        /// fields are passed on as they are.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static IpcResult ApplySessionId(Jwsem.IPC.SDK.Models.IpcSdkRequest a) {
            try {
                if (string.IsNullOrEmpty(a.Data)) {
                    return IpcResultError.System.DataIsNull;
                }
                Jwsem.MainSDK.V2.ResSession A = Pro.Common.MyJson.Deserialize<Jwsem.MainSDK.V2.ResSession>(a.Data);
                if (A == null) {
                    return IpcResultError.System.DataIllegal;
                }
                Jwsem.MainSDK.V2.Common.ApiConfigSet.SetSessionId(A.SessionID, A.Accesstoken);
                return new Jwsem.IPC.Core.Models.IpcResult() {
                    Status = Jwsem.IPC.Core.MyEnums.EIpcStatus.Success
                };
            } catch (Exception Ex) {
                ClientLog.Client.Print.Error(QtGFSeagx8UuPKoM1s.gEpIi2CAarLO9sBfaL.erajzXmDwI(21562), Ex);
                return IpcResultError.System.Error;
            }
        }
        /// <summary>
        /// Forwards token status with TransAccountToken; the reply from Request is discarded, so a
        /// caller learns nothing beyond a logged exception.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void ReportAccountTokenStatus(Jwsem.IPC.SDK.Models.Account.Req_AccTokenStatus a) {
            try {
                Jwsem.ClientShell.ShellHelper.Request(Jwsem.IPC.SDK.MyEnums.EIpcSdkAction.TransAccountToken, a, 0);
            } catch (Exception Ex) {
                ClientLog.Client.Print.Error(QtGFSeagx8UuPKoM1s.gEpIi2CAarLO9sBfaL.erajzXmDwI(21592), Ex);
            }
        }
        /// <summary>
        /// Sends SessionTimeOut with no payload and returns the shell's reply.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static IpcResult QueryShellStatus() {
            try {
                return Jwsem.ClientShell.ShellHelper.Request(Jwsem.IPC.SDK.MyEnums.EIpcSdkAction.SessionTimeOut, null, 0);
            } catch (Exception Ex) {
                ClientLog.Client.Print.Error(QtGFSeagx8UuPKoM1s.gEpIi2CAarLO9sBfaL.erajzXmDwI(21630), Ex);
                return IpcResultError.System.Error;
            }
        }
        /// <summary>
        /// Sends the same SessionTimeOut request as QueryShellStatus but drops the reply.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void RefreshShellStatus() {
            try {
                Jwsem.ClientShell.ShellHelper.Request(Jwsem.IPC.SDK.MyEnums.EIpcSdkAction.SessionTimeOut, null, 0);
            } catch (Exception Ex) {
                ClientLog.Client.Print.Error(QtGFSeagx8UuPKoM1s.gEpIi2CAarLO9sBfaL.erajzXmDwI(21658), Ex);
            }
        }
        /// <summary>
        /// Sends ShowInTab with no payload and drops the reply.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void TriggerShellRefresh() {
            try {
                Jwsem.ClientShell.ShellHelper.Request(Jwsem.IPC.SDK.MyEnums.EIpcSdkAction.ShowInTab, null, 0);
            } catch (Exception Ex) {
                ClientLog.Client.Print.Error(QtGFSeagx8UuPKoM1s.gEpIi2CAarLO9sBfaL.erajzXmDwI(21694), Ex);
            }
        }
        /// <summary>
        /// Uses the generic Request so the reply body is typed as Res_LoginInfo; on an exception,
        /// the non-generic Error is wrapped in IpcResult&lt;Res_LoginInfo&gt; so the return type
        /// still matches.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static Jwsem.IPC.Core.Models.IpcResult<Jwsem.IPC.SDK.Models.Soft.Res_LoginInfo> GetLoginInfo() {
            try {
                return Jwsem.ClientShell.ShellHelper.Request<Jwsem.IPC.SDK.Models.Soft.Res_LoginInfo>(Jwsem.IPC.SDK.MyEnums.EIpcSdkAction.ReGetTranData_Login, null, 0);
            } catch (Exception Ex) {
                ClientLog.Client.Print.Error(QtGFSeagx8UuPKoM1s.gEpIi2CAarLO9sBfaL.erajzXmDwI(21730), Ex);
                return new Jwsem.IPC.Core.Models.IpcResult<Jwsem.IPC.SDK.Models.Soft.Res_LoginInfo>(IpcResultError.System.Error);
            }
        }
    }
}
