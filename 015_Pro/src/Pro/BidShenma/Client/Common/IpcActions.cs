/*
 * Handles requests that arrive over the IPC channel, with one static method per request kind, each
 * turning an IpcSdkRequest into an IpcResult. The handlers that carry data follow one sequence:
 * empty Data yields DataIsNull, and JSON that deserializes to null yields DataIllegal. Requests
 * for platforms other than HuaXiaoMi are acknowledged with Success and nothing else is done; only
 * HuaXiaoMi requests touch AppGlobal's account state. Every handler wraps its work in try/catch,
 * logs any exception under its own method name and returns System.Error, so no exception reaches
 * the IPC caller. The binding handler keeps a static flag so that its action runs at most once.
 */
using Jwsem.IPC.Core.Models;
using Jwsem.IPC.SDK.Models;
using Jwsem.IPC.SDK.Models.Req;
using Jwsem.MainSDK;
using Pro.Bidding.Common;
using Pro.Bidding.Enum;
using Pro.BidShenma.Client.BidKeyword;
using Pro.BidShenma.Client.BidSystem;
using Pro.BidShenma.Common;
using Pro.Common;
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows;
using Jw.Common;
using Jwsem.IPC.SDK.Models.Account;

namespace Pro.BidShenma.Client.Common
{
    public class IpcActions
    {
        /// <summary>
        /// NoInlining keeps this method in its own stack frame, so
        /// MethodBase.GetCurrentMethod().Name in the catch block logs this handler's name and not a
        /// caller's.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static IpcResult HandleAddAccount(IpcSdkRequest request)

        {
            IpcResult result;
            try
            {
                // A null or empty payload is rejected here, before MyJson is ever called with it.
                bool flag = string.IsNullOrEmpty(request.Data);
                if (flag)
                {
                    result = IpcResultError.System.DataIsNull;
                }

                else
                {
                    // A payload that parses to null gives DataIllegal; if the deserializer throws
                    // instead, the catch below turns that into System.Error.
                    Req_AddAccount req_AddAccount = MyJson.Deserialize<Req_AddAccount>(request.Data);
                    bool flag2 = req_AddAccount == null;
                    if (flag2)
                    {
                        result = IpcResultError.System.DataIllegal;
                    }

                    else
                    {
                        // Accounts on any platform other than HuaXiaoMi are acknowledged as
                        // Success without touching local state, so the sender sees no error for
                        // platforms this client does not act on.
                        bool flag3 = req_AddAccount.Account.Plat != EPlatform.HuaXiaoMi;
                        if (flag3)
                        {
                            result = new IpcResult
                            {
                                Status = Jwsem.IPC.Core.MyEnums.EIpcStatus.Success
                            };
                        }

                        else
                        {
                            // This value is captured before the refresh so that it records whether
                            // the list was empty before this add. For example, if CurrentAccounts
                            // is empty and FreshAccountList then loads one account into
                            // UserAccounts, flag6 is true and the first-add UI fires for
                            // UserAccounts[0]. If CurrentAccounts already held two accounts, no UI
                            // event is raised.
                            bool flag5 =  AppGlobal.CurrentAccounts.Count == 0;
                            AppGlobal.FreshAccountList();
                            bool flag6 = AppGlobal.AccountAddUIHandler != null && flag5 && AppGlobal.UserAccounts.Count > 0;
                            if (flag6)
                            {
                                // The account is looked up by the AccID of the first entry in
                                // UserAccounts, and it is passed to the UI handler as a first add
                                // with the download tip turned off.
                                AccountManager.AccountEventArgs eventArgs = new AccountManager.AccountEventArgs
                                {
                                    Account = AppGlobal.GetCurrentAccount(AppGlobal.UserAccounts[0].AccID),

                                    IsFirstAdd = true,
                                    IsShowDownLoadTip = false
                                };
                                AppGlobal.AccountAddUIHandler(eventArgs);
                            }

                            result = new IpcResult
                            {
                                Status = Jwsem.IPC.Core.MyEnums.EIpcStatus.Success
                            };
                        }
                    }
                }
            }

            catch (Exception ex)
            {
                BidShenmaClientLog.Client.Print.Error(MethodBase.GetCurrentMethod().Name, ex);
                // Any failure above, including one thrown from inside the UI handler, is logged
                // and becomes a generic error result.
                result = IpcResultError.System.Error;
            }

            return result;
        }


        /// <summary>
        /// Follows the same flow as HandleAddAccount, but the request type is Req_AddAgentAccount
        /// and the platform is read from its top-level Platform field rather than from a nested
        /// Account.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static IpcResult HandleAddAgentAccount(IpcSdkRequest request)

        {
            IpcResult result;
            try
            {
                bool flag = string.IsNullOrEmpty(request.Data);
                if (flag)
                {
                    result = IpcResultError.System.DataIsNull;
                }

                else
                {
                    Req_AddAgentAccount req_AddAccount = MyJson.Deserialize<Req_AddAgentAccount>(request.Data);
                    bool flag2 = req_AddAccount == null;
                    if (flag2)
                    {
                        result = IpcResultError.System.DataIllegal;
                    }

                    else
                    {
                        bool flag3 = req_AddAccount.Platform != EPlatform.HuaXiaoMi;
                        if (flag3)
                        {
                            result = new IpcResult
                            {
                                Status = Jwsem.IPC.Core.MyEnums.EIpcStatus.Success
                            };
                        }

                        else
                        {
                            // This is read before FreshAccountList, so the first-add check
                            // reflects the state of the list before this request arrived.
                            bool flag5 = AppGlobal.CurrentAccounts.Count == 0;
                            AppGlobal.FreshAccountList();
                            bool flag6 = AppGlobal.AccountAddUIHandler != null && flag5 && AppGlobal.UserAccounts.Count > 0;
                            if (flag6)
                            {
                                AccountManager.AccountEventArgs eventArgs = new AccountManager.AccountEventArgs
                                {
                                    Account = AppGlobal.GetCurrentAccount(AppGlobal.UserAccounts[0].AccID),

                                    IsFirstAdd = true,
                                    IsShowDownLoadTip = false
                                };
                                AppGlobal.AccountAddUIHandler(eventArgs);
                            }

                            result = new IpcResult
                            {
                                Status = Jwsem.IPC.Core.MyEnums.EIpcStatus.Success
                            };
                        }
                    }
                }
            }

            catch (Exception ex)
            {
                BidShenmaClientLog.Client.Print.Error(MethodBase.GetCurrentMethod().Name, ex);
                result = IpcResultError.System.Error;
            }

            return result;
        }

        /// <summary>
        /// Removes accounts for HuaXiaoMi requests only; for any other platform, a payload that
        /// parses is acknowledged without deleting anything.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static IpcResult HandleDeleteAccount(IpcSdkRequest request)
        {
            IpcResult result;
            try
            {
                bool flag = string.IsNullOrEmpty(request.Data);
                if (flag)
                {
                    result = IpcResultError.System.DataIsNull;
                }

                else
                {
                    Req_DeleteAccount req_DeleteAccount = MyJson.Deserialize<Req_DeleteAccount>(request.Data);
                    bool flag2 = req_DeleteAccount == null;
                    if (flag2)
                    {
                        result = IpcResultError.System.DataIllegal;
                    }

                    else
                    {
                        bool flag3 = req_DeleteAccount.Platform != EPlatform.HuaXiaoMi;
                        if (flag3)
                        {
                            result = new IpcResult
                            {
                                Status = Jwsem.IPC.Core.MyEnums.EIpcStatus.Success
                            };
                        }

                        else
                        {
                            // AccIds is passed as-is to AppGlobal.DeleteAccount, and Success is
                            // returned once that call completes without throwing.
                            AppGlobal.DeleteAccount(req_DeleteAccount.AccIds);
                            result = new IpcResult
                            {
                                Status = Jwsem.IPC.Core.MyEnums.EIpcStatus.Success
                            };
                        }
                    }
                }
            }

            catch (Exception ex)
            {
                BidShenmaClientLog.Client.Print.Error(MethodBase.GetCurrentMethod().Name, ex);
                result = IpcResultError.System.Error;
            }

            return result;
        }

        /// <summary>
        /// The request is ignored and the reply is always Busy; the try/catch only guards the
        /// construction of the result.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static IpcResult HandleQueryStatus(IpcSdkRequest request)
        {
            IpcResult result;
            try
            {
                result = new IpcResult
                {
                    Status = Jwsem.IPC.Core.MyEnums.EIpcStatus.Busy
                };
            }

            catch (Exception ex)
            {
                BidShenmaClientLog.Client.Print.Error(MethodBase.GetCurrentMethod().Name, ex);
                result = IpcResultError.System.Error;
            }

            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static IpcResult HandlePaymentComplete(IpcSdkRequest request)
        {
            IpcResult result;
            try
            {
                bool flag = string.IsNullOrEmpty(request.Data);
                if (flag)
                {
                    result = IpcResultError.System.DataIsNull;
                }

                else
                {
                    Req_PaymentComplate req_PaymentComplate = MyJson.Deserialize<Req_PaymentComplate>(request.Data);
                    bool flag2 = req_PaymentComplate == null;
                    if (flag2)
                    {
                        result = IpcResultError.System.DataIllegal;
                    }

                    else
                    {
                        // Once the payload parses, both branches return Success, so ProductID does
                        // not change the result.
                        bool flag3 = req_PaymentComplate.ProductID != EProduct.Solnovik;
                        if (flag3)
                        {
                            result = new IpcResult
                            {
                                Status = Jwsem.IPC.Core.MyEnums.EIpcStatus.Success
                            };
                        }

                        else
                        {
                            result = new IpcResult
                            {
                                Status = Jwsem.IPC.Core.MyEnums.EIpcStatus.Success
                            };
                        }
                    }
                }
            }

            catch (Exception ex)
            {
                BidShenmaClientLog.Client.Print.Error(MethodBase.GetCurrentMethod().Name, ex);
                result = IpcResultError.System.Error;
            }

            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static IpcResult HandleHidePopup(IpcSdkRequest request)
        {
            IpcResult result;
            try
            {
                // Delegates to SetMainManager; an exception thrown while hiding the window is
                // logged and returned as System.Error.
                SetMainManager.HidePopupWindow();
                result = new IpcResult
                {
                    Status = Jwsem.IPC.Core.MyEnums.EIpcStatus.Success
                };
            }

            catch (Exception ex)
            {
                BidShenmaClientLog.Client.Print.Error(MethodBase.GetCurrentMethod().Name, ex);
                result = IpcResultError.System.Error;
            }

            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static IpcResult HandleShowPopup(IpcSdkRequest request)
        {
            IpcResult result;
            try
            {
                // Mirrors HandleHidePopup and shows the popup through SetMainManager instead.
                SetMainManager.ShowPopupWindow();
                result = new IpcResult
                {
                    Status = Jwsem.IPC.Core.MyEnums.EIpcStatus.Success
                };
            }

            catch (Exception ex)
            {
                BidShenmaClientLog.Client.Print.Error(MethodBase.GetCurrentMethod().Name, ex);
                result = IpcResultError.System.Error;
            }

            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static IpcResult HandleBindingInit(IpcSdkRequest request)
        {
            IpcResult result;
            try
            {
                // After the first call has set the flag, later calls return Success without
                // running the binding action again.
                bool flag = IpcActions.bindingInitialized;
                if (flag)
                {
                    result = new IpcResult
                    {
                        Status = Jwsem.IPC.Core.MyEnums.EIpcStatus.Success
                    };
                }

                else
                {
                    // The flag is set before the action runs. If Bid_AtiveBinding throws, this
                    // call returns System.Error, but later calls still see the flag and return
                    // Success without retrying.
                    IpcActions.bindingInitialized = true;
                    // The delegate is copied to a local before the null check, so the call uses
                    // the same value that was checked even if the field is reassigned in between.
                    Action bid_AtiveBinding = AppGlobal.Bid_AtiveBinding;
                    if (bid_AtiveBinding != null)
                    {
                        bid_AtiveBinding();
                    }

                    result = new IpcResult
                    {
                        Status = Jwsem.IPC.Core.MyEnums.EIpcStatus.Success
                    };
                }
            }

            catch (Exception ex)
            {
                BidShenmaClientLog.Client.Print.Error(MethodBase.GetCurrentMethod().Name, ex);
                result = IpcResultError.System.Error;
            }

            return result;
        }

        /// <summary>
        /// Starts as false and is set by HandleBindingInit; nothing in this class resets it.
        /// </summary>
        private static bool bindingInitialized;
    }
}
