/*
 * Talks to a news server using pipe-delimited text lines, each ended by a blank line. The
 * constructor connects right away: ConnectToServer creates the SocketController and StateObject,
 * subscribes StateObjChanged, and sends a Login line. QueryNews and QueryStory requests are then
 * sent on that same StateObject. Replies come back through StateObjChanged, which splits the
 * received buffer into lines and raises OnStringArrRecieved. A lost connection is reported as
 * NetworkError through OnLoginReceived. Controller and sObj exist only after ConnectToServer, so
 * every Send depends on it having run.
 */
using System;
using System.Text;
using System.Globalization;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using ZenroNex.Data.Messages;

namespace Zenronex
{
    public class NewsServerClient
    {
        public delegate void AsynNewsEntityTaskHandler(object sender, NewsEntity sgne);
        public delegate void OnConnectHandler(string e);
        public delegate void OnStringArrHandler(StringArrEventArgs e);
        public delegate void OnLoginReceivedHandler(ConnectionEventArgs e);


        private static int usersLoggedIn_; 

        public event AsynSignalTaskCompletedEventHandler Completed;
        [Browsable(false)]
        [Category("DataHandler"), Description("")]
        public event OnConnectHandler OnConnectRecieved;
        [Browsable(false)]
        [Category("DataHandler"), Description("")]
        public event OnStringArrHandler OnStringArrRecieved;
        public event OnLoginReceivedHandler OnLoginReceived;
        private SocketController Controller;
        private StateObject sObj;
        /// <summary>
        /// Read again for every outgoing line, so it follows the current state of the user
        /// singleton. A free user who is not an ActiveX user is sent as UserInfo.FreeUserID; every
        /// other user is sent as UserName.
        /// </summary>
        private static string NewsUserName
        {
            get
            {
                if (ZenronexUser.Instance.FreeUser && ZenronexUser.Instance.ActiveXUser == false)
                {
                    return ZenronexUser.Instance.UserInfo.FreeUserID;
                }
                return ZenronexUser.Instance.UserName;
            }
        }

        private string host_ = "203.0.113.10:8080";
        private int port_ = 8080;
        private string ip_ = "203.0.113.10";
        /// <summary>
        /// Keeps the unfinished last line of the most recent buffer that did not end in CRLF. Each
        /// such buffer replaces it; nothing appends to it.
        /// </summary>
        private string dataTail_NewsReult = "";

        public int _UsersLoggedIn
        {
            get { return usersLoggedIn_; }
        }

        public bool CouldNotConnect = false;
        public NewsServerClient(string ip, string port)
        {
            // This is process-wide static state, so the type set by the most recently constructed
            // client applies everywhere.
            Public.SERVER_TYPE = ServerType.News;
            ip_ = ip;
            // A non-numeric port makes Convert throw here, before any connection is attempted.
            port_ = Convert.ToInt32(port);
            host_ = ip + ":" + port;
            if (!ConnectToServer())
            {
                CouldNotConnect = true;
                return;
            }
            CouldNotConnect = false;
        }

        public bool ConnectToServer()
        {
            // Each call replaces both objects and attaches the handler to the new StateObject
            // only.
            Controller = new SocketController(ip_, port_);
            sObj = new StateObject();
            sObj.sessionID = string.Empty;
            sObj.StateObjectChanged += new StateObjectChangedEventHandler(StateObjChanged);
            SendLoginMessage();
            if (!sObj.bConnected)
            {
                return false;
            }
            return true;
        }

        string CreateMessage(string msg)
        {
            string message = "GET " + msg + " HTTP/1.1\r\n";
            message += " image/gif, */*\r\n";
            message += "Accept-Language: en-us\r\n";
            message += "Accept-Encoding: gzip, deflate\r\n";
            message += "User-Agent: SignalApplication\r\n";
            message += "Host: " + host_ + "\r\n";
            message += "Connection: Keep-Alive\r\n\r\n";

            return message;
        }

        public void KillConnection()
        {
            // Controller and sObj are always assigned together, so a non-null Controller means
            // sObj is set.
            if (Controller != null && sObj.workSocket != null)
                Controller.CloseSocket(sObj.workSocket);
        }


        public void SendQueryNews(string symbol, DateTime startTime, DateTime endTime)
        {
            string TheMessage = "";
            string sDate1 = "";
            string sDate2 = "";

            // Formatting uses the invariant culture so the text does not change with the machine's
            // locale. The time of day is dropped and the range widened to whole days: midnight of
            // the start day through 23:59:59 of the end day.
            sDate1 = startTime.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture);
            sDate2 = endTime.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture);

            sDate1 += " 00:00:00";
            sDate2 += " 23:59:59";

            TheMessage = string.Format("QueryNews|{0}|{1}|{2}|{3}\r\n\r\n", NewsUserName, symbol, sDate1, sDate2);

            Controller.Send(TheMessage, sObj);
        }

        public void SendQueryStory(string symbol, string resourceID)
        {
            string TheMessage = "";
            TheMessage = string.Format("QueryStory|{0}|{1}|{2}\r\n\r\n", NewsUserName, symbol, resourceID);
            Console.WriteLine(TheMessage);
            Controller.Send(TheMessage, sObj);
        }
        public void SendLoginMessage()
        {
            string TheMessage = "";
            // The password is taken from the user singleton and sent as a plain field of the Login
            // line.
            TheMessage = string.Format("Login|{0}|{1}\r\n\r\n", NewsUserName, ZenronexUser.Instance.Password);

            Controller.Send(TheMessage, sObj);
        }

        public void StateObjChanged(StateObject so)
        {
            Console.WriteLine("newsstateobjchanged");
            ConnectionInfo connInfo = new ConnectionInfo();
            // This path returns before the try block, so the finally block does not run and the
            // receive buffer is not cleared.
            if (!so.bConnected)
            {
                if (OnLoginReceived != null)
                {
                    connInfo.connectionStatus = ConnectionStatus.NetworkError;
                    OnLoginReceived(new ConnectionEventArgs(connInfo));
                }
                return;
            }
            string data = so.sb.ToString();

            try
            {
                // NUL characters are turned into CRLF so NUL-separated records split the same way
                // as CRLF lines; the split then drops empty entries.
                data = data.Replace("\0", "\r\n");
                string[] dataArr = data.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
                bool hasDataTail = false;
                // The check is true when the data does not end in CRLF, meaning the last element
                // is a partial line. For "A\r\nB", the last CRLF is at 1 and 1 < 4 - 2, so "B" is
                // the tail. For "A\r\n", 1 < 1 is false. A one-character buffer without CRLF gives
                // -1 < -1 and is not flagged.
                if (data.LastIndexOf("\r\n") < data.Length - "\r\n".Length)
                {
                    dataTail_NewsReult = dataArr[dataArr.Length - 1];
                    hasDataTail = true;
                }
                if (OnStringArrRecieved != null)
                {
                    SignalThreadSync.InvokeDelegate(OnStringArrRecieved, new StringArrEventArgs(dataArr, hasDataTail));
                }
            }
            catch (Exception ex)
            {
                // Errors are only written to the console; no event reports them.
                Console.WriteLine(ex.Message + "--" + ex.Source + "--" + ex.StackTrace);
            }
            finally
            {
                // Finally clears the buffer after every parse, successful or not. The next
                // notification starts from empty, and a partial tail survives only in
                // dataTail_NewsReult.
                so.sb.Length = 0;
                so.sb.Capacity = 0;
                so.sb = new StringBuilder();
            }
        }

    }
}
