/*
 * Static handlers that answer IPC requests: each takes an IpcSdkRequest, parses its JSON Data
 * payload where needed, and returns an IpcResult with an OK, Stop or error status. The account
 * handlers acknowledge requests for other platforms with OK and change nothing. For QH360, they
 * refresh or delete the accounts held in AppGlobal, and on the first add they raise the UI
 * callback. The popup handlers forward to SetMainManager, and ActivateBinding fires its callback
 * only once, guarded by a static flag. Every handler catches exceptions, logs them and returns the
 * system error result instead of throwing back to the IPC layer.
 */
namespace Pro.BidQH360.Client.Common {
    using Jwsem.IPC.Core.Models;
    using Jwsem.IPC.SDK.Models;
    using Jwsem.IPC.SDK.Models.Req;
    using Jwsem.IPC.SDK.Models.Account;
    using Jw.Common;
    using Jwsem.MainSDK;
    using Pro.BidQH360.AccountManager;
    using Pro.BidQH360.Client.BidKeyword;
    using Pro.BidQH360.Common;
    using Pro.Common;
    using System;
    using System.Runtime.CompilerServices;

    public class IpcActions {
        /// <summary>
        /// Set before the callback runs and never cleared in this class, so a callback that throws
        /// is not retried by later requests.
        /// </summary>
        private static bool isBindingActivated;

        /// <summary>
        /// A null or empty Data string gives DataIsNull. JSON that deserializes to null gives
        /// DataIllegal. A non-QH360 account gets OK and the account list is not refreshed.
        /// </summary>
        internal static IpcResult AddAccount(IpcSdkRequest request) {
            try {
                if (string.IsNullOrEmpty(request.Data)) {
                    return IpcResultError.System.DataIsNull;
                }
                Req_AddAccount account = MyJson.Deserialize<Req_AddAccount>(request.Data);
                if (account == null) {
                    return IpcResultError.System.DataIllegal;
                }
                if (account.Account.Plat != EPlatform.QH360) {
                    return new IpcResult { Status = Jwsem.IPC.Core.MyEnums.EIpcStatus.OK };
                }
                // Read before FreshAccountList so it reflects the state before this request. For
                // example, 0 current accounts before and 2 user accounts after the refresh raises
                // the handler with UserAccounts[0].
                bool c = AppGlobal.CurrentAccounts.Count == 0;
                AppGlobal.FreshAccountList();
                // The UI handler fires only when there were no current accounts before and at
                // least one user account exists after. Later adds only refresh the list, so
                // IsFirstAdd is always true when the handler is called.
                if ((AppGlobal.AccountAddUIHandler != null) && (c && (AppGlobal.UserAccounts.Count > 0))) {
                    AccountEventArgs arg = new AccountEventArgs {
                        Account = AppGlobal.GetCurrentAccount(AppGlobal.UserAccounts[0].AccID),
                        IsFirstAdd = c,
                        IsShowDownLoadTip = false
                    };
                    AppGlobal.AccountAddUIHandler(arg);
                }
                return new IpcResult { Status = Jwsem.IPC.Core.MyEnums.EIpcStatus.OK };
            }
            catch (Exception exception) {
                BidQH360ClientLog.Client.Print.Error("登录成功回调", exception);
                return IpcResultError.System.Error;
            }
        }

        /// <summary>
        /// Same flow as AddAccount but for agent accounts, whose platform comes from the request's
        /// own Platform field rather than from a nested Account object.
        /// </summary>
        internal static IpcResult AddAgentAccount(IpcSdkRequest request) {
            try {
                if (string.IsNullOrEmpty(request.Data)) {
                    return IpcResultError.System.DataIsNull;
                }
                Req_AddAgentAccount account = MyJson.Deserialize<Req_AddAgentAccount>(request.Data);
                if (account == null) {
                    return IpcResultError.System.DataIllegal;
                }
                if (account.Platform != EPlatform.QH360) {
                    return new IpcResult { Status = Jwsem.IPC.Core.MyEnums.EIpcStatus.OK };
                }
                // As in AddAccount, the first-add test uses the count taken before the refresh.
                bool c = AppGlobal.CurrentAccounts.Count == 0;
                AppGlobal.FreshAccountList();
                if ((AppGlobal.AccountAddUIHandler != null) && (c && (AppGlobal.UserAccounts.Count > 0))) {
                    AccountEventArgs arg = new AccountEventArgs {
                        Account = AppGlobal.GetCurrentAccount(AppGlobal.UserAccounts[0].AccID),
                        IsFirstAdd = c,
                        IsShowDownLoadTip = false
                    };
                    AppGlobal.AccountAddUIHandler(arg);
                }
                return new IpcResult { Status = Jwsem.IPC.Core.MyEnums.EIpcStatus.OK };
            }
            catch (Exception exception) {
                BidQH360ClientLog.Client.Print.Error("登录成功回调", exception);
                return IpcResultError.System.Error;
            }
        }

        /// <summary>
        /// Removes the listed account IDs through AppGlobal. A request for another platform, or
        /// with a null or empty ID list, is acknowledged as OK without deleting anything.
        /// </summary>
        internal static IpcResult DeleteAccount(IpcSdkRequest request) {
            try {
                if (string.IsNullOrEmpty(request.Data)) {
                    return IpcResultError.System.DataIsNull;
                }
                Req_DeleteAccount account = MyJson.Deserialize<Req_DeleteAccount>(request.Data);
                if (account == null) {
                    return IpcResultError.System.DataIllegal;
                }
                if ((account.Platform != EPlatform.QH360) || ((account.AccIds == null) || (account.AccIds.Count == 0))) {
                    return new IpcResult { Status = Jwsem.IPC.Core.MyEnums.EIpcStatus.OK };
                }
                AppGlobal.DeleteAccount(account.AccIds);
                return new IpcResult { Status = Jwsem.IPC.Core.MyEnums.EIpcStatus.OK };
            }
            catch (Exception exception) {
                BidQH360ClientLog.Client.Print.Error("账户删除成功回调", exception);
                return IpcResultError.System.Error;
            }
        }

        /// <summary>
        /// Answers every status check with Stop, whatever the request contains.
        /// </summary>
        internal static IpcResult CheckStatus(IpcSdkRequest request) {
            try {
                return new IpcResult { Status = Jwsem.IPC.Core.MyEnums.EIpcStatus.Stop };
            }
            catch (Exception exception) {
                BidQH360ClientLog.Client.Print.Error("登录、关闭点击事件回调", exception);
                return IpcResultError.System.Error;
            }
        }

        /// <summary>
        /// Validates the payload like the other handlers. A well-formed payload returns OK whether
        /// or not its ProductID is BidQH360Manager.
        /// </summary>
        internal static IpcResult PaymentComplete(IpcSdkRequest request) {
            try {
                if (string.IsNullOrEmpty(request.Data)) {
                    return IpcResultError.System.DataIsNull;
                }
                Req_PaymentComplate complate = MyJson.Deserialize<Req_PaymentComplate>(request.Data);
                if (complate == null) {
                    return IpcResultError.System.DataIllegal;
                }
                if (complate.ProductID != EProduct.BidQH360Manager) {
                    return new IpcResult { Status = Jwsem.IPC.Core.MyEnums.EIpcStatus.OK };
                }
                return new IpcResult { Status = Jwsem.IPC.Core.MyEnums.EIpcStatus.OK };
            }
            catch (Exception exception) {
                BidQH360ClientLog.Client.Print.Error("支付完成回调", exception);
                return IpcResultError.System.Error;
            }
        }

        /// <summary>
        /// Any exception thrown while hiding the window is logged and reported as the system error
        /// rather than propagated.
        /// </summary>
        internal static IpcResult HidePopup(IpcSdkRequest request) {
            try {
                SetMainManager.HidePopupWindow();
                return new IpcResult { Status = Jwsem.IPC.Core.MyEnums.EIpcStatus.OK };
            }
            catch (Exception exception) {
                BidQH360ClientLog.Client.Print.Error("隐藏日志窗口回调", exception);
                return IpcResultError.System.Error;
            }
        }

        /// <summary>
        /// Mirrors HidePopup: showing goes through SetMainManager, and failures become the system
        /// error result.
        /// </summary>
        internal static IpcResult ShowPopup(IpcSdkRequest request) {
            try {
                SetMainManager.ShowPopupWindow();
                return new IpcResult { Status = Jwsem.IPC.Core.MyEnums.EIpcStatus.OK };
            }
            catch (Exception exception) {
                BidQH360ClientLog.Client.Print.Error("显示日志窗口回调", exception);
                return IpcResultError.System.Error;
            }
        }

        /// <summary>
        /// Only the first call invokes Bid_AtiveBinding, and only if it is assigned. Every later
        /// call returns OK without doing anything.
        /// </summary>
        internal static IpcResult ActivateBinding(IpcSdkRequest request) {
            IpcResult result;
            try {
                if (!isBindingActivated) {
                    isBindingActivated = true;
                    if (AppGlobal.Bid_AtiveBinding != null) {
                        AppGlobal.Bid_AtiveBinding();
                    }
                }
                result = new IpcResult { Status = Jwsem.IPC.Core.MyEnums.EIpcStatus.OK };
            }
            catch (Exception exception) {
                BidQH360ClientLog.Client.Print.Error("OptionActivateWindow回调", exception);
                result = IpcResultError.System.Error;
            }
            return result;
        }
    }
}
