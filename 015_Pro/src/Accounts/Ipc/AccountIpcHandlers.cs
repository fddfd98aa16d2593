/*
 * Handles account IPC requests for the XIAO_HONG_SHU platform. Add-agent and add-account requests
 * refresh the global account list and raise the UI add handler only when the list was empty before
 * the refresh and now holds user accounts. Delete requests pass the account IDs to AppGlobal. The
 * in-use query answers without looking at its input. The void handlers log exceptions instead of
 * rethrowing them.
 */
using Jwsem.IPC.Enums;
using Jwsem.IPCSDK.V2.Model;
using Jwsem.IPCSDK.V2.Model.Acc;
using Jwsem.MainSDK.V2;
using Pro.BidShenma;
using Pro.BidShenma.Client.Common;
using Pro.BidShenma.Common;
using System;
using System.Runtime.CompilerServices;
using Jw.Common;

namespace Accounts.Ipc
{
	internal class AccountIpcHandlers
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void HandleAddAgent(IpcReqHead h, ReqAddAgent data)
		{
			try
			{
				// Requests with a null head, null body or another platform are dropped silently.
				if (h == null)
				{
					return;
				}
				if (data == null)
				{
					return;
				}
				if (data.Platform != EPlatform.XIAO_HONG_SHU)
				{
					return;
				}
				// Read before FreshAccountList so the flag describes the account list as it was
				// before this request.
				bool flag = AppGlobal.CurrentAccounts.Count == 0;
				AppGlobal.FreshAccountList();
				// The handler fires only on a first add: empty before the refresh, at least one
				// user account after it, and a registered handler.
				bool flag2 = AppGlobal.AccountAddUIHandler != null && flag && AppGlobal.UserAccounts.Count > 0;
				if (flag2)
				{
					// The event always uses the first entry of UserAccounts, even if several
					// accounts arrived.
					Pro.BidShenma.AccountManager.AccountEventArgs e = new Pro.BidShenma.AccountManager.AccountEventArgs
					{
						Account = AppGlobal.GetCurrentAccount(AppGlobal.UserAccounts[0].Aid),
						IsFirstAdd = flag,
						IsShowDownLoadTip = false
					};
					AppGlobal.AccountAddUIHandler(e);
				}
			}
			catch (Exception ex)
			{
				BidShenmaClientLog.Client.Print.Error("IPCACC_ReqAddAgent 异常：", ex);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static IpcResult<ResAccIsUsing> IsAccountUsing(IpcReqHead h, ReqAccIsUsing data)
		{
			// Always reports OK with IsUsing false, whatever h and data contain.
			IpcResult<ResAccIsUsing> result = new IpcResult<ResAccIsUsing>
			{
				Status = EIpcStatus.OK,
				Body = new ResAccIsUsing
				{
					IsUsing = false
				}
			};
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void HandleDeleteAcc(IpcReqHead h, ReqDeleteAcc data)
		{
			try
			{
				if (h == null)
				{
					return;
				}
				if (data == null)
				{
					return;
				}
				// Deletion is skipped unless the platform matches and at least one ID is given.
				bool flag = data.Platform != EPlatform.XIAO_HONG_SHU || data.AccIDs == null || data.AccIDs.Count == 0;
				if (!flag)
				{
					AppGlobal.DeleteAccount(data.AccIDs);
				}
			}
			catch (Exception ex)
			{
				BidShenmaClientLog.Client.Print.Error("ProcessReqDeleteAcc 异常：", ex);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void HandleAddAcc(IpcReqHead h, ReqAddAcc data)
		{
			try
			{
				if (h == null)
				{
					return;
				}
				if (data == null)
				{
					return;
				}
				if (data.Acc.Plat != EPlatform.XIAO_HONG_SHU)
				{
					return;
				}
				// Same first-add check as HandleAddAgent; here the platform is read from
				// data.Acc.Plat.
				bool flag = AppGlobal.CurrentAccounts.Count == 0;
				AppGlobal.FreshAccountList();
				bool flag2 = AppGlobal.AccountAddUIHandler != null && flag && AppGlobal.UserAccounts.Count > 0;
				if (flag2)
				{
					Pro.BidShenma.AccountManager.AccountEventArgs e = new Pro.BidShenma.AccountManager.AccountEventArgs
					{
						Account = AppGlobal.GetCurrentAccount(AppGlobal.UserAccounts[0].Aid),
						IsFirstAdd = flag,
						IsShowDownLoadTip = false
					};
					AppGlobal.AccountAddUIHandler(e);
				}
			}
			catch (Exception ex)
			{
				BidShenmaClientLog.Client.Print.Error("ProcessReqAddAcc 异常：", ex);
			}
		}
	}
}
