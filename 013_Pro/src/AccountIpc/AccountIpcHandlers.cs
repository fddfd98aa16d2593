/*
 * Handles account notifications that arrive over IPC from the main framework and keeps AppGlobal's
 * account state in step with them. The two add handlers drop null requests and those not for the
 * Q360 platform. They then note whether the current account list was empty, reload the account
 * lists, and on a first add raise the UI add callback with the first user account. The delete
 * handler passes the requested IDs to AppGlobal, and the in-use query answers without reading its
 * input. The add and delete handlers log exceptions through a string-table message and do not
 * rethrow them.
 */
using System;
using Jw.Control.IPC;
using Pro.BidQH360.Client.Common;
using Pro.BidQH360.Common;
using Pro.BidQH360;
using Pro.Common;
using Jwsem.MainSDK.V2.MyModels.User;
using Jwsem.MainSDK.V2;
using Jw.Common;
using Pro.BidQH360.AccountManager;


namespace AccountIpc
{
    internal class AccountIpcHandlers
    {
        /// <summary>
        /// 通知添加账户
        /// </summary>
        internal static void HandleAddAgent(IpcReqHead head, ReqAddAgent req)
        {
            try
            {
                // Platform arrives as an int, so the enum is cast for the comparison.
                if (head == null || req == null || req.Platform != (int)EPlatform.Q360)
                {
                    return;
                }

                // This must be read before the refresh, because afterwards the lists may already
                // hold the new account and a first add could no longer be told apart.
                bool isFirst = AppGlobal.CurrentAccounts.Count == 0;
                AppGlobal.FreshAccountList();

                // Example: CurrentAccounts is empty beforehand and UserAccounts holds one entry
                // after the refresh, so that entry's Aid is looked up and sent with IsFirstAdd
                // true and no download tip.
                if (AppGlobal.AccountAddUIHandler != null && isFirst && AppGlobal.UserAccounts.Count > 0)
                {
                    var eventArgs = new AccountEventArgs()
                    {
                        Account = AppGlobal.GetCurrentAccount(AppGlobal.UserAccounts[0].Aid),
                        IsFirstAdd = isFirst,
                        IsShowDownLoadTip = false
                    };

                    AppGlobal.AccountAddUIHandler(eventArgs);
                }
            }
            catch (Exception ex)
            {
                // The error is logged and swallowed, so the IPC dispatcher receives no exception.
                BidQH360ClientLog.Client.Print.Error(ResourceStrings.StringTable.GetString(304), ex);
                return;
            }
        }

        /// <summary>
        /// 主框架询问账户是否正在使用
        /// </summary>
        internal static IpcResult<ResAccIsUsing> HandleAccIsUsing(IpcReqHead head, ReqAccIsUsing req)
        {
            // Reports success with IsUsing false, whatever the head and request contain.
            return new IpcResult<ResAccIsUsing>()
            {
                Status = EIpcStatus.Success,
                Body = new ResAccIsUsing()
                {
                    IsUsing = false
                }
            };
        }

        /// <summary>
        /// 通知删除账户
        /// </summary>
        internal static void HandleDeleteAcc(IpcReqHead head, ReqDeleteAcc req)
        {
            try
            {
                // A null or empty ID list means nothing to delete, so DeleteAccount is only
                // reached with at least one ID.
                if (head == null || req == null || req.Platform != (int)EPlatform.Q360 || req.AccIDs == null || req.AccIDs.Count == 0)
                {
                    return;
                }

                AppGlobal.DeleteAccount(req.AccIDs);
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.Client.Print.Error(ResourceStrings.StringTable.GetString(324), ex);
                return;
            }
        }

        /// <summary>
        /// 添加账户
        /// </summary>
        internal static void HandleAddAcc(IpcReqHead head, ReqAddAcc req)
        {
            try
            {
                if (head == null || req == null || String.IsNullOrEmpty(req.Acc))
                {
                    return;
                }

                // The account arrives as JSON text, and a null deserialization result ends the
                // call quietly.
                var user = MyJson.Deserialize<ResAccList>(req.Acc);
                if (user == null)
                {
                    return;
                }

                // Unlike HandleAddAgent, the platform is read from the deserialized payload and
                // not from the request.
                if (user.Plat != EPlatform.Q360)
                {
                    return;
                }

                // The empty-list check has to come before the refresh, as in HandleAddAgent.
                bool isFirst = AppGlobal.CurrentAccounts.Count == 0;
                AppGlobal.FreshAccountList();

                if (AppGlobal.AccountAddUIHandler != null && isFirst && AppGlobal.UserAccounts.Count > 0)
                {
                    var eventArgs = new AccountEventArgs()
                    {
                        Account = AppGlobal.GetCurrentAccount(AppGlobal.UserAccounts[0].Aid),
                        IsFirstAdd = isFirst,
                        IsShowDownLoadTip = false
                    };

                    AppGlobal.AccountAddUIHandler(eventArgs);
                }
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.Client.Print.Error(ResourceStrings.StringTable.GetString(346), ex);
                return;
            }
        }
    }
}
