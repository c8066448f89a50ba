/*
 * Holds process-wide settings and helpers in static members: command code constants, user
 * permission flags, news tag and signal description tables, and login values. LoadNewsTags and
 * LoadSignalDescriptions fill lookup tables from text files stored next to the application.
 * GenerateHTTPPacket builds a raw GET request, and GetRealAppPath picks the folder that holds
 * app.ini.
 */
namespace Zenronex
{
    using Heijden.DNS;
    using Zenronex.Data;
    using System;
    using System.Collections;
    using System.IO;
    using System.Text;
    using System.Web.Hosting;
    using System.Windows.Forms;

    internal class Public
    {
        /// <summary>
        /// Command codes run from 1 to 7 with one constant for each value.
        /// </summary>
        public const int COMM_AUTHFAIL = 3;
        public const int COMM_FORCELOGOUT = 7;
        public const int COMM_INFO = 1;
        public const int COMM_LOGIN = 2;
        public const int COMM_LOGOUT = 5;
        public const int COMM_NEWSIGNAL = 4;
        public const int COMM_SYMBOLLIST = 6;
        internal static double MaxApproachDollar = 1.0;
        internal static double MaxApproachPercentage = 10.0;
        /// <summary>
        /// Lookup tables are shared by the whole process; LoadSignalDescriptions replaces
        /// SignalDescriptions with a new table instead of adding to the old one.
        /// </summary>
        internal static SortedList NTNewsTags = new SortedList();
        internal static SortedList CTNewsTags = new SortedList();
        internal static Hashtable SignalDescriptions = new Hashtable();
        /// <summary>
        /// Starts at 0, the same value as TYPE_FREE.
        /// </summary>
        public static int SERVER_TYPE = 0;
        public static ArrayList UpDownGradeList = new ArrayList();
        public static ArrayList BrokerList = new ArrayList();
        /// <summary>
        /// Every permission flag starts false.
        /// </summary>
        public static bool userAllowSPSignal = false;
        public static bool userAllowOLSignal = false;
        public static bool userAllowOFLSignal = false;
        public static bool userAllowBFLSignal = false;
        public static bool userAllowNews = false;
        public static bool userAllowILan = false;
        public static bool userAllowL2 = false;
        public static bool userAllowFausto = false;
        public static bool userAllowBriefing = false;
        public static bool userAllowFlyOnTheWall = false;
        public static bool userAllow10K = false;
        public static bool EnableNewsOnSignals = false;
        public static bool userAllowHiBidSignal = false;
        public static bool userAllowLowOfferSignal = false;
        public static bool userAllowBidStepUp = false;
        public static bool userAllowOfferStepDown = false;
        public static bool userAllow15MACDDiversionUp = false;
        public static bool userAllow15MACDDiversionDown = false;
        public static bool userAllowQuickStrike = false;
        public static bool userAllowBollingerBandSystem = false;
        public static bool userallowCrossEMASignals = false;
        public static bool userAllowTrendBuy = false;
        public static bool userAllowCCIAlerts = false;
        public static bool userAllow008Alert = false;
        public static bool userAllowPostBidUp = false;
        public static bool userAllowPostOfferDown = false;
        public static bool userAllowPostUp = false;
        public static bool userAllowPostDown = false;
        public static bool userAllowP7Alerts = false;
        public static int TimeCount = 0;
        public const int TYPE_FREE = 0;
        public const int TYPE_PAID = 1;
        public static string LoginInUserName = string.Empty;
        /// <summary>
        /// Copied from UserInfo.RunDirectory once, at type initialization, so later changes to that
        /// value do not update it.
        /// </summary>
        public static string RunDir = UserInfo.RunDirectory;
        public static string uid = "";
        public static string pwd = "";

        /// <summary>
        /// Builds the request text line by line; the final empty CRLF ends the header block. For
        /// example, content "/a" and host "h" give a request that starts "GET /a HTTP/1.1" and
        /// includes "Host: h".
        /// </summary>
        public static string GenerateHTTPPacket(string content, string host)
        {
            StringBuilder builder = new StringBuilder();
            builder.Append("GET " + content + " HTTP/1.1\r\n");
            builder.Append("Accept-Language: en-us\r\n");
            builder.Append("Accept-Encoding: gzip, deflate\r\n");
            builder.Append("User-Agent: SignalApplication\r\n");
            builder.Append("Host: " + host + "\r\n");
            builder.Append("Connection: Keep-Alive\r\n\r\n");
            return builder.ToString();
        }

        public static string GetRealAppPath()
        {
            // Looks for app.ini in the web host's bin folder first and uses the run directory when
            // the file is not there.
            string path = HostingEnvironment.ApplicationPhysicalPath + @"bin\";
            FileInfo info = new FileInfo(path + "app.ini");
            if (!info.Exists)
            {
                path = UserInfo.RunDirectory;
            }
            return path;
        }

        internal static void LogException(Exception e)
        {
            // Shows the message in a modal dialog box; nothing is written to a log.
            MessageBox.Show(e.Message, "Exception");
        }

        /// <summary>
        /// Reads lines of the form tag,text, strips all double quotes and upper-cases the tag, so
        /// "abc","Some text" gives key ABC and value Some text. Empty lines are skipped, and only
        /// the first two fields are used. A line with no comma throws at index 1, and a repeated
        /// key throws because SortedList.Add rejects duplicates. Either exception leaves the method
        /// after the reader is closed.
        /// </summary>
        public static SortedList LoadNewsTags(string fileName)
        {
            SortedList list = new SortedList();
            StreamReader reader = null;
            try
            {
                string path = GetRealAppPath();
                // Path.Combine adds a separator when needed, so both folder forms from
                // GetRealAppPath work.
                path = Path.Combine(path, fileName);
                reader = new StreamReader(path);
                while (!reader.EndOfStream)
                {
                    string str3 = reader.ReadLine();
                    if (str3.Length > 0)
                    {
                        string[] strArray;
                        string[] separator = new string[] { "," };
                        string[] strArray2 = strArray = str3.Split(separator, StringSplitOptions.None);
                        list.Add(strArray2[0].Replace("\"", "").ToUpper(), strArray2[1].Replace("\"", ""));
                    }
                }
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
            }
            return list;
        }

        public static void LoadSignalDescriptions()
        {

            // The table is replaced before reading starts, so old entries are gone even if the
            // file cannot be read.
            SignalDescriptions = new System.Collections.Hashtable();
            StreamReader reader = null;
            try
            {
                // Uses the run directory directly, not GetRealAppPath as LoadNewsTags does.
                string path = System.IO.Path.Combine(UserInfo.RunDirectory, "SignalDescs.txt");

                Console.WriteLine("Desc path: " + path);

                reader = new StreamReader(path);
                while (!reader.EndOfStream)
                {
                    string str3 = reader.ReadLine();
                    if (str3.IndexOf("/*") != 0)
                    {
                        int index = str3.IndexOf(":");
                        // index > 0 requires text before the colon, so lines with no colon, empty
                        // lines and lines starting with a colon are only echoed to the console.
                        if (index > 0)
                        {
                            string str2 = str3.Substring(0, index);
                            // Everything after the first colon is the description, so any further
                            // colons stay in the text.
                            string str = str3.Substring(index + 1);
                            // The key must parse as Int32 or Convert throws, and a repeated key
                            // throws from Hashtable.Add; "12:Gap up  " gives key 12 and value "Gap
                            // up".
                            SignalDescriptions.Add(Convert.ToInt32(str2), str.TrimEnd(new char[0]));
                        }
                        else
                        {
                            Console.WriteLine("Desc: " + str3);

                        }
                    }
                }
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
            }
        }
    }
}
