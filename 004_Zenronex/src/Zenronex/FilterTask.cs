/*
 * Runs a periodic task that gathers filter results pushed by a FilterServerClient and returns them
 * as FilterData lists. A constructor stores the server address, the action and the settings, then
 * SetUp builds the client through ConnectUsers and subscribes to its events. The client is built
 * only for FilterRequest. Arrays delivered to OnStringArrRecieved go into the static FilterQueue,
 * which RecurringTask drains, parsing each formID:fields string. Both take the queue's SyncRoot
 * lock, and every FilterTask instance shares the one queue. Most public methods forward to the
 * client and do nothing while it is null, but the two send methods try to connect instead.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using System.IO;
using System.Runtime.InteropServices;
using Zenronex.Data;

namespace Zenronex
{
    #region FilterTask

/// <summary>
/// Subclassed SignalTask for periodically shelling out a Filter request
/// </summary>
public partial class FilterTask : AsynSignalTask
{
    #region LEDs
    /// <summary>
    /// These are Windows virtual-key codes for Num Lock, Scroll Lock and Caps Lock, plus
    /// keybd_event flags: EXTENDEDKEY marks an extended key, and KEYUP sends a release instead of a
    /// press.
    /// </summary>
    const int VK_NUMLOCK = 0x90;
    const int VK_SCROLL = 0x91;
    const int VK_CAPITAL = 0x14;
    const int KEYEVENTF_EXTENDEDKEY = 0x0001;
    const int KEYEVENTF_KEYUP = 0x0002;

    //performance counter code
    private System.Diagnostics.PerformanceCounterCategory m_performanceCounterCategory;

    private System.Diagnostics.PerformanceCounter m_performanceCounterSent;

    private System.Diagnostics.PerformanceCounter m_performanceCounterReceived;

    private System.Threading.Thread m_backGroundThread;

    /// <summary>
    /// Both LED choices start on Num Lock, so send and receive map to the same key unless they are
    /// changed.
    /// </summary>
    private LEDType m_sendLED = LEDType.NUMLOCK;

    private LEDType m_receiveLED = LEDType.NUMLOCK;

    /// <summary>
    /// keybd_event synthesizes a single key press or release for the given virtual-key code.
    /// </summary>
    [DllImport("user32.dll")]
    private static extern void keybd_event(byte bVk, byte bScan, uint dwFlags, System.UIntPtr dwExtraInfo);
    #endregion
    /// <summary>
    /// These read and write the calling thread's 256-byte array of key states, one byte per
    /// virtual-key code.
    /// </summary>
    [DllImport("user32.dll")]
    private static extern bool SetKeyboardState(byte[] lpKeyState);

    [DllImport("user32.dll")]
    private static extern bool GetKeyboardState(byte[] lpKeyState);

    /// <summary>
    /// The values equal the virtual-key codes above in decimal (0x90 = 144, 0x91 = 145, 0x14 = 20),
    /// so a member cast to byte can serve as a bVk argument.
    /// </summary>
    private enum LEDType
    {
      NUMLOCK = 144,//0x90,
      SCROLL = 145,//0x91,
      CAPSLOCK = 20//0x14
    }

    /// <summary>
    /// It has the same biases and dates as TIME_ZONE_INFORMATION but no names, ordered with the
    /// three biases first and the two dates after, and the sequential layout keeps that order when
    /// marshaled.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    private struct REG_TIME_ZONE_INFORMATION
    {
      public int Bias;
      public int StandardBias;
      public int DaylightBias;
      public SYSTEMTIME StandardDate;
      public SYSTEMTIME DaylightDate;
    }

    /// <summary>
    /// It matches the Win32 TIME_ZONE_INFORMATION layout: with the Unicode charset, ByValTStr and
    /// SizeConst 32, each name is marshaled as an inline 32-character buffer instead of a pointer.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode)]
    private struct TIME_ZONE_INFORMATION
    {
      public int Bias;

      [MarshalAs(UnmanagedType.ByValTStr, SizeConst=32)]
      public string StandardName;
      public SYSTEMTIME StandardDate;
      public int StandardBias;

      [MarshalAs(UnmanagedType.ByValTStr, SizeConst=32)]
      public string DaylightName;
      public SYSTEMTIME DaylightDate;
      public int DaylightBias;
    }

    /// <summary>
    /// It has eight 16-bit fields in Win32 SYSTEMTIME order, and C# structs default to sequential
    /// layout, so no attribute is needed for that order.
    /// </summary>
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

    /// <summary>
    /// Both imports return the Win32 BOOL as an int, nonzero on success, and the time zone struct
    /// is passed by ref so the native side reads the caller's copy.
    /// </summary>
    [DllImport("kernel32.dll", CharSet=CharSet.Auto)]
    private static extern int SystemTimeToTzSpecificLocalTime(ref FilterTask.TIME_ZONE_INFORMATION lpTimeZone, ref FilterTask.SYSTEMTIME lpUniversalTIme, out FilterTask.SYSTEMTIME lpLocalTime);

    [DllImport("kernel32.dll", CharSet=CharSet.Auto)]
    private static extern int TzSpecificLocalTimeToSystemTime(ref FilterTask.TIME_ZONE_INFORMATION lpTimeZone, ref FilterTask.SYSTEMTIME lpLocalTime, out FilterTask.SYSTEMTIME lpUniversalTIme);

    public delegate void AsynFilterTaskHandler(object sender, FilterData filterData);

    #region constructor
    System.Collections.SortedList _Filters = new System.Collections.SortedList();
    System.Collections.SortedList _groupNameIDMap = new System.Collections.SortedList();
    System.Collections.SortedList _filters = new System.Collections.SortedList();

    /// <summary>
    /// These are static, so they are shared by every FilterTask instance rather than held per form.
    /// </summary>
    private static Dictionary<int, SortedList> _allLocalFilters = new Dictionary<int, SortedList>();
    private static Dictionary<int, int> _allFilterCount = new Dictionary<int, int>();
    private static List<int> OpenFormIDs = new List<int>();

    public static string strFilter = string.Empty;

    static FilterList<FilterData> FilterList = new FilterList<FilterData>();

    static string _iconDir = string.Empty;
    /// <summary>
    /// Each element is one delivery from the client, and each string in it is expected as the form
    /// ID, a colon, then comma-separated fields.
    /// </summary>
    public static Queue<string[]> FilterQueue = new Queue<string[]>();

    public static string FilterGroupName = "FilterGroup0";
    public static string windowTitle = "FilterWindow";

    public static int groupId = 0;

    public static int maxShowFilter = 100;

    static Guid _clientID = Guid.Empty;
    static string sImage = string.Empty;

    static ArrayList FilterEntityReturn = new ArrayList();

    public static ArrayList _FilterEntityList = new ArrayList();

    static DataGridViewCellStyle dgvCSDefault = new DataGridViewCellStyle();

    Font DefaultStateFont = new Font("Microsoft Sans Serif", (float)8.25, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
    Color DefaultColor = Color.Black;

    Color ActiveItemStateColor = Color.Black;

    Color cForeColor_Up = Color.Lime;
    Color cForeColor_Down = Color.Red;

    /// <summary>
    /// This is the carriage return followed by the line feed, "\r\n".
    /// </summary>
    static string sCRLF = Convert.ToString('\r') + Convert.ToString('\n');

    public static int iKeepAlive = 0;

    public static bool bLoaded = false;

    public static int rowID = 0;
    static bool bDataReceived = false;
    static bool bConnected = false;
    static string g_Data = string.Empty;
    static bool _FilterScan = true;
    static bool iFirstConnect = true;
    static string _login = string.Empty;
    static string _id = string.Empty;
    static string _filterstring = string.Empty;
    static string _sort = string.Empty;
    static string _sent = string.Empty;

    string message = string.Empty;

    public ConnectionInfo ConnectionInfo = new ConnectionInfo();

    static string _curUID = string.Empty;

    /// <summary>
    /// These static events are shared by all instances, each starts unsignaled, and once Set it
    /// stays signaled until Reset is called.
    /// </summary>
    public static ManualResetEvent m_EventStop = new ManualResetEvent(false);
    public static ManualResetEvent m_EventStopped = new ManualResetEvent(false);

    public static ManualResetEvent m_EventStopThread = new ManualResetEvent(false);
    public static ManualResetEvent m_EventThreadStopped = new ManualResetEvent(false);

    BindingSource m_binder;

    int scrollPosition;

    int m_iMsInterval;
    FilterServerClient FilterClient;
    WebBrowser _wb;
    string _url;
    object[] _param;
    int _loopsleep;
    FilterAction _action;
    string _FilterServerIP;
    string _FilterServerPort;
    /// <summary>
    /// Being readonly, it is set only by the constructors, and ConnectUsers passes it on to each
    /// FilterServerClient it builds.
    /// </summary>
    readonly FormChannels _channels;
    /// <summary>
    /// Only SetUp assigns it, and only to true, when ConnectUsers fails, so callers check it after
    /// construction.
    /// </summary>
    public bool CouldNotConnect;
    string _strFilter = string.Empty;
    string _configString = string.Empty;

    /// <summary>
    /// constructor
    /// </summary>
    /// <param name="interval"></param>
    /// <param name="timeout"></param>
    public FilterTask(double interval, int timeout,
        int loopsleep, FilterAction action, object[] param,
        string FilterServerip, string FilterServerPort,
         string userName, string password, int formID, string sortCol, string sortOrder, bool isAutoRefresh, FormChannels channels)
        : base(interval, timeout)
    {
        _loopsleep = loopsleep;
        _action = action;
        // param needs at least two items, a string at [0] and a bool at [1]; a shorter array
        // throws IndexOutOfRangeException and other types throw InvalidCastException before SetUp
        // runs.
        _configString = (string)param[0];
        // _FilterScan is static, so each new instance overwrites the flag for all instances.
        _FilterScan = (bool)param[1];

        // sImage is static and shared as well, and SetUp writes the same path into the static
        // _iconDir.
        sImage = Path.Combine(UserInfo.RunDirectory, @"Settings\Icons\");

        _FilterServerIP = FilterServerip;
        _FilterServerPort = FilterServerPort;
        _channels = channels;
        // SetUp runs last so the client is built from the fields set above, and this overload
        // leaves the ZenronexUser credentials as they already are.
        SetUp(formID, sortCol, sortOrder, isAutoRefresh);
    }//end constructor

    public FilterTask(double interval, int timeout,
        int loopsleep, FilterAction action, object[] param,
        string FilterServerip, string FilterServerPort,
          string userName, string password, int formID, bool bNyse, bool bNasdaq, string minVol, string minPrice, FormChannels channels)
        : base(interval, timeout)
    {
        _loopsleep = loopsleep;
        _action = action;
        _configString = (string)param[0];
        _FilterScan = (bool)param[1];

        sImage = Path.Combine(UserInfo.RunDirectory, @"Settings\Icons\");

        _FilterServerIP = FilterServerip;
        _FilterServerPort = FilterServerPort;

        //security
        ZenronexUser.Instance.UserName = userName;
        ZenronexUser.Instance.Password = password;
        _channels = channels;
        // Credentials go into the shared ZenronexUser instance before SetUp opens the connection.
        SetUp(formID, bNyse, bNasdaq, minVol, minPrice);
    }//end constructor

    public static string GetRealAppPath()
    {
      // handle web app/dlls running off Applications or HttpRuntime paths
      
      string sRealAppPath;

      // The hosted application's bin folder is returned, with its trailing backslash, only if it
      // contains app.ini; otherwise UserInfo.RunDirectory is used.
      string path = System.Web.Hosting.HostingEnvironment.ApplicationPhysicalPath + @"bin\";

      if (File.Exists(path + "app.ini"))
      {
        sRealAppPath = path;
      }
      else
      {
        sRealAppPath = UserInfo.RunDirectory;
      }

      return sRealAppPath;
    }//end GetRealAppPath

    //this is called every n seconds via signal.cs
    public override object RecurringTask()
    {
      // The empty array is returned when the action is neither FilterRequest nor GainersLoser, or
      // when the queue held nothing.
      object[] ar = new object[0];

      switch (_action)
      {

        case FilterAction.FilterRequest:
        case FilterAction.GainersLoser:
          // tempQueueList holds arrays taken off the shared queue, while sendFilterList collects
          // every FilterData parsed during this call.
          ArrayList tempQueueList = new ArrayList();
          ArrayList sendFilterList = new ArrayList();

          // One array is dequeued at a time under the queue lock, so OnStringArrRecieved can keep
          // adding between iterations, and Count is checked again inside the lock because the
          // queue may have emptied since the loop test.
          while (FilterQueue.Count > 0)
          {
            lock (((ICollection)FilterQueue).SyncRoot)
            {
              if (FilterQueue.Count == 0) break;
              string[] item = FilterQueue.Dequeue();
              tempQueueList.Add(item);
            }
            lock (((ICollection)tempQueueList).SyncRoot)
            {
              while (tempQueueList.Count > 0)
              {
                string[] ss1 = new string[0];
                ss1 = (string[])tempQueueList[0];
                tempQueueList.RemoveAt(0);

                foreach (string s1 in ss1)
                {
                  int iFormID = 0;

                  // A limit of 2 keeps later colons in the field part, e.g. "12:a,b:c" gives form
                  // ID 12 and the fields "a" and "b:c".
                  string[] filterAlert = s1.Split(new char[] { ':' }, 2);

                  // A string with no colon is skipped, and a FormatException from the form ID or
                  // from FilterData drops only that string.
                  if (filterAlert.Length > 1)
                  {
                    try
                    {
                      iFormID = Convert.ToInt32(filterAlert[0]);
                      FilterData filterData =
                      new FilterData(filterAlert[1].Split(','),
                          iFormID);
                      sendFilterList.Add(filterData);
                    }
                    catch (FormatException) { }
                  }
                }
                Console.WriteLine("filter count: " + sendFilterList.Count);
                // ar is rebuilt around the same sendFilterList each time, so the returned array
                // holds everything parsed in this call, not just the last array.
                ar = new object[] { sendFilterList };

              }
            }//end lock
          }

          break;
      }//end switch

      return ar;
    }//end RecurringTask

    /// <summary>
    /// A time of Unspecified kind is treated as local and converted to UTC, then the machine's UTC
    /// offset as of now (not as of MessageDate) is added, and then one more hour; at UTC-5, 10:00
    /// local gives 15:00 UTC, then 10:00, then 11:00.
    /// </summary>
    private static DateTime ConvertToEastern(DateTime MessageDate)
    {
      //get utc time
      DateTime utctime;
      //get required offset
      TimeSpan offSet;
      //adjusted daylight savings
      TimeSpan dlutc;
      DateTime edt;

      DateTime messageTimeStamp = Convert.ToDateTime(MessageDate);

      utctime = messageTimeStamp.ToUniversalTime();
      offSet = TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.Now);
      dlutc = new TimeSpan(0, 1, 0, 0);
      edt = (utctime.Add(offSet)).Add(dlutc);

      return edt;
    }//end ConvertToEastern

    public override void RecurringTaskCompleted(object state)
    {
    }//end RecurringTaskCompleted
    #endregion

    private void SetUp(int formID, bool bNyse, bool bNasdaq, string minVol, string minPrice)
    {
      MadData md = new MadData();
      _iconDir = Path.Combine(UserInfo.RunDirectory, @"Settings\Icons\");

      // Only FilterRequest builds a client, so for GainersLoser or any other action FilterClient
      // stays null and CouldNotConnect stays false.
      switch (_action)
      {
        case FilterAction.FilterRequest:
          if (!ConnectUsers(formID, bNyse, bNasdaq, minVol,minPrice))
          {
            CouldNotConnect = true;
          }
          break;
      }
    }//end SetUp

    private void SetUp(int formID, string sortCol, string sortOrder, bool isAutoRefresh)
    {
      MadData md = new MadData();
      _iconDir = Path.Combine(UserInfo.RunDirectory, @"Settings\Icons\");

      switch (_action)
      {
        case FilterAction.FilterRequest:
          if (!ConnectUsers(formID, sortCol, sortOrder, isAutoRefresh))
          {
            CouldNotConnect = true;
          }
          break;
      }
    }

    /// <summary>
    /// Each of these forwarders is a no-op while FilterClient is null, as after a failed connect or
    /// for an action other than FilterRequest.
    /// </summary>
    public void StopFilters()
    {
      if (FilterClient != null)
        FilterClient.StopAllFilters();

    }

    public void CloseConnection()
    {
      if (FilterClient != null)
        FilterClient.KillConnection();

    }//end CloseConnection

    //This method will kill a particular form's thread
    public void Kill()
    {
      // With no override modifier this method hides the base member, and it only calls the base
      // Kill.
      base.Kill();
    }

    public void StopFilter(int formID)
    {
      if(FilterClient != null)
        FilterClient.StopFilter(formID);

    }//end StopFilter

    /// <summary>
    /// Builds the client only once. If it reports CouldNotConnect it is discarded and false is
    /// returned, so SetUp flags the task. Exceptions from the constructor also return false.
    /// </summary>
    bool ConnectUsers(int formID, string sortCol, string sortOrder, bool isAutoRefresh)
    {
      // The ^ characters are stripped from the stored config on every call, before the null check,
      // so the stored string changes even when an existing client is kept.
      try
      {

        //new config
          _configString = _configString.Replace("^", "");

          if (FilterClient == null)
          {
              FilterClient = new FilterServerClient(ZenronexUser.Instance.FilterUserName, _configString,
                  _FilterServerIP, _FilterServerPort, formID, sortCol, sortOrder, isAutoRefresh, _channels);
          }
          
          if (FilterClient != null)
          {
              if (FilterClient.CouldNotConnect)
              {
                  FilterClient = null;
                  return false;
              }
          }
      }
      catch (Exception)
      {
        return false;
      }

      // Handlers are attached only on the success path, since the CouldNotConnect branch and the
      // catch both return before this point.
      if (FilterClient != null)
      {
        FilterClient.OnStringArrRecieved +=
            new FilterServerClient.OnStringArrHandler(OnStringArrRecieved);
        FilterClient.OnConnectRecieved +=
            new FilterServerClient.OnConnectHandler(OnConnectRecieved);
        FilterClient.OnLoginReceived += new FilterServerClient.OnLoginReceivedHandler(OnLoginReceived);
      }
      return true;
    }//end connectusers

    /// <summary>
    /// No client counts as not connected; otherwise the client's own IsConnected decides.
    /// </summary>
    public bool IsConnected()
    {
        if (FilterClient == null)
            return false;

        return FilterClient.IsConnected();

    }//end IsConnected

    /// <summary>
    /// Same rules as the sort overload: one client, discarded on CouldNotConnect, exceptions
    /// return false.
    /// </summary>
    bool ConnectUsers(int formID, bool bNyse, bool bNasdaq, string minVol, string minPrice)
    {
      try
      {

        //new config
          _configString = _configString.Replace("^", "");

          if (FilterClient == null)
          {
              FilterClient = new FilterServerClient(ZenronexUser.Instance.FilterUserName, _configString,
                  _FilterServerIP, _FilterServerPort, formID, bNyse, bNasdaq, minVol,minPrice, _channels);
          }
          
          if (FilterClient != null)
          {
              if (FilterClient.CouldNotConnect)
              {
                  FilterClient = null;
                  return false;
              }
          }
      }
      catch (Exception)
      {
        return false;
      }

      if (FilterClient != null)
      {
          FilterClient.OnStringArrRecieved +=
              new FilterServerClient.OnStringArrHandler(OnStringArrRecieved);
          FilterClient.OnConnectRecieved +=
              new FilterServerClient.OnConnectHandler(OnConnectRecieved);
          FilterClient.OnLoginReceived += new FilterServerClient.OnLoginReceivedHandler(OnLoginReceived);
      }
      return true;
    }//end connectusers

    public void SendKeepAlive()
    {
      //send keep alive to server
        if(FilterClient != null)
          FilterClient.SendKeepAlive();

    }//end SendKeepAlive

    /// <summary>
    /// With no client nothing is sent; the call only tries to connect, and a failed connect or any
    /// exception is swallowed, which leaves FilterClient null.
    /// </summary>
    public void SendGainersLosers(int formID, bool bNyse, bool bNasdaq, string minVol, string minPrice)
    {
      try
      {
        if (FilterClient != null)
        {
          FilterClient.SendGainersLosers(formID, bNyse, bNasdaq, minVol,minPrice);
        }
        else
        {
          ConnectUsers(formID,bNyse,bNasdaq, minVol,minPrice);
        }
      }
      catch (Exception)
      {
      }

    }//end SendGainersLosers

    public void SendAllConfig()
    {
        if (FilterClient != null)
        {
            FilterClient.SendAllConfig(true);
        }
    }//end SendAllConfig

    /// <summary>
    /// msg reaches only an existing client; without one, the call tries to connect using the stored
    /// _configString and these sort settings, msg itself is not sent, and exceptions are swallowed.
    /// </summary>
    public void SendNewConfig(string msg, int formID, string sortCol, string sortOrder, bool isAutoRefresh)
    {
      try
      {
        if (FilterClient != null)
        {
          FilterClient.SendNewConfig(msg, formID, sortCol, sortOrder,  isAutoRefresh);
        }
        else
        {
          ConnectUsers(formID, sortCol, sortOrder, isAutoRefresh);
        }
      }
      catch (Exception)
      {
      }

    }//end SendNewConfig

    /// <summary>
    /// It prints the local time zone's name, daylight-saving state, current UTC time, UTC offset
    /// and this year's daylight-saving start, end and delta, then blocks in Console.Read until a
    /// character arrives on standard input.
    /// </summary>
    private void LoadOther()
    {
      TimeZone curTimeZone = TimeZone.CurrentTimeZone;

      Console.WriteLine("{0,-30}{1}",
          "TimeZone Name:", curTimeZone.StandardName);
      Console.WriteLine("{0,-30}{1}",
          "Daylight saving time?",
          curTimeZone.IsDaylightSavingTime(DateTime.Now));
      DateTime utcTime =
          curTimeZone.ToUniversalTime(DateTime.Now);
      Console.WriteLine(
          "{0,-30}{1:MM-dd-yyyy HH:mm}",
          "Coordinated Universal Time:",
          utcTime);

      // Retrieve the current time zone"s offset from UTC.
      TimeSpan currentOffset =
          curTimeZone.GetUtcOffset(DateTime.Now);
      Console.WriteLine("{0,-30}{1}", "UTC offset:",
                        currentOffset);

      System.Globalization.DaylightTime dltime = curTimeZone.GetDaylightChanges(DateTime.Now.Year);

      Console.WriteLine("Start: {0:MM-dd-yyyy HH:mm} ", dltime.Start);
      Console.WriteLine("End: {0:MM-dd-yyyy HH:mm} ", dltime.End);
      Console.WriteLine("delta: {0}", dltime.Delta);

      Console.Read();
    }//end LoadOther

    #region Event Handler
    /// <summary>
    /// The value goes into the static _curUID, so the latest value from any instance's client
    /// replaces the earlier one.
    /// </summary>
    void OnConnectRecieved(string e)
    {
      _curUID = e.ToString();
    }//end OnConnectRecieved

    /// <summary>
    /// It runs on whatever thread the client raises the event on, and the SyncRoot lock pairs with
    /// the dequeue lock in RecurringTask.
    /// </summary>
    void OnStringArrRecieved(StringArrEventArgs e)
    {
        lock(((ICollection)FilterQueue).SyncRoot)
        {
          Console.WriteLine("Add to filter queue");
          FilterQueue.Enqueue(e.stringArray);
          // Once ProgramRunning is false the array is still queued, but the client then stops all
          // filters and drops its connection while the queue lock is still held.
          if (!UserInfo.ProgramRunning)
          {
            if (FilterClient != null)
            {
              FilterClient.StopAllFilters();
              FilterClient.KillConnection();
            }
          }
        }//end lock
      
    }//end OnStringArrRecieved

    #endregion
  }//end class
  #endregion

#region FilterCellUpdateEventArgs
/// <summary>
/// This event data carries a FilterList of FilterData.
/// </summary>
public class FilterCellUpdateEventArgs : EventArgs
{
    FilterList<FilterData> _FilterList = new FilterList<FilterData>();

    /// <summary>
    /// filter cell update event
    /// </summary>
    /// <param name="FilterList"></param>
    public FilterCellUpdateEventArgs(FilterList<FilterData> FilterList)
    {
        // The items are copied into this object's own list, so adding or removing items in the
        // caller's list afterward does not change it.
        _FilterList.Clear();
        for (int i = 0; i < FilterList.Count; i++)
        {
            _FilterList.Add(FilterList[i]);
        }
    }//end ctor

    public FilterList<FilterData> FilterList
    {
        get
        {
            return _FilterList;
        }
        // The setter keeps the given list itself and does not copy it, unlike the constructor.
        set
        {
            _FilterList = value;
        }
    }//end FilterList
}//end class
#endregion
}//end namespace
