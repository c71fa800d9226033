/*
 * Manages one cached, logged-in WCF channel to a server contract. The channel comes either from a
 * factory the caller supplies or from net.tcp URIs taken in turn. The Proxy getter does most of
 * the work: it checks the cached channel with TestConnection. If that fails or nothing is cached,
 * it creates a channel, logs in and keeps the channel only when the login result is Ok. UsingProxy
 * and UsingProxyChannel run caller code against that proxy under a static lock, so calls from
 * different threads run one at a time. Disposal unloads the cached channel when it is open, then
 * closes or aborts it.
 */
using System;
using System.Security.Cryptography;
using System.ComponentModel;
using System.ServiceModel;
using System.ServiceModel.Channels;
using IT.Logger;

namespace IT.Server
{
    internal class ItClientBase<IServer>
        : Disposable
        , IT.Logger.ILogger
        where IServer: class,IServerBase
    {
        /// <summary>
        /// Factory for a new, still unauthenticated channel. The URI constructor points it at
        /// CreateProxyInternal; a result of null counts as a failed attempt.
        /// </summary>
        protected Func<IServer> CreateProxy;
        private readonly string _password;
        private IServer _proxy = default(IServer);
        /// <summary>
        /// Index of the URI used last. Only uriIndexNext moves it.
        /// </summary>
        protected int uriIndex;

        /// <summary>
        /// The field is static, so one lock is shared by every instance of the same closed generic
        /// type. Monitor is reentrant, which lets UsingProxy hold it and still read Proxy.
        /// </summary>
        private static object _locker = new object();

        #region _proxy_

        public virtual IServer Proxy
        {
            get
            {
                try
                {
                    // The check and the reconnect run under the lock, so two threads never build
                    // or log in a channel at the same time.
                    System.Threading.Monitor.Enter(_locker);
                    if (_proxy != null)
                    {
                        try
                        {
                            // A live cached proxy is returned without a new login. A failing one
                            // is dropped and rebuilt by the loop below.
                            _proxy.TestConnection();
                        }
                        catch
                        {
                            this.Warn(null, "{0} ({1}) \r\n Пропала связь с сервером, переподключение ...", Ap.AppCaption, Login);
                            _proxy = default(IServer);
                        }
                    }
                    
                    int c = 0;
                    // c is checked before it is incremented, so with the default
                    // MaxCountCreateProxy of 5 there are at most five attempts (c = 0..4).
                    while (_proxy == null && c++ < MaxCountCreateProxy)
                    {
                        _proxy = CreateProxy();
                        if (_proxy != null)
                        {
                            try
                            {
                                _proxy.TestConnection();
                                // ProxyState keeps the last login result, and callers use it to
                                // build their error message when Proxy is null.
                                ProxyState = LoginInternal(_proxy, Login, _password, Ap.ProductVersion);
                                switch (ProxyState)
                                {
                                    case LoginResult.Ok:
                                        return _proxy;
                                    // A database connection failure is treated as temporary: the
                                    // channel is closed and disposed, and the loop tries again.
                                    case LoginResult.BadConnectToDB:
                                        this.Warn(null, ProxyState.GetDescription());
                                        (_proxy as IContextChannel).Close();
                                        DisposeProxy();
                                        _proxy = null;
                                        break;
                                    // Any other login result ends the retries at once.
                                    // DisposeProxy also clears _proxy, so callers get null.
                                    default:
                                        this.Error(null, ProxyState.GetDescription());
                                        DisposeProxy();
                                        return default(IServer);
                                }
                            }
                            catch (EndpointNotFoundException)
                            {
                                _proxy = default(IServer);
                            }
                            catch (FaultException)
                            {
                                _proxy = default(IServer);
                            }
                            catch (Exception exc)
                            {
                                _proxy = default(IServer);
                                // Other exceptions are logged with the attempt number. The attempt
                                // is dropped and the loop continues, as it does for endpoint and
                                // fault errors.
                                this.Warn(exc, "Proxy_get() c={0}", c );
                            }
                        }
                    }

                    // Reached only when every attempt failed, so _proxy is null here.
                    return _proxy;
                }
                finally
                {
                    System.Threading.Monitor.Exit(_locker);
                }
            }
        }
        #endregion

        /// <summary>
        /// One timeout sets both open and close, the other sets both receive and send. One size
        /// limit sets both the buffer and the largest received message.
        /// </summary>
        public static NetTcpBinding CreateTcpBinding(
            SecurityMode mode,
            TimeSpan openCloseTimeout,
            TimeSpan receiveSendTimeout,
            int maxBufferAndMessageSize = Int32.MaxValue,
            TransferMode transfer = TransferMode.Buffered,
            int inactivityTimeoutMin = 10)
        {
            NetTcpBinding ret = new NetTcpBinding(mode)
            {
                CloseTimeout = openCloseTimeout,
                OpenTimeout = openCloseTimeout,
                ReceiveTimeout = receiveSendTimeout,
                SendTimeout = receiveSendTimeout,
                MaxBufferSize = maxBufferAndMessageSize,
                MaxReceivedMessageSize = maxBufferAndMessageSize,
                TransferMode = transfer,
            };
            // Mono's NetTcpBinding has no ReliableSession (null)
            ret.ReliableSession?.InactivityTimeout = TimeSpan.FromMinutes(inactivityTimeoutMin);
            return ret;
        }

        /// <summary>
        /// Advances and then wraps. With three URIs and uriIndex starting at 0, successive calls
        /// return 1, 2, 0, 1, so the first channel uses ServerUri[1]. With one URI every call
        /// returns 0.
        /// </summary>
        protected int uriIndexNext
        {
            get
            {
                uriIndex++;
                if (uriIndex == ServerUri.Length) uriIndex = 0;
                return uriIndex;
            }
        }

        #region Login
        public string Login { get; private set; }
        public string Password { get { return _password; } }
        /// <summary>
        /// Exact, case-sensitive match on the login name.
        /// </summary>
        public bool IsSysdba { get { return Login == "SYSDBA"; } }
        #endregion

        #region ServerUri
        public string[] ServerUri { get; private set; }
        #endregion

        #region ProxyState

        public LoginResult ProxyState { get; private set; }

        #endregion

        #region MaxCountCreateProxy
        public int MaxCountCreateProxy { get; private set; }
        #endregion

        #region SecurityMode
        /// <summary>
        /// These DefaultValue attributes are metadata only. The real starting values are set in the
        /// protected constructor.
        /// </summary>
        [DefaultValue("None")]
        public SecurityMode SecurityMode { get; set; }
        #endregion

        #region CloseOpenTimeout
        [DefaultValue("0:0:10")]
        public TimeSpan CloseOpenTimeout { get; set; }
        #endregion

        #region ReceiveSendTimeout
        [DefaultValue("0:30:0")]
        public TimeSpan ReceiveSendTimeout { get; set; }
        #endregion

        #region MaxBufferAndMessageSize
        [DefaultValue(Int32.MaxValue)]
        public int MaxBufferAndMessageSize { get; set; }
        #endregion

        #region Binding
        Binding _binding;
        public Binding Binding { get {
            // The binding is built once, on first read, from SecurityMode and the timeout and size
            // properties as they are at that moment. Later changes to them take effect only after
            // Binding is set to null or to a new binding.
            return _binding ?? (_binding= this.CreateTcpBinding(SecurityMode)); }
            set { _binding = value; }
        }
        #endregion
        
        #region OperationTimeout
        [DefaultValue("0:30:0")]
        [Description("Максимальное время ожидания операции сервера")]
        public TimeSpan OperationTimeout { get; set; }
        #endregion

        /// <summary>
        /// An empty string is rejected the same way as null. ProxyState starts as BadConnectToDB,
        /// so an error description exists even before any login has been tried.
        /// </summary>
        protected ItClientBase(string login, string password)
        {
            if (string.IsNullOrEmpty(login)) throw new ArgumentNullException("login");
            if (string.IsNullOrEmpty(password)) throw new ArgumentNullException("password");

            this.Login = login;
            this._password = password;
            CloseOpenTimeout = new TimeSpan(0, 0, 10);
            ReceiveSendTimeout = new TimeSpan(0, 30, 0);
            MaxBufferAndMessageSize = Int32.MaxValue;
            SecurityMode = SecurityMode.None;
            OperationTimeout = new TimeSpan(0, 30, 0);
            MaxCountCreateProxy = 5;
            ProxyState = LoginResult.BadConnectToDB;
        }

        /// <summary>
        /// With a custom factory ServerUri stays null.
        /// </summary>
        public ItClientBase(string login, string password, Func<IServer> createProxy)
            :this(login, password)
        {
            if (createProxy == null) throw new ArgumentNullException("createProxy");

            this.CreateProxy = createProxy;
        }

        /// <summary>
        /// Requires at least one URI. Channels are then created by CreateProxyInternal, which moves
        /// to the next URI on each call.
        /// </summary>
        public ItClientBase(string login, string password, params string[] serverUri)
            :this(login, password)
        {
            if (serverUri == null || serverUri.Length == 0) throw new ArgumentNullException("serverUri");

            this.ServerUri = serverUri;
            this.CreateProxy = CreateProxyInternal;
        }


        /// <summary>
        /// The channel is released only on an explicit Dispose, not from a finalizer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                DisposeProxy();
            }
        }

        /// <summary>
        /// Never throws: errors are logged. _proxy is cleared in finally, so a later Proxy read
        /// builds a new channel.
        /// </summary>
        private void DisposeProxy()
        {
            this.Debug("DisposeChannel()");
            try
            {
                if (_proxy != null)
                {
                    var channel = _proxy as System.ServiceModel.Channels.IChannel;
                    var st = channel.State;
                    if (st == CommunicationState.Opened)
                    {
                        // Unload is sent only over a channel that is still open, before the proxy
                        // itself is disposed.
                        _proxy.Unload();
                    }
                    _proxy.Dispose();
                    st = channel.State;

                    if (channel != null)
                    {
                        st = channel.State;
                        // An open channel is closed cleanly and aborted if the close fails. A
                        // channel in any other state is aborted.
                        if (st == CommunicationState.Opened)
                        {
                            try
                            {
                                channel.Close();
                            }
                            catch (Exception exc)
                            {
                                this.Error(exc, "DisposeChannel()");
                                channel.Abort();
                            }
                        }
                        else channel.Abort();

                        channel = null;
                    }
                }
            }
            catch (Exception exc)
            {
                this.Error(exc, "DisposeChannel()");
            }
            finally
            {
                _proxy = default(IServer);
            }
        }

        /// <summary>
        /// Instance overload that feeds the current properties into the static builder, with
        /// buffered transfer and a 10-minute inactivity timeout. Errors are logged and then
        /// rethrown.
        /// </summary>
        protected virtual Binding CreateTcpBinding(SecurityMode mode)
        {
            try
            {
                this.Debug("CreateTcpBinding()");
                var ret = CreateTcpBinding(mode, CloseOpenTimeout, ReceiveSendTimeout,
                    MaxBufferAndMessageSize, TransferMode.Buffered, 10);
                return ret;
            }
            catch (Exception exc)
            {
                this.Error(exc, "CreateTcpBinding()");
                throw;
            }
        }

        /// <summary>
        /// Each call builds a new ChannelFactory, applies OperationTimeout and opens the channel.
        /// On any exception it logs the URI and returns null, which the Proxy loop counts as a
        /// failed attempt.
        /// </summary>
        protected virtual IServer CreateProxyInternal()
        {
            this.Debug("CreateProxyInternal()");

            // The URI index moves even when this attempt fails, so a retry goes to the next URI.
            var uri = ServerUri[uriIndexNext];
            try
            {
                var channelFactory = new ChannelFactory<IServer>(Binding, uri);

                channelFactory.Closed += (s, e) => this.Debug("ProxyBase closed");
                channelFactory.Opened += (s,e) => this.Debug("ProxyBase opened");
                var ret = channelFactory.CreateChannel();
                (ret as IContextChannel).OperationTimeout = OperationTimeout;
                (ret as IContextChannel).Open();
                return ret;
            }
            catch (Exception exc)
            {
                this.Error(exc, "CreateProxyInternal() uri='{0}'", uri);
            }
            return default(IServer);
        }

        /// <summary>
        /// Overridable point where the proxy logs in. It sends the client's product version along
        /// with the credentials.
        /// </summary>
        protected virtual LoginResult LoginInternal(IServer proxy, string login, string password, Version clientVersion)
        {
            return proxy.Login(login, password, clientVersion);
        }

        /// <summary>
        /// Runs act on the proxy, closes the channel, then aborts it in finally. After that
        /// TestConnection fails, so the next Proxy read builds and logs in a new channel.
        /// </summary>
        public T UsingProxyChannel<T>(Func<IServer, T> act, Action<Exception> onError)
        {
            System.Threading.Monitor.Enter(_locker);
            try
            {
                var proxy = Proxy;
                // This throw is outside the inner try, so it reaches the caller directly and does
                // not go through onError.
                if (proxy == null) throw new Exception(ProxyState.GetDescription());

                T ret = default(T);
                if ((proxy as IChannel).State != CommunicationState.Opened) (proxy as IChannel).Open();
                try
                {
                    ret = act(proxy);
                    (proxy as IChannel).Close();
                }
                catch (Exception exc)
                {
                    // Errors from act are passed to onError or logged, but are not rethrown. The
                    // method then returns default(T).
                    if (onError == null) this.Error(exc, "UsingProxyChannel()");
                    else onError(exc);
                }
                finally
                {
                    (proxy as IChannel).Abort(); 
                }

                return ret;
            }
            finally
            {
                System.Threading.Monitor.Exit(_locker);
            }
        }

        /// <summary>
        /// Runs act against the proxy while holding the shared lock. Failures, including a missing
        /// proxy, are rethrown when onError is null. Otherwise they go to onError and default(T) is
        /// returned.
        /// </summary>
        public T UsingProxy<T>(Func<IServer, T> act, Action<Exception> onError = null)
        {
            this.Debug("UsingProxy()");
            try
            {
                System.Threading.Monitor.Enter(_locker);
                try
                {
                    this.Trace("UsingProxy() 1");
                    var proxy = Proxy;
                    this.Trace("UsingProxy() 2");
                    if (proxy == null) throw new Exception(ProxyState.GetDescription());
                    this.Trace("UsingProxy() 3");
                    return act(proxy);
                }
                finally
                {
                    // The lock is released before the outer catch runs, so onError runs outside
                    // the lock.
                    System.Threading.Monitor.Exit(_locker);
                }
            }
            catch (Exception exc)
            {
                if (onError == null)
                {
                    this.Error(exc, "UsingProxy()");
                    throw;
                }
                onError(exc);
            }

            return default(T);
        }        
    }
}
