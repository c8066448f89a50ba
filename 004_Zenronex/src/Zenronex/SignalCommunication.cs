/*
 * Talks to the signal server over a socket using HTTP-style requests, and turns its pipe-delimited
 * replies into login results, permission flags, lists and SignalEntity objects. Login connects,
 * sends the credentials and polls QueryFactory.ConnectionArrive until an answer is seen or its
 * retries run out. StartRecieve reads the socket in a loop, cuts the stream into packets at each
 * blank line and hands each one to StoreDataInList. ProcessPacket parses one packet's "Content:"
 * line and branches on its first field. Results leave through three callbacks: _recvHandle for
 * connection state, signalDelegate for each signal and _listsDelegate for broker and grade lists.
 * Public.uid, stored from the GetUid reply, is reused by the keep-alive, signal and logout
 * requests.
 */
namespace Zenronex
{
    using System;
    using System.Net;
    using System.Net.Sockets;
    using System.Threading;
    using System.Security.Cryptography;
    using System.Windows.Forms;
    using ZenroNex.Data;
    using System.Text;

    class SignalCommunication : Communication
    {
        /// <summary>
        /// Connection-state callback. Login and several ProcessPacket branches call it without a
        /// null check, so it must be supplied before those paths run. Only the first, third and
        /// fourth constructors set it.
        /// </summary>
        private ReceiveDelegte _recvHandle;
        /// <summary>
        /// Receives each parsed SignalEntity. When it is null, parsed signals are skipped.
        /// </summary>
        private SignalDelegate signalDelegate;
        /// <summary>
        /// Receives the broker list tagged 0 and the up/down-grade list tagged 1. It is invoked
        /// without a null check, so it must be set before a broker or grade config reply arrives.
        /// </summary>
        private ListsDelegate _listsDelegate;
        /// <summary>
        /// Holds received text that does not yet end in a blank line. It is carried across reads,
        /// so a packet split over two Receive calls is joined before it is handed on.
        /// </summary>
        private String _remainingMsg = "";
        
        /// <summary>
        /// Buffer for one socket read. A single Receive returns at most 65535 bytes, and longer
        /// packets arrive over several reads that are joined in _remainingMsg.
        /// </summary>
        protected byte[] receive = new byte[65535];

        /// <summary>
        /// Each constructor sets the server endpoint and whichever callbacks it takes. The rest
        /// stay null until a setter supplies them.
        /// </summary>
        public SignalCommunication(ReceiveDelegte recvHandle,IPEndPoint remoteServer)
        {
            this.RemoteServer = remoteServer;
            this._recvHandle = recvHandle;
        }
        public SignalCommunication(SignalDelegate signalsDelegate, IPEndPoint remoteServer)
        {
            this.RemoteServer = remoteServer;
            this.signalDelegate = signalsDelegate;
        }

        public SignalCommunication(ReceiveDelegte recvHandle, SignalDelegate signalsDelegate, IPEndPoint remoteServer)
        {
            this.RemoteServer = remoteServer;
            this.signalDelegate = signalsDelegate;
            this._recvHandle = recvHandle;
        }
        public SignalCommunication(ReceiveDelegte recvHandle, SignalDelegate signalsDelegate, ListsDelegate listsDelegate, IPEndPoint remoteServer)
        {
            this.RemoteServer = remoteServer;
            this.signalDelegate = signalsDelegate;
            this._recvHandle = recvHandle;
            this._listsDelegate = listsDelegate;
        }
        /// <summary>
        /// Replaces the signal callback. It applies to signals parsed after the call.
        /// </summary>
        public void SetSignalCallBackHandler(SignalDelegate delegateSignal)
        {
            signalDelegate = delegateSignal;
        }
        public void SetListsCallBackHandler(ListsDelegate listsDelegate)
        {
            _listsDelegate = listsDelegate;
        }

        #region Login
        /// <summary>
        /// Connects and sends the login request, up to six times, and reports success or an
        /// exception through _recvHandle. It never reads the socket itself. It only watches
        /// QueryFactory.ConnectionArrive, which it clears first so a flag left from an earlier
        /// session does not count as an answer.
        /// </summary>
        public void Login(string username, string password)
        {
            ConnectionInfo connInfo = new ConnectionInfo();
            if (connInfo.Connected)
                return;
            try
            {
                QueryFactory.ConnectionArrive = false;
                int retryCount = 0;
                while (!QueryFactory.ConnectionArrive)
                {
                    // Every attempt reopens the connection and resends the login, because a failed
                    // attempt closes the socket below.
                    ConnectServer();
                    string msg = FormatLoginString(username, password);
                    SendCommand(msg);
                    // The user name, signal descriptions and news tag files are loaded on every
                    // attempt, before any answer arrives, so they are set even when the login
                    // later fails.
                    Public.LoginInUserName = username;
                    Public.LoadSignalDescriptions();
                    // get news codes
                    Public.NTNewsTags = Public.LoadNewsTags("NTNews.txt");
                    Public.CTNewsTags = Public.LoadNewsTags("CTNews.txt");
                    // waitLoop counts 250 ms sleeps. The first attempt gives up when it reaches 5
                    // (1.25 s), and later attempts give up when it reaches 41 (10.25 s).
                    int waitLoop = 0;
                    // wait at max 4 seconds for response from server from connect and then send request.
                    while (!QueryFactory.ConnectionArrive)
                    {
                        Thread.Sleep(250);
                        waitLoop++;
                        if ((retryCount == 0 && waitLoop > 4) || waitLoop > 40)
                            {
                            Console.WriteLine("Not Connnected");
                                break;
                            }
                        }
                    // retry connection and request
                    if (!QueryFactory.ConnectionArrive)
                        {
                            // Closing before the retry makes the next ConnectServer start on a
                            // fresh socket.
                            CloseSocket();
                        }
                        else
                        {
                            // Success is reported with SignalServerLoginSucceed, then the retry
                            // loop ends.
                            connInfo.Connected = true;
                            connInfo.connectionStatus = ConnectionStatus.SignalServerLoginSucceed;
                            _recvHandle(connInfo);
                    Console.WriteLine("Connected!");
                        break;

                    }
                    // retryCount counts failed attempts, and the loop stops when it reaches 6, so
                    // at most six logins are sent. If all six fail, this method makes no callback.
                    retryCount++;
                if (retryCount > 5)
                    {
                        break;
                    }
               
                }
            }
            catch (SocketException soexp)
            {
                // Socket errors and other exceptions are reported the same way, as LoginFailed
                // with the exception text, and no further attempt is made after either.
                connInfo.connectionStatus = ConnectionStatus.LoginFailed;
                connInfo.ConnectionMsg = soexp.Message;
                _recvHandle(connInfo);
            }
            catch (Exception exp)
            {
                connInfo.connectionStatus = ConnectionStatus.LoginFailed;
                connInfo.ConnectionMsg = exp.Message;
                _recvHandle(connInfo);
            }
        }

        #endregion
        
        /// <summary>
        /// Handles one received packet. It finds the first "Content:" marker, takes the text up to
        /// the next CRLF, splits it on '|' and branches on the integer in field 0. The outer catch
        /// swallows any exception here, whether from a missing field, a non-numeric value or a null
        /// callback, so a malformed packet is ignored without notice.
        /// </summary>
        internal override void ProcessPacket(string data)
        {
            // A fresh ConnectionInfo for each packet, so each callback sees only what its branch
            // set.
            ConnectionInfo connInfo = new ConnectionInfo();
            {
                try
                {


                    // Packets without the content marker are ignored.
                    if (data.IndexOf("Content:") < 0)
                        return;
                    // get the content part from HTTP response

                    int index = data.IndexOf("Content:");
                    // Skips the 8 characters of "Content:" and keeps only the text up to the first
                    // CRLF. For example, "Content:7|abc\r\n\r\n" gives "7|abc" and the fields "7"
                    // and "abc". With no CRLF after the marker, Substring(0, -1) throws and the
                    // packet is dropped.
                    string temp = data.Substring(index + 8);
                    int objNameSpaceIndex = temp.IndexOf("\r\n");
                    temp = temp.Substring(0, objNameSpaceIndex);

                    string[] fields = temp.Split('|');
                    // Field 0 selects the branch, and a value that matches no case does nothing.
                    int nRequestType = Convert.ToInt32(fields[0].Trim());

                    switch (nRequestType)
                    {
                        case (int)RequestType.login:
                            // An "Invalid UID" login reply means the account is in use elsewhere,
                            // so ForceLogout is reported and this connection is disposed. Any
                            // other text is passed on as the connection message, with Connected
                            // set.
                            if (fields[1] == "Invalid UID")
                            { // second login case
                                connInfo.connectionStatus = ConnectionStatus.ForceLogout;
                                connInfo.ConnectionMsg = "Other user is logged in use the same account.";
                                _recvHandle(connInfo);
                                this.Dispose();
                            }
                            else
                            {
                                connInfo.Connected = true;
                                connInfo.ConnectionMsg = fields[1];
                                _recvHandle(connInfo);
                            }

                            break;
                        case (int)RequestType.GetUid:
                            // Short form for a reply containing "Content:2|uid|name". The text
                            // after the first such marker has its blank lines removed and is split
                            // on '|'. If that yields at least a uid and a user name, both are
                            // stored, success is reported and the break leaves the switch.
                            // Otherwise control falls to the general parse below.
                            if (data.IndexOf("Content:2|") > -1)
                            {
                                string[] temparr1 = new string[1];
                                temparr1[0] = "Content:2|";
                                string[] temparr3 = new string[1];
                                temparr3[0] = "|";
                                string[] tempdata1 = data.Split(temparr1, StringSplitOptions.RemoveEmptyEntries);
                                if (tempdata1.Length > 1)
                                {
                                    string tempdata2 = tempdata1[1];
                                    string tempmsg = tempdata2.Replace("\r\n\r\n", "");
                                    string[] rtemp1 = tempmsg.Split(temparr3, StringSplitOptions.RemoveEmptyEntries);
                                    if (rtemp1.Length > 1)
                                    {
                                        Public.uid = rtemp1[0];
                                        Public.LoginInUserName = rtemp1[1];
                                        
                                        connInfo.Connected = true;
                                        connInfo.connectionStatus = ConnectionStatus.SignalServerLoginSucceed;
                                        connInfo.ConnectionMsg = Public.uid;
                                        _recvHandle(connInfo);
                                        break;
                                    }
                                }
                            }
                            // In the general form, the uid is field 1 without its last character,
                            // so a 6-character field gives a 5-character uid. A 1-character field
                            // leaves an empty uid, which fails as unauthorized. An empty field
                            // throws and the packet is dropped.
                            Public.uid = fields[1].Substring(0, fields[1].Length - 1);
                            if (Public.uid.Length == 0)
                            {
                                connInfo.Connected = false;
                                connInfo.connectionStatus = ConnectionStatus.LoginFailed;
                                connInfo.ConnectionMsg = "Unauthorized User";
                                _recvHandle(connInfo);
                            }
                            else
                            {


                                // An account reply must carry at least 27 fields. Shorter replies,
                                // and replies whose field 26 starts with "F", are refused as
                                // unauthorized API users.
                                if (fields.Length >= 27)
                                {
                                    if (fields[26].Substring(0, 1) == "F")
                                    {
                                        connInfo.Connected = false;
                                        connInfo.connectionStatus = ConnectionStatus.LoginFailed;
                                        connInfo.ConnectionMsg = "Unauthorized API User";
                                        _recvHandle(connInfo);
                                        break;
                                    }
                                    // Permission fields are judged by their first character,
                                    // upper-cased, so "t" and "True" both count. These lines only
                                    // ever set flags to true, so a flag that is already true is
                                    // not cleared by an "F". An empty field throws at Substring
                                    // and drops the rest of the packet, including the success
                                    // report.
                                    if (fields[2].Substring(0, 1).ToUpper() == "T") // SP
                                        Public.userAllowSPSignal = true;
                                        
                                    if (fields[3].Substring(0, 1).ToUpper() == "T") // OL
                                        Public.userAllowOLSignal = true;
                                       
                                    if (fields[4].Substring(0, 1).ToUpper() == "T") // BFL
                                        Public.userAllowBFLSignal = true;
                                       

                                    if (fields[5].Substring(0, 1).ToUpper() == "T") // OFL
                                        Public.userAllowOFLSignal = true;
                                        
                                    // Field 9 grants this flag when it contains "ilan" anywhere,
                                    // in any case.
                                    if (fields[9].ToLower().IndexOf("ilan") >= 0)
                                        Public.userAllowILan = true;
                                        
                                    // news 
                                    string tempNews = fields[10].Substring(0, 1);
                                    // The first character of field 10 decides: "2" turns news on
                                    // signals on, "0", "1" and "3" turn it off, and any other
                                    // value leaves the previous setting.
                                    if (tempNews == "2") // with News only
                                        Public.EnableNewsOnSignals = true;
                                    else if (tempNews == "0" || tempNews == "1" || tempNews == "3")
                                        Public.EnableNewsOnSignals = false;
                                       
                                    if (fields[16].Substring(0, 1).ToUpper() == "T") // new highbid
                                        Public.userAllowHiBidSignal = true;
                                      
                                    if (fields[17].Substring(0, 1).ToUpper() == "T") // new lowoffer
                                        Public.userAllowLowOfferSignal = true;
                                        
                                    if (fields[18].Substring(0, 1).ToUpper() == "T") // bid step up
                                        Public.userAllowBidStepUp = true;
                                      
                                    if (fields[19].Substring(0, 1).ToUpper() == "T") // offer step down
                                        Public.userAllowOfferStepDown = true;
                                       
                                    if (fields[20].Substring(0, 1).ToUpper() == "T") // new macd diversion up
                                        Public.userAllow15MACDDiversionUp = true;
                                       
                                    if (fields[21].Substring(0, 1).ToUpper() == "T") // new macd diversion down
                                        Public.userAllow15MACDDiversionDown = true;
                                       
                                    // Fields 30 to 40 are optional. Each is read only when the
                                    // reply is long enough to hold it, so a 27-field reply still
                                    // logs in and leaves these flags untouched.
                                    if (fields.Length > 30 && fields[30].Substring(0, 1).ToUpper() == "T") // new QuickStrike
                                        Public.userAllowQuickStrike = true;
                                        

                                    if (fields.Length > 31 && fields[31].Substring(0, 1).ToUpper() == "T") // new BollingerBandSystem
                                        Public.userAllowBollingerBandSystem = true;
                                        

                                    if (fields.Length > 32 && fields[32].Substring(0, 1).ToUpper() == "T") // new CrossEMA
                                        Public.userallowCrossEMASignals = true;
                                        

                                    if (fields.Length > 33 && fields[33].Substring(0, 1).ToUpper() == "T") // new BidUp
                                        Public.userAllowPostBidUp = true;
                                      

                                    if (fields.Length > 34 && fields[34].Substring(0, 1).ToUpper() == "T") // new OfferDown
                                        Public.userAllowPostOfferDown = true;
                                       
                                    if (fields.Length > 35 && fields[35].Substring(0, 1).ToUpper() == "T") // new PostUp
                                        Public.userAllowPostUp = true;
                                        
                                    if (fields.Length > 36 && fields[36].Substring(0, 1).ToUpper() == "T") // new PostDown
                                        Public.userAllowPostDown = true;
                                       
                                    if (fields.Length > 37 && fields[37].Substring(0, 1).ToUpper() == "T") // TrendBuy
                                        Public.userAllowTrendBuy = true;
                                        
                                    if (fields.Length > 38 && fields[38].Substring(0, 1).ToUpper() == "T") // CCI Cross
                                        Public.userAllowCCIAlerts = true;
                                        
                                    if (fields.Length > 39 && fields[39].Substring(0, 1).ToUpper() == "T") // 008 Alert
                                        Public.userAllow008Alert = true;
                                        
                                    if (fields.Length > 40 && fields[40].Substring(0, 1).ToUpper() == "T") // P7 Alert
                                        Public.userAllowP7Alerts = true;

                                }
                                else
                                {
                                    connInfo.Connected = false;
                                    connInfo.connectionStatus = ConnectionStatus.LoginFailed;
                                    connInfo.ConnectionMsg = "Unauthorized API User";
                                    _recvHandle(connInfo);

                                    break;

                                }
                                // Reached only after the 27-field check passed without a refusal.
                                // The uid is reported as the connection message.
                                connInfo.Connected = true;
                                connInfo.connectionStatus = ConnectionStatus.SignalServerLoginSucceed;
                                connInfo.ConnectionMsg = Public.uid;
                                _recvHandle(connInfo);
                            }
                            break;
                        case (int)RequestType.Error:
                            // In an error reply, a field 1 equal to 2 means a locked account. Any
                            // other number, or a missing field 1, means bad credentials. A
                            // non-numeric field 1 throws, and no failure is reported.
                            if (fields.Length >= 2)
                            {
                                if (Convert.ToInt32(fields[1]) == 2)
                                {
                                    connInfo.ConnectionMsg = "Your account is locked, please contact support@zenronex.com";
                                }
                                else
                                {
                                    connInfo.ConnectionMsg = "Please enter the right username/password to log in.";
                                }
                            }
                            else
                            {
                               
                                connInfo.ConnectionMsg = "Please enter the right username/password to log in.";
                            }
                            connInfo.Connected = false;
                            connInfo.connectionStatus = ConnectionStatus.LoginFailed;
                            _recvHandle(connInfo);

                            break;
                        case (int)RequestType.GetSignal:
                            // GetSignal replies with fewer than 7 fields are config-group load
                            // notices, with the status in field 5, so they need at least 6 fields.
                            // The five signal-config statuses need no action here.
                            if (fields.Length < 7)
                            {
                                int Status = Convert.ToInt32(fields[5]);
                                switch (Status)
                                {
                                    case SignalCommon.STOCKSIGNALCONFIGGROUP_LOADSUCC:
                                    case SignalCommon.STOCKSIGNALGRADECONFIGGROUP_LOADSUCC:
                                    case SignalCommon.STOCKSIGNALENABLECONFIGGROUP_LOADSUCC:
                                    case SignalCommon.STOCKSIGNALEXCHANGECONFIGGROUP_LOADSUCC:
                                    case SignalCommon.STOCKSIGNALLMCONFIGGROUP_LOADSUCC:                                  
                                        break;
                                    // Broker and up/down-grade notices clear the matching Public
                                    // list first, then fill it from field 2 split on commas. For
                                    // example, "A,B,C" leaves exactly A, B and C.
                                    case SignalCommon.STOCKBROKERCONFIGGROUP_LOADSUCC:
                                        Public.BrokerList.Clear();
                                        string brokerString = fields[2];
                                        string[] tempbroker = brokerString.Split(',');
                                        foreach (string strbroker in tempbroker)
                                        {
                                            Public.BrokerList.Add(strbroker);
                                        }
                                        _listsDelegate.Invoke(Public.BrokerList, 0);
                                        break;
                                    case SignalCommon.STOCKUPGRADECONFIGGROUP_LOADSUCC:
                                        Public.UpDownGradeList.Clear();
                                        string updgradeString = fields[2];
                                        string[] tempupdown = updgradeString.Split(',');
                                        foreach (string strupdown in tempupdown)
                                        {
                                            Public.UpDownGradeList.Add(strupdown);
                                        }
                                        _listsDelegate.Invoke(Public.UpDownGradeList, 1);
                                        break;
                                }
                            }
                            // Full signal records need at least 35 fields. Field 8 is a
                            // comma-separated list of signal IDs, and one SignalEntity is built
                            // per ID, all sharing the other fields, so "101,205" yields two
                            // signals with IDs 101 and 205. The try wraps each ID separately: a
                            // bad ID skips only its own signal, while a bad shared field makes
                            // every signal fail.
                            if (fields.Length >= 35)
                            {
                                string strids = fields[8];                          
                                string[] strsignals = strids.Split(',');
                                for(int nSignalID =0; nSignalID < strsignals.Length; nSignalID++)
                                try
                                {

                                    // Fields 4 and 5 and each ID go through Convert.ToInt32, so
                                    // any non-integer among them drops that signal.
                                    SignalEntity signal = new SignalEntity(fields[1], // symbol
                                            fields[2], // group name
                                            fields[3], // SignalValue
                                            Convert.ToInt32(fields[4]), // sequenceID
                                            Convert.ToInt32(fields[5]), // SignalDefine
                                            Convert.ToInt32(strsignals[nSignalID]) //SignalID
                                            );
                                    // The field count is already at least 35 here, so only whether
                                    // field 32 is blank picks the branch. A non-blank field 32 is
                                    // passed as all three extra description arguments.
                                    if (fields.Length >= 32 && fields[32].Trim() != "")
                                    {
                                        signal.Description = SignalEntity.GetSignalDesc(Convert.ToInt32(fields[5]), fields[3], fields[32], fields[32], fields[32]);
                                    }
                                    else
                                    {
                                        // When field 32 is blank, the four gap signals build their
                                        // description from their own ID, field 9 and field 3. All
                                        // other signals use the signal define, field 3 and zeros.
                                        if (signal.SignalID == SignalCommon.STOCKCHANGEGAPPRIVATE_UP ||
                                            signal.SignalID == SignalCommon.STOCKCHANGEGAPPRIVATE_DOWN ||
                                            signal.SignalID == SignalCommon.STOCKCHANGEGAPCROSS_UP ||
                                            signal.SignalID == SignalCommon.STOCKCHANGEGAPCROSS_DOWN
                                            )
                                        {
                                            signal.Description = SignalEntity.GetSignalDesc(signal.SignalID, fields[9], fields[3], "0", "0");
                                        }
                                        else
                                        {
                                            signal.Description = SignalEntity.GetSignalDesc(Convert.ToInt32(fields[5]), fields[3], "0", "0", "0");
                                        }
                                    }
                                    // Decimal fields use TryParse, so empty or unparsable text
                                    // becomes 0 instead of failing. Integer fields (11, 15 to 20,
                                    // 31, 34, and the optional 50 to 52 and 54 to 55) use Convert,
                                    // and the signal is dropped when any of them does not parse.
                                    double tempvalue = 0;
                                    double.TryParse(fields[6].ToString(), out tempvalue);
                                    signal.RelativeVolume = tempvalue;
                                    signal.Range = fields[7];
                                    tempvalue = 0;
                                    // Cross-20 signals take Value from field 3, the signal value.
                                    // All other signals take it from field 9.
                                    if (signal.SignalID == SignalCommon.STOCKCROSS20UP || signal.SignalID == SignalCommon.STOCKCROSS20DOWN)
                                    {
                                        double.TryParse(fields[3].ToString(), out tempvalue);
                                        signal.Value = tempvalue;
                                    }
                                    else
                                    {
                                        double.TryParse(fields[9].ToString(), out tempvalue);
                                        signal.Value = tempvalue;
                                    }
                                    tempvalue = 0;
                                    double.TryParse(fields[10].ToString(), out tempvalue);
                                    signal.RealTimeVolumeRatio = tempvalue;
                                    signal.SignalSeconds = Convert.ToInt64(fields[11]);
                                    tempvalue = 0;
                                    double.TryParse(fields[12].ToString(), out tempvalue);
                                    signal.LastPrice = tempvalue;
                                    tempvalue = 0;
                                    double.TryParse(fields[13].ToString(), out tempvalue);
                                    signal.Ask = tempvalue;
                                    tempvalue = 0;
                                    double.TryParse(fields[14].ToString(), out tempvalue);
                                    signal.Bid = tempvalue;
                                    signal.AskSize = Convert.ToInt64(fields[15]);
                                    signal.BidSize = Convert.ToInt64(fields[16]);
                                    signal.Volume = Convert.ToInt64(fields[17]);
                                    signal.Consecutive5Count = Convert.ToInt32(fields[18]);
                                    signal.Consecutive10Count = Convert.ToInt32(fields[19]);
                                    signal.Consecutive30Count = Convert.ToInt32(fields[20]);
                                    tempvalue = 0;
                                    double.TryParse(fields[21].ToString(), out tempvalue);
                                    signal.High = tempvalue;
                                    tempvalue = 0;
                                    double.TryParse(fields[22].ToString(), out tempvalue);
                                    signal.Low = tempvalue;
                                    tempvalue = 0;
                                    double.TryParse(fields[23].ToString(), out tempvalue);
                                    signal.PreLastClose = tempvalue;
                                    tempvalue = 0;
                                    double.TryParse(fields[24].ToString(), out tempvalue);
                                    signal.PreClose = tempvalue;
                                    tempvalue = 0;
                                    double.TryParse(fields[25].ToString(), out tempvalue);
                                    signal.ATR = tempvalue;
                                    tempvalue = 0;
                                    double.TryParse(fields[26].ToString(), out tempvalue);
                                    signal.ADV = tempvalue;
                                    // The length test always passes here, since the count is at
                                    // least 35. An empty field 27 gives an empty time. Otherwise
                                    // the field is parsed with DateTime.Parse and shown as a long
                                    // time string, and unparsable text drops the signal.
                                    if (fields.Length > 27 && fields[27].Length > 0)
                                    {
                                        signal.LastNewsTime = DateTime.Parse(fields[27]).ToLongTimeString();
                                    }
                                    else
                                    {
                                        signal.LastNewsTime = "";
                                    }
                                    signal.NewsSource = fields[28];
                                    tempvalue = 0;
                                    double.TryParse(fields[29].ToString(), out tempvalue);
                                    signal.NewsSeconds = tempvalue;
                                    signal.NewsType = fields[30];
                                    signal.NewsCount = Convert.ToInt32(fields[31]);

                                    signal.LastGapNewsTime = fields[32];
                                    tempvalue = 0;
                                    double.TryParse(fields[33].ToString(), out tempvalue);
                                    signal.NetChange = tempvalue;
                                    signal.Consecutive = Convert.ToInt32(fields[34]);

                                    // Each optional group is gated on the reply length. Fields 36
                                    // to 38 need more than 38 fields, field 40 more than 40,
                                    // fields 41 to 53 more than 53, fields 54 to 57 more than 57,
                                    // and fields 63 and 64 more than 64. Fields 35, 39 and 58 to
                                    // 62 are not read.
                                    if (fields.Length > 38)
                                    {
                                        tempvalue = 0;
                                        double.TryParse(fields[36].ToString(), out tempvalue);
                                        signal.Range30Minute = tempvalue;
                                        tempvalue = 0;
                                        double.TryParse(fields[37].ToString(), out tempvalue);
                                        signal.Range60Minute = tempvalue;
                                        tempvalue = 0;
                                        double.TryParse(fields[38].ToString(), out tempvalue);
                                        signal.Range120Minute = tempvalue;
                                    }
                                    if (fields.Length > 40)
                                    {
                                        signal.StoryCodes = fields[40];
                                    }
                                    if (fields.Length > 53)
                                    {
                                        tempvalue = 0;
                                        double.TryParse(fields[41].ToString(), out tempvalue);
                                        signal.SignalWeek52High = tempvalue;
                                        tempvalue = 0;
                                        double.TryParse(fields[42].ToString(), out tempvalue);
                                        signal.SignalWeek52Low = tempvalue;
                                        tempvalue = 0;
                                        double.TryParse(fields[43].ToString(), out tempvalue);
                                        signal.SignalRange1 = tempvalue;
                                        tempvalue = 0;
                                        double.TryParse(fields[44].ToString(), out tempvalue);
                                        signal.SignalRange5 = tempvalue;
                                        tempvalue = 0;
                                        double.TryParse(fields[45].ToString(), out tempvalue);
                                        signal.SignalRange10 = tempvalue;

                                        // These four moving-average flags count only an exact
                                        // upper-case "T", unlike the login permissions, which are
                                        // upper-cased first.
                                        if (fields[46] == "T")
                                        {
                                            signal.signalabove5min12MA = true;
                                        }
                                        // Above5Min21MA
                                        if (fields[47] == "T")
                                        {
                                            signal.signalabove5min21MA = true;
                                        }
                                        // Above15Min12MA
                                        if (fields[48] == "T")
                                        {
                                            signal.signalabove15min12MA = true;
                                        }
                                        // Above15Min21MA
                                        if (fields[49] == "T")
                                        {
                                            signal.signalabove15min21MA = true;
                                        }
                                        // Cross20Today
                                        signal.signalCross20Today = Convert.ToInt32(fields[50]);
                                        // Cross50Today
                                        signal.signalCross50Today = Convert.ToInt32(fields[51]);
                                        // Cross200Today
                                        signal.signalCross200Today = Convert.ToInt32(fields[52]);
                                        // Open
                                        tempvalue = 0;
                                        double.TryParse(fields[53].ToString(), out tempvalue);
                                        signal.Open = tempvalue;
                                    }
                                    if (fields.Length > 57)
                                    {
                                        signal.signalPre1MinVolume = Convert.ToInt64(fields[54]);
                                        signal.signalPre5MinVolume = Convert.ToInt64(fields[55]);
                                        tempvalue = 0;
                                        double.TryParse(fields[56].ToString(), out tempvalue);
                                        signal.signalSPYRange = tempvalue;
                                        tempvalue = 0;
                                        double.TryParse(fields[57].ToString(), out tempvalue);
                                        signal.signalSPYRangePercent = tempvalue;
                                    }
                                    if (fields.Length > 64)
                                    {
                                        tempvalue = 0;
                                        double.TryParse(fields[63].ToString(), out tempvalue);
                                        signal.YestHigh = tempvalue;
                                        tempvalue = 0;
                                        double.TryParse(fields[64].ToString(), out tempvalue); 
                                        signal.YestLow = tempvalue;
                                    }

                                    // When no signal callback is set, the signal is skipped
                                    // without notice.
                                    if (signalDelegate != null)
                                    {
                                        signalDelegate(signal);
                                    }
                                }
                                catch { }
                            }
                            break;
                        case (int)RequestType.LogOut:
                            // Logout is reported only when a connection callback exists. Unlike
                            // force-logout, the connection is not disposed.
                            if (_recvHandle != null)
                            {
                                connInfo.Connected = false;
                                connInfo.connectionStatus = ConnectionStatus.Logout;
                                _recvHandle(connInfo);
                            }
                            break;
                        // Another session took the account, so ForceLogout is reported and then
                        // this connection is disposed.
                        case (int)RequestType.ForceLogOut:
                            connInfo.Connected = false;
                            connInfo.connectionStatus = ConnectionStatus.ForceLogout;
                            connInfo.ConnectionMsg = "Other user is logged in use the same account.";
                            _recvHandle(connInfo);
                            this.Dispose();
                            break;
                        // The query object for the logged-in user sends a new request for its
                        // signal config groups.
                        case (int)RequestType.RequestStockSignal:
                            SignalAsyncQuery qTest = SignalAsyncQuery.GetInstance(Public.LoginInUserName);
                            qTest.RequestSignals(qTest.GetSignalConfigGroups());
                            break;
                    }

                } catch(Exception) { }
            }
        }

        /// <summary>
        /// Polls the socket while startReceiveFlag is set and splits the received stream into
        /// packets. A zero-byte read, any exception or a lost connection ends the loop, and the
        /// socket is closed afterwards in every case.
        /// </summary>
        internal override void StartRecieve()
        {
            while (startReceiveFlag)
            {
                if (s.Connected)
                {
                    try
                    {
                        // Reading only when bytes are waiting keeps Receive from blocking, so the
                        // flag is rechecked at least every 300 ms.
                        if (s.Available > 0)
                        {
                            int recd = s.Receive(receive, receive.Length, SocketFlags.None);
                            if (recd <= 0)
                                break;


                            // The bytes are decoded as ASCII and appended to the carried-over text
                            // before any splitting.
                            string recmsg = Encoding.ASCII.GetString(receive, 0, recd);
                            _remainingMsg += recmsg;

                            // check for end of packet i.e. CR CR LF LF is found
                            while (_remainingMsg.IndexOf("\r\n\r\n") >= 0)
                            {
                                // Cuts off each packet that ends in a blank line (CRLF CRLF),
                                // keeping the terminator. For example, "A\r\n\r\nB" sends
                                // "A\r\n\r\n" on and keeps "B" for the next read.
                                int crlfInd = _remainingMsg.IndexOf("\r\n\r\n");
                                string recmsg1 = _remainingMsg.Substring(0, crlfInd + 4);

                                if (_remainingMsg.Length > crlfInd + 4)
                                {
                                    _remainingMsg = _remainingMsg.Substring(crlfInd + 4);
                                }
                                else
                                {
                                    _remainingMsg = "";
                                }
                                // Packets are handed on one at a time, in arrival order.
                                StoreDataInList(recmsg1);
                            }
                        }                        
                        else
                        {
                            // With no data waiting, the loop pauses 300 ms before polling again.
                            Thread.Sleep(300);
                        }
                        
                    }
                    catch (Exception)
                    {
                        // Any socket or handling error ends the receive loop instead of retrying.
                        break;
                    }
                }
                else
                {
                    // for retry with exchange group load(request)
                    SignalAsyncQuery qTest = SignalAsyncQuery.GetInstance(Public.LoginInUserName);
                    qTest.RequestSignals(qTest.GetSignalConfigGroups());
                    break;
                }
            }
            // Runs after every loop exit, including when startReceiveFlag is cleared.
            CloseSocket();
        }

        private  void SendCommand(string data)
        {
            data = Public.GenerateHTTPPacket(data, this.RemoteServer.Address.ToString() + ":" + this.RemoteServer.Port.ToString());
            byte[] msg = Encoding.ASCII.GetBytes(data);
            s.Send(msg, 0, msg.Length, SocketFlags.None);
        }

        /// <summary>
        /// The demo path is used only when both username and password are empty. If just one is
        /// empty, the normal start request is sent with that value blank. Both must be non-null.
        /// </summary>
        private string FormatLoginString(string username, string password)
        {
            if (username.Length < 1 && password.Length < 1)
            {
                return "/DEMODEMO?version=v2.0.50727";
            }
            else
            {
                return "/start?version=17&userName=" + username + "&password=" + password;
            }
        }

        /// <summary>
        /// Builds the logout path from the uid stored by the GetUid reply.
        /// </summary>
        private string FormatLogoutString()
        {
            String msg = "/LOGOUT?uid=" + Public.uid;
            return msg;
            
        }

        /// <summary>
        /// Sent on the socket that is already open, without connecting first, using the stored uid
        /// and user name.
        /// </summary>
        public void SendKeepAlive()
        {
            string msg = "/KEEPALIVE?uid=" + Public.uid + "&version=v2.0.50727&username=" + Public.LoginInUserName;
            SendCommand(msg);
        }

        /// <summary>
        /// Opens the connection, then sends the signal path with uid and user name. strReq is
        /// appended right after the user name value, so it must begin with its own separator to add
        /// further parameters.
        /// </summary>
        public void ConnectAndSend(string strReq)
        {
            ConnectServer();
            string msg = "/signal?uid=" + Public.uid + "&username=" + Public.LoginInUserName;
            string sendreq = msg + strReq;
            SendCommand(sendreq);
        }
        /// <summary>
        /// Opens a connection and sends the logout request. Connection and send failures are
        /// ignored, and no local state such as Public.uid is cleared here.
        /// </summary>
        public void Logout()
        {
            // connect to server and send logout message
            String strReq = FormatLogoutString();
            try
            {
                ConnectServer();
                SendCommand(strReq);
            }
            catch (Exception)
            {
            }
        }
    }
}
