/*
 * Sets up the connection to a signal server and hands out the shared query objects. The
 * constructor that takes credentials reads the SignalServer section of app.ini and sets server
 * type 1; the parameterless one reads the SignalServerFree section with empty credentials and sets
 * type 0. Login connects through the shared SignalAsyncQuery and passes a handler that wraps
 * OnConnectionArrive. That callback sets a static flag and forwards the event arguments to
 * subscribers of OnConnectionStatusChanged.
 */
namespace Zenronex
{
    using System;
    using System.Net;
    using System.Runtime.CompilerServices;

    public class QueryFactory
    {
        /// <summary>
        /// Backing delegate for OnConnectionStatusChanged; it is null while nobody is subscribed.
        /// </summary>
        private ConnectionHandle ax;
        /// <summary>
        /// Static, so every factory shares it, and nothing here sets it back to false.
        /// </summary>
        internal static bool ConnectionArrive = false;
        private int _serverType;
        private string _strIP;
        private string _strPort;
        private ConnectionHandle connectionHandler;
        private SignalCommunication comm;
        private IPEndPoint signalServer;
        private string _userName = string.Empty;
        private string _password = string.Empty;

        public QueryFactory(string userName, string password)
        {
            this._serverType = 1;
            // A TypeInitializationException, as raised when INIFile's static setup fails, is
            // swallowed; fields set before it keep their values, and connectionHandler may stay
            // null. Other exceptions propagate to the caller.
            try
            {
                this._userName = userName;
                this._password = password;
                // Missing keys come back as empty strings; Trim removes surrounding whitespace.
                this._strIP = INIFile.ReadString("SignalServer", "ServerIP").Trim();
                this._strPort = INIFile.ReadString("SignalServer", "ServerPort").Trim();
                this.connectionHandler = new ConnectionHandle(this.OnConnectionArrive);
            }
            catch (TypeInitializationException)
            {
            }
        }

        public QueryFactory()
        {
            this._serverType = 0;
            try
            {
                this._userName = string.Empty;
                this._password = string.Empty;
                this._strIP = INIFile.ReadString("SignalServerFree", "ServerIP").Trim();
                this._strPort = INIFile.ReadString("SignalServerFree", "ServerPort").Trim();
                this.connectionHandler = new ConnectionHandle(this.OnConnectionArrive);
            }
            catch (TypeInitializationException)
            {
            }
        }

        public void DisposeQueryInstances()
        {
        }

        public FilterScanSyncQuery GetFilterScanQueryInstance()
        {
            // FilterScanSyncQuery keeps the credentials from its first creation, so credentials
            // from a later factory are ignored there.
            return FilterScanSyncQuery.GetInstance(this._userName, this._password);
        }

        public Level2ScanSyncQuery GetLevel2ScanQueryInstance()
        {
            return Level2ScanSyncQuery.GetInstance(this._userName, this._password);
        }

        public NewsAsyncQuery GetNewsQueryInstance()
        {
            return NewsAsyncQuery.GetInstance(this._userName, this._password);
        }

        public SignalAsyncQuery GetSignalQueryInstance()
        {
            return SignalAsyncQuery.GetInstance(this._userName, this._password);
        }

        public void Login()
        {
            SignalAsyncQuery instance = SignalAsyncQuery.GetInstance(this._userName, this._password);
            // Passes connectionHandler, which wraps OnConnectionArrive.
            instance.Connect(this.connectionHandler);
        }

        private void OnConnectionArrive(object info)
        {
            Console.WriteLine("Connection Arrive");
            // The flag is set before the subscriber check, so it becomes true even when no handler
            // is attached.
            ConnectionArrive = true;
            if (this.ax != null)
            {
                ConnectionEventArgs e = (ConnectionEventArgs)info;
                this.ax(e);
            }
        }

        public string Password
        {
            get
            {
                return this._password;
            }
        }

        /// <summary>
        /// Changing ServerType does not reread the ini section chosen by the constructor.
        /// </summary>
        public int ServerType
        {
            get
            {
                return this._serverType;
            }
            set
            {
                this._serverType = value;
            }
        }

        public string UserName
        {
            get
            {
                return this._userName;
            }
        }

        /// <summary>
        /// Add and remove are Synchronized, which locks on this instance, so concurrent
        /// subscriptions do not lose handlers.
        /// </summary>
        public event ConnectionHandle OnConnectionStatusChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                ax += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                ax -= value;
            }
        }

        /// <summary>
        /// Callback type used both by the event and by the handler passed to Connect.
        /// </summary>
        public delegate void ConnectionHandle(ConnectionEventArgs e);
    }
}
