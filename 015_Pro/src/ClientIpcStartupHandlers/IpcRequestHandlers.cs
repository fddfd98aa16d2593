/*
 * Sends outgoing requests to another process through IpcClient.Request.Soft and handles incoming
 * account, payment and session requests. Every method except CheckAccountUsing wraps its work in a
 * try/catch that logs the exception with a string-table message and swallows it, so no failure
 * reaches the caller. The two check methods return an InnerError result on exception. Incoming
 * handlers return silently on a null head or request, or on the wrong platform or product. The
 * account handlers refresh the shared list in AppGlobal and call a registered UI callback when the
 * first account arrives, while DeleteResult is a plain holder for one account's outcome.
 */
namespace ClientIpcStartupHandlers {
    
    
    /// <summary>
    /// Outgoing requests. Every request built here sets Product to 114, the same value
    /// HandlePayComplete filters on, so a change to it must be made in all of these places
    /// together.
    /// </summary>
    internal class StartupRequests {
        
        /// <summary>
        /// Copies handle and result into the request unchecked, and returns nothing, so the caller
        /// cannot tell whether the send succeeded or the exception was logged under message 316.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void NotifyAppLoadComplete(string handle, bool result) {
            try {
                Jw.Control.IPC.ReqAppLoadComplete request = new Jw.Control.IPC.ReqAppLoadComplete();
                request.Handle = handle;
                request.Result = result;
                Jw.Control.IPC.IpcClient.Request.Soft.AppLoadComplete(request);
            }
            catch (System.Exception ex) {
                Pro.BidShenma.Client.Common.BidShenmaClientLog.Client.Print.Error(StringResources.StringTable.GetString(316), ex);
            }
        }

        /// <summary>
        /// Sends a request with no payload; like the other void senders, any failure is only
        /// logged.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void RequestBindGuest() {
            try {
                Jw.Control.IPC.IpcClient.Request.Soft.BindingGuest();
            }
            catch (System.Exception ex) {
                Pro.BidShenma.Client.Common.BidShenmaClientLog.Client.Print.Error(StringResources.StringTable.GetString(350), ex);
            }
        }

        /// <summary>
        /// The registration calls come in pairs, add and delete, each with its own log message, so
        /// a failure in one is reported apart from its partner.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void AddStartup() {
            try {
                Jw.Control.IPC.ReqAddStartup request = new Jw.Control.IPC.ReqAddStartup();
                request.Product = 114;
                Jw.Control.IPC.IpcClient.Request.Soft.AddStartup(request);
            }
            catch (System.Exception ex) {
                Pro.BidShenma.Client.Common.BidShenmaClientLog.Client.Print.Error(StringResources.StringTable.GetString(378), ex);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void DeleteStartup() {
            try {
                Jw.Control.IPC.ReqDeleteStartup request = new Jw.Control.IPC.ReqDeleteStartup();
                request.Product = 114;
                Jw.Control.IPC.IpcClient.Request.Soft.DeleteStartup(request);
            }
            catch (System.Exception ex) {
                Pro.BidShenma.Client.Common.BidShenmaClientLog.Client.Print.Error(StringResources.StringTable.GetString(402), ex);
            }
        }

        /// <summary>
        /// Returns the IPC result exactly as received, including any non-OK status it carries; only
        /// an exception is turned into an InnerError result here.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static Jw.Control.IPC.IpcResult<Jw.Control.IPC.ResCheckIsStartup> CheckIsStartup() {
            try {
                Jw.Control.IPC.ReqCheckIsStartup request = new Jw.Control.IPC.ReqCheckIsStartup();
                request.Product = 114;
                return Jw.Control.IPC.IpcClient.Request.Soft.CheckIsStartup(request, 0);
            }
            catch (System.Exception ex) {
                Pro.BidShenma.Client.Common.BidShenmaClientLog.Client.Print.Error(StringResources.StringTable.GetString(432), ex);
                // Only Status is assigned on this path and Body is left as the default object
                // creation gives it, so callers should test Status before reading Body.
                return new Jw.Control.IPC.IpcResult<Jw.Control.IPC.ResCheckIsStartup>() {
                    Status = Jw.Control.IPC.EIpcStatus.InnerError
                };
            }
        }

        /// <summary>
        /// Mirrors AddStartup and DeleteStartup for the auto-run setting, with the same product
        /// value and separate log messages.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void AddAutoRun() {
            try {
                Jw.Control.IPC.ReqAddAutoRun request = new Jw.Control.IPC.ReqAddAutoRun();
                request.Product = 114;
                Jw.Control.IPC.IpcClient.Request.Soft.AddAutoRun(request);
            }
            catch (System.Exception ex) {
                Pro.BidShenma.Client.Common.BidShenmaClientLog.Client.Print.Error(StringResources.StringTable.GetString(464), ex);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void DeleteAutoRun() {
            try {
                Jw.Control.IPC.ReqDeleteAutoRun request = new Jw.Control.IPC.ReqDeleteAutoRun();
                request.Product = 114;
                Jw.Control.IPC.IpcClient.Request.Soft.DeleteAutoRun(request);
            }
            catch (System.Exception ex) {
                Pro.BidShenma.Client.Common.BidShenmaClientLog.Client.Print.Error(StringResources.StringTable.GetString(488), ex);
            }
        }

        /// <summary>
        /// Follows the same pattern as CheckIsStartup: pass-through result on success,
        /// InnerError-status result after logging on exception.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static Jw.Control.IPC.IpcResult<Jw.Control.IPC.ResCheckIsAutoRun> CheckIsAutoRun() {
            try {
                Jw.Control.IPC.ReqCheckIsAutoRun request = new Jw.Control.IPC.ReqCheckIsAutoRun();
                request.Product = 114;
                return Jw.Control.IPC.IpcClient.Request.Soft.CheckIsAutoRun(request, 0);
            }
            catch (System.Exception ex) {
                Pro.BidShenma.Client.Common.BidShenmaClientLog.Client.Print.Error(StringResources.StringTable.GetString(518), ex);
                return new Jw.Control.IPC.IpcResult<Jw.Control.IPC.ResCheckIsAutoRun>() {
                    Status = Jw.Control.IPC.EIpcStatus.InnerError
                };
            }
        }

        /// <summary>
        /// Sends a request with no payload; nothing is returned and failures are only logged.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void NotifyActivated() {
            try {
                Jw.Control.IPC.IpcClient.Request.Soft.Activated();
            }
            catch (System.Exception ex) {
                Pro.BidShenma.Client.Common.BidShenmaClientLog.Client.Print.Error(StringResources.StringTable.GetString(550), ex);
            }
        }
    }
}

namespace Ipc {
    
    
    /// <summary>
    /// Handlers for requests arriving from the other process, each taking a request head and a
    /// typed request body.
    /// </summary>
    internal class AccountRequests {
        
        /// <summary>
        /// The head is not read beyond its null check, but a null head still causes the request to
        /// be ignored.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void AddAgent(Jw.Control.IPC.IpcReqHead head, Jw.Control.IPC.ReqAddAgent request) {
            try {
                if ((object.ReferenceEquals(head, null) || object.ReferenceEquals(request, null))) {
                    return;
                }
                if ((request.Platform != 8)) {
                    return;
                }
                // The count is taken before FreshAccountList, so it reflects the accounts held
                // before this request, not after the refresh.
                bool isFirstAdd = (0 == Pro.BidShenma.Common.AppGlobal.CurrentAccounts.Count);
                Pro.BidShenma.Common.AppGlobal.FreshAccountList();
                // The callback fires only when a handler is registered, the list was empty before
                // and UserAccounts is non-empty after. For example, 0 accounts before and 1 after
                // fires it; 2 before and 3 after does not.
                if (((null != Pro.BidShenma.Common.AppGlobal.AccountAddUIHandler) 
                            && (isFirstAdd && (0 < Pro.BidShenma.Common.AppGlobal.UserAccounts.Count)))) {
                    Pro.BidShenma.AccountManager.AccountEventArgs args = new Pro.BidShenma.AccountManager.AccountEventArgs();
                    // Enumerable.First is safe here only because the condition above already
                    // required UserAccounts to hold at least one entry. The account passed on is
                    // looked up by that first entry's Aid.
                    args.Account = Pro.BidShenma.Common.AppGlobal.GetCurrentAccount(System.Linq.Enumerable.First(Pro.BidShenma.Common.AppGlobal.UserAccounts).Aid);
                    args.IsFirstAdd = isFirstAdd;
                    // This path always turns the download tip off.
                    args.IsShowDownLoadTip = false;
                    Pro.BidShenma.Common.AppGlobal.AccountAddUIHandler(args);
                }
            }
            catch (System.Exception ex) {
                Pro.BidShenma.Client.Common.BidShenmaClientLog.Client.Print.Error(StringResources.StringTable.GetString(586), ex);
            }
        }

        /// <summary>
        /// Has no try/catch and does not read head or request, so even null arguments give Status
        /// OK with IsUsing false.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static Jw.Control.IPC.IpcResult<Jw.Control.IPC.ResAccIsUsing> CheckAccountUsing(Jw.Control.IPC.IpcReqHead head, Jw.Control.IPC.ReqAccIsUsing request) {
            Jw.Control.IPC.IpcResult<Jw.Control.IPC.ResAccIsUsing> result = new Jw.Control.IPC.IpcResult<Jw.Control.IPC.ResAccIsUsing>();
            result.Status = Jw.Control.IPC.EIpcStatus.OK;
            result.Body = new Jw.Control.IPC.ResAccIsUsing();
            result.Body.IsUsing = false;
            return result;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void DeleteAccounts(Jw.Control.IPC.IpcReqHead head, Jw.Control.IPC.ReqDeleteAcc request) {
            // A request is dropped with no log when its platform is not 8 or its AccIDs list is
            // null or empty. Otherwise the whole list is handed to AppGlobal.DeleteAccount in one
            // call.
            try {
                if ((object.ReferenceEquals(head, null) || object.ReferenceEquals(request, null))) {
                    return;
                }
                if (((request.Platform != 8) 
                            || (object.ReferenceEquals(request.AccIDs, null) || (0 >= request.AccIDs.Count)))) {
                    return;
                }
                Pro.BidShenma.Common.AppGlobal.DeleteAccount(request.AccIDs);
            }
            catch (System.Exception ex) {
                Pro.BidShenma.Client.Common.BidShenmaClientLog.Client.Print.Error(StringResources.StringTable.GetString(606), ex);
            }
        }

        /// <summary>
        /// Acc carries the account as a JSON string. A null or empty string, or a deserialization
        /// result of null, ends the handler quietly. An exception thrown while parsing is caught
        /// and logged under message 628.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void AddAccount(Jw.Control.IPC.IpcReqHead head, Jw.Control.IPC.ReqAddAcc request) {
            try {
                if ((object.ReferenceEquals(head, null) || (object.ReferenceEquals(request, null) || string.IsNullOrEmpty(request.Acc)))) {
                    return;
                }
                Jwsem.MainSDK.V2.MyModels.User.ResAccList account = Pro.Common.MyJson.Deserialize<Jwsem.MainSDK.V2.MyModels.User.ResAccList>(request.Acc);
                if (object.ReferenceEquals(account, null)) {
                    return;
                }
                // Only accounts whose platform is 8, as in AddAgent, go on to refresh the list; any other
                // platform returns here with no change and no error.
                if ((account.Plat != Jw.Common.EPlatform.Shenma)) {
                    return;
                }
                // From here on the steps match AddAgent: the first-add test is taken before the
                // refresh, and the UI callback is reached only when the list goes from empty to
                // non-empty.
                bool isFirstAdd = (0 == Pro.BidShenma.Common.AppGlobal.CurrentAccounts.Count);
                Pro.BidShenma.Common.AppGlobal.FreshAccountList();
                if (((null != Pro.BidShenma.Common.AppGlobal.AccountAddUIHandler) 
                            && (isFirstAdd && (0 < Pro.BidShenma.Common.AppGlobal.UserAccounts.Count)))) {
                    Pro.BidShenma.AccountManager.AccountEventArgs args = new Pro.BidShenma.AccountManager.AccountEventArgs();
                    args.Account = Pro.BidShenma.Common.AppGlobal.GetCurrentAccount(System.Linq.Enumerable.First(Pro.BidShenma.Common.AppGlobal.UserAccounts).Aid);
                    args.IsFirstAdd = isFirstAdd;
                    args.IsShowDownLoadTip = false;
                    Pro.BidShenma.Common.AppGlobal.AccountAddUIHandler(args);
                }
            }
            catch (System.Exception ex) {
                Pro.BidShenma.Client.Common.BidShenmaClientLog.Client.Print.Error(StringResources.StringTable.GetString(628), ex);
            }
        }
    }
}

namespace Session {
    
    
    /// <summary>
    /// Handlers for payment and session requests from the other process.
    /// </summary>
    internal class PaymentSessionRequests {
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void HandlePayComplete(Jw.Control.IPC.IpcReqHead head, Jw.Control.IPC.ReqPayComplete request) {
            try {
                if ((object.ReferenceEquals(head, null) || object.ReferenceEquals(request, null))) {
                    return;
                }
                // Requests for any product other than 114, the value the startup requests send,
                // end here.
                if ((request.ProductID != 114)) {
                    return;
                }
            }
            catch (System.Exception ex) {
                Pro.BidShenma.Client.Common.BidShenmaClientLog.Client.Print.Error(StringResources.StringTable.GetString(644), ex);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void UpdateSession(Jw.Control.IPC.IpcReqHead head, Jw.Control.IPC.ReqUpdateSession request) {
            try {
                if ((object.ReferenceEquals(head, null) 
                            || (object.ReferenceEquals(request, null) || string.IsNullOrEmpty(request.Session)))) {
                    return;
                }
                Jwsem.MainSDK.V2.ResSession session = Pro.Common.MyJson.Deserialize<Jwsem.MainSDK.V2.ResSession>(request.Session);
                if ((false == object.ReferenceEquals(session, null))) {
                    Jwsem.MainSDK.V2.Common.ApiConfigSet.SetSessionId(session.SessionID, session.Accesstoken);
                }
            }
            catch (System.Exception ex) {
                Pro.BidShenma.Client.Common.BidShenmaClientLog.Client.Print.Error(StringResources.StringTable.GetString(670), ex);
            }
        }
    }
}

namespace Pro.BidShenma.Common {
    
    
    /// <summary>
    /// Plain data object for the outcome of deleting one account: the account id, a success flag
    /// and a message. Until they are set, these read as 0, false and null.
    /// </summary>
    public class DeleteResult {
        
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private long accountId;
        
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool result;
        
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string message;
        
        /// <summary>
        /// Holds the id of the account this outcome refers to.
        /// </summary>
        public long AccountID {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return this.accountId;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
                this.accountId = value;
            }
        }
        
        /// <summary>
        /// True when the delete for AccountID succeeded, false otherwise, including when the value
        /// is never set.
        /// </summary>
        public bool Result {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return this.result;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
                this.result = value;
            }
        }
        
        /// <summary>
        /// Free text to go with Result; it stays null unless assigned.
        /// </summary>
        public string Message {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return this.message;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
                this.message = value;
            }
        }
    }
}
