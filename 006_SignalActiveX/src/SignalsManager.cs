/*
 * Keeps one shared manager for every scan window the program opens: each window kind has a
 * dictionary of settings keyed by an integer form ID, and most kinds also have a dictionary of the
 * open grid controls under the same IDs. Signal-scan settings are merged into one config string
 * that a single SignalTask sends to the signal server, and each returned batch is routed by form
 * ID to an open, unpaused grid. Filter windows share one FilterTask in the same way, while news,
 * IOI, MadPicks and MOC imbalance windows each use their own client object. Login, reconnect and
 * disconnect handling share one retry counter and one toggle between the primary and the backup
 * server address. Most setters rewrite a single XML settings file holding every form's layout and
 * config, and ReadSettingsFromConfig parses that file back when LoadAllSavedForms is called.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Threading;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Xml;
using System.Web;
using System.Drawing;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Windows.Forms;
using Zenronex;
using Zenronex.Data;
using NewZenronexDB;
using RabbitMQ.Client;
using RabbitMQ.Client.Events;
using ServiceStack.Redis;


namespace SignalActiveX
{
    /// <summary>
    /// Only reachable through Instance because the constructor is private, so every window shares
    /// these dictionaries and connections. Apart from the Instance lock and the filterSyncRoot lock
    /// around some grid deliveries, no member synchronizes, although the signal and filter batch
    /// handlers and the keep-alive loop read the same fields as the methods called from the
    /// windows.
    /// </summary>
    public class SignalsManager
    {
        //Config delimiter used on the webpage to seperate multiple configs  
        const string webconfigDelimiter = "!!!!";

        /// <summary>
        /// While any handler is attached, OnLoginReceivedEvent passes every connection status to it
        /// and does none of its own handling. LoginUser also reports a second failed connect to it
        /// as NotConnected instead of showing messages or exiting. ClearLoginEvent removes all
        /// handlers and restores the built-in handling.
        /// </summary>
        public event Zenronex.OnLoginReceivedHandler OnLoginReceived;

        /// <summary>
        /// The object is created on the first read while syncRoot is held, so two threads reading
        /// at the same moment still get one instance. That first read runs the constructor, which
        /// loads the settings object and starts logging.
        /// </summary>
        public static SignalsManager Instance
        {
            get
            {
                lock (syncRoot)
                {
                    if (instance == null)
                    {
                        if (instance == null)
                        {
                            instance = new SignalsManager();
                        }
                    }

                    return instance;
                }
            }
        }

        public void Init() 
        {
        }

        [DllImport("user32.dll")]
        public static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);

        [DllImportAttribute("user32.dll")]
        public static extern bool ReleaseCapture();

        /// <summary>
        /// Windows call that reports whether the machine currently has a network connection;
        /// IsConnected discards the connection description it returns.
        /// </summary>
        [DllImport("wininet.dll")]
        private static extern bool InternetGetConnectedState(out int Description, int ReservedValue);

        /// <summary>
        /// The failed-connect paths use this result to choose between asking for fresh server
        /// addresses and telling the user to reconnect before the program exits.
        /// </summary>
        public static bool IsConnected()
        {
            int Desc;
            return InternetGetConnectedState(out Desc, 0);
        }

        /// <summary>
        /// Reads and writes the static _timerInterval, which is passed to each new SignalTask and
        /// FilterTask. The login and connect paths reset any value below 1 or above 5 to 1 before
        /// they create a task, so a value such as the attribute default of 300 would reach no task.
        /// </summary>
        [Browsable(true)]
        [Description("Timer interval in millisecons")]
        [DefaultValue(300)]
        [Category("Configuration")]
        public int XTimerInterval
        {
            get { return _timerInterval; }
            set
            {
                _timerInterval = value;
            }
        }

        /// <summary>
        /// Starts at -1. AddNewSignalsConfig sets it to the ID it has just picked, and
        /// ReadSettingsFromConfig raises it to the highest signal form ID found in the file.
        /// </summary>
        private int NextFormID = -1;
        /// <summary>
        /// Combined signal config for the server, rebuilt from SignalConfigs on every read instead
        /// of being cached, so each read reflects the current forms. The setter only stores a
        /// cleaned value in _fullSignalConfig, which the next read overwrites. An empty result
        /// means no form qualifies, and the free-user connect path treats that as nothing to send.
        /// </summary>
        private string FullSignalConfig
        {
            get
            {
                _fullSignalConfig = "";
                foreach (KeyValuePair<int, GridProperties> kvp in SignalConfigs)
                {
                    // A form is included when its send flag is already set, when the user is not
                    // on the free tier, or when the cobrand allows more than one form. Only a free
                    // user limited to one form is restricted to forms whose flag is already set.
                    if (kvp.Value.SendConfigToServer || !FreeUser || (GetCobrandMaxForms() > 1))
                    {
                        // A read of this property therefore sets the flag on every included form
                        // as a side effect, and _signalTask_Completed later shows signals only for
                        // flagged forms.
                        kvp.Value.SendConfigToServer = true;
                        if (kvp.Value.SignalScan)
                        {
                            // Each "&0:" marker in the stored config is renumbered to this form's
                            // key, so pieces from different forms get different names and survive
                            // the deduplication below. For key 3 the marker becomes "&3:".
                            _fullSignalConfig += kvp.Value.Config.Replace("&0:", "&" + kvp.Key.ToString() + ":");
                        }
                        else
                        {
                            // Forms that are not signal scans all contribute the same shared news
                            // config text, each renumbered to its own key in the same way.
                            _fullSignalConfig += ZSignalActiveX.strConfigNews.Replace("&0:", "&" + kvp.Key.ToString() + ":");
                        }
                    }
                }

                // Merges repeated name=value pieces, so the last value for a name wins when forms
                // or edits repeat a setting.
                _fullSignalConfig = CleanConfigString(_fullSignalConfig);

                return _fullSignalConfig;
            }
            set
            {
                _fullSignalConfig = CleanConfigString(value);
            }
            
        }

        private string _fullSignalConfigWithDelimiter = "";

        /// <summary>
        /// Joins every form's raw Config with the delimiter, including forms not flagged to send,
        /// and neither renumbers nor cleans them. In this class it is read only to build the text
        /// of tracking records. The backing field is rewritten on each read.
        /// </summary>
        private string FullSignalConfigWithDelimiter
        {
            get
            {
                _fullSignalConfigWithDelimiter = "";
                foreach (KeyValuePair<int, GridProperties> kvp in SignalConfigs)
                {
                    _fullSignalConfigWithDelimiter = _fullSignalConfigWithDelimiter + webconfigDelimiter + kvp.Value.Config;
                }
                return _fullSignalConfigWithDelimiter;
            }
            set
            {
                _fullSignalConfigWithDelimiter = value;
            }
        }

        /// <summary>
        /// Remove duplicate config information from a config string
        /// </summary>
        /// <param name="cnfg"></param>
        /// <returns></returns>
        private string CleanConfigString(string cnfg)
        {
            // An empty input is returned unchanged. Otherwise the text is split on '&', and each
            // piece with exactly one '=' is stored by name, so a later value replaces an earlier
            // one. The result is rebuilt with the other pieces first, in their original order,
            // followed by the pairs. For "x&a=1&b=2&a=3" the kept pieces are "x", then a=3 and
            // b=2.
            string retVal = cnfg;

            if (cnfg.Length > 0)
            {
                // Create a Dictionary to put the unique values in
                // Create a List to put anything without an "=" in (this 
                // is just in case any messed up values come into the config)
                var values = new Dictionary<string, string>();
                // Collects pieces that are not a single name=value pair, including the empty piece
                // that a leading '&' produces, so that leading '&' is still there after the join.
                // These pieces are never deduplicated.
                var strangelings = new List<string>();

                char[] equal = { '=' };
                string[] configPieces = cnfg.Split('&');
                foreach (string configString in configPieces)
                {
                    string[] chunks = configString.Split(equal);

                    // A piece with two '=' signs, such as "a=b=c", splits into three chunks and is
                    // kept as it is among the odd pieces instead of being merged.
                    if (chunks.Length == 2)
                    {
                        // Add any value that has the format <Name>=<Value> to the dictionary
                        // There will never be more than one value per name since it's a dictionary
                        values[chunks[0]] = chunks[1];
                    }
                    else
                    {
                        // Add any value that doesn't contain an "=" to the strangelings list
                        strangelings.Add(configString);
                    }
                }

                // Go through all the combined name,value pairs again and add them
                // to the list, but with a "naming=value" format
                foreach (var value in values)
                {
                    // Puts back the single '=' that the split removed, giving name=value again.
                    strangelings.Add(String.Join("=", value.Key, value.Value));
                }

                // Join the list up again and return
                retVal = String.Join("&", strangelings.ToArray());
            }

            return retVal;
        }

        /// <summary>
        /// Holds server addresses and ports, login details and display options. It is read in the
        /// constructor, and each setter below that changes it saves the whole object straight away
        /// through SettingsFrm.
        /// </summary>
        private SignalActiveX.Data.ZenronexConfig ZenronexConfig;
        private static SignalsManager instance;

        /// <summary>
        /// Per-form settings for signal and breaking-news windows. This dictionary, not
        /// ActiveXGrids, decides what goes into FullSignalConfig and what is saved, so a form's
        /// settings can outlive its grid.
        /// </summary>
        private Dictionary<int, GridProperties> SignalConfigs = new Dictionary<int, GridProperties>();

        private string _fullSignalConfig;
        private string _fullWebConfigFromXML;
        /// <summary>
        /// Its ToString value is the folder used for the settings XML files, the log and the
        /// cobrand data.
        /// </summary>
        public CommonApplicationData CommAppData;
        /// <summary>
        /// Chart windows keyed by chart ID; only position, size and chart type are kept for them.
        /// </summary>
        private Dictionary<int, ChartProperties> ChartConfigs = new Dictionary<int, ChartProperties>();
        /// <summary>
        /// Running count of items received from both the signal task and the filter task, counted
        /// before any item is dropped. Nothing in this class resets it after construction.
        /// </summary>
        public int TotalSignals = 0;

        /// <summary>
        /// When false, _signalTask_Completed throws away whole batches. KillConnection and
        /// KillFilterConnection clear it, and the login and connect methods set it again.
        /// </summary>
        private bool ShowAlerts = true;
        /// <summary>
        /// Starts false. Connect2FilterServer, and the free-user branch of Connect2Server, make no
        /// connection until a caller sets it to true.
        /// </summary>
        public bool AllowConnect;
        /// <summary>
        /// Set by LogoutUser and not cleared anywhere in this class. Once it is true the connect
        /// methods return early and most setters stop writing the settings file.
        /// </summary>
        public bool AppClosing = false;

        /// <summary>
        /// Credentials from the last LoginUser call, reused by the free-user connect path and by
        /// every filter task. UserName also names the per-user settings file.
        /// </summary>
        private string UserName = "";
        private string Password = "";

        /// <summary>
        /// Open signal grids keyed by form ID. A received signal is delivered only when its form
        /// has a grid here that is not paused.
        /// </summary>
        private Dictionary<int, ZSignalActiveX> ActiveXGrids;

        /// <summary>
        /// Selects the backup address and port instead of the primary ones for the signal session
        /// and for the validation and custom-request messages. It flips on each retried connect
        /// failure and on each disconnect, so attempts alternate between the two servers.
        /// </summary>
        internal bool UseBackupIP = false;

        private DateTime _lastFlushMemory = DateTime.Now;

        /// <summary>
        /// Starts signaled. StartKeepAliveThread waits on it and resets it, so only one caller at a
        /// time decides whether a new keep-alive thread is needed.
        /// </summary>
        private ManualResetEvent KeepAliveEvent = new ManualResetEvent(true);

        /// <summary>
        /// The same FormChannels object is handed to every SignalTask and FilterTask created here.
        /// </summary>
        public FormChannels Channels { get { return _channels; } }

        /// <summary>
        /// The single signal-server session. Each login and each free-user connect replaces it, and
        /// it is null after logout, after ClearConfigs, or when no config qualifies.
        /// </summary>
        private Zenronex.SignalTask _signalTask;
        /// <summary>
        /// Most recent keep-alive thread; while it is alive StartKeepAliveThread starts no other.
        /// </summary>
        private Thread _keepAliveThread;

        private readonly FormChannels _channels;
        /// <summary>
        /// Counter behind GetNextThreadName, shared by every thread-name prefix.
        /// </summary>
        private int threadID;
        /// <summary>
        /// Shared attempt counter. LoginUser resets it when a failed attempt finds it at 2 or more,
        /// and Connect2Server does so at 4 or more. Connect2FilterServer only raises it, so filter
        /// connects also bring the signal paths closer to their limits.
        /// </summary>
        private int iTimesTriedConnect = 0;
        /// <summary>
        /// True while the Disconnect case of OnLoginReceivedEvent is reconnecting, so a further
        /// Disconnect status during that time is ignored.
        /// </summary>
        private bool Reconnecting = false;
        private bool bStartingThread = false;

        /// <summary>
        /// Main filter grids keyed by form ID. A filter item is shown, cleared or frozen only when
        /// its form has a grid here.
        /// </summary>
        private Dictionary<int, ZFilterActiveX> FilterGrids = new Dictionary<int, ZFilterActiveX>();
        /// <summary>
        /// Second grid of a gainers/losers pair, stored under the same form ID as its main grid. It
        /// receives the rows whose net change is not above zero and has no config entry of its own.
        /// </summary>
        private Dictionary<int, ZFilterActiveX> GainersLosersGrids = new Dictionary<int, ZFilterActiveX>();
        /// <summary>
        /// One FilterTask shared by all filter forms. Once it is connected, other forms send their
        /// settings over it instead of opening new connections.
        /// </summary>
        private Zenronex.FilterTask _filterTask;

        /// <summary>
        /// Per-form settings for list-scan and gainers/losers windows, saved in the FilterConfig
        /// section of the settings file.
        /// </summary>
        private Dictionary<int, GridProperties> FilterConfigs = new Dictionary<int, GridProperties>();
        private int NextFilterFormID = -1;

        /// <summary>
        /// Starts signaled. _filterTask_Completed waits on it and resets it, so filter batches are
        /// handled one at a time, and sets it again when it is done. The filter connect and
        /// grid-removal methods also set it.
        /// </summary>
        private ManualResetEvent ResetEvent = new ManualResetEvent(true);

        /// <summary>
        /// Console-only text of form:symbol pairs collected while a filter batch is handled. It is
        /// printed and emptied at each clear item and at the end of the batch.
        /// </summary>
        private string symbols = "";

        // For NewsScanTab
        private Zenronex.NewsServerClient _newsClient;
        /// <summary>
        /// Streaming and query news grids are kept apart, but AddNewsGrid gives only streaming
        /// grids an entry in NewsConfigs.
        /// </summary>
        private Dictionary<int, ZNewsActiveX> StreamingNewsGrids = new Dictionary<int, ZNewsActiveX>();
        private Dictionary<int, ZNewsActiveX> QueryNewsGrids = new Dictionary<int, ZNewsActiveX>();
        /// <summary>
        /// News window settings keyed by form ID, saved in the NewsConfig section.
        /// </summary>
        private Dictionary<int, SignalActiveX.Data.NewsData> NewsConfigs = new Dictionary<int, SignalActiveX.Data.NewsData>();
        private int NextNewsFormID = -1;
        private int NextChartFormID = -1;

        /// <summary>
        /// Receives every string array the news client delivers; messages are dropped while it is
        /// null.
        /// </summary>
        public System.Action<StringArrEventArgs> OnNewsInfo;

        /// <summary>
        /// Created by ConnectIOI; each message it delivers is passed to every open IOI grid.
        /// </summary>
        private SignalActiveX.Data.IOISockets _ioiSockets;
        /// <summary>
        /// IOI windows keyed by form ID. The columns of the imbalance view are also kept in
        /// IOIConfigs.
        /// </summary>
        private Dictionary<int, ZIOIGrid> IOIGrids = new Dictionary<int, ZIOIGrid>();
        private Dictionary<int, SignalActiveX.Data.IOIData> IOIConfigs = new Dictionary<int, SignalActiveX.Data.IOIData>();
        private int NextIOIFormID = -1;

        /// <summary>
        /// Created by ConnectMadPicks and exposed through MadPicksSocket. It is disconnected when
        /// the last MadPicks grid closes or when the configs are cleared.
        /// </summary>
        private SignalActiveX.Data.MadPicksSockets _madpicksSockets;
        private Dictionary<int, ZMadPicksGrid> MadPicksGrids = new Dictionary<int, ZMadPicksGrid>();
        private Dictionary<int, SignalActiveX.Data.MadPicksData> MadPicksConfigs = new Dictionary<int, SignalActiveX.Data.MadPicksData>();
        private int NextMadPicksFormID = -1;

        /// <summary>
        /// Created by ConnectMOCImbalance and exposed through MOCImbalanceSocket. It is
        /// disconnected when the last MOC imbalance grid closes or when the configs are cleared.
        /// </summary>
        private SignalActiveX.Data.MOCImbalanceSockets _mocimbalanceSockets;
        private Dictionary<int, ZMOCImbalanceGrid> MOCImbalanceGrids = new Dictionary<int, ZMOCImbalanceGrid>();
        private Dictionary<int, SignalActiveX.Data.MOCImbalanceData> MOCImbalanceConfigs = new Dictionary<int, SignalActiveX.Data.MOCImbalanceData>();
        private int NextMOCImbalanceFormID = -1;
 
        /// <summary>
        /// Runs on the first read of Instance. It loads the saved settings object and the news
        /// constants, starts the log in the application data folder, and creates the channel object
        /// that every task shares, so that first read does disk work.
        /// </summary>
        private SignalsManager()
        {
            CommAppData = new CommonApplicationData("Zenronex LLC", "Zenronex", true);
            // Replaces the static starting value of 1000, which the range check in the connect
            // paths would otherwise turn into 1 anyway.
            XTimerInterval = 1;
            SignalConfigs = new Dictionary<int, GridProperties>();
            ActiveXGrids = new Dictionary<int, ZSignalActiveX>();
            // Needs CommAppData to exist, because its folder is where the settings are read from;
            // the log set up below depends on it in the same way.
            ZenronexConfig = SettingsFrm.ReadSettingsFromConfig(CommAppData.ToString());
            SignalActiveX.Data.NewsConstants.LoadNewsConstants();
            TotalSignals = 0;
            Zenronex.Loggers.InitLog(CommAppData.ToString());
            _channels = new FormChannels();
        }

        public string GetUserName()
        {
            return ZenronexConfig.ZenronexUserName;
        }

        public string GetPassword()
        {
            return ZenronexConfig.ZenronexPW;
        }

        public int GetZenronexCustID()
        {
            return ZenronexConfig.ZenronexCustID;
        }

        /// <summary>
        /// Saves the entire settings object, not only the customer ID.
        /// </summary>
        public void SetZenronexCustID(int custID)
        {
            ZenronexConfig.ZenronexCustID = custID;
            SettingsFrm.SaveConfigToXML(Instance.ZenronexConfig);
        }

        /// <summary>
        /// The password is kept in the settings object and is written out with the rest of the
        /// settings on every save.
        /// </summary>
        public void SetCofigUserNameAndPassword(string user, string pw)
        {
            ZenronexConfig.ZenronexUserName = user;
            ZenronexConfig.ZenronexPW = pw;
            SettingsFrm.SaveConfigToXML(ZenronexConfig);
        }

        public bool GetConfigShowVideo()
        {
            return ZenronexConfig.ShowVideoOnStartup;
        }

        public void SetConfigShowVideo(bool bShowVideo)
        {
            ZenronexConfig.ShowVideoOnStartup = bShowVideo;
            SettingsFrm.SaveConfigToXML(ZenronexConfig);
        }

        public void SetConfigShowSignalScan(bool bShowSignalScan)
        {
            ZenronexConfig.ShowSignalScan = bShowSignalScan;
            SettingsFrm.SaveConfigToXML(ZenronexConfig);
        }

        public bool GetConfigShowSignalScan()
        {
            return ZenronexConfig.ShowSignalScan;
        }

        public bool GetShowChart()
        {
            return ZenronexConfig.DblClickShowChartWindow;
        }

        public bool GetShowFirstChart()
        {
            return ZenronexConfig.DblClickShowChartWindowFirst;
        }

        public bool GetShowNews()
        {
            return ZenronexConfig.DblClickShowNewsQuery;
        }

        public bool GetAddToQuoteboard()
        {
            return ZenronexConfig.DblClickAddToQuoteboard;
        }

        public bool GetDetailedQuote()
        {
            return ZenronexConfig.DblClickDetailedQuote;
        }

        public bool GetTimeAndSales()
        {
            return ZenronexConfig.DblClickTimeAndSales;
        }

        public bool GetLightSpeed()
        {
            return ZenronexConfig.DblClickLightSpeed;
        }

        public int GetSterling()
        {
            return ZenronexConfig.DblClickSterling;
        }

        public int GetCobrandID()
        {
            return ZenronexConfig.CoBrandID;
        }

        /// <summary>
        /// Comes from the shared user object rather than the settings file; UploadSymbolLists sends
        /// these lists to the signal server.
        /// </summary>
        public SymbolLists GetSymbolLists()
        {
            return ZenronexUser.Instance.SymbolLists;
        }

        /// <summary>
        /// Saves the new ID, then reloads the static cobrand data for it. GetCobrandLogoURL reads
        /// that data, and so does GetCobrandMaxForms for users who are not free-full.
        /// </summary>
        public void SetCobrandID(int id)
        {
            ZenronexConfig.CoBrandID = id;
            SettingsFrm.SaveConfigToXML(ZenronexConfig);
            SignalActiveX.Data.CobrandData.LoadCobrandData(id, CommAppData.ToString());
        }

        /// <summary>
        /// Writes only the settings object; window layouts and scan configs are written by
        /// SaveAllForms.
        /// </summary>
        public void SaveAllConfig()
        {
            SettingsFrm.SaveConfigToXML(ZenronexConfig);
        }

        /// <summary>
        /// Reloads the static cobrand data for the ID already stored in the settings.
        /// </summary>
        public void LoadCobrandData()
        {
            SignalActiveX.Data.CobrandData.LoadCobrandData(GetCobrandID(), CommAppData.ToString());
        }

        public string GetCobrandLogoURL()
        {
            return SignalActiveX.Data.CobrandData.LogoLink;
        }
        /// <summary>
        /// Free-full users are never limited and get Int32.MaxValue, which passes the
        /// more-than-one-form tests in FullSignalConfig and KillConnection. Everyone else gets the
        /// cobrand limit.
        /// </summary>
        public int GetCobrandMaxForms()
        {
            if (ZenronexUser.Instance.FreeFullUser)
            {
                return Int32.MaxValue;
            }
            return SignalActiveX.Data.CobrandData.MaxFormsAllowed;
        }

        /// <summary>
        /// Each call saves the whole settings object. SaveConfigToXML calls this once per signal
        /// and filter form for free users, so that settings file is written once per form.
        /// </summary>
        public void AddFreeOpenForm(string formType, int formID)
        {
            ZenronexConfig.SetFormOpen(formType, formID);
            SettingsFrm.SaveConfigToXML(ZenronexConfig);
        }

        public void RemoveFreeOpenForm(string formType, int formID)
        {
            ZenronexConfig.RemoveOpenForm(formType, formID);
            SettingsFrm.SaveConfigToXML(ZenronexConfig);
        }

        public bool IsFreeFormOpen(string formType, int formID)
        {
            return ZenronexConfig.IsFormOpen(formType, formID);
        }

        public int GetFreeFormOpenCount()
        {
            return ZenronexConfig.GetFreeFormOpenCount();
        }

        /// <summary>
        /// Picks the lowest ID from 0 upward that SignalConfigs does not hold, so IDs freed by
        /// closed forms are reused: with 0, 1 and 3 taken it returns 2. The new entry stays in
        /// memory only until the next save.
        /// </summary>
        public int AddNewSignalsConfig()
        {
            bool bFound = false;
            int newNum = 0;
            while (!bFound)
            {
                if (SignalConfigs.ContainsKey(newNum))
                {
                    newNum++;
                }
                else
                {
                    NextFormID = newNum;
                    bFound = true;
                }
            }

            GridProperties gp = new GridProperties(NextFormID, false);
            SignalConfigs.Add(NextFormID, gp);

            return NextFormID;
        }

        /// <summary>
        /// Returns the first key in enumeration order, which is not guaranteed to be the lowest.
        /// With no signal configs it creates one, which gets ID 0.
        /// </summary>
        public int GetFirstSignalConfig()
        {
            foreach (KeyValuePair<int, GridProperties> kvp in SignalConfigs)
            {
                return kvp.Key;
            }

            return AddNewSignalsConfig(); // Nothing found return new Config Valure
        }

        /// <summary>
        /// Works like GetFirstSignalConfig for filter forms. An empty FilterConfigs yields a new
        /// entry with ID 0, created through AddNewFilterConfig(false).
        /// </summary>
        public int GetFirstFilterConfig()
        {
            foreach (KeyValuePair<int, GridProperties> kvp in FilterConfigs)
            {
                return kvp.Key;
            }

            return AddNewFilterConfig(false); // Nothing found return new Config Valure
        }

        /// <summary>
        /// Registers the grid under its form ID, replacing any grid already there, and creates
        /// settings for the form when none exist. The stored config and web config are then copied
        /// into the grid, so an existing saved entry wins over whatever the grid held.
        /// </summary>
        public void AddGrid(ZSignalActiveX activeX)
        {
            if (!ActiveXGrids.ContainsKey(activeX.FormID))
            {
                ActiveXGrids.Add(activeX.FormID, activeX);
            }
            else
            {
                ActiveXGrids[activeX.FormID] = activeX;
            }

            if (!SignalConfigs.ContainsKey(activeX.FormID))
            {
                // A new entry takes its scan type from the grid's own display flags.
                SignalConfigs.Add(activeX.FormID, new GridProperties(activeX.FormID, activeX.XSignalScanDisplay, activeX.BrazilScanDisplay));
            }

            activeX.strConfigSignal = SignalConfigs[activeX.FormID].Config;
            activeX.strConfigForWebPage = SignalConfigs[activeX.FormID].WebConfig;
        }

        /// <summary>
        /// Keeps the settings and grid of one form and drops all others. If either dictionary lacks
        /// that ID, the indexer throws KeyNotFoundException before anything is cleared. Nothing is
        /// saved or reconnected here.
        /// </summary>
        public void RemoveAllFormsExceptOne(int formIDtoKeep)
        {
            Dictionary<int, ZSignalActiveX> tmpGridHolder = new Dictionary<int, ZSignalActiveX>();
            tmpGridHolder.Add(formIDtoKeep, ActiveXGrids[formIDtoKeep]);

            Dictionary<int, GridProperties> tmpConfigHolder = new Dictionary<int, GridProperties>();
            tmpConfigHolder.Add(formIDtoKeep, SignalConfigs[formIDtoKeep]);

            // The old dictionaries are emptied and then replaced by new ones, so any other
            // reference to the old ones sees them empty.
            ActiveXGrids.Clear();
            SignalConfigs.Clear();

            ActiveXGrids = tmpGridHolder;
            SignalConfigs = tmpConfigHolder;
        }

        /// <summary>
        /// For a paid user, the form's settings are removed along with its grid. A free user keeps
        /// the last remaining settings entry and only stops its scan, so that single form's setup
        /// stays in the file. Unless the program is closing, all forms are saved, and then the
        /// session is refreshed while grids remain or dropped when none do.
        /// </summary>
        public void RemoveGrid(int formID)
        {
            if (ActiveXGrids.ContainsKey(formID))
            {
                ActiveXGrids.Remove(formID);
            }
            if (!FreeUser)
            {
                if (SignalConfigs.ContainsKey(formID))
                {
                    SignalConfigs.Remove(formID);
                }
            }
            else
            {
                if (SignalConfigs.ContainsKey(formID) && SignalConfigs.Count > 1)
                {
                    SignalConfigs.Remove(formID);
                }
                else if (SignalConfigs.ContainsKey(formID))
                {
                    StopSignalScan(formID);
                }
            }

            if (AppClosing == false)
            {
                SaveAllForms("");

                if (ActiveXGrids.Count > 0)
                {
                    // Resends FullSignalConfig, which no longer contains a form whose settings
                    // were removed above.
                    Connect2Server();
                }
                else
                {
                    // Logs out only free users limited to one form; for everyone else the session
                    // stays up.
                    KillConnection();
                }
            }
        }

        /// <summary>
        /// Applies only to free users limited to at most one form. For them it turns ShowAlerts
        /// off, so batches still arriving are discarded, and logs the session out. The task object
        /// is kept, and the next free-user Connect2Server logs it out again and replaces it.
        /// </summary>
        internal void KillConnection()
        {
            if (FreeUser && GetCobrandMaxForms() <= 1)
            {
                if (_signalTask != null)
                {
                    ShowAlerts = false;
                    _signalTask.LogoutClient();
                }
            }
        }

        /// <summary>
        /// Stores a form's new config and reconnects. An existing entry is updated only when it is
        /// a signal scan, so edits aimed at a breaking-news form are ignored. A new entry's type
        /// follows the open grid's flags. With no matching grid, or a grid with neither flag, a
        /// blank entry is added and the given strings are not kept.
        /// </summary>
        public void setNewConfig(int formID, string config, string webConfig)
        {
            string fullConfigOld = FullSignalConfig;

            if (SignalConfigs.ContainsKey(formID))
            {
                if (SignalConfigs[formID].SignalScan)
                {
                    SignalConfigs[formID].Config = config;
                    SignalConfigs[formID].WebConfig = webConfig;
                }
            }
            else
            {
                if (ActiveXGrids.ContainsKey(formID) && ActiveXGrids[formID].BrazilScanDisplay)
                {
                    SignalConfigs.Add(formID, new GridProperties(formID, config, webConfig, true));
                }
                else if (ActiveXGrids.ContainsKey(formID) && ActiveXGrids[formID].XSignalScanDisplay)
                {
                    SignalConfigs.Add(formID, new GridProperties(formID, config, webConfig, false));
                }
                else
                {
                    SignalConfigs.Add(formID, new GridProperties(formID, false));
                }
            }

            // Writes the default settings file before reconnecting, so the edit is kept even if
            // the connection then fails.
            SaveConfigToXML(""); // Save the config we just reset

            Connect2Server();
        }

        /// <summary>
        /// Clears the form's send flag and asks the shared filter task to stop that form. When no
        /// filter grids or no filter configs remain, the shared connection is closed and the task
        /// dropped, so the next Connect2FilterServer builds a new one.
        /// </summary>
        public void StopFilterScan(int formID)
        {
            if (FilterConfigs.ContainsKey(formID))
            {
                FilterConfigs[formID].SendConfigToServer = false;

                if (_filterTask != null)
                {
                    _filterTask.StopFilter(formID);
                }
            }
            if (FilterGrids.Count == 0 || FilterConfigs.Count == 0)
            {
                if (_filterTask != null)
                {
                    _filterTask.CloseConnection();
                }

                _filterTask = null;
            }
        }

        /// <summary>
        /// Sets the flag and saves without reconnecting; an unknown form ID throws
        /// KeyNotFoundException.
        /// </summary>
        public void ResetFilterSendConfig(int formID)
        {
            FilterConfigs[formID].SendConfigToServer = true;
            SaveAllForms("");
        }

        /// <summary>
        /// Does nothing for an unknown form. Otherwise it flags the form, saves, and sends its
        /// settings through Connect2FilterServer.
        /// </summary>
        public void RestartFilterScan(int formID)
        {
            if (FilterConfigs.ContainsKey(formID))
            {
                FilterConfigs[formID].SendConfigToServer = true;
                SaveAllForms("");
                Connect2FilterServer(formID);
            }
        }

        /// <summary>
        /// Clears the form's send flag and reconnects. The flag keeps the form out of
        /// FullSignalConfig only for a free user limited to one form; in every other case the next
        /// read of that property sets the flag back to true.
        /// </summary>
        public void StopSignalScan(int formID)
        {
            // Returns at once during shutdown, so ClearConfigs and closing windows do not trigger
            // reconnects at that point.
            if (AppClosing)
                return;

            if (SignalConfigs.ContainsKey(formID))
            {
                SignalConfigs[formID].SendConfigToServer = false;

                Connect2Server();
            }
        }

        /// <summary>
        /// Sets the flag and saves without reconnecting; throws KeyNotFoundException for an unknown
        /// form.
        /// </summary>
        public void ResetSendConfig(int formID)
        {
            SignalConfigs[formID].SendConfigToServer = true;
            SaveAllForms("");
        }

        /// <summary>
        /// Does nothing for an unknown form. Otherwise it flags the form, saves, and resends the
        /// combined config through Connect2Server.
        /// </summary>
        public void RestartSignalScan(int formID)
        {
            if (SignalConfigs.ContainsKey(formID))
            {
                SignalConfigs[formID].SendConfigToServer = true;
                SaveAllForms("");
                Connect2Server();
            }
        }

        /// <summary>
        /// Replaces any current session with a new SignalTask that logs in with the current
        /// FullSignalConfig. On a first connect failure it switches to the other server and calls
        /// itself once more. When the retry also fails, it reports NotConnected to a listener if
        /// one is attached. Without a listener, it shows a market-closed message outside 7:00 to
        /// 20:00 Eastern, asks for fresh addresses when the machine is online, or exits when it is
        /// offline. On success the login is recorded and the task started.
        /// </summary>
        public void LoginUser(string user, string password, bool freeUser)
        {
            if (AppClosing) return;

            KillKeepAliveThread();

            UserName = user;
            Password = password;
            MadData md = new MadData();

            try
            {
                // Signal descriptions are reloaded on every login, and any failure is swallowed so
                // the login goes on without them.
                md.LoadSignalDescriptions();
            }
            catch
            {
            }

            // _timerInterval is an int, so this turns 0, negative values and anything above 5 into
            // 1, and keeps 1 to 5 as they are.
            if (_timerInterval < 0.4 || _timerInterval > 5)
            {
                _timerInterval = 1;
            }

            // Stored on the shared user object, which FullSignalConfig consults when it builds the
            // login config below.
            FreeUser = freeUser;

            // Any existing session is logged out, and its task stopped, before a new task is
            // created: a task left running would drain the shared signal queue into the shared
            // result list that the new task returns.
            if (_signalTask != null)
            {
                _signalTask.LogoutClient();
                _signalTask.Kill();
            }

            // Counts attempts across the recursive retries below; the count is reset at 2 or more.
            iTimesTriedConnect++;

            // Uses the primary address unless the backup toggle is on; the retry below and the
            // disconnect handler flip that toggle.
            string ip = ZenronexConfig.ZenronexIP;
            string port = ZenronexConfig.ZenronexPort;
            if (UseBackupIP)
            {
                ip = ZenronexConfig.BackupIP;
                port = ZenronexConfig.BackupPort;
            }

            // FullSignalConfig is read here, with its side effect on send flags. CouldNotConnect
            // is checked straight after construction, before Start is called.
            _signalTask = new Zenronex.SignalTask(_timerInterval, 10, 0, Zenronex.SignalAction.Login, new object[] { FullSignalConfig, true }, ip, port, user, password, _channels);
            // Statuses raised by this task go to OnLoginReceivedEvent, which sends the config when
            // it sees Connected.
            _signalTask.OnLoginReceivedHandle += new OnLoginReceivedHandler(OnLoginReceivedEvent);

            if (_signalTask.CouldNotConnect)
            {
                // After we try to connect twice let's stop switching servers
                if (iTimesTriedConnect >= 2)
                {
                    // Reset so the next login attempt again gets one retry on the other server.
                    iTimesTriedConnect = 0;

                    // With a listener attached, no message box is shown and the program keeps
                    // running; the listener decides what happens next.
                    if (OnLoginReceived != null)
                    {
                        ConnectionInfo cnInfo = new ConnectionInfo();
                        cnInfo.connectionStatus = ConnectionStatus.NotConnected;
                        cnInfo.ConnectionMsg = "Please ensure that your Zenronex Server IP and Port are set Properly.";

                        OnLoginReceived(new ConnectionEventArgs(cnInfo));
                    }
                    else
                    {
                        // display a message if the zenronex market is closed
                        DateTime easternTime = TimeZoneInfo.ConvertTimeBySystemTimeZoneId(DateTime.UtcNow, "Eastern Standard Time");
                        // The market window is 7:00 to 20:00 in the Windows Eastern zone, which
                        // follows daylight saving time. At 06:59 or 20:01 Eastern the message is
                        // shown and the method returns before the task is started or ShowAlerts is
                        // set.
                        if (easternTime.TimeOfDay < new TimeSpan(7, 00, 00) ||
                            easternTime.TimeOfDay > new TimeSpan(20, 00, 00))
                        {
                            MessageForm.Show("The U.S. stock market is currently closed. Please log back in between 7am and 8pm EST. Thank You.", SignalActiveX.Data.CobrandData.ProgramName);
                            return;
                        }
                        //else - Validate Internet
                        else if (SignalsManager.IsConnected())
                        {
                            // Online but unreachable: the user is asked to retry, the settings
                            // object is re-initialized, and everything reconnects.
                            GetNewZenronexIPs();
                        }
                        else
                        {
                            // Offline with no listener: the message is shown and the process ends.
                            MessageForm.Show("Your internet seems to be disconnected.  Please reconnect, then try restarting Zenronex.  Thank you.", "Zenronex");
                            Environment.Exit(0);
                            return;
                        }
                    }
                }
                else
                {
                    // On a first failure the task is logged out and dropped, the server toggle
                    // flips, and LoginUser runs again. That call raises the counter again, so with
                    // a counter starting at 0 the second failure is final.
                    _signalTask.LogoutClient();
                    _signalTask = null;
                    UseBackupIP = !UseBackupIP;
                    LoginUser(user, password, freeUser);
                    return;
                }
            }
            else
            {
                // A successful connect is recorded through TrackUser before the task starts.
                NewZenronexDBDAL.TrackUser(NewZenronexID, ZenronexUser.Instance.UserName, NewZenronexDBDAL.ZenronexActions.Login, "");
                // The batch handler is attached before Start, so the first batch already has a
                // handler.
                _signalTask.Completed += _signalTask_Completed;
                _signalTask.Start();
            }

            // Reached after a successful start and after the listener and new-address failure
            // paths. It turns alert display back on after KillConnection may have turned it off.
            ShowAlerts = true;
        } // LoginUser

        /// <summary>
        /// Counts open grids whose XSignalScanDisplay is false; the count is used only to choose
        /// which actions to record.
        /// </summary>
        private int NumOfNewsActionRequests
        {
            get
            {
                int i = 0;
                foreach (KeyValuePair<int, ZSignalActiveX> kvp in ActiveXGrids)
                {
                    if (kvp.Value.XSignalScanDisplay == false)
                        i++;
                }
                return i;
            }        
        }

        /// <summary>
        /// Sends the current FullSignalConfig and the symbol lists over the existing session and
        /// records the request; with no session it sends nothing. In either case it starts a thread
        /// that runs StartKeepAliveThread.
        /// </summary>
        public void SendConfig()
        {
            if (_signalTask != null)
            {
                int newsCount = NumOfNewsActionRequests;
                // With 3 grids of which 1 is news, both a news action and a web-scan action are
                // recorded. With 3 news grids only the news action is recorded, and with no news
                // grid only the web-scan action.
                if (newsCount <= ActiveXGrids.Count && newsCount > 0)
                {
                    NewZenronexDBDAL.TrackUser(NewZenronexID, ZenronexUser.Instance.UserName, NewZenronexDBDAL.ZenronexActions.NewsScanAction, "Total News Requests: " + newsCount + " : " + this.FullSignalConfig + "\r\n" + this.FullSignalConfigWithDelimiter);

                    if (newsCount < ActiveXGrids.Count)
                    {
                        NewZenronexDBDAL.TrackUser(NewZenronexID, ZenronexUser.Instance.UserName, NewZenronexDBDAL.ZenronexActions.WebSignalScanAction, this.FullSignalConfig + "\r\n" + this.FullSignalConfigWithDelimiter);
                    }
                }
                else
                {
                    NewZenronexDBDAL.TrackUser(NewZenronexID, ZenronexUser.Instance.UserName, NewZenronexDBDAL.ZenronexActions.WebSignalScanAction, this.FullSignalConfig + "\r\n" + this.FullSignalConfigWithDelimiter);
                }

                // Each FullSignalConfig read, above and here, rebuilds the string, and each may
                // set send flags again.
                _signalTask.SendConfig(FullSignalConfig);

                UploadSymbolLists();
            }
            // A new starter thread is created on every call. StartKeepAliveThread returns early
            // when a keep-alive loop is already alive, so repeated calls do not stack loops.
            new Thread(StartKeepAliveThread) { Name = GetNextThreadName("KEEPALIVE"), IsBackground = true }.Start();
        }

        /// <summary>
        /// Appends a counter shared by all prefixes: the first call with "KEEPALIVE" gives
        /// "KEEPALIVE1", and a following call with another prefix gets 2.
        /// </summary>
        public string GetNextThreadName(string type)
        {
            threadID++;

            return type + threadID;
        }

        /// <summary>
        /// This property and the next ones read and write the shared user object, so their values
        /// are visible to every other user of that object.
        /// </summary>
        public int NewZenronexID
        {
            get { return ZenronexUser.Instance.NewZenronexID; }
            set { ZenronexUser.Instance.NewZenronexID = value; }
        }

        public bool FreeUser
        {
            get { return ZenronexUser.Instance.FreeUser; }
            set { ZenronexUser.Instance.FreeUser = value; }
        }

        public bool EnableNewsFeature
        {
            get { return ZenronexUser.Instance.UserInfo.EnableNewsFeature; }
        }

        public bool FreeFullUser
        {
            get { return ZenronexUser.Instance.FreeFullUser; }
            set { ZenronexUser.Instance.FreeFullUser = value; }
        }

        /// <summary>
        /// Forces a full garbage collection and waits for pending finalizers, blocking the calling
        /// thread. It runs after every settings save, every settings read and every filter batch.
        /// </summary>
        public void FlushMemory()
        {
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }

        /// <summary>
        /// Sets AppClosing first, which stops all later reconnects from this manager, then logs out
        /// the signal session and stops every filter. News, IOI, MadPicks and MOC imbalance
        /// connections are left as they are.
        /// </summary>
        public void LogoutUser()
        {
            AppClosing = true;
            if (_signalTask != null)
            {
                _signalTask.LogoutClient();
                _signalTask = null;
            }
            if (_filterTask != null)
            {
                _filterTask.StopFilters();
                _filterTask = null;
            }
        }
    
        /// <summary>
        /// Paid and ActiveX users keep one session: they log in when none exists, and otherwise the
        /// config and symbol lists are resent over it. Free users get a new session on each call,
        /// but only while AllowConnect is true and some config qualifies. On a free-user connect
        /// failure, the market-hours check comes first, then up to three retries that alternate
        /// servers, then a network check that either resets the addresses or exits.
        /// </summary>
        public void Connect2Server()
        {
            if (AppClosing)
                return;

            Console.WriteLine("Connect2Server");
            KillKeepAliveThread();

            // Paid and ActiveX users never reach the free-user code below.
            if (!ZenronexUser.Instance.FreeUser || ZenronexUser.Instance.ActiveXUser)
            {
                if (_signalTask == null)
                {
                    LoginUser(UserName, Password, FreeUser);
                }
                else
                {
                    SendConfig();
                    UploadSymbolLists();
                }
                return;
            }

            if (AllowConnect && !AppClosing)
            {
                // Free users get a fresh connection each time; an existing one is logged out and
                // its task stopped first (see LoginUser).
                if (_signalTask != null)
                {
                    _signalTask.LogoutClient();                    
                    _signalTask.Kill();
                }
                else
                {
                    // With no session and no qualifying config there is nothing to drop or start,
                    // so the method returns before doing any work.
                    if (FullSignalConfig == "")
                        return;
                }

                MadData md = new MadData();

                try
                {
                    md.LoadSignalDescriptions();
                }
                catch
                {
                }

                if (_timerInterval < 0.4 || _timerInterval > 5)
                {
                    _timerInterval = 1;
                }

                // Counts toward the limit of four below; LoginUser and Connect2FilterServer raise
                // the same counter.
                iTimesTriedConnect++;

                string ip = ZenronexConfig.ZenronexIP;
                string port = ZenronexConfig.ZenronexPort;
                if (UseBackupIP)
                {
                    ip = ZenronexConfig.BackupIP;
                    port = ZenronexConfig.BackupPort;
                }
                // No connection is made when no scan qualifies to be sent. The session logged out
                // above is dropped, so it is neither logged out again nor kept alive.
                if (FullSignalConfig.Length == 0)
                {
                    _signalTask = null;
                    return;
                }

                // Built like the login in LoginUser, using the credentials stored by the last
                // LoginUser call.
                _signalTask = new Zenronex.SignalTask(_timerInterval, 10, 0, Zenronex.SignalAction.Login, new object[] { FullSignalConfig, true }, ip, port, UserName, Password, _channels);
                _signalTask.OnLoginReceivedHandle += new OnLoginReceivedHandler(OnLoginReceivedEvent);
                _signalTask.Completed += _signalTask_Completed;

                if (_signalTask.CouldNotConnect)
                {
                    // display a message if the zenronex market is closed
                    DateTime easternTime = TimeZoneInfo.ConvertTimeBySystemTimeZoneId(DateTime.UtcNow, "Eastern Standard Time");
                    // The market-hours check comes before the retry count, so outside 7:00 to
                    // 20:00 Eastern a single failure ends the attempt with the message and no
                    // server switch.
                    if (easternTime.TimeOfDay < new TimeSpan(7, 00, 00) ||
                        easternTime.TimeOfDay > new TimeSpan(20, 00, 00))
                    {
                        MessageForm.Show("The U.S. stock market is currently closed. Please log back in between 7am and 8pm EST. Thank You.", SignalActiveX.Data.CobrandData.ProgramName);
                        return;
                    }
                    else if (iTimesTriedConnect >= 4)
                    {
                        iTimesTriedConnect = 0;
                        if (IsConnected())
                        {
                            GetNewZenronexIPs();
                        }
                        else
                        {
                            MessageForm.Show("Your internet seems to be disconnected.  Please reconnect, then try restarting Zenronex.  Thank you.", "Zenronex");
                            Environment.Exit(0);
                            return; // RETURN
                        }
                    }
                    else
                    {
                        // Switches server and tries again through recursion; the recursive call
                        // first logs out and kills this failed task.
                        UseBackupIP = !UseBackupIP;
                        Connect2Server();
                        return;
                    }
                }
                else
                {
                    // Track The count
                    int newsCount = NumOfNewsActionRequests;
                    // Counts in the same way as SendConfig, but the non-news action recorded here
                    // is SignalScan instead of WebSignalScanAction.
                    if (newsCount <= ActiveXGrids.Count && newsCount > 0)
                    {
                        NewZenronexDBDAL.TrackUser(NewZenronexID, ZenronexUser.Instance.UserName, NewZenronexDBDAL.ZenronexActions.NewsScanAction, "Total News Requests: " + newsCount + " : " + this.FullSignalConfig + "\r\n" + this.FullSignalConfigWithDelimiter);

                        if (newsCount < ActiveXGrids.Count)
                        {
                            NewZenronexDBDAL.TrackUser(NewZenronexID, ZenronexUser.Instance.UserName, NewZenronexDBDAL.ZenronexActions.SignalScan, this.FullSignalConfig + "\r\n" + this.FullSignalConfigWithDelimiter);
                        }
                    }
                    else
                    {
                        NewZenronexDBDAL.TrackUser(NewZenronexID, ZenronexUser.Instance.UserName, NewZenronexDBDAL.ZenronexActions.SignalScan, this.FullSignalConfig + "\r\n" + this.FullSignalConfigWithDelimiter);
                    }

                    // Started only after both handlers were attached above.
                    _signalTask.Start();
                    UploadSymbolLists();
                }

                // Written back to the shared user object after every attempt that did not return
                // early.
                FreeUser = true;
            }

            // Also reached when AllowConnect is false, so alert display is turned back on even
            // though nothing connected.
            ShowAlerts = true;

        }//Connect2Server

        /// <summary>
        /// Sends over the current session only; without a session the lists are not sent.
        /// </summary>
        public void UploadSymbolLists()
        {
            if (_signalTask != null)
            {
                _signalTask.SendSymbolLists(GetSymbolLists());
            }
        }

        /// <summary>
        /// Reconnects every list-scan form, skipping gainers/losers forms, whose config contains
        /// either of two fixed codes. Each call goes through Connect2FilterServer, which reuses the
        /// shared filter task while it is connected.
        /// </summary>
        public void SendAllFilterConfigWithSymbolLists()
        {
            foreach (KeyValuePair<int, GridProperties> kvp in FilterConfigs)
            {
                if (!kvp.Value.GainersLosers)
                {
                    if (kvp.Value.Config.Contains("10001") ||
                        kvp.Value.Config.Contains("10091"))
                    {
                        Connect2FilterServer(kvp.Key);
                    }
                }
            }
        }
    
        /// <summary>
        /// Removes every handler, after which OnLoginReceivedEvent handles statuses itself again.
        /// </summary>
        public void ClearLoginEvent()
        {
            OnLoginReceived = null;
        }

        /// <summary>
        /// Handles connection statuses from both the signal task and the filter task.
        /// </summary>
        public void OnLoginReceivedEvent(ConnectionEventArgs e)
        {
            // An attached listener takes every status, so while one is attached a disconnect
            // triggers no reconnect here.
            if (OnLoginReceived != null)
            {
                OnLoginReceived(e);
                return;
            }
            switch (e.connectionInfo.connectionStatus)
            {
                case ConnectionStatus.Connected:
                    // The login succeeded, so the full config, the symbol lists and the keep-alive
                    // start follow through SendConfig.
                    SendConfig();
                    break;

                case ConnectionStatus.MultipleConnection:
                    // If an Active X user closed and we start a new one we may get this message, but we want to reconnect really fast
                    if (ZenronexUser.Instance.ActiveXUser)
                    {
                        Connect2Server();
                    }
                    else
                    {
                        // Other users are warned, the free-user session is dropped where
                        // KillConnection applies, and the application is asked to exit.
                        MessageForm.Show(e.connectionInfo.ConnectionMsg, "Warning");
                        KillKeepAliveThread();
                        KillConnection();
                        Application.Exit();
                    }
                    break;

                case ConnectionStatus.Disconnect: 
                    // Blocks re-entry: a Disconnect raised while this handler is still
                    // reconnecting is ignored.
                    if (!Reconnecting)
                    {
                        Zenronex.Loggers.ExceptionLogger.WriteLogWithTime("User Disconnected -- network error, try to reconnect");
                        Reconnecting = true;
                        // The record names the address that just failed, read before the toggle
                        // flips.
                        NewZenronexDBDAL.TrackUser(NewZenronexID, ZenronexUser.Instance.UserName, NewZenronexDBDAL.ZenronexActions.DisconnectError, String.Format("user disconnected network error: {0}", (UseBackupIP ? ZenronexConfig.BackupIP + ":" + ZenronexConfig.BackupPort : ZenronexConfig.ZenronexIP + ":" + ZenronexConfig.ZenronexPort))); 
                        // The reconnect below goes to the other server.
                        UseBackupIP = !UseBackupIP;

                        // Waits 3 seconds on the calling thread before reconnecting.
                        Thread.Sleep(3000);
                        // Free users reconnect only when some config qualifies; other users log in
                        // again with the credentials held by the shared user object.
                        if (FreeUser)
                        {
                            if (FullSignalConfig.Length > 0)
                            {
                                Connect2Server();
                            }
                        }
                        else
                        {
                            LoginUser(ZenronexUser.Instance.UserName, ZenronexUser.Instance.Password, FreeUser);
                        }
                        Reconnecting = false;
                    }
                    break;
                case ConnectionStatus.LinesUpdates:

                    // Only starts a keep-alive starter thread, which does nothing when a
                    // keep-alive loop is already running.
                    new Thread(StartKeepAliveThread) { Name = GetNextThreadName("KEEPALIVE_LINE1000_"), IsBackground = true }.Start();

                    break;

                // The server's confirmation of a logout needs no message.
                case ConnectionStatus.Logout:
                // Exception statuses are also ignored without a message.
                case ConnectionStatus.Exception:
                    break;

                default:
                    // Any other status shows its message under the cobrand program name.
                    MessageForm.Show(e.connectionInfo.ConnectionMsg, SignalActiveX.Data.CobrandData.ProgramName);
                    break;
            }
        }

        /// <summary>
        /// Handles a batch from the signal task. Items are copied into a local list, and each is
        /// passed to the grid under its FormID only when that form has settings flagged to send and
        /// a grid that exists and is not paused; other items are dropped. Any exception, including
        /// a failed cast of the result, only prints a line.
        /// </summary>
        public void _signalTask_Completed(object sender, Zenronex.AsynSignalTaskCompletedEventArgs e)
        {
            try
            {
                object[] result = (object[])e.Result;

                if (result.Length > 0)
                {
                    ArrayList entityList = new ArrayList();
                    // result[0] must be an ArrayList of SignalEntityEx. Copying it leaves the
                    // task's own list untouched while items are removed below.
                    entityList.AddRange((ArrayList)result[0]);

                    if (ShowAlerts == false)
                    {
                        // With alerts off, the whole batch is discarded and TotalSignals is not
                        // raised.
                        entityList.Clear();
                    }
                    else
                    {
                        int intCount = 0;
                        // Counted before the per-form checks, so dropped items are included.
                        TotalSignals += entityList.Count; // Current Number of signals

                        while (entityList.Count > 0)
                        {
                            intCount++;

                            // Items are taken from the front, so each grid receives its signals in
                            // the order the task produced them.
                            SignalEntityEx svEntity = (SignalEntityEx)entityList[0];
                            entityList.RemoveAt(0);

                            if (SignalConfigs.ContainsKey(svEntity.FormID))
                            {
                                if (SignalConfigs[svEntity.FormID].SendConfigToServer)
                                {
                                    if (ActiveXGrids.ContainsKey(svEntity.FormID) && !ActiveXGrids[svEntity.FormID].Pause)
                                    {
                                        ActiveXGrids[svEntity.FormID].StartSendData(sender, svEntity);
                                    }
                                }
                            }                            
                        }
                    }
                }

            }
            catch (Exception)
            {
                Console.WriteLine("signalTask Error");
            }
            finally
            {
                if (_lastFlushMemory.AddMinutes(1) > DateTime.Now)
                {
                    FlushMemory();
                    _lastFlushMemory = DateTime.Now;
                }
            }
        }

        /// <summary>
        /// Rewrites the whole settings file from every config dictionary: signal, filter, news,
        /// chart, IOI, MadPicks and MOC imbalance windows, each written as a FORM&lt;id&gt; element
        /// inside its own section under AllConfig. The old file is deleted before writing starts,
        /// and any exception is only printed. ReadSettingsFromConfig expects exactly these element
        /// names.
        /// </summary>
        private void SaveConfigToXML(string fileName)
        {
            try
            {
                // An empty name picks the file by user type. Free-full users use
                // UserFSettings.xml, paid and ActiveX users use <UserName>_UserSettings.xml (for
                // example u1_UserSettings.xml), and other free users use UserSettings.xml.
                // ReadSettingsFromConfig applies the same rule.
                if (fileName == "")
                {
                    fileName = System.IO.Path.Combine(CommAppData.ToString(), "UserSettings.xml");
                    if (ZenronexUser.Instance.FreeFullUser)
                    {
                        fileName = System.IO.Path.Combine(CommAppData.ToString(), "UserFSettings.xml");
                    }
                    else if (!FreeUser || ZenronexUser.Instance.ActiveXUser)
                    {
                        fileName = System.IO.Path.Combine(CommAppData.ToString(), UserName + "_UserSettings.xml");
                    }
                }

                if (System.IO.File.Exists(fileName))
                {
                    System.IO.File.Delete(fileName);
                }

                if (FreeUser)
                {
                    // The free users' open-form list is emptied and then rebuilt by
                    // AddFreeOpenForm while the signal and filter forms are written, so it ends up
                    // matching the forms in this file.
                    ZenronexConfig.ClearOpenForms();
                }

                // textWriter
                XmlTextWriter textWriter = new XmlTextWriter(fileName, null);
                // Opens the document
                textWriter.Formatting = Formatting.Indented;
                textWriter.WriteStartDocument();
                textWriter.WriteComment("Storing config to reload into zenronex");
                textWriter.WriteStartElement("AllConfig");
                // First element
                textWriter.WriteStartElement("ZenronexConfig");

                // Each form becomes an element named FORM plus its ID, such as FORM3; the reader
                // removes "FORM" to get 3 back.
                foreach (KeyValuePair<int, GridProperties> kvp in SignalConfigs)
                {
                    if (FreeUser)
                    {
                        AddFreeOpenForm("SIGNALSCAN", kvp.Key);
                    }

                    // Write Form Name
                    textWriter.WriteStartElement("FORM" + kvp.Key.ToString());
                    // Write ConfigString
                    textWriter.WriteStartElement("ConfigString");
                    // WebConfig is stored as ConfigString and Config as SendConfig, and the reader
                    // maps them back the same way.
                    textWriter.WriteString(kvp.Value.WebConfig);
                    textWriter.WriteEndElement();
                    // Write SendConfig
                    textWriter.WriteStartElement("SendConfig");
                    textWriter.WriteString(kvp.Value.Config);
                    textWriter.WriteEndElement();
                    // Write FormSize
                    textWriter.WriteStartElement("FormSize");
                    // Sizes and locations are written as two numbers joined by a comma, such as
                    // "800,600"; the reader splits at the first comma.
                    textWriter.WriteString(kvp.Value.FormSize.Width.ToString() + "," + kvp.Value.FormSize.Height.ToString());
                    textWriter.WriteEndElement();

                    // Write FormLocation
                    textWriter.WriteStartElement("FormLocation");
                    textWriter.WriteString(kvp.Value.FormLocation.X + "," + kvp.Value.FormLocation.Y);
                    textWriter.WriteEndElement();

                    // Write SignalScan
                    textWriter.WriteStartElement("SignalScan");
                    // Booleans are written through ToString as "True" or "False", which
                    // Boolean.Parse accepts when reading.
                    textWriter.WriteString(kvp.Value.SignalScan.ToString());
                    textWriter.WriteEndElement();

                    // Write BrazilScan
                    textWriter.WriteStartElement("BrazilScan");
                    textWriter.WriteString(kvp.Value.BrazilScan.ToString());
                    textWriter.WriteEndElement();

                    // Write FormTitle
                    textWriter.WriteStartElement("FormTitle");
                    textWriter.WriteString(kvp.Value.FormTitle);
                    textWriter.WriteEndElement();

                    // Write Send to Server
                    textWriter.WriteStartElement("SendToServer");
                    textWriter.WriteString(kvp.Value.SendConfigToServer.ToString());
                    textWriter.WriteEndElement();

                    //Col Orders
                    AddColOrderToXML(textWriter, kvp.Value.breakingNewsCols, "BreakingNewsCols");
                    // Both column layouts are saved for every form, whichever kind of grid it
                    // shows.
                    AddColOrderToXML(textWriter, kvp.Value.signalScanCols, "SignalScanCols");

                    // Close tag for row
                    textWriter.WriteEndElement();
                }
                //CLose FormCount
                textWriter.WriteEndElement();

                //Start FilterConfig
                textWriter.WriteStartElement("FilterConfig");

                // Filter forms keep their scan flag under FilterScan instead of SignalScan, and
                // add sort, auto-refresh and gainers/losers settings.
                foreach (KeyValuePair<int, GridProperties> kvp1 in FilterConfigs)
                {
                    if (FreeUser)
                    {
                        AddFreeOpenForm("FILTERSCANFORM", kvp1.Key);
                    }
                    // Write Form Name
                    textWriter.WriteStartElement("FORM" + kvp1.Key.ToString());
                    // Write ConfigString
                    textWriter.WriteStartElement("ConfigString");
                    textWriter.WriteString(kvp1.Value.WebConfig);
                    textWriter.WriteEndElement();
                    // Write SendConfig
                    textWriter.WriteStartElement("SendConfig");
                    textWriter.WriteString(kvp1.Value.Config);
                    textWriter.WriteEndElement();
                    // Write FormSize
                    textWriter.WriteStartElement("FormSize");
                    textWriter.WriteString(kvp1.Value.FormSize.Width.ToString() + "," + kvp1.Value.FormSize.Height.ToString());
                    textWriter.WriteEndElement();

                    // Write FormLocation
                    textWriter.WriteStartElement("FormLocation");
                    textWriter.WriteString(kvp1.Value.FormLocation.X + "," + kvp1.Value.FormLocation.Y);
                    textWriter.WriteEndElement();

                    // Write FilterScan
                    textWriter.WriteStartElement("FilterScan");
                    textWriter.WriteString(kvp1.Value.SignalScan.ToString());
                    textWriter.WriteEndElement();

                    // Write BrazilScan
                    textWriter.WriteStartElement("BrazilScan");
                    textWriter.WriteString(kvp1.Value.BrazilScan.ToString());
                    textWriter.WriteEndElement();

                    // Write AutoRefresh
                    textWriter.WriteStartElement("AutoRefresh");
                    textWriter.WriteString(kvp1.Value.AutoRefresh.ToString());
                    textWriter.WriteEndElement();

                    // Write SortCol
                    textWriter.WriteStartElement("SortCol");
                    textWriter.WriteString(kvp1.Value.SortCol);
                    textWriter.WriteEndElement();

                    // Write SortOrder
                    textWriter.WriteStartElement("SortOrder");
                    textWriter.WriteString(kvp1.Value.SortOrder);
                    textWriter.WriteEndElement();

                    // Write FormTitle
                    textWriter.WriteStartElement("FormTitle");
                    textWriter.WriteString(kvp1.Value.FormTitle);
                    textWriter.WriteEndElement();

                    // Write Send to Server
                    textWriter.WriteStartElement("SendToServer");
                    textWriter.WriteString(kvp1.Value.SendConfigToServer.ToString());
                    textWriter.WriteEndElement();

                    // Write GainersLosers
                    textWriter.WriteStartElement("GainersLosers");
                    textWriter.WriteString(kvp1.Value.GainersLosers.ToString());
                    textWriter.WriteEndElement();

                    // Write GetNYSE
                    textWriter.WriteStartElement("NYSE");
                    textWriter.WriteString(kvp1.Value.GetNYSE.ToString());
                    textWriter.WriteEndElement();

                    // Write GetNASDAQ
                    textWriter.WriteStartElement("NASDAQ");
                    textWriter.WriteString(kvp1.Value.GetNASDAQ.ToString());
                    textWriter.WriteEndElement();

                    // Write MinVolume
                    textWriter.WriteStartElement("MinVolume");
                    // MinVolume and MinLastPrice are written with ToString and read back with
                    // Int32.Parse and Double.Parse, all using the current culture.
                    textWriter.WriteString(kvp1.Value.MinVolume.ToString());
                    textWriter.WriteEndElement();

                    // Write MinLastPrice
                    textWriter.WriteStartElement("MinLastPrice");
                    textWriter.WriteString(kvp1.Value.MinLastPrice.ToString());
                    textWriter.WriteEndElement();

                    //Col Orders
                    AddColOrderToXML(textWriter, kvp1.Value.listScanCols, "ListScanCols");
                    AddColOrderToXML(textWriter, kvp1.Value.gainersLosersCols, "GainersLosersCols");
                    AddColOrderToXML(textWriter, kvp1.Value.secondGainersLosersCols, "SecondGainersLosersCols");

                    // Close tag for row
                    textWriter.WriteEndElement();
                }
                //CLose FilterConfig
                textWriter.WriteEndElement();

                //Start NewsConfig
                textWriter.WriteStartElement("NewsConfig");

                // News forms store only their layout, their selected news types and their columns;
                // their titles are not written.
                foreach (KeyValuePair<int, SignalActiveX.Data.NewsData> kvp2 in NewsConfigs)
                {
                    // Write Form Name
                    textWriter.WriteStartElement("FORM" + kvp2.Key.ToString());
                    // Write FormSize
                    textWriter.WriteStartElement("FormSize");
                    textWriter.WriteString(kvp2.Value.FormSize.Width.ToString() + "," + kvp2.Value.FormSize.Height.ToString());
                    textWriter.WriteEndElement();
                    // Write FormLocation
                    textWriter.WriteStartElement("FormLocation");
                    textWriter.WriteString(kvp2.Value.FormLocation.X + "," + kvp2.Value.FormLocation.Y);
                    textWriter.WriteEndElement();
                    // Write NewsSettings
                    textWriter.WriteStartElement("NewsSettings");
                    // The reader expects this text to be integers separated by "~", each cast back
                    // to a news source type.
                    textWriter.WriteString(kvp2.Value.NewsSettingsStr.ToString());
                    textWriter.WriteEndElement();

                    //Col Orders
                    AddColOrderToXML(textWriter, kvp2.Value.NewsScanColumns, "NewsScanCols");

                    // Close tag for row
                    textWriter.WriteEndElement();
                }
                //CLose NewsConfig
                textWriter.WriteEndElement();

                //Start ChartsConfig
                textWriter.WriteStartElement("ChartsConfig");

                // Charts store only location, size and type.
                foreach (KeyValuePair<int, ChartProperties> kvp3 in ChartConfigs)
                {
                    // Write Form Name
                    textWriter.WriteStartElement("FORM" + kvp3.Key.ToString());
                    // Write ChartLocation
                    textWriter.WriteStartElement("ChartLocation");
                    textWriter.WriteString(kvp3.Value.ChartLocation.X + "," + kvp3.Value.ChartLocation.Y);
                    textWriter.WriteEndElement();
                    // Write ChartSize
                    textWriter.WriteStartElement("ChartSize");
                    textWriter.WriteString(kvp3.Value.ChartSize.Width.ToString() + "," + kvp3.Value.ChartSize.Height.ToString());
                    textWriter.WriteEndElement();

                    //Write EsignalType
                    textWriter.WriteStartElement("ESignalType");
                    // The chart type is stored as its integer enum value.
                    textWriter.WriteString(((int)kvp3.Value.FormType).ToString());
                    textWriter.WriteEndElement();

                    // Close tag for row
                    textWriter.WriteEndElement();
                }
                //CLose ChartsConfig
                textWriter.WriteEndElement();

                //Start IOIConfig
                textWriter.WriteStartElement("IOIConfig");

                // IOI forms keep their Imbalance flag and both column layouts.
                foreach (KeyValuePair<int, SignalActiveX.Data.IOIData> kvpdata in IOIConfigs)
                {
                    // Write Form Name
                    textWriter.WriteStartElement("FORM" + kvpdata.Key.ToString());
                    // Write FormLocation
                    textWriter.WriteStartElement("FormLocation");
                    textWriter.WriteString(kvpdata.Value.FormLocation.X + "," + kvpdata.Value.FormLocation.Y);
                    textWriter.WriteEndElement();
                    // Write FormSize
                    textWriter.WriteStartElement("FormSize");
                    textWriter.WriteString(kvpdata.Value.FormSize.Width.ToString() + "," + kvpdata.Value.FormSize.Height.ToString());
                    textWriter.WriteEndElement();
                    // Write FormTitle
                    textWriter.WriteStartElement("FormTitle");
                    textWriter.WriteString(kvpdata.Value.FormTitle);
                    textWriter.WriteEndElement();

                    // Write IOI or Imbalance
                    textWriter.WriteStartElement("Imbalance");
                    textWriter.WriteString(kvpdata.Value.Imbalance.ToString());
                    textWriter.WriteEndElement();

                    //Col Orders
                    AddColOrderToXML(textWriter, kvpdata.Value.IOIColumns, "IOIScanCols");
                    AddColOrderToXML(textWriter, kvpdata.Value.ImbalanceColumns, "ImbalanceCols");

                    // Close tag for row
                    textWriter.WriteEndElement();
                }

                //CLose IOIConfig
                textWriter.WriteEndElement();

                //Start MadPicksConfig
                textWriter.WriteStartElement("MadPicksConfig");

                // MadPicks and MOC imbalance forms each store location, size, title and one column
                // layout.
                foreach (KeyValuePair<int, SignalActiveX.Data.MadPicksData> kvpdata in MadPicksConfigs)
                {
                    // Write Form Name
                    textWriter.WriteStartElement("FORM" + kvpdata.Key.ToString());
                    // Write FormLocation
                    textWriter.WriteStartElement("FormLocation");
                    textWriter.WriteString(kvpdata.Value.FormLocation.X + "," + kvpdata.Value.FormLocation.Y);
                    textWriter.WriteEndElement();
                    // Write FormSize
                    textWriter.WriteStartElement("FormSize");
                    textWriter.WriteString(kvpdata.Value.FormSize.Width.ToString() + "," + kvpdata.Value.FormSize.Height.ToString());
                    textWriter.WriteEndElement();
                    // Write FormTitle
                    textWriter.WriteStartElement("FormTitle");
                    textWriter.WriteString(kvpdata.Value.FormTitle);
                    textWriter.WriteEndElement();

                    //Col Orders
                    AddColOrderToXML(textWriter, kvpdata.Value.MadPicksColumns, "MadPicksScanCols");

                    // Close tag for row
                    textWriter.WriteEndElement();
                }

                //CLose MadPicksConfig
                textWriter.WriteEndElement();

                //Start MOCImbalanceConfig
                textWriter.WriteStartElement("MOCImbalanceConfig");

                foreach (KeyValuePair<int, SignalActiveX.Data.MOCImbalanceData> kvpdata in MOCImbalanceConfigs)
                {
                    // Write Form Name
                    textWriter.WriteStartElement("FORM" + kvpdata.Key.ToString());
                    // Write FormLocation
                    textWriter.WriteStartElement("FormLocation");
                    textWriter.WriteString(kvpdata.Value.FormLocation.X + "," + kvpdata.Value.FormLocation.Y);
                    textWriter.WriteEndElement();
                    // Write FormSize
                    textWriter.WriteStartElement("FormSize");
                    textWriter.WriteString(kvpdata.Value.FormSize.Width.ToString() + "," + kvpdata.Value.FormSize.Height.ToString());
                    textWriter.WriteEndElement();
                    // Write FormTitle
                    textWriter.WriteStartElement("FormTitle");
                    textWriter.WriteString(kvpdata.Value.FormTitle);
                    textWriter.WriteEndElement();

                    //Col Orders
                    AddColOrderToXML(textWriter, kvpdata.Value.MOCImbalanceColumns, "MOCImbalanceCols");

                    // Close tag for row
                    textWriter.WriteEndElement();
                }

                //CLose MOCImbalanceConfig
                textWriter.WriteEndElement();

                // Endtag for AllConfig
                textWriter.WriteEndDocument();
                // Flushes and releases the file.
                textWriter.Close();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message + " -- " + ex.StackTrace);
            }
            finally
            {
                // A full garbage collection follows every save attempt, whether or not it
                // succeeded.
                FlushMemory();
            }
        }

        /// <summary>
        /// Writes one element per column, named COL plus its ColumnIndex, holding its name, display
        /// index, visibility and width. The dictionary key, not the item's Name, is written as
        /// ColName.
        /// </summary>
        public void AddColOrderToXML(XmlTextWriter textWriter, Dictionary<string, ColumnOrderItem> cols, string header)
        {
            textWriter.WriteStartElement(header);
            foreach (KeyValuePair<string, ColumnOrderItem> kvp in cols)
            {
                textWriter.WriteStartElement("COL" + kvp.Value.ColumnIndex.ToString());

                textWriter.WriteStartElement("ColName");
                textWriter.WriteString(kvp.Key);
                textWriter.WriteEndElement();

                textWriter.WriteStartElement("DisplayIndex");
                textWriter.WriteString(kvp.Value.DisplayIndex.ToString());
                textWriter.WriteEndElement();

                textWriter.WriteStartElement("Visible");
                textWriter.WriteString(kvp.Value.Visible.ToString());
                textWriter.WriteEndElement();

                textWriter.WriteStartElement("Width");
                textWriter.WriteString(kvp.Value.Width.ToString());
                textWriter.WriteEndElement();

                textWriter.WriteEndElement();
            }
            textWriter.WriteEndElement();
        }

        /// <summary>
        /// Rebuilds a column dictionary keyed by each column's ColName child; unknown children are
        /// ignored. ColumnIndex is not read back, so every item keeps the value a new
        /// ColumnOrderItem starts with. A name that appears twice makes Add throw, which stops the
        /// surrounding settings read.
        /// </summary>
        private Dictionary<string, ColumnOrderItem> ReadColOrderFromXML(XmlNodeList colNodes)
        {
            Dictionary<string, ColumnOrderItem> colOrders = new Dictionary<string, ColumnOrderItem>();
            for (int x = 0; x < colNodes.Count; ++x)
            {
                string colNum = colNodes[x].Name;
                ColumnOrderItem item = new ColumnOrderItem(); ;

                XmlNodeList colValues = colNodes[x].ChildNodes;
                for (int y = 0; y < colValues.Count; ++y)
                {
                    switch (colValues[y].Name)
                    {
                        // continue inside the switch moves on to the next child element.
                        case "DisplayIndex": { item.DisplayIndex = Int32.Parse(colValues[y].InnerText); continue; }
                        case "Visible": { item.Visible = Boolean.Parse(colValues[y].InnerText); continue; }
                        case "Width": { item.Width = Int32.Parse(colValues[y].InnerText); continue; }
                        case "ColName": { item.Name = colValues[y].InnerText; continue; }
                        default: { continue; }
                    }
                }
                colOrders.Add(item.Name, item);
            }
            return colOrders;
        }

        //Method to clear config grids and lists
        public void ClearConfigs()
        {
            // Stops every scan, empties every grid and config dictionary, disconnects the IOI,
            // MadPicks and MOC imbalance connections, and kills both tasks. The news client is
            // left running and nothing is saved, so the file on disk still lists the old forms.
            if (SignalConfigs != null)
            {
                foreach (KeyValuePair<int, GridProperties> kvp in SignalConfigs)
                {
                    // Outside shutdown, each StopSignalScan call also runs Connect2Server.
                    StopSignalScan(kvp.Key);
                }
                SignalConfigs.Clear();
            }

            if (ActiveXGrids != null)
            {
                ActiveXGrids.Clear();
            }

            if (FilterConfigs != null)
            {
                foreach (KeyValuePair<int, GridProperties> kvp in FilterConfigs)
                {
                    StopFilterScan(kvp.Key);
                }
                FilterConfigs.Clear();
            }

            if (FilterGrids != null)
            {
                FilterGrids.Clear();
            }

            if (GainersLosersGrids != null)
            {
                foreach (KeyValuePair<int, ZFilterActiveX> kvp in GainersLosersGrids)
                {
                    // FilterConfigs is already empty here, so these calls only reach the part of
                    // StopFilterScan that closes the shared filter connection.
                    StopFilterScan(kvp.Key);
                }
                GainersLosersGrids.Clear();
            }
                        
            if (NewsConfigs != null)
            {
                NewsConfigs.Clear();
            }
            if (QueryNewsGrids != null)
            {
                QueryNewsGrids.Clear();
            }
            if (StreamingNewsGrids != null)
            {
                StreamingNewsGrids.Clear();
            }

            if (IOIConfigs != null)
            {
                if (_ioiSockets != null)
                {
                    _ioiSockets.Disconnect();
                }
                IOIConfigs.Clear();
            }
            if (IOIGrids != null)
            {
                IOIGrids.Clear();
            }

            if (MadPicksConfigs != null)
            {
                if (_madpicksSockets != null)
                {
                    _madpicksSockets.Disconnect();
                }
                MadPicksConfigs.Clear();
            }
            if (MadPicksGrids != null)
            {
                MadPicksGrids.Clear();
            }

            if (MOCImbalanceConfigs != null)
            {
                if (_mocimbalanceSockets != null)
                {
                    _mocimbalanceSockets.Disconnect();
                }
                MOCImbalanceConfigs.Clear();
            }
            if (MOCImbalanceGrids != null)
            {
                MOCImbalanceGrids.Clear();
            }

            if (ChartConfigs != null)
            {
                ChartConfigs.Clear();
            }

            //Close Connections
            if (_signalTask != null)
            {
                // Killed without a logout request, unlike in LogoutUser.
                _signalTask.Kill();
                _signalTask = null;
            }
            if (_filterTask != null)
            {
                _filterTask.Kill();
                _filterTask = null;
            }

            GC.Collect();

        }//ClearConfigs

        /// <summary>
        /// Loads every section of the settings file into the config dictionaries, after running
        /// ClearConfigs when bClearConfig is true. Entries are added rather than replaced, so
        /// reading without clearing while an ID is already loaded throws ArgumentException. Every
        /// exception is only printed, so any such error or parse failure silently ends the read and
        /// keeps whatever was loaded before it.
        /// </summary>
        private void ReadSettingsFromConfig(string fileName, bool bClearConfig)
        {
            // Uses the same naming rule as SaveConfigToXML, plus migration. Free-full users get
            // UserFSettings.xml copied from the run directory when the data folder has none. Paid
            // or ActiveX users without a personal file get a copy of the shared UserSettings.xml
            // saved under their name.
            if (fileName == "")
            {
                fileName = System.IO.Path.Combine(CommAppData.ToString(), "UserSettings.xml");
                if (ZenronexUser.Instance.FreeFullUser)
                {
                    fileName = System.IO.Path.Combine(CommAppData.ToString(), "UserFSettings.xml");
                    if (!File.Exists(System.IO.Path.Combine(Instance.CommAppData.ToString(), "UserFSettings.xml"))
                        && File.Exists(System.IO.Path.Combine( UserInfo.RunDirectory, "UserFSettings.xml")))
                    {
                        File.Copy(System.IO.Path.Combine(UserInfo.RunDirectory, "UserFSettings.xml"),System.IO.Path.Combine(Instance.CommAppData.ToString(), "UserFSettings.xml"));
                    }
                }
                else if (!FreeUser || ZenronexUser.Instance.ActiveXUser)
                {
                    fileName = System.IO.Path.Combine(CommAppData.ToString(), UserName + "_UserSettings.xml");

                    if (!File.Exists(fileName))
                    {
                        // If the shared file is missing too, fileName stays on UserSettings.xml
                        // and the File.Exists check below skips loading.
                        fileName = System.IO.Path.Combine(CommAppData.ToString(), "UserSettings.xml");

                        if (File.Exists(fileName))
                        {
                            File.Copy(fileName, System.IO.Path.Combine(CommAppData.ToString(), UserName + "_UserSettings.xml"));
                            fileName = System.IO.Path.Combine(CommAppData.ToString(), UserName + "_UserSettings.xml");
                        }
                    }
                }
            }

            FileStream fsSettings = null;
            try
            {
                // Clearing sits inside the try, so a failure while stopping connections is also
                // only printed.
                if (bClearConfig)
                {
                    ClearConfigs();
                }
                if (File.Exists(fileName))
                {
                    // FileShare.ReadWrite lets the file be opened even when another handle already
                    // has it open for writing.
                    fsSettings = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                    XmlDocument xdoc = new XmlDocument();
                    // A null XmlResolver keeps loading from fetching external DTDs or entities.
                    xdoc.XmlResolver = null;
                    xdoc.Load(fsSettings);

                    // GetElementsByTagName searches the whole document, and the children of each
                    // section are the FORM<id> elements.
                    XmlNodeList nodeList = xdoc.GetElementsByTagName("ZenronexConfig");
                    //  Look throug grids and add them
                    for (int i = 0; i < nodeList.Count; i++)
                    {
                        switch (nodeList[i].Name)
                        {
                            case "ZenronexConfig":
                                {
                                    //Loop through all grids and add them
                                    XmlNodeList nodeList1 = nodeList[i].ChildNodes;
                                    for (int j = 0; j < nodeList1.Count; j++)
                                    {
                                        string strFormNum = nodeList1[j].Name;
                                        // Removing "FORM" leaves the ID, so FORM12 gives 12; any
                                        // other text in the name makes Convert.ToInt32 throw and
                                        // ends the read.
                                        strFormNum = strFormNum.Replace("FORM", "");
                                        GridProperties gp = new GridProperties(Convert.ToInt32(strFormNum), false);

                                        // Tracks the highest signal ID read.
                                        if (NextFormID < gp.FormID)
                                        {
                                            NextFormID = gp.FormID;
                                        }
                                        //configString
                                        XmlNodeList nodeList11 = nodeList1[j].ChildNodes;
                                        for (int k = 0; k < nodeList11.Count; k++)
                                        {
                                            switch (nodeList11[k].Name)
                                            {
                                                case "ConfigString":
                                                    {
                                                        gp.WebConfig = nodeList11[k].InnerText;
                                                        break;
                                                    }
                                                case "SendConfig":
                                                    {
                                                        gp.Config = nodeList11[k].InnerText;
                                                        break;
                                                    }
                                                case "FormSize":
                                                    {
                                                        string strSize = nodeList11[k].InnerText;
                                                        // Splits at the first comma: "800,600" gives width
                                                        // 800 and height 600. Text with no comma makes
                                                        // Substring throw and ends the read.
                                                        gp.FormSize.Width = Convert.ToInt32(strSize.Substring(0, strSize.IndexOf(',')));
                                                        gp.FormSize.Height = Convert.ToInt32(strSize.Substring(strSize.IndexOf(',') + 1));
                                                        break;
                                                    }
                                                case "FormLocation":
                                                    {
                                                        string strLoc = nodeList11[k].InnerText;
                                                        gp.FormLocation.X = Convert.ToInt32(strLoc.Substring(0, strLoc.IndexOf(',')));
                                                        gp.FormLocation.Y = Convert.ToInt32(strLoc.Substring(strLoc.IndexOf(',') + 1));
                                                        break;
                                                    }
                                                case "SignalScan":
                                                    {
                                                        gp.SignalScan = Boolean.Parse(nodeList11[k].InnerText);
                                                        break;
                                                    }
                                                case "BrazilScan":
                                                    {
                                                        gp.BrazilScan = Boolean.Parse(nodeList11[k].InnerText);
                                                        break;
                                                    }
                                                case "FormTitle":
                                                    {
                                                        gp.FormTitle = nodeList11[k].InnerText;
                                                        break;
                                                    }
                                                case "SendToServer":
                                                    {
                                                        gp.SendConfigToServer = Boolean.Parse(nodeList11[k].InnerText);
                                                        break;
                                                    }
                                                case "BreakingNewsCols":
                                                    {
                                                        gp.breakingNewsCols = ReadColOrderFromXML(nodeList11[k].ChildNodes);
                                                        break;
                                                    }
                                                case "SignalScanCols":
                                                    {
                                                        gp.signalScanCols = ReadColOrderFromXML(nodeList11[k].ChildNodes);
                                                        break;
                                                    }
                                                default:
                                                    {
                                                        break;
                                                    }
                                            }
                                        }
                                        // Add throws when this ID is already present, for example
                                        // when bClearConfig is false and the form was loaded
                                        // earlier.
                                        SignalConfigs.Add(gp.FormID, gp);
                                    }
                                    break;
                                }
                            default:
                                {
                                    break;
                                }
                        }
                    }

                    nodeList = xdoc.GetElementsByTagName("FilterConfig");
                    //  Look throug grids and add them
                    for (int i = 0; i < nodeList.Count; i++)
                    {
                        switch (nodeList[i].Name)
                        {
                            case "FilterConfig":
                                {
                                    //Loop through all grids and add them
                                    XmlNodeList nodeList2 = nodeList[i].ChildNodes;
                                    for (int j = 0; j < nodeList2.Count; j++)
                                    {
                                        string strFormNum = nodeList2[j].Name;
                                        strFormNum = strFormNum.Replace("FORM", "");
                                        GridProperties gp = new GridProperties(Convert.ToInt32(strFormNum), false);

                                        // Tracks the highest filter ID read.
                                        if (NextFilterFormID < gp.FormID)
                                        {
                                            NextFilterFormID = gp.FormID;
                                        }
                                        //configString
                                        XmlNodeList nodeList21 = nodeList2[j].ChildNodes;
                                        for (int k = 0; k < nodeList21.Count; k++)
                                        {
                                            switch (nodeList21[k].Name)
                                            {
                                                case "ConfigString":
                                                    {
                                                        gp.WebConfig = nodeList21[k].InnerText;
                                                        break;
                                                    }
                                                case "SendConfig":
                                                    {
                                                        gp.Config = nodeList21[k].InnerText;
                                                        break;
                                                    }
                                                case "FormSize":
                                                    {
                                                        string strSize = nodeList21[k].InnerText;
                                                        gp.FormSize.Width = Convert.ToInt32(strSize.Substring(0, strSize.IndexOf(',')));
                                                        gp.FormSize.Height = Convert.ToInt32(strSize.Substring(strSize.IndexOf(',') + 1));
                                                        break;
                                                    }
                                                case "FormLocation":
                                                    {
                                                        string strLoc = nodeList21[k].InnerText;
                                                        gp.FormLocation.X = Convert.ToInt32(strLoc.Substring(0, strLoc.IndexOf(',')));
                                                        gp.FormLocation.Y = Convert.ToInt32(strLoc.Substring(strLoc.IndexOf(',') + 1));
                                                        break;
                                                    }
                                                case "FilterScan":
                                                    {
                                                        // Filter forms keep their scan flag in the same
                                                        // SignalScan property that signal forms use.
                                                        gp.SignalScan = Boolean.Parse(nodeList21[k].InnerText);
                                                        break;
                                                    }
                                                case "BrazilScan":
                                                    {
                                                        gp.BrazilScan = Boolean.Parse(nodeList21[k].InnerText);
                                                        break;
                                                    }
                                                case "AutoRefresh":
                                                    {
                                                        gp.AutoRefresh = Boolean.Parse(nodeList21[k].InnerText);
                                                        break;
                                                    }
                                                case "SortCol":
                                                    {
                                                        gp.SortCol = nodeList21[k].InnerText;
                                                        break;
                                                    }
                                                case "SortOrder":
                                                    {
                                                        gp.SortOrder = nodeList21[k].InnerText;
                                                        break;
                                                    }
                                                case "FormTitle":
                                                    {
                                                        gp.FormTitle = nodeList21[k].InnerText;
                                                        break;
                                                    }
                                                case "SendToServer":
                                                    {
                                                        gp.SendConfigToServer = Boolean.Parse(nodeList21[k].InnerText);
                                                        break;
                                                    }
                                                case "GainersLosers":
                                                    {
                                                        gp.GainersLosers = Boolean.Parse(nodeList21[k].InnerText);
                                                        break;
                                                    }
                                                case "NYSE":
                                                    {
                                                        gp.GetNYSE = Boolean.Parse(nodeList21[k].InnerText);
                                                        break;
                                                    }
                                                case "NASDAQ":
                                                    {
                                                        gp.GetNASDAQ = Boolean.Parse(nodeList21[k].InnerText);
                                                        break;                                                        
                                                    }
                                                case "MinVolume":
                                                    {
                                                        // Parsed with the current culture, matching how
                                                        // SaveConfigToXML wrote the value.
                                                        gp.MinVolume = Int32.Parse(nodeList21[k].InnerText);
                                                        break;
                                                    }
                                                case "MinLastPrice":
                                                    {
                                                        gp.MinLastPrice = Double.Parse(nodeList21[k].InnerText);
                                                        break;
                                                    }
                                                case "GainersLosersCols":
                                                    {
                                                        gp.gainersLosersCols = ReadColOrderFromXML(nodeList21[k].ChildNodes);
                                                        break;
                                                    }
                                                case "SecondGainersLosersCols":
                                                    {
                                                        gp.secondGainersLosersCols = ReadColOrderFromXML(nodeList21[k].ChildNodes);
                                                        break;
                                                    }
                                                case "ListScanCols":
                                                    {
                                                        gp.listScanCols = ReadColOrderFromXML(nodeList21[k].ChildNodes);
                                                        break;
                                                    }
                                                default:
                                                    {
                                                        break;
                                                    }
                                            }
                                        }
                                        FilterConfigs.Add(gp.FormID, gp);
                                    }
                                    break;
                                }
                            default:
                                {
                                    break;
                                }
                        }
                    }

                    //
                    // News Grids
                    //
                    nodeList = xdoc.GetElementsByTagName("NewsConfig");
                    //  Look throug grids and add them
                    for (int i = 0; i < nodeList.Count; i++)
                    {
                        switch (nodeList[i].Name)
                        {
                            case "NewsConfig":
                                {
                                    //Loop through all grids and add them
                                    XmlNodeList nodeList4 = nodeList[i].ChildNodes;
                                    for (int j = 0; j < nodeList4.Count; j++)
                                    {
                                        string strFormNum = nodeList4[j].Name;
                                        strFormNum = strFormNum.Replace("FORM", "");
                                        SignalActiveX.Data.NewsData newsSetting = new SignalActiveX.Data.NewsData(Convert.ToInt32(strFormNum), false);

                                        if (NextNewsFormID < newsSetting.FormID)
                                        {
                                            NextNewsFormID = newsSetting.FormID;
                                        }
                                        //configString
                                        XmlNodeList nodeList41 = nodeList4[j].ChildNodes;
                                        for (int k = 0; k < nodeList41.Count; k++)
                                        {
                                            switch (nodeList41[k].Name)
                                            {
                                                case "FormSize":
                                                    {
                                                        string strSize = nodeList41[k].InnerText;
                                                        newsSetting.FormSize.Width = Convert.ToInt32(strSize.Substring(0, strSize.IndexOf(',')));
                                                        newsSetting.FormSize.Height = Convert.ToInt32(strSize.Substring(strSize.IndexOf(',') + 1));
                                                        break;
                                                    }
                                                case "FormLocation":
                                                    {
                                                        string strLoc = nodeList41[k].InnerText;
                                                        newsSetting.FormLocation.X = Convert.ToInt32(strLoc.Substring(0, strLoc.IndexOf(',')));
                                                        newsSetting.FormLocation.Y = Convert.ToInt32(strLoc.Substring(strLoc.IndexOf(',') + 1));
                                                        break;
                                                    }
                                                case "NewsSettings":
                                                    {
                                                        string strNewsSettings = nodeList41[k].InnerText;
                                                        // Empty pieces are dropped: "3~7~" adds the types
                                                        // whose values are 3 and 7.
                                                        string[] strNewsSetting = strNewsSettings.Split(new string[] { "~" }, StringSplitOptions.RemoveEmptyEntries);
                                                        foreach (string strType in strNewsSetting)
                                                        {
                                                            newsSetting.AddNewsSetting((SignalActiveX.Data.NewsConstants.NewsSourceAndType)Convert.ToInt32(strType));
                                                        }
                                                        break;
                                                    }
                                                case "NewsScanCols":
                                                    {
                                                        newsSetting.NewsScanColumns = ReadColOrderFromXML(nodeList41[k].ChildNodes);
                                                        break;
                                                    }
                                                default:
                                                    {
                                                        break;
                                                    }
                                            }
                                        }

                                        // Add throws when this ID is already present.
                                        NewsConfigs.Add(newsSetting.FormID, newsSetting);
                                    }
                                    break;
                                }
                            default:
                                {
                                    break;
                                }
                        }
                    }

                    //Charts
                    nodeList = xdoc.GetElementsByTagName("ChartsConfig");
                    //  Look throug grids and add them
                    for (int i = 0; i < nodeList.Count; i++)
                    {
                        switch (nodeList[i].Name)
                        {
                            case "ChartsConfig":
                                {
                                    //Loop through all grids and add them
                                    XmlNodeList nodeList41 = nodeList[i].ChildNodes;
                                    for (int j = 0; j < nodeList41.Count; j++)
                                    {
                                        string strFormNum = nodeList41[j].Name;
                                        strFormNum = strFormNum.Replace("FORM", "");
                                        // The switch below has no default, so unknown child
                                        // elements are skipped.
                                        ChartProperties chartSetting = new ChartProperties(Convert.ToInt32(strFormNum));

                                        // Tracks the highest chart ID read.
                                        if (NextChartFormID < chartSetting.ChartID)
                                        {
                                            NextChartFormID = chartSetting.ChartID;
                                        }
                                        //configString
                                        XmlNodeList nodeList42 = nodeList41[j].ChildNodes;
                                        for (int k = 0; k < nodeList42.Count; k++)
                                        {
                                            switch (nodeList42[k].Name)
                                            {
                                                case "ChartSize":
                                                    {
                                                        string strSize = nodeList42[k].InnerText;
                                                        chartSetting.ChartSize.Width = Convert.ToInt32(strSize.Substring(0, strSize.IndexOf(',')));
                                                        chartSetting.ChartSize.Height = Convert.ToInt32(strSize.Substring(strSize.IndexOf(',') + 1));
                                                        break;
                                                    }
                                                case "ChartLocation":
                                                    {
                                                        string strLoc = nodeList42[k].InnerText;
                                                        chartSetting.ChartLocation.X = Convert.ToInt32(strLoc.Substring(0, strLoc.IndexOf(',')));
                                                        chartSetting.ChartLocation.Y = Convert.ToInt32(strLoc.Substring(strLoc.IndexOf(',') + 1));
                                                        break;
                                                    }
                                                case "ESignalType":
                                                    {
                                                        // Restored from the integer that SaveConfigToXML
                                                        // wrote.
                                                        chartSetting.FormType = (ESignalTypes)Convert.ToInt32(nodeList42[k].InnerText);
                                                        break;
                                                    }
                                            }
                                        }
                                        ChartConfigs.Add(chartSetting.ChartID, chartSetting);
                                    }
                                    break;
                                }
                            default:
                                {
                                    break;
                                }
                        }
                    }

                    //IOIData
                    nodeList = xdoc.GetElementsByTagName("IOIConfig");
                    //  Look throug grids and add them
                    for (int i = 0; i < nodeList.Count; i++)
                    {
                        switch (nodeList[i].Name)
                        {
                            case "IOIConfig":
                                {
                                    //Loop through all grids and add them
                                    XmlNodeList nodeList41 = nodeList[i].ChildNodes;
                                    for (int j = 0; j < nodeList41.Count; j++)
                                    {
                                        string strFormNum = nodeList41[j].Name;
                                        strFormNum = strFormNum.Replace("FORM", "");
                                        SignalActiveX.Data.IOIData ioiSetting = new SignalActiveX.Data.IOIData(Convert.ToInt32(strFormNum));

                                        if (NextChartFormID < ioiSetting.FormID)
                                        {
                                            NextChartFormID = ioiSetting.FormID;
                                        }
                                        //configString
                                        XmlNodeList nodeList42 = nodeList41[j].ChildNodes;
                                        for (int k = 0; k < nodeList42.Count; k++)
                                        {
                                            switch (nodeList42[k].Name)
                                            {
                                                case "FormSize":
                                                    {
                                                        string strSize = nodeList42[k].InnerText;
                                                        ioiSetting.FormSize.Width = Convert.ToInt32(strSize.Substring(0, strSize.IndexOf(',')));
                                                        ioiSetting.FormSize.Height = Convert.ToInt32(strSize.Substring(strSize.IndexOf(',') + 1));
                                                        break;
                                                    }
                                                case "FormLocation":
                                                    {
                                                        string strLoc = nodeList42[k].InnerText;
                                                        ioiSetting.FormLocation.X = Convert.ToInt32(strLoc.Substring(0, strLoc.IndexOf(',')));
                                                        ioiSetting.FormLocation.Y = Convert.ToInt32(strLoc.Substring(strLoc.IndexOf(',') + 1));
                                                        break;
                                                    }
                                                case "FormTitle":
                                                    {
                                                        ioiSetting.FormTitle = nodeList42[k].InnerText;
                                                        break;
                                                    }
                                                case "Imbalance":
                                                    {
                                                        ioiSetting.Imbalance = Boolean.Parse(nodeList42[k].InnerText);
                                                        break;
                                                    }
                                                case "IOIScanCols":
                                                    {
                                                        ioiSetting.IOIColumns = ReadColOrderFromXML(nodeList42[k].ChildNodes);
                                                        break;
                                                    }
                                                case "ImbalanceCols":
                                                    {
                                                        ioiSetting.ImbalanceColumns = ReadColOrderFromXML(nodeList42[k].ChildNodes);
                                                        break;
                                                    }
                                                default:
                                                    {
                                                        break;
                                                    }
                                            }
                                        }
                                        // The entry is stored under the ID taken from the element
                                        // name.
                                        IOIConfigs.Add(ioiSetting.FormID, ioiSetting);
                                    }
                                    break;
                                }
                            default:
                                {
                                    break;
                                }
                        }
                    }

                    //MadPicksData
                    nodeList = xdoc.GetElementsByTagName("MadPicksConfig");
                    //  Look throug grids and add them
                    for (int i = 0; i < nodeList.Count; i++)
                    {
                        switch (nodeList[i].Name)
                        {
                            case "MadPicksConfig":
                                {
                                    //Loop through all grids and add them
                                    XmlNodeList nodeList41 = nodeList[i].ChildNodes;
                                    for (int j = 0; j < nodeList41.Count; j++)
                                    {
                                        string strFormNum = nodeList41[j].Name;
                                        strFormNum = strFormNum.Replace("FORM", "");
                                        SignalActiveX.Data.MadPicksData ioiSetting = new SignalActiveX.Data.MadPicksData(Convert.ToInt32(strFormNum));

                                        if (NextChartFormID < ioiSetting.FormID)
                                        {
                                            NextChartFormID = ioiSetting.FormID;
                                        }
                                        //configString
                                        XmlNodeList nodeList42 = nodeList41[j].ChildNodes;
                                        for (int k = 0; k < nodeList42.Count; k++)
                                        {
                                            switch (nodeList42[k].Name)
                                            {
                                                case "FormSize":
                                                    {
                                                        string strSize = nodeList42[k].InnerText;
                                                        ioiSetting.FormSize.Width = Convert.ToInt32(strSize.Substring(0, strSize.IndexOf(',')));
                                                        ioiSetting.FormSize.Height = Convert.ToInt32(strSize.Substring(strSize.IndexOf(',') + 1));
                                                        break;
                                                    }
                                                case "FormLocation":
                                                    {
                                                        string strLoc = nodeList42[k].InnerText;
                                                        ioiSetting.FormLocation.X = Convert.ToInt32(strLoc.Substring(0, strLoc.IndexOf(',')));
                                                        ioiSetting.FormLocation.Y = Convert.ToInt32(strLoc.Substring(strLoc.IndexOf(',') + 1));
                                                        break;
                                                    }
                                                case "FormTitle":
                                                    {
                                                        ioiSetting.FormTitle = nodeList42[k].InnerText;
                                                        break;
                                                    }
                                                case "MadPicksScanCols":
                                                    {
                                                        ioiSetting.MadPicksColumns = ReadColOrderFromXML(nodeList42[k].ChildNodes);
                                                        break;
                                                    }
                                                default:
                                                    {
                                                        break;
                                                    }
                                            }
                                        }
                                        MadPicksConfigs.Add(ioiSetting.FormID, ioiSetting);
                                    }
                                    break;
                                }
                            default:
                                {
                                    break;
                                }
                        }
                    }

                    //MOCImbalanceData
                    nodeList = xdoc.GetElementsByTagName("MOCImbalanceConfig");
                    //  Look throug grids and add them
                    for (int i = 0; i < nodeList.Count; i++)
                    {
                        switch (nodeList[i].Name)
                        {
                            case "MOCImbalanceConfig":
                                {
                                    //Loop through all grids and add them
                                    XmlNodeList nodeList41 = nodeList[i].ChildNodes;
                                    for (int j = 0; j < nodeList41.Count; j++)
                                    {
                                        string strFormNum = nodeList41[j].Name;
                                        strFormNum = strFormNum.Replace("FORM", "");
                                        SignalActiveX.Data.MOCImbalanceData imbalanceSetting = new SignalActiveX.Data.MOCImbalanceData(Convert.ToInt32(strFormNum));

                                        // Tracks the highest MOC imbalance ID read.
                                        if (NextMOCImbalanceFormID < imbalanceSetting.FormID)
                                        {
                                            NextMOCImbalanceFormID = imbalanceSetting.FormID;
                                        }
                                        //configString
                                        XmlNodeList nodeList42 = nodeList41[j].ChildNodes;
                                        for (int k = 0; k < nodeList42.Count; k++)
                                        {
                                            switch (nodeList42[k].Name)
                                            {
                                                case "FormSize":
                                                    {
                                                        string strSize = nodeList42[k].InnerText;
                                                        imbalanceSetting.FormSize.Width = Convert.ToInt32(strSize.Substring(0, strSize.IndexOf(',')));
                                                        imbalanceSetting.FormSize.Height = Convert.ToInt32(strSize.Substring(strSize.IndexOf(',') + 1));
                                                        break;
                                                    }
                                                case "FormLocation":
                                                    {
                                                        string strLoc = nodeList42[k].InnerText;
                                                        imbalanceSetting.FormLocation.X = Convert.ToInt32(strLoc.Substring(0, strLoc.IndexOf(',')));
                                                        imbalanceSetting.FormLocation.Y = Convert.ToInt32(strLoc.Substring(strLoc.IndexOf(',') + 1));
                                                        break;
                                                    }
                                                case "FormTitle":
                                                    {
                                                        imbalanceSetting.FormTitle = nodeList42[k].InnerText;
                                                        break;
                                                    }
                                                case "MOCImbalanceCols":
                                                    {
                                                        imbalanceSetting.MOCImbalanceColumns = ReadColOrderFromXML(nodeList42[k].ChildNodes);
                                                        break;
                                                    }
                                                default:
                                                    {
                                                        break;
                                                    }
                                            }
                                        }
                                        MOCImbalanceConfigs.Add(imbalanceSetting.FormID, imbalanceSetting);
                                    }
                                    break;
                                }
                            default:
                                {
                                    break;
                                }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Every exception is printed with its message and source only; callers get no sign
                // that loading stopped early.
                Console.WriteLine("Error: " + ex.Message + " -- " + ex.Source);
            }
            finally
            {
                // The stream is closed on every path, and a full garbage collection follows.
                if (fsSettings != null)
                {
                    fsSettings.Close();
                }
                FlushMemory();
            }

        }

        /// <summary>
        /// An empty name selects the per-user file that SaveConfigToXML would choose.
        /// </summary>
        public void SaveAllForms(string fileName)
        {
            //Save to XML
            SaveConfigToXML(fileName);
        }

        /// <summary>
        /// Reads the settings file, then returns the signal form IDs and replaces each ref list
        /// with the IDs of one other window kind, in dictionary enumeration order. bClearConfig
        /// decides whether existing entries are cleared first.
        /// </summary>
        public List<int> LoadAllSavedForms(string fileName, ref List<int> filterFormIDs, ref List<int> chartFormIDs, ref List<int> newsFormIDs,ref List<int> ioiFormIDs,ref List<int> mpFormIDs,ref List<int> mocFormIDs, bool bClearConfig)
        {
            ReadSettingsFromConfig(fileName, bClearConfig);
            List<int> signalFormIDs = new List<int>(SignalConfigs.Keys);
            filterFormIDs = new List<int>(FilterConfigs.Keys);
            chartFormIDs = new List<int>(ChartConfigs.Keys);
            newsFormIDs = new List<int>(NewsConfigs.Keys);
            ioiFormIDs = new List<int>(IOIConfigs.Keys);
            mpFormIDs = new List<int>(MadPicksConfigs.Keys);
            mocFormIDs = new List<int>(MOCImbalanceConfigs.Keys);

            return signalFormIDs;
        }

        /// <summary>
        /// These getters index SignalConfigs directly and throw KeyNotFoundException for an unknown
        /// form ID.
        /// </summary>
        public bool GetFormSignalScan(int formID)
        {
            return SignalConfigs[formID].SignalScan;
        }

        public bool GetFormBrazilScan(int formID)
        {
            return SignalConfigs[formID].BrazilScan;
        }

        public Size GetFormSize(int formID)
        {
            return SignalConfigs[formID].FormSize;
        }

        public Point GetFormLocation(int formID)
        {
            return SignalConfigs[formID].FormLocation;
        }

        /// <summary>
        /// Breaking-news forms always report a fixed title, and SetFormTitle likewise leaves their
        /// title unchanged.
        /// </summary>
        public string GetFormTitle(int formID)
        {
            if (SignalConfigs[formID].SignalScan == false)
                return "Stocks moving on Breaking News";
            else
                return SignalConfigs[formID].FormTitle;
        }

        public void SetFormTitle(int formID, string title)
        {
            if (SignalConfigs[formID].SignalScan)
            {
                SignalConfigs[formID].FormTitle = title;
                if (AppClosing == false)
                {
                    SaveAllForms("");
                }
            }
        }

        /// <summary>
        /// Ignores unknown forms. A location whose X is -32000 is stored as (100,100) instead, and
        /// the change is saved unless the program is closing.
        /// </summary>
        public void SetFormSizeAndLocation(int formID, Size size, Point location)
        {
            if (SignalConfigs.ContainsKey(formID))
            {
                SignalConfigs[formID].FormSize = size;
                if (location.X == -32000)
                {
                    location = new Point(100, 100);
                }
                SignalConfigs[formID].FormLocation = location;
                if (AppClosing == false)
                {
                    SaveAllForms("");
                }
            }
        }

        /// <summary>
        /// Ignores unknown forms; saves unless the program is closing.
        /// </summary>
        public void SetSignalScan(int formID, bool bSignalScan)
        {
            if (SignalConfigs.ContainsKey(formID))
            {
                SignalConfigs[formID].SignalScan = bSignalScan;
                if (AppClosing == false)
                {
                    SaveAllForms("");
                }
            }
        }

        public void SetBrazilScan(int formID, bool bBrazilScan)
        {
            if (SignalConfigs.ContainsKey(formID))
            {
                SignalConfigs[formID].BrazilScan = bBrazilScan;
                if (AppClosing == false)
                {
                    SaveAllForms("");
                }
            }
        }

        /// <summary>
        /// Return the string that go into the url
        /// </summary>
        /// <param name="formID"></param>
        /// <returns></returns>
        internal string GetConfigForWeb(int formID)
        {
            // Throws KeyNotFoundException for an unknown form ID.
            return SignalConfigs[formID].WebConfig;
        }

        /// <summary>
        /// Updates both the open grid and the stored settings; throws KeyNotFoundException when
        /// either dictionary lacks the ID.
        /// </summary>
        internal void SetConfigForWeb(int formID, string configForWeb)
        {
            ActiveXGrids[formID].strConfigForWebPage = configForWeb;
            SignalConfigs[formID].WebConfig = configForWeb;
            if (AppClosing == false)
            {
                SaveAllForms("");
            }
        }

        /// <summary>
        /// Asks the user to retry, re-initializes the settings object and saves it, then reconnects
        /// the signal session, every filter grid and the news client. Only the first filter grid
        /// passes true, which makes Connect2FilterServer stop and drop the shared filter task so a
        /// new one is built; later grids reuse that new task.
        /// </summary>
        internal void GetNewZenronexIPs()
        {
            //Message for reconnecting
            MessageForm.Show("There seems to be a problem connecting to our servers.  Please Retry", "Zenronex", "Reconnect Now");

            ZenronexConfig.Init();
            SettingsFrm.SaveConfigToXML(ZenronexConfig);
            Connect2Server();
            bool bSendSymbols = true;
            foreach (KeyValuePair<int, ZFilterActiveX> kvp in FilterGrids)
            {
                Connect2FilterServer(kvp.Value.FormID, bSendSymbols);
                bSendSymbols = false;
            }
            // true drops any existing news client, so a new one is created with the address now in
            // the settings.
            Connect2NewsServer(true);
        }

        /// <summary>
        /// Show the zenronex settings window
        /// </summary>
        public void ChangeZenronexSettings(bool bConnectAfterSet, Form parent)
        {
            // Shows the settings dialog modally and, on OK with bConnectAfterSet, reconnects only
            // what changed. Free users outside ActiveX reconnect the signal session when signal
            // scans are shown and a signal setting changed; otherwise they reconnect the filter
            // grids when a filter-server setting changed. Other users log in again and reconnect
            // the filter grids, each on its own change flag.
            try
            {
                SettingsFrm setForm = new SettingsFrm(ZenronexConfig);
                if (setForm.ShowDialog(parent) == DialogResult.OK)
                {
                    if (FreeUser && !ZenronexUser.Instance.ActiveXUser)
                    {
                        if (ZenronexConfig.ShowSignalScan && setForm.ItemChanged && bConnectAfterSet)
                        {
                            Connect2Server();
                        }
                        else if (setForm.FilterServerItemChanged)
                        {
                            if (bConnectAfterSet)
                            {
                                // As when fresh addresses are fetched, only the first grid passes
                                // true, so the shared filter task is rebuilt once and the rest
                                // reuse it.
                                bool bSendSymbols = true;
                                foreach (KeyValuePair<int, ZFilterActiveX> kvp in FilterGrids)
                                {
                                    Connect2FilterServer(kvp.Value.FormID, bSendSymbols);
                                    bSendSymbols = false;
                                }
                            }
                        }
                    }
                    else
                    {
                        if (setForm.ItemChanged)
                        {
                            if (bConnectAfterSet)
                            {
                                LoginUser(ZenronexUser.Instance.UserName, ZenronexUser.Instance.Password, FreeUser);
                            }
                        }

                        if (setForm.FilterServerItemChanged)
                        {
                            if (bConnectAfterSet)
                            {
                                foreach (KeyValuePair<int, ZFilterActiveX> kvp in FilterGrids)
                                {
                                    // Each grid passes false here, so the existing filter task is
                                    // reused unless it reports itself disconnected.
                                    Connect2FilterServer(kvp.Value.FormID);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors from the dialog or the reconnects are logged with the stack trace and are
                // not rethrown.
                Zenronex.Loggers.ExceptionLogger.WriteLogWithTime(ex.Message + " -- " + ex.Source + " -- " + ex.StackTrace);
                Console.WriteLine(ex.Message);
            }
        }
        /// <summary>
        /// Keep-alive loop run on a background thread. Every 30 seconds it sends a keep-alive over
        /// whichever signal task is current, as long as the shared user's UID is not empty. It ends
        /// when the program stops running, or when a newer loop has raised UserInfo.ProgramInstance
        /// past the value this one started with, so only the newest loop keeps sending; these
        /// checks run once per pass.
        /// </summary>
        internal void KeepAliveThread(object iProgramInstance) 
        {
            while (true)
            {
                if (!UserInfo.ProgramRunning)
                {
                    Console.WriteLine("Killing keepalive after end run");
                    return;
                }

                // The argument is the ProgramInstance value from the moment this loop was started.
                if (UserInfo.ProgramInstance != (int) iProgramInstance)
                {
                    Console.WriteLine("Killing keepalive old instance");
                    return;
                }

                Console.WriteLine("Start KeepAlive Thread");
                // An empty UID skips the send but keeps the loop running. _signalTask is read on
                // every pass, so the sends follow reconnects.
                if (ZenronexUser.Instance.UID != "")
                {
                    if (_signalTask != null)
                    {
                        _signalTask.SendKeepAlive();
                    }
                }

                // Sleeps between passes, so an outdated loop notices it is outdated within 30
                // seconds.
                Thread.Sleep(30000);
            }
        }

        public void KillKeepAliveThread()
        {

        }

        /// <summary>
        /// Starts a keep-alive loop unless one is already alive. It waits on KeepAliveEvent and
        /// then sleeps 3 seconds while holding it, which is why the callers in this class run it on
        /// a thread of its own. The event is set again in finally on every path, including the
        /// early return.
        /// </summary>
        public void StartKeepAliveThread()
        {
            KeepAliveEvent.WaitOne();
            try
            {
                KeepAliveEvent.Reset();

                // Checked before the sleep: a second caller waits on the event until the first has
                // started its thread, then finds that thread alive.
                if (_keepAliveThread != null)
                {
                    if (_keepAliveThread.IsAlive)
                    {
                        return;
                    }
                }

                Thread.Sleep(3000); // Wait three secondes for everything to start

                bStartingThread = true;
                _keepAliveThread = new Thread(KeepAliveThread) { Name = GetNextThreadName("KeepAlive_LINE2066_"), IsBackground = true }; // Make from background threads so it dies when the prog is closed
                // Raising the instance number before starting makes any older loop exit on its
                // next pass, and the new loop receives the new number.
                UserInfo.ProgramInstance++;
                _keepAliveThread.Start(UserInfo.ProgramInstance);
                bStartingThread = false;

                Console.WriteLine(String.Format("{0} Started Keepalive thread", DateTime.Now.TimeOfDay));
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message + " -- " + ex.StackTrace + " -- " + ex.Source); 
                bStartingThread = false;
            }
            finally
            {
                KeepAliveEvent.Set();
            }
        }

        /// <summary>
        /// A second gainers/losers grid is only registered and gets no config of its own. A main
        /// grid is registered or replaced, gets a config entry if it has none, and then receives
        /// the stored config, web config and auto-refresh flag, so saved settings win over what the
        /// grid held.
        /// </summary>
        public void AddFilterGrid(ZFilterActiveX activeX)
        {
            if (FilterGrids == null)
            {
                FilterGrids = new Dictionary<int, ZFilterActiveX>();
            }
            if (FilterConfigs == null)
            {
                FilterConfigs = new Dictionary<int, GridProperties>();
            }
            if (GainersLosersGrids == null)
            {
                GainersLosersGrids = new Dictionary<int, ZFilterActiveX>();
            }

            if (activeX != null)
            {
                if (activeX.XSecondGainersLosersGrid)
                {
                    if (!GainersLosersGrids.ContainsKey(activeX.FormID))
                    {
                        GainersLosersGrids.Add(activeX.FormID, activeX);
                    }
                    else
                    {
                        GainersLosersGrids[activeX.FormID] = activeX;
                    }
                }
                else
                {
                    if (!FilterGrids.ContainsKey(activeX.FormID))
                    {
                        FilterGrids.Add(activeX.FormID, activeX);
                    }
                    else
                    {
                        FilterGrids[activeX.FormID] = activeX;
                    }
                    if (!FilterConfigs.ContainsKey(activeX.FormID))
                    {
                        FilterConfigs.Add(activeX.FormID, new GridProperties(activeX.FormID, activeX.BrazilScanDisplay));
                    }

                    activeX.strConfigSignal = FilterConfigs[activeX.FormID].Config;
                    activeX.strConfigForWebPage = FilterConfigs[activeX.FormID].WebConfig;
                    activeX.XAutoRefresh = FilterConfigs[activeX.FormID].AutoRefresh;
                }
            }

        }

        /// <summary>
        /// Removes a grid only when the grid registered for its ID Equals it, so closing an older
        /// window cannot unregister a newer grid with the same ID. For a paid user, or a free user
        /// with more than one filter config, the form's config is removed and its scan stopped; a
        /// free user's last config stays. Saves unless the program is closing.
        /// </summary>
        public void RemoveFilterGrid(ZFilterActiveX activeX, bool bSecondGainersLosersGrid)
        {
            // Signals ResetEvent so that a filter batch handler waiting on it can proceed.
            ResetEvent.Set();
            if (bSecondGainersLosersGrid == true)
            {
                if (GainersLosersGrids.ContainsKey(activeX.FormID) && GainersLosersGrids[activeX.FormID].Equals(activeX))
                {
                    GainersLosersGrids.Remove(activeX.FormID);
                }
            }
            else
            {
                if (FilterGrids.ContainsKey(activeX.FormID) && FilterGrids[activeX.FormID].Equals(activeX))
                {
                    FilterGrids.Remove(activeX.FormID);
                    if (!FreeUser || (FilterConfigs.ContainsKey(activeX.FormID) && FilterConfigs.Count > 1))
                    {
                        FilterConfigs.Remove(activeX.FormID);
                        StopFilterScan(activeX.FormID);
                    }
                }
            }
            if (AppClosing == false)
            {
                SaveAllForms("");
            }
        }

        /// <summary>
        /// Free users only. ShowAlerts is read only by the signal batch handler, so turning it off
        /// here also discards signal batches until a later connect turns it back on.
        /// </summary>
        internal void KillFilterConnection()
        {
            if (FreeUser && _filterTask != null)
            {
                ShowAlerts = false;
                _filterTask.StopFilters();
            }
        }

        /// <summary>
        /// Stores the config, creating an entry with the given BrazilScan flag when none exists,
        /// always saves, and sends the config through Connect2FilterServer when bReconnect is true.
        /// Unlike setNewConfig, it updates an existing entry whatever its type.
        /// </summary>
        public void setNewFilterConfig(int formID, string config, string webConfig, bool bReconnect, bool bBrazilScan)
        {
            //Only resend configs when they are edited
            if (FilterConfigs.ContainsKey(formID))
            {
                FilterConfigs[formID].Config = config;
                FilterConfigs[formID].WebConfig = webConfig;
            }
            else
            {
                FilterConfigs.Add(formID, new GridProperties(formID, config, webConfig, bBrazilScan));
            }
            
            SaveConfigToXML(""); // Save the config we just reset

            if (bReconnect)
            {
                Connect2FilterServer(formID);
            }
        }

        /// <summary>
        /// Reuses a connected filter task rather than rebuilding it.
        /// </summary>
        public void Connect2FilterServer(int formID)
        {
            Connect2FilterServer(formID, false);
        }

        /// <summary>
        /// Does nothing while closing or while AllowConnect is false. Otherwise it flags the form
        /// as sending, then either builds a new shared FilterTask or sends this form's settings
        /// over the existing task. A new task is built when none exists, when bReconnect is true,
        /// or when the current one reports disconnected. List scans send their filter and sort
        /// settings; gainers/losers forms send exchange flags and the minimum volume and price. An
        /// unknown form ID throws KeyNotFoundException.
        /// </summary>
        public void Connect2FilterServer(int formID, bool bReconnect)
        {
            if (AppClosing)
                return;

            // Releases any batch handler waiting on ResetEvent before the task may be replaced.
            ResetEvent.Set();

            if (AllowConnect)
            {
                FilterConfigs[formID].SendConfigToServer = true;
                if (_timerInterval < 0.4 || _timerInterval > 5)
                {
                    _timerInterval = 1;
                }

                // Raises the shared attempt counter, which only the signal connect paths reset.
                iTimesTriedConnect++;

                // With bReconnect, the current task stops every filter and is dropped, so the code
                // below builds a new one.
                if (bReconnect)
                {
                    if (_filterTask != null)
                    {
                        _filterTask.StopFilters();
                    }
                    _filterTask = null;
                }

                string ip = ZenronexConfig.FilterServerIP;
                string port = ZenronexConfig.FilterServerPort;

                // A task that reports itself disconnected is dropped without being stopped, and a
                // new one is built below.
                if (_filterTask != null && _filterTask.IsConnected() == false)
                {
                    _filterTask = null;
                }
                
                if (_filterTask == null)
                {
                    // The form that triggers the new connection supplies the login request: its
                    // filter config and sort settings for a list scan, or its market flags and
                    // minimums for gainers/losers.
                    if (FilterConfigs[formID].GainersLosers == false)
                    {
                        _filterTask = new FilterTask(_timerInterval, 10, 0, Zenronex.FilterAction.Login, new object[] { FilterConfigs[formID].FilterConfig, true }, ip, port, UserName, Password, formID, FilterConfigs[formID].SortCol, FilterConfigs[formID].SortOrder, FilterConfigs[formID].AutoRefresh, _channels);
                    }
                    else
                    {
                        _filterTask = new FilterTask(_timerInterval, 10, 0, Zenronex.FilterAction.Login, new object[] { FilterConfigs[formID].FilterConfig, true }, ip, port, UserName, Password, formID, FilterConfigs[formID].GetNYSE, FilterConfigs[formID].GetNASDAQ, FilterConfigs[formID].MinVolume.ToString(), FilterConfigs[formID].MinLastPrice.ToString(), _channels);
                    }
                    _filterTask.OnLoginReceivedHandle += new OnLoginReceivedHandler(OnLoginReceivedEvent);
                    // Unlike the signal paths, there is no retry or server switch here: one
                    // failure leads straight to the market-hours and network checks.
                    if (_filterTask.CouldNotConnect)
                    {
                        // display a message if the zenronex market is closed
                        DateTime easternTime = TimeZoneInfo.ConvertTimeBySystemTimeZoneId(DateTime.UtcNow, "Eastern Standard Time");
                        if (easternTime.TimeOfDay < new TimeSpan(7, 00, 00) ||
                            easternTime.TimeOfDay > new TimeSpan(20, 00, 00))
                        {
                            MessageForm.Show("The U.S. stock market is currently closed. Please log back in between 7am and 8pm EST. Thank You.", SignalActiveX.Data.CobrandData.ProgramName);
                            return;
                        }
                        //else - Validate Internet
                        else if (SignalsManager.IsConnected())
                        {
                            GetNewZenronexIPs();
                        }
                        else
                        {
                            MessageForm.Show("Your internet seems to be disconnected.  Please reconnect, then try restarting Zenronex.  Thank you.", "Zenronex");
                            Environment.Exit(0);
                            return;
                        }
                    }
                    else
                    {

                        // Track the filter request on the first connect
                        NewZenronexDBDAL.TrackUser(NewZenronexID
                                 , ZenronexUser.Instance.UserName
                                , FilterConfigs[formID].GainersLosers ? NewZenronexDBDAL.ZenronexActions.FilterScan : NewZenronexDBDAL.ZenronexActions.GainersLosers
                                , FilterConfigs[formID].FilterConfig + " <BR/> " + FilterConfigs[formID].WebConfig);


                        // Batches from the new task go to _filterTask_Completed; the handler is
                        // attached before Start.
                        _filterTask.Completed += _filterTask_Completed;
                        _filterTask.Start();
                    }
                }
                else
                {
                    if (FilterConfigs[formID].GainersLosers == false)
                    {
                        // The existing connection is reused: this form's settings are sent over it
                        // and the request is recorded.
                        _filterTask.SendNewConfig(FilterConfigs[formID].FilterConfig, formID, FilterConfigs[formID].SortCol, FilterConfigs[formID].SortOrder, FilterConfigs[formID].AutoRefresh);

                        ///// TRACK
                        NewZenronexDBDAL.TrackUser(NewZenronexID
                                , ZenronexUser.Instance.UserName
                               , NewZenronexDBDAL.ZenronexActions.FilterScan
                               , FilterConfigs[formID].FilterConfig + " <BR/> " + FilterConfigs[formID].WebConfig);
                    }
                    else
                    {
                        // Gainers/losers forms send their market flags and minimums, with volume
                        // and price passed as text formatted in the current culture.
                        _filterTask.SendGainersLosers(formID, FilterConfigs[formID].GetNYSE, FilterConfigs[formID].GetNASDAQ, FilterConfigs[formID].MinVolume.ToString(), FilterConfigs[formID].MinLastPrice.ToString());

                        ///// TRACK
                        NewZenronexDBDAL.TrackUser(NewZenronexID
                                , ZenronexUser.Instance.UserName
                               , NewZenronexDBDAL.ZenronexActions.GainersLosers
                               , FilterConfigs[formID].FilterConfig + " <BR/> " + FilterConfigs[formID].WebConfig);
                    }
                }
            }

            // Also reached when AllowConnect is false, turning alert display back on.
            ShowAlerts = true;

        }//Connect2FilterServer

        /// <summary>
        /// Handles one filter batch at a time: it waits on ResetEvent, resets it, and sets it again
        /// in finally. Every form seen in the batch is frozen on its first item and unfrozen in
        /// finally. A clear item empties the form's main grid, and for a gainers/losers form also
        /// its second grid. Other items go to the main grid for list scans; for gainers/losers
        /// forms, rows with positive net change go to the main grid and the rest to the second one.
        /// Exceptions are swallowed.
        /// </summary>
        public void _filterTask_Completed(object sender, Zenronex.AsynSignalTaskCompletedEventArgs e)
        {
            Console.WriteLine("WAITING");
            ResetEvent.WaitOne();
            Console.WriteLine("CONTINUE PROCESSING");
            ResetEvent.Reset();
            List<int> formIDs = new List<int>();

            
            try
            {
                Console.WriteLine("lock filter task");
                object[] result = (object[])e.Result;

                if (result.Length > 0)
                {
                    // Unlike the signal handler, this works on the task's own list and empties it
                    // while reading.
                    ArrayList entityList = (ArrayList)result[0];

                    int intCount = 0;
                    // Counted before the per-form checks, so items for closed forms are included.
                    TotalSignals += entityList.Count;
                    while (entityList.Count > 0)
                    {
                        intCount++;

                        FilterData svEntity = (FilterData)entityList[0];
                        entityList.RemoveAt(0);

                        if (FilterGrids.ContainsKey(svEntity.m_FormID))
                        {
                            // formIDs records each form frozen in this batch, so finally can
                            // unfreeze exactly those forms.
                            if (!formIDs.Contains(svEntity.m_FormID))
                            {
                                formIDs.Add(svEntity.m_FormID);
                                FilterGrids[svEntity.m_FormID].StartFreeze(true);
                            }

                            if (FilterGrids.ContainsKey(svEntity.m_FormID))
                            {
                                if (svEntity.ClearForm)
                                {
                                    // XFilterScanDisplay false marks a gainers/losers form;
                                    // SetFilterFormGainersLosers sets it.
                                    if (FilterGrids[svEntity.m_FormID].XFilterScanDisplay == false)
                                    {
                                        if (GainersLosersGrids.ContainsKey(svEntity.m_FormID))
                                        {
                                            GainersLosersGrids[svEntity.m_FormID].ClearTheGrid();
                                        }
                                    }
                                    FilterGrids[svEntity.m_FormID].ClearTheGrid();
                                }
                                else
                                {
                                    if(FilterGrids[svEntity.m_FormID].XFilterScanDisplay == false)
                                    {
                                        // Net change above zero goes to the main grid and zero or
                                        // below goes to the second grid, so +0.5 lands in the main
                                        // grid while 0 and -0.2 land in the second.
                                        if(svEntity.m_netchange > 0)
                                        {
                                            FilterGrids[svEntity.m_FormID].StartSendData(sender, svEntity);
                                        }
                                        else
                                        {
                                            if(GainersLosersGrids.ContainsKey(svEntity.m_FormID))
                                            {
                                                // Delivery here runs under the static filterSyncRoot
                                                // lock.
                                                lock (filterSyncRoot)
                                                {
                                                    GainersLosersGrids[svEntity.m_FormID].StartSendData(sender, svEntity);
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        lock (filterSyncRoot)
                                        {
                                            FilterGrids[svEntity.m_FormID].StartSendData(sender, svEntity);
                                        }
                                    }
                                }
                            }
                        }
                        // Console output only: a clear item prints the collected symbols and
                        // starts the list over.
                        if (svEntity.ClearForm)
                        {
                            System.Console.WriteLine("{0}\r\nCLEAR FORM {1}", symbols, svEntity.m_FormID);
                            symbols = "";
                        }
                        else
                        {
                            symbols += svEntity.m_FormID + ":" + svEntity.m_symbol + "||";
                        }
                    }
                    if (symbols.Length > 0)
                    {
                        System.Console.WriteLine("Sent to form: " + symbols);
                        symbols = "";
                    }
                }
                Console.WriteLine("unlock filter task");
            }
            catch
            {
            }
            finally
            {
                // Unfreezes only the forms that still have a main grid.
                if (FilterGrids.Count > 0 && formIDs.Count > 0)
                {
                    foreach (int formID in formIDs)
                    {
                        if (FilterGrids.ContainsKey(formID))
                        {
                            FilterGrids[formID].StartFreeze(false);
                        }
                    }
                }
                formIDs.Clear();
                formIDs = null;
                // Lets the next waiting batch run, even when this one threw.
                ResetEvent.Set();
                // A full garbage collection follows every filter batch.
                FlushMemory();
            }
        }

        /// <summary>
        /// Picks the lowest free filter ID from 0 upward, so with 0 and 1 taken it returns 2. The
        /// entry stays in memory until the next save.
        /// </summary>
        public int AddNewFilterConfig(bool bBrazilScan)
        {
            bool bFound = false;
            int newNum = 0;
            while (!bFound)
            {
                if (FilterConfigs.ContainsKey(newNum))
                {
                    newNum++;
                }
                else
                {
                    NextFilterFormID = newNum;
                    bFound = true;
                }
            }

            GridProperties gp = new GridProperties(NextFilterFormID, bBrazilScan);
            FilterConfigs.Add(NextFilterFormID, gp);
            
            return NextFilterFormID;
        }

        /// <summary>
        /// These getters throw KeyNotFoundException for an unknown form ID.
        /// </summary>
        public bool GetFilterFormGainersLosers(int formID)
        {
            return FilterConfigs[formID].GainersLosers;
        }

        public bool GetFilterFormBrazilScan(int formID)
        {
            return FilterConfigs[formID].BrazilScan;
        }

        /// <summary>
        /// Also sets the open grid's XFilterScanDisplay to the opposite of the flag, which
        /// _filterTask_Completed uses to route rows. The save happens even during shutdown, and no
        /// reconnect is made.
        /// </summary>
        public void SetFilterFormGainersLosers(int formID, bool bGainersLosers)
        {
            FilterConfigs[formID].GainersLosers = bGainersLosers;
            if (FilterGrids.ContainsKey(formID))
            {
                FilterGrids[formID].XFilterScanDisplay = !bGainersLosers;
            }
            SaveAllForms("");
        }

        /// <summary>
        /// Copies the four gainers/losers settings into the ref arguments; throws
        /// KeyNotFoundException for an unknown form.
        /// </summary>
        public void GetGainersLosersSettings(int formID, ref bool bNYSE, ref bool bNasdaq, ref int minVol, ref double minLastPrice)
        {
            bNYSE = FilterConfigs[formID].GetNYSE;
            bNasdaq = FilterConfigs[formID].GetNASDAQ;
            minVol = FilterConfigs[formID].MinVolume;
            minLastPrice = FilterConfigs[formID].MinLastPrice;
        }

        /// <summary>
        /// Stores and saves the settings without resending them; the next Connect2FilterServer for
        /// the form sends them.
        /// </summary>
        public void SetGainersLosersSettings(int formID, bool bNYSE, bool bNasdaq, int minVol, double minLastPrice)
        {
            FilterConfigs[formID].GetNYSE = bNYSE;
            FilterConfigs[formID].GetNASDAQ = bNasdaq;
            FilterConfigs[formID].MinVolume = minVol;
            FilterConfigs[formID].MinLastPrice = minLastPrice;
            SaveAllForms("");
        }

        public bool GetFormFilterScan(int formID)
        {
            return FilterConfigs[formID].SignalScan;
        }

        public Size GetFilterFormSize(int formID)
        {
            return FilterConfigs[formID].FormSize;
        }

        public Point GetFilterFormLocation(int formID)
        {
            return FilterConfigs[formID].FormLocation;
        }

        /// <summary>
        /// Ignores unknown forms; saves unless the program is closing.
        /// </summary>
        public void SetFilterFormSizeAndLocation(int formID, Size size, Point location)
        {
            if (FilterConfigs.ContainsKey(formID))
            {
                FilterConfigs[formID].FormSize = size;
                FilterConfigs[formID].FormLocation = location;
                if (AppClosing == false)
                {
                    SaveAllForms("");
                }
            }
        }

        /// <summary>
        /// Throws KeyNotFoundException for an unknown form; saves unless the program is closing.
        /// </summary>
        public void SetFilterScan(int formID, bool bFilterScan)
        {
            FilterConfigs[formID].SignalScan = bFilterScan;

            if (AppClosing == false)
            {
                SaveAllForms("");
            }
        }

        public void SetFilterBrazilScan(int formID, bool bBrazilScan)
        {
            if (FilterConfigs.ContainsKey(formID))
            {
                FilterConfigs[formID].BrazilScan = bBrazilScan;

                if (AppClosing == false)
                {
                    SaveAllForms("");
                }
            }
        }

        /// <summary>
        /// Stores both flags and saves, then resends the form's config with a reconnect through
        /// setNewFilterConfig, which saves again. When auto-refresh is turned off, the form's
        /// filter is first stopped on the current task.
        /// </summary>
        public void SetFilterAutoRefresh(int formID, bool bAutoRefresh, bool bBrazilScan)
        {
            FilterConfigs[formID].AutoRefresh = bAutoRefresh;
            FilterConfigs[formID].BrazilScan = bBrazilScan;
            if (AppClosing == false)
            {
                SaveAllForms("");
            }

            if (bAutoRefresh == true)
            {
                setNewFilterConfig(formID, FilterConfigs[formID].FilterConfig, FilterConfigs[formID].WebConfig, true, bBrazilScan);
            }
            else
            {
                if (_filterTask != null)
                {
                    _filterTask.StopFilter(formID);
                }
                setNewFilterConfig(formID, FilterConfigs[formID].FilterConfig, FilterConfigs[formID].WebConfig, true, bBrazilScan);
            }
        }

        /// <summary>
        /// Ignores unknown forms. Otherwise it stores the sort and BrazilScan settings, stops the
        /// form's filter on the current task, and passes bReconnect on to setNewFilterConfig; with
        /// false, the filter stays stopped until the form is next connected.
        /// </summary>
        public void SetFilterSortColOrder(int formID, string sortCol, string sortOrder, bool bReconnect, bool bBrazilScan)
        {
            //Only resend configs when they are edited
            if (FilterConfigs.ContainsKey(formID))
            {
                FilterConfigs[formID].SortCol = sortCol;
                FilterConfigs[formID].SortOrder = sortOrder;
                FilterConfigs[formID].BrazilScan = bBrazilScan;
                if (AppClosing == false)
                {
                    SaveAllForms("");
                }
                if (_filterTask != null)
                {
                    _filterTask.StopFilter(formID);
                }
                setNewFilterConfig(formID, FilterConfigs[formID].FilterConfig, FilterConfigs[formID].WebConfig, bReconnect, bBrazilScan);
            }
        }

        public void SetFilterFormTitle(int formID, string title)
        {
            FilterConfigs[formID].FormTitle = title;

            if (AppClosing == false)
            {
                SaveAllForms("");
            }
        }

        /// <summary>
        /// Unknown forms get the fallback title "Filter Scan".
        /// </summary>
        public string GetFilterFormTitle(int formID)
        {
            if (FilterConfigs.ContainsKey(formID))
            {
                return FilterConfigs[formID].FormTitle;
            }
            else
            {
                return "Filter Scan";
            }
        }


        /// <summary>
        /// Null until Connect2NewsServer runs, and null again after the last news config is
        /// removed.
        /// </summary>
        public Zenronex.NewsServerClient NEWS_CLIENT { get { return _newsClient; } }

        // For NewsScan
        public int AddNewNewsConfig()
        {
            // Picks the lowest free ID starting at 1 rather than 0: with 1 and 2 taken it returns
            // 3.
            bool bFound = false;
            int newNum = 1;
            while (!bFound)
            {
                if (NewsConfigs.ContainsKey(newNum))
                {
                    newNum++;
                }
                else
                {
                    NextNewsFormID = newNum;
                    bFound = true;
                }
            }

            SignalActiveX.Data.NewsData gp = new SignalActiveX.Data.NewsData(NextFormID, true);
            NewsConfigs.Add(NextNewsFormID, gp);

            return NextNewsFormID;
        }

        /// <summary>
        /// Changes memory only; the values reach the file with the next save of any form.
        /// </summary>
        public void SetNewsFormSizeAndLocation(int formID, Size size, Point Location)
        {
            if (NewsConfigs.ContainsKey(formID))
            {
                NewsConfigs[formID].FormSize = size;
                NewsConfigs[formID].FormLocation = Location;
            }
        }

        /// <summary>
        /// Memory only; news titles are not part of the settings file.
        /// </summary>
        public void SetNewsFormTitle(int formID, string title)
        {
            if (NewsConfigs.ContainsKey(formID))
            {
                NewsConfigs[formID].Title = title;
            }
        }

        /// <summary>
        /// Unknown forms get the fallback title "News Scan".
        /// </summary>
        public string GetNewsFormTitle(int formID)
        {
            if (NewsConfigs.ContainsKey(formID))
            {
                return NewsConfigs[formID].Title;
            }
            else
            {
                return "News Scan";
            }
            
        }

        /// <summary>
        /// Unknown forms get a default size of 1000 by 800, and the location getter below defaults
        /// to (100,100).
        /// </summary>
        public Size GetNewsFormSize(int formID)
        {
            if (NewsConfigs.ContainsKey(formID))
            {
                return NewsConfigs[formID].FormSize;
            }
            else
            {
                return new Size(1000, 800);
            }

        }

        public Point GetNewsFormLocation(int formID)
        {
            if (NewsConfigs.ContainsKey(formID))
            {
                return NewsConfigs[formID].FormLocation;
            }
            else
            {
                return new Point(100, 100);
            }

        }

        /// <summary>
        /// Throws KeyNotFoundException for an unknown form.
        /// </summary>
        public string GetNewsSettings(int formID)
        {
            return NewsConfigs[formID].NewsSettingsStr;
        }

        /// <summary>
        /// Adds or removes one news type in memory; the change is written with the next save.
        /// Throws KeyNotFoundException for an unknown form.
        /// </summary>
        public void SetNewsSetting(int formID, SignalActiveX.Data.NewsConstants.NewsSourceAndType type, bool bAdd)
        {
            if (bAdd)
            {
                NewsConfigs[formID].AddNewsSetting(type);
            }
            else
            {
                NewsConfigs[formID].RemoveNewsSetting(type);
            }
        }

        /// <summary>
        /// Removes the grid from the list that bStreamingNews selects, and the form's config in
        /// either case, saves unless the program is closing, and closes the news client once no
        /// news config is left. AddNewsGrid gives query grids no config, so open query grids do not
        /// keep the client alive.
        /// </summary>
        public void RemoveNewsGrid(int formID, bool bStreamingNews)
        {
            if (bStreamingNews)
            {
                if (StreamingNewsGrids.ContainsKey(formID))
                {
                    StreamingNewsGrids.Remove(formID);
                }
            }
            else//IS PLAIN EVENT TO QUERY NEWS
            {
                if (QueryNewsGrids.ContainsKey(formID))
                {
                    QueryNewsGrids.Remove(formID);
                }                
            }

            if (NewsConfigs.ContainsKey(formID))
            {
                NewsConfigs.Remove(formID);
            }
            
            if (AppClosing == false)
            {
                SaveAllForms("");
            }
            if (NewsConfigs.Count == 0 && _newsClient != null)
            {
                _newsClient.KillConnection();
                _newsClient = null;
            }
        }

        /// <summary>
        /// Registers or replaces the grid in the streaming or query list according to
        /// XStreamingNews, and creates a default config only for a streaming grid that has none.
        /// </summary>
        public void AddNewsGrid(ZNewsActiveX activeX)
        {
            if (StreamingNewsGrids == null)
            {
                StreamingNewsGrids = new Dictionary<int, ZNewsActiveX>();
            }
            if (NewsConfigs == null)
            {
                NewsConfigs = new Dictionary<int, SignalActiveX.Data.NewsData>();
            }
            if (QueryNewsGrids == null)
            {
                QueryNewsGrids = new Dictionary<int, ZNewsActiveX>();
            }

            if (activeX != null)
            {
                if (activeX.XStreamingNews)
                {
                    if (!StreamingNewsGrids.ContainsKey(activeX.FormID))
                    {
                        StreamingNewsGrids.Add(activeX.FormID, activeX);
                    }
                    else
                    {
                        StreamingNewsGrids[activeX.FormID] = activeX;
                    }                    
                }
                else
                {
                    if (!QueryNewsGrids.ContainsKey(activeX.FormID))
                    {
                        QueryNewsGrids.Add(activeX.FormID, activeX);
                    }
                    else
                    {
                        QueryNewsGrids[activeX.FormID] = activeX;
                    }
                }
            }
            
                if (activeX.XStreamingNews && !NewsConfigs.ContainsKey(activeX.FormID))
                {
                    NewsConfigs.Add(activeX.FormID, new SignalActiveX.Data.NewsData(activeX.FormID, true));
                }

        }

        /// <summary>
        /// Creates the news client at the configured address when none exists. With bReconnect, any
        /// current client is closed first, so a fresh one results.
        /// </summary>
        public void Connect2NewsServer(bool bReconnect)
        {
            if (bReconnect)
            {
                if (_newsClient != null)
                {
                    _newsClient.KillConnection();
                    _newsClient = null;
                }
            }

            if (_newsClient == null)
            {
                _newsClient = new Zenronex.NewsServerClient(ZenronexConfig.NewsIP, ZenronexConfig.NewsPort);
                _newsClient.OnStringArrRecieved += new Zenronex.NewsServerClient.OnStringArrHandler(OnStringArrRecieved);
            }
        }

        /// <summary>
        /// Forwards to OnNewsInfo when a subscriber is set; otherwise the message is dropped.
        /// </summary>
        private void OnStringArrRecieved(StringArrEventArgs e) 
        {
            if (OnNewsInfo != null)
            {
                OnNewsInfo(e);
            }
        }

        /// <summary>
        /// Chart IDs start at 1 and the lowest free one is reused; the new chart is saved right
        /// away, even during shutdown.
        /// </summary>
        public int AddESignalChart(Size size, Point location, ESignalTypes type)
        {
            bool bFound = false;
            int newNum = 1;
            while (!bFound)
            {
                if (ChartConfigs.ContainsKey(newNum))
                {
                    newNum++;
                }
                else
                {
                    NextChartFormID = newNum;
                    bFound = true;
                }
            }

            ChartProperties gp = new ChartProperties(NextChartFormID, size, location, type);
            ChartConfigs.Add(NextChartFormID, gp);

            SaveAllForms("");

            return NextChartFormID;
        }

        /// <summary>
        /// Removes from memory only, and does nothing for an unknown ID; the chart leaves the file
        /// at the next save.
        /// </summary>
        public void RemoveChartForm(int iFormID)
        {
            ChartConfigs.Remove(iFormID);
        }

        /// <summary>
        /// Unknown charts get a default size of 850 by 500, and the location getter below defaults
        /// to (100,100).
        /// </summary>
        public Size GetChartSize(int formID)
        {
            if (ChartConfigs.ContainsKey(formID))
            {
                return ChartConfigs[formID].ChartSize;
            }
            else
            {
                return new Size(850, 500);
            }
        }

        public Point GetChartLocation(int formID)
        {
            if (ChartConfigs.ContainsKey(formID))
            {
                return ChartConfigs[formID].ChartLocation;
            }
            else
            {
                return new Point(100, 100);
            }
        }

        public ESignalTypes GetESignalFormType(int formID)
        {
            if (ChartConfigs.ContainsKey(formID))
            {
                return ChartConfigs[formID].FormType;
            }
            else
            {
                return ESignalTypes.Chart; // Will default to a security chart
            }
        }

        /// <summary>
        /// Ignores unknown charts; saves unless the program is closing.
        /// </summary>
        public void SetChartSizeAndLocation(int chartID, Size size, Point location)
        {
            if (ChartConfigs.ContainsKey(chartID))
            {
                ChartConfigs[chartID].ChartSize = size;
                ChartConfigs[chartID].ChartLocation = location;

                if (AppClosing == false)
                {
                    SaveAllForms("");
                }
            }
        }

        // Send an e-mail to the zenronex server confirming that they have successfully validated (That they can get our alerts/signals)
        public void SendEmailOrTextValidation(string language)
        {
            // Goes to whichever signal server the backup toggle currently selects.
            if (UseBackupIP == false)
            {
                SignalServerClient.SendValidateMessage(language, ZenronexConfig.ZenronexIP, ZenronexConfig.ZenronexPort);
            }
            else
            {
                SignalServerClient.SendValidateMessage(language, ZenronexConfig.BackupIP, ZenronexConfig.BackupPort);
            }
            
        }

        /// <summary>
        /// Makes the same primary-or-backup choice as the signal session.
        /// </summary>
        public void SendCustomSignalRequestMessage()
        {
            string ip = ZenronexConfig.ZenronexIP;
            string port = ZenronexConfig.ZenronexPort;
            if (UseBackupIP)
            {
                ip = ZenronexConfig.BackupIP;
                port = ZenronexConfig.BackupPort;
            }
            
            SignalServerClient.SendCustomSignalRequestMessage(ip, port);
        }

        /// <summary>
        /// Does nothing during shutdown. Otherwise any current IOI connection is disconnected and
        /// replaced by a new one at the configured address, and the message handler is attached
        /// before Init is called.
        /// </summary>
        public void ConnectIOI()
        {
            if (AppClosing)
                return;
            
            if (_ioiSockets != null)
            {
                _ioiSockets.Disconnect();
            }

            _ioiSockets = new SignalActiveX.Data.IOISockets(ZenronexConfig.IOIIP, ZenronexConfig.IOIPort);

            _ioiSockets.OnStringArrRecieved += new Zenronex.OnStringArrHandler(OnIOIInfoReceived);

            _ioiSockets.Init();
        }

        /// <summary>
        /// Disconnects without dropping the object.
        /// </summary>
        public void CloseIOIConnection()
        {
            if (_ioiSockets != null)
            {
                _ioiSockets.Disconnect();
            }
        }

        /// <summary>
        /// Builds a new IOIEntity from the same string array for each open IOI grid, so grids never
        /// share an entity object. With no grids the message is dropped.
        /// </summary>
        public void OnIOIInfoReceived(Zenronex.StringArrEventArgs e)
        {
            if (IOIGrids.Count > 0)
            {
                foreach (KeyValuePair<int, ZIOIGrid> kvp in IOIGrids)
                {
                    kvp.Value.ProcessData(kvp.Value, new SignalActiveX.Data.IOIEntity(e.stringArray));
                }
            }
        }

        /// <summary>
        /// IDs start at 1 and the lowest free one is reused.
        /// </summary>
        public int AddNewIOIConfig()
        {
            bool bFound = false;
            int newNum = 1;
            while (!bFound)
            {
                if (IOIConfigs.ContainsKey(newNum))
                {
                    newNum++;
                }
                else
                {
                    NextIOIFormID = newNum;
                    bFound = true;
                }
            }

            SignalActiveX.Data.IOIData gp = new SignalActiveX.Data.IOIData(NextFormID);
            IOIConfigs.Add(NextIOIFormID, gp);

            return NextIOIFormID;
        }

        /// <summary>
        /// Unknown forms get a default size of 1000 by 800, and the location getter below defaults
        /// to (100,100).
        /// </summary>
        public Size GetIOIFormSize(int formID)
        {
            if (IOIConfigs.ContainsKey(formID))
            {
                return IOIConfigs[formID].FormSize;
            }
            else
            {
                return new Size(1000, 800);
            }

        }

        public Point GetIOIFormLocation(int formID)
        {
            if (IOIConfigs.ContainsKey(formID))
            {
                return IOIConfigs[formID].FormLocation;
            }
            else
            {
                return new Point(100, 100);
            }

        }

        /// <summary>
        /// Memory only; saved with the next save of any form.
        /// </summary>
        public void SetIOISizeAndPosition(int formID, Size size, Point Location)
        {
            if (IOIConfigs.ContainsKey(formID))
            {
                IOIConfigs[formID].FormSize = size;
                IOIConfigs[formID].FormLocation = Location;
            }
        }

        /// <summary>
        /// Registers or replaces the grid by form ID and creates a default config when the form has
        /// none.
        /// </summary>
        public void AddIOIGrid(ZIOIGrid activeX)
        {
            if (IOIGrids == null)
            {
                IOIGrids = new Dictionary<int, ZIOIGrid>();
            }
            if (IOIConfigs == null)
            {
                IOIConfigs = new Dictionary<int, SignalActiveX.Data.IOIData>();
            }

            if (activeX != null)
            {
                if (!IOIGrids.ContainsKey(activeX.FormID))
                {
                    IOIGrids.Add(activeX.FormID, activeX);
                }
                else
                {
                    IOIGrids[activeX.FormID] = activeX;
                }
                if (!IOIConfigs.ContainsKey(activeX.FormID))
                {
                    IOIConfigs.Add(activeX.FormID, new SignalActiveX.Data.IOIData(activeX.FormID));
                }
            }

        }//AddIOIGrid

        /// <summary>
        /// Removes the grid and its config only when the registered grid Equals this one. Once no
        /// IOI grid is left, the IOI connection is disconnected, and the forms are saved unless the
        /// program is closing.
        /// </summary>
        public void RemoveIOIGrid(ZIOIGrid grid)
        {
            if (IOIGrids.ContainsKey(grid.FormID) && IOIGrids[grid.FormID].Equals(grid))
            {
                IOIGrids.Remove(grid.FormID);
                if (IOIConfigs.ContainsKey(grid.FormID))
                {
                    IOIConfigs.Remove(grid.FormID);
                }
            }
            if (IOIGrids.Count == 0)
            {
                _ioiSockets.Disconnect();
            }

            if (AppClosing == false)
            {
                SaveAllForms("");
            }
        }//RemoveIOIGrid

        public SignalActiveX.Data.MadPicksSockets MadPicksSocket
        {
            get { return _madpicksSockets; }
        }

        /// <summary>
        /// Does nothing during shutdown. Otherwise the current MadPicks connection is disconnected
        /// and replaced by one built from the Redis and RabbitMQ server settings plus the MadPicks
        /// host and port. Port text that is not numeric makes Convert.ToInt32 throw here.
        /// </summary>
        public void ConnectMadPicks()
        {
            if (AppClosing)
                return;

            if (_madpicksSockets != null)
            {
                _madpicksSockets.Disconnect();
            }

            _madpicksSockets = new SignalActiveX.Data.MadPicksSockets(ZenronexConfig.RedisServer, ZenronexConfig.RabbitMQServer) { _MPHost = ZenronexConfig.MadPicksIP, _MPPort = Convert.ToInt32(ZenronexConfig.MadPicksPort) };

            _madpicksSockets.Init();
        }

        /// <summary>
        /// IDs start at 1 and the lowest free one is reused.
        /// </summary>
        public int AddNewMadPicksConfig()
        {
            bool bFound = false;
            int newNum = 1;
            while (!bFound)
            {
                if (MadPicksConfigs.ContainsKey(newNum))
                {
                    newNum++;
                }
                else
                {
                    NextMadPicksFormID = newNum;
                    bFound = true;
                }
            }

            SignalActiveX.Data.MadPicksData gp = new SignalActiveX.Data.MadPicksData(NextFormID);
            MadPicksConfigs.Add(NextMadPicksFormID, gp);

            return NextMadPicksFormID;
        }

        /// <summary>
        /// Unknown forms get a default size of 916 by 800, and the location getter below defaults
        /// to (100,100).
        /// </summary>
        public Size GetMadPicksFormSize(int formID)
        {
            if (MadPicksConfigs.ContainsKey(formID))
            {
                return MadPicksConfigs[formID].FormSize;
            }
            else
            {
                return new Size(916, 800);
            }

        }

        public Point GetMadPicksFormLocation(int formID)
        {
            if (MadPicksConfigs.ContainsKey(formID))
            {
                return MadPicksConfigs[formID].FormLocation;
            }
            else
            {
                return new Point(100, 100);
            }

        }

        /// <summary>
        /// Memory only; saved with the next save of any form.
        /// </summary>
        public void SetMadPicksSizeAndPosition(int formID, Size size, Point Location)
        {
            if (MadPicksConfigs.ContainsKey(formID))
            {
                MadPicksConfigs[formID].FormSize = size;
                MadPicksConfigs[formID].FormLocation = Location;
            }
        }

        /// <summary>
        /// Registers or replaces the grid and creates a default config when the form has none.
        /// </summary>
        public void AddMadPicksGrid(ZMadPicksGrid activeX)
        {
            if (MadPicksGrids == null)
            {
                MadPicksGrids = new Dictionary<int, ZMadPicksGrid>();
            }
            if (MadPicksConfigs == null)
            {
                MadPicksConfigs = new Dictionary<int, SignalActiveX.Data.MadPicksData>();
            }

            if (activeX != null)
            {
                if (!MadPicksGrids.ContainsKey(activeX.FormID))
                {
                    MadPicksGrids.Add(activeX.FormID, activeX);
                }
                else
                {
                    MadPicksGrids[activeX.FormID] = activeX;
                }
                if (!MadPicksConfigs.ContainsKey(activeX.FormID))
                {
                    MadPicksConfigs.Add(activeX.FormID, new SignalActiveX.Data.MadPicksData(activeX.FormID));
                }
            }

        }//AddMadPicksGrid

        /// <summary>
        /// Follows the same removal rule as RemoveIOIGrid: the grid must Equals the registered one,
        /// and the connection is disconnected when no grid remains.
        /// </summary>
        public void RemoveMadPicksGrid(ZMadPicksGrid grid)
        {
            if (MadPicksGrids.ContainsKey(grid.FormID) && MadPicksGrids[grid.FormID].Equals(grid))
            {
                MadPicksGrids.Remove(grid.FormID);
                if (MadPicksConfigs.ContainsKey(grid.FormID))
                {
                    MadPicksConfigs.Remove(grid.FormID);
                }
            }
            if (MadPicksGrids.Count == 0)
            {
                _madpicksSockets.Disconnect();
            }

            if (AppClosing == false)
            {
                SaveAllForms("");
            }
        }//RemoveMadPicksGrid

        public SignalActiveX.Data.MOCImbalanceSockets MOCImbalanceSocket
        {
            get { return _mocimbalanceSockets; }
        }

        /// <summary>
        /// Does nothing during shutdown. Otherwise the current MOC imbalance connection is replaced
        /// by one built from the Redis and RabbitMQ server settings.
        /// </summary>
        public void ConnectMOCImbalance()
        {
            if (AppClosing)
                return;

            if (_mocimbalanceSockets != null)
            {
                _mocimbalanceSockets.Disconnect();
            }

            _mocimbalanceSockets = new SignalActiveX.Data.MOCImbalanceSockets(ZenronexConfig.RedisServer, ZenronexConfig.RabbitMQServer);

            _mocimbalanceSockets.Init();
        }

        /// <summary>
        /// IDs start at 1 and the lowest free one is reused.
        /// </summary>
        public int AddNewMOCImbalanceConfig()
        {
            bool bFound = false;
            int newNum = 1;
            while (!bFound)
            {
                if (MOCImbalanceConfigs.ContainsKey(newNum))
                {
                    newNum++;
                }
                else
                {
                    NextMOCImbalanceFormID = newNum;
                    bFound = true;
                }
            }

            SignalActiveX.Data.MOCImbalanceData gp = new SignalActiveX.Data.MOCImbalanceData(NextFormID);
            MOCImbalanceConfigs.Add(NextMOCImbalanceFormID, gp);

            return NextMOCImbalanceFormID;
        }

        /// <summary>
        /// Unknown forms get a default size of 916 by 800, and the location getter below defaults
        /// to (100,100).
        /// </summary>
        public Size GetMOCImbalanceFormSize(int formID)
        {
            if (MOCImbalanceConfigs.ContainsKey(formID))
            {
                return MOCImbalanceConfigs[formID].FormSize;
            }
            else
            {
                return new Size(916, 800);
            }

        }

        public Point GetMOCImbalanceFormLocation(int formID)
        {
            if (MOCImbalanceConfigs.ContainsKey(formID))
            {
                return MOCImbalanceConfigs[formID].FormLocation;
            }
            else
            {
                return new Point(100, 100);
            }

        }

        /// <summary>
        /// Memory only; saved with the next save of any form.
        /// </summary>
        public void SetMOCImbalanceSizeAndPosition(int formID, Size size, Point Location)
        {
            if (MOCImbalanceConfigs.ContainsKey(formID))
            {
                MOCImbalanceConfigs[formID].FormSize = size;
                MOCImbalanceConfigs[formID].FormLocation = Location;
            }
        }

        /// <summary>
        /// Registers or replaces the grid and creates a default config when the form has none.
        /// </summary>
        public void AddMOCImbalanceGrid(ZMOCImbalanceGrid activeX)
        {
            if (MOCImbalanceGrids == null)
            {
                MOCImbalanceGrids = new Dictionary<int, ZMOCImbalanceGrid>();
            }
            if (MOCImbalanceConfigs == null)
            {
                MOCImbalanceConfigs = new Dictionary<int, SignalActiveX.Data.MOCImbalanceData>();
            }

            if (activeX != null)
            {
                if (!MOCImbalanceGrids.ContainsKey(activeX.FormID))
                {
                    MOCImbalanceGrids.Add(activeX.FormID, activeX);
                }
                else
                {
                    MOCImbalanceGrids[activeX.FormID] = activeX;
                }
                if (!MOCImbalanceConfigs.ContainsKey(activeX.FormID))
                {
                    MOCImbalanceConfigs.Add(activeX.FormID, new SignalActiveX.Data.MOCImbalanceData(activeX.FormID));
                }
            }

        }//AddMOCImbalanceGrid

        /// <summary>
        /// Follows the same removal rule as RemoveIOIGrid, disconnecting the MOC imbalance
        /// connection when no grid remains.
        /// </summary>
        public void RemoveMOCImbalanceGrid(ZMOCImbalanceGrid grid)
        {
            if (MOCImbalanceGrids.ContainsKey(grid.FormID) && MOCImbalanceGrids[grid.FormID].Equals(grid))
            {
                MOCImbalanceGrids.Remove(grid.FormID);
                if (MOCImbalanceConfigs.ContainsKey(grid.FormID))
                {
                    MOCImbalanceConfigs.Remove(grid.FormID);
                }
            }
            if (MOCImbalanceGrids.Count == 0)
            {
                _mocimbalanceSockets.Disconnect();
            }

            if (AppClosing == false)
            {
                SaveAllForms("");
            }
        }//RemoveMOCImbalanceGrid

        /// <summary>
        /// Adds one menu item per tutorial returned by the database, named toolStripVideo_ plus its
        /// ID, with the ID stored in Tag. A click closes the drop-down, looks up the page for that
        /// ID and opens it through Process.Start; any failure is logged.
        /// </summary>
        public void AddVideoMenuOptions(ToolStripMenuItem videoHeader)
        {
            Dictionary<int, string> videoTutorials = NewZenronexDBDAL.GetVideoTutorials();
            foreach (KeyValuePair<int, string> kvp in videoTutorials)
            {
                ToolStripMenuItem tmi = new ToolStripMenuItem(kvp.Value);
                tmi.Name = "toolStripVideo_" + kvp.Key;
                tmi.Tag = kvp.Key.ToString();
                // tmi is declared inside the loop, so each handler captures its own menu item.
                tmi.Click += (sender, e) =>
                {
                    try
                    {

                        if (tmi != null)
                        {
                            tmi.HideDropDown();
                        }
                        // The ID is read back from the item's Tag.
                        string webPage = NewZenronexDBDAL.GetVideoWebPage(Int32.Parse(tmi.Tag.ToString()));
                        Process.Start(webPage);
                    }
                    catch (Exception ex)
                    {
                        Loggers.ExceptionLogger.WriteLogWithTime(ex);
                    }
                };

                videoHeader.DropDownItems.Add(tmi);
            }
        }//AddVideoMenuOptions

        /* Gather Column Information from grids to Save to XML*/
        private void SaveColOrder(DataGridView dgv, ref Dictionary<string, ColumnOrderItem> cols)
        {
            // Copies each named column's index, display index, visibility and width into the
            // dictionary, replacing entries by name, then saves all forms unless the program is
            // closing. Entries for columns no longer in the grid are kept. cols is passed by ref
            // so that a null dictionary can be replaced inside the config object.
            if (cols == null)
            {
                cols = new Dictionary<string, ColumnOrderItem>();
            }
            StringBuilder sb = new StringBuilder();
            if (dgv.Columns.Count > 0)
            {
                ColumnOrderItem column;
                foreach (DataGridViewColumn dgvCol in dgv.Columns)
                {
                    if (dgvCol.Name != null)
                    {
                        column = new ColumnOrderItem();
                        column.Name = dgvCol.Name;
                        column.ColumnIndex = dgvCol.Index;
                        column.DisplayIndex = dgvCol.DisplayIndex;
                        column.Visible = dgvCol.Visible;
                        column.Width = dgvCol.Width;

                        sb.AppendFormat("{0} {1}: {2} |", dgvCol.Index, dgvCol.Name, dgvCol.Visible);
                        if (!cols.ContainsKey(dgvCol.Name))
                        {
                            cols.Add(column.Name, column);
                        }
                        else
                        {
                            cols[dgvCol.Name] = column; // Replace it
                        }
                    }
                }
                Console.WriteLine(sb.ToString());
            }
            if (AppClosing == false)
            {
                SaveAllForms("");
            }
        }//SaveColOrder

        /* Get Column Information from XML and Set Width, Visibility and DisplayIndex*/
        private void SetColOrder(DataGridView dgv, Dictionary<string, ColumnOrderItem> cols)
        {
            // Applies the saved display index, visibility and width to columns found by name;
            // columns without an entry are left alone. The first exception, such as a display
            // index out of range, ends the loop, is logged with the last matched column, and
            // leaves later columns unchanged.
            StringBuilder sb = new StringBuilder();
            string colName = "";
            try
            {
                for (int i = 0; i < dgv.Columns.Count; i++)
                {
                    if (cols.ContainsKey(dgv.Columns[i].Name))
                    {
                        colName = cols[dgv.Columns[i].Name].Name;
                        dgv.Columns[i].DisplayIndex = cols[dgv.Columns[i].Name].DisplayIndex;
                        dgv.Columns[i].Visible = cols[dgv.Columns[i].Name].Visible;
                        dgv.Columns[i].Width = cols[dgv.Columns[i].Name].Width;

                        sb.Append(dgv.Columns[i].Name + "_" + cols[dgv.Columns[i].Name].DisplayIndex + "|");
                    }
                }
            }
            catch (Exception ex)
            {
                sb.AppendFormat("ERROR WITH: {0}", colName);
                Zenronex.Loggers.ExceptionLogger.WriteLogWithTime(ex);
            }
            Console.WriteLine("cols: " + sb.ToString());
        }//SetColOrder

        /* Fill grid based on colForms*/
        private void AddColumns(Dictionary<string, ColumnOrderItem> columns, DataGridView dgv)
        {
            // Adds read-only text columns in display order by scanning the dictionary once for
            // each position from 0 to Count-1. A column whose DisplayIndex is outside that range
            // is not added, and columns that share a position are both added there. For example,
            // display indexes 0, 2 and 5 give two columns.
            if (columns.Count > 0)
            {
                for (int x = 0; x < columns.Count; ++x)
                {
                    foreach (KeyValuePair<string, ColumnOrderItem> kvp in columns)
                    {
                        if (kvp.Value.DisplayIndex == x)
                        {
                            DataGridViewTextBoxColumn column = new DataGridViewTextBoxColumn();
                            column.Name = kvp.Key;
                            column.Width = kvp.Value.Width;
                            column.ReadOnly = true;
                            dgv.Columns.Add(column);
                        }
                    }
                }
            }
        }//AddColumns

        /* Fill Datatable based on colForms*/
        private DataTable CreateDT(Dictionary<string, ColumnOrderItem> columns)
        {
            // Uses the same ordering as AddColumns, but takes column names from each item's Name,
            // which equals the key for dictionaries built in this class. Names containing "ICON"
            // in any case become Bitmap columns; a repeated name makes the DataTable throw.
            DataTable dt = new DataTable("Table1");
            if (columns.Count > 0)
            {
                for (int x = 0; x < columns.Count; ++x)
                {
                    foreach (KeyValuePair<string, ColumnOrderItem> kvp in columns)
                    {
                        if (kvp.Value.DisplayIndex == x)
                        {
                            DataColumn column = new DataColumn(kvp.Value.Name);
                            if (kvp.Value.Name.ToUpper().Contains("ICON"))
                            {
                                dt.Columns.Add(kvp.Value.Name, typeof(System.Drawing.Bitmap)); // need to make sure to dispose of the image
                            }
                            else
                            {
                                dt.Columns.Add(column);
                            }
                        }
                    }
                }
            }
            return dt;
        }//CreateDT

        /// <summary>
        /// Picks the column dictionary for the form type and builds a table from it. An unknown
        /// form, the Chart type, or any exception gives an empty table.
        /// </summary>
        internal DataTable CreateTableFromCols(FormType type,int formID)
        {
            DataTable dt = new DataTable();
            try
            {
                switch (type)
	            {
                    case FormType.Signal:
                        {
                            if (SignalConfigs.ContainsKey(formID))
                            {
                                dt = CreateDT(SignalConfigs[formID].signalScanCols);
                            }
                        }
                        break;
                    case FormType.Filter:
                        {
                            if (FilterConfigs.ContainsKey(formID))
                            {
                                dt = CreateDT(FilterConfigs[formID].listScanCols);
                            }
                        }
                        break;
                    case FormType.IOI:
                        {
                            if (IOIConfigs.ContainsKey(formID))
                            {
                                dt = CreateDT(IOIConfigs[formID].IOIColumns);
                            }
                        }
                        break;
                    case FormType.News:
                        {
                            if (NewsConfigs.ContainsKey(formID))
                            {
                                dt = CreateDT(NewsConfigs[formID].NewsScanColumns);
                            }
                        }
                        break;
                    case FormType.Imbalance:
                        {
                            // Imbalance views belong to IOI forms, so their columns are read from
                            // IOIConfigs.
                            if (IOIConfigs.ContainsKey(formID))
                            {
                                dt = CreateDT(IOIConfigs[formID].ImbalanceColumns);
                            }
                        }
                        break;
                    case FormType.SecondGainersLosers:
                        {
                            if (FilterConfigs.ContainsKey(formID))
                            {
                                dt = CreateDT(FilterConfigs[formID].secondGainersLosersCols);
                            }
                        }
                        break;
                    case FormType.GainersLosers:
                        {
                            if (FilterConfigs.ContainsKey(formID))
                            {
                                dt = CreateDT(FilterConfigs[formID].gainersLosersCols);
                            }
                        }
                        break;
                    case FormType.BreakingNews:
                        {
                            if (SignalConfigs.ContainsKey(formID))
                            {
                                dt = CreateDT(SignalConfigs[formID].breakingNewsCols);
                            }
                        }
                        break;
                    case FormType.MadPicks:
                        {
                            if (MadPicksConfigs.ContainsKey(formID))
                            {
                                dt = CreateDT(MadPicksConfigs[formID].MadPicksColumns);
                            }
                        }
                        break;
                    case FormType.MOCImbalance:
                        {
                            if (MOCImbalanceConfigs.ContainsKey(formID))
                            {
                                dt = CreateDT(MOCImbalanceConfigs[formID].MOCImbalanceColumns);
                            }
                        }
                        break;
	            }
            }
            catch
            {
            }
            return dt;
        }//CreateTableFromCols

        /// <summary>
        /// Adds columns from the dictionary for the form type. Unknown forms add nothing, and an
        /// exception partway through leaves the columns added so far in place.
        /// </summary>
        internal void FillGridFromColumns(FormType type, int formID, DataGridView dgv)
        {
            try
            {
                switch (type)
                {
                    case FormType.Signal:
                        {
                            if (SignalConfigs.ContainsKey(formID))
                            {
                                AddColumns(SignalConfigs[formID].signalScanCols, dgv);
                            }
                        }
                        break;
                    case FormType.Filter:
                        {
                            if (FilterConfigs.ContainsKey(formID))
                            {
                                AddColumns(FilterConfigs[formID].listScanCols, dgv);
                            }
                        }
                        break;
                    case FormType.IOI:
                        {
                            if (IOIConfigs.ContainsKey(formID))
                            {
                                AddColumns(IOIConfigs[formID].IOIColumns, dgv);
                            }
                        }
                        break;
                    case FormType.News:
                        {
                            if (NewsConfigs.ContainsKey(formID))
                            {
                                AddColumns(NewsConfigs[formID].NewsScanColumns, dgv);
                            }
                        }
                        break;
                    case FormType.Imbalance:
                        {
                            if (IOIConfigs.ContainsKey(formID))
                            {
                                AddColumns(IOIConfigs[formID].ImbalanceColumns, dgv);
                            }
                        }
                        break;
                    case FormType.SecondGainersLosers:
                        {
                            if (FilterConfigs.ContainsKey(formID))
                            {
                                AddColumns(FilterConfigs[formID].secondGainersLosersCols, dgv);
                            }
                        }
                        break;
                    case FormType.GainersLosers:
                        {
                            if (FilterConfigs.ContainsKey(formID))
                            {
                                AddColumns(FilterConfigs[formID].gainersLosersCols, dgv);
                            }
                        }
                        break;
                    case FormType.BreakingNews:
                        {
                            if (SignalConfigs.ContainsKey(formID))
                            {
                                AddColumns(SignalConfigs[formID].breakingNewsCols, dgv);
                            }
                        }
                        break;
                    case FormType.MadPicks:
                        {
                            if (MadPicksConfigs.ContainsKey(formID))
                            {
                                AddColumns(MadPicksConfigs[formID].MadPicksColumns, dgv);
                            }
                        }
                        break;
                    case FormType.MOCImbalance:
                        {
                            if (MOCImbalanceConfigs.ContainsKey(formID))
                            {
                                AddColumns(MOCImbalanceConfigs[formID].MOCImbalanceColumns, dgv);
                            }
                        }
                        break;
                }
                
            }
            catch
            {
            }
        }//FillGridFromColumns

        /// <summary>
        /// Returns 0 when the form or column is unknown, either through a key check or through the
        /// catch.
        /// </summary>
        internal int GetColWidth(FormType type, int formID, string colName)
        {
            int width = 0;
            try
            {
                switch (type)
                {
                    case FormType.Signal:
                        {
                            if (SignalConfigs.ContainsKey(formID))
                            {
                                width = SignalConfigs[formID].signalScanCols[colName].Width;
                            }
                        }
                        break;
                    case FormType.Filter:
                        {
                            if (FilterConfigs.ContainsKey(formID))
                            {
                                width = FilterConfigs[formID].listScanCols[colName].Width;
                            }
                        }
                        break;
                    case FormType.IOI:
                        {
                            width = IOIConfigs[formID].IOIColumns[colName].Width;
                        }
                        break;
                    case FormType.News:
                        {
                            width = NewsConfigs[formID].NewsScanColumns[colName].Width;
                        }
                        break;
                    case FormType.Imbalance:
                        {
                            width = IOIConfigs[formID].ImbalanceColumns[colName].Width;
                        }
                        break;
                    case FormType.SecondGainersLosers:
                        {
                            if (FilterConfigs.ContainsKey(formID) && FilterConfigs[formID].secondGainersLosersCols.ContainsKey(colName))
                            {
                                width = FilterConfigs[formID].secondGainersLosersCols[colName].Width;
                            }
                        }
                        break;
                    case FormType.GainersLosers:
                        {
                            if (FilterConfigs.ContainsKey(formID) && FilterConfigs[formID].gainersLosersCols.ContainsKey(colName))
                            {
                                width = FilterConfigs[formID].gainersLosersCols[colName].Width;
                            }
                        }
                        break;
                    case FormType.BreakingNews:
                        {
                            if (SignalConfigs.ContainsKey(formID) && SignalConfigs[formID].breakingNewsCols.ContainsKey(colName))
                            {
                                width = SignalConfigs[formID].breakingNewsCols[colName].Width;
                            }
                        }
                        break;
                    case FormType.MadPicks:
                        {
                            width = MadPicksConfigs[formID].MadPicksColumns[colName].Width;
                        }
                        break;
                    case FormType.MOCImbalance:
                        {
                            width = MOCImbalanceConfigs[formID].MOCImbalanceColumns[colName].Width;
                        }
                        break;
                }
            }
            catch
            {
                width = 0;
            }
            return width;
        }//GetColWidth

        /// <summary>
        /// Returns true when the form or column is unknown, either through a key check or through
        /// the catch.
        /// </summary>
        internal bool GetColVisible(FormType type, int formID, string colName)
        {
            bool visible = true;
            try
            {
                switch (type)
                {
                    case FormType.Signal:
                        {
                            if (SignalConfigs.ContainsKey(formID))
                            {
                                visible = SignalConfigs[formID].signalScanCols[colName].Visible;
                            }
                        }
                        break;
                    case FormType.Filter:
                        {
                            if (FilterConfigs.ContainsKey(formID)&& FilterConfigs[formID].listScanCols.ContainsKey(colName))
                            {
                                visible = FilterConfigs[formID].listScanCols[colName].Visible;
                            }
                        }
                        break;
                    case FormType.IOI:
                        {
                            visible = IOIConfigs[formID].IOIColumns[colName].Visible;
                        }
                        break;
                    case FormType.News:
                        {
                            visible = NewsConfigs[formID].NewsScanColumns[colName].Visible;
                        }
                        break;
                    case FormType.Imbalance:
                        {
                            visible = IOIConfigs[formID].ImbalanceColumns[colName].Visible;
                        }
                        break;
                    case FormType.SecondGainersLosers:
                        {
                            if (FilterConfigs.ContainsKey(formID) && FilterConfigs[formID].secondGainersLosersCols.ContainsKey(colName))
                            {
                                visible = FilterConfigs[formID].secondGainersLosersCols[colName].Visible;
                            }
                        }
                        break;
                    case FormType.GainersLosers:
                        {
                            if (FilterConfigs.ContainsKey(formID) && FilterConfigs[formID].gainersLosersCols.ContainsKey(colName))
                            {
                                visible = FilterConfigs[formID].gainersLosersCols[colName].Visible;
                            }
                        }
                        break;
                    case FormType.BreakingNews:
                        {
                            if (SignalConfigs.ContainsKey(formID) && SignalConfigs[formID].breakingNewsCols.ContainsKey(colName))
                            {
                                visible = SignalConfigs[formID].breakingNewsCols[colName].Visible;
                            }
                        }
                        break;
                    case FormType.MadPicks:
                        {
                            visible = MadPicksConfigs[formID].MadPicksColumns[colName].Visible;
                        }
                        break;
                    case FormType.MOCImbalance:
                        {
                            visible = MOCImbalanceConfigs[formID].MOCImbalanceColumns[colName].Visible;
                        }
                        break;
                }
            }
            catch
            {
                visible = true;
            }
            return visible;
        }//GetColVisible

        /// <summary>
        /// Returns -1 when the form or column is unknown, either through a key check or through the
        /// catch.
        /// </summary>
        internal int GetColDisplayIndex(FormType type, int formID, string colName)
        {
            int displayIndex = -1;
            try
            {
                switch (type)
                {
                    case FormType.Signal:
                        {
                            if (SignalConfigs.ContainsKey(formID))
                            {
                                displayIndex = SignalConfigs[formID].signalScanCols[colName].DisplayIndex;
                            }
                        }
                        break;
                    case FormType.Filter:
                        {
                            if (FilterConfigs.ContainsKey(formID))
                            {
                                displayIndex = FilterConfigs[formID].listScanCols[colName].DisplayIndex;
                            }
                        }
                        break;
                    case FormType.IOI:
                        {
                            displayIndex = IOIConfigs[formID].IOIColumns[colName].DisplayIndex;
                        }
                        break;
                    case FormType.News:
                        {
                            displayIndex = NewsConfigs[formID].NewsScanColumns[colName].DisplayIndex;
                        }
                        break;
                    case FormType.Imbalance:
                        {
                            displayIndex = IOIConfigs[formID].ImbalanceColumns[colName].DisplayIndex;
                        }
                        break;
                    case FormType.SecondGainersLosers:
                        {
                            if (FilterConfigs.ContainsKey(formID))
                            {
                                displayIndex = FilterConfigs[formID].secondGainersLosersCols[colName].DisplayIndex;
                            }
                        }
                        break;
                    case FormType.GainersLosers:
                        {
                            if (FilterConfigs.ContainsKey(formID))
                            {
                                displayIndex = FilterConfigs[formID].gainersLosersCols[colName].DisplayIndex;
                            }
                        }
                        break;
                    case FormType.BreakingNews:
                        {
                            if (SignalConfigs.ContainsKey(formID) && SignalConfigs[formID].breakingNewsCols.ContainsKey(colName))
                            {
                                displayIndex = SignalConfigs[formID].breakingNewsCols[colName].DisplayIndex;
                            }
                        }
                        break;
                    case FormType.MadPicks:
                        {
                            displayIndex = MadPicksConfigs[formID].MadPicksColumns[colName].DisplayIndex;
                        }
                        break;
                    case FormType.MOCImbalance:
                        {
                            displayIndex = MOCImbalanceConfigs[formID].MOCImbalanceColumns[colName].DisplayIndex;
                        }
                        break;
                }
            }
            catch
            {
                displayIndex = -1;
            }
            return displayIndex;
        }//GetColDisplayIndex

        /// <summary>
        /// Each Save helper below stores a grid's columns in the matching dictionary and writes the
        /// file through SaveColOrder. Each Set helper applies the stored columns to a grid. Both do
        /// nothing for an unknown form.
        /// </summary>
        internal void SaveSignalColOrder(int formID, DataGridView dgv)
        {
            if (SignalConfigs.ContainsKey(formID))
            {
                SaveColOrder(dgv, ref SignalConfigs[formID].signalScanCols);
            }
        }//SaveSignalColOrder

        internal void SetSignalColOrder(DataGridView dgv, int formID)
        {
            if (SignalConfigs.ContainsKey(formID))
            {
                SetColOrder(dgv, SignalConfigs[formID].signalScanCols);
            }
        }//SetSignalColOrder

        internal void SetListColOrder(DataGridView dgv, int formID)
        {
            if (FilterConfigs.ContainsKey(formID))
            {
                SetColOrder(dgv, FilterConfigs[formID].listScanCols);
            }
        }//SetListColOrder

        internal void SaveListColOrder(int formID, DataGridView dgv)
        {
            if (FilterConfigs.ContainsKey(formID))
            {
                SaveColOrder(dgv, ref FilterConfigs[formID].listScanCols);
            }
        }//SaveListColOrder

        internal void SetBreakingNewsColOrder(DataGridView dgv, int formID)
        {
            if (SignalConfigs.ContainsKey(formID))
            {
                SetColOrder(dgv, SignalConfigs[formID].breakingNewsCols);
            }
        }//SetBreakingNewsColOrder

        internal void SaveBreakingNewsColOrder(int formID, DataGridView dgv)
        {
            if (SignalConfigs.ContainsKey(formID))
            {
                SaveColOrder(dgv, ref SignalConfigs[formID].breakingNewsCols);
            }
        }//SaveBreakingNewsColOrder

        internal void SaveGainersLosersColOrder(int formID, DataGridView dgv)
        {
            if (FilterConfigs.ContainsKey(formID))
            {
                SaveColOrder(dgv, ref FilterConfigs[formID].gainersLosersCols);
            }
        }//SaveGainersLosersColOrder

        internal void SetGainersLosersColOrder(DataGridView dgv, int formID)
        {
            if (FilterConfigs.ContainsKey(formID))
            {
                SetColOrder(dgv, FilterConfigs[formID].gainersLosersCols);
            }
        }//SetGainersLosersColOrder

        internal void SaveSecondGainersLosersColOrder(int formID, DataGridView dgv)
        {
            if (FilterConfigs.ContainsKey(formID))
            {
                SaveColOrder(dgv, ref FilterConfigs[formID].secondGainersLosersCols);
            }
        }//SaveSecondGainersLosersColOrder

        internal void SetSecondGainersLosersColOrder(DataGridView dgv, int formID)
        {
            if (FilterConfigs.ContainsKey(formID))
            {
                SetColOrder(dgv, FilterConfigs[formID].secondGainersLosersCols);
            }
        }//SetSecondGainersLosersColOrder

        internal void SaveNewsColOrder(int formID, DataGridView dgv)
        {
            if (NewsConfigs.ContainsKey(formID))
            {
                SaveColOrder(dgv, ref NewsConfigs[formID].NewsScanColumns);
            }
        }//SaveNewsColOrder

        internal void SetNewsColOrder(DataGridView dgv, int formID)
        {
            if (NewsConfigs.ContainsKey(formID))
            {
                SetColOrder(dgv, NewsConfigs[formID].NewsScanColumns);
            }
        }//SetNewsColOrder

        internal void SaveIOIColOrder(int formID, DataGridView dgv)
        {
            if (IOIConfigs.ContainsKey(formID))
            {
                SaveColOrder(dgv, ref IOIConfigs[formID].IOIColumns);
            }
        }//SaveIOIColOrder

        internal void SaveMadPicksColOrder(int formID, DataGridView dgv)
        {
            if (MadPicksConfigs.ContainsKey(formID))
            {
                SaveColOrder(dgv, ref MadPicksConfigs[formID].MadPicksColumns);
            }
        }//SaveMadPicksColOrder

        internal void SaveMOCImbalanceColOrder(int formID, DataGridView dgv)
        {
            if (MOCImbalanceConfigs.ContainsKey(formID))
            {
                SaveColOrder(dgv, ref MOCImbalanceConfigs[formID].MOCImbalanceColumns);
            }
        }//SaveMOCImbalanceColOrder

        internal void SetIOIColOrder(DataGridView dgv, int formID)
        {
            if (IOIConfigs.ContainsKey(formID))
            {
                SetColOrder(dgv, IOIConfigs[formID].IOIColumns);
            }
        }//SetIOIColOrder

        internal void SaveImbalanceColOrder(int formID, DataGridView dgv)
        {
            if (IOIConfigs.ContainsKey(formID))
            {
                SaveColOrder(dgv, ref IOIConfigs[formID].ImbalanceColumns);
            }
        }//SaveImbalanceColOrder

        internal void SetImbalanceColOrder(DataGridView dgv, int formID)
        {
            if (IOIConfigs.ContainsKey(formID))
            {
                SetColOrder(dgv, IOIConfigs[formID].ImbalanceColumns);
            }
        }//SetImbalanceColOrder

        /// <summary>
        /// Static, so every instance shares it and both task kinds use it; the constructor sets it
        /// to 1.
        /// </summary>
        private static int _timerInterval = 1000;

        /// <summary>
        /// Lock used only by Instance.
        /// </summary>
        private static object syncRoot = new Object();
        
        /// <summary>
        /// Lock held while _filterTask_Completed delivers some rows to grids.
        /// </summary>
        private static object filterSyncRoot = new Object();
        private static ArrayList filterEntityList = new ArrayList();

        /// <summary>
        /// Selects which column dictionary the column helpers use. Chart has no column dictionary,
        /// and GainersLosers2 is another name for SecondGainersLosers, value 8.
        /// </summary>
        public enum FormType : int
        {
            Signal = 0,
            Filter = 1,
            News = 2,
            IOI = 3,
            Imbalance = 4,
            BreakingNews = 5,
            GainersLosers = 6,
            Chart = 7,
            SecondGainersLosers = 8,
            MadPicks = 9,
            MOCImbalance = 10,
            GainersLosers2 = SecondGainersLosers,
        };
        
        /// <summary>
        /// Several members are aliases that share the value of an earlier member, such as
        /// BreakingNews for NewsScan (14) and Gap for GapUp (2). A switch over this enum therefore
        /// cannot have case labels for both names.
        /// </summary>
        public enum SampleScans : int
        {
            Default = 0,
            Earnings = 1,
            GapUp = 2,
            GapDown = 3,
            PrePost = 4,
            RecentIPOs = 5,
            WeakStocks = 6,
            StrongStocks = 7,
            Cheap = 8,
            TenDays = 9,
            Upgraded = 10,
            FDA = 11,
            VolPrice = 12,
            None = 13,
            NewsScan = 14,
            CheapFalling = 15,
            LargeBidsAndOffers = 16,
            BrazilScan = 17,
            BreakingNews = NewsScan,
            EarningsReport = Earnings,
            Gap = GapUp,
            UpGraded = Upgraded,
            RecentIpos = RecentIPOs
        };
    }//Class
}//End of NameSpace
