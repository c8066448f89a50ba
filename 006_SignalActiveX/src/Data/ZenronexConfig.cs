/*
 * Keeps the client's server addresses, display and double-click options, signed-in user details
 * and the forms open in the free version. The addresses start as built-in defaults. Init sends an
 * HTTP-style locate request through SocketController, and StateObjChanged reads the reply from the
 * StateObject buffer. An opcode-50 reply goes through the OnLocationReceived delegate to
 * LocationReceived, which rewrites the addresses and sets resetEvent so Init stops waiting. The
 * customer ID and password are stored only as text encrypted and decrypted with encryptionKey
 * through Functions.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Zenronex;
using System.Threading;
using SimpleFunctions;

namespace SignalActiveX.Data
{
    class ZenronexConfig
    {
        private bool _showSignalScan = true;
        /// <summary>
        /// The same key goes to EncryptString in the ZenronexCustID and ZenronexPW setters and to
        /// DecryptString in their getters. Text set directly through EncryptedZenronexCustID or
        /// EncryptedZenronexPW is also decrypted with it.
        /// </summary>
        private string encryptionKey = "ENCRYPTION_KEY_PLACEHOLDER";
        /// <summary>
        /// Built-in addresses. LocationReceived overwrites the push, backup, filter, ECN and news
        /// pairs when a locate reply arrives; the other pairs change only through their setters.
        /// </summary>
        private string _zenronexIP = "203.0.113.24";
        private string _zenronexPort = "5010";
        private string _filterServerIP = "203.0.113.26";
        private string _filterServerPort = "5018";
        private string _backupIP = "203.0.113.26";
        private string _backupPort = "5013";
        private string _newsIP = "203.0.113.26";
        private string _newsPort = "5017";
        private string _ecnServerIP = "203.0.113.26";
        private string _ecnServerPort = "5010";
        private string _locatePort = "5011";
        private string _locateIP = "203.0.113.242";
        private string _locateIPBackup = "203.0.113.242";
        private string _locatePortBackup = "5011";
        private string _ioiIP = "203.0.113.26";
        private string _ioiPort = "5002";
        private string _madPicksIP = "203.0.113.24";
        private string _madPicksPort = "7030";
        private string _redisServer = "203.0.113.20:6379";
        private string _rabbitMQServer = "203.0.113.20:5672";
        private bool _showVideoOnStartup = true;

        /// <summary>
        /// Starts unsignalled. Init blocks on it until LocationReceived has applied a locate reply,
        /// for at most LocateReplyWait milliseconds.
        /// </summary>
        ManualResetEvent resetEvent = new ManualResetEvent(false);
        /// <summary>
        /// Milliseconds, so Init waits at most 10 seconds. Only one of Init's two branches waits,
        /// so trying the backup does not double the delay.
        /// </summary>
        const int LocateReplyWait = 10000;
        /// <summary>
        /// Wiring the handler here lets a reply that arrives during Init be dispatched. With the
        /// delegate null, StateObjChanged closes the socket but never applies addresses or sets
        /// resetEvent, and Init waits out the full timeout.
        /// </summary>
        internal ZenronexConfig()
        {
            OnLocationReceived += LocationReceived;
        }

        /// <summary>
        /// Asks the primary locate server first, then the backup. It waits only when Send reports a
        /// connection. If neither server connects, or the connected one sends no opcode-50 reply
        /// within LocateReplyWait, every address keeps its default.
        /// </summary>
        internal void Init()
        {
            if (GetLocations(false))
            {
                resetEvent.WaitOne(LocateReplyWait);
            }
            else
            {
                if (GetLocations(true))
                {
                    resetEvent.WaitOne(LocateReplyWait);
                }
            }
        }

        public bool ShowSignalScan
        {
            get { return _showSignalScan; }
            set { _showSignalScan = value; }
        }
        public string ZenronexIP
        {
            get { return _zenronexIP; }
            set { _zenronexIP = value; }
        }
        public string ZenronexPort
        {
            get { return _zenronexPort; }
            set { _zenronexPort = value; }
        }
        public string FilterServerIP
        {
            get { return _filterServerIP; }
            set { _filterServerIP = value; }
        }        
        public string FilterServerPort
        {
            get { return _filterServerPort; }
            set { _filterServerPort = value; }
        }
        
        public string BackupIP
        {
            get { return _backupIP; }
            set { _backupIP = value; }
        }
        public string BackupPort
        {
            get { return _backupPort; }
            set { _backupPort = value; }
        }
        
        public string NewsIP
        {
            get { return _newsIP; }
            set { _newsIP = value; }
        }
        public string NewsPort
        {
            get { return _newsPort; }
            set { _newsPort = value; }
        }

        public string EcnServerIP
        {
            get { return _ecnServerIP; }
            set { _ecnServerIP = value; }
        }
        private string EcnServerPort
        {
            get { return _ecnServerPort; }
            set { _ecnServerPort = value; }
        }
        
        public string LocatePort
        {
            get { return _locatePort; }
            set { _locatePort = value; }
        }
        public string LocateIP
        {
            get { return _locateIP; }
            set { _locateIP = value; }
        }

        public string LocateIPBackup
        {
            get { return _locateIPBackup; }
            set { _locateIPBackup = value; }
        }
        
        public string LocatePortBackup
        {
            get { return _locatePortBackup; }
            set { _locatePortBackup = value; }
        }

        public string IOIIP
        {
            get { return _ioiIP; }
            set { _ioiIP = value; }
        }
        public string IOIPort
        {
            get { return _ioiPort; }
            set { _ioiPort = value; }
        }

        /// <summary>The Mad Picks e-mail subscription server.</summary>
        public string MadPicksIP
        {
            get { return _madPicksIP; }
            set { _madPicksIP = value; }
        }
        public string MadPicksPort
        {
            get { return _madPicksPort; }
            set { _madPicksPort = value; }
        }

        /// <summary>host:port of the Redis and RabbitMQ servers of the Mad Picks and MOC imbalance feeds.</summary>
        public string RedisServer
        {
            get { return _redisServer; }
            set { _redisServer = value; }
        }
        public string RabbitMQServer
        {
            get { return _rabbitMQServer; }
            set { _rabbitMQServer = value; }
        }

        public bool ShowVideoOnStartup
        {
            get { return _showVideoOnStartup; }
            set { _showVideoOnStartup = value; }
        }

        private int _cobrandID;
        public int CoBrandID
        {
            get { return _cobrandID; }
            set { _cobrandID = value; }
        }
        private bool _freeUser;
        public bool FreeUser
        {
            get { return _freeUser; }
            set { _freeUser = value; }
        }


        //Double Click Settings
        private bool _DblClickShowNewsQuery;
        public bool DblClickShowNewsQuery
        {
            get { return _DblClickShowNewsQuery; }
            set { _DblClickShowNewsQuery = value; }
        }
        private bool _DblClickShowChartWindowFirst;
        public bool DblClickShowChartWindowFirst
        {
            get { return _DblClickShowChartWindowFirst; }
            set { _DblClickShowChartWindowFirst = value; }
        }
        private bool _DblClickShowChartWindow;
        public bool DblClickShowChartWindow
        {
            get { return _DblClickShowChartWindow; }
            set { _DblClickShowChartWindow = value; }
        }
        private bool _dblClickAddtoQuoteboard = false;
        public bool DblClickAddToQuoteboard
        {
            get { return _dblClickAddtoQuoteboard; }
            set { _dblClickAddtoQuoteboard = value; }
        }

        private bool _dblClickDetailedQuote = false;
        public bool DblClickDetailedQuote
        {
            get { return _dblClickDetailedQuote; }
            set { _dblClickDetailedQuote = value; }
        }
        private bool _dblClickTimeAndSales = false;
        public bool DblClickTimeAndSales
        {
            get { return _dblClickTimeAndSales; }
            set { _dblClickTimeAndSales = value; }
        }
        private bool _dblClickLightSpeed = false;
        public bool DblClickLightSpeed
        {
            get { return _dblClickLightSpeed; }
            set { _dblClickLightSpeed = value; }
        }
        private int _dblClickSterling = 0;
        public int DblClickSterling
        {
            get { return _dblClickSterling; }
            set { _dblClickSterling = value; }
        }

        /// <summary>
        /// Each entry is a form type and a form ID. KeyValuePair equality compares both parts, so
        /// SetFormOpen, RemoveOpenForm and IsFormOpen match only when type and ID both agree.
        /// </summary>
        private List<KeyValuePair<string,int>> _freeVersionFormsOpen = new List<KeyValuePair<string,int>>();
        internal int GetFreeFormOpenCount()
        {
            return _freeVersionFormsOpen.Count;
        }
        internal string FreeVersionFormsOpen
        {
            // Puts a ~ before every entry: (Chart, 3) and (News, 5) give ~Chart_3~News_5, and an
            // empty list gives an empty string.
            get
            {
                string str = "";
                foreach (KeyValuePair<string,int> item in _freeVersionFormsOpen)
                {
                    str += string.Format("~{0}_{1}",item.Key,item.Value);
                }
                return str;
            }
            set
            {
                // Splitting ~Chart_3~News_5 gives an empty first piece, which has one part and is
                // dropped, then Chart_3 and News_5. A type containing _ splits into three parts
                // and is skipped. Entries are appended to the current list without SetFormOpen's
                // duplicate check, so ClearOpenForms must be called first to replace the list.
                string[] list = value.Split('~');
                foreach(string item in list)
                {
                    string[] lst2 = item.Split('_');
                    if (lst2.Length == 2)
                    {
                        int intform = -1;
                        // The parse result is not checked. On failure TryParse sets intform to 0,
                        // so News_x is stored as (News, 0).
                        int.TryParse(lst2[1], out intform);
                        _freeVersionFormsOpen.Add(new KeyValuePair<string, int>(lst2[0],intform));
                    }
                }
            }
        }

        internal void SetFormOpen(string type, int formID)
        {
            KeyValuePair<string, int> temp = new KeyValuePair<string, int>(type, formID);
            // Adding the same type and ID twice keeps only one entry.
            if (!_freeVersionFormsOpen.Contains(temp))
            {
                _freeVersionFormsOpen.Add(temp);
            }
        }
        internal void ClearOpenForms()
        {
            _freeVersionFormsOpen.Clear();
        }
        internal void RemoveOpenForm(string type, int formID)
        {
            KeyValuePair<string, int> temp = new KeyValuePair<string, int>(type, formID);
            _freeVersionFormsOpen.Remove(temp);
        }
        internal bool IsFormOpen(string type, int formID)
        {
            KeyValuePair<string, int> temp = new KeyValuePair<string, int>(type, formID);
            if (_freeVersionFormsOpen.Contains(temp))
            {
                return true;
            }
            return false;
        }

        private string _zenronexUserName = "";
        public string ZenronexUserName
        {
            get
            {
                return _zenronexUserName;
            }
            set
            {
                _zenronexUserName = value;
            }
        }
        private string _encryptedZenronexCustID = "";
        internal string EncryptedZenronexCustID
        {
            get
            {
                return _encryptedZenronexCustID;
            }
            set
            {
                _encryptedZenronexCustID = value;
            }
        }
        private int _zenronexCustID = -1;
        internal int ZenronexCustID
        {
            get
            {
                // Empty stored text gives -1 without calling DecryptString. Otherwise the text is
                // decrypted and parsed on every read, and a result that is not an integer also
                // gives -1. TryParse writes into _zenronexCustID, leaving 0 there after a failed
                // parse, but the getter never reads that field as a cache.
                if (_encryptedZenronexCustID == "")
                {
                    return -1;
                }
                Functions fx = new Functions();
                string str = fx.DecryptString(_encryptedZenronexCustID, encryptionKey);
                if (int.TryParse(str, out _zenronexCustID))
                {
                    return _zenronexCustID;
                }
                else
                {
                    return -1;
                }

            }
            set
            {
                Functions fx = new Functions();
                // Only the encrypted text is kept. Setting -1 stores an encrypted "-1", which the
                // getter parses back to -1.
                _encryptedZenronexCustID = fx.EncryptString(value.ToString(), encryptionKey);
            }
        }
        private string _EncryptedZenronexPW = "";
        internal string ZenronexPW
        {
            get
            {
                if (_EncryptedZenronexPW == "")
                {
                    return "";
                }
                Functions fx = new Functions();
                return fx.DecryptString(_EncryptedZenronexPW, encryptionKey);
            }
            set
            {
                Functions fx = new Functions();
                _EncryptedZenronexPW = fx.EncryptString(value, encryptionKey);
            }
        }
        /// <summary>
        /// Raw access to the stored text. ZenronexPW decrypts whatever is set here, so a value set
        /// here must already be encrypted with encryptionKey.
        /// </summary>
        internal string EncryptedZenronexPW
        {
            get { return _EncryptedZenronexPW; }
            set { _EncryptedZenronexPW = value; }
        }
        

        #region GetLocation

       

        /// <summary>
        /// Both are replaced on every GetLocations call, so after a failed primary attempt they
        /// belong to the backup attempt. StateObjChanged closes the socket of sObj, not of the
        /// StateObject passed to it.
        /// </summary>
        private SocketController Controller;
        private StateObject sObj;

        private Action<StringArrEventArgs> OnLocationReceived;

        /// <summary>
        /// Each element reads NAME=host:port[,host:port...]. With PUSH=h1:5010,h2:5013 the first
        /// pair becomes ZenronexIP and ZenronexPort and the second becomes BackupIP and BackupPort;
        /// a third pair would overwrite the backup again. For FILTER, LEVEL2 and NEWS the last
        /// well-formed pair wins. Elements without exactly one =, pairs without exactly one :, and
        /// unknown names are ignored.
        /// </summary>
        private void LocationReceived(StringArrEventArgs ea)
        {
            Array.ForEach<string>(ea.stringArray, x =>
            {
                Console.WriteLine(x);
                string[] arr = x.Split('=');
                if (arr.Length == 2)
                {
                    string[] serverArr = arr[1].Split(',');
                    switch (arr[0])
                    {
                        case "FILTER":
                            Array.ForEach<string>(serverArr, y =>
                                {
                                    string[] serverIpPort = y.Split(':');
                                    if (serverIpPort.Length == 2)
                                    {
                                        FilterServerIP = serverIpPort[0];
                                        FilterServerPort = serverIpPort[1];
                                    }
                                });
                            break;
                        case "PUSH":
                            int count=0;
                            Array.ForEach<string>(serverArr, y =>
                            {
                                string[] serverIpPort = y.Split(':');
                                if (serverIpPort.Length == 2)
                                {
                                    if (count == 0)
                                    {
                                        ZenronexIP = serverIpPort[0];
                                        ZenronexPort = serverIpPort[1];
                                    }
                                    else
                                    {
                                        BackupIP = serverIpPort[0];
                                        BackupPort = serverIpPort[1];
                                    }
                                    count++;

                                }
                            });
                            // With PUSH=h1:5010 alone, count is 1 and the backup is set to h1:5010
                            // as well. With no well-formed pair, count stays 0 and both pairs keep
                            // their earlier values.
                            if (count == 1)
                            {
                                BackupIP = ZenronexIP;
                                BackupPort = ZenronexPort;
                            }
                            break;
                        case "LEVEL2":
                            Array.ForEach<string>(serverArr, y =>
                            {
                                string[] serverIpPort = y.Split(':');
                                if (serverIpPort.Length == 2)
                                {
                                    EcnServerIP = serverIpPort[0];
                                    EcnServerPort = serverIpPort[1];
                                }
                            });
                            break;
                        case "NEWS":
                            Array.ForEach<string>(serverArr, y =>
                            {
                                string[] serverIpPort = y.Split(':');
                                if (serverIpPort.Length == 2)
                                {
                                    NewsIP = serverIpPort[0];
                                    NewsPort = serverIpPort[1];
                                }
                            });
                            break;
                    }
                }
            });
            // Set even when no element matched, so any opcode-50 reply ends Init's wait. Nothing
            // in this class resets the event, so later waits return at once.
            resetEvent.Set();
        }

        /// <summary>
        /// Builds the request text line by line with CRLF endings. The closing empty line ends the
        /// header block, and no body follows. For path /Locate?server=all the first line reads GET
        /// /Locate?server=all HTTP/1.1.
        /// </summary>
        private static string CreateLocateMessage(string msg, string host)
        {
            string str = "GET " + msg + " HTTP/1.1\r\n";
            str += "Accept-Language: en-us\r\n";
            str += "Accept-Encoding: gzip, deflate\r\n";
            str += "User-Agent: SignalApplication\r\n";
            str = str + "Host: " + host + "\r\n";
            str += "Connection: Keep-Alive\r\n\r\n";
            return str;

        }

        /// <summary>
        /// Picks the primary or backup locate pair, builds a fresh SocketController and
        /// StateObject, hooks StateObjChanged and sends the request. The reply arrives later
        /// through StateObjChanged. The return value is sObj.bConnected as it stands just after
        /// Send returns. A port that is not a number makes Convert.ToInt32 throw before anything is
        /// sent.
        /// </summary>
        private bool GetLocations(bool bUseBackup)
        {
            string sip = LocateIP;
            string sport = LocatePort;
            if (bUseBackup)
            {
                sip = LocateIPBackup;
                sport = LocatePortBackup;
            }
            string host = string.Format("{0}:{1}", sip, sport);
            string toSend = CreateLocateMessage("/Locate?server=all", host);
            Controller = new SocketController(sip, Convert.ToInt32(sport));
            Controller.ServerIP = sip;
            Controller.ServerPort = Convert.ToInt32(sport);
            sObj = new StateObject();
            sObj.sessionID = string.Empty;
            sObj.StateObjectChanged += StateObjChanged;
            Controller.Send(toSend, sObj);
            return (sObj.bConnected);

        }

        /// <summary>
        /// Returns at once, with the buffer cleared, while not connected. Otherwise it scans the
        /// whole buffer, which may still hold text kept from earlier callbacks.
        /// </summary>
        public void StateObjChanged(StateObject so)
        {
            bool awaitMore = false;
            try
            {
                ConnectionInfo ci = new ConnectionInfo();

                if (so.bConnected == false)
                {
                    return;
                }
                string tosend = so.sb.ToString();
                int start = so.sb.ToString().ToUpper().IndexOf("CONTENT:");
                string content = "";
                if (start >= 0)
                {
                    string[] splitarr = new string[] { "\r\n\r\n" };
                    // Blank lines separate messages, and empty pieces are dropped. Every piece
                    // adds one to totalSignalsReceived, header blocks included.
                    string[] messes = so.sb.ToString().Split(splitarr, StringSplitOptions.RemoveEmptyEntries);
                    so.totalSignalsReceived += messes.Length;
                    foreach (string mess in messes)
                    {
                        start = mess.ToUpper().IndexOf("CONTENT:");
                        if (start >= 0)
                        {
                            // For a piece holding Content: 50|FILTER=h:5018|NEWS=h:5017, content
                            // starts with a space and first trims to 50. back2 below becomes
                            // FILTER=h:5018|NEWS=h:5017, which is split into two elements for
                            // LocationReceived. Opcodes other than 50 fall through the switch.
                            content = mess.Substring(start + "CONTENT:".Length);
                            var back = content.Split('|');
                            string first = back[0];
                            if (first.Trim().Length > 0)
                            {
                                // A first field that is not a number makes Convert.ToInt32 throw.
                                // The exception leaves the method, and finally clears the buffer
                                // because awaitMore is still false.
                                int opcode = Convert.ToInt32(first.Trim());
                                switch (opcode)
                                {
                                    case 50:
                                        if (sObj.workSocket != null)
                                        {
                                            // The locate connection is closed as soon as an
                                            // opcode-50 reply is seen, before the addresses are
                                            // applied.
                                            Controller.CloseSocket(sObj.workSocket);
                                        }
                                        if (OnLocationReceived != null)
                                        {
                                            int indx = content.IndexOf('|');
                                            string back2 = string.Empty;
                                            // Content with no | after the opcode dispatches
                                            // nothing, so Init waits until the timeout.
                                            if (indx > -1)
                                            {
                                                back2 = content.Substring(indx + 1);
                                                string[] hold = back2.Split('|');
                                                StringArrEventArgs ea = new StringArrEventArgs(hold);
                                                OnLocationReceived.Invoke(ea);
                                            }
                                        }
                                        break;
                                }
                            }
                        }
                    }
                }
                // WaitOne(0) tests the event without blocking and is true once LocationReceived
                // has run.
                awaitMore = !resetEvent.WaitOne(0);
            }
            finally
            {
                // The buffer is kept while no locate reply has been applied, so a message split
                // across two callbacks is read as a whole once the rest arrives.
                if (!awaitMore)
                {
                    so.sb = new StringBuilder();
                }
            }
        }


        #endregion
    }
}
