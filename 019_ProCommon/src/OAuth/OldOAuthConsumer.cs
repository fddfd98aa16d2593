using Pro.Common.Background;
using Pro.Common.Logging;
using System;
using System.Collections.Specialized;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using Pro.Common.Components;
using Pro.Common.UI.Collections;
using Pro.Common;
namespace Pro.Common.OAuth
{
    /// <summary>
    /// Reads a streamed response line by line on a worker thread and hands each line to the
    /// callback on the given dispatcher. Runs until the stream ends, the request is stopped or the
    /// worker is told to stop.
    /// </summary>
    internal class BackgroundReadStreamJob : IJob
    {
        public string Name { get { return "BackgroundReadStreamJob"; } }
        /// <summary>
        /// LongRunning because the job stays in its loop for as long as the stream is open.
        /// </summary>
        public JobPriority Priority { get { return JobPriority.LongRunning; } }

        private OldOAuthConsumerBase _consumer;
        private WebResponseStreamRequest _request;
        private Action<string> _readCallback;
        private System.Windows.Threading.Dispatcher _callbackDispatcher;

        public BackgroundReadStreamJob(OldOAuthConsumerBase consumer, WebResponseStreamRequest request, Action<string> readCallback, System.Windows.Threading.Dispatcher callbackDispatcher)
        {
            _consumer = consumer;
            _request = request;
            _readCallback = readCallback;
            _callbackDispatcher = callbackDispatcher;
        }
        public void ExecuteJob(Worker worker)
        {
            Log.Info("BackgroundReadStreamJob STARTING.");

            // Disposing the reader also disposes the response stream, so the stream is released on
            // every exit path, including the catch.
            using (StreamReader reader = new StreamReader(_request.Response.GetResponseStream()))
            {
                try
                {
                    Log.Debug("BackgroundReadStreamJob entering main thread loop.");
                    while (worker.ShouldRun)
                    {
                        // Stop or Dispose on the returned StreamRequest only sets the flag; the
                        // response is closed here, on the worker thread, on the next loop pass
                        // after the flag is seen.
                        if (!_request.IsAlive)
                        {
                            Log.Debug($"BackgroundReadStreamJob IsAlive={_request.IsAlive.ToString()}");
                            _request.Response.Close();
                            break;
                        }

                        if (!reader.EndOfStream)
                        {
                            // Drains every line already buffered before stalling, so a burst of
                            // lines is delivered without a pause between them.
                            while (reader.Peek() >= 0)
                            {
                                var str = reader.ReadLine();
                                // str is a fresh local on each loop pass, so each queued callback
                                // gets its own line rather than the last one read. Callbacks run
                                // on the dispatcher in the order lines were read, after this loop
                                // has moved on.
                                _callbackDispatcher.InvokeAsync(() => _readCallback?.Invoke(str));
                            }
                        }
                        else if (reader.EndOfStream)
                            break;

                        // Yields between polls so a long-lived stream does not spin the worker
                        // while no data is buffered.
                        worker.Stall();
                    }
                }
                catch (Exception e)
                {
                    Log.Error($"BackgroundReadStreamJob failed while executing job. Stream is terminated. Exception:  \"{e.Message}\"");
                    _request?.Response?.Close();
                    _request?.Stop();
                }
            }

            Log.Info("BackgroundReadStreamJob ENDING.");
        }
    }

    /// <summary>
    /// Runs one SendRequest on a worker thread and hands the body to the callback on the given
    /// dispatcher. Failures arrive as an empty string, because SendRequest returns that instead of
    /// throwing.
    /// </summary>
    internal class BackgroundRequestJob : IJob
    {
        public string Name { get { return "BackgroundRequestJob"; } }
        public JobPriority Priority { get { return JobPriority.Normal; } }

        private OldOAuthConsumerBase _consumer;
        private string _url;
        private Action<string> _completedCallback;
        private System.Windows.Threading.Dispatcher _callbackDispatcher;
        private string _method;
        private string _contentType;
        private string _payload;
        private NameValueCollection _headerParameters;

        public BackgroundRequestJob(OldOAuthConsumerBase consumer,
            string url,
            Action<string> completedCallback,
            System.Windows.Threading.Dispatcher callbackDispatcher,
            string method = null,
            string contentType = null,
            string payload = null,
            NameValueCollection headerParameters = null
            )
        {
            _consumer = consumer;
            _url = url;
            _completedCallback = completedCallback;
            _callbackDispatcher = callbackDispatcher;
            _method = method;
            _contentType = contentType;
            _payload = payload;
            _headerParameters = headerParameters;
        }

        public void ExecuteJob(Worker worker)
        {
            var res = _consumer.SendRequest(_url, _method, _contentType, _payload, _headerParameters);
            // The result is captured before dispatch, so the callback never runs on the worker
            // thread.
            _callbackDispatcher.InvokeAsync(() => _completedCallback?.Invoke(res));
        }
    }

    /// <summary>
    /// The base consumer class contains all the functionality and logic necessary to contact an OAuth compliant service, including establishing
    /// a connection and sending requests with OAuth signed credentials and parameters.  Specifically, a consumer is capable beginning an OAuth 
    /// authorization request and using the token and verification values received to finish the authorization process.  After a consumer has properly
    /// authorized a user, the service's API may be accessed with OAuth signed credentials, and the user's authentication will not be required until
    /// such access is revoked.
    /// </summary>
    /// <remarks>
    /// The base consumer operates under the assumption that its authorizing service is being accessed by a consumer running locally on machine in
    /// a browser.  While this is the intended configuration, the behavior of this consumer may be explicitly changed by overriding the members
    /// BeginAuthorization, CompleteAuthorization, and/or SendRequest.  Additional configurations are possible, but may require explicitly
    /// overriding other members. Please refer to the comments for each individual member of this class for information and recommendations
    /// about how to best alter the default behavior of the consumer.
    /// </remarks>
    public abstract class OldOAuthConsumerBase : LinkedNotifyPropertyChangedBase, IConsumer
    {
        #region Constants and structures
        /// <summary>
        /// Tokens are refreshed once they are within this many seconds of expiry; with an expiry of
        /// 12:00:00, any call from 11:55:00 on triggers a refresh.
        /// </summary>
        private const int ExpirationMargin = 300; //seconds

        protected abstract string KeyFragment { get; }
        protected abstract string OnBeginAuthorization(out string requestToken);
        protected abstract string OnCompleteAuthorization(string requestToken, string verifier);
        #endregion Constants and structures

        #region Data members

        private Object _authenticationLock = new Object();

        private CredentialState _authorizationState = CredentialState.Unauthorized;

        private string _authorizationLink = string.Empty;
        private string _requestToken = string.Empty;
        #endregion Data members

        #region Properties
        /// <summary>
        /// The current state of the consumer's authorization status
        /// </summary>
        public CredentialState AuthorizationState { get { return _authorizationState; } private set { SetValue<CredentialState>("AuthorizationState", ref _authorizationState, value, (o, n) => OnPropertyChanged(nameof(IsAuthorized))); } }

        /// <summary>
        /// An indicator of whether or not the consumer is currently authorized
        /// </summary>
        public bool IsAuthorized { get { return AuthorizationState == CredentialState.Authorized; } }
        /// <summary>
        /// Access token
        /// </summary>
        public string AccessToken { get; protected set; }

        /// <summary>
        /// With OAuth1.0a sometimes we need a little more for an access token...
        /// </summary>
        public string AccessTokenSecret { get; protected set; }

        /// <summary>
        /// With OAuth2.0 we may want to refresh authorization
        /// </summary>
        public string RefreshToken { get; protected set; }

        /// <summary>
        /// With OAuth2.0 the acess token may have expiration
        /// </summary>
        public DateTime? AccessTokenExpiry { get; protected set; }
        #endregion Properties

        #region Events
        /// <summary>
        /// An event that is raised when the authorization is successfully completed
        /// </summary>
        public event Action Authorized;

        /// <summary>
        /// An event that is raised when the authorization is revoked
        /// </summary>
        public event Action Deauthorized;
        #endregion Events

        #region Methods
        /// <summary>
        /// Initializes a request from the consumer to establish OAuth credentials with a service, and to request authorization
        /// from the current user to authorize usage of the service.  A URL is returned by the service from which the user may
        /// acknowledge and approve the authorization request.  The approval URL must then be visited for the user to approve the
        /// request.  The URL is generally either automatically visited by bringing up a browser window with the URL as the target,
        /// or by returning an approval link to the caller of this method which may then display the URL as a link to the user.
        /// </summary>
        /// <returns>A URL that the user may visit to approve the authorization request</returns>
        public string BeginAuthorization()
        {
            lock (_authenticationLock)
            {
                // Beginning again while authorized is refused; Deauthorize must be called first to
                // start over.
                if (AuthorizationState == CredentialState.Authorized)
                    throw new InvalidOperationException();
                // A second call while waiting returns the same link instead of asking the service
                // for a new request token, which would orphan the link the user may already have
                // opened.
                if (AuthorizationState == CredentialState.AwaitingAuthorization)
                    return _authorizationLink;

                try
                {
                    _authorizationLink = OnBeginAuthorization(out _requestToken);
                    // State changes only after OnBeginAuthorization returns, so a throw leaves the
                    // consumer Unauthorized and a later call can retry.
                    AuthorizationState = CredentialState.AwaitingAuthorization;
                    return _authorizationLink;
                }
                catch (Exception ex)
                {
                    Log.Error(ex);
                    throw new Exception("Failed to begin authorization", ex);
                }
            }
        }
        
        /// <summary>
        /// Unlike CompleteAuthorization, this does not raise the Authorized event.
        /// </summary>
        protected virtual void Authorize()
        {
            // Without an access token, state stays unchanged and no completion hook runs.
            if (string.IsNullOrEmpty(AccessToken))
                return;

            AuthorizationState = CredentialState.Authorized;
            OnAuthorizationComplete();
        }

        protected virtual void RefreshAccessToken()
        {

        }

        protected void ValidateAccessToken()
        {
            // When AccessTokenExpiry is null the comparison is false, so tokens with no known
            // expiry are never refreshed here.
            if (DateTime.Now.AddSeconds(ExpirationMargin) >= AccessTokenExpiry)
                RefreshAccessToken();
        }

        public bool TryCompleteAuthorization(string url)
        {
            string verifier;
            // The short-circuit means CompleteAuthorization runs only when the URL carries the
            // KeyFragment parameter; a URL without it returns false with no state change.
            return QueryHelper.TryGetValueFromURLQuery(url, KeyFragment, out verifier) && CompleteAuthorization(verifier);
        }

        public Task FinishAuthorizationAsync()
        {
            return Task.CompletedTask;
        }

        protected virtual void OnAuthorizationComplete()
        { }

        /// <summary>
        /// Finishes the authorization process started with BeginAuthorization
        /// </summary>
        /// <remarks>
        /// The verifier value must be the value returned by the service and received by the consumer through usage of
        /// the returned authorization link.
        /// 
        /// Common configuration details may include spinning up an HttpListener to accept the callback request (this is
        /// the technique used by the web consumer) and expecting the verifier to be part of the received callback request
        /// in the form of either a URL query parameter, or posted form parameter.
        /// 
        /// In the event this configuration isn't fully supported, the consumer may be overridden with the behavior
        /// requiring different parameters with which this method may be called.
        /// </remarks>
        /// <param name="verifier">The verifier value returned by the service during the authorization callback request</param>
        /// <returns>True if authorization is completed successfully, and false otherwise</returns>
        public bool CompleteAuthorization(string verifier)
        {
            lock (_authenticationLock)
            {
                // Only valid after BeginAuthorization; calling it in any other state throws rather
                // than returning false.
                if (AuthorizationState != CredentialState.AwaitingAuthorization)
                    throw new InvalidOperationException();

                try
                {
                    // AccessToken is assigned only if OnCompleteAuthorization returns, so a
                    // failure leaves the old token and the AwaitingAuthorization state, and the
                    // same link can be used again.
                    AccessToken = OnCompleteAuthorization(_requestToken, verifier);
                    AuthorizationState = CredentialState.Authorized;

                    OnAuthorizationComplete();

                    // The event is raised while the lock is held, so a handler that calls back
                    // into Begin, Complete or Deauthorize on another thread would wait for it.
                    var ev = Authorized;
                    ev?.Invoke();

                    return true;
                }
                catch (Exception e)
                {
                    // Errors from the service or from handlers are logged and reported as false
                    // rather than thrown.
                    Log.Error(e);
                    return false;
                }
            }
        }

        protected virtual void OnDeauthorize()
        {

        }


        /// <summary>
        /// Deauthorizes the consumer immediately
        /// </summary>
        public virtual void Deauthorize()
        {
            lock (_authenticationLock)
            {
                _authorizationLink = string.Empty;
                _requestToken = string.Empty;
                AccessToken = string.Empty;
                AccessTokenSecret = string.Empty;
                RefreshToken = string.Empty;
                AccessTokenExpiry = null;
                // Everything is cleared before OnDeauthorize and the event run, so hooks and
                // handlers see an Unauthorized consumer with empty tokens.
                AuthorizationState = CredentialState.Unauthorized;

                OnDeauthorize();

                Deauthorized?.Invoke();
            }
        }

        /// <summary>
        /// Used to prepare and return a web request based on a given URL and token string. Additionally, establishes OAuth signatures and
        /// Authorization header as needed
        /// </summary>
        /// <param name="url">The url to initialize the web request to</param>
        /// <returns>A fully initialized and OAuth signed request that is ready to be sent</returns>
        protected abstract HttpWebRequest PrepareRequest(string url);

        protected internal string SendRequest(
            string url,
            string method = null,
            string contentType = null,
            string payload = null,
            NameValueCollection headerParameters = null
            )
        {
            try
            {
                HttpWebRequest request;
                // The lock keeps request signing from reading tokens while authorization or
                // deauthorization is changing them; sending happens outside the lock so slow
                // network calls do not block those operations.
                lock (_authenticationLock)
                {
                    request = PrepareRequest(url);
                }
                if (request != null)
                {
                    // A null method keeps whatever PrepareRequest set.
                    request.Method = method ?? request.Method;
                    if (contentType != null)
                    {
                        // The single contentType sets both Accept and Content-Type, so requests
                        // always ask for the format they send.
                        request.Accept = contentType;
                        request.ContentType = contentType;
                    }
                    if (headerParameters != null && headerParameters.Count > 0)
                    {
                        request.Headers.Add(headerParameters);
                    }

                    // Empty or whitespace payloads are not written, so no body and no
                    // Content-Length are sent for them.
                    if (!string.IsNullOrWhiteSpace(payload))
                    {
                        var content = Encoding.UTF8.GetBytes(payload);
                        // ContentLength is the UTF-8 byte count, not the character count; "é"
                        // gives 2. It must be set before the request stream is opened.
                        request.ContentLength = content.Length;
                        using (var s = request.GetRequestStream())
                        {
                            s.Write(content, 0, content.Length);
                        }
                    }

                    return new StreamReader(request.GetResponse().GetResponseStream()).ReadToEnd();
                }
            }
            catch (Exception e)
            {
                Log.Error(e);
            }
            // Any exception, or a null request from PrepareRequest, ends up here as an empty
            // string.
            return string.Empty;
        }

        /// <summary>
        /// Callbacks go to the calling thread's dispatcher, so call this from the UI thread for
        /// results there.
        /// </summary>
        protected void SendRequestAsync(string url, Action<object, string> completedCallback, object data = null, string method = null, string contentType = null, string payload = null, NameValueCollection headerParameters = null)
        {
            SendRequestAsync(url, completedCallback, data, System.Windows.Threading.Dispatcher.CurrentDispatcher, method, contentType, payload, headerParameters);
        }
        protected void SendRequestAsync(string url, Action<object, string> completedCallback, object data, System.Windows.Threading.Dispatcher callbackDispatcher, string method = null, string contentType = null, string payload = null, NameValueCollection headerParameters = null)
        {
            // The refresh runs on the calling thread, before the job is queued.
            ValidateAccessToken();
            SharedWorkerPool.Queue.AddJob(new BackgroundRequestJob(this, url, (response) => completedCallback(data, response), callbackDispatcher, method, contentType, payload, headerParameters));
        }

        protected StreamRequest SendStreamRequest(string url, Action<object, string> readCallback, object data = null)
        {
            return SendStreamRequest(url, readCallback, data, System.Windows.Threading.Dispatcher.CurrentDispatcher);
        }
        protected StreamRequest SendStreamRequest(string url, Action<object, string> readCallback, object data, System.Windows.Threading.Dispatcher callbackDispatcher)
        {
            try
            {
                ValidateAccessToken();
                // GetResponse blocks the calling thread until response headers arrive; only the
                // reading of lines moves to a worker.
                var streamRequest = new WebResponseStreamRequest(PrepareRequest(url).GetResponse());
                SharedWorkerPool.Queue.AddJob(new BackgroundReadStreamJob(this, streamRequest, (response) => readCallback(data, response), callbackDispatcher));
                return streamRequest;
            }
            catch (Exception e)
            {
                Log.Error(e);
                return null;
            }
        }
        protected void SendStreamRequestAsync(string url, Action<object, StreamRequest> completedCallback, Action<object, string> readCallback, object data = null)
        {
            SendStreamRequestAsync(url, completedCallback, readCallback, data, System.Windows.Threading.Dispatcher.CurrentDispatcher);
        }
        protected void SendStreamRequestAsync(string url, Action<object, StreamRequest> completedCallback, Action<object, string> readCallback, object data, System.Windows.Threading.Dispatcher callbackDispatcher)
        {
            ValidateAccessToken();
            // The whole stream request, including token validation and the blocking GetResponse,
            // runs on a worker; completedCallback runs there too, not on the dispatcher, and
            // receives null if the request failed.
            SharedWorkerPool.Queue.AddJob(new CallbackJob(() => completedCallback?.Invoke(data, SendStreamRequest(url, readCallback, data, callbackDispatcher)), "", JobPriority.Normal));
        }
        #endregion Methods
    }

    public abstract class OAuth2ConsumerBase : OldOAuthConsumerBase
    {
        protected abstract string OnBeginAuthorization();

        /// <summary>
        /// OAuth 2.0 has no request token, so an empty one is passed on to OnCompleteAuthorization.
        /// </summary>
        protected override string OnBeginAuthorization(out string requestToken)
        {
            requestToken = string.Empty;
            return OnBeginAuthorization();
        }
    }
    internal class WebResponseStreamRequest : StreamRequest
    {
        private WebResponse _response;
        internal WebResponse Response => _response;
        internal WebResponseStreamRequest(WebResponse response)
        {
            _response = response;
        }
    }

    /// <summary>
    /// Stopping or disposing only clears the alive flag; the reading job closes the underlying
    /// response when it next sees the flag.
    /// </summary>
    public class StreamRequest : DisposableBase
    {
        public bool IsAlive => _keepAlive;
        /// <summary>
        /// Volatile because Stop is called from the caller's thread while the reading job polls the
        /// flag on a worker thread.
        /// </summary>
        private volatile bool _keepAlive = true;
        public void Stop()
        {
            _keepAlive = false;
        }


        protected override void OnDispose(bool disposeObjects)
        {
            Stop();
        }
    }
}
