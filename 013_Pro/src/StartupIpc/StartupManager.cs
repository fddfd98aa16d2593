/*
 * Sends requests from the helper to the main framework over IPC: load completion, guest binding,
 * browser activation, and adding, removing and querying both the startup entry and auto-run. Each
 * method builds its request, tags it with EProductCode.Helper where the request has a product, and
 * calls IpcClient.Request.Soft. Exceptions are logged with a string-table message and not
 * rethrown. The two query methods instead return a result with HandleException status, so callers
 * must check Status rather than catch.
 */
using Jw.Control.IPC;
using Jw.Common;
using Jwsem.MainSDK.V2;
using Jwsem.MainSDK.V2.MyModels.User;
using Jwsem.MQSDK;
using Pro.BidQH360.AccountManager;
using Pro.BidQH360.Client.Common;
using Pro.BidQH360.Common;
using Pro.Common;
using System;
using System.Windows;


namespace StartupIpc
{
internal class StartupManager
{
    /// <summary>
    /// 软件加载完成
    /// </summary>
    /// <param name="handle">句柄</param>
    /// <param name="result">结果</param>
    internal static void ReportAppLoadComplete(string handle, bool result)
    {
        try
        {
			// The handle and the load result are forwarded unchanged.
			var req = new ReqAppLoadComplete();
			req.Handle = handle;
			req.Result = result;
            IpcClient.Request.Soft.AppLoadComplete(req);
        }
        catch (Exception ex)
        {
			BidQH360ClientLog.Client.Print.Error(ResourceStrings.StringTable.GetString(34), ex);
        }
    }

    /// <summary>
    /// 通知主框架,助手所有账户信息已绑定完毕
    /// </summary>
    internal static void BindGuest()
    {
        try
        {
            // No payload is sent; the call only signals that binding has finished.
            IpcClient.Request.Soft.BindingGuest();
        }
        catch (Exception ex)
        {
			BidQH360ClientLog.Client.Print.Error(ResourceStrings.StringTable.GetString(68), ex);
        }
    }

    /// <summary>
    /// 添加助手开机自动启动
    /// </summary>
    internal static void AddStartup()
    {
        try
        {
            var req = new ReqAddStartup();
            // The product code selects which product's entry is added; the delete and check calls
            // send the same code so they act on that same entry.
            req.Product = (int)EProductCode.Helper;
            IpcClient.Request.Soft.AddStartup(req);
        }
        catch (Exception ex)
        {
            BidQH360ClientLog.Client.Print.Error(ResourceStrings.StringTable.GetString(96), ex);
        }
    }

    /// <summary>
    /// 删除助手开机自动启动
    /// </summary>
    internal static void DeleteStartup()
    {
        try
        {
            var req = new ReqDeleteStartup();
            req.Product = (int)EProductCode.Helper;
            IpcClient.Request.Soft.DeleteStartup(req);
        }
        catch (Exception ex)
        {
            BidQH360ClientLog.Client.Print.Error(ResourceStrings.StringTable.GetString(120), ex);
        }
    }

    /// <summary>
    /// 获取助手开机自动启动状态
    /// </summary>
    internal static IpcResult<ResCheckIsStartup> CheckIsStartup()
    {
        try
        {
            var req = new ReqCheckIsStartup();
            req.Product = (int)EProductCode.Helper;
            // The IPC result is returned as received, and only a thrown exception becomes a
            // HandleException result.
            return IpcClient.Request.Soft.CheckIsStartup(req, 0);
        }
        catch (Exception ex)
        {
            BidQH360ClientLog.Client.Print.Error(ResourceStrings.StringTable.GetString(150), ex);
            // Failure is reported through Status instead of an exception, so callers get a result
            // object on this path.
            return new IpcResult<ResCheckIsStartup>() { Status = EIpcStatus.HandleException };
        }
    }

    /// <summary>
    /// 添加助手随电脑启动自动开机
    /// </summary>
    internal static void AddAutoRun()
    {
        try
        {
            var req = new ReqAddAutoRun();
            // Auto-run uses its own requests, separate from startup, though both carry the Helper
            // product code.
            req.Product = (int)EProductCode.Helper;
            IpcClient.Request.Soft.AddAutoRun(req);
        }
        catch (Exception ex)
        {
            BidQH360ClientLog.Client.Print.Error(ResourceStrings.StringTable.GetString(182), ex);
        }
    }

    /// <summary>
    /// 删除助手随电脑启动自动开机
    /// </summary>
    internal static void DeleteAutoRun()
    {
        try
        {
            var req = new ReqDeleteAutoRun();
            req.Product = (int)EProductCode.Helper;
            IpcClient.Request.Soft.DeleteAutoRun(req);
        }
        catch (Exception ex)
        {
            BidQH360ClientLog.Client.Print.Error(ResourceStrings.StringTable.GetString(206), ex);
        }
    }

    /// <summary>
    /// 获取助手随电脑启动自动开机状态
    /// </summary>
    internal static IpcResult<ResCheckIsAutoRun> CheckIsAutoRun()
    {
        try
        {
            var req = new ReqCheckIsAutoRun();
            req.Product = (int)EProductCode.Helper;
            // As with CheckIsStartup, the IPC result is passed straight back to the caller.
            return IpcClient.Request.Soft.CheckIsAutoRun(req, 0);
        }
        catch (Exception ex)
        {
            BidQH360ClientLog.Client.Print.Error(ResourceStrings.StringTable.GetString(236), ex);
            return new IpcResult<ResCheckIsAutoRun>() { Status = EIpcStatus.HandleException };
        }
    }

    /// <summary>
    /// 提示浏览器已激活
    /// </summary>
    internal static void NotifyActivated()
    {
        try
        {
            // No payload is sent; the request only signals activation.
            IpcClient.Request.Soft.Activated();
        }
        catch (Exception ex)
        {
            BidQH360ClientLog.Client.Print.Error(ResourceStrings.StringTable.GetString(268), ex);
        }
    }
}
}
