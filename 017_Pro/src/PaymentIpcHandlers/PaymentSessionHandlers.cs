/*
 * Handles payment and session IPC notifications. Both handlers return early on a null head or
 * request and log exceptions instead of rethrowing them. UpdateSession parses the JSON session
 * string and, when parsing gives an object, stores its session ID and access token through
 * ApiConfigSet.SetSessionId.
 */
using System;
using System.Runtime.CompilerServices;
using Jw.Control.IPC;
using Jwsem.MainSDK.V2;
using Jwsem.MainSDK.V2.Common;
using Pro.Common;

namespace PaymentIpcHandlers
{
    class PaymentSessionHandlers
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void OnPayComplete(IpcReqHead head, ReqPayComplete request)
        {
            try
            {
                if (head == null || request == null)
                {
                    return;
                }
                // Notifications for any product ID other than 112 return here.
                bool flag = request.ProductID != 112;
                if (flag)
                {
                    return;
                }
            }
            catch (Exception ex)
            {
                Pro.BidSogou.Client.Common.BidSogouClientLog.Client.Print.Error("PayComplete", ex);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void UpdateSession(IpcReqHead head, ReqUpdateSession request)
        {
            try
            {
                if (head == null || request == null
                                || string.IsNullOrEmpty(request.Session))
                {
                    return;
                }
                // Null or empty Session text was rejected above, so only non-empty text is parsed;
                // a null result skips SetSessionId.
                ResSession resSession = MyJson.Deserialize<ResSession>(request.Session);
                if (resSession != null)
                {
                    ApiConfigSet.SetSessionId(resSession.SessionID, resSession.Accesstoken);
                }
            }
            catch (Exception ex)
            {
                Pro.BidSogou.Client.Common.BidSogouClientLog.Client.Print.Error("FreshSession", ex);
            }
        }
    }
}
