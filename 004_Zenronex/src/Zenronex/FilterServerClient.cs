/*
 * Client of the filter server for one or more forms. A constructor stores the first form's
 * request, points the shared static host settings at the server and calls ConnectToServer, which
 * builds a SocketController and StateObject and sends either every filter config or the
 * gainers/losers request. Requests are GET texts built by CreateMessage. Replies arrive in
 * StateObjChanged, which either decodes binary messages and publishes them on the filter channel
 * or splits text into '|'-separated fields for OnStringArrRecieved. FilterSettings, keyed by form
 * ID, is what later resends, keep-alives and stops work from.
 */
using System;
using System.Collections;
using System.Text;
using System.Web;
using System.Net.Sockets;
using System.ComponentModel;


using System.Collections.Generic;
using Retlang.Fibers;
using Retlang.Channels;
using Zenronex.Data;

namespace Zenronex
{
    public class FilterServerClient
    {
        public delegate void OnConnectHandler(string e);
        public delegate void OnStringArrHandler(StringArrEventArgs e);
        public delegate void OnLoginReceivedHandler(ConnectionEventArgs e);

        [
        Description(""),
        Category("DataHandler"),
        Browsable(false)
        ]
        public event OnConnectHandler OnConnectRecieved;
        
        [
        Description(""),
        Category("DataHandler"),
        Browsable(false)
        ]
        public event OnStringArrHandler OnStringArrRecieved;	
        public event OnLoginReceivedHandler OnLoginReceived;
        /// <summary>
        /// StopFilter does not remove an entry, so a stopped form is still resent by SendAllConfig
        /// and still counted by SendKeepAlive.
        /// </summary>
        Dictionary<int, FilterRequestData> FilterSettings = new Dictionary<int, FilterRequestData>();
        private SortedList _filters = new SortedList();
        private SortedList _signals = new SortedList();
        private SortedList _groupNameIDMap = new SortedList();

        public bool CouldNotConnect;
        private bool TopGainersLosers;
        private Zenronex.Data.GainersLosersData GainersLosers;

        /// <summary>
        /// host_, port_ and the other static fields below are shared by every instance.
        /// Constructing a second client therefore replaces the server address and Host header used
        /// by all of them.
        /// </summary>
        private static string host_ = string.Empty;
        public string _Host
        {
            get{ return host_;}
        }
        private static int port_ = 5000;
        public int _Port
        {
            get{ return port_;}
        }

        private static double totalLag_ = 0.0;
        public double _TotalLag
        {
            get
            {
                return totalLag_;
            }
        }

        private static double totalMsgs_ = 0.0;
        public double _TotalMsgs
        {
            get
            {
                return totalMsgs_;
            }
        }
		
		private static System.Collections.ArrayList messages_ = new ArrayList();
        public System.Collections.ArrayList _Messages
        {
            get
            {
                return messages_;
            }
            // Assigning null stores a new empty list, so the getter never returns null.
            set
            {
                messages_ = value;
                if(messages_ == null) messages_ = new ArrayList();
            }
        }

        private static int usersLoggedIn_ = 0;
        public int _UsersLoggedIn
        {
            get
            {
                return usersLoggedIn_;
            }
        }

        // Socket client to the filter server
        SocketController Controller;
		
        // Client state information
        // Contains information about received data
        StateObject sObj;

        protected static ArrayList filterSymbolList = null;
        public static string filterServerIP = "";
        public static int filterServerPort = 0;
        public static string zenronexUserName = "";
        public static string zenronexPW = "";
        public static string version_ = "v2.0.50727";
        public static bool StressTest = false;
        public static bool DemoDemo = false;
        public static int ShowMessageEvery = 50;
        private readonly FormChannels _channels;
        /// <summary>
        /// Free users who are not ActiveX users log in with their FreeUserID; everyone else logs in
        /// with their user name.
        /// </summary>
        private static string FilterUserName
        {
            get
            {
                if (ZenronexUser.Instance.FreeUser
                    && !ZenronexUser.Instance.ActiveXUser)
                {
                    return ZenronexUser.Instance.UserInfo.FreeUserID;
                }
                else
                {
                    return ZenronexUser.Instance.UserName;
                }
            }
        }

		/// <summary>
		/// Holds an incomplete trailing segment from the last text chunk; StateObjChanged puts it
		/// in front of the next chunk.
		/// </summary>
		private string LastFilterData = "";
        /// <summary>
        /// Sets up a client for a filter form. The port must be numeric text, or Convert.ToInt32
        /// throws FormatException. CouldNotConnect ends up as the opposite of ConnectToServer's
        /// result.
        /// </summary>
        public FilterServerClient( string userID, string config, string ip, string port, int formID, string sortCol, 
        	string sortOrder, bool isAutoRefresh, FormChannels channels )
        {
            Public.SERVER_TYPE = 0;
            TopGainersLosers = false;
            FilterSettings = new Dictionary<int, FilterRequestData>();
            FilterSettings.Add( formID, new FilterRequestData( formID, config, sortCol, sortOrder, isAutoRefresh ) );
			
            filterServerIP = ip;
            filterServerPort = System.Convert.ToInt32( port );
            port_ = System.Convert.ToInt32( port );
            _channels = channels;
            version_ = "v2.0.50727";
            FilterServerClient.ShowMessageEvery = 200;

            // For example, ip "srv" and port "5000" give host_ "srv:5000", which is the value
            // CreateMessage puts in the Host header.
            host_ = filterServerIP + ":" + (filterServerPort).ToString();

            if ( ! ConnectToServer() )
                CouldNotConnect = true;
            else
                CouldNotConnect = false;
        }

        /// <summary>
        /// Sets up a client for a top gainers/losers form. FilterSettings stays empty here, so
        /// SendAllConfig, StopAllFilters and SendKeepAlive do nothing until SendNewConfig adds a
        /// form.
        /// </summary>
        public FilterServerClient( string userID, string config, string ip, string port, int formID, bool bNyse, 
        	bool bNasdaq, string minVol, string minPrice, FormChannels channels )
        {
            Public.SERVER_TYPE = 0;
            
            TopGainersLosers = true;
            //add gainersLosers data
            GainersLosers = new Zenronex.Data.GainersLosersData( formID, bNyse, bNasdaq, minVol, minPrice );
			
            filterServerIP = ip;
            filterServerPort = System.Convert.ToInt32( port );
            port_ = System.Convert.ToInt32( port );
            _channels = channels;
            version_ = "v2.0.50727";
            FilterServerClient.ShowMessageEvery = 200;

            host_ = filterServerIP + ":" + (filterServerPort).ToString();

            if ( ! ConnectToServer() )
                CouldNotConnect = true;
            else
                CouldNotConnect = false;
        }
        
        /// <summary>
        /// True only once a controller and StateObject exist and the StateObject reports
        /// bConnected.
        /// </summary>
        public bool IsConnected()
        {
            if (Controller == null)
                return false;
            if (sObj == null)
                return false;
            if(sObj.bConnected)
                return true;
            else 
                return false;

        }

        /// <summary>
        /// Each call replaces the controller and StateObject and clears filterSymbolList. It
        /// subscribes StateObjChanged before anything is sent, so the handler is in place for the
        /// first reply. The result is sObj.bConnected as read after the first request has been
        /// sent.
        /// </summary>
        public bool ConnectToServer()
        {
            filterSymbolList = new ArrayList();
			
            Controller = new SocketController(filterServerIP, filterServerPort);
            sObj = new StateObject();
            // A server address starting with "BIN-", in any case, selects binary mode. The binary
            // decoder is created either way but is only used in that mode.
            if (filterServerIP.StartsWith("BIN-", StringComparison.InvariantCultureIgnoreCase))
                sObj.mode = Zenronex.StateObject.Mode.BINARY;
            sObj.decoder = new ZenroNex.Data.Parsers.BinaryDecoder<ZenroNex.Data.Messages.FilterMsg>();
            sObj.sessionID = string.Empty;
            sObj.StateObjectChanged += new StateObjectChangedEventHandler(StateObjChanged); 

            if (!TopGainersLosers)
                SendAllConfig(true);
            else
                SendGainersLosers();

            if ( !sObj.bConnected ) 
                return false;
            else 
                return true;
        }
		
		
        /// <summary>
        /// With bSendAll true, every form is sent: plain forms to /filter and auto-refresh forms to
        /// /AutoRefreshfilter. With false, only auto-refresh forms are sent. For example, if form 1
        /// is auto-refresh and form 2 is not, true sends both and false sends only form 1.
        /// </summary>
        internal void SendAllConfig(bool bSendAll)
        {
            foreach (KeyValuePair<int, FilterRequestData> pair in FilterSettings)
            {
                FilterRequestData fdata = pair.Value;
                if (bSendAll || fdata.IsAutoRefresh)
                {
                    string msg = "";
                    if (bSendAll && !fdata.IsAutoRefresh)
                    {
                        // The config is appended verbatim right after the order value, after
                        // symbol-list names in it have been replaced by their symbols.
                        msg = string.Format("/filter?userName={0}&password={1}&formid={2}&sort={3}&order={4}{5}",
                            FilterUserName, ZenronexUser.Instance.Password, pair.Key, fdata.OrderCol, fdata.Order,
                            ZenronexUser.Instance.SymbolLists.ReplaceSymbolListInConfigWithSymbols(fdata.ConfigStr));
                    }
                    else
                    {
                        msg = string.Format("/AutoRefreshfilter?userName={0}&password={1}&formid={2}&sort={3}&order={4}{5}",
                            FilterUserName, ZenronexUser.Instance.Password, pair.Key, fdata.OrderCol, fdata.Order,
                            ZenronexUser.Instance.SymbolLists.ReplaceSymbolListInConfigWithSymbols(fdata.ConfigStr));
                    }
                    string requestMsg = CreateMessage(msg);
                    Controller.Send(requestMsg, sObj);
                }
            }           
        }

        /// <summary>
        /// Wraps a path and query in a GET request line followed by fixed headers; the empty line
        /// at the end closes the header block. Nothing is URL-encoded here, so parameter values go
        /// out exactly as given.
        /// </summary>
        private static string CreateMessage(string msg)
        {
            string message = "GET " + msg + " HTTP/1.1\r\n";
            message += "Accept-Language: en-us\r\n";
            message += "Accept-Encoding: gzip, deflate\r\n";
            message += "User-Agent: SignalApplication\r\n";
            message += "Host: " + host_ + "\r\n";
            message += "Connection: Keep-Alive\r\n\r\n";

            return message;
        }

        //this will send requests to server to stop sending
        //the filter messages for all active formid's
        public void StopAllFilters()
        {
            foreach (KeyValuePair<int, FilterRequestData> pair in FilterSettings)
            {
                StopFilter(pair.Key);
            }
            
        }

        //this will stop the filter data for the particular formID
        public void StopFilter(int formID)
        {
            // An unknown form ID sends nothing, and nothing is sent before a controller exists.
            if (FilterSettings.ContainsKey(formID))
            {
                string template = "/stopfilter?userName={0}&password={1}&formid={2}&uid={3}";
                string donemsg = string.Format(template, FilterUserName, ZenronexUser.Instance.Password,
                    formID, ZenronexUser.Instance.UID );
                string doneMsg = CreateMessage(donemsg);
                if (Controller != null)
                { 
                    Controller.Send(doneMsg, sObj);
                }
            }
            
        }

        public void KillConnection()
        {
            if (Controller != null && sObj.workSocket != null)
                Controller.CloseSocket( sObj.workSocket );
        }

        private void SendGainersLosers()
        {
            SendGainersLosers(GainersLosers.FormID, GainersLosers.NYSE, GainersLosers.NASDAQ, GainersLosers.MinVolume,
                GainersLosers.MinPrice);
        }
        /// <summary>
        /// For example, formID 4, bNyse true, bNasdaq false, minVolume "100000" and minPrice ""
        /// give /TOPGAINERSLOSERS?...&amp;formid=4&amp;TOP=20&amp;NYSE=1&amp;MINVOL=100000. An
        /// empty string leaves its parameter out.
        /// </summary>
        public void SendGainersLosers(int formID, bool bNyse, bool bNasdaq, string minVolume, string minPrice)
        {
            string message = string.Format("/TOPGAINERSLOSERS?userName={0}&password={1}&formid={2}&TOP=20", FilterUserName,
                ZenronexUser.Instance.Password, formID);
            if (bNyse)
            {
                message += "&NYSE=1";
            }
            if (bNasdaq)
            {
                message += "&NASDAQ=1";
            }
            if (minVolume.Length > 0)
                message += "&MINVOL=" + minVolume;
            if (minPrice.Length > 0)
                message += "&MINPRICE=" + minPrice;

            message = CreateMessage(message);
            Controller.Send(message, sObj);
        }

        public void SendKeepAlive()
        {
            // Nothing is sent while no form is registered.
            if(FilterSettings.Count > 0)
            {
                string template = "/KEEPALIVE?userName={0}&password={1}&formid={2}&uid={3}";
                string msg = string.Format(template, FilterUserName, ZenronexUser.Instance.Password,
                    FilterSettings.Count, ZenronexUser.Instance.UID);
                msg = CreateMessage(msg);
                if (Controller != null)
                {
                    if(sObj.bConnected)
                    {
                        Controller.Send(msg, sObj);
                    }
                    else
                    {
                        // When not connected, the keep-alive is not sent and subscribers get a
                        // NetworkError status instead.
                        if (OnLoginReceived != null)
                        {
                            ConnectionInfo info = new ConnectionInfo();
                            info.connectionStatus = ConnectionStatus.NetworkError;
                            OnLoginReceived(new ConnectionEventArgs(info));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Stores or replaces the form's settings first, so later resends and keep-alives use them.
        /// It then sends this form's request at once, to the endpoint that autoRefresh selects.
        /// </summary>
        public void SendNewConfig(string msg, int formID, string orderBy, string order, bool autoRefresh)
        {
            if (FilterSettings.ContainsKey(formID))
            {
                FilterSettings[formID].ConfigStr = msg;
                FilterSettings[formID].Order = order;
                FilterSettings[formID].OrderCol = orderBy;
                FilterSettings[formID].IsAutoRefresh = autoRefresh;
            }
            else
            {
                FilterSettings.Add(formID, new FilterRequestData(formID, msg, orderBy, order, autoRefresh));
            }

            string message = "";
            if (autoRefresh)
            {
                message = string.Format("/AutoRefreshfilter?userName={0}&password={1}&formid={2}&sort={3}&order={4}{5}",
                    FilterUserName, ZenronexUser.Instance.Password, formID, orderBy, order,
                    ZenronexUser.Instance.SymbolLists.ReplaceSymbolListInConfigWithSymbols(msg));
            }
            else
            {
                message = string.Format("/filter?userName={0}&password={1}&formid={2}&sort={3}&order={4}{5}",
                    FilterUserName, ZenronexUser.Instance.Password, formID, orderBy, order,
                    ZenronexUser.Instance.SymbolLists.ReplaceSymbolListInConfigWithSymbols(msg));
            }

            message = CreateMessage(message);
            if (Controller != null)
                Controller.Send(message, sObj);
        }

        /// <summary>
        /// Handles every StateObject change. A lost connection raises a NetworkError login event,
        /// if anyone is subscribed, and stops there. Otherwise the received data is handled
        /// according to the mode.
        /// </summary>
        public void StateObjChanged(StateObject so)
        {
            Console.WriteLine("stateobjchanged");
            ConnectionInfo info = new ConnectionInfo();
            if (so.bConnected == false)
            {
                if (OnLoginReceived != null)
                {
                    info.connectionStatus = ConnectionStatus.NetworkError;
                    OnLoginReceived(new ConnectionEventArgs(info));
                    return;
                }
                return;
            }

            switch(so.mode)
            {
                case Zenronex.StateObject.Mode.BINARY:
                    var decoder = (ZenroNex.Data.Parsers.BinaryDecoder<ZenroNex.Data.Messages.FilterMsg>)so.decoder;
                    // Only the first bytesRead bytes of the buffer are decoded. Login messages are
                    // dropped, and of the rest only config strings and messages carrying filter or
                    // gainer data are published.
                    foreach (var m in decoder.Decode(so.buffer, so.bytesRead))
                    {
                        if (m.TYPE == ZenroNex.Data.Messages.FilterMsg.FilterType.LOGIN)
                            continue;
                        if (m.TYPE == ZenroNex.Data.Messages.FilterMsg.FilterType.CONFIGSTRING || m.ValueFilter != null || m.ValueGainer != null)
                            _channels.FilterChannel.Publish(m);
                    }
                    break;
                case Zenronex.StateObject.Mode.STRING:
                    string msg = so.sb.ToString();
                    try
                    {
                        if (LastFilterData.Length > 0)
                        {
                            // A partial segment left by the previous chunk is joined to the start
                            // of this one before splitting on CRLF.
                            msg = LastFilterData + msg;
                        }
                        LastFilterData = "";
                        string[] filterstups = msg.Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
                        foreach (string st in filterstups)
                        {
                            if (st == " 8")
                                continue;
                            string newst = "";
                            int ind = st.IndexOf("!END!");
                            // A segment with no "!END!" after its first character is kept as
                            // LastFilterData and the loop stops there, so the next chunk can
                            // complete that segment.
                            if (ind <= 0)
                            {
                                LastFilterData = st;
                                break;
                            }
                            newst = st.Replace("!END!", "");
                            newst = newst.Replace("Content:", "");
                            // For example, "Content:A|B|C!END!" becomes "A|B|C", which then splits
                            // into three fields for OnStringArrRecieved.
                            string[] parts = newst.Split('|');
                            // A segment with no '|' that contains a '9' makes the client resend
                            // only its auto-refresh forms.
                            if (parts.Length == 1)
                            {
                                if(newst.IndexOf("0|0") <= 0 && parts[0].IndexOf("9") >= 0)
                                {
                                    Console.WriteLine("Resend Filter request");
                                    SendAllConfig(false);
                                }
                            }
                            else 
                            {
                                if (OnStringArrRecieved != null)
                                {
                                    Console.WriteLine("StateObjChanged line 463 count: {0}", parts.Length);
                                    OnStringArrRecieved(new StringArrEventArgs(parts));
                                }
                            }
                        }
                        so.sb = new StringBuilder();
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine(e.Message + 
                            "--" + e.Source + "--" + e.StackTrace);
                    }
                    finally
                    {
                        // The builder is replaced even when handling throws, so the next change
                        // starts from an empty builder.
                        so.sb = new StringBuilder();
                    }
                    break;
            }
        }
    }

}
