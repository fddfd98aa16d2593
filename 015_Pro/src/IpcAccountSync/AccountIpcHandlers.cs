/*
 * Static handlers answer IPC account requests. The two add handlers (HandleAddAgent, OnReqAddAcc)
 * check the platform, then refresh the shared AppGlobal account list. They notify the UI with the
 * first user account only when the list was empty before the refresh. Delete requests pass their
 * account IDs to AppGlobal, and the in-use query returns a fixed reply. Exceptions are logged and
 * not rethrown.
 */
using Jw.Common;
using Jw.Control.IPC;
using Jwsem.MainSDK.V2.MyModels.User;
using Pro.BidShenma.AccountManager;
using Pro.BidShenma.Client.Common;
using Pro.BidShenma.Common;
using Pro.Common;
using System;
using System.Linq;
using System.Runtime.CompilerServices;

namespace IpcAccountSync
{
	internal class AccountIpcHandlers
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void HandleAddAgent(IpcReqHead head, ReqAddAgent body)
		{
			try
			{
				if (head == null || body == null)
				{
					return;
				}
				if (body.Platform != 3)
				{
					return;
				}
				// The count is read before FreshAccountList changes it: zero accounts before and
				// one after gives a first add.
				bool isFirstAdd = AppGlobal.CurrentAccounts.Count == 0;
				AppGlobal.FreshAccountList();
				// First() cannot throw here because UserAccounts.Count > 0 is checked first.
				if (AppGlobal.AccountAddUIHandler != null && isFirstAdd && AppGlobal.UserAccounts.Count > 0)
				{
					AccountEventArgs eventArgs = new AccountEventArgs
					{
						Account = AppGlobal.GetCurrentAccount(AppGlobal.UserAccounts.First<ResAccList>().Aid),
						IsFirstAdd = isFirstAdd,
						IsShowDownLoadTip = false
					};
					AppGlobal.AccountAddUIHandler(eventArgs);
				}
			}
			catch (Exception ex)
			{
				BidShenmaClientLog.Client.Print.Error("OnReqAddAgent error:", ex);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static IpcResult<ResAccIsUsing> QueryAccountInUse(IpcReqHead head, ReqAccIsUsing body)
		{
			// Both arguments are ignored, so every query gets Succeed with IsUsing false.
			return new IpcResult<ResAccIsUsing>
			{
				Status = EIpcStatus.Succeed,
				Body = new ResAccIsUsing
				{
					IsUsing = false
				}
			};
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void HandleDeleteAccount(IpcReqHead head, ReqDeleteAcc body)
		{
			try
			{
				// A null or empty ID list skips DeleteAccount entirely.
				if (head != null && body != null && body.Platform == 3 && body.AccIDs != null && body.AccIDs.Count != 0)
				{
					AppGlobal.DeleteAccount(body.AccIDs);
				}
			}
			catch (Exception ex)
			{
				BidShenmaClientLog.Client.Print.Error("OnReqDeleteAcc error:", ex);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void OnReqAddAcc(IpcReqHead head, ReqAddAcc body)
		{
			try
			{
				if (head != null && body != null)
				{
					if (!string.IsNullOrEmpty(body.Acc))
					{
						// Acc holds a JSON account, and its Plat field decides whether the refresh
						// runs.
						ResAccList acc = MyJson.Deserialize<ResAccList>(body.Acc);
						if (acc != null)
						{
							if (acc.Plat == EPlatform.Shenma)
							{
								// Same capture-before-refresh order as HandleAddAgent.
								bool isFirstAdd = AppGlobal.CurrentAccounts.Count == 0;
								AppGlobal.FreshAccountList();
								if (AppGlobal.AccountAddUIHandler != null && isFirstAdd && AppGlobal.UserAccounts.Count > 0)
								{
									AccountEventArgs eventArgs = new AccountEventArgs
									{
										Account = AppGlobal.GetCurrentAccount(AppGlobal.UserAccounts.First<ResAccList>().Aid),
										IsFirstAdd = isFirstAdd,
										IsShowDownLoadTip = false
									};
									AppGlobal.AccountAddUIHandler(eventArgs);
								}
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				BidShenmaClientLog.Client.Print.Error("OnReqAddAcc error:", ex);
			}
		}
	}
}
