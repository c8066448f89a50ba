/*
 * Runs a client for a push server that streams signals. The constructor stores the endpoint in
 * static fields and calls ConnectToServer, which sends an HTTP-style start request on a one-off
 * SocketController. Every reply comes back through StateObjChanged. In binary mode it decodes
 * SignalMsg records; in string mode it splits the text on blank lines and acts on the numeric code
 * after "CONTENT:". After a successful start or login it may create the persistent Controller/sObj
 * pair and send the signal subscription, and later keep-alive, config, logout and symbol requests
 * reuse that pair. Outcomes reach callers through OnLoginReceived, OnConnectRecieved,
 * OnStringArrRecieved and the signal channel, while host, port, log and login counters are static
 * and shared by every instance.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Text;
using System.Runtime.Serialization.Formatters.Binary;
using System.Timers;
using System.IO;
using ZenroNex.Data;
using NewZenronexDB;
using ZenroNex.Data.Messages;

namespace Zenronex
{
  

  /// <summary>
  /// Holds one push-server session per instance, but the endpoint, message log and login counter
  /// live in static fields, so constructing a second instance changes the Host header and counters
  /// seen by the first.
  /// </summary>
  public class SignalServerClient
	{
        /// <summary>
        /// Set to "ip:port" by the constructor and read by CreateMessage for the Host header of
        /// every request, including the static senders. It stays empty until an instance has been
        /// constructed.
        /// </summary>
        private static string host_ = string.Empty;
        /// <summary>
        /// Starts at 5000 and is overwritten with the constructor's port argument.
        /// </summary>
        private static int port_ = 5000;
        private static double totalLag_ = 0;
        private static double totalMsgs_ = 0;
        /// <summary>
        /// Receives one timestamped line for each successful login handled in StateObjChanged.
        /// Being static, it collects lines from all instances.
        /// </summary>
        private static ArrayList messages_ = new ArrayList();    
        /// <summary>
        /// Incremented on each successful login branch and never decremented in this class, so it
        /// counts logins rather than users currently online.
        /// </summary>
        private static int usersLoggedIn_ = 0;

        /// <summary>
        /// Default query suffix that is appended after the username in the /signal subscription
        /// request; the constructor replaces it with its config argument.
        /// </summary>
        private string configString_ = "&0:1=0&0:2=0&0:3=0&0:4=0&0:5=0&0:6=0&0:229=0&0:230=0&0:218=0&0:219=0&0:20000=-1&0:20500=&0:10021=0&0:10003=0&0:10022=0&0:10002=0&0:10020=0";

        /// <summary>
        /// Reset to a fresh list each time ConnectToServer runs.
        /// </summary>
        protected static ArrayList signalEntityList = null;
        /// <summary>
        /// May begin with "BIN-" to select binary mode; the whole string, prefix included, is still
        /// passed to SocketController as the host.
        /// </summary>
        public static string pushServerIP = "";
        public static int pushServerPort = 0;

        public static string zenronexUserName = "";
        public static string zenronexPW = "";
        /// <summary>
        /// Sent only in the DEMODEMO start request; the credentialed start request sends the fixed
        /// number 17 instead.
        /// </summary>
        public static string version_ = "v2.0.50727";
        public static bool StressTest = false;
        public static bool DemoDemo = false;
        public static int ShowMessageEvery = 50;

        // Events that clients can use to be notified when a Connect has been received and parsed.
        [Browsable(false), CategoryAttribute("DataHandler"), Description("")]
        public event OnConnectHandler OnConnectRecieved;
        [Browsable(false), CategoryAttribute("DataHandler"), Description("")]
        public event OnStringArrHandler OnStringArrRecieved;
        public event OnLoginReceivedHandler OnLoginReceived;

        public string _Host { get { return host_; } }
        public int _Port { get { return port_; } }
        public double _TotalLag { get { return totalLag_; } }
        public double _TotalMsgs { get { return totalMsgs_; } }
        /// <summary>
        /// The setter swaps a null for an empty list, so the messages_.Add calls in StateObjChanged
        /// never meet a null log.
        /// </summary>
        public ArrayList _Messages { get { return messages_; } set { messages_ = value;  if (messages_ == null) messages_ = new ArrayList(); } }
        public int _UsersLoggedIn { get { return usersLoggedIn_; } }

        #region Pull instances

        private SortedList _filters = new SortedList();
        private SortedList _signals = new SortedList();

        private SortedList _groupNameIDMap = new SortedList();

        #endregion Pull instances

        #region Push instances

        //push server socket controller
        private SocketController Controller;
        /// <summary>
        /// State object for the persistent connection. Every assignment in this class creates it
        /// together with Controller, so whenever Controller is non-null sObj is too.
        /// </summary>
        private StateObject sObj;
		
		/// <summary>
		/// Destination for signals decoded from binary DATA messages.
		/// </summary>
		private readonly FormChannels _channels;

		private SignalTask commu;

		/// <summary>
		/// Set from the result of ConnectToServer at the end of the constructor, so callers can
		/// check it after construction instead of catching an exception.
		/// </summary>
		public bool CouldNotConnect = false;

        #endregion Push instances

        #region Constructor

        /// <summary>
        /// The SignalServerClient constructor.  Sets the host and port, 
        /// then connects to the push server
        /// </summary>
        /// <param name="sessionid">The session id provided by the Start message</param>
        public SignalServerClient(string sessionid, string config, string ip, string port, FormChannels channels)
        {
            // Replaces the default subscription suffix that the free-user start path later appends
            // to /signal.
            configString_ = config;
            Public.SERVER_TYPE = 0;
            pushServerIP = ip;
            // Convert.ToInt32 throws FormatException on a non-numeric port, before any connection
            // is attempted.
            pushServerPort = Convert.ToInt32(port);
            port_ = Convert.ToInt32(port);
			_channels = channels;
            version_ = "v2.0.50727";

            ShowMessageEvery = 200;
            
            // Must be set before ConnectToServer, because CreateMessage reads host_ for the Host
            // header of the start request. Example: ip "srv" and port "5000" give "srv:5000".
            host_ = pushServerIP + ":" + pushServerPort;
            if (!ConnectToServer())
            {
                CouldNotConnect = true;  
                return;
            }
            CouldNotConnect = false;            
        }

        /// <summary>
        /// Prefers the web host's physical path plus "bin\" when an app.ini exists there, otherwise
        /// falls back to UserInfo.RunDirectory. Outside ASP.NET hosting ApplicationPhysicalPath is
        /// null, concatenation treats it as empty, and the check becomes a relative "bin\app.ini".
        /// </summary>
        public static string GetRealAppPath()
        {
            string rPath = System.Web.Hosting.HostingEnvironment.ApplicationPhysicalPath + "bin" + "\\";
            if (!File.Exists(rPath + "app.ini"))
                rPath = Zenronex.Data.UserInfo.RunDirectory;
            return rPath;
        }
        #endregion Constructor

        #region SendEmail

        /// <summary>
        /// Sends a one-off VALIDATE request on a new controller to the given endpoint, apart from
        /// the push connection. No StateObjectChanged handler is attached, so replies are not
        /// processed here, and the Host header carries whatever host_ the last constructor set.
        /// </summary>
        public static void SendValidateMessage(string language, string ip, string port)
        {
                    
            SocketController tmpController = new SocketController(ip, Convert.ToInt32(port));
			string tmpString = string.Format("/VALIDATE?custID={0}&language={1}", ZenronexUser.Instance.NewZenronexID, language);
            string msg = CreateMessage(tmpString);
            StateObject state = new StateObject();
            state.sessionID = string.Empty;
            tmpController.Send(msg, state);
        }
        /// <summary>
        /// Same one-shot pattern as SendValidateMessage, carrying only the customer ID.
        /// </summary>
        public static void SendCustomSignalRequestMessage(string ip, string port)
        {
            SocketController tmpController = new SocketController(ip, Convert.ToInt32(port));
            string tmpString = string.Format("/CUSTOMSIGNALREQUEST?custID={0}", ZenronexUser.Instance.NewZenronexID);
            string msg = CreateMessage(tmpString);
            StateObject state = new StateObject();
            state.sessionID = string.Empty;
            tmpController.Send(msg, state);
        }
        #endregion SendEmail

        /// <summary>
        /// Creates a new socket controller for the push host
        /// and sends the start message to it
        /// </summary>
        public bool ConnectToServer()
        {
            // Resets the static list on every connection attempt.
            signalEntityList = new ArrayList();

            // The start request goes out on a temporary controller that is not stored in
            // Controller; only its state object's handler links replies back to StateObjChanged.
            SocketController tmpController = new SocketController(pushServerIP, pushServerPort);
            StateObject tmpSObj = new StateObject();
            // The "BIN-" prefix, compared case-insensitively, switches this state object to binary
            // decoding; otherwise it keeps its default mode.
            if (pushServerIP.StartsWith("BIN-", StringComparison.InvariantCultureIgnoreCase))
                tmpSObj.mode = StateObject.Mode.BINARY;

            // The decoder is attached even in string mode, but StateObjChanged only uses it when
            // mode is BINARY.
            tmpSObj.decoder = new ZenroNex.Data.Parsers.BinaryDecoder<SignalMsg>();
            
            tmpSObj.sessionID = string.Empty;
            tmpSObj.StateObjectChanged += new StateObjectChangedEventHandler(StateObjChanged);

            #region Set Version
            // Default request, used when the user is a free, non-ActiveX user; those users get
            // their UID and username from the server's START reply.
            string tmpString = "/DEMODEMO?version=" + version_;
          
            // Paid or ActiveX users log in with credentials and receive a LOGIN reply instead of
            // START.
            if (!ZenronexUser.Instance.FreeUser || ZenronexUser.Instance.ActiveXUser)
            {
                tmpString = "/start?version=" + 17 + "&userName=" + ZenronexUser.Instance.UserName + "&password=" + ZenronexUser.Instance.Password;
                try
                {
                    // An optional cobrand value is read from the first line of a text file under
                    // the common application data folder. Any failure, such as a missing file, is
                    // swallowed so the start request still goes out without it.
                    string oldMcrPath = Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Zenronex LLC"), "Zenronex");
                    StreamReader tmpStream = new StreamReader(Path.Combine(oldMcrPath, "ZenronexCobrand.txt"), false);

                    string cobrand = tmpStream.ReadLine();

                    // A null from ReadLine on an empty file and an empty line are both skipped.
                    if (!String.IsNullOrEmpty(cobrand))
                    {
                        tmpString += "&cobrand=" + cobrand;
                    }
                }
                catch (Exception)
                {
                    
                }
            }
            #endregion Set Version

			string msg = CreateMessage(tmpString);
			tmpController.Send(msg, tmpSObj);
			// Returns whatever tmpSObj.bConnected holds right after Send returns; the constructor
			// turns a false into CouldNotConnect.
			if (!tmpSObj.bConnected)
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Wraps a path and query in a GET request header block ending with the blank line.
		/// Example: "/LOGOUT?uid=42" becomes "GET /LOGOUT?uid=42 HTTP/1.1\r\n" followed by the
		/// fixed headers, "Host: srv:5000\r\n" and "Connection: Keep-Alive\r\n\r\n". Query values
		/// are inserted as they are, without URL encoding.
		/// </summary>
		private static string CreateMessage(string msg)
		{
			string header = "GET " + msg + " HTTP/1.1\r\n";
			header += "Accept-Language: en-us\r\n";
			header += "Accept-Encoding: gzip, deflate\r\n";
			header += "User-Agent: SignalApplication\r\n";
            header += "Host: " + host_ + "\r\n";
			header += "Connection: Keep-Alive\r\n\r\n";
			return header;
		}
	    
        /// <summary> 
        /// The UID is sent with all methods except Start
        /// This sends the logout message to the push server
        /// </summary>
        public void LogoutUser()
        {      
            // Sent on the persistent controller. It does nothing, and records no logout, if no
            // login or config step has created that controller yet.
            string tmpString = "/LOGOUT?uid=" + ZenronexUser.Instance.UID;
            
            tmpString = CreateMessage(tmpString);
            if (Controller != null)
            {
                Controller.Send(tmpString, sObj);
                // The logout is tracked only after the send has been issued on an existing
                // controller.
                NewZenronexDBDAL.TrackUser(ZenronexUser.Instance.NewZenronexID, ZenronexUser.Instance.UserName, NewZenronexDBDAL.ZenronexActions.Logout, "");
            }            
        }
        
        /// <summary>
        /// This closes the connection so that another user can log in when
        /// forced logout error message appears.
        /// </summary>
        public void KillConnection()
        {
            // Closes only the persistent socket; a start request's temporary controller is not
            // touched.
            if (Controller != null && sObj.workSocket != null)
            {
                Controller.CloseSocket(sObj.workSocket);               
            }
        }
        public void SendKeepAlive()
        {
            
            // Sends the current UID, the fixed version 17 and the username.
            string tmpString = "/KEEPALIVE?uid=" + ZenronexUser.Instance.UID + "&version=" + 17 + "&username=" + ZenronexUser.Instance.UserName;
            tmpString = CreateMessage(tmpString);

            if (Controller != null)
            {
                // When the persistent connection has dropped, listeners get a NetworkError instead
                // of a send attempt. With no Controller nothing happens at all.
                if(sObj.bConnected)
                {
                    Controller.Send(tmpString, sObj);
                }
                else
                {
                    if (OnLoginReceived != null)
                    {
                        ConnectionInfo conInfo = new ConnectionInfo();
                        conInfo.connectionStatus = ConnectionStatus.NetworkError;
                        OnLoginReceived(new ConnectionEventArgs(conInfo));
                    }
                }

            }
        }

        public void SendNewConfig(string msg)
        {
            // Prefixes '&' so the text joins the query after the username. For example "0:1=1"
            // becomes "&0:1=1". An empty string throws IndexOutOfRangeException because msg[0] is
            // read first.
            if (msg[0] != '&')msg = "&" + msg;
            if (Controller != null)
            {
                Controller.Send(CreateMessage("/signal?uid=" + ZenronexUser.Instance.UID + "&username=" + ZenronexUser.Instance.UserName + msg), sObj);
            }
        }
        
        /// <summary>
        /// Sorts the array in place, then walks backwards removing each entry equal to its
        /// predecessor, so only adjacent duplicates need checking. Example: ["b","a","b"] sorts to
        /// ["a","b","b"] and leaves ["a","b"]. The caller's reference is replaced with the new
        /// array.
        /// </summary>
        public static void RemoveDuplicates(ref string[] A)
        {
            Array.Sort(A);
            ArrayList NoDuplicate = new ArrayList(A);
            for (int I = NoDuplicate.Count - 1; I > 0; I--)
            {
                if ((string)NoDuplicate[I] == (string)NoDuplicate[I - 1])
                {
                    NoDuplicate.RemoveAt(I);
                }
            }
           
            A = (string[])(NoDuplicate.ToArray(typeof(string)));
        }

        #region Utilities

        /// <summary>
        /// Creates the persistent controller lazily on first use, in binary mode when the host
        /// starts with "BIN-". Unlike SendNewConfig, configStr is appended unchanged, so it must
        /// already start with '&amp;'.
        /// </summary>
        internal void SendConfig(string configStr)
        {
            if (Controller == null)
            {
                Controller = new SocketController(pushServerIP, pushServerPort);
                sObj = new StateObject();
                
                if (pushServerIP.StartsWith("BIN-", StringComparison.InvariantCultureIgnoreCase))
                    sObj.mode = StateObject.Mode.BINARY;

                sObj.decoder = new ZenroNex.Data.Parsers.BinaryDecoder<SignalMsg>();
                                
                sObj.StateObjectChanged += new StateObjectChangedEventHandler(StateObjChanged);
                sObj.userName = ZenronexUser.Instance.UserName;
            }

            string tmpString = "/signal?uid=" + ZenronexUser.Instance.UID + "&username=" + ZenronexUser.Instance.UserName + configStr;
            string msg = CreateMessage(tmpString);
            Controller.Send(msg, sObj);
        }

        /// <summary>
        /// Callback for every state object registered in this class, both the temporary start one
        /// and the persistent one. The finally block resets so.sb on every exit path, including the
        /// disconnect return and exceptions, so the next call sees only newly received text.
        /// </summary>
        public void StateObjChanged(StateObject so)
        {
           
            try
            {
                ConnectionInfo tmpConInfo = new ConnectionInfo();
                // A disconnected state raises NetworkError and returns before any buffer is
                // parsed.
                if (!so.bConnected)
                {
                    if (OnLoginReceived != null)
                    {
                        
                        tmpConInfo.connectionStatus = ConnectionStatus.NetworkError;
                        OnLoginReceived(new ConnectionEventArgs(tmpConInfo));
                    }
                    return;
                }

                switch (so.mode)
                {
                    case StateObject.Mode.BINARY:

                        var decoder = (ZenroNex.Data.Parsers.BinaryDecoder<SignalMsg>)so.decoder;
                         
                        // One read may decode into several messages, and each one is handled in
                        // turn.
                        var messages = decoder.Decode(so.buffer, so.bytesRead);
                        foreach (var msg in messages)
                        {
                            switch (msg.TYPE)
                            {
                                case SignalMsg.SignalType.LOGIN:

                                    if (msg.ValueLogin != null)
                                    {
                                        switch (msg.ValueLogin.TYPE)
                                        {
                                            case SignalMsg.Login.LoginType.START:

                                                 // START is acted on only for free non-ActiveX users.
                                                 // The UID must be stored before the /signal request
                                                 // is built from it. The persistent controller and
                                                 // state object are then replaced, the subscription
                                                 // with configString_ is sent, and listeners are told
                                                 // to start the keep-alive thread.
                                                 if(ZenronexUser.Instance.FreeUser && !ZenronexUser.Instance.ActiveXUser)
                                                {
                                                    
                                                    ZenronexUser.Instance.UID = msg.ValueLogin.UserId;
                                                    ZenronexUser.Instance.UserName = msg.ValueLogin.Username;
                                                    messages_.Add(DateTime.Now.ToString() + ":  " + ZenronexUser.Instance.UserName + " successfully logged into push server");
                                                    usersLoggedIn_++;

                                                    if (OnConnectRecieved != null)
                                                    {
                                                        OnConnectRecieved(ZenronexUser.Instance.UID);
                                                    }
                                                    // Any existing persistent controller is replaced
                                                    // here, not reused.
                                                    Controller = new SocketController(pushServerIP, pushServerPort);
                                                    sObj = new StateObject();

                                                    if (pushServerIP.StartsWith("BIN-", StringComparison.InvariantCultureIgnoreCase))
                                                        sObj.mode = StateObject.Mode.BINARY;

                                                    sObj.decoder = new ZenroNex.Data.Parsers.BinaryDecoder<SignalMsg>();

                                                    sObj.StateObjectChanged += new StateObjectChangedEventHandler(StateObjChanged);
                                                    sObj.userName = ZenronexUser.Instance.UserName;      
                                                    
                                                    string tmpString = "/signal?uid=" + ZenronexUser.Instance.UID + "&username=" + ZenronexUser.Instance.UserName + configString_;
                                                    string msg2 = CreateMessage(tmpString);
                                                    Controller.Send(msg2, sObj);

                                                    if (OnLoginReceived != null)
                                                    {
                                                        tmpConInfo.connectionStatus = ConnectionStatus.StartKeepAliveThread;
                                                        OnLoginReceived(new ConnectionEventArgs(tmpConInfo));
                                                    }
                                                }
                                                break;

                                            case SignalMsg.Login.LoginType.LOGIN:
                                                // LOGIN replies matter only for paid or ActiveX
                                                // users, mirroring the branch in ConnectToServer
                                                // that sent credentials.
                                                if (!ZenronexUser.Instance.FreeUser || ZenronexUser.Instance.ActiveXUser)
                                                {
                                                    
                                                switch (msg.ValueLogin.Status)
                                                {
                                                    case Flags.UserStatus.OK:
                                                        tmpConInfo.connectionStatus = ConnectionStatus.SignalServerLoginSucceed;
                                                        tmpConInfo.Connected = true;
                                                        ZenronexUser.Instance.UID = msg.ValueLogin.UserId;
                                                        messages_.Add(DateTime.Now.ToString() + ":  " + ZenronexUser.Instance.UserName + " successfully logged into push server");
                                                        usersLoggedIn_++;
                                                        // Permissions come from the decoded login record;
                                                        // listeners are notified only after the UID and
                                                        // permissions are set.
                                                        ZenronexUser.Instance.SetPermissions(msg.ValueLogin);


                                                        if (OnLoginReceived != null)
                                                            OnLoginReceived(new ConnectionEventArgs(tmpConInfo));

                                                        break;
                                                    // A locked account reports LoginFailed with the
                                                    // locked-account text.
                                                    case Flags.UserStatus.Locked:
                                                        tmpConInfo.ConnectionMsg = "Your account is locked, please contact support@signals.example";
                                                        tmpConInfo.Connected = false;
                                                        tmpConInfo.connectionStatus = ConnectionStatus.LoginFailed;

                                                        if (OnLoginReceived != null)
                                                            OnLoginReceived(new ConnectionEventArgs(tmpConInfo));
                                                        break;
                                                    // Both invalid statuses share one message and
                                                    // LoginFailed. Any other status raises no event.
                                                    case Flags.UserStatus.INVALID:
                                                    case Flags.UserStatus.InvalidPassword:
                                                        tmpConInfo.ConnectionMsg = "Please enter the right username/password to log in.";
                                                        tmpConInfo.Connected = false;
                                                        tmpConInfo.connectionStatus = ConnectionStatus.LoginFailed;

                                                        if (OnLoginReceived != null)
                                                            OnLoginReceived(new ConnectionEventArgs(tmpConInfo));
                                                        break;
                                                }
                                                }
                                                break;
                                        }
                                    }
                                    break;

                                case SignalMsg.SignalType.DATA:

                                    // here we are processing new signal

                                    if (msg.ValueSignal != null)
                                    {
                                        // Counts the signal on the state object that received it,
                                        // then publishes the decoded value to the signal channel.
                                        so.totalSignalsReceived++;
                                        _channels.SignalChannel.Publish(msg.ValueSignal);
                                    }

                                    break;

                                // Messages of this type are accepted and ignored.
                                case SignalMsg.SignalType.STARTCory:
                                    break;
                            }

                        }

                        break;
                    case StateObject.Mode.STRING:
                        // Text is parsed only when "CONTENT:" appears somewhere in the buffer,
                        // matched case-insensitively through ToUpper.
                        int indexOfC = so.sb.ToString().ToUpper().IndexOf("CONTENT:");

                        string msgContent = "";

                        if (indexOfC >= 0)
                        {
                            string[] msgToSplit = { "\r\n\r\n" };
                            // Each blank-line-separated piece is examined on its own. The counter
                            // adds every piece, header blocks included, not only those that carry
                            // content.
                            string[] messagesReceived = so.sb.ToString().Split(msgToSplit, StringSplitOptions.RemoveEmptyEntries);

                            
                            so.totalSignalsReceived += messagesReceived.Length;
                            
                            for (int n = 0; n < messagesReceived.Length; n++)
                            {
                                string evalStrig = messagesReceived[n];
                                indexOfC = evalStrig.ToUpper().IndexOf("CONTENT:");

                                if(indexOfC >= 0)
                                {
                                    // Everything after the marker is the payload. Example:
                                    // "Content: 2|42|bob" gives " 2|42|bob", whose first field
                                    // trims to code 2.
                                    msgContent = evalStrig.Substring(indexOfC + "CONTENT:".Length);
                                    
                                    string[] strArr = msgContent.Split('|');
                                    if (strArr[0].Trim().Length > 0)
                                    {
                                        // A non-numeric code makes Convert.ToInt32 throw. Only a
                                        // finally surrounds this, so the exception reaches whoever
                                        // raised the callback, after so.sb is reset.
                                        int tmpCode = Convert.ToInt32(strArr[0].Trim());
                                        switch (tmpCode)
                                        {
                                            // Code 1 carries a result. resultArr holds the fields
                                            // after the code, so resultArr[1] is the third field
                                            // overall. Example: "1|x|Invalid UID" gives
                                            // ForceLogout, while "1|x|done" reports Connected with
                                            // message "done". Fewer than three fields raises
                                            // nothing.
                                            case 1:
                                                int resultIndex = msgContent.IndexOf("|");
                                                if (resultIndex > -1)
                                                {
                                                    string resultLine = msgContent.Substring(resultIndex + 1);
                                                    string[] resultArr = resultLine.Split('|');
                                                    if (resultArr.Length > 1)
                                                    {
                                                        if (resultArr[1] == "Invalid UID")
                                                        {
                                                            tmpConInfo.connectionStatus = ConnectionStatus.ForceLogout;
                                                            tmpConInfo.ConnectionMsg = "Other user is logged in use the same account.";
                                                        }
                                                        else
                                                        {
                                                            tmpConInfo.Connected = true;
                                                            tmpConInfo.ConnectionMsg = resultArr[1];
                                                        }

                                                        if (OnLoginReceived != null)
                                                            OnLoginReceived(new ConnectionEventArgs(tmpConInfo));
                                                    }
                                                }
                                                break;

                                            // Code 2 is a login return: field 1 is the UID and
                                            // field 2 the username with CRLF removed. Free
                                            // non-ActiveX users follow the same steps as binary
                                            // START; other users follow the binary LOGIN OK path,
                                            // with permissions taken from the split fields.
                                            case 2:
                                                if (strArr.Length > 1)
                                                {
                                                    string loginReturn = so.sb.ToString();
                                                    Console.WriteLine("LOGIN RETURN: " + loginReturn);

                                                    if (ZenronexUser.Instance.FreeUser && !ZenronexUser.Instance.ActiveXUser)
                                                    {
                                                        ZenronexUser.Instance.UID = strArr[1];
                                                        ZenronexUser.Instance.UserName = strArr[2].Replace("\r\n", "");
                                                        messages_.Add(DateTime.Now.ToString() + ":  " + ZenronexUser.Instance.UserName + " successfully logged into push server");
                                                        usersLoggedIn_++;

                                                        if (OnConnectRecieved != null)
                                                        {
                                                            OnConnectRecieved(ZenronexUser.Instance.UID);
                                                        }
                                                        // The persistent state object created here keeps its
                                                        // default mode and has no decoder attached, unlike
                                                        // the binary START path.
                                                        Controller = new SocketController(pushServerIP, pushServerPort);
                                                        sObj = new StateObject();
                                                        sObj.StateObjectChanged += new StateObjectChangedEventHandler(StateObjChanged);
                                                        sObj.userName = ZenronexUser.Instance.UserName;

                                                        string signalString = "/signal?uid=" + ZenronexUser.Instance.UID + "&username=" + ZenronexUser.Instance.UserName + configString_;
                                                        string signalMessage = CreateMessage(signalString);
                                                        Controller.Send(signalMessage, sObj);

                                                        if (OnLoginReceived != null)
                                                        {
                                                            tmpConInfo.connectionStatus = ConnectionStatus.StartKeepAliveThread;
                                                            OnLoginReceived(new ConnectionEventArgs(tmpConInfo));
                                                        }
                                                    }
                                                    else
                                                    {
                                                        tmpConInfo.connectionStatus = ConnectionStatus.SignalServerLoginSucceed;
                                                        tmpConInfo.Connected = true;
                                                        ZenronexUser.Instance.UID = strArr[1];
                                                        messages_.Add(DateTime.Now.ToString() + ":  " + ZenronexUser.Instance.UserName + " successfully logged into push server");
                                                        usersLoggedIn_++;
                                                        ZenronexUser.Instance.SetPermissions(strArr);

                                                        if (OnLoginReceived != null)
                                                            OnLoginReceived(new ConnectionEventArgs(tmpConInfo));
                                                    }
                                                }
                                                break;

                                            // Code 3 is a failed login. A second field of 2
                                            // selects the locked-account text, and any other value
                                            // selects the credentials text. Example: "3|2" means
                                            // locked, "3|1" or a bare "3" means bad credentials.
                                            case 3:
                                                if (strArr.Length >= 2 && Convert.ToInt32(strArr[1]) == 2)
                                                    tmpConInfo.ConnectionMsg = "Your account is locked, please contact support@signals.example";
                                                else
                                                    tmpConInfo.ConnectionMsg = "Please enter the right username/password to log in.";
                                                tmpConInfo.Connected = false;
                                                tmpConInfo.connectionStatus = ConnectionStatus.LoginFailed;

                                                if (OnLoginReceived != null)
                                                    OnLoginReceived(new ConnectionEventArgs(tmpConInfo));
                                                break;

                                            // Code 4 passes every field, the code itself included
                                            // as the first element, to listeners, and only for
                                            // paid or ActiveX users.
                                            case 4:
                                                if (OnStringArrRecieved != null
                                                    && (!ZenronexUser.Instance.FreeUser || ZenronexUser.Instance.ActiveXUser))
                                                {
                                                    StringArrEventArgs dataArgs = new StringArrEventArgs(msgContent.Split('|'));
                                                    OnStringArrRecieved(dataArgs);
                                                }
                                                break;

                                            // Code 5 is a logout started by the server: it closes
                                            // the persistent socket and reports Logout. Nothing
                                            // happens if no persistent controller exists.
                                            case 5:
                                                if (Controller != null)
                                                {
                                                    if (sObj.workSocket != null)
                                                        Controller.CloseSocket(sObj.workSocket);

                                                    if (OnLoginReceived != null)
                                                    {
                                                        tmpConInfo.connectionStatus = ConnectionStatus.Logout;
                                                        OnLoginReceived(new ConnectionEventArgs(tmpConInfo));
                                                    }
                                                }
                                                break;

                                            // Code 6 reports SignalServerLoginSucceed to paid or
                                            // ActiveX users without changing Connected or the UID.
                                            case 6:
                                                if (ZenronexUser.Instance.ActiveXUser || !ZenronexUser.Instance.FreeUser)
                                                {
                                                    tmpConInfo.connectionStatus = ConnectionStatus.SignalServerLoginSucceed;

                                                    if (OnLoginReceived != null)
                                                        OnLoginReceived(new ConnectionEventArgs(tmpConInfo));
                                                }
                                                break;

                                            // Code 7 forces a logout because the same account
                                            // logged in elsewhere.
                                            case 7:
                                                tmpConInfo.Connected = false;
                                                tmpConInfo.connectionStatus = ConnectionStatus.ForceLogout;
                                                tmpConInfo.ConnectionMsg = "Another user has Logged in Using the same Account";

                                                if (OnLoginReceived != null)
                                                    OnLoginReceived(new ConnectionEventArgs(tmpConInfo));
                                                break;

                                            // Code 200 is forwarded only when there are at least
                                            // seven fields and the second matches the current UID.
                                            // The code is dropped first. Example:
                                            // "200|42|a|b|c|d|e" with UID "42" hands listeners
                                            // ["42","a","b","c","d","e"].
                                            case 200:
                                                // recv 
                                                if (strArr.Length >= 7
                                                    && strArr[1].Trim() == ZenronexUser.Instance.UID)
                                                {                                                    
                                                    if (OnStringArrRecieved != null)
                                                    {
                                                        int queueCodeIndex = msgContent.IndexOf("|");
                                                        if (queueCodeIndex > -1)
                                                        {
                                                            string dataLine = msgContent.Substring(queueCodeIndex + 1);
                                                            StringArrEventArgs args = new StringArrEventArgs(dataLine.Split('|'));
                                                            OnStringArrRecieved(args);
                                                        }
                                                    }

                                                }
                                                break;
                                        }
                                    }
                                }
                            }
                        }
                        break;
                }
            }
            finally 
            {
                                
                    // Clearing the builder keeps the same text from being parsed again on the next
                    // callback.
                    so.sb = new StringBuilder();                
            }
        }
        #endregion Utilities

        #region IsProcessOpen

        /// <summary>
        /// Matches running process names case-insensitively by substring, kills the first match and
        /// returns true. Only one process is killed even if several names match, and false means
        /// nothing matched.
        /// </summary>
        public static bool IsProcessOpen(string name)
        {

            //here we're going to get a list of all running processes on
            //the computer
            foreach (Process clsProcess in Process.GetProcesses())
            {
                if (clsProcess.ProcessName.ToLower().Contains(name.ToLower()))
                {
                    //if the process is found to be running then we
                    //kill it and return a true
                    clsProcess.Kill();
                    return true;
                }
            }
            //otherwise we return a false
            return false;
        }
        #endregion IsProcessOpen

        #region Symbols
        public void UploadSymbols(SymbolLists symbols)
        {

            // Returns without sending until a login branch has stored a UID.
            if (ZenronexUser.Instance.UID == "")
                return;
            // Creates the persistent connection lazily, the same way SendConfig does.
            if (Controller == null)
            {
                Controller = new SocketController(pushServerIP, pushServerPort);
                sObj = new StateObject();
                if (pushServerIP.StartsWith("BIN-", StringComparison.InvariantCultureIgnoreCase))
                    sObj.mode = StateObject.Mode.BINARY;

                sObj.decoder = new ZenroNex.Data.Parsers.BinaryDecoder<SignalMsg>();
                
                sObj.StateObjectChanged += new StateObjectChangedEventHandler(StateObjChanged);
                sObj.userName = ZenronexUser.Instance.UserName; 
            }

            // Sends one UPLOAD request per symbol list, each with that list's ID.
            ArrayList tmpAL = symbols.GetAllLists();

            foreach (SymbolList tmpSymList in tmpAL)
            {
                string uploadSymList = tmpSymList.Symbols;
                // A single leading comma is stripped. For example ",A,B" becomes "A,B", while
                // "A,B" is sent as it is.
                if (uploadSymList.IndexOf(',') == 0)
                    uploadSymList = uploadSymList.Substring(1);
                string uploadMessage = string.Format("/symbolList?op=UPLOAD&uid={0}&symbolListID={1}&symbolList={2}", ZenronexUser.Instance.UID, tmpSymList.SymbolID, uploadSymList);

                Controller.Send(CreateMessage(uploadMessage), sObj);
            }
        }

        #endregion Symbols
    }
}
