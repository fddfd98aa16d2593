/*
 * Handles incoming account IPC messages. The two add handlers filter the request, refresh the
 * shared account lists held in AppGlobal, and raise the registered UI add callback only when there
 * were no current accounts before the refresh. The delete handler passes the request's account IDs
 * to AppGlobal.DeleteAccount, and the in-use query returns a fixed reply. The void handlers return
 * early on a null head or request, and they log exceptions under a tag instead of rethrowing them,
 * so a failing message never propagates to the IPC dispatcher.
 */
using System;
using System.Runtime.CompilerServices;
using Jw.Common;
using Jw.Control.IPC;
using Jwsem.MainSDK.V2.MyModels.User;
using Pro.BidSogou.AccountManager;
using Pro.BidSogou.Client.Common;
using Pro.BidSogou.Common;
using Pro.Bidding.Model.Common;
using Pro.Common;

namespace AccountIpcHandlers
{
    class AccountIpcHandlers2
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void NotifyAgentAdded(IpcReqHead head, ReqAddAgent request)
        {
            try
            {
                if (head == null || request == null)
                {
                    return;
                }
                // Only platform 2 requests go on; any other value returns without touching account
                // state.
                if (request.Platform != 2)
                {
                    return;
                }
                // This is read before FreshAccountList so that it records whether CurrentAccounts
                // was empty before the refresh, not after it.
                bool isFirstAdd = AppGlobal.CurrentAccounts.Count == 0;
                AppGlobal.FreshAccountList();
                // The callback fires only when a handler is registered, the list was empty before
                // the refresh, and UserAccounts now holds at least one entry; that last check also
                // keeps the [0] index below in range. For example, with 0 accounts before and 2
                // after, the callback receives the account that matches the first entry's Aid.
                bool flag = AppGlobal.AccountAddUIHandler != null && isFirstAdd && AppGlobal.UserAccounts.Count > 0;
                if (flag)
                {
                    AccountEventArgs accountEventArgs = new AccountEventArgs
                    {
                        Account = AppGlobal.GetCurrentAccount(AppGlobal.UserAccounts[0].Aid),
                        IsFirstAdd = isFirstAdd,
                        IsShowDownLoadTip = false
                    };
                    AppGlobal.AccountAddUIHandler(accountEventArgs);
                }
            }
            catch (Exception ex)
            {
                BidSogouClientLog.Client.Print.Error("AddAccount", ex);
            }
        }

        /// <summary>
        /// Answers every query with Status Success and IsUsing false, without reading head or
        /// request.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static IpcResult<ResAccIsUsing> IsAccountUsing(IpcReqHead head, ReqAccIsUsing request)
        {
            return new IpcResult<ResAccIsUsing>
            {
                Status = EIpcStatus.Success,
                Body = new ResAccIsUsing()
                {
                    IsUsing = false
                }
            };
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void OnDeleteAccounts(IpcReqHead head, ReqDeleteAcc request)
        {
            try
            {
                if (head == null || request == null)
                {
                    return;
                }
                // Deletion runs only for platform 2 with a non-null, non-empty ID list; an empty
                // list returns without calling AppGlobal.
                bool flag = request.Platform == 2 && request.AccIDs != null && request.AccIDs.Count != 0;
                if (flag)
                {
                    AppGlobal.DeleteAccount(request.AccIDs);
                }
            }
            catch (Exception ex)
            {
                BidSogouClientLog.Client.Print.Error("DeleteAccount", ex);
            }
        }

        /// <summary>
        /// Follows the same refresh-and-notify flow as NotifyAgentAdded, but the account arrives as
        /// a JSON string in request.Acc, and the filter uses the parsed ResAccList's Plat instead
        /// of a numeric platform field.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void OnAddAccount(IpcReqHead head, ReqAddAcc request)
        {
            try
            {
                if (head == null || request == null
                                || string.IsNullOrEmpty(request.Acc))
                {
                    return;
                }
                ResAccList resAccList = MyJson.Deserialize<ResAccList>(request.Acc);
                // If parsing gives null, the handler ends silently with nothing refreshed.
                if (resAccList == null)
                {
                    return;
                }
                // Only account lists whose Plat is Sogou reach the refresh and UI steps.
                bool flag = resAccList.Plat != EPlatform.Sogou;
                if (flag)
                {
                    return;
                }
                bool isFirstAdd = AppGlobal.CurrentAccounts.Count == 0;
                AppGlobal.FreshAccountList();
                bool flag2 = AppGlobal.AccountAddUIHandler != null && isFirstAdd && AppGlobal.UserAccounts.Count > 0;
                if (flag2)
                {
                    AccountEventArgs accountEventArgs = new AccountEventArgs
                    {
                        Account = AppGlobal.GetCurrentAccount(AppGlobal.UserAccounts[0].Aid),
                        IsFirstAdd = isFirstAdd,
                        IsShowDownLoadTip = false
                    };
                    AppGlobal.AccountAddUIHandler(accountEventArgs);
                }
            }
            catch (Exception ex)
            {
                BidSogouClientLog.Client.Print.Error("AddAccount", ex);
            }
        }

    }
}
