/*
 * Handles session IPC notifications from the main framework. The session update reads a JSON
 * session payload and passes its session ID and access token to ApiConfigSet. The pay notification
 * is accepted only for the Helper product code. Both handlers return quietly on a null head or
 * request, and they log any exception raised while handling without rethrowing it.
 */
using Jw.Control.IPC;
using Pro.BidQH360.Client.Common;
using Pro.BidQH360.Common;
using Pro.Common;
using Jwsem.MainSDK.V2;
using Jwsem.MainSDK.V2.Common;
using System;

namespace SessionIpc
{
    internal class SessionIpcHandlers
    {
        /// <summary>
        /// （付费通知 ---当充值或续费是通知）
        /// </summary>
        internal static void HandlePayComplete(IpcReqHead head, ReqPayComplete req)
        {
            try
            {
                if (head == null || req == null || req.ProductID != (int)Jw.Common.EProductCode.Helper)
                {
                    return;
                }
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.Client.Print.Error(ResourceStrings.StringTable.GetString(362), ex);
                return;
            }
        }

        /// <summary>
        /// 同步Session
        /// </summary>
        internal static void HandleUpdateSession(IpcReqHead head, ReqUpdateSession req)
        {
            try
            {
                if (head == null || req == null)
                {
                    return;
                }
                // Session is JSON text that is deserialized into the session response model.
                var resUserInfo = MyJson.Deserialize<ResSession>(req.Session);

                if (resUserInfo == null)
                {
                    return;
                }

                if (resUserInfo != null)
                {
                    // The session ID and the access token are set together from the same payload,
                    // so they stay in step.
                    ApiConfigSet.SetSessionId(resUserInfo.SessionID, resUserInfo.Accesstoken);
                }
            }
            catch (Exception ex)
            {
				BidQH360ClientLog.Client.Print.Error(ResourceStrings.StringTable.GetString(388), ex);
                return;
            }
        }

    }
}
