/*
 * Wraps outgoing software and account requests sent through IpcClient.Request. Each method puts
 * its call or calls in one try block and logs any exception under a tag of its own. The startup
 * and auto-run requests are all stamped with product 112. The void methods give the caller no sign
 * of failure. The two check methods return an IpcResult whose Status is PostError when the call
 * threw, so callers must check Status before trusting Body.
 */
using Jw.Control.IPC;
using Pro.BidSogou.Client.Common;
using System;
using System.Runtime.CompilerServices;

namespace ClientIpcHandlers
{
    class SoftwareIpcRequests
    {
        /// <summary>
        /// Forwards the given handle and success flag as a load-complete report, passing the handle
        /// on without any check.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ReportAppLoadComplete(string handle, bool isSuccess)
        {
try
{
ReqAppLoadComplete reqAppLoadComplete = new ReqAppLoadComplete();
reqAppLoadComplete.Handle = handle;
reqAppLoadComplete.Result = isSuccess;
IpcClient.Request.Soft.AppLoadComplete(reqAppLoadComplete);
}
catch (Exception ex)
{
BidSogouClientLog.Client.Print.Error("UploadSurfaceResult", ex);
}
        }

        

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void BindGuest()
        {
            try
            {
                IpcClient.Request.Soft.BindingGuest();
            }
            catch (Exception ex)
            {
                BidSogouClientLog.Client.Print.Error("BindingGuest", ex);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
internal static void AddStartup()
{
 try
 {
  ReqAddStartup reqAddStartup = new ReqAddStartup();
  // 112 is the product value used by every startup and auto-run request here, and it is also the
  // product ID that the payment handler filters on.
  reqAddStartup.Product = 112;
  IpcClient.Request.Soft.AddStartup(reqAddStartup);
 }
 catch (Exception ex)
 {
  BidSogouClientLog.Client.Print.Error("UAddStartup", ex);
 }
}

[MethodImpl(MethodImplOptions.NoInlining)]
internal static void DeleteStartup()
{
 try
 {
  ReqDeleteStartup reqDeleteStartup = new ReqDeleteStartup();
  reqDeleteStartup.Product = 112;
  IpcClient.Request.Soft.DeleteStartup(reqDeleteStartup);
 }
 catch (Exception ex)
 {
  BidSogouClientLog.Client.Print.Error("UDeleteStartup", ex);
 }
}

[MethodImpl(MethodImplOptions.NoInlining)]
internal static IpcResult<ResCheckIsStartup> IsStartup()
{
 // result is assigned on both paths, so a throwing call still gives the caller an IpcResult, with
 // Status PostError and no Body set.
 IpcResult<ResCheckIsStartup> result;
 try
 {
  ReqCheckIsStartup reqCheckIsStartup = new ReqCheckIsStartup();
  reqCheckIsStartup.Product = 112;
  result = IpcClient.Request.Soft.CheckIsStartup(reqCheckIsStartup, 0);
 }
 catch (Exception ex)
 {
  BidSogouClientLog.Client.Print.Error("UCheckIsStartUp", ex);
  result = new IpcResult<ResCheckIsStartup>
  {
   Status = EIpcStatus.PostError
  };
 }
 return result;
}

[MethodImpl(MethodImplOptions.NoInlining)]
internal static void AddAutoRun()
{
 try
 {
  ReqAddAutoRun reqAddAutoRun = new ReqAddAutoRun();
  reqAddAutoRun.Product = 112;
  IpcClient.Request.Soft.AddAutoRun(reqAddAutoRun);
 }
 catch (Exception ex)
 {
  BidSogouClientLog.Client.Print.Error("UAddAutoRun", ex);
 }
}

[MethodImpl(MethodImplOptions.NoInlining)]
internal static void DeleteAutoRun()
{
 try
 {
  ReqDeleteAutoRun reqDeleteAutoRun = new ReqDeleteAutoRun();
  reqDeleteAutoRun.Product = 112;
  IpcClient.Request.Soft.DeleteAutoRun(reqDeleteAutoRun);
 }
 catch (Exception ex)
 {
  BidSogouClientLog.Client.Print.Error("UDeleteAutoRun", ex);
 }
}

[MethodImpl(MethodImplOptions.NoInlining)]
internal static IpcResult<ResCheckIsAutoRun> IsAutoRun()
{
 // Same pattern as IsStartup: on an exception the caller gets Status PostError instead of an
 // exception.
 IpcResult<ResCheckIsAutoRun> result;
 try
 {
  ReqCheckIsAutoRun reqCheckIsAutoRun = new ReqCheckIsAutoRun();
  reqCheckIsAutoRun.Product = 112;
  result = IpcClient.Request.Soft.CheckIsAutoRun(reqCheckIsAutoRun, 0);
 }
 catch (Exception ex)
 {
  BidSogouClientLog.Client.Print.Error("UCheckIsAutoRun", ex);
  result = new IpcResult<ResCheckIsAutoRun>
  {
   Status = EIpcStatus.PostError
  };
 }
 return result;
}


/// <summary>
/// Sends DeleteAcc with a new ReqAddAcc whose Acc is left unset, then sends Activated. Both calls
/// share one try, so if the delete call throws, Activated is never sent.
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining)]
internal static void ClearAccountsAndActivate()
{
 try
 {
  IpcClient.Request.Acc.DeleteAcc(new ReqAddAcc());
  IpcClient.Request.Soft.Activated();
 }
 catch (Exception ex)
 {
  BidSogouClientLog.Client.Print.Error("USignOut", ex);
 }
}

/// <summary>
/// Unlike ClearAccountsAndActivate, this carries the caller's acc string in the request; a null or
/// empty acc is sent as is.
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining)]
internal static void DeleteAccount(string acc)
{
 try
 {
  IpcClient.Request.Acc.DeleteAcc(new ReqAddAcc
  {
   Acc = acc
  });
 }
 catch (Exception ex)
 {
  BidSogouClientLog.Client.Print.Error("UDeleteAccount", ex);
 }
}
    }
}
