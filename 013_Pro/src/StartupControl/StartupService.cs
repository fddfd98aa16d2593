/*
 * Sends single requests through the IPC Soft request API to report app load, bind a guest, report
 * activation, and add, remove or check startup and auto-run entries. Every startup and auto-run
 * request names the same fixed product, so this class can only act on that one product. Each
 * method builds its request object, sends it and logs any exception instead of letting it escape,
 * so the void methods never surface a failure to callers. The two check methods instead turn an
 * exception into a result carrying the NonentityService status.
 */
using System;
using Jw.Common;
using Jwsem.IPCSDK.V2.IpcClient.Request;
using Jwsem.IPCSDK.V2.Model;
using Jwsem.IPCSDK.V2.Model.Soft;
using Jwsem.MainSDK.V2;
using Pro.BidQH360.Client;
using Pro.BidQH360.Client.Common;
using Pro.BidQH360.Common;

namespace StartupControl
{
	internal class StartupService
	{
		/// <summary>
		/// The caller's handle and success flag are passed through unchanged; a failed send is only
		/// logged.
		/// </summary>
		internal static void ReportAppLoadComplete(string handle, bool result)
		{
			try
			{
				ReqAppLoadComplete reqAppLoadComplete = new ReqAppLoadComplete();
				reqAppLoadComplete.Handle = handle;
				reqAppLoadComplete.Result = result;
				ReqAppLoadComplete reqAppLoadComplete2 = reqAppLoadComplete;
				Jwsem.IPCSDK.V2.IpcClient.Request.Soft.AppLoadComplete(reqAppLoadComplete2);
			}
			catch (Exception ex)
			{
				BidQH360ClientLog.Client.Print.Error(ResourceStrings.lSfghEuWTu(34), ex);
			}
		}

		/// <summary>
		/// Sends a request with no payload; any exception is logged and swallowed.
		/// </summary>
		internal static void BindGuest()
		{
			try
			{
				Jwsem.IPCSDK.V2.IpcClient.Request.Soft.BindingGuest();
			}
			catch (Exception ex)
			{
				BidQH360ClientLog.Client.Print.Error(ResourceStrings.lSfghEuWTu(68), ex);
			}
		}

		/// <summary>
		/// The add, delete and check methods for startup and for auto-run differ only in their
		/// request type and log message.
		/// </summary>
		internal static void AddStartup()
		{
			try
			{
				ReqAddStartup reqAddStartup = new ReqAddStartup();
				reqAddStartup.Product = EProduct.QH360Bid;
				ReqAddStartup reqAddStartup2 = reqAddStartup;
				Jwsem.IPCSDK.V2.IpcClient.Request.Soft.AddStartup(reqAddStartup2);
			}
			catch (Exception ex)
			{
				BidQH360ClientLog.Client.Print.Error(ResourceStrings.lSfghEuWTu(96), ex);
			}
		}

		internal static void DeleteStartup()
		{
			try
			{
				ReqDeleteStartup reqDeleteStartup = new ReqDeleteStartup();
				reqDeleteStartup.Product = EProduct.QH360Bid;
				ReqDeleteStartup reqDeleteStartup2 = reqDeleteStartup;
				Jwsem.IPCSDK.V2.IpcClient.Request.Soft.DeleteStartup(reqDeleteStartup2);
			}
			catch (Exception ex)
			{
				BidQH360ClientLog.Client.Print.Error(ResourceStrings.lSfghEuWTu(120), ex);
			}
		}

		/// <summary>
		/// On success the SDK result is returned as is. On exception a result with only Status set
		/// to NonentityService is built, so callers must check Status before reading any response
		/// data.
		/// </summary>
		internal static IpcResult<ResCheckIsStartup> CheckIsStartup()
		{
			try
			{
				ReqCheckIsStartup reqCheckIsStartup = new ReqCheckIsStartup();
				reqCheckIsStartup.Product = EProduct.QH360Bid;
				ReqCheckIsStartup reqCheckIsStartup2 = reqCheckIsStartup;
				return Jwsem.IPCSDK.V2.IpcClient.Request.Soft.CheckIsStartup(reqCheckIsStartup2, 0);
			}
			catch (Exception ex)
			{
				BidQH360ClientLog.Client.Print.Error(ResourceStrings.lSfghEuWTu(150), ex);
				return new IpcResult<ResCheckIsStartup>
				{
					Status = Jwsem.IPC.Enums.EIpcStatus.NonentityService
				};
			}
		}

		internal static void AddAutoRun()
		{
			try
			{
				ReqAddAutoRun reqAddAutoRun = new ReqAddAutoRun();
				reqAddAutoRun.Product = EProduct.QH360Bid;
				ReqAddAutoRun reqAddAutoRun2 = reqAddAutoRun;
				Jwsem.IPCSDK.V2.IpcClient.Request.Soft.AddAutoRun(reqAddAutoRun2);
			}
			catch (Exception ex)
			{
				BidQH360ClientLog.Client.Print.Error(ResourceStrings.lSfghEuWTu(182), ex);
			}
		}

		internal static void DeleteAutoRun()
		{
			try
			{
				ReqDeleteAutoRun reqDeleteAutoRun = new ReqDeleteAutoRun();
				reqDeleteAutoRun.Product = EProduct.QH360Bid;
				ReqDeleteAutoRun reqDeleteAutoRun2 = reqDeleteAutoRun;
				Jwsem.IPCSDK.V2.IpcClient.Request.Soft.DeleteAutoRun(reqDeleteAutoRun2);
			}
			catch (Exception ex)
			{
				BidQH360ClientLog.Client.Print.Error(ResourceStrings.lSfghEuWTu(206), ex);
			}
		}

		/// <summary>
		/// Mirrors CheckIsStartup for the auto-run entry, including the NonentityService result
		/// when the call throws.
		/// </summary>
		internal static IpcResult<ResCheckIsAutoRun> CheckIsAutoRun()
		{
			try
			{
				ReqCheckIsAutoRun reqCheckIsAutoRun = new ReqCheckIsAutoRun();
				reqCheckIsAutoRun.Product = EProduct.QH360Bid;
				ReqCheckIsAutoRun reqCheckIsAutoRun2 = reqCheckIsAutoRun;
				return Jwsem.IPCSDK.V2.IpcClient.Request.Soft.CheckIsAutoRun(reqCheckIsAutoRun2, 0);
			}
			catch (Exception ex)
			{
				BidQH360ClientLog.Client.Print.Error(ResourceStrings.lSfghEuWTu(236), ex);
				return new IpcResult<ResCheckIsAutoRun>
				{
					Status = Jwsem.IPC.Enums.EIpcStatus.NonentityService
				};
			}
		}

		/// <summary>
		/// Reports activation with no payload; failures are logged only.
		/// </summary>
		internal static void NotifyActivated()
		{
			try
			{
				Jwsem.IPCSDK.V2.IpcClient.Request.Soft.Activated();
			}
			catch (Exception ex)
			{
				BidQH360ClientLog.Client.Print.Error(ResourceStrings.lSfghEuWTu(268), ex);
			}
		}
	}
}
