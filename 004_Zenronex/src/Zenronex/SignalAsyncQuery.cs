/*
 * Keeps one shared query object that holds, for each group, a signal list, a local filter list and
 * a numeric group ID. It turns them into '&groupID:code=value' request text and sends that text to
 * a signal server through SignalCommunication. Configuration enters through ConfigGroupSignals2 or
 * the Load methods, which parse saved 'signals|filters' strings, and each such change resubmits
 * every group through RequestSignals. Connect must run first, because it reads the server address
 * from the INI file and builds the endpoint that later requests reuse. Incoming signals are
 * matched to a group by ID and passed through CheckByLocalFilter before OnSignalArrival fires;
 * connection and list callbacks are forwarded unchanged.
 */
using System;

using System.Net.Sockets;
using System.Net;

using System.IO;
using System.Collections;
using System.Runtime.CompilerServices;

using System.Text;


namespace Zenronex
{
	/// <summary>
	/// _signals, _filters and _groupNameIDMap are all keyed by group name and must be kept in step,
	/// because request building takes each name from _signals and then looks up its ID and filters
	/// under that same name.
	/// </summary>
	public class SignalAsyncQuery
	{
		#region Public Properties
        /// <summary>
        /// ConfigGroupSignals2 stores this very list object as a group's signals, so callers fill
        /// it before that call; the setter swaps in a new list without affecting groups already
        /// holding the old one.
        /// </summary>
        internal ArrayList CfgSettingWeb
        {
            get { return _cfgSettingWeb; }
            set { _cfgSettingWeb = value; }
        }
        /// <summary>
        /// There is no setter, so callers fill this one SortedList in place; ConfigGroupSignals2
        /// hands the same object to the group as its filter list, which CheckByLocalFilter reads by
        /// filter code strings such as "990".
        /// </summary>
        internal SortedList LocalFilterListWeb
        {
            get { return _localFilterListWeb; }
        }

		public delegate void DataHandler(SignalEventArgs e);
		/// <summary>
		/// Carries the list and its type code exactly as OnListsArrive receives them from
		/// SignalCommunication.
		/// </summary>
		public delegate void ListsHandler(ArrayList list, int iListType);

		/// <summary>
		/// Connect assigns this field outright, which replaces any handlers added earlier through
		/// OnConnectionStatusChanged.
		/// </summary>
		private QueryFactory.ConnectionHandle _connectionStatusChanged;
        internal event QueryFactory.ConnectionHandle OnConnectionStatusChanged
        {
            // MethodImplOptions.Synchronized locks on this instance for each add and remove, so
            // concurrent subscriptions cannot overwrite each other's combined delegate.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { _connectionStatusChanged += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { _connectionStatusChanged -= value; }
        }

		/// <summary>
		/// OnSignalArrive invokes this delegate without a null check, so a handler must be attached
		/// before any signal passes the local filters.
		/// </summary>
		private DataHandler _signalArrival;
        public event DataHandler OnSignalArrival
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { _signalArrival += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { _signalArrival -= value; }
        }

		/// <summary>
		/// OnListsArrive invokes this delegate directly, so a handler must be attached before the
		/// server sends lists.
		/// </summary>
		private ListsHandler _listsArrival;
        public event ListsHandler OnListsArrival
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { _listsArrival += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { _listsArrival -= value; }
        }

		private bool _connected;
		public bool Connected
		{
			get
			{
				return _connected;
			}
		}
		#endregion

        #region singleton instance
        /// <summary>
        /// The single shared instance; both GetInstance overloads create it lazily and return the
        /// same object afterwards.
        /// </summary>
        private static SignalAsyncQuery _query = null;

        /// <summary>
        /// When it creates the instance it always uses server type 0, and it overwrites the stored
        /// credentials on every call, even when the instance already existed.
        /// </summary>
        internal static SignalAsyncQuery GetInstance(string userName, string password)
        {
            if (_query == null)
            {
                _query = new SignalAsyncQuery(0);
            }
            _query._userName = userName;
            _query._password = password;
            return _query;
        }

        /// <summary>
        /// The server type is chosen only on first creation: a name containing "DEMO"
        /// (case-sensitive) selects type 0 and any other name selects type 1. Later calls return
        /// the existing instance and leave its user name and password as they were. A null name on
        /// first creation throws from IndexOf.
        /// </summary>
        internal static SignalAsyncQuery GetInstance(string userName)
        {
            if (_query == null)
            {
                if (userName.IndexOf("DEMO") > -1)
                {
                    _query = new SignalAsyncQuery(0);
                }
                else
                {
                    _query = new SignalAsyncQuery(1);
                }
                _query._userName = userName;
            }
            return _query;
        }
        #endregion

        /// <summary>
        /// Trimmed INI values, parsed into an address and port only inside Connect.
        /// </summary>
        private string _strIP;
        private string _strPort;

        /// <summary>
        /// These delegates are passed to every new SignalCommunication, so callbacks from each
        /// connection land in this instance's private handlers.
        /// </summary>
        private SignalDelegate signalHandler;
        private ReceiveDelegte loginHandler;
        private ListsDelegate listsHandler;
        /// <summary>
        /// Always the most recently created connection: Connect and every RequestSignals call
        /// replace it, and DisconnectSession and KeepAlive act on whichever object is current.
        /// </summary>
        private SignalCommunication comm;
        /// <summary>
        /// Assigned only in Connect and reused by every RequestSignals call for its new connection.
        /// </summary>
        private IPEndPoint signalServer;
        private string WindowTitle;
        private SignalTask commu;

        private ArrayList _cfgSettingWeb = new ArrayList();
        private SortedList _localFilterListWeb = new SortedList();

        private string _userName = String.Empty;
        private string _password = String.Empty;

        private SortedList _signals = new SortedList();    // all signals to be query, key is each group's name, value is the signals belongs to this group
        private SortedList _groupNameIDMap = new SortedList(); // key is group name, value is group ID
        private SortedList _filters = new SortedList(); // all filters to be applied, key is the name of each group, value is the filters belong to this group

        // private constructor
        private SignalAsyncQuery(int serverType)
        {
            // Sets the process-wide Public.SERVER_TYPE as a side effect; Connect later reads that
            // global, not this argument, to choose the INI section. Type 0 reads SignalServerFree,
            // and any other value reads SignalServer.
            if (serverType == 0)
            {
                Public.SERVER_TYPE = 0;
                _strIP = INIFile.ReadString("SignalServerFree", "ServerIP").Trim();
                _strPort = INIFile.ReadString("SignalServerFree", "ServerPort").Trim();
            }
            else
            {
                Public.SERVER_TYPE = 1;
                _strIP = INIFile.ReadString("SignalServer", "ServerIP").Trim();
                _strPort = INIFile.ReadString("SignalServer", "ServerPort").Trim();
            }

            signalHandler = new SignalDelegate(OnSignalArrive);
            loginHandler = new ReceiveDelegte(OnConnectionArrive);
            listsHandler = new ListsDelegate(OnListsArrive);
        }

        internal void Connect(QueryFactory.ConnectionHandle connectionHandle)
        {
            // The address is read again because Public.SERVER_TYPE may have changed since
            // construction; only 0 selects SignalServerFree, and any other value is set back to 1.
            if (Public.SERVER_TYPE == 0)
            {
                Public.SERVER_TYPE = 0;
                _strIP = INIFile.ReadString("SignalServerFree", "ServerIP").Trim();
                _strPort = INIFile.ReadString("SignalServerFree", "ServerPort").Trim();
            }
            else
            {
                Public.SERVER_TYPE = 1;
                _strIP = INIFile.ReadString("SignalServer", "ServerIP").Trim();
                _strPort = INIFile.ReadString("SignalServer", "ServerPort").Trim();
            }

            signalHandler = new SignalDelegate(OnSignalArrive);
            loginHandler = new ReceiveDelegte(OnConnectionArrive);
            listsHandler = new ListsDelegate(OnListsArrive);

            // Plain assignment rather than +=, so this handler replaces every earlier subscriber
            // to OnConnectionStatusChanged.
            _connectionStatusChanged = connectionHandle;
            
            // server ip & port

            IPAddress ip;
            // A parse failure is rethrown as a plain Exception with a fixed message, and the
            // original exception is not kept as its inner exception.
            try
            {
                ip = IPAddress.Parse(_strIP);
            }
            catch (Exception)
            {
                throw new Exception("Invalid IP in Configuration File");
            }

            int port;
            // Convert.ToInt32 rejects an empty or non-numeric port, which lands in the catch. A
            // numeric port outside 0 to 65535 passes here and instead makes the IPEndPoint
            // constructor throw ArgumentOutOfRangeException, which is not wrapped.
            try
            {
                port = Convert.ToInt32(_strPort);
            }
            catch (Exception)
            {
                throw new Exception("Invalid Port in Configuration File");
            }
            signalServer = new IPEndPoint(ip, port);

            comm = new SignalCommunication(loginHandler, signalHandler, listsHandler, signalServer);
            // Logs in with whatever credentials GetInstance stored; after only the one-argument
            // overload, _password is still String.Empty.
            comm.Login(_userName, _password);
        }

        /// <summary>
        /// Disposes only the current connection. The group maps are kept, so a later RequestSignals
        /// opens a fresh connection with the same configuration.
        /// </summary>
        public void DisconnectSession()
        {
            DisconnectTheSession();
        }
        private void DisconnectTheSession()
        {
            if (comm != null)
                comm.Dispose();
        }
        
        #region Public functions
        /// <summary>
        /// Configure Group
        /// </summary>
        /// <param name="groupName"></param>
        /// <returns></returns>
        public bool ConfigGroupSignals2(string groupName, string windowTitle)
        {
            // A group seen for the first time is added to _signals and given a new ID, while an
            // existing group keeps its ID. Example: with IDs 0 and 3 in use the new group gets 4,
            // and with no groups it gets 0.
            ArrayList signalSetting = (ArrayList)_signals[groupName];
            if (signalSetting == null)
            {
                signalSetting = new ArrayList();
                _signals.Add(groupName, signalSetting);
                int groupID = 0;
                // The new ID is one above the largest existing ID, so it stays unique after
                // removals.
                foreach (string names in _groupNameIDMap.Keys)
                {
                    if ((int)_groupNameIDMap[names] >= groupID)
                    {
                        groupID = (int)_groupNameIDMap[names] + 1;
                    }
                }
                // The name was absent from _signals but may still be in the ID map; in that case
                // its old ID is replaced by the newly computed one.
                if (_groupNameIDMap.Contains(groupName))
                {
                    _groupNameIDMap[groupName] = groupID;
                }
                else
                {
                    _groupNameIDMap.Add(groupName, groupID);
                }
            }

            SortedList localFilter = (SortedList)_filters[groupName];
            if (localFilter == null)
            {
                localFilter = new SortedList();
                _filters.Add(groupName, localFilter);
            }
            // Both maps now hold the shared CfgSettingWeb and LocalFilterListWeb objects
            // themselves, so every group configured through this method shares those two
            // collections and sees later edits made to them.
            _signals[groupName] = CfgSettingWeb;

            _filters[groupName] = LocalFilterListWeb;

            // Resubmits every configured group, not only this one, and returns true whatever the
            // outcome, because RequestSignals discards its own failures.
            RequestSignals(GetSignalConfigGroups());
            return true;
        }

        public string GetWindowTitle()
        {
            return WindowTitle;
        }

        /// <summary>
        /// Remove the signal window settings
        /// </summary>
        /// <param name="groupName"></param>
        public void RemoveSignalWindow(string groupName)
        {
            // Throws for an unknown group before changing anything. If the removed group held the
            // highest ID, the next new group gets that same ID again: with IDs 0, 1 and 2,
            // removing 2 gives the next group 2.
            if (_signals[groupName] == null)
            {
                throw new Exception("Invalid Group Name");
            }

            _signals.Remove(groupName);
            _filters.Remove(groupName);
            _groupNameIDMap.Remove(groupName);

            // The request that follows covers only the remaining groups; with none left, an empty
            // string is sent.
            ArrayList groups = GetSignalConfigGroups();
            RequestSignals(groups);
        }

       
        /// <summary>
        /// Submit configure to signal server
        /// </summary>
        public void RequestSignals(ArrayList groups)
        {
            // A null list sends nothing. Every name is checked before any text is built, so one
            // unknown group throws and nothing is sent.
            if (groups == null)
            {
                return;
            }
            foreach (object group in groups)
            {
                if (_signals[group.ToString()] == null)
                {
                    throw new Exception("include invalid group name");
                }
            }

            // Anything thrown while formatting or sending is caught and discarded, so the method
            // returns normally and the caller cannot tell whether the request went out.
            try
            {
                // All groups go into one string. Each group adds its signal entries and then its
                // filter entries, with no separator between groups, since every entry carries its
                // group ID. Example: group ID 1 with signal (107, 0) and filter 40 = 18 adds
                // '&1:107=0&1:40=18'.
                string signalInfo = "";
                foreach (object group in groups)
                {
                    ArrayList signals = (ArrayList)_signals[group.ToString()];
                    // Convert.ToInt32 turns a missing ID (null) into 0, whereas the (int) casts in
                    // the Save methods throw on a missing ID.
                    int groupID = Convert.ToInt32(_groupNameIDMap[group]);
                    string signalOneGroup;
                    if (signals != null)
                    {
                        signalOneGroup = FormatConfigString(groupID, signals);
                        signalInfo += signalOneGroup;
                    }
                    SortedList filters = (SortedList)_filters[group.ToString()];
                    if (filters != null)
                    {
                        string filterOneGroup = FormatFilterConfigString(groupID, filters);
                        signalInfo += filterOneGroup;
                    }
                }
                // Each request opens a new SignalCommunication to the endpoint built in Connect,
                // so Connect must have set signalServer first.
                comm = new SignalCommunication(loginHandler, signalHandler, listsHandler, signalServer);
                comm.ConnectAndSend(signalInfo);
            }
            catch (Exception)
            {
            }
        }
        public void RequestSignals2(ArrayList groups)
        {
            // Group names are checked in the same way as in RequestSignals, with the same throw on
            // an unknown name.
            if (groups == null)
            {
                return;
            }
            foreach (object group in groups)
            {
                if (_signals[group.ToString()] == null)
                {
                    throw new Exception("include invalid group name");
                }
            }

            try
            {
                // The text sent depends only on whether groups is empty: an empty list sends this
                // string built from Public.uid and Public.LoginInUserName, and otherwise the
                // string assigned inside the loop is sent.
                string signalInfo = "/signal?uid=" + Public.uid + "&username=" + Public.LoginInUserName;
                foreach (object group in groups)
                {
                    ArrayList signals = (ArrayList)_signals[group.ToString()];
                    int groupID = Convert.ToInt32(_groupNameIDMap[group]);
                    signalInfo = "/signal?uid=" + Public.uid + "&username=sampletrader1" + 
                        "&0:229=0&0:217=0&0:216=0&0:3=0&0:4=0&0:5=0&0:6=0&0:1=7&0:2=8&0:-10091=0&0:-10012=0&0:-10004=0&0:-10001=0&0:10020=0&0:10003=0&0:10002=0&0:-10001=0&0:-10091=0";
                }
                comm = new SignalCommunication(loginHandler, signalHandler, listsHandler, signalServer);
                comm.ConnectAndSend(signalInfo);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Format the signal conditions to the string format as required by the Server 
        /// </summary>
        /// <param name="groupID">The Signal ID for the group of signals</param>
        /// <param name="cfgSignalSetting">Signals belong to this group</param>
        /// <returns></returns>
        private string FormatConfigString(int groupID, ArrayList cfgSignalSetting)
        {
            // Builds one '&groupID:SignalID=Parameter' entry per signal, in list order. Signals
            // 231 and 144 are held back and appended at the end only under the conditions below;
            // if either appears more than once, its last occurrence wins.
            StringBuilder cfgString = new StringBuilder();

            string cfgGroup = "";

            string cfgForceClear = "";

            // Both flags start true; any signal 340 or 341 clears bHasNews, and any signal 342 or
            // 343 clears bHasNoNews.
            bool bHasNews = true;       // With News Group
            bool bHasNoNews = true;     // No News Group

            for (int i = 0; i < cfgSignalSetting.Count; i++)
            {
                Signal signal = (Signal)cfgSignalSetting[i];
                if (signal.SignalID == 231)
                {
                    cfgGroup = string.Format("&{0}:{1}={2}", groupID.ToString(), signal.SignalID, signal.Parameter);
                    continue;
                }
                else if (signal.SignalID == 144)
                {
                    cfgForceClear = string.Format("&{0}:{1}={2}", groupID.ToString(), signal.SignalID, signal.Parameter);
                    continue;
                }
                if (signal.SignalID == 340 || signal.SignalID == 341)
                {
                    bHasNews = false;
                }
                else if (signal.SignalID == 342 || signal.SignalID == 343)
                {
                    bHasNoNews = false;
                }
                cfgString.Append("&");
                cfgString.Append( groupID.ToString());
                cfgString.Append(":");
                cfgString.Append( signal.SignalID.ToString());
                cfgString.Append("=");
                cfgString.Append( signal.Parameter.ToString());
            }

            // Worked example for group 2 with signals (107,0), (231,5) and (340,1): the loop
            // writes '&2:107=0&2:340=1', and the 231 entry is dropped because 340 cleared
            // bHasNews. Without the 340 signal the result would be '&2:107=0&2:231=5'.
            if (bHasNews && cfgGroup.Length > 0)
            {
                cfgString.Append(cfgGroup);
            }
            // Signal 144 is kept only when the group has no 342 or 343 signal.
            if (bHasNoNews && cfgForceClear.Length > 0)
            {
                cfgString.Append(cfgForceClear);
            }
            
            return cfgString.ToString();
        }

        /// <summary>
        /// Format Filters to the Request string as required by the Server
        /// </summary>
        /// <param name="groupID">The ID for the specific group</param>
        /// <param name="cfgFilterSetting">User Filters</param>
        /// <returns></returns>
        private string FormatFilterConfigString(int groupID, SortedList cfgFilterSetting)
        {
            // Filters are written in SortedList key order; the Load methods key them by code text,
            // which sorts as text, so code "1001" comes before "40".
            StringBuilder cfgString = new StringBuilder();

            for (int i = 0; i < cfgFilterSetting.Count; i++)
            {
                LocalFilter LF = (LocalFilter)cfgFilterSetting.GetByIndex(i);
                if (LF.FilterCode == 231 || LF.FilterCode == 144)
                {
                    continue;
                }
                cfgString.Append("&");
                cfgString.Append(groupID.ToString());
                cfgString.Append(":");
                cfgString.Append(LF.FilterCode.ToString());
                cfgString.Append("=");
                // A non-empty ParaStr takes priority over the numeric Para and is written as it
                // stands; an empty ParaStr with Para 18 writes '18'.
                if (LF.ParaStr.Length > 0)
                {
                    cfgString.Append(LF.ParaStr);
                }
                else
                {
                    cfgString.Append(LF.Para.ToString());
                }
                
            }
            return cfgString.ToString();
        }

        /// <summary>
        /// Get the signal configurations for each group
        /// </summary>
        /// <returns></returns>
        internal ArrayList GetSignalConfigGroups()
        {
            // Names come back in the SortedList's key order, so requests list groups sorted by
            // name rather than by insertion order or ID.
            ArrayList groups = new ArrayList();
            for (int i = 0; i < _signals.Count; i++)
            {
                groups.Add(_signals.GetKey(i).ToString());
            }

            return groups;
        }

        /// <summary>
        /// Save one group's settings
        /// </summary>
        /// <param name="groupName"></param>
        public string SaveConfigSettingsOneGroup2(string groupName)
        {
            // Produces '<signal entries>|<filter entries>' for one group, the form
            // LoadSignalConfigForOneGroup parses back. The '|' is written even when a part is
            // empty: a group with ID 0 and only signal (107,0) gives '&0:107=0|'. A null name
            // returns an empty string, and an unknown name throws.
            string cfgString = "";

            if (groupName == null)
            {
                return cfgString;
            }
            if (_signals[groupName] == null)
            {
                throw new Exception("invalid group name");
            }

            try
            {
                string signalInfo = "";
                ArrayList signals = (ArrayList)_signals[groupName];
                // The (int) unboxing throws if the group has no ID entry, and the catch below
                // rethrows that exception.
                int groupID = (int)_groupNameIDMap[groupName];
                string signalOneGroup;
                if (signals != null)
                {
                    signalOneGroup = FormatConfigString(groupID, signals);
                    signalInfo += signalOneGroup;
                }
                signalInfo += "|"; // separator

                SortedList filters = (SortedList)_filters[groupName];
                if (filters != null)
                {
                    string filterOneGroup = FormatFilterConfigString(groupID, filters);
                    signalInfo += filterOneGroup;
                }
                return signalInfo;
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }

        public string SaveConfigSettingsOneGroup(string groupName)
        {
            // Output and error rules are the same as in SaveConfigSettingsOneGroup2.
            string cfgString = "";

            if (groupName == null)
            {
                return cfgString;
            }
            if (_signals[groupName] == null)
            {
                throw new Exception("invalid group name");
            }

            try
            {
                string signalInfo = "";
                ArrayList signals = (ArrayList)_signals[groupName];
                int groupID = (int)_groupNameIDMap[groupName];
                string signalOneGroup;
                if (signals != null)
                {
                    signalOneGroup = FormatConfigString(groupID, signals);
                    signalInfo += signalOneGroup;
                }
                signalInfo += "|"; // separator

                SortedList filters = (SortedList)_filters[groupName];
                if (filters != null)
                {
                    string filterOneGroup = FormatFilterConfigString(groupID, filters);
                    signalInfo += filterOneGroup;
                }
                return signalInfo;
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }

        /// <summary>
        /// Save Groups for future use
        /// </summary>
        /// <param name="groups"></param>
        public SortedList SaveConfigSettings(ArrayList groups)
        {
            // Returns one '<signals>|<filters>' string per group, keyed by the group object. A
            // null list gives an empty SortedList, and any unknown name throws before any work
            // starts. A name listed twice makes SortedList.Add throw ArgumentException, which is
            // rethrown.
            SortedList sl = new SortedList();
            
            if (groups == null)
            {
                return sl;
            }
            foreach (object group in groups)
            {
                if (_signals[group.ToString()] == null)
                {
                    throw new Exception("invalid group name");
                }
            }

            try
            {
                string signalInfo = "";
                foreach (object group in groups)
                {
                    ArrayList signals = (ArrayList)_signals[group.ToString()];
                    int groupID = (int)_groupNameIDMap[group];
                    string signalOneGroup;
                    if (signals != null)
                    {
                        signalOneGroup = FormatConfigString(groupID, signals);
                        signalInfo += signalOneGroup;
                    }
                    signalInfo += "|"; // separator

                    SortedList filters = (SortedList)_filters[group.ToString()];
                    if (filters != null)
                    {
                        string filterOneGroup = FormatFilterConfigString(groupID, filters);
                        signalInfo += filterOneGroup;
                    }

                    sl.Add(group, signalInfo);
                    // Reset so that the next group's string does not include this group's entries.
                    signalInfo = "";
                }
                return sl;
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }

        /// <summary>
        /// Load Signal Config for All Groups (at the start of the RadarScreen for example to load previously saved preferences...)
        /// </summary>
        /// <param name="signalConfig"></param>
        public void LoadSignalConfigsForAllGroups(SortedList signalConfig)
        {
            // Each key triggers a full LoadSignalConfigForOneGroup, and each of those resubmits
            // all groups, so n saved groups cause n requests, with only the last one carrying
            // every group. Keys must be strings or the foreach cast throws InvalidCastException,
            // and a null value throws on ToString.
            foreach (string key in signalConfig.Keys)
            {
                string cfgString = signalConfig[key].ToString();
                LoadSignalConfigForOneGroup(key, cfgString);
            }
        }

        /// <summary>
        /// Load One Group
        /// </summary>
        /// <param name="groupName"></param>
        public void LoadSignalConfigForOneGroup(string groupName, string cfgString)
        {
            // The candidate ID (largest existing ID plus one) is used only when the name is new,
            // so reloading a known group keeps its old ID.
            int groupID = 0;
            foreach (string names in _groupNameIDMap.Keys)
            {
                if ((int)_groupNameIDMap[names] >= groupID)
                {
                    groupID = (int)_groupNameIDMap[names] + 1;
                }
            }
            if (!_groupNameIDMap.ContainsKey(groupName))
            {
                _groupNameIDMap.Add(groupName, groupID);
            }
            // will format:
            // &0:107=0&0:228=1.5&1:107=1&1:103=0|0:40=18&1:1=1
            //      Signals: &groupID:SignalID=Parameter
            //      FilterConditions: &groupID:Condition=Value
            string[] group = cfgString.Split('|');

            // Text before the first '|' holds signals and text after it holds filters; anything
            // after a second '|' is ignored.
            ArrayList cfgSignalSetting = new ArrayList();
            SortedList localFilter = new SortedList();
            if (group.Length >= 1 && group[0] != "")
            {
                string[] cfgData = group[0].Split('&');
                for (int i = 0; i < cfgData.Length; i++)
                {
                    int posIDFrom = cfgData[i].IndexOf(':');
                    int posIDTo = cfgData[i].IndexOf('=');
                    if (posIDFrom >= 0 && posIDTo >= 0)
                    {
                        Signal signal = new Signal(Convert.ToInt32(cfgData[i].Substring(posIDFrom + 1, posIDTo - posIDFrom - 1)), 
                                                  Convert.ToDouble(cfgData[i].Substring(posIDTo + 1)));
                        cfgSignalSetting.Add(signal);
                    }
                }
            }

            if (group.Length >= 2 && group[1] != "")
            {
                string[] cfgFilter = group[1].Split('&');
                for (int i = 0; i < cfgFilter.Length; i++)
                {
                    int posIDFrom = cfgFilter[i].IndexOf(':');
                    int posIDTo = cfgFilter[i].IndexOf('=');
                    // Filter values stay as text for LocalFilter.FromConfig. Entries are keyed by
                    // code text, so a code repeated in one string makes SortedList.Add throw
                    // ArgumentException.
                    if (posIDFrom >= 0 && posIDTo >= 0)
                    {
                        LocalFilter LF = LocalFilter.FromConfig(Convert.ToInt32(cfgFilter[i].Substring(posIDFrom + 1, posIDTo - posIDFrom - 1)),
                                                               cfgFilter[i].Substring(posIDTo + 1));
                        localFilter.Add(LF.FilterCode.ToString(), LF);
                    }
                }
            }
            // The parsed lists replace any earlier lists for this group rather than merging with
            // them.
            if (_signals.ContainsKey(groupName))
            {
                _signals[groupName] = cfgSignalSetting;
            }
            else
            {
                _signals.Add(groupName, cfgSignalSetting);
            }
            if (_filters.ContainsKey(groupName))
            {
                _filters[groupName] = localFilter;
            }
            else
            {
                _filters.Add(groupName, localFilter);
            }

            // Every load resubmits all groups, including those loaded before this one.
            RequestSignals(GetSignalConfigGroups());
        }

        /// <summary>
        /// Load One Group
        /// </summary>
        /// <param name="groupName"></param>
        public void LoadSignalConfigForFreeWeb(string groupName, string cfgString)
        {
            // Unlike LoadSignalConfigForOneGroup, a new group here always gets ID 0 without
            // checking which IDs are already in use; an existing name keeps its ID. Parsing,
            // storage and resubmission follow the same rules as that method.
            int groupID = 0;
            if (!_groupNameIDMap.ContainsKey(groupName))
            {
                _groupNameIDMap.Add(groupName, groupID);
            }
            // will format:
            // &0:107=0&0:228=1.5&1:107=1&1:103=0|0:40=18&1:1=1
            //      Signals: &groupID:SignalID=Parameter
            //      FilterConditions: &groupID:Condition=Value
            string[] group = cfgString.Split('|');

            ArrayList cfgSignalSetting = new ArrayList();
            SortedList localFilter = new SortedList();
            if (group.Length >= 1 && group[0] != "")
            {
                string[] cfgData = group[0].Split('&');
                for (int i = 0; i < cfgData.Length; i++)
                {
                    int posIDFrom = cfgData[i].IndexOf(':');
                    int posIDTo = cfgData[i].IndexOf('=');
                    if (posIDFrom >= 0 && posIDTo >= 0)
                    {
                        Signal signal = new Signal(Convert.ToInt32(cfgData[i].Substring(posIDFrom + 1, posIDTo - posIDFrom - 1)),
                                                  Convert.ToDouble(cfgData[i].Substring(posIDTo + 1)));
                        cfgSignalSetting.Add(signal);
                    }
                }
            }

            if (group.Length >= 2 && group[1] != "")
            {
                string[] cfgFilter = group[1].Split('&');
                for (int i = 0; i < cfgFilter.Length; i++)
                {
                    int posIDFrom = cfgFilter[i].IndexOf(':');
                    int posIDTo = cfgFilter[i].IndexOf('=');
                    if (posIDFrom >= 0 && posIDTo >= 0)
                    {
                        LocalFilter LF = LocalFilter.FromConfig(Convert.ToInt32(cfgFilter[i].Substring(posIDFrom + 1, posIDTo - posIDFrom - 1)),
                                                               cfgFilter[i].Substring(posIDTo + 1));
                        localFilter.Add(LF.FilterCode.ToString(), LF);
                    }
                }
            }
            if (_signals.ContainsKey(groupName))
            {
                _signals[groupName] = cfgSignalSetting;
            }
            else
            {
                _signals.Add(groupName, cfgSignalSetting);
            }
            if (_filters.ContainsKey(groupName))
            {
                _filters[groupName] = localFilter;
            }
            else
            {
                _filters.Add(groupName, localFilter);
            }

            RequestSignals(GetSignalConfigGroups());
        }


        /// <summary>
        /// Save Groups for future use
        /// </summary>
        /// <param name="groups"></param>
        public SortedList SaveConfigSettings2(ArrayList groups)
        {
            // Output and error rules are the same as in SaveConfigSettings.
            SortedList sl = new SortedList();

            if (groups == null)
            {
                return sl;
            }
            foreach (object group in groups)
            {
                if (_signals[group.ToString()] == null)
                {
                    throw new Exception("invalid group name");
                }
            }

            try
            {
                string signalInfo = "";
                foreach (object group in groups)
                {
                    ArrayList signals = (ArrayList)_signals[group.ToString()];
                    int groupID = (int)_groupNameIDMap[group];
                    string signalOneGroup;
                    if (signals != null)
                    {
                        signalOneGroup = FormatConfigString(groupID, signals);
                        signalInfo += signalOneGroup;
                    }
                    signalInfo += "|"; // separator

                    SortedList filters = (SortedList)_filters[group.ToString()];
                    if (filters != null)
                    {
                        string filterOneGroup = FormatFilterConfigString(groupID, filters);
                        signalInfo += filterOneGroup;
                    }

                    sl.Add(group, signalInfo);
                    signalInfo = "";
                }
                return sl;
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }

        /// <summary>
        /// Load Signal Config for All Groups (at the start of the RadarScreen for example to load previously saved preferences...)
        /// </summary>
        /// <param name="signalConfig"></param>
        public void LoadSignalConfigsForAllGroups2(SortedList signalConfig)
        {
            // Each entry goes to LoadSignalConfigForOneGroup, so this behaves exactly like
            // LoadSignalConfigsForAllGroups.
            foreach (string key in signalConfig.Keys)
            {
                string cfgString = signalConfig[key].ToString();
                LoadSignalConfigForOneGroup(key, cfgString);
            }
        }

        /// <summary>
        /// Load One Group
        /// </summary>
        /// <param name="groupName"></param>
        public void LoadSignalConfigForOneGroup2(string groupName, string cfgString)
        {
            // ID assignment, parsing, storage and resubmission are the same as in
            // LoadSignalConfigForOneGroup.
            int groupID = 0;
            foreach (string names in _groupNameIDMap.Keys)
            {
                if ((int)_groupNameIDMap[names] >= groupID)
                {
                    groupID = (int)_groupNameIDMap[names] + 1;
                }
            }
            if (!_groupNameIDMap.ContainsKey(groupName))
            {
                _groupNameIDMap.Add(groupName, groupID);
            }
            // will format:
            // &0:107=0&0:228=1.5&1:107=1&1:103=0|0:40=18&1:1=1
            //      Signals: &groupID:SignalID=Parameter
            //      FilterConditions: &groupID:Condition=Value
            string[] group = cfgString.Split('|');

            ArrayList cfgSignalSetting = new ArrayList();
            SortedList localFilter = new SortedList();
            if (group.Length >= 1 && group[0] != "")
            {
                string[] cfgData = group[0].Split('&');
                for (int i = 0; i < cfgData.Length; i++)
                {
                    int posIDFrom = cfgData[i].IndexOf(':');
                    int posIDTo = cfgData[i].IndexOf('=');
                    if (posIDFrom >= 0 && posIDTo >= 0)
                    {
                        Signal signal = new Signal(Convert.ToInt32(cfgData[i].Substring(posIDFrom + 1, posIDTo - posIDFrom - 1)),
                                                  Convert.ToDouble(cfgData[i].Substring(posIDTo + 1)));
                        cfgSignalSetting.Add(signal);
                    }
                }
            }

            if (group.Length >= 2 && group[1] != "")
            {
                string[] cfgFilter = group[1].Split('&');
                for (int i = 0; i < cfgFilter.Length; i++)
                {
                    int posIDFrom = cfgFilter[i].IndexOf(':');
                    int posIDTo = cfgFilter[i].IndexOf('=');
                    if (posIDFrom >= 0 && posIDTo >= 0)
                    {
                        LocalFilter LF = LocalFilter.FromConfig(Convert.ToInt32(cfgFilter[i].Substring(posIDFrom + 1, posIDTo - posIDFrom - 1)),
                                                               cfgFilter[i].Substring(posIDTo + 1));
                        localFilter.Add(LF.FilterCode.ToString(), LF);
                    }
                }
            }
            if (_signals.ContainsKey(groupName))
            {
                _signals[groupName] = cfgSignalSetting;
            }
            else
            {
                _signals.Add(groupName, cfgSignalSetting);
            }
            if (_filters.ContainsKey(groupName))
            {
                _filters[groupName] = localFilter;
            }
            else
            {
                _filters.Add(groupName, localFilter);
            }

            RequestSignals(GetSignalConfigGroups());
        }

        #endregion

        #region Event Handlers
        /// <summary>
        /// Event handler when Signal Arrives
        /// </summary>
		private void OnSignalArrive(object se)
		{
            // The cast requires SignalCommunication to pass a SignalEntity; any other object
            // throws InvalidCastException here.
            SignalEntity sgne = (SignalEntity)se;

            int groupId = sgne.GroupID;
            // Every group is scanned for the incoming ID without stopping at the first hit, so if
            // two names share an ID the last one in sorted key order is used. With no match,
            // GroupName keeps the value it arrived with.
            foreach (string names in _groupNameIDMap.Keys)
            {
                if ((int)_groupNameIDMap[names] == groupId)
                {
                    sgne.GroupName = names;
                }
            }
            if (sgne.GroupName == "")
            {
                return;
            }
            // A signal reaches subscribers only if its group still has a signal list and it passes
            // CheckByLocalFilter, which may also rewrite or clear sgne.StoryCodes before the event
            // fires.
            if (_signals[sgne.GroupName] != null && CheckByLocalFilter(sgne, (SortedList)_filters[sgne.GroupName]))
            {
                //  fire the event, passing along the signal

				SignalEventArgs e = new SignalEventArgs(sgne);
				_signalArrival(e);
            }
		}

        /// <summary>
        /// Event Handler for when Connection has been established
        /// </summary>
		private void OnConnectionArrive(object info)
		{
			// The cast requires a ConnectionInfo, and the handler invoked is the one Connect
			// stored, so Connect must have supplied a non-null handler.
			ConnectionInfo ci = (ConnectionInfo)info;
			ConnectionEventArgs e = new ConnectionEventArgs(ci);
			_connectionStatusChanged(e);
		}

        /// <summary>
        /// Event Handler for when Lists have arrived from the Signal Server
        /// </summary>
		private void OnListsArrive(ArrayList list, int iListType)
		{
			// Lists are forwarded unchanged, with no filtering or group lookup.
			_listsArrival(list, iListType);
		}

        #endregion

        #region Filtering Algorithms
        // this function is used to filter locally
        /// <summary>
        /// Checks by Local User Filters whether or not to search for a particular signal
        /// </summary>
        /// <param name="sgne">Signal Entity</param>
        /// <param name="_localFilterList">The local list of filters</param>
        /// <returns></returns>
        private bool CheckByLocalFilter(SignalEntity sgne, SortedList _localFilterList)
        {
            // A null list means the group has no filter entry, so the signal passes with no checks
            // at all, including the permission switch below.
            if (_localFilterList == null)
            {
                return true;
            }

            // Each listed signal ID passes only when its Public permission flag is set; 924 and
            // 925 pass without a flag, and IDs not listed fall through. Signals 795 and 998 share
            // the userAllowILan flag.
            switch (sgne.SignalID)
            {
                case 432:
                case 433:
                case 434:
                case 435:
                    if (!Public.userallowCrossEMASignals) { return false; }
                    break;
                case 436:
                    if (!Public.userAllowTrendBuy) { return false; }
                    break;
                case 437:
                case 438:
                case 439:
                case 440:
                case 443:
                case 444:
                case 445:
                case 446:
                    if (!Public.userAllowCCIAlerts) { return false; }
                    break;
                case 441: case 442:
                    if (!Public.userAllow008Alert) { return false; }
                    break;
                case 447: case 448:
                    if (!Public.userAllowP7Alerts) { return false; }
                    break;
                case 780:
                    if (!Public.userAllowSPSignal) { return false; }
                    break;
                case 769:
                    if (!Public.userAllowOLSignal) { return false; }
                    break;
                case 782:
                    if (!Public.userAllowBFLSignal) { return false; }
                    break;
                case 783:
                    if (!Public.userAllowOFLSignal) { return false; }
                    break;
                case 795:
                    if (!Public.userAllowILan) { return false; }
                    break;
                case 767:
                    if (!Public.userAllowHiBidSignal) { return false; }
                    break;
                case 768:
                    if (!Public.userAllowLowOfferSignal) { return false; }
                    break;
                case 894:
                    if (!Public.userAllowBidStepUp) { return false; }
                    break;
                case 895:
                    if (!Public.userAllowOfferStepDown) { return false; }
                    break;
                case 900:
                    if (!Public.userAllow15MACDDiversionUp) { return false; }
                    break;
                case 901:
                    if (!Public.userAllow15MACDDiversionDown) { return false; }
                    break;
                case 926:
                    if (!Public.userAllowPostBidUp) { return false; }
                    break;
                case 927:
                    if (!Public.userAllowPostOfferDown) { return false; }
                    break;
                case 928:
                    if (!Public.userAllowPostUp) { return false; }
                    break;
                case 929:
                    if (!Public.userAllowPostDown) { return false; }
                    break;
                case 920:
                case 921:
                    if (!Public.userAllowQuickStrike) { return false; }
                    break;
                case 922:
                case 923:
                    if (!Public.userAllowBollingerBandSystem) { return false; }
                    break;
                case 924:
                case 925:
                    break;
                case 998:
                    if (!Public.userAllowILan) { return false; }
                    break;
            }

            // The range check runs only when both bounds are present, and a single bound is
            // ignored. Example: filters 990 = 5 and 991 = 20 drop a 156 signal with value 25 and
            // keep one with value 12.
            if (sgne.SignalID == 156)
            {
                LocalFilter LF_PriceMin = (LocalFilter)_localFilterList[990.ToString()];
                LocalFilter LF_PriceMax = (LocalFilter)_localFilterList[991.ToString()];
                if (LF_PriceMin != null && LF_PriceMax != null)
                {
                    double para = sgne.Value;
                    if (para < LF_PriceMin.Para || para > LF_PriceMax.Para)
                    {
                        return false;
                    }
                }
            }


            // The same two-sided check for signal 157, with bounds taken from filters 995 and 996.
            if (sgne.SignalID == 157)
            {
                LocalFilter LF_AdvMin = (LocalFilter)_localFilterList[995.ToString()]; ;
                LocalFilter LF_AdvMax = (LocalFilter)_localFilterList[996.ToString()]; ;
                if (LF_AdvMin != null && LF_AdvMax != null)
                {
                    double para = sgne.Value;
                    if (para < LF_AdvMin.Para || para > LF_AdvMax.Para)
                    {
                        return false;
                    }
                }
            }


            // Signals 342/343 and 340/341 are dropped while the duration stored under filter 144
            // or 231 is at least the signal value. Both lookups skip the check when that filter is
            // absent from the group's list. FormatConfigString and FormatFilterConfigString never send 144 or
            // 231 as ordinary entries, so the value lives only in this local list.
            if (sgne.SignalID == 342 || sgne.SignalID == 343)
            {
                LocalFilter LF = (LocalFilter)_localFilterList[(144).ToString()];
                if (LF != null && LF.Para >= sgne.Value)
                {
                    // in Duration don't get signal
                    return false;
                }
            }
            if (sgne.SignalID == 340 || sgne.SignalID == 341)
            {
                LocalFilter LF = (LocalFilter)_localFilterList[(231).ToString()];
                if (LF != null && LF.Para >= sgne.Value)
                {
                    // in Duration don't get signal
                    return false;
                }
            }




            // Set only by a 20500 filter; if it stays false, story codes are stripped from the
            // signal before it is accepted.
            bool bAllowNews = false;
            // Filters run in key order and the first failing one returns false. Codes with no case
            // here, including 990, 991, 995, 996, 144 and 231, reach default and are skipped.
            for (int i = 0; i < _localFilterList.Count; i++)
            {
                LocalFilter LF = (LocalFilter)_localFilterList.GetByIndex(i);
                switch (LF.FilterCode)
                {
                    case 632:
                    case 633:
                    case 648:
                    case 649:
                    case 650:
                    case 651:
                        // Each of these codes checks only the signal whose ID is 400 below it;
                        // filter 632 applies to signal 232 and skips every other signal.
                        // Convert.ToInt32 rounds a fractional value to the nearest whole number,
                        // with ties going to the even one, so 4.5 becomes 4 and fails a Para of 5.
                        if (LF.FilterCode - 400 != sgne.SignalID)
                            continue;
                        int signalValue = Convert.ToInt32(sgne.Value);
                        if (signalValue < LF.Para)
                        {
                            return false;
                        }
                        break;

                    // Several lower and upper pairs skip the test when the measured value is zero,
                    // so a signal with no count, last price, volume or real-time ratio is not
                    // rejected by them; bid size, ask size and ADV are compared even when zero.
                    case 1001:
                        if (sgne.Count > 0 && (sgne.Count < LF.Para))
                            return false;
                        break;
                    case 1002:
                        if (sgne.Count > 0 && (sgne.Count > LF.Para))
                            return false;
                        break;
                    case 1003:
                        if (sgne.LastPrice > 0 && (sgne.LastPrice < LF.Para))
                            return false;
                        break;
                    case 1004:
                        if (sgne.LastPrice > 0 && (sgne.LastPrice > LF.Para))
                            return false;
                        break;
                    case 1005:
                        // Ask minus Bid is the spread being bounded; with Bid 10.00 and Ask 10.05
                        // the spread 0.05 fails a 1005 Para of 0.1.
                        if ((sgne.Ask - sgne.Bid) < LF.Para)
                            return false;
                        break;
                    case 1006:
                        if ((sgne.Ask - sgne.Bid) > LF.Para)
                            return false;
                        break;
                    case 1007:
                        if (sgne.BidSize < LF.Para)
                            return false;
                        break;
                    case 1008:
                        if (sgne.BidSize > LF.Para)
                            return false;
                        break;
                    case 1009:
                        if (sgne.Volume > 0 && (sgne.Volume < LF.Para))
                            return false;
                        break;
                    case 1010:
                        if (sgne.Volume > 0 && (sgne.Volume > LF.Para))
                            return false;
                        break;
                    case 1011:
                        if (sgne.ADV < LF.Para)
                            return false;
                        break;
                    case 1012:
                        if (sgne.ADV > LF.Para)
                            return false;
                        break;
                    case 1013:
                        // Volume divided by ADV: Volume 300000 with ADV 100000 gives 3.0, which
                        // fails a 1014 limit of 2.5. A zero ADV skips the test.
                        if (sgne.ADV != 0 && (Convert.ToDouble(sgne.Volume) / sgne.ADV < LF.Para))
                            return false;
                        break;
                    case 1014:
                        if (sgne.ADV != 0 && (Convert.ToDouble(sgne.Volume) / sgne.ADV > LF.Para))
                            return false;
                        break;
                    case 1021:
                        // Gives where the last price sits in the day's range, compared with Para
                        // read as a percentage. Example: Low 10, High 20 and Last 12 give 0.2,
                        // which fails a 1021 Para of 30 (0.3). A zero range skips the test.
                        if ((sgne.High - sgne.Low) != 0 && ((sgne.LastPrice - sgne.Low) / (sgne.High - sgne.Low) < LF.Para * 0.01))
                            return false;
                        break;
                    case 1022:
                        if ((sgne.High - sgne.Low) != 0 && ((sgne.LastPrice - sgne.Low) / (sgne.High - sgne.Low) > LF.Para * 0.01))
                            return false;
                        break;
                    case 1023:
                        // Codes 1023 and 1024 bound the rise from PreClose, and 1025 and 1026
                        // bound the fall. With PreClose 10 and LastPrice 11 the rise is 1 and the
                        // fall is -1, so any positive 1025 limit rejects.
                        if ((sgne.LastPrice - sgne.PreClose) < LF.Para)
                            return false;
                        break;
                    case 1024:
                        if ((sgne.LastPrice - sgne.PreClose) > LF.Para)
                            return false;
                        break;
                    case 1025:
                        if ((sgne.PreClose - sgne.LastPrice) < LF.Para)
                            return false;
                        break;
                    case 1026:
                        if ((sgne.PreClose - sgne.LastPrice) > LF.Para)
                            return false;
                        break;
                    case 1033:
                        if (sgne.SignalSeconds < LF.Para)
                            return false;
                        break;
                    case 1060:
                        if (sgne.SignalSeconds > LF.Para)
                            return false;
                        break;
                    case 1087:
                        // SignalSeconds divided by 60 is compared, so Para here is in units of 60
                        // seconds.
                        if ((sgne.SignalSeconds / 60) < LF.Para)
                            return false;
                        break;
                    case 1088:
                        if ((sgne.SignalSeconds / 60) > LF.Para)
                            return false;
                        break;
                    case 1034:
                        if (sgne.RealTimeVolumeRatio != 0 && (sgne.RealTimeVolumeRatio < LF.Para))
                            return false;
                        break;
                    case 1035:
                        if (sgne.RealTimeVolumeRatio != 0 && (sgne.RealTimeVolumeRatio > LF.Para))
                            return false;
                        break;
                    case 1036:
                        if (sgne.AskSize < LF.Para)
                            return false;
                        break;
                    case 1037:
                        if (sgne.AskSize > LF.Para)
                            return false;
                        break;
                    case 1042:
                        // True range divided by ATR; ATR must be positive for the test to apply,
                        // which also avoids dividing by zero.
                        if (sgne.ATR > 0 && ((sgne.TrueRange / sgne.ATR) < LF.Para))
                            return false;
                        break;
                    case 1043:
                        if (sgne.ATR > 0 && ((sgne.TrueRange / sgne.ATR) > LF.Para))
                            return false;
                        break;
                    case 1044:
                        if (sgne.UpFromCloseP < LF.Para)
                            return false;
                        break;
                    case 1045:
                        if (sgne.UpFromCloseP > LF.Para)
                            return false;
                        break;
                    case 1046:
                        if (sgne.DownFromCloseP < LF.Para)
                            return false;
                        break;
                    case 1047:
                        if (sgne.DownFromCloseP > LF.Para)
                            return false;
                        break;
                    case 1052:
                        if ((sgne.PreClose - sgne.PreLastClose) < LF.Para)
                            return false;
                        break;
                    case 1053:
                        if ((sgne.PreClose - sgne.PreLastClose) > LF.Para)
                            return false;
                        break;
                    case 1054:
                        if ((sgne.PreLastClose - sgne.PreClose) < LF.Para)
                            return false;
                        break;
                    case 1055:
                        if ((sgne.PreLastClose - sgne.PreClose) > LF.Para)
                            return false;
                        break;
                    case 1056:
                        if (sgne.UpFromPreCloseP < LF.Para)
                            return false;
                        break;
                    case 1057:
                        if (sgne.UpFromPreCloseP > LF.Para)
                            return false;
                        break;
                    case 1058:
                        if (sgne.DownFromPreCloseP < LF.Para)
                            return false;
                        break;
                    case 1059:
                        if (sgne.DownFromPreCloseP > LF.Para)
                            return false;
                        break;
                    case 1061:
                        if (sgne.Consecutive5Count < LF.Para)
                            return false;
                        break;
                    case 1062:
                        if (sgne.Consecutive5Count > LF.Para)
                            return false;
                        break;
                    case 1063:
                        // These codes negate the count before comparing, so a count of -3 is
                        // tested as 3: it passes a 1063 Para of 2 and fails a 1064 Para of 2.
                        if (-sgne.Consecutive5Count < LF.Para)
                            return false;
                        break;
                    case 1064:
                        if (-sgne.Consecutive5Count > LF.Para)
                            return false;
                        break;
                    case 1065:
                        if (sgne.Consecutive10Count < LF.Para)
                            return false;
                        break;
                    case 1066:
                        if (sgne.Consecutive10Count > LF.Para)
                            return false;
                        break;
                    case 1067:
                        if (-sgne.Consecutive10Count < LF.Para)
                            return false;
                        break;
                    case 1068:
                        if (-sgne.Consecutive10Count > LF.Para)
                            return false;
                        break;
                    case 1069:
                        if (sgne.Consecutive30Count < LF.Para)
                            return false;
                        break;
                    case 1070:
                        if (sgne.Consecutive30Count > LF.Para)
                            return false;
                        break;
                    case 1071:
                        if (-sgne.Consecutive30Count < LF.Para)
                            return false;
                        break;
                    case 1072:
                        if (-sgne.Consecutive30Count > LF.Para)
                            return false;
                        break;
                    case 1073:
                        if (sgne.NewsCount < LF.Para)
                            return false;
                        break;
                    case 1074:
                        if (sgne.NewsCount > LF.Para)
                            return false;
                        break;
                    case 1134:
                        // Rejects any signal that carries news, whatever Para is.
                        if (sgne.NewsCount > 0)
                            return false;
                        break;
                    case 1075:
                        if (Convert.ToDouble(sgne.Range) < Convert.ToDouble(LF.Para))
                            return false;
                        break;
                    case 1076:
                        if (Convert.ToDouble(sgne.Range) > Convert.ToDouble(LF.Para))
                            return false;
                        break;
                    case 1089:
                        if (sgne.Range30Minute < LF.Para)
                            return false;
                        break;
                    case 1090:
                        if (sgne.Range30Percent < LF.Para)
                            return false;
                        break;
                    case 1091:
                        if (sgne.Range30Minute > LF.Para)
                            return false;
                        break;
                    case 1092:
                        if (sgne.Range30Percent > LF.Para)
                            return false;
                        break;
                    case 1093:
                        if (sgne.Range60Minute < LF.Para)
                            return false;
                        break;
                    case 1094:
                        if (sgne.Range60Percent < LF.Para)
                            return false;
                        break;
                    case 1095:
                        if (sgne.Range60Minute > LF.Para)
                            return false;
                        break;
                    case 1096:
                        if (sgne.Range60Percent > LF.Para)
                            return false;
                        break;
                    case 1097:
                        if (sgne.Range120Minute < LF.Para)
                            return false;
                        break;
                    case 1098:
                        if (sgne.Range120Percent < LF.Para)
                            return false;
                        break;
                    case 1099:
                        if (sgne.Range120Minute > LF.Para)
                            return false;
                        break;
                    case 1100:
                        if (sgne.Range120Percent > LF.Para)
                            return false;
                        break;
                    case 1146:
                        if (sgne.signalPre1MinVolume < LF.Para)
                            return false;
                        break;
                    case 1135:
                        if (sgne.signalPre1MinVolume > LF.Para)
                            return false;
                        break;
                    case 1136:
                        if (sgne.signalPre5MinVolume < LF.Para)
                            return false;
                        break;
                    case 1137:
                        if (sgne.signalPre5MinVolume > LF.Para)
                            return false;
                        break;

                    case 1138:
                        // Codes 1138, 1140 and 1141 require a positive signalSPYRange, and 1142 to
                        // 1145 a negative one; a zero or opposite-sign range is rejected outright.
                        // Example for 1138 with Para 1: range 0.5 with percent -0.4 gives 0.4 < 1
                        // and is rejected, while percent 1.2 passes. Code 1139 compares the raw
                        // range with no sign requirement.
                        if (!(sgne.signalSPYRange > 0) || (sgne.signalSPYRange > 0 && System.Math.Abs(sgne.signalSPYRangePercent) < LF.Para))
                            return false;
                        break;
                    case 1139:
                        if (sgne.signalSPYRange < LF.Para)
                            return false;
                        break;

                    case 1141:
                        if (!(sgne.signalSPYRange > 0) || (sgne.signalSPYRange > 0 && sgne.signalSPYRange > LF.Para))
                            return false;
                        break;
                    case 1140:
                        if (!(sgne.signalSPYRange > 0) || (sgne.signalSPYRange > 0 && System.Math.Abs(sgne.signalSPYRangePercent) > LF.Para))
                            return false;
                        break;

                    case 1143:
                        // For negative ranges the magnitude is compared: a range of -2 fails a
                        // 1143 Para of 3 and also fails a 1145 Para of 1.
                        if (!(sgne.signalSPYRange < 0) || (sgne.signalSPYRange < 0 && System.Math.Abs(sgne.signalSPYRange) < LF.Para))
                            return false;
                        break;
                    case 1142:
                        if (!(sgne.signalSPYRange < 0) || (sgne.signalSPYRange < 0 && System.Math.Abs(sgne.signalSPYRangePercent) < LF.Para))
                            return false;
                        break;

                    case 1145:
                        if (!(sgne.signalSPYRange < 0) || (sgne.signalSPYRange < 0 && System.Math.Abs(sgne.signalSPYRange) > LF.Para))
                            return false;
                        break;
                    case 1144:
                        if (!(sgne.signalSPYRange < 0) || (sgne.signalSPYRange < 0 && System.Math.Abs(sgne.signalSPYRangePercent) > LF.Para))
                            return false;
                        break;

                    case 20500:
                        {
                            // This filter never rejects; it keeps story codes and narrows them.
                            // ParaStr holds '~'-separated codes and StoryCodes holds ';'-separated
                            // ones, both uppercased. Only codes found in both lists that contain
                            // 'NT/' or 'CT/' and have an entry in the matching Public tag table
                            // survive, each replaced by its table value. Example: ParaStr
                            // 'nt/x~ct/y' with StoryCodes 'NT/X;ZZ' keeps only NT/X, written as
                            // its NTNewsTags value.
                            bAllowNews = true;
                            if (sgne.StoryCodes.Length > 0)
                            {
                                string[] fcs = LF.ParaStr.ToUpper().Split('~');
                                ArrayList newsList = new ArrayList(fcs);
                                string[] scs = sgne.StoryCodes.ToUpper().Split(';');
                                string newcs = "";
                                if (scs.Length > 0)
                                {
                                    for (int j = 0; j < scs.Length; j++)
                                    {
                                        if (newsList.Contains(scs[j]))
                                        {
                                            // A code containing both 'NT/' and 'CT/' is looked up
                                            // in both tables, and each table value found is added.
                                            if (scs[j].Contains("NT/") && Public.NTNewsTags[scs[j]] != null)
                                            {
                                                newcs += Public.NTNewsTags[scs[j]].ToString() + ", ";
                                            }
                                            if (scs[j].Contains("CT/") && Public.CTNewsTags[scs[j]] != null)
                                            {
                                                newcs += Public.CTNewsTags[scs[j]].ToString() + ", ";
                                            }
                                        }
                                    }
                                }
                                // Drops the trailing ', '; when no code survives, StoryCodes
                                // becomes empty.
                                if (newcs.Length > 2)
                                {
                                    sgne.StoryCodes = newcs.Substring(0, newcs.Length - 2);
                                }
                                else
                                {
                                    sgne.StoryCodes = "";
                                }
                            }
                            break;
                        }
                    case 997:
                        // Applies only to signal 795. The rounded value is turned into one bit
                        // (105→1, 100→2, 110→4, 116→8), and any other value rejects; the bit must
                        // then be set in the rounded Para. Example: Para 6 accepts 100 and 110 but
                        // rejects 105 and 116.
                        if (sgne.SignalID == 795)
                        {
                            int iTmp = Convert.ToInt32(sgne.Value);
                            int iPara = 0;
                            switch (iTmp)
                            {
                                case 105:
                                    iPara = 1;
                                    break;
                                case 100:
                                    iPara = 2;
                                    break;
                                case 110:
                                    iPara = 4;
                                    break;
                                case 116:
                                    iPara = 8;
                                    break;
                                default:
                                    return false;
                            }
                            if ((iPara & Convert.ToInt32(LF.Para)) == 0)
                                return false;

                        }
                        break;
                    default:
                        continue;
                }
            }


            if (!bAllowNews)
            {
                sgne.StoryCodes = "";
            }
            return true;
        }

        // this function is used to filter locally
        /// <summary>
        /// Checks by Local User Filters whether or not to search for a particular signal
        /// </summary>
        /// <param name="sgne">Signal Entity</param>
        /// <param name="_localFilterList">The local list of filters</param>
        /// <returns></returns>
        private bool CheckByNewsFilter(SignalEntity sgne, SortedList _localFilterList)
        {
            // Filter 1134 alone rejects any signal that carries news. When filter 20000 is
            // present, a blank LastNewsTime rejects, and a nonzero 20000 Para runs the signal
            // through the age, source and type checks in that order.
            if (_localFilterList.ContainsKey(1134.ToString()) && sgne.NewsCount > 0)
            {
                return false;
            }

            if (_localFilterList.ContainsKey((20000).ToString()))
            {
                if (sgne.LastNewsTime.Trim() == "")
                {
                    return false;
                }


                LocalFilter LF = (LocalFilter)_localFilterList[(20000).ToString()];
                if (LF != null && LF.Para != 0)
                {
                    if (CheckNewsSeconds(sgne, _localFilterList))
                    {
                        // Source codes are normalised by substring replacement before matching, so
                        // 'CT', 'CJ' and 'CE' all compare as 'BF'; Replace changes every
                        // occurrence, not only a whole-string match.
                        sgne.NewsSource = sgne.NewsSource.Replace("CT", "BF"); //CtAdapter
                        sgne.NewsSource = sgne.NewsSource.Replace("CJ", "BF"); //CjAdapter
                        sgne.NewsSource = sgne.NewsSource.Replace("CE", "BF"); //CeAdapter
                        if (CheckNewsSource(sgne.NewsSource, _localFilterList))
                        {
                            return CheckNewsType(sgne.NewsType, _localFilterList);
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Is the News by Seconds okay
        /// </summary>
        /// <param name="sgne"></param>
        /// <param name="_localFilterList"></param>
        /// <returns></returns>
        private bool CheckNewsSeconds(SignalEntity sgne, SortedList _localFilterList)
        {
            // Expects filter 20000 to exist, which CheckByNewsFilter checks first. News passes
            // when no window applies or when it is younger than the window; the 48-hour window
            // also rejects news up to 86400 seconds old. Example: Para 2 (600 seconds) passes
            // NewsSeconds 300 and fails 900; Para 6 fails 3000 and passes 100000.
            LocalFilter LF = (LocalFilter)_localFilterList[(20000).ToString()];
            long needSeconds = getNeedNewsSeconds(LF.Para);
            if (needSeconds == 0)
            {
                return true;
            }
            else if (needSeconds > sgne.NewsSeconds)
            {
                if (needSeconds == 172800 && sgne.NewsSeconds <= 86400)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Is the News Type Okay
        /// </summary>
        /// <param name="newsType"></param>
        /// <param name="_localFilterList"></param>
        /// <returns></returns>
        private bool CheckNewsType(string newsType, SortedList _localFilterList)
        {
            // An empty type rejects. Filters 20013 to 20021 with Para 1 each name a tag, and the
            // first tag found anywhere inside the uppercased type accepts; with no such filter the
            // news is rejected. Example: type 'er,fda' becomes 'ER,FDA', which an enabled 20020
            // matches on 'FDA'. Matching is by substring, so a tag also matches inside longer
            // text.
            bool bAllowNews = false;
            if (string.IsNullOrEmpty(newsType))
            {
                return false;
            }
            newsType = newsType.ToUpper();
            for (int i = 0; i < _localFilterList.Count; i++)
            {
                LocalFilter LF = (LocalFilter)_localFilterList.GetByIndex(i);
                if (LF.Para == 1)
                {
                    string type = "";
                    if (LF.FilterCode >= 20013 && LF.Para == 1)
                    {
                        switch (LF.FilterCode)
                        {
                            case 20013:
                                type = "RM";
                                break;
                            case 20014:
                                type = "UG";
                                break;
                            case 20015:
                                type = "DG";
                                break;
                            case 20016:
                                type = "IT";
                                break;
                            case 20017:
                                type = "RT";
                                break;
                            case 20018:
                                type = "ER";
                                break;
                            case 20019:
                                type = "EG";
                                break;
                            case 20020:
                                type = "FDA";
                                break;
                            case 20021:
                                type = "OT";
                                break;
                            default:
                                continue;
                        }
                        if (newsType.IndexOf(type) >= 0)
                        {
                            bAllowNews = true;
                            break;
                        }
                    }
                }
            }
            return bAllowNews;
        }

        /// <summary>
        /// Is the News source Okay
        /// </summary>
        /// <param name="newsSource"></param>
        /// <param name="_localFilterList"></param>
        /// <returns></returns>
        private bool CheckNewsSource(string newsSource, SortedList _localFilterList)
        {
            // Only filters 20001 to 20010 with Para 1 count. If none is enabled, any source is
            // accepted; otherwise the source must equal one enabled code exactly, ignoring case,
            // and the loop stops at the first match. Example: with 20006 enabled, 'bf' passes and
            // 'BFX' fails.
            bool bAllowNews = false;
            bool bHaveNewsSource = false;
            for (int i = 0; i < _localFilterList.Count && !bAllowNews; i++)
            {
                LocalFilter LF = (LocalFilter)_localFilterList.GetByIndex(i);
                if (LF.Para == 1)
                {
                    switch (LF.FilterCode)
                    {
                        case 20001:
                            bHaveNewsSource = true;
                            if ("BW".Equals(newsSource, StringComparison.OrdinalIgnoreCase))
                            {
                                bAllowNews = true;
                            }
                            break;
                        case 20002:
                            bHaveNewsSource = true;
                            if ("PR".Equals(newsSource, StringComparison.OrdinalIgnoreCase))
                            {
                                bAllowNews = true;
                            }
                            break;
                        case 20003:
                            bHaveNewsSource = true;
                            if ("MW".Equals(newsSource, StringComparison.OrdinalIgnoreCase))
                            {
                                bAllowNews = true;
                            }
                            break;
                        case 20004:
                            bHaveNewsSource = true;
                            if ("FW".Equals(newsSource, StringComparison.OrdinalIgnoreCase))
                            {
                                bAllowNews = true;
                            }
                            break;
                        case 20005:
                            bHaveNewsSource = true;
                            if ("PZ".Equals(newsSource, StringComparison.OrdinalIgnoreCase))
                            {
                                bAllowNews = true;
                            }
                            break;
                        case 20006:
                            bHaveNewsSource = true;
                            if ("BF".Equals(newsSource, StringComparison.OrdinalIgnoreCase))
                            {
                                bAllowNews = true;
                            }
                            break;
                        case 20007:
                            bHaveNewsSource = true;
                            if ("ED".Equals(newsSource, StringComparison.OrdinalIgnoreCase))
                            {
                                bAllowNews = true;
                            }
                            break;
                        case 20008:
                            bHaveNewsSource = true;
                            if ("CN".Equals(newsSource, StringComparison.OrdinalIgnoreCase))
                            {
                                bAllowNews = true;
                            }
                            break;
                        case 20009:
                            bHaveNewsSource = true;
                            if ("CC".Equals(newsSource, StringComparison.OrdinalIgnoreCase))
                            {
                                bAllowNews = true;
                            }
                            break;
                        case 20010:
                            bHaveNewsSource = true;
                            if ("KT".Equals(newsSource, StringComparison.OrdinalIgnoreCase))
                            {
                                bAllowNews = true;
                            }
                            break;
                        default:
                            continue;
                    }
                }
            }
            if (bHaveNewsSource)
            {
                return bAllowNews;
            }
            return true;
        }

        /// <summary>
        /// Get the Seconds needed for News
        /// </summary>
        /// <param name="dPara"></param>
        /// <returns></returns>
        private long getNeedNewsSeconds(double dPara)
        {
            // Para is rounded to the nearest whole number, with ties going to the even one, and
            // mapped 1→60, 2→600, 3→1800, 4→3600, 5→86400 and 6→172800 seconds. Any other value
            // gives 0, which CheckNewsSeconds treats as no limit. Example: 2.4 rounds to 2, giving
            // 600.
            long needSeconds = 0;
            int iPara = Convert.ToInt32(dPara);
            switch (iPara)
            {
                case 1:
                    needSeconds = 60;
                    break;
                case 2:
                    needSeconds = 10 * 60;
                    break;
                case 3:
                    needSeconds = 30 * 60;
                    break;
                case 4:
                    needSeconds = 3600;
                    break;
                case 5:
                    needSeconds = 24 * 3600;
                    break;
                case 6:
                    needSeconds = 48 * 3600;
                    break;
                default:
                    break;
            }
            return needSeconds;
        }
        #endregion

        /// <summary>
        /// Uses the current comm, so Connect or RequestSignals must have run first; otherwise comm
        /// is null and this throws NullReferenceException.
        /// </summary>
        public void KeepAlive()
        {
            comm.SendKeepAlive();
        }
	}

}
