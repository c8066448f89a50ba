/*
 * Sends a hand-built HTTP GET request for imbalance data through a SocketController and turns each
 * reply into string-array events. Init sends the request and, if the connection came up, blocks on
 * a reset event until StateObjChanged has handled a reply. StateObjChanged splits the buffered
 * text into records, and those whose first field is 1 or 2 go through DataReceived, which raises
 * OnStringArrRecieved via SignalThreadSync. Disconnect closes the socket of the most recent state
 * object.
 */
using System;
using System.Text;
using Zenronex;
using System.Threading;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace SignalActiveX.Data
{
    class IOISockets
    {
        # region Private Fields

        System.Action<StringArrEventArgs> OnDataReceived;
        /// <summary>
        /// Starts unsignalled and is set after every StateObjChanged call but never reset, so only
        /// the first Init actually waits.
        /// </summary>
        private ManualResetEvent resetEvent = new ManualResetEvent(false);
        private SocketController Controller;
        private StateObject sObj;
       
        string _IOIIP = "";
        string _IOIPort = "";
        # endregion

        /// <summary>
        /// String Array event
        /// </summary>
        [Category("DataHandler")]
        [Browsable(false)]
        [Description("")]
        
        public event OnStringArrHandler OnStringArrRecieved;

        internal IOISockets(string ioiIP, string ioiPort)
        {
            _IOIIP = ioiIP;
            _IOIPort = ioiPort;
            OnDataReceived += DataReceived;
        }

        internal void Init()
        {
            if (GetIOIData())
            {
                // Blocks the calling thread until StateObjChanged runs; if it never runs, this
                // wait never returns.
                resetEvent.WaitOne();
            }
        }

        public void Disconnect()
        {
            if (Controller != null)
            {
                Controller.CloseSocket(sObj.workSocket);
            }
        }
        private bool GetIOIData()
        {
            string dest = string.Format("{0}:{1}", _IOIIP, _IOIPort);
            string msg = string.Format("/ImbalanceRequest?userName={0}&password={1}", SignalsManager.Instance.GetUserName(), SignalsManager.Instance.GetPassword());
            string msg2 = CreateMessage(msg, dest);

            // The controller is created once and reused, while each request gets a fresh
            // StateObject with its own subscription.
            if (Controller == null)
            {
                Controller = new SocketController(_IOIIP, Convert.ToInt32(_IOIPort));
            }
            sObj = new StateObject();
            sObj.sessionID = string.Empty;
            sObj.StateObjectChanged += StateObjChanged;

            Controller.Send(msg2, sObj);

            // The connected flag is read right after Send; false makes Init skip the wait.
            if (!sObj.bConnected)
            {
                return false;
            }
            return true;
        }

        private static string CreateMessage(string msg, string host)
        {
            string retMsg;
            retMsg = "GET " + msg + " HTTP/1.1\r\n";
            retMsg = retMsg + "Accept-Language: en-us\r\n";
            retMsg = retMsg + "Accept-Encoding: gzip, deflate\r\n";
            retMsg = retMsg + "User-Agent: SignalApplication\r\n";
            retMsg = retMsg + "Host: " + host + "\r\n";
            retMsg = retMsg + "Connection: Keep-Alive\r\n\r\n";

            return retMsg;
        }

        private void DataReceived(StringArrEventArgs ea)
        {                        
            if(OnStringArrRecieved != null)            
                SignalThreadSync.InvokeDelegate(OnStringArrRecieved, new object[] { ea });
            
        }
        public void StateObjChanged(StateObject so)
        {

            try
            {
                ConnectionInfo conn;

                conn = new ConnectionInfo();

                if (!so.bConnected)
                {
                    return;
                    
                }

                string[] dataSplitter = { "\r\n\r\n" };
                // Records are separated by CRLF CRLF with empty pieces dropped; every piece counts
                // toward totalSignalsReceived, even ones later ignored.
                string[] strReceivedArr = so.sb.ToString().Split(dataSplitter, StringSplitOptions.RemoveEmptyEntries);
                so.totalSignalsReceived = so.totalSignalsReceived + strReceivedArr.Length;
                foreach (string s in strReceivedArr)
                {
                    string[] data1 = s.Split('|');
                    // Blank event codes are skipped; a non-numeric one throws out of the loop, but
                    // finally still clears the buffer and sets the event.
                    if (data1[0].Trim().Length > 0)
                    {
                        int eventCode;
                            eventCode = Convert.ToInt32(data1[0].Trim()); 
                            switch (eventCode)
                            {
                                case 1:
                                case 2:                                                                   
                                    if (OnDataReceived != null)
                                    {
                                        int iLengthStart = s.IndexOf("|");
                                        
                                        if (iLengthStart > -1)
                                        {
                                            // The whole record is passed on with the event code
                                            // kept as its first element.
                                            string[] arr = s.Split('|');
                                            StringArrEventArgs eaw = new StringArrEventArgs(arr);

                                            OnDataReceived(eaw);
                                        }
                                    }
                                    break;
                                default:                            
                                    break;
                            }
                    }
                }
                
            }
            finally
            {
                // The buffer is replaced whether parsing succeeded or not, so each callback sees
                // only text received since the last one, and Init is released even when the socket
                // was not connected.
                so.sb = new StringBuilder();
                resetEvent.Set();
            }

        }
    }
}
