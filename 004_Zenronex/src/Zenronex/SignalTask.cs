/*
 * Receives signal records from the signal-server connections and turns each raw string array into
 * a SignalEntityEx for every form that should get it. Forms with local filters get only entities
 * that pass per-user permission flags and their own filters. Server events put string arrays on a
 * static queue under its SyncRoot lock. RecurringTask drains that queue, parses fields by fixed
 * index, asks FormNeedTheSignal about forms that have local filters, and returns the accepted
 * entities wrapped in an object array. ConnectUsers (at setup) and SendConfig (later) parse config
 * strings of the form "&form:code=value" into the static _allLocalFilters and _allFilterCount maps
 * that the filtering reads, then pass the config to the clients in the static SignalServers list.
 * Because the queue, filter maps and server list are static, all instances share them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;
using System.Runtime.InteropServices;
using System.Web.Hosting;
using System.Windows.Forms;
using Zenronex.Data;

namespace Zenronex
{
	/// <summary>
	/// In SignalRequest mode the connection and filter state this class touches is static. Building
	/// a second instance in that mode therefore replaces the first one's SignalServers list and
	/// filter maps.
	/// </summary>
	public class SignalTask : AsynSignalTask
	{
		[DllImport("user32.dll")]
		private static extern void keybd_event(byte bVk, byte bScan, uint dwFlags, UIntPtr dwExtraInfo);
		private const int VK_NUMLOCK = 0x90;
		private const int VK_SCROLL = 0x91;
		private const int VK_CAPITAL = 0x14;
		private const int KEYEVENTF_EXTENDEDKEY = 0x1;
		private const int KEYEVENTF_KEYUP = 0x2;

		#region NumLockSignal
		private enum LEDType
		{
			NUMLOCK = 0x90,
			SCROLL = 0x91,
			CAPSLOCK = 0x14
		}
		[DllImport("user32.dll")]
		private static extern bool SetKeyboardState(byte[] lpKeyState);
		[DllImport("user32.dll")]
		private static extern bool GetKeyboardState(byte[] lpKeyState);
		private SignalTask.LEDType m_sendLED = SignalTask.LEDType.NUMLOCK;
		private SignalTask.LEDType m_receiveLED = SignalTask.LEDType.NUMLOCK;
		#endregion

		#region TimeZone
		[DllImport("kernel32.dll", CharSet = CharSet.Auto)]
		private static extern int SystemTimeToTzSpecificLocalTime(ref SignalTask.TIME_ZONE_INFORMATION lpTimeZone, ref SignalTask.SYSTEMTIME lpUniversalTIme, out SignalTask.SYSTEMTIME lpLocalTime);
		[DllImport("kernel32.dll", CharSet = CharSet.Auto)]
		private static extern int TzSpecificLocalTimeToSystemTime(ref SignalTask.TIME_ZONE_INFORMATION lpTimeZone, ref SignalTask.SYSTEMTIME lpLocalTime, out SignalTask.SYSTEMTIME lpUniversalTIme);

		private struct REG_TIME_ZONE_INFORMATION
		{
			public int Bias;
			public int StandardBias;
			public int DaylightBias;
			public SignalTask.SYSTEMTIME StandardDate;
			public SignalTask.SYSTEMTIME DaylightDate;
		}

		private struct SYSTEMTIME
		{
			public ushort wYear;
			public ushort wMonth;
			public ushort wDayOfWeek;
			public ushort wDay;
			public ushort wHour;
			public ushort wMinute;
			public ushort wSecond;
			public ushort wMilliseconds;
		}

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		private struct TIME_ZONE_INFORMATION
		{
			public int Bias;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
			public string StandardName;
			public SignalTask.SYSTEMTIME StandardDate;
			public int StandardBias;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
			public string DaylightName;
			public SignalTask.SYSTEMTIME DaylightDate;
			public int DaylightBias;
		}
		#endregion

		#region PerformanceStuff
		private PerformanceCounterCategory m_performanceCounterCategory;
		private PerformanceCounter m_performanceCounterSent;
		private PerformanceCounter m_performanceCounterReceived;
		#endregion
		private Thread m_backGroundThread;
		private DataTable m_dataTable;
		private BindingSource m_binder;
		private int scrollPosition;

		public static ManualResetEvent m_EventStop;
		public static ManualResetEvent m_EventStopped;
		public static ManualResetEvent m_EventStopThread;
		public static ManualResetEvent m_EventThreadStopped;
		private int m_iMsInterval;

		private WebBrowser _wb;
		private string _url;
		private object[] _param;
		private int _loopsleep;
		private SignalAction _action;
		/// <summary>
		/// Server address and port handed to each SignalServerClient that ConnectUsers or
		/// SendConfig creates.
		/// </summary>
		private string _signalServerIP;
		private string _signalServerPort;
		/// <summary>
		/// Channels object passed to each SignalServerClient this instance creates.
		/// </summary>
		private readonly FormChannels _channels;

		#region User Group Filters
		/// <summary>
		/// Shared list of SignalServerClient connections. It is null until ConnectUsers or
		/// SendConfig creates it, and each method that broadcasts to it checks for null first.
		/// </summary>
		public static ArrayList SignalServers = null;
		/// <summary>
		/// Local filters per form. The outer key is the number before ':' in a config entry (the
		/// form ID), the inner key is the filter code, and each LocalFilter holds the parsed
		/// threshold in Para.
		/// </summary>
		private static Dictionary<int, Dictionary<int, LocalFilter>> _allLocalFilters = new Dictionary<int, Dictionary<int, LocalFilter>>();
		/// <summary>
		/// Number of local filters parsed per form ID. RecurringTask runs FormNeedTheSignal only
		/// for a form listed here with a count above zero. Forms missing from this map receive
		/// every entity unfiltered.
		/// </summary>
		private static Dictionary<int, int> _allFilterCount = new Dictionary<int, int>();
		/// <summary>
		/// Config string most recently parsed by ConnectUsers or SendConfig, stored before the
		/// 144/231 rewrite and '^' removal.
		/// </summary>
		public static string strFilter = string.Empty;
		private static List<int> OpenFormIDs = new List<int>();
		private static int _nextFormID = -1;
		/// <summary>
		/// Each read of this property uses up a new ID: it increments the counter and records the
		/// ID in OpenFormIDs. The first read returns 0 and the second returns 1, and a read made
		/// only to inspect the value still allocates an ID.
		/// </summary>
		public static int NextFormID
		{
			get
			{
				_nextFormID++;
				OpenFormIDs.Add(_nextFormID);
				return _nextFormID;
			}
		}
		#endregion
		private static SignalList<SignalEntityEx> signalList = new SignalList<SignalEntityEx>();
		private static string _iconDir = string.Empty;

		/// <summary>
		/// Maps a group name to the signal list that LoadSignalConfigForOneGroup builds; _filters
		/// below holds that group's local-filter list. A later call for the same group replaces
		/// both entries.
		/// </summary>
		private SortedList _signals = new SortedList();
		private SortedList _groupNameIDMap = new SortedList();
		private SortedList _filters = new SortedList();
		private string _strFilter = string.Empty;
		/// <summary>
		/// Filter config from the constructor's param[0]. ConnectUsers and SendConfig may rewrite
		/// it and remove '^' from it before it is given to a server client.
		/// </summary>
		private string _configString = string.Empty;
		/// <summary>
		/// Raw records from the servers. OnStringArrRecieved adds to it and RecurringTask drains
		/// it; both lock on its ICollection.SyncRoot around each enqueue or dequeue.
		/// </summary>
		public static Queue<string[]> signalQueue = new Queue<string[]>();
		public static string signalGroupName = "signalGroup0";

		private Font DefaultStateFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
		private Color DefaultColor = Color.Black;
		private Color ActiveItemStateColor = Color.Black;
		private Color cForeColor_Up = Color.Lime;
		private Color cForeColor_Down = Color.Red;

		public static string windowTitle = "SignalWindow";
		public static int groupId = 0;
		public static int maxShowSignal = 100;
		public ConnectionInfo ConnectionInfo = new ConnectionInfo();

		private static Guid _clientID = Guid.Empty;
		private static string sImage = string.Empty;

		/// <summary>
		/// Result list reused by every RecurringTask call. It is cleared at the start of each call,
		/// and the returned array wraps this same instance, so a caller must finish with a result
		/// before the next call runs.
		/// </summary>
		private static ArrayList signalEntityReturn = new ArrayList();
		/// <summary>
		/// Staging list for dequeued records. Each record passes through it alone and is removed as
		/// soon as it is read.
		/// </summary>
		private static ArrayList signalEntityList = new ArrayList();

		private static DataGridViewCellStyle dgvCSDefault = new DataGridViewCellStyle();
		private static string sCRLF = Convert.ToString('\r') + Convert.ToString('\n');

		/// <summary>
		/// Config that LoadSignalConfigForOneGroup sends to every server client, whatever cfgString
		/// that method was given.
		/// </summary>
		public static string strConfigSignal = "&0:1=0&0:2=0&0:3=0&0:4=0&0:5=0&0:6=0&0:229=0&0:230=0&0:218=0&0:219=0&0:20000=-1&0:20500=&0:10021=0&0:10003=0&0:10022=0&0:10002=0&0:10020=0";
		public static ArrayList _signalEntityList = new ArrayList();
		public static int iKeepAlive = 0;
		public static bool bLoaded = false;
		public static int rowID = 0;
		private static bool bDataReceived = false;
		private static bool bConnected = false;
		private static string g_Data = string.Empty;
		private static bool _signalScan = true;
		private static bool iFirstConnect = true;
		private static string _login = string.Empty;
		private static string _id = string.Empty;
		private static string _filterstring = string.Empty;
		private static string _sort = string.Empty;
		private static string _sent = string.Empty;
		private string message = string.Empty;
		/// <summary>
		/// Last value delivered by a server client's connect event.
		/// </summary>
		private static string _curUID = String.Empty;
		#region Constructor
		/// <summary>
		/// Runs SetUp with _action at its default value and with no config, server address, port or
		/// channels assigned.
		/// </summary>
		public SignalTask(double interval)
			: base(interval)
		{
			SetUp();
		}

		/// <summary>
		/// param must hold a string at index 0 (the filter config) and a bool at index 1. Other
		/// types make the casts throw InvalidCastException, and an array shorter than two throws
		/// IndexOutOfRangeException. Every field is assigned before SetUp because ConnectUsers,
		/// which SetUp reaches in SignalRequest mode, reads the config, server address, port and
		/// channels.
		/// </summary>
		public SignalTask(double interval, int timeout, int loopsleep, SignalAction action, object[] param, string signalServerip, string signalServerPort, string userName, string password, FormChannels channels)
			: base(interval, timeout)
		{
			_loopsleep = loopsleep;
			_action = action;
			_configString = (string)param[0];
			_signalScan = (bool)param[1];
			sImage = Path.Combine(Data.UserInfo.RunDirectory, "Settings\\Icons\\");
			m_dataTable = new DataTable();
			_signalServerIP = signalServerip;
			_signalServerPort = signalServerPort;
			// The credentials go into a shared singleton, so they replace whatever an earlier
			// instance stored there.
			ZenronexUser.Instance.UserName = userName;
			ZenronexUser.Instance.Password = password;
			_channels = channels;
			SetUp();
		}
		#endregion
		/// <summary>
		/// Returns the hosted application's bin folder when an app.ini file exists in it, otherwise
		/// the run directory. Outside a hosting environment ApplicationPhysicalPath is null, so the
		/// concatenation gives the relative path "bin\\", checked against the current directory.
		/// </summary>
		public static string GetRealAppPath()
		{
			string _dir = HostingEnvironment.ApplicationPhysicalPath + "bin\\";
			string _checkfile = _dir + "app.ini";
			if (!File.Exists(_checkfile))
			{
                _dir = Data.UserInfo.RunDirectory;
            }
			return _dir;
		}
		/// <summary>
		/// Only the SignalRequest action parses anything; Lights returns at once. The result is an
		/// empty array when nothing passed, or a one-element array holding the static
		/// signalEntityReturn list of accepted entities.
		/// </summary>
		public override object RecurringTask()
		{
			// Starts as an empty array, so an idle call or a failing one returns no data rather
			// than null.
			object[] resultObject = new object[]{};
			#region ClientRequestSignal
			switch (_action)
			{
				case SignalAction.SignalRequest:
					// This will only go when there is new data queued up
					// sanity check - no need to go when nothing to do
					try
					{
						// Clearing here also empties the list handed out by the previous call.
						signalEntityList.Clear();
						signalEntityReturn.Clear();
						// Count is read without the lock, but each Dequeue runs under the same
						// SyncRoot lock that OnStringArrRecieved takes. A record enqueued after
						// the last check is picked up by a later call.
						while (signalQueue.Count > 0)
						{
							//删除队列第一个元素，将删除的值赋给temp
							lock (((ICollection)signalQueue).SyncRoot)
							{
								string[] temp = signalQueue.Dequeue();
								signalEntityList.Add(temp);
							}
							lock (((ICollection)signalEntityList).SyncRoot)
							{
								// signalEntityList holds only the record just dequeued, so this
								// inner loop processes that record straight away.
								while (signalEntityList.Count > 0)
								{
									string[] msgs = new string[] { };
									msgs = (string[])signalEntityList[0];
									signalEntityList.RemoveAt(0);

									// Records with fewer than 40 fields are dropped silently.
									// Fields up to index 39 are then read with no further length
									// check, while higher indices are guarded by the Length tests
									// below.
									if (msgs.Length >= 40)
									{
										// Field 8 is a comma-separated list of form IDs. The whole
										// record is parsed again for each ID, so each form gets
										// its own SignalEntityEx: "3,7" yields two entities, with
										// FormID 3 and FormID 7.
										string[] __filtersString = msgs[8].Split(',');

										for (int index = 0; index < __filtersString.Length; index++)
										{
											double ttdnum = 0;
											// Any failure below is swallowed here and drops the
											// record for this form ID only; the loop then moves on
											// to the next ID. Examples are a Convert on an empty
											// or malformed field, a non-numeric form ID, or a
											// filter key that FormNeedTheSignal looks up but the
											// form lacks.
											try
											{
                                                // The constructor takes fields 1 to 5, 35 and 39.
                                                // Fields 4 and 5 must be integer text, or the record
                                                // is dropped for this form.
                                                SignalEntityEx sgne = new SignalEntityEx(msgs[1], msgs[2], msgs[3], Convert.ToInt32(msgs[4]),
                                                    Convert.ToInt32(msgs[5]), 0, msgs[35].ToString(), msgs[39].ToString());

                                                // Sources for the description: a non-blank field 32
                                                // comes first. Failing that, signal IDs 340 to 343
                                                // and 740/741 use field 9 with field 3, and every
                                                // other ID uses field 3 with zero placeholders.
                                                if (msgs.Length >= 32 && msgs[32].Trim() != "")
                                                {
                                                    sgne.Description = sgne.GetSignalDesc(Convert.ToInt32(msgs[5]), msgs[3], msgs[32], msgs[32], msgs[32]);
                                                }
                                                else if (sgne.SignalID == 340 || sgne.SignalID == 341 || sgne.SignalID == 342 || sgne.SignalID == 343)
                                                {
                                                    sgne.Description = sgne.GetSignalDesc(sgne.SignalID, msgs[9], msgs[3], "0", "0");
                                                }
                                                else if (sgne.SignalID == 740 || sgne.SignalID == 741)//tick count row id is 9
                                                {
                                                    // 740 and 741 are passed on as 1 and 2 (SignalID -
                                                    // 739).
                                                    sgne.Description = sgne.GetSignalDesc(sgne.SignalID - 739, msgs[9], msgs[3], "0", "0");
                                                }
                                                else
                                                {
                                                    sgne.Description = sgne.GetSignalDesc(Convert.ToInt32(msgs[5]), msgs[3], "0", "0", "0");
                                                }

                                                ttdnum = 0;
                                                // TryParse sets its out value to 0 when the text
                                                // does not parse, so bad text in these fields gives
                                                // 0 instead of dropping the record. The Convert
                                                // calls further down throw instead.
                                                double.TryParse(msgs[6].ToString(), out ttdnum);
                                                sgne.RelativeVolume = ttdnum;

                                                ttdnum = 0;
                                                sgne.Range = msgs[7];
                                                // For signals 447, 448, 904 and 905 Value comes from
                                                // field 3; all other signals take it from field 9.
                                                if (sgne.SignalID == 447 || sgne.SignalID == 448 || sgne.SignalID == 904 ||
                                                    sgne.SignalID == 905)
                                                {
                                                    ttdnum = 0;
                                                    double.TryParse(msgs[3].ToString(), out ttdnum);
                                                    sgne.Value = ttdnum;
                                                }
                                                else
                                                {
                                                    ttdnum = 0;
                                                    double.TryParse(msgs[9].ToString(), out ttdnum);
                                                    sgne.Value = ttdnum;
                                                }

                                                ttdnum = 0;
                                                double.TryParse(msgs[10].ToString(), out ttdnum);
                                                sgne.RealTimeVolumeRatio = ttdnum;

                                                // Field 11 must be integer text; a decimal point or
                                                // an empty field throws and drops the record.
                                                sgne.SignalSeconds = Convert.ToInt64(msgs[11]);

                                                ttdnum = 0;
                                                double.TryParse(msgs[12].ToString(), out ttdnum);
                                                sgne.LastPrice = ttdnum;

                                                ttdnum = 0;
                                                double.TryParse(msgs[13].ToString(), out ttdnum);
                                                sgne.Ask = ttdnum;

                                                ttdnum = 0;
                                                double.TryParse(msgs[14].ToString(), out ttdnum);
                                                sgne.Bid = ttdnum;

                                                // From here on, Convert throws on empty or malformed
                                                // text, which drops the record for this form ID.
                                                // Numbers are read using the current culture's
                                                // format.
                                                sgne.Volume = Convert.ToInt64(msgs[17]);
                                                sgne.AskSize = Convert.ToInt64(msgs[15]);
                                                sgne.BidSize = Convert.ToInt64(msgs[16]);
                                                sgne.Consecutive5Count = Convert.ToInt32(msgs[18]);
                                                sgne.Consecutive10Count = Convert.ToInt32(msgs[19]);
                                                sgne.Consecutive30Count = Convert.ToInt32(msgs[20]);
                                                sgne.High = Convert.ToDouble(msgs[21]);
                                                sgne.Low = Convert.ToDouble(msgs[22]);
                                                sgne.PreLastClose = Convert.ToDouble(msgs[23]);
                                                sgne.PreClose = Convert.ToDouble(msgs[24]);
                                                sgne.ATR = Convert.ToDouble(msgs[25]);
                                                sgne.ADV = Convert.ToDouble(msgs[26]);

                                                // An empty field 27 means no news time. Otherwise it
                                                // must parse as a date, or the record is dropped.
                                                if (msgs[27].Length > 0)
                                                {
                                                    sgne.LastNewsTime = Convert.ToDateTime(msgs[27]).ToLongTimeString();
                                                }
                                                else
                                                {
                                                    sgne.LastNewsTime = "";
                                                }
                                                sgne.NewsSource = msgs[28];
                                                sgne.NewsSeconds = Convert.ToDouble(msgs[29]);
                                                sgne.NewsType = msgs[30];
                                                sgne.NewsCount = Convert.ToInt32(msgs[31]);
                                                sgne.LastGapNewsTime = msgs[32];
                                                sgne.NetChange = Convert.ToDouble(msgs[33]);
                                                sgne.Consecutive = Convert.ToInt32(msgs[34]);

                                                // Each later group of fields is read only when the
                                                // record is long enough to hold it. Shorter records
                                                // leave those properties as the constructor set
                                                // them.
                                                if (msgs.Length >= 38)
                                                {
                                                    sgne.Range30Minute = Convert.ToDouble(msgs[36]);
                                                    sgne.Range60Minute = Convert.ToDouble(msgs[37]);
                                                    sgne.Range120Minute = Convert.ToDouble(msgs[38]);
                                                }
                                                if (msgs.Length >= 41)
                                                {
                                                    sgne.StoryCodes = msgs[40];
                                                }

                                                if (msgs.Length >= 54)
                                                {
                                                    sgne.SignalWeek52High = Convert.ToDouble(msgs[41]);
                                                    sgne.SignalWeek52Low = Convert.ToDouble(msgs[42]);
                                                    sgne.SignalRange1 = Convert.ToDouble(msgs[43]);
                                                    sgne.SignalRange5 = Convert.ToDouble(msgs[44]);
                                                    sgne.SignalRange10 = Convert.ToDouble(msgs[45]);
                                                    // Each of fields 46 to 49 sets its flag only when it
                                                    // is exactly "T"; any other text leaves the flag as
                                                    // it was.
                                                    if (msgs[46] == "T")
                                                    {
                                                        sgne.signalabove5min12MA = true;
                                                    }
                                                    if (msgs[47] == "T")
                                                    {
                                                        sgne.signalabove5min21MA = true;
                                                    }
                                                    if (msgs[48] == "T")
                                                    {
                                                        sgne.signalabove15min12MA = true;
                                                    }
                                                    if (msgs[49] == "T")
                                                    {
                                                        sgne.signalabove15min21MA = true;
                                                    }
                                                    sgne.signalCross20Today = Convert.ToInt32(msgs[50]);
                                                    sgne.signalCross50Today = Convert.ToInt32(msgs[51]);
                                                    // An empty field 52 counts as 0, while empty fields
                                                    // 50 and 51 throw and drop the record.
                                                    sgne.signalCross200Today = msgs[52] == "" ? 0 : Convert.ToInt32(msgs[52]);
                                                    // An empty field 53 leaves Open unchanged; the gap
                                                    // and open filters then see that value.
                                                    if (msgs[53].Length > 0)
                                                    {
                                                        sgne.Open = Convert.ToDouble(msgs[53]);
                                                    }

                                                }
                                                if (msgs.Length >= 58)
                                                {
                                                    sgne.signalPre1MinVolume = Convert.ToInt64(msgs[54]);
                                                    sgne.signalPre5MinVolume = Convert.ToInt64(msgs[55]);
                                                    if (msgs[56].Length > 0)
                                                    {
                                                        sgne.signalSPYRange = Convert.ToDouble(msgs[56]);
                                                    }
                                                    if (msgs[57].Length > 0)
                                                    {
                                                        // TryParse writes straight into
                                                        // signalSPYRangePercent, which an out argument
                                                        // requires to be a field. Text that does not parse
                                                        // stores 0.
                                                        Double.TryParse(msgs[57], out sgne.signalSPYRangePercent);
                                                    }
                                                }

                                                if (msgs.Length >= 63)
                                                {
                                                    sgne.PrePostNetChange = Convert.ToDouble(msgs[58]);
                                                    sgne.PrePostPctChange = Convert.ToDouble(msgs[59]);
                                                    sgne.PrePostHigh = Convert.ToDouble(msgs[60]);
                                                    sgne.PrePostLow = Convert.ToDouble(msgs[61]);
                                                    sgne.PrePostVolume = Convert.ToInt64(msgs[62]);
                                                }
                                                if (msgs.Length >= 65)
                                                {
                                                    sgne.YestHigh = Convert.ToDouble(msgs[63]);
                                                    sgne.YestLow = Convert.ToDouble(msgs[64]);
                                                }

                                                #region other     

                                                # region Convert TradeTime  and LastNewsTime  TO Eastern
                                                // LastNewsTime becomes the age of the news at trade
                                                // time: hours and minutes when nonzero, and seconds
                                                // only when both are zero. TradeTime 10:05:30 with
                                                // news at 09:00:00 gives "1h 5m ", a 45-second gap
                                                // gives "45s", and news later than the trade gives
                                                // negative parts and an empty age. An unparsable
                                                // TradeTime throws and drops the record.
                                                if (msgs[27].Length > 0)
                                                {
                                                    TimeSpan t = DateTime.Parse(sgne.TradeTime) - DateTime.Parse(msgs[27]);
                                                    sgne.LastNewsTime = (t.Hours > 0 ? t.Hours + "h " : "") +
                                                        (t.Minutes > 0 ? t.Minutes + "m " : "") +
                                                        ((t.Hours == 0 && t.Minutes == 0 && t.Seconds > 0) ? t.Seconds + "s" : "");
                                                    // Field 28 and then field 31 are appended in
                                                    // parentheses when non-empty, so fields "X" and "2"
                                                    // turn "1h 5m " into "1h 5m (X)(2)".
                                                    StringBuilder newstype = new StringBuilder();
                                                    if (msgs.Length > 28 && msgs[28].Length > 0)
                                                        newstype.Append("(" + msgs[28].ToString() + ")");
                                                    if (msgs.Length > 31 && msgs[31].Length > 0)
                                                        newstype.Append("(" + msgs[31].ToString() + ")");
                                                    sgne.LastNewsTime += newstype.ToString();
                                                }
                                                else
                                                {
                                                    sgne.LastNewsTime = "";
                                                }
                                                #endregion

                                                // Fields 43 to 45 also feed the 1, 5 and 10 minute
                                                // ranges. For records of 46 to 53 fields this is the
                                                // only place they are read, and text that does not
                                                // parse stores 0.
                                                if (msgs.Length >= 46)
                                                {
                                                    double doubleValue = 0;
                                                    double doubleValue1 = 0;
                                                    double doubleValue2 = 0;
                                                    Double.TryParse(msgs[43], out doubleValue);
                                                    Double.TryParse(msgs[44], out doubleValue1);
                                                    Double.TryParse(msgs[45], out doubleValue2);

                                                    sgne.Range1Minute = doubleValue;
                                                    sgne.Range5Minute = doubleValue1;
                                                    sgne.Range10Minute = doubleValue2;
                                                }
                                                ttdnum = 0;
                                                double.TryParse(msgs[33].ToString(), out ttdnum);
                                                sgne.NetChange = ttdnum;

                                                string dirString = "▲";
                                                // Direction is replaced by an arrow. Only the exact,
                                                // case-sensitive text "up" gives the up arrow;
                                                // anything else, including "Up" or null, gives the
                                                // down arrow.
                                                if (sgne.Direction == "up")
                                                {
                                                    dirString = "▲";
                                                }
                                                else
                                                {
                                                    dirString = "▼";
                                                }
                                                sgne.Direction = dirString;
                                                ttdnum = 0;
                                                double.TryParse(msgs[10], out ttdnum);
                                                sgne.RealTimeVolumeRatio = ttdnum;
                                                if (msgs.Length >= 38)
                                                {
                                                    double ddVal = 0;
                                                    double.TryParse(msgs[36], out ddVal);
                                                    sgne.Range30Minute = ddVal;
                                                    double.TryParse(msgs[37], out ddVal);
                                                    sgne.Range60Minute = ddVal;
                                                    double.TryParse(msgs[38], out ddVal);
                                                    sgne.Range120Minute = ddVal;
                                                }

                                                double dVal = 0;
                                                double.TryParse(msgs[21], out dVal);
                                                sgne.High = dVal;
                                                double.TryParse(msgs[22], out dVal);
                                                sgne.Low = dVal;
                                                double.TryParse(msgs[24], out dVal);
                                                sgne.PreClose = dVal;
                                                double.TryParse(msgs[25], out dVal);
                                                sgne.ATR = dVal;
                                                #endregion

                                                // A form with an entry in _allFilterCount gets the
                                                // entity only if it has at least one filter and
                                                // FormNeedTheSignal accepts the entity. A form with
                                                // no entry gets every entity. A form whose config
                                                // held no local filter codes has no entry, so it is
                                                // unfiltered.
                                                int formID = Convert.ToInt32(__filtersString[index]);

                                                if (_allFilterCount.ContainsKey(formID))
                                                {
                                                    if (_allFilterCount[Convert.ToInt32(__filtersString[index])] > 0 && FormNeedTheSignal(sgne, _allLocalFilters[Convert.ToInt32(__filtersString[index])]))
                                                    {
                                                        sgne.FormID = Convert.ToInt32(__filtersString[index]);
                                                        signalEntityReturn.Add(sgne);
                                                    }
                                                }
                                                else
                                                {
                                                    sgne.FormID = Convert.ToInt32(__filtersString[index]);
                                                    signalEntityReturn.Add(sgne);
                                                }

                                            }
                                            catch (System.Exception)
                                            {
                                            }
                                        }
                                    }

                                }

                                // The result is set again after each record, but it always wraps
                                // the same static list, so the last assignment holds every entity
                                // accepted in this call.
                                if (signalEntityReturn.Count > 0)
                                {
                                    resultObject = new object[] { signalEntityReturn };
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Errors outside the per-form catch are logged, and the call then returns
                        // whatever result was built so far.
                        Loggers.ExceptionLogger.WriteLogWithTime(ex.Message + " -- " + ex.Source + " -- " + ex.StackTrace);
                    }
					break;
				#endregion
				#region WebSingalAction
				case SignalAction.Web:
					if (_action == SignalAction.Web)
					{
						_wb.Navigate(_url);
					}
					break;
				#endregion
				case SignalAction.Lights:
					break;
			}
			return resultObject;
		}
		private void DoOtherColumns(ref  string[] msgs, ref SignalEntityEx sgne)
		{
			double ttdnum = 0;
			if (msgs.Length >= 10)
			{
				double.TryParse(msgs[10], out ttdnum);
				sgne.RealTimeVolumeRatio = ttdnum;
			}
			if (msgs.Length >= 12)
			{
				double.TryParse(msgs[12], out ttdnum);
				sgne.LastPrice = ttdnum;
			}
			if (msgs.Length >= 21)
			{
				double.TryParse(msgs[21], out ttdnum);
				sgne.High = ttdnum;
			}
			if (msgs.Length >= 23)
			{
				double.TryParse(msgs[23], out ttdnum);
				sgne.PreLastClose = ttdnum;
			}
			if (msgs.Length >= 24)
			{

				double.TryParse(msgs[24], out ttdnum);
				sgne.PreClose = ttdnum;
			}
			if (msgs.Length >= 38)
			{
				double.TryParse(msgs[36], out ttdnum);
				sgne.Range30Minute = ttdnum;
				double.TryParse(msgs[37], out ttdnum);
				sgne.Range60Minute = ttdnum;
				double.TryParse(msgs[38], out ttdnum);
				sgne.Range120Minute = ttdnum;
			}

			if (msgs.Length >= 53)
			{
				double.TryParse(msgs[53], out ttdnum);
				sgne.Open = ttdnum;
			}

		}

		private static DateTime ConvertToEastern(DateTime MessageDate)
		{
			// covert to date time
			DateTime localDate = Convert.ToDateTime(MessageDate);

			// covert to universal time
			DateTime uniDate = localDate.ToUniversalTime();

			// get no.of hours and minutes
			TimeSpan timedifference = TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.Now);

			TimeSpan timeDiff = new TimeSpan(0, 1, 0, 0);

			// covert to local time zone
			uniDate = uniDate.Add(timedifference).Add(timeDiff);
			return uniDate;
		}
		#region For User Selected Filters
		/// <summary>
		/// Decides whether one form wants an entity, in three stages: permission flags for certain
		/// signal IDs, threshold checks tied to particular signal IDs, and then each local filter
		/// of the form in turn. The first two stages return false at once. The third stage clears
		/// result and leaves the loop at the first filter that fails. The method returns true only
		/// when nothing rejects.
		/// </summary>
		internal bool FormNeedTheSignal(SignalEntityEx entity, Dictionary<int, LocalFilter> _localFilterList)
		{
			bool result = false;

			int filterCode = 0;
			double filterIndex = 0;

			result = true;

			#region 比较Signal和Filter是否有冲突.不符合的、不发送到客户端
			// The signal IDs listed here are delivered only when the matching flag in Public is
			// set. IDs not listed skip this gate.
			switch (entity.SignalID)
			{
				case 780:
					if (Public.userAllowSPSignal) { } else return false;
					break;
				case 769:
					if (Public.userAllowOLSignal) { } else return false;
					break;
				case 782:
					if (Public.userAllowBFLSignal) { } else return false;
					break;
				case 783:
					if (Public.userAllowOFLSignal) { } else return false;
					break;
				case 795:
				case 998:
					if (Public.userAllowILan) { } else return false;
					break;
                case 767:
					if (Public.userAllowHiBidSignal) { } else return false;
					break;
				case 768:
					if (Public.userAllowLowOfferSignal) { } else return false;
					break;

                case 894:
                    if (Public.userAllowBidStepUp) { } else return false;
                    break;
                case 895:
                    if (Public.userAllowOfferStepDown){ } else return false;
                    break;

                case 900:
                    if (Public.userAllow15MACDDiversionUp) { } else return false;
                    break;
                case 901:
                    if (Public.userAllow15MACDDiversionDown) { } else return false;
                    break;
                case 432:
                case 433:
                case 434:
                case 435:
                    if (Public.userallowCrossEMASignals) { } else return false;
                    break;
                case 436:
                    if (Public.userAllowTrendBuy){ } else return false;
					break;
                case 447:
                case 448:
                    if (Public.userAllowP7Alerts) { } else return false;
					break;
                case 437:
                case 438:
                case 439:
                case 440:
                case 443:
                case 444:
                case 445:
                case 446:
                    if (Public.userAllowCCIAlerts) { } else return false;
					break;
                case 441:
                case 442:
                    if (Public.userAllow008Alert) { } else return false;
					break;
                case 920:
                case 921:
                    if (Public.userAllowQuickStrike) { } else return false;
                    break;
                case 922:
                case 923:
                    if (Public.userAllowBollingerBandSystem) { } else return false;
                    break;
                case 926:
                    if (Public.userAllowPostBidUp) { } else return false;
                    break;
                case 927:
                    if (Public.userAllowPostOfferDown) { } else return false;
                    break;
                case 928:
                    if (Public.userAllowPostUp) { } else return false;
                    break;
                case 929:
                    if (Public.userAllowPostDown) { } else return false;
                    break;
			}


			// Signal 156 is checked only when the form has both filters 990 and 991. Value must
			// then lie within [990's Para, 991's Para]: with Para 2 and 5, a Value of 6 or 1.5 is
			// rejected and 5 is accepted.
			if (entity.SignalID == 156)
			{
				LocalFilter LocalFilterHighOpenP;
				LocalFilter LocalFilterLowOpenP;
				_localFilterList.TryGetValue(990, out LocalFilterHighOpenP);
				_localFilterList.TryGetValue(991, out LocalFilterLowOpenP);
				if (LocalFilterHighOpenP != null && LocalFilterLowOpenP != null)
				{
					double openPValue = entity.Value;
					if (openPValue < LocalFilterHighOpenP.Para || openPValue > LocalFilterLowOpenP.Para)
						return false;
				}
			}
			// Same range check for signal 157, using filters 995 (lower bound) and 996 (upper
			// bound).
			if (entity.SignalID == 157)
			{
				LocalFilter LocalFilterHighOpenP;
				LocalFilter LocalFilterLowOpenP;
				_localFilterList.TryGetValue(995, out LocalFilterHighOpenP);
				_localFilterList.TryGetValue(996, out LocalFilterLowOpenP);
				if (LocalFilterHighOpenP != null && LocalFilterLowOpenP != null)
				{
					double openPValue = entity.Value;
					if (openPValue < LocalFilterHighOpenP.Para || openPValue > LocalFilterLowOpenP.Para)
						return false;
				}
			}
			// Filter 144 is read with the indexer, which throws KeyNotFoundException when the form
			// lacks it; RecurringTask's per-form catch then drops the entity. The entity passes
			// only when its Value is above Para, so Para 30 rejects a Value of 30.
			if (entity.SignalID == 342 || entity.SignalID == 343)
			{
				LocalFilter Double2BottomsTime = _localFilterList[144];
				if (Double2BottomsTime.Para >= entity.Value)
					return false;
			}
			// Same rule for signals 340 and 341, using filter 231.
			if (entity.SignalID == 340 || entity.SignalID == 341)
			{
				LocalFilter Double2TopsTime = _localFilterList[231];
				if (Double2TopsTime.Para >= entity.Value)
					return false;
			}

			#endregion
			#region 正确的信号
			// For 232, 233 and 248 to 251 the matching filter code is the signal ID plus 400, so
			// 248 uses 648. These are the codes listed at the end of LoadLocalFilters. A Para of
			// zero or less disables the check; otherwise a Value below Para rejects, so Para 3
			// rejects a Value of 2.
			switch (entity.SignalID)
			{
				case 232:
				case 233:
				case 248:
				case 249:
				case 250:
				case 251:
					if (_localFilterList.ContainsKey(entity.SignalID + 400))
					{
						LocalFilter fsx = _localFilterList[entity.SignalID + 400];
						if (fsx.Para > 0)
						{
							if (fsx.Para > entity.Value)
								return false;
						}
					}
					break;
			}
			#endregion
			#region 本地设置过滤条件
			// Each gap filter reassigns dt. TryParse of "9:30 AM" without a date gives today at
			// 9:30 on the local clock. If the current culture cannot parse that text, dt becomes
			// DateTime.MinValue and the after-open branch is taken.
			DateTime dt = System.DateTime.Now;
			foreach (var item in _localFilterList)
			{
				var localFilter = item.Value;
				filterCode = localFilter.FilterCode;
				filterIndex = localFilter.Para;
				// Codes of zero or less are skipped; a code that matches no case leaves result
				// unchanged.
				if (filterCode > 0)
				{
					switch (filterCode)
					{
						#region Filter Stuff
						// Count below Para rejects. SignalCountMin rejects a positive Count above
						// its Para, so the pair bounds Count, and a zero Count passes the upper
						// bound.
						case Consts.SignalCount:
							if (entity.Count < filterIndex)
								result = false;
							break;
						case Consts.SignalCountMin:
							if (entity.Count > 0 && entity.Count > filterIndex) { result = false; }
							break;
						// The price filters reject a zero LastPrice outright, and the volume and
						// ADV pairs below do the same for their values. With SignalPriceUp at Para
						// 5, a LastPrice of 4.99 or 0 is rejected.
						case Consts.SignalPriceUp:
							if ((entity.LastPrice > 0 && entity.LastPrice < filterIndex) || entity.LastPrice == 0)
								result = false;
							break;
						case Consts.SignalPriceDown:
							if ((entity.LastPrice > 0 && entity.LastPrice > filterIndex) || entity.LastPrice == 0)
								result = false;
							break;
						// Spread is Ask minus Bid, so 10.05 - 10.00 = 0.05. The Up case rejects
						// spreads below Para, the Down case spreads above it.
						case Consts.SignalPriceSpreadUp:
							if (((entity.Ask - entity.Bid) < filterIndex))
								result = false;
							break;
						case Consts.SignalPriceSpreadDown:
							if ((entity.Ask - entity.Bid) > filterIndex)
								result = false;
							break;
						// A zero BidSize rejects in both directions.
						case Consts.SignalBidSizeUp:
							if (((entity.BidSize < filterIndex) || (entity.BidSize == 0)))
							{
								result = false;
							}
							break;
						case Consts.SignalBidSizeDown:
							if (((entity.BidSize > filterIndex) || (entity.BidSize == 0)))
							{
								result = false;
							}
							break;
						case Consts.SignalVolumeUp:
							if ((entity.Volume > 0 && entity.Volume < filterIndex) || entity.Volume == 0)
								result = false;
							break;
						case Consts.SignalVolumeDown:
							if ((entity.Volume > 0 && entity.Volume > filterIndex) || entity.Volume == 0)
								result = false;
							break;
						case Consts.SignalADVUp:
							if ((entity.ADV > 0 && entity.ADV < filterIndex) || (entity.ADV == 0))
							{
								result = false;
							}
							break;
						case Consts.SignalADVDown:
							if ((entity.ADV > 0 && entity.ADV > filterIndex) || (entity.ADV == 0))
							{
								result = false;
							}
							break;
						// Relative volume is Volume / ADV. 500000 / 250000 = 2, which passes Up
						// with Para 1.5 and fails Down with Para 1.5. A zero ADV rejects in both
						// cases.
						case Consts.SignalRelativeVolumeUp:
							if ((entity.ADV == 0 && entity.ADV != 0) || (entity.Volume / entity.ADV < filterIndex) || (entity.ADV == 0))
							{
								result = false;
							}
							break;
						case Consts.SignalRelativeVolumeDown:
							if ((entity.ADV == 0 && entity.ADV != 0) || (entity.Volume / entity.ADV > filterIndex) || (entity.ADV == 0))
							{
								result = false;
							}
							break;
						// Position within the day's range as a fraction, (LastPrice - Low) / (High
						// - Low), compared with Para / 100. High 10, Low 8 and Last 9.5 give 0.75,
						// so Para 80 (0.80) rejects under Up and passes under Down. When High
						// equals Low, both checks are skipped.
						case Consts.SignalDayRangeUp:
							if ((entity.High - entity.Low != 0) && (((entity.LastPrice - entity.Low) / (entity.High - entity.Low)) < (filterIndex * 0.01)))
							{
								result = false;
							}
							break;
						case Consts.SignalDayRangeDown:
							if ((entity.High - entity.Low != 0) && (((entity.LastPrice - entity.Low) / (entity.High - entity.Low)) > (filterIndex * 0.01)))
							{
								result = false;
							}
							break;
						// Point change from the previous close. The CloseChange pair below uses
						// the reverse difference, PreClose - LastPrice, to measure drops.
						case Consts.SignalChangeFromCloseUp:
							if ((entity.LastPrice - entity.PreClose) < filterIndex)
							{
								result = false;
							}
							break;
						case Consts.SignalChangeFromCloseDown:
							if ((entity.LastPrice - entity.PreClose) > filterIndex)
							{
								result = false;
							}
							break;
						case Consts.SignalCloseChangeFromCloseUp:
							if ((entity.PreClose - entity.LastPrice) < filterIndex)
							{
								result = false;
							}
							break;
						case Consts.SignalCloseChangeFromCloseDown:
							if ((entity.PreClose - entity.LastPrice) > filterIndex)
							{
								result = false;
							}
							break;
						// Before 9:30 the gap is LastPrice minus PreClose. From 9:30 on it is Open
						// minus PreClose, and a zero Open or PreClose rejects. Open 52 with
						// PreClose 50 is a gap of 2, which passes Para 1.5.
						case Consts.SignalGapUp:
							DateTime.TryParse("9:30 AM", out dt);
							if (System.DateTime.Now < dt)
							{
								if ((entity.LastPrice - entity.PreClose) < filterIndex)
								{
									result = false;
								}
							}
							else
							{
								if ((entity.Open == 0 || entity.PreClose == 0 || (entity.Open - entity.PreClose) < filterIndex))
								{
									result = false;
								}
							}
							break;
						// From 9:30 on this case also rejects when Open is not above PreClose, so
						// it passes only upward gaps no larger than Para.
						case Consts.SignalGapDown:
							DateTime.TryParse("9:30 AM", out dt);
							if (System.DateTime.Now < dt)
							{
								if ((entity.LastPrice - entity.PreClose) > filterIndex)
								{
									result = false;
								}
							}
							else
							{
								if ((entity.Open == 0 || entity.PreClose == 0 || (entity.Open - entity.PreClose) > filterIndex || entity.Open <= entity.PreClose))
								{
									result = false;
								}
							}
							break;
						// Mirror of the gap pair above, using PreClose minus LastPrice before 9:30
						// and PreClose minus Open after.
						case Consts.SignalGapCloseUp:
							DateTime.TryParse("9:30 AM", out dt);
							if (System.DateTime.Now < dt)
							{
								if ((entity.PreClose - entity.LastPrice) < filterIndex)
								{
									result = false;
								}
							}
							else
							{
								if ((entity.Open == 0 || entity.PreClose == 0 || (entity.PreClose - entity.Open) < filterIndex))
								{
									result = false;
								}
							}
							break;
						// From 9:30 on this case rejects unless PreClose is above Open by at most
						// Para.
						case Consts.SignalGapCloseDown:
							DateTime.TryParse("9:30 AM", out dt);
							if (System.DateTime.Now < dt)
							{
								if ((entity.PreClose - entity.LastPrice) > filterIndex)
								{
									result = false;
								}
							}
							else
							{
								if ((entity.Open == 0 || entity.PreClose == 0 || (entity.PreClose - entity.Open) > filterIndex || entity.PreClose <= entity.Open))
								{
									result = false;
								}
							}
							break;
                        // Before 9:30 these percent cases compare UpFromCloseP with Para, and
                        // after 9:30 they compare GapUpP. The Down case also requires Open above
                        // PreClose.
                        case Consts.SignalGapCloseUpPercent:
                            DateTime.TryParse("9:30 AM", out dt);
                            if (System.DateTime.Now < dt)
                            {
                                if ((entity.UpFromCloseP) < filterIndex)
                                {
                                    result = false;
                                }
                            }
                            else
                            {
                                if ((entity.Open == 0 || entity.PreClose == 0 || entity.GapUpP < filterIndex))
                                {
                                    result = false;
                                }
                            }
                            break;
                        case Consts.SignalGapCloseDownPercent:
                            DateTime.TryParse("9:30 AM", out dt);
                            if (System.DateTime.Now < dt)
                            {
                                if ((entity.UpFromCloseP) > filterIndex)
                                {
                                    result = false;
                                }
                            }
                            else
                            {
                                if ((entity.Open == 0 || entity.PreClose == 0 || entity.GapUpP > filterIndex || entity.Open <= entity.PreClose))
                                {
                                    result = false;
                                }
                            }
                            break;

                       
                        // These compare Open with the previous day's high through GapUpHighP, and
                        // reject when Open or YestHigh is zero. The Down case also requires Open
                        // above YestHigh. Records with fewer than 65 fields leave YestHigh as the
                        // constructor set it.
                        case Consts.SignalGapHighUpPercent:
                            if ((entity.Open == 0 || entity.YestHigh == 0 || entity.GapUpHighP < filterIndex))
                            {
                                result = false;
                            }
                            break;
                        case Consts.SignalGapHighDownPercent:
                            if ((entity.Open == 0 || entity.YestHigh == 0 || entity.GapUpHighP > filterIndex || entity.Open <= entity.YestHigh))
                            {
                                result = false;
                            }
                            break;
                            
						// This pair uses DownFromCloseP before 9:30 and GapDownP after.
						// SignalGapDownPercent is the lower bound and SignalGapUpPercent the upper
						// bound, and the latter also requires Open below PreClose after 9:30.
						case Consts.SignalGapDownPercent:
							DateTime.TryParse("9:30 AM", out dt);
							if (System.DateTime.Now < dt)
							{
								if ((entity.DownFromCloseP) < filterIndex)
								{
									result = false;
								}
							}
                            else
                            {
                                if ((entity.Open == 0 || entity.PreClose == 0 || entity.GapDownP < filterIndex))
                                {
                                    result = false;
                                }
                            }
							break;
                        case Consts.SignalGapUpPercent:
							DateTime.TryParse("9:30 AM", out dt);
							if (System.DateTime.Now < dt)
							{
                                if ((entity.DownFromCloseP) > filterIndex)
								{
									result = false;
								}
							}
                            else
                            {
                                if ((entity.Open == 0 || entity.PreClose == 0 || entity.GapDownP > filterIndex || entity.Open >= entity.PreClose))
                                {
                                    result = false;
                                }
                            }
							break;


                        // Mirrors the high pair using YestLow and GapDownLowP.
                        // SignalGapUpLowPercent also requires Open below YestLow.
                        case Consts.SignalGapDownLowPercent:
                            if ((entity.Open == 0 || entity.YestLow == 0 || entity.GapDownLowP < filterIndex))
                            {
                                result = false;
                            }
                            break;
                        case Consts.SignalGapUpLowPercent:
                            if ((entity.Open == 0 || entity.YestLow == 0 || entity.GapDownLowP > filterIndex || entity.Open >= entity.YestLow))
                            {
                                result = false;
                            }
                            break;

						// The seconds pair compares SignalSeconds, taken from field 11, with Para;
						// the minutes pair divides it by 60 first.
						case Consts.SignalNewsSecondsUp:
							if (entity.SignalSeconds < filterIndex) { result = false; }
							break;
						case Consts.SignalNewsSecondsDown:
							if (entity.SignalSeconds > filterIndex) { result = false; }
							break;
						case Consts.SignalNewsMinutesUp:
							if (entity.SignalSeconds / 60 < filterIndex) { result = false; }
							break;
						case Consts.SignalNewsMinutesDown:
							if (entity.SignalSeconds / 60 > filterIndex) { result = false; }
							break;
						// A zero RealTimeVolumeRatio passes both cases, so entities without a
						// ratio are kept.
						case Consts.SignalRelativeVollumeUp:
							if (entity.RealTimeVolumeRatio != 0 & entity.RealTimeVolumeRatio < filterIndex)
							{
								result = false;
							}
							break;
						case Consts.SignalRelativeVollumeDown:
							if (entity.RealTimeVolumeRatio != 0 & entity.RealTimeVolumeRatio > filterIndex)
							{
								result = false;
							}
							break;
						case Consts.SignalAskSizeUp:
							if (entity.AskSize < filterIndex) { result = false; }
							break;
						case Consts.SignalAskSizeDown:
							if (entity.AskSize > filterIndex) { result = false; }
							break;
						// True range over ATR: TrueRange 1.2 with ATR 0.8 gives 1.5. The check is
						// skipped, and the entity kept, when ATR is zero or less or exactly 100.
						case Consts.SignalATRChangeUp:
							if ((entity.ATR > 0 & entity.ATR != 100) && (entity.TrueRange / entity.ATR < filterIndex))
								result = false;
							break;
						case Consts.SignalATRChangeDown:
							if ((entity.ATR > 0 & entity.ATR != 100) && (entity.TrueRange / entity.ATR > filterIndex))
								result = false;
							break;
						case Consts.SignalUpFromCloseUp:
							if (entity.UpFromCloseP < filterIndex) { result = false; }
							break;
						case Consts.SignalUpFromCloseDown:
							if (entity.UpFromCloseP > filterIndex) { result = false; }
							break;
						case Consts.SignalDownFromCloseUp:
							if (entity.DownFromCloseP < filterIndex) { result = false; }
							break;
						case Consts.SignalDownFromCloseDown:
							if (entity.DownFromCloseP > filterIndex) { result = false; }
							break;
						// These compare the previous two closes, PreClose against PreLastClose, so
						// they do not depend on today's prices.
						case Consts.SignalPreCloseNetChangeU:
							if ((entity.PreClose - entity.PreLastClose) < filterIndex)
							{
								result = false;
							}
							break;
						case Consts.SignalPreCloseNetChangeD:
							if ((entity.PreClose - entity.PreLastClose) > filterIndex)
							{
								result = false;
							}
							break;
						case Consts.SignalChangeFromPreCloseUp:
							if ((entity.PreLastClose - entity.PreClose) < filterIndex)
							{
								result = false;
							}
							break;
						case Consts.SignalChangeFromPreCloseDowm:
							if ((entity.PreLastClose - entity.PreClose) > filterIndex)
							{
								result = false;
							}
							break;
						case Consts.SignalPreCloseUpP:
							if ((entity.UpFromPreCloseP) < filterIndex)
							{
								result = false;
							}
							break;
						case Consts.SignalPreCloseUpD:
							if ((entity.UpFromPreCloseP) > filterIndex)
							{
								result = false;
							}
							break;
						case Consts.SignalPreCloseDownP:
							if ((entity.DownFromPreCloseP) < filterIndex)
							{
								result = false;
							}
							break;
						case Consts.SignalPreCloseDownD:
							if ((entity.DownFromPreCloseP) > filterIndex)
							{
								result = false;
							}
							break;
						case Consts.SignalConsecutive5CountUp:
							if (entity.Consecutive5Count < filterIndex) { result = false; }
							break;
						case Consts.SignalConsecutive5CountDown:
							if (entity.Consecutive5Count > filterIndex) { result = false; }
							break;
						// The Minus cases negate the count, so a run in the other direction is
						// compared as a positive number: a count of -4 is tested as 4.
						case Consts.SignalConsecutive5CountMinusUp:
							if ((-entity.Consecutive5Count) < filterIndex) { result = false; }
							break;
						case Consts.SignalConsecutive5CountMinusDown:
							if ((-entity.Consecutive5Count) > filterIndex) { result = false; }
							break;
						case Consts.SignalConsecutive10CountUp:
							if (entity.Consecutive10Count < filterIndex) { result = false; }
							break;
						case Consts.SignalConsecutive10CountDown:
							if (entity.Consecutive10Count > filterIndex) { result = false; }
							break;
						case Consts.SignalConsecutive10CountMinusUp:
							if ((-entity.Consecutive10Count) < filterIndex) { result = false; }
							break;
						case Consts.SignalConsecutive10CountMinusDown:
							if ((-entity.Consecutive10Count) > filterIndex) { result = false; }
							break;
						case Consts.SignalConsecutive30CountUp:
							if (entity.Consecutive30Count < filterIndex) { result = false; }
							break;
						case Consts.SignalConsecutive30CountDown:
							if (entity.Consecutive30Count > filterIndex) { result = false; }
							break;
						case Consts.SignalConsecutive30CountMinusUp:
							if ((-entity.Consecutive30Count) < filterIndex) { result = false; }
							break;
						case Consts.SignalConsecutive30CountMinusDown:
							if ((-entity.Consecutive30Count) > filterIndex) { result = false; }
							break;
						case Consts.SignalNewsCountUp:
							if (entity.NewsCount < filterIndex) { result = false; }
							break;
						case Consts.SignalNewsCountDown:
							if (entity.NewsCount > filterIndex) { result = false; }
							break;
						case Consts.SignalTrueRangeUp:
							if (entity.TrueRange < filterIndex) { result = false; }
							break;
						case Consts.SignalTrueRangeDown:
							if (entity.TrueRange > filterIndex) { result = false; }
							break;

						// Each window has a point pair (RangeNMinute) and a percent pair
						// (RangeNPercent); in the 1, 5 and 10 minute groups the unsuffixed and Up
						// codes are the lower bounds. Only the 5-minute point Down case also
						// rejects a zero range.
						case Consts.Signal30RangeMinuteUp:
							if (entity.Range30Minute < filterIndex)
							{
								result = false;
							}
							break;
						case Consts.Signal30RangePercentUp:
							if (entity.Range30Percent < filterIndex)
							{
								result = false;
							}
							break;
						case Consts.Signal30RangeMinuteDown:
							if (entity.Range30Minute > filterIndex)
							{
								result = false;
							}
							break;
						case Consts.Signal30RangePercentDown:
							if (entity.Range30Percent > filterIndex)
							{
								result = false;
							}
							break;
						case Consts.Signal60RangeMinuteUp:
							if (entity.Range60Minute < filterIndex)
							{
								result = false;
							}
							break;
						case Consts.Signal60RangePercentUp:
							if (entity.Range60Percent < filterIndex)
							{
								result = false;
							}
							break;
						case Consts.Signal60RangeMinuteDown:
							if (entity.Range60Minute > filterIndex)
							{
								result = false;
							}
							break;
						case Consts.Signal60RangePercentDown:
							if (entity.Range60Percent > filterIndex)
							{
								result = false;
							}
							break;
						case Consts.Signal120RangeMinuteUp:
							if (entity.Range120Minute < filterIndex)
							{
								result = false;
							}
							break;
						case Consts.Signal120RangePercentUp:
							if (entity.Range120Percent < filterIndex)
							{
								result = false;
							}
							break;
						case Consts.Signal120RangeMinuteDown:
							if (entity.Range120Minute > filterIndex)
							{
								result = false;
							}
							break;
						case Consts.Signal120RangePercentDown:
							if (entity.Range120Percent > filterIndex)
							{
								result = false;
							}
							break;
						case Consts.RangeMinute1:
							if (entity.Range1Minute < filterIndex)
							{
								result = false;
							}
							break;
						case Consts.RangeMinute1Up:
							if (entity.Range1Percent < filterIndex)
							{
								result = false;
							}
							break;
						case Consts.RangeMinute1Down:
							if (entity.Range1Minute > filterIndex)
							{
								result = false;
							}
							break;
						case Consts.RangeMinute1DownPert:
							if (entity.Range1Percent > filterIndex)
							{
								result = false;
							}
							break;

						case Consts.RangeMinute5:
							if (entity.Range5Minute < filterIndex)
							{
								result = false;
							}
							break;
						case Consts.RangeMinute5Up:
							if (entity.Range5Percent < filterIndex)
							{
								result = false;
							}
							break;
						case Consts.RangeMinute5Down:
							if (entity.Range5Minute > filterIndex || entity.Range5Minute == 0)
							{
								result = false;
							}
							break;
						case Consts.RangeMinute5DownPert:
							if (entity.Range5Percent > filterIndex)
							{
								result = false;
							}
							break;
						case Consts.RangeMinute10:
							if (entity.Range10Minute < filterIndex)
							{
								result = false;
							}
							break;
						case Consts.RangeMinute10Up:
							if (entity.Range10Percent < filterIndex)
							{
								result = false;
							}
							break;
						case Consts.RangeMinute10Down:
							if (entity.Range10Minute > filterIndex)
							{
								result = false;
							}
							break;
						case Consts.RangeMinute10DwonPert:
							if (entity.Range10Percent > filterIndex)
							{
								result = false;
							}
							break;
						// NetChangeUp and NetChangeDown accept only a NetChange of zero or more
						// within their bound. The Negative pair accepts only a NetChange below
						// zero and compares its absolute value, so -0.5 passes NegativeUp with
						// Para 0.3.
						case Consts.SignalNetChangeUp:
							if ((entity.NetChange < 0 | entity.NetChange < filterIndex))
								result = false;
							break;
						case Consts.SignalNetChangeDown:
							if (entity.NetChange < 0 | entity.NetChange > filterIndex)
								result = false;
							break;

						case Consts.SignalNetChangeNegativeUp:
							if ((entity.NetChange >= 0 | (Math.Abs(entity.NetChange) < filterIndex)))
								result = false;
							break;
						case Consts.SignalNetChangeNegativeDown:
							if ((entity.NetChange >= 0 | (Math.Abs(entity.NetChange) > filterIndex)))
								result = false;
							break;

						// The percent cases reject when the percentage is above Para. The point
						// cases reject when LastPrice is more than Para away from the 52-week high
						// or low. A zero 52-week value rejects in both kinds.
						case Consts.SignalWeek52hightP:
							if (entity.SignalWeek52HighPercent > filterIndex || entity.SignalWeek52High == 0)
								result = false;
							break;
						case Consts.SignalWeek52hightDown:
							if (entity.SignalWeek52High == 0 || ((entity.SignalWeek52High - entity.LastPrice) > filterIndex))
								result = false;
							break;
						case Consts.SignalWeek52lowUp:
							if (entity.SignalWeek52LowPercent > filterIndex || entity.SignalWeek52Low == 0)
								result = false;
							break;
						case Consts.SignalWeek52lowDown:
							if (entity.SignalWeek52Low == 0 || ((entity.LastPrice - entity.SignalWeek52Low) > filterIndex))
								result = false;
							break;
						// HighPercent or LowPercent above Para rejects, as does a LastPrice more
						// than Para points below High or above Low. None of these four check for
						// zero values.
						case Consts.SignalHighUp:
							if ((entity.HighPercent > filterIndex))
							{
								result = false;
							}
							break;
						case Consts.SignalHighDown:
							if ((entity.High - entity.LastPrice > filterIndex))
							{
								result = false;
							}
							break;
						case Consts.SignalLowUp:
							if ((entity.LowPercent > filterIndex))
							{
								result = false;
							}
							break;
						case Consts.SignalLowDown:
							if (((entity.LastPrice - entity.Low) > filterIndex))
							{
								result = false;
							}
							break;
						// Here Para picks a moving average rather than setting a threshold: 12 or
						// 21 selects which flag must be set (Above cases) or clear (Below cases).
						// Any other Para imposes nothing.
						case Consts.Signal_Above_5_Min_12_MA:
							if (filterIndex == 12)
							{
								if (!entity.signalabove5min12MA)
									result = false;
							}
							else if (filterIndex == 21)
							{
								if (!entity.signalabove5min21MA)
									result = false;
							}
							break;
						case Consts.Signal_Below_12_MA:
							if (filterIndex == 12)
							{
								if (entity.signalabove5min12MA)
									result = false;
							}
							else if (filterIndex == 21)
							{
								if (entity.signalabove5min21MA)
									result = false;
							}
							break;
						case Consts.Signal_Above_15_Min_12_MA:
							if (filterIndex == 12)
							{
								if (!entity.signalabove15min12MA)
									result = false;
							}
							else if (filterIndex == 21)
							{
								if (!entity.signalabove15min21MA)
									result = false;
							}
							break;
						case Consts.Signal_Below_15_MA:
							if (filterIndex == 12)
							{
								if (entity.signalabove15min12MA)
									result = false;
							}
							else if (filterIndex == 21)
							{
								if (entity.signalabove15min21MA)
									result = false;
							}
							break;
						// The cross fields hold codes: the Up cases need 1 and the Down cases need
						// 2. A 0, which an empty field 52 produces for the 200 cross, fails both.
						case Consts.Signal_CrossUpToday:
							if (entity.signalCross20Today != 1)
								result = false;
							break;
						case Consts.Signal_CrossDownToday:
							if (entity.signalCross20Today != 2)
								result = false;
							break;
						case Consts.Signal_Cross50UpToday:
							if (entity.signalCross50Today != 1)
								result = false;
							break;
						case Consts.Signal_Cross50DownToday:
							if (entity.signalCross50Today != 2)
								result = false;
							break;
						case Consts.Signal_Cross200UpToday:
							if (entity.signalCross200Today != 1)
								result = false;
							break;
						case Consts.Signal_Cross200DownToday:
							if (entity.signalCross200Today != 2)
								result = false;
							break;

						// The percent cases need LastPrice on the matching side of Open and then a
						// PercentOfOpen of at least Para. The point cases need a positive Open and
						// a move of at least Para points: Open 20 and Last 20.75 pass
						// PointOfOpenUp with Para 0.5.
						case Consts.SignalPercentOfOpenUp:
							if (entity.LastPrice < entity.Open || (entity.LastPrice >= entity.Open && entity.PercentOfOpen < filterIndex))
								result = false;
							break;
						case Consts.SignalPointOfOpenUp:
							if (entity.Open <= 0 || (entity.LastPrice - entity.Open) < filterIndex)
								result = false;
							break;
						case Consts.SignalPercentOfOpenDown:
							if (entity.LastPrice > entity.Open || (entity.LastPrice <= entity.Open && entity.PercentOfOpen < filterIndex))
								result = false;
							break;
						case Consts.SignalPointOfOpenDown:
							if (entity.Open <= 0 || (entity.Open - entity.LastPrice) < filterIndex)
								result = false;
							break;

						case Consts.SignalPre1MinVolumeUp:
							if (entity.signalPre1MinVolume < filterIndex)
								result = false;
							break;

						case Consts.SignalPre1MinVolumeDown:
							if (entity.signalPre1MinVolume > filterIndex)
								result = false;
							break;


						case Consts.SignalPre5MinVolumeUp:
							if (entity.signalPre5MinVolume < filterIndex)
								result = false;
							break;
						case Consts.SignalPre5MinVolumeDown:
							if (entity.signalPre5MinVolume > filterIndex)
								result = false;
							break;

						// The plain Up case needs a positive signalSPYRange of at least Para. The
						// Absolute Up cases need a negative range whose magnitude, or its
						// percent's magnitude, is at least Para. The Down cases cap the value and
						// the Absolute Down cases cap its magnitude.
						case Consts.Signal1minSPYRangeUp:
							if (entity.signalSPYRange <= 0 || (entity.signalSPYRange > 0 && Math.Abs(entity.signalSPYRange) < filterIndex))
								result = false;
							break;

						case Consts.Signal1minSPYRangePercentUp:
							if (entity.signalSPYRangePercent < filterIndex)
								result = false;
							break;

						case Consts.Signal1minSPYRangeDown:
							if (entity.signalSPYRange > filterIndex)
								result = false;
							break;

						case Consts.Signal1minSPYRangePercentDown:
							if (entity.signalSPYRangePercent > filterIndex)
								result = false;
							break;

						case Consts.Signal1minAbsoluteSPYRangeUp:
							if (entity.signalSPYRange >= 0 || (entity.signalSPYRange < 0 && Math.Abs(entity.signalSPYRange) < filterIndex))
								result = false;
							break;

						case Consts.Signal1minAbsoluteSPYRangePercentUp:
							if (entity.signalSPYRange >= 0 || (entity.signalSPYRange < 0 && Math.Abs(entity.signalSPYRangePercent) < filterIndex))
								result = false;
							break;

						case Consts.Signal1minAbsoluteSPYRangeDown:
							if (Math.Abs(entity.signalSPYRange) > filterIndex)
								result = false;
							break;

						case Consts.Signal1minAbsoluteSPYRangePercentDown:
							if (Math.Abs(entity.signalSPYRangePercent) > filterIndex)
								result = false;
							break;

						// Up rejects when LastPrice is more than Para below PrePostHigh; Down
						// rejects when it is more than Para above PrePostLow. A zero PrePostHigh
						// or PrePostLow rejects.
						case Consts.Signal_PrePostChangeFromPreClose_Up:
							if ((entity.PrePostHigh == 0 || (entity.PrePostHigh - entity.LastPrice) > filterIndex))
								result = false;
							break;

						case Consts.Signal_PrePostChangeFromPreClose_Down:
							if ((entity.PrePostLow == 0 || ((entity.LastPrice - entity.PrePostLow) > filterIndex)))
								result = false;
							break;
						// Rejects any entity with news; Para is not consulted.
						case Consts.Signal_Icon_Has_News:
							if (entity.NewsCount > 0)
							{
								result = false;
							}
							break;
							#endregion
					}
				}
				// Stops at the first failed filter, since no later filter sets result back to
				// true.
				if (!result)
					break;
			}
			#endregion
			return result;
		}
		#endregion


        /// <summary>
        /// The config is split on '|'. Part 0 holds signal entries and part 1 holds local filters,
        /// each as "&amp;group:code=value". An entry without both ':' and '=' is skipped. A
        /// non-numeric code or value throws, but for the news filter 20500, whose value is text.
        /// </summary>
        public void LoadSignalConfigForOneGroup(string groupName, string cfgString)
        {
            string result = cfgString;
            string[] filtersString = result.Split('|');

            ArrayList filterList = new ArrayList();
            SortedList filterList1 = new SortedList();

            #region filters
            // Filters
            if (filtersString.Length >= 1 && filtersString[0] != "")
            {
                string[] __filtersString = filtersString[0].Split('&');
                for (int index = 0; index < __filtersString.Length; index++)
                {
                    // Taking "0:5=1" as the entry: ':' is at 1 and '=' at 3, so the code is "5"
                    // and the value is 1; the number before ':' is not used here. An '=' placed
                    // before ':' makes the length negative, and Substring throws.
                    int ffx = __filtersString[index].IndexOf(':');
                    int ffxe = __filtersString[index].IndexOf('=');
                    if (ffx >= 0 && ffxe >= 0)
                    {
                        Signal fdefs = new Signal(Convert.ToInt32(__filtersString[index].Substring(ffx + 1, ffxe - ffx - 1)), Convert.ToDouble(__filtersString[index].Substring(ffxe + 1)));
                        filterList.Add(fdefs);
                    }
                }
            }

            if (filtersString.Length >= 2 && filtersString[1] != "")
            {
                string[] __filtersString = filtersString[1].Split('&');
                for (int index = 0; index < __filtersString.Length; index++)
                {
                    int ffx = __filtersString[index].IndexOf(':');
                    int ffxe = __filtersString[index].IndexOf('=');
                    if (ffx >= 0 && ffxe >= 0)
                    {
                        LocalFilter fdefs = LocalFilter.FromConfig(Convert.ToInt32(__filtersString[index].Substring(ffx + 1, ffxe - ffx - 1)), __filtersString[index].Substring(ffxe + 1));

                        // SortedList keys are the filter codes as strings. A code repeated in part
                        // 1 throws ArgumentException, and the keys sort as text ("10" before "9").
                        filterList1.Add(fdefs.FilterCode.ToString(), fdefs);
                    }
                }
            }
            #endregion
            // The group's previous lists are replaced, not merged.
            if (_signals.ContainsKey(groupName))
            {
                _signals[groupName] = filterList;
            }
            else
            {
                _signals.Add(groupName, filterList);
            }

            if (_filters.ContainsKey(groupName))
            {
                _filters[groupName] = filterList1;
            }
            else
            {
                _filters.Add(groupName, filterList1);
            }
            #region Push Local Filters to Client
            // Every server client receives strConfigSignal, not cfgString.
            if (SignalServers != null)
            {
                foreach (SignalServerClient s in SignalServers)
                {
                    s.SendNewConfig(strConfigSignal);
                }
            }
            #endregion
        }
		#region TimerSignalTask
		/// <summary>
		/// Does nothing when a recurring run completes.
		/// </summary>
		public override void RecurringTaskCompleted(object state)
		{
		}
		#endregion
		#region ** Signal Methods **
		/// <summary>
		/// Builds the list of filter codes that ConnectUsers and SendConfig turn into LocalFilter
		/// objects. Config codes not listed here still go to the server in the config string but
		/// are not applied locally. The trailing literals are the codes FormNeedTheSignal looks up
		/// directly: 231 and 144 for 340/341 and 342/343, 990/991 and 995/996 for 156 and 157, and
		/// 632, 633 and 648 to 651 for the signal ID plus 400.
		/// </summary>
		private void LoadLocalFilters()
		{
			// A new list replaces Consts.LocalFilters, so repeated calls do not duplicate codes.
			Consts.LocalFilters = new List<int>();
			Consts.LocalFilters.AddRange(new int[]{
				Consts.SignalCount,
				Consts.SignalCountMin,
				Consts.SignalPriceUp,
				Consts.SignalPriceDown,
				Consts.SignalPriceSpreadUp,
				Consts.SignalPriceSpreadDown,
				Consts.SignalBidSizeUp,
				Consts.SignalBidSizeDown,
				Consts.SignalVolumeUp,
				Consts.SignalVolumeDown,
				Consts.SignalADVUp,
				Consts.SignalADVDown,
				Consts.SignalRelativeVolumeUp,
				Consts.SignalRelativeVolumeDown,
				Consts.SignalDayRangeUp,
				Consts.SignalDayRangeDown,
				Consts.SignalChangeFromCloseUp,
				Consts.SignalChangeFromCloseDown,
				Consts.SignalCloseChangeFromCloseUp,
				Consts.SignalCloseChangeFromCloseDown,
				Consts.SignalGapUp,
				Consts.SignalGapDown,
				Consts.SignalGapCloseUp,
				Consts.SignalGapCloseDown,
                Consts.SignalGapCloseUpPercent,
                Consts.SignalGapCloseDownPercent,
                Consts.SignalGapDownPercent,
                Consts.SignalGapUpPercent,
                Consts.SignalNewsSecondsUp,
				Consts.SignalNewsSecondsDown,
                Consts.SignalNewsMinutesUp,
                Consts.SignalNewsMinutesDown,
                Consts.SignalRelativeVollumeUp,
                Consts.SignalRelativeVollumeDown,
                Consts.SignalAskSizeUp,
                Consts.SignalAskSizeDown,
                Consts.SignalATRChangeUp,
                Consts.SignalATRChangeDown,
                Consts.SignalUpFromCloseUp,
                Consts.SignalUpFromCloseDown,
                Consts.SignalDownFromCloseUp,
                Consts.SignalDownFromCloseDown,
                Consts.SignalGapUpPreCloseP,
                Consts.SignalPreCloseNetChangeU,
                Consts.SignalPreCloseNetChangeD,
                Consts.SignalChangeFromPreCloseUp,
                Consts.SignalChangeFromPreCloseDowm,
                Consts.SignalPreCloseUpP,
                Consts.SignalPreCloseUpD,
                Consts.SignalPreCloseDownP,
                Consts.SignalPreCloseDownD,
                Consts.SignalConsecutive5CountUp,
                Consts.SignalConsecutive5CountDown,
                Consts.SignalConsecutive5CountMinusUp,
                Consts.SignalConsecutive5CountMinusDown,
                Consts.SignalConsecutive10CountUp,
                Consts.SignalConsecutive10CountDown,
                Consts.SignalConsecutive10CountMinusUp,
                Consts.SignalConsecutive10CountMinusDown,
                Consts.SignalConsecutive30CountUp,
                Consts.SignalConsecutive30CountDown,
                Consts.SignalConsecutive30CountMinusUp,
                Consts.SignalConsecutive30CountMinusDown,
                Consts.SignalNewsCountUp,
                Consts.SignalNewsCountDown,
                Consts.SignalTrueRangeUp,
                Consts.SignalTrueRangeDown,
                Consts.Signal30RangeMinuteUp,
                Consts.Signal30RangePercentUp,
                Consts.Signal30RangeMinuteDown,
                Consts.Signal30RangePercentDown,
                Consts.Signal60RangeMinuteUp,
                Consts.Signal60RangePercentUp,
                Consts.Signal60RangeMinuteDown,
                Consts.Signal60RangePercentDown,
                Consts.Signal120RangeMinuteUp,
                Consts.Signal120RangePercentUp,
                Consts.Signal120RangeMinuteDown,
                Consts.Signal120RangePercentDown,
                Consts.RangeMinute1,
                Consts.RangeMinute1Up,
                Consts.RangeMinute1Down,
                Consts.RangeMinute1DownPert,
                Consts.RangeMinute5,
                Consts.RangeMinute5Up,
                Consts.RangeMinute5Down,
                Consts.RangeMinute5DownPert,
                Consts.RangeMinute10,
                Consts.RangeMinute10Up,
                Consts.RangeMinute10Down,
                Consts.RangeMinute10DwonPert,
                Consts.SignalNetChangeUp,
                Consts.SignalNetChangeDown,
                Consts.SignalNetChangeNegativeUp,
                Consts.SignalNetChangeNegativeDown,
                Consts.SignalWeek52hightP,
                Consts.SignalWeek52hightDown,
                Consts.SignalWeek52lowUp,
                Consts.SignalWeek52lowDown,
                Consts.SignalHighUp,
                Consts.SignalHighDown,
                Consts.SignalLowUp,
                Consts.SignalLowDown,
                Consts.Signal_Above_5_Min_12_MA,
                Consts.Signal_Below_12_MA,
                Consts.Signal_Above_15_Min_12_MA,              
                Consts.Signal_Below_15_MA,
                Consts.Signal_CrossUpToday,
                Consts.Signal_CrossDownToday,
                Consts.Signal_Cross50UpToday,
                Consts.Signal_Cross50DownToday,
                Consts.Signal_Cross200UpToday,
                Consts.Signal_Cross200DownToday,
                Consts.SignalPercentOfOpenUp,
                Consts.SignalPointOfOpenUp,
                Consts.SignalPercentOfOpenDown,
                Consts.SignalPointOfOpenDown,
                Consts.SignalPre1MinVolumeUp,
                Consts.SignalPre1MinVolumeDown,
                Consts.SignalPre5MinVolumeUp,
                Consts.SignalPre5MinVolumeDown,
                Consts.Signal1minSPYRangeUp,
                Consts.Signal1minSPYRangePercentUp,
                Consts.Signal1minSPYRangeDown,
                Consts.Signal1minSPYRangePercentDown,
                Consts.Signal1minAbsoluteSPYRangeUp,
                Consts.Signal1minAbsoluteSPYRangePercentUp,
                Consts.Signal1minAbsoluteSPYRangeDown,
                Consts.Signal1minAbsoluteSPYRangePercentDown,
                Consts.Signal_PrePostChangeFromPreClose_Up,
                Consts.Signal_PrePostChangeFromPreClose_Down,
                Consts.SignalGapHighUpPercent,
                Consts.SignalGapHighDownPercent,
                Consts.SignalGapDownLowPercent,
                Consts.SignalGapUpLowPercent,
                Consts.Signal_Icon_Has_News,
				231,
				144,
				990,
				991,
				995,
				996,
				632,
				633,
				648,
				649,
				650,
				651
			});
		}
		 


		/// <summary>
		/// Setup shared by both constructors. The local-filter code list is built only while
		/// Consts.LocalFilters is empty. In SignalRequest mode this also opens the server
		/// connection and sets CouldNotConnect when ConnectUsers returns false.
		/// </summary>
		private void SetUp()
		{
			MadData madData = new MadData();
			// Icon folder under the run directory, recomputed by each SetUp.
			_iconDir = Path.Combine(Zenronex.Data.UserInfo.RunDirectory, "Settings\\Icons\\");
			#region Add Local Filter List
			if (Consts.LocalFilters.Count == 0)
			{
				LoadLocalFilters();
			}
			#endregion

			switch (_action)
			{
				case SignalAction.SignalRequest:
					if (!ConnectUsers())
					{
						CouldNotConnect = true;
					}

					break;
				case SignalAction.Timer:
				case SignalAction.Web:
				case SignalAction.Lights:
					break;
			}
		}

		/// <summary>
		/// Asks each server client to log the user out; does nothing before any connection exists.
		/// </summary>
		public void LogoutClient()
		{
			if (SignalServers != null)
			{
				foreach (SignalServerClient s in SignalServers)
				{
					s.LogoutUser();
				}
			}
		}

		/// <summary>
		/// Set only by SetUp, when ConnectUsers returns false. An exception while connecting is
		/// swallowed in ConnectUsers and does not set it.
		/// </summary>
		public bool CouldNotConnect;

		/// <summary>
		/// Runs the base Kill, then empties the static server list shared by every instance. This
		/// method is not declared override, so it runs only when called through a SignalTask
		/// reference.
		/// </summary>
		public void Kill()
		{
			base.Kill();
			if (SignalServers != null)
			{
				SignalServers.Clear();
			}
		}

		#region ConnectUsers
		/// <summary>
		/// Parses _configString into the static filter maps, creates one SignalServerClient, and
		/// wires that client's events to this instance. Returns false only when the new client
		/// reports CouldNotConnect. Exceptions in either stage are swallowed, and the method then
		/// returns true.
		/// </summary>
		private bool ConnectUsers()
		{
			// The maps are replaced rather than cleared, so RecurringTask reads the earlier
			// instances until these assignments happen.
			_allLocalFilters = new Dictionary<int, Dictionary<int, LocalFilter>>();
			_allFilterCount = new Dictionary<int, int>();
			Dictionary<int, Dictionary<int, string>> _allFilterString = new Dictionary<int, Dictionary<int, string>>();
			string _errorlog = string.Empty;

			try
			{
				strFilter = _configString;
				// Entries are "form:code=value" separated by '&'. "&3:20=1.5&3:21=5" gives form 3
				// the filters 20 → 1.5 and 21 → 5, provided both codes are in Consts.LocalFilters.
				string[] structFilter = strFilter.Split(new char[] { '&' }, StringSplitOptions.RemoveEmptyEntries);
				for (int i = 0; i < structFilter.Length; i++)
				{
					string equalPart = "";
					int IntKey = 0;
					// An entry without ':' leaves equalPart empty, so the Split below yields one
					// part and the entry is skipped. A non-numeric form ID throws into the catch,
					// which clears all local filters.
					if (structFilter[i].IndexOf(':') >= 0)
					{
						equalPart = structFilter[i].Substring(structFilter[i].IndexOf(':') + 1);
						IntKey = Convert.ToInt32(structFilter[i].Substring(0, structFilter[i].IndexOf(':')));
					}
					// Only the text between the first and second '=' becomes the value, and a
					// non-numeric code parses as 0.
					string[] keyValue = equalPart.Split('=');
					if (keyValue.Length > 1)
					{
						int key = 0;
						int.TryParse(keyValue[0], out key);
						if (!_allFilterString.ContainsKey(IntKey))
						{
							_allFilterString.Add(IntKey, new Dictionary<int, string>());
						}

						// _allFilterString keeps the first value of a repeated code.
						if (!_allFilterString[IntKey].ContainsKey(key))
						{
							_allFilterString[IntKey].Add(key, keyValue[1]);
						}

						// This Add has no duplicate check. A code repeated within one form throws,
						// and the catch then discards every form's local filters. Values that do
						// not parse become threshold 0.
						if (Consts.LocalFilters.Contains(key))
						{
							double nV = 0;
							double.TryParse(keyValue[1].ToString(), out nV);

							if (!_allLocalFilters.ContainsKey(IntKey))
							{
								_allLocalFilters.Add(IntKey, new Dictionary<int, LocalFilter>());
								_allFilterCount.Add(IntKey, 0);
							}
							_allLocalFilters[IntKey].Add(key, new LocalFilter(key, nV));
							_allFilterCount[IntKey] = _allFilterCount[IntKey] + 1;
						}
					}

				}
				LoadOther();
				bool needChanged = false;
				// Filters 144 and 231 are removed from the outgoing config for forms that also
				// list 342/343 or 340/341. Only _allFilterString is edited, so the LocalFilter
				// entries already built keep 144 and 231 for FormNeedTheSignal.
				foreach (var entry in _allFilterString)
				{
					if (entry.Value.ContainsKey(144))
					{
						if (entry.Value.ContainsKey(342) || entry.Value.ContainsKey(343))
						{
							entry.Value.Remove(144);
							needChanged = true;
						}
					}
					if (entry.Value.ContainsKey(231))
					{
						if (entry.Value.ContainsKey(340) || entry.Value.ContainsKey(341))
						{
							entry.Value.Remove(231);
							needChanged = true;
						}
					}
				}
				// The rebuilt string uses the same "&form:code=value" layout. It holds only
				// entries that had both ':' and '=', with the first value of any repeated code.
				if (needChanged)
				{
					string newStrFilter = "";
					foreach (var entry in _allFilterString)
					{
						foreach (var kv in entry.Value)
						{
							newStrFilter += string.Format("&{0}:{1}={2}", entry.Key, kv.Key, kv.Value);
						}
					}
					_configString = newStrFilter;
				}
			}
			catch (Exception er)
			{
				string s = er.Message.ToString();
				// With the count map emptied, every form is unfiltered in RecurringTask.
				_allLocalFilters = new Dictionary<int, Dictionary<int, LocalFilter>>();
				_allFilterCount = new Dictionary<int, int>();
			}

			try
			{
				// '^' characters are removed before the config reaches the server.
				this._configString = _configString.Replace("^", "");
				//把CLIENT链接地址放到列表中	
				SignalServers = new ArrayList();
				// A new list replaces any earlier connections. A client that reports
				// CouldNotConnect is not added, and the list stays empty.
				SignalServerClient TemSignalServerClient = new SignalServerClient(_clientID.ToString(), _configString, _signalServerIP, _signalServerPort, _channels);
				if (TemSignalServerClient.CouldNotConnect)
				{
					return false;
				}
				SignalServers.Add(TemSignalServerClient);
            }
            catch (Exception)
            {
            }
            #region Event Handler
            // Handlers are attached to each listed client so that its records reach signalQueue
            // through OnStringArrRecieved.
            if (SignalServers != null)
            {
                foreach (SignalServerClient s in SignalServers)
                {
                    s.OnStringArrRecieved += new OnStringArrHandler(OnStringArrRecieved);
                    s.OnConnectRecieved += new OnConnectHandler(OnConnectRecieved);
                    s.OnLoginReceived += new OnLoginReceivedHandler(OnLoginReceived);
                }
            }
            #endregion

            return true;
		}
		#endregion

		/// <summary>
		/// Sends a keep-alive on each server client; does nothing when none exist.
		/// </summary>
		public void SendKeepAlive()
		{
			if ((SignalServers != null) && (SignalServers.Count > 0))
			{
				//foreach 循环 发送到 服务器集
				// A copy: the keep-alive thread runs while a connect on another thread adds to the list.
				foreach (SignalServerClient s in SignalServers.ToArray())
				{
					s.SendKeepAlive();
				}
			}

		}
		/// <summary>
		/// Uploads the symbol lists to each server client. An exception is logged, and any clients
		/// after the failing one in the list are skipped.
		/// </summary>
		public void SendSymbolLists(SymbolLists symbolLists)
		{
			try
			{
				if ((SignalServers != null) && (SignalServers.Count > 0))
				{
					foreach (SignalServerClient s in SignalServers)
					{
						s.UploadSymbols(symbolLists);
					}
				}
			}
			catch (Exception er)
			{
				Loggers.ExceptionLogger.WriteLogWithTime(er.Message + " -- " + er.StackTrace + " -- " + er.Source);
			}
		}
		/// <summary>
		/// Replaces the filter config at run time. Parsing matches ConnectUsers with two
		/// differences: entries with nothing after ':' are skipped, and an entry without '=' throws
		/// when keyValue[1] is read, which the catch turns into no local filters. The config then
		/// goes to every existing client. If there is none, a new client is created and wired
		/// without checking its CouldNotConnect.
		/// </summary>
		public void SendConfig(string config)
		{
			// StopTimer here and Start at the end, both inherited, bracket the replacement of the
			// shared filter maps.
			StopTimer();
			_configString = config;
			Dictionary<int, Dictionary<int, string>> _allFilterString = new Dictionary<int, Dictionary<int, string>>();
			_allLocalFilters = new Dictionary<int, Dictionary<int, LocalFilter>>();
			_allFilterCount = new Dictionary<int, int>();
			string _errorlog = string.Empty;
		try
			{
				strFilter = _configString;
				string[] structFilter = strFilter.Split(new char[] { '&' }, StringSplitOptions.RemoveEmptyEntries);
				for (int i = 0; i < structFilter.Length; i++)
				{
					string equalPart = "";
					int IntKey = 0;
					if (structFilter[i].IndexOf(':') >= 0)
					{
						equalPart = structFilter[i].Substring(structFilter[i].IndexOf(':') + 1);
						IntKey = Convert.ToInt32(structFilter[i].Substring(0, structFilter[i].IndexOf(':')));
					}
					// Skips entries with no text after ':' and entries with no ':' at all, since
					// both leave equalPart empty.
					if (equalPart.Trim().Length == 0)
						continue;
					string[] keyValue = equalPart.Split('=');
					int key = 0;
					int.TryParse(keyValue[0], out key);
					if (!_allFilterString.ContainsKey(IntKey))
					{
						_allFilterString.Add(IntKey, new Dictionary<int, string>());
					}

					if (!_allFilterString[IntKey].ContainsKey(key))
					{
						_allFilterString[IntKey].Add(key, keyValue[1]);
					}
					if (Consts.LocalFilters.Contains(key))
					{
						double nV = 0;
						double.TryParse(keyValue[1].ToString(), out nV);
						if (!_allLocalFilters.ContainsKey(IntKey))
						{
							_allLocalFilters.Add(IntKey, new Dictionary<int, LocalFilter>());
							_allFilterCount.Add(IntKey, 0);
						}
						_allLocalFilters[IntKey].Add(key, new LocalFilter(key, nV));
						_allFilterCount[IntKey] = _allFilterCount[IntKey] + 1;
					}
				}
				LoadOther();
				bool needChanged = false;
				foreach (var entry in _allFilterString)
				{
					if (entry.Value.ContainsKey(144))
					{
						if (entry.Value.ContainsKey(342) || entry.Value.ContainsKey(343))
						{
							entry.Value.Remove(144);
							needChanged = true;
						}
					}
					if (entry.Value.ContainsKey(231))
					{
						if (entry.Value.ContainsKey(340) || entry.Value.ContainsKey(341))
						{
							entry.Value.Remove(231);
							needChanged = true;
						}
					}
				}
				if (needChanged)
				{
					string newStrFilter = "";
					foreach (var entry in _allFilterString)
					{
						foreach (var kv in entry.Value)
						{
							newStrFilter += string.Format("&{0}:{1}={2}", entry.Key, kv.Key, kv.Value);
						}
					}
					_configString = newStrFilter;
				}
			}
			catch (Exception er)
			{
				string s1 = er.Message.ToString();
				_allLocalFilters = new Dictionary<int, Dictionary<int, LocalFilter>>();
				_allFilterCount = new Dictionary<int, int>();

			}
			try
			{
				this._configString = _configString.Replace("^", "");
			}
			catch (System.Exception)
			{
			}
			if ((SignalServers != null) && (SignalServers.Count > 0))
			{
				foreach (SignalServerClient s in SignalServers)
				{
					s.SendConfig(_configString);
				}
			}
			else
			{
				SignalServers = new ArrayList();
				SignalServerClient TemSignalServerClient = new SignalServerClient(_clientID.ToString(), _configString, _signalServerIP, _signalServerPort, _channels);
				SignalServers.Add(TemSignalServerClient);
				TemSignalServerClient.OnStringArrRecieved += new OnStringArrHandler(OnStringArrRecieved);
				TemSignalServerClient.OnConnectRecieved += new OnConnectHandler(OnConnectRecieved);
				TemSignalServerClient.OnLoginReceived += new OnLoginReceivedHandler(OnLoginReceived);
			}
			Start();

		}
		/// <summary>
		/// Writes the current time zone's name, daylight-saving state, UTC time, UTC offset and
		/// this year's daylight-saving start, end and delta to the console, then waits on
		/// Console.Read for a character from standard input. It changes no field.
		/// </summary>
		private void LoadOther()
		{
			TimeZone tz = TimeZone.CurrentTimeZone;
			Console.WriteLine("{0,-30}{1}", "TimeZone Name:", tz.StandardName);

			Console.WriteLine("{0,-30}{1}", "Daylight saving time?", tz.IsDaylightSavingTime(DateTime.Now));

			DateTime utcTime = tz.ToUniversalTime(DateTime.Now);
			Console.WriteLine("{0,-30}{1:MM-dd-yyyy HH:mm}", "Coordinated Universal Time:", utcTime);

			TimeSpan tzOffset = tz.GetUtcOffset(DateTime.Now);
			Console.WriteLine("{0,-30}{1}", "UTC offset:", tzOffset);

			DaylightTime daylight = tz.GetDaylightChanges(DateTime.Now.Year);
			Console.WriteLine("Start: {0:MM-dd-yyyy HH:mm} ", daylight.Start);
			Console.WriteLine("End: {0:MM-dd-yyyy HH:mm} ", daylight.End);
			Console.WriteLine("delta: {0}", daylight.Delta);

			Console.Read();
		}

		#region OnConnectRecieved

		/// <summary>
		/// Stores the string from a server client's connect event in the static _curUID. A null
		/// argument throws at ToString.
		/// </summary>
		private void OnConnectRecieved(string e)
		{
			_curUID = e.ToString();
		}
		#endregion
		#region  OnStringArrRecieved


		/// <summary>
		/// Handler for each server client's record event. It takes the same lock that RecurringTask
		/// holds while dequeuing, so an enqueue and a dequeue cannot overlap.
		/// </summary>
		private void OnStringArrRecieved(StringArrEventArgs e)
		{
			lock (((ICollection)signalQueue).SyncRoot)
			{
				signalQueue.Enqueue(e.stringArray);
			}
		}

		private void CreateSignalDataTable()
		{
			m_dataTable = new DataTable("Table1");
			DataColumn dataColumnIcon = new DataColumn("Icon");
			DataColumn dataColumnDirection = new DataColumn("Dir");
			DataColumn dataColumnTradeTime = new DataColumn("TradeTime");
			DataColumn dataColumnSymbol = new DataColumn("Symbol");
			DataColumn dataColumnCount = new DataColumn("Count");
			DataColumn dataColumnAdv = new DataColumn("ADV");
			DataColumn dataColumnRange = new DataColumn("Range");
			DataColumn dataColumnDescription = new DataColumn("Description");
			DataColumn dataColumnValues = new DataColumn("Value");
			DataColumn dataColumnRtvm = new DataColumn("RTVM");
			DataColumn dataColumnSignalSeconds = new DataColumn("SignalSeconds");
			DataColumn dataColumnLastNewsSeconds = new DataColumn("LastNews");
			DataColumn dataColumnLastPrice = new DataColumn("LastPrice");
			DataColumn dataColumnNetChange = new DataColumn("NetChange");

			//add columns by how they appear in dataGridView - many will stay hidden
			m_dataTable.Columns.Add("Icon", typeof(System.Drawing.Bitmap));
			m_dataTable.Columns.Add(dataColumnDirection);
			m_dataTable.Columns.Add(dataColumnTradeTime);
			m_dataTable.Columns.Add(dataColumnSymbol);
			m_dataTable.Columns.Add(dataColumnCount);
			m_dataTable.Columns.Add(dataColumnAdv);
			m_dataTable.Columns.Add(dataColumnRange);
			m_dataTable.Columns.Add(dataColumnDescription);
			m_dataTable.Columns.Add(dataColumnValues);
			m_dataTable.Columns.Add(dataColumnRtvm);
			m_dataTable.Columns.Add(dataColumnSignalSeconds);
			m_dataTable.Columns.Add(dataColumnLastNewsSeconds);
			m_dataTable.Columns.Add(dataColumnLastPrice);
			m_dataTable.Columns.Add(dataColumnNetChange);
		}
 
		#endregion
		#endregion
	}
}
