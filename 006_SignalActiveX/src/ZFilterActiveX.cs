using System;
using System.Collections.Generic;
using System.Collections;
using System.Drawing;
using System.Threading;
using System.Reflection;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using Zenronex;
using NewZenronexDB;
using static Zenronex.Loggers;
using SimpleFunctions;
using Microsoft.Win32;
using Zenronex.Forms;
using System.Reflection.Emit;
using System.Text;
using Retlang.Channels;
using Retlang.Core;
using Retlang.Fibers;
using Zenronex.Data;
using ZenroNex.Data.Messages;
using System.Web;

namespace SignalActiveX
{
    public class ZFilterActiveX : UserControl, ISignalInterface
    {
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.Timer timer2;
        #region delegates

        private delegate void ClearGridDelegate();
        private delegate void FreezePaint(Control ctrl, bool bFreeze);
        private delegate void MyDelegate();
        public delegate void OnDGVDoubleClickHandler(object sender, DGVEventArgs e);

        public event OnDGVDoubleClickHandler OnDGVDoubleClick;

        public event ZSignalActiveX.OnTBItemSelectHandler OnToolbarItemSelect;
        public event Zenronex.FilterTask.AsynFilterTaskHandler SendData;

        #endregion

        #region members
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        public static extern IntPtr SendMessage(int hwnd, uint wMsg, IntPtr wParam, IntPtr lParam);

        [System.Runtime.InteropServices.DllImport("user32.dll")]
        public static extern int SendMessage(int hwnd, uint wMsg, int wParam, string lParam);

        [System.Runtime.InteropServices.DllImport("user32.dll")]
        public static extern int SendMessage(int hwnd, uint wMsg, int wParam, out int lParam);


        [System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "SendMessage")]
        public static extern int GetNbFiles(int hwnd, uint wMsg, int wParam, int lParam);

        [System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "SendMessage")]
        public static extern int GetFileNames(int hwnd, uint wMsg, [MarshalAs(UnmanagedType.LPArray)] IntPtr[] wParam, int lParam);


        [System.Runtime.InteropServices.DllImport("user32.dll")]
        public static extern int SendMessage(int hwnd, uint wMsg, int wParam, System.Text.StringBuilder lParam);


        [System.Runtime.InteropServices.DllImport("user32.dll")]
        public static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);


        [System.Runtime.InteropServices.DllImport("user32.dll")]
        public static extern bool ReleaseCapture();

        [System.Runtime.InteropServices.DllImport("user32.dll")]
        public static extern int SystemParametersInfo(
            uint uiAction,      // desired action
            uint uiParam,       // depends on action
            IntPtr pvParam,     // depends on action
            uint fWinIni        // depends on action
            );
        [DllImport("user32", CharSet = CharSet.Auto)]
        private static extern bool SystemParametersInfo(
            int uAction, int uParam, bool lpvParam, int fuWinIni);

        // Memory reduction code
        [DllImport("kernel32.dll")]
        private static extern bool SetProcessWorkingSetSize(IntPtr hProcess, Int32 dwMinimumWorkingSetSize, Int32 dwMaximumWorkingSetSize);

        private static uint DOT_NET_BUTTON_PRESSED = 0x0400;

        public const int WM_SETREDRAW = 0x000B;
        public static int groupId = 0;

        static public int maxShowSignal = 5000;

        static private Guid _clientID = Guid.Empty;
        private IContainer components;

        static private string sImage = string.Empty;

        static private ArrayList signalEntityList = new ArrayList();

        static private DataGridViewCellStyle dgvCSDefault = new DataGridViewCellStyle();
        //Font Member
        private System.Drawing.Font DefaultStateFont = new Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
        private System.Drawing.Color DefaultColor = System.Drawing.Color.Black;
        private System.Drawing.Color ActiveItemStateColor = System.Drawing.Color.Black;

        private System.Drawing.Color cForeColor_Up = System.Drawing.Color.Lime;
        private System.Drawing.Color cForeColor_Down = System.Drawing.Color.Red;

        private System.Windows.Forms.SaveFileDialog saveFileDialog1;

        private GarteNorDataGridView lvFilters;

        private ContextMenuStrip cmsSignalScanBody;

        private ToolStripMenuItem tsmAutoRefresh;
        private ToolStripMenuItem tsmFontColor;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem tsmPrintData;

        static private string sCRLF = System.Convert.ToString('\r') + System.Convert.ToString('\n');

        System.Windows.Forms.ColorDialog colorDialog1;
        static private bool _asynThread = true;

        private bool _filterScan = true;
        public bool Pause = false;
        private bool _applyXMLSettingsOnStartUp = true;

        static public System.Threading.ManualResetEvent g_TerminatingExecutableEvent = new System.Threading.ManualResetEvent(false);
        static string _curUID = string.Empty;
        private bool _xmenuFreezeScreen = true;
        private bool _xmenuScanSettings = true;
        private bool _xmenuFontColor = true;
        private bool _xmenuAutoRefresh = true;
        private bool _xmenuBlackHeader = true;
        private bool _xmenuPrintData = true;

        private ToolStripDropDownButton toolStripDropDownButton3;
        private ToolStripMenuItem tsmSUPLiveChat;
        private ToolStripMenuItem tsmSUPContactUs;
        private ToolStripMenuItem tsmSUPVideo;
        private ToolStripMenuItem toolStripHotlists;

        string _settingsUrl = Path.Combine(Zenronex.Data.UserInfo.RunDirectory, @"Settings\_filterX.htm");

        private string myParam = "Empty";
        public string defaultStrConfig = "&0:1=0&0:2=0&0:3=0&0:4=0&0:5=0&0:6=0&0:229=0&0:230=0&0:218=0&0:219=0&0:20000=-1&0:20500=&0:10021=0&0:10003=0&0:10022=0&0:10002=0&0:10020=0";

        public string strConfigSignal = "&0:1=0&0:2=0&0:3=0&0:4=0&0:5=0&0:6=0&0:229=0&0:230=0&0:218=0&0:219=0&0:20000=-1&0:20500=&0:10021=0&0:10003=0&0:10022=0&0:10002=0&0:10020=0";
        /// <summary>
        /// {0} takes the current config string and {1} a form number. Every shown call passes 0 for
        /// the form number.
        /// </summary>
        public string strConfigBrazil = "{0}&{1}:10025=0";
        private string _strConfigForWebpage = "";
        internal string strConfigForWebPage { get { return _strConfigForWebpage; } set { _strConfigForWebpage = value; } }

        private ToolStripMenuItem tsmSUPUsersManual;
        private object syncRoot = new object();
        private DataGridViewColumnSelector cs;

        private IntPtr m_AdapterDllPtr;
        private int _formID;
        private DataTable m_dataTable;
        private BindingSource m_binder;
        public static ManualResetEvent m_EventStop;
        public static ManualResetEvent m_EventStopped;
        public static ManualResetEvent m_EventStopThread;
        public static ManualResetEvent m_EventThreadStopped;
        public DelegateAddString m_DelegateAddString;
        public DelegateThreadFinished m_DelegateThreadFinished;
        private tsPainter _tsPainter;
        private bool _brazilScan;
        private readonly Zenronex.FormChannels _channels;
        private readonly IFiber _fiber;
        private IDisposable _unsubscriber;
        private string SelectedRowID;
        private ContextMenuStrip xContextMenuStrip;
        private int lastSortColIndex;

        /// <summary>
        /// Setting FormID also retargets the column selector, which is created in the constructor.
        /// </summary>
        public int FormID
        {
            get { return _formID; }
            set
            {
                _formID = value;
                cs.FormID = _formID;
            }
        }

        private bool _secondGainersLosersGrid = false;
        /// <summary>
        /// The setter accepts a value and keeps none. The flag is static and stays true.
        /// </summary>
        public bool XAsynThread { get => _asynThread; set { } }
        /// <summary>
        /// Only the change from false to true does any work. Going back to false just clears the
        /// flag and leaves columns and cs.FormType unchanged.
        /// </summary>
        public bool XSecondGainersLosersGrid
        {
            get => _secondGainersLosersGrid;
            set
            {
                var newVal = value;
                if (newVal && _secondGainersLosersGrid) return;
                if (!newVal && !_secondGainersLosersGrid) return;
                if (!newVal && _secondGainersLosersGrid)
                {
                    _secondGainersLosersGrid = newVal;
                    return;
                }

                // The flag is set before XFilterScanDisplay is switched, so that
                // AddGainersLosersColumns loads the GainersLosers2 layout.
                _secondGainersLosersGrid = newVal;
                XFilterScanDisplay = false;
                // This is set again because XFilterScanDisplay does nothing when the grid is
                // already in gainers/losers mode with columns present.
                cs.FormType = _secondGainersLosersGrid ? SignalsManager.FormType.GainersLosers2 : SignalsManager.FormType.GainersLosers;

            }
        }

        private string _sortColHeaderText = "Symbol";
        private string _sortCol = "Symbol";
        private string _sortOrder = "ASC";
        private string lastColHeaderText = "Symbol";
        private SortOrder _sortOrd = SortOrder.Ascending;
        internal bool XFilterScanDisplay
        {
            get { return _filterScan; }
            set
            {
                var newValue = value;
                // If the mode is unchanged, columns are built only when the grid has none yet. A
                // grid that already has columns is left as it is.
                if (newValue && _filterScan)
                {
                    if (lvFilters.Columns.Count == 0)
                    {
                        cs.FormType = SignalsManager.FormType.Filter;
                        AddSignalScanColumns();
                        XMenuScanSettings = true;
                        XMenuAutoRefresh = true;
                    }
                }
                else if (!newValue && !_filterScan)
                {
                    if (lvFilters.Columns.Count == 0)
                    {

                        AddGainersLosersColumns();
                        cs.FormType = _secondGainersLosersGrid ? SignalsManager.FormType.GainersLosers2 : SignalsManager.FormType.GainersLosers;
                        XMenuScanSettings = false;
                        XMenuAutoRefresh = false;
                    }
                }
                else
                {
                    // On a real mode switch, the layout is saved under the old form type before
                    // the columns are cleared. Otherwise it would be lost or saved under the wrong
                    // type.
                    if (!newValue && _filterScan)
                    {
                        SignalsManager.Instance.SaveListColOrder(FormID,lvFilters);
                        // Leaving scan mode drops the scan connection. Gainers/losers rows arrive
                        // through the same channel subscription with no scan connection.
                        SignalsManager.Instance.KillConnection();
                        lvFilters.Columns.Clear();
                        lastSortColIndex = 0;
                        // _filterScan must change before AddGainersLosersColumns. The ColumnAdded
                        // handler picks saved width and visibility by XFilterScanDisplay.
                        // XMenuScanSettings also forces false only once _filterScan is false.
                        _filterScan = newValue;
                        AddGainersLosersColumns();

                        cs.FormType = _secondGainersLosersGrid ? SignalsManager.FormType.GainersLosers2 : SignalsManager.FormType.GainersLosers;
                        XMenuScanSettings = false;
                        XMenuAutoRefresh = false;

                        lvFilters.Rows.Clear();
                    }
                    else if (newValue && !_filterScan)
                    {
                        // The layout saved depends on which gainers/losers grid this is, so that
                        // the two grids keep separate layouts.
                        if (_secondGainersLosersGrid)
                            SignalsManager.Instance.SaveSecondGainersLosersColOrder(FormID, lvFilters);
                        else
                            SignalsManager.Instance.SaveGainersLosersColOrder(FormID, lvFilters);

                        lvFilters.Columns.Clear();
                        cs.FormType = SignalsManager.FormType.Filter;
                        // As in the other branch, the mode flag is set before columns are added,
                        // so restored widths and visibility come from the Filter layout.
                        _filterScan = newValue;
                        AddSignalScanColumns();
                        XMenuScanSettings = true;
                        XMenuAutoRefresh = true;

                        lvFilters.Rows.Clear();

                    }
                }
            }
        }

        public bool BrazilScanDisplay { 
            get { return _brazilScan; }
            set { 
                _brazilScan = value;
                // strConfigBrazil is formatted with the current config and 0. For example, a
                // config "X" becomes "X&0:10025=0". Turning the flag off restores defaultStrConfig
                // and does not keep a config set earlier by SetScanConfig.
                if (_brazilScan)
                    this.strConfigSignal = string.Format(this.strConfigBrazil, this.strConfigSignal, 0);                
                else
                    this.strConfigSignal = this.defaultStrConfig;
            }

        }

        /// <summary>
        /// True if we should call ApplyXMLSettings during Load
        /// </summary>
        [DefaultValue(false)]
        [Description("Applies XML Settings On StartUp")]
        [Category("Configuration")]
        [Browsable(true)]
        public bool XApplyXMLSettingsOnStartUp
        {
            get { return _applyXMLSettingsOnStartUp; }
            set { _applyXMLSettingsOnStartUp = value; }
        }
        [Description("Use WCF Service")]
        [Category("Configuration")]
        [Browsable(true)]
        [DefaultValue(false)]
        public bool XWCFService
        {
            get { return this._wcfService; }
            set { this._wcfService = value; }
        }
        private bool _wcfService = false;

        /// <summary>
        /// User ID From Server
        /// </summary>
        [Category("Configuration")]
        [DefaultValue("")]
        [Browsable(true)]
        [Description("User ID From Server")]
        public string XCurUID { get { return _curUID; } }

        /// <summary>
        /// Settings Directory Url
        /// </summary>
        [Description("Settings Directory Url")]
        [Category("Configuration")]
        [Browsable(true)]
        public string XSettingsUrl
        {
            get { return _settingsUrl; }
            set { _settingsUrl = value; }
        }
        private bool _freeze = false;

        /// <summary>
        /// Freeze Screen
        /// </summary>
        [Category("Configuration")]
        [Description("Freeze Screen")]
        [Browsable(false)]
        [DefaultValue(false)]
        public bool XFreeze
        {
            get { return this._freeze; }
            set
            {
                this._freeze = value;
                if (this._freeze == true)
                {
                    this.Pause = true;
                }
                if (this._freeze == false)
                {
                    this.Pause = false;
                }
            }
        }

        /// <summary>
        /// Auto Refresh
        /// </summary>
        [DefaultValue(false)]
        [Category("Configuration")]
        [Browsable(false)]
        [Description("AutoRefresh")]
        public bool XAutoRefresh
        {
            get { return this.tsmAutoRefresh.Checked; }
            set { this.tsmAutoRefresh.Checked = value; }
        }
        private bool _blackHeader = false;
        /// <summary>
        /// Show/Hide Black Header
        /// </summary>
        [Description("Show / Hide Black Header")]
        [DefaultValue(false)]
        [Browsable(false)]
        [Category("Configuration")]
        public bool XBlackHeader
        {
            get { return this._blackHeader; }
            set
            {
                this._blackHeader = value;
                this.lvFilters.Invalidate();
            }
        }
        /// <summary>
        /// This flag is static and shared by all instances. Setting it repaints only this
        /// instance's menu.
        /// </summary>
        static private bool _blackContextMenu = true;
        /// <summary>
        /// Black Context Menu
        /// </summary>
        [Description("Black Context Menu")]
        [Category("Configuration")]
        [DefaultValue(true)]
        [Browsable(true)]
        public bool XBlackContextMenu
        {
            get
            {
                return _blackContextMenu;
            }
            set
            {
                _blackContextMenu = value;
                this.BlackWhiteContextMenu();
            }
        }

        static private int _timerInterval = 1000;

        /// <summary>
        /// Timer interval in millisecons
        /// </summary>
        [Category("Configuration")]
        [Description("Timer interval in millisecons")]
        [DefaultValue(300)]
        [Browsable(true)]
        public int XTimerInterval
        {
            get
            {
                return _timerInterval;
            }
            set
            {
                _timerInterval = value;
                timer1.Interval = _timerInterval;
            }
        }
        [Category("Configuration")]
        [DefaultValue(true)]
        [Browsable(true)]
        [Description("Show / Hide Freeze Menu")]
        public bool XMenuFreezeScreen
        {
            get { return _xmenuFreezeScreen; }
            set
            {
                _xmenuFreezeScreen = value;
                this.UpdateContextMenu();
            }
        }
        [Category("Configuration")]
        [Browsable(true)]
        [Description("Show / Hide Signal Settings Menu")]
        [DefaultValue(true)]
        public bool XMenuScanSettings
        {
            get { return _xmenuScanSettings; }
            set
            {
                if (!this._filterScan)
                    _xmenuScanSettings = false;
                else
                    _xmenuScanSettings = value;
                this.UpdateContextMenu();
            }
        }
        [Category("Configuration")]
        [Description("Show / Hide FontColor Menu")]
        [DefaultValue(true)]
        [Browsable(true)]
        public bool XMenuFontColor
        {
            get { return _xmenuFontColor; }
            set
            {
                _xmenuFontColor = value;
                this.UpdateContextMenu();
            }
        }
        [Browsable(true)]
        [Description("Show / Hide Auto Refresh Menu")]
        [DefaultValue(true)]
        [Category("Configuration")]
        public bool XMenuAutoRefresh
        {
            get { return _xmenuAutoRefresh; }
            set
            {
                _xmenuAutoRefresh = value;
                this.UpdateContextMenu();
            }
        }
        [Browsable(true)]
        [Category("Configuration")]
        [DefaultValue(true)]
        [Description("Show / Hide Black header Menu")]
        public bool XMenuBlackHeader
        {
            get { return _xmenuBlackHeader; }
            set
            {
                _xmenuBlackHeader = value;
                this.UpdateContextMenu();
            }
        }
        [Browsable(true)]
        [Description("Show / Hide PrintData Menu")]
        [DefaultValue(true)]
        [Category("Configuration")]
        public bool XMenuPrintData
        {
            get { return _xmenuPrintData; }
            set
            {
                _xmenuPrintData = value;
                this.UpdateContextMenu();

            }
        }

        private ToolStripMenuItem tsmScanSettings;

        #endregion


        #region constructor
        /// <summary>
        /// The order matters here. InitializeComponent creates lvFilters and the menu. _tsPainter
        /// must exist before XBlackContextMenu is set. cs must exist before FormID is set, because
        /// the FormID setter forwards to cs.
        /// </summary>
        public ZFilterActiveX()
        {
            _clientID = System.Guid.NewGuid();

            InitializeComponent();

            sImage = Path.Combine(Zenronex.Data.UserInfo.RunDirectory, @"Settings\Icons\");

            _tsPainter = new tsPainter();
            _tsPainter.Add(this.cmsSignalScanBody);

            _tsPainter.ToolTipDelayTime = 1500;
            _tsPainter.ToolTipVisibleTime = 2000;
            // This setter repaints the menu through _tsPainter, so it must come after the painter
            // has been created and given the menu.
            this.XBlackContextMenu = true;

            m_EventStopThread = new ManualResetEvent(false);
            m_EventThreadStopped = new ManualResetEvent(false);

            lvFilters.Dock = DockStyle.Fill;
            lvFilters.AutoGenerateColumns = false;
            lvFilters.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.None;
            // At this point _filterScan is true and FormID is still 0, so cs starts with the
            // Filter type for form 0. The FormID setter updates it later.
            cs = new DataGridViewColumnSelector(lvFilters, FormID, XFilterScanDisplay ? SignalsManager.FormType.Filter : XSecondGainersLosersGrid ? SignalsManager.FormType.GainersLosers2 : SignalsManager.FormType.GainersLosers);
            cs.MaxHeight = 350;
            cs.Width = 280;
            this.FreezeGrid += FreezePainting;
            this.ClearEvent += ClearGridView;

            // The FormFiber delivers subscription callbacks on this control's UI thread. That is
            // why the callback below can write into lvFilters directly. The fiber must be started
            // before the subscription is made.
            _fiber = new FormFiber(this, new DefaultExecutor());
            _fiber.Start();
            _channels = SignalsManager.Instance.Channels;
            // Each message that passes the producer-side filter is counted in TotalSignals and
            // then inserted as a new top row through SendDataEvent.
            var subscription = new ChannelSubscription<ZenroNex.Data.Messages.FilterMsg>(this._fiber,
                (ZenroNex.Data.Messages.FilterMsg x) =>
                {
                    SignalsManager.Instance.TotalSignals++;
                    this.SendDataEvent(null, new Zenronex.FilterData(x));
                });
            // This filter runs on the publishing thread, before the message reaches the fiber, so
            // it must not touch any control. For types after FilterRealtime2, the first
            // gainers/losers grid takes only a positive ValueGainer.Change and the second grid
            // only a negative one. Every other type needs only a matching Form. A Change of 0
            // reaches neither grid. FormID and _secondGainersLosersGrid are read for each message,
            // so changing them later redirects the stream with no new subscription.
            subscription.FilterOnProducerThread = new Filter<ZenroNex.Data.Messages.FilterMsg>(delegate(ZenroNex.Data.Messages.FilterMsg x) { return x.TYPE > FilterMsg.FilterType.FilterRealtime2 && !_secondGainersLosersGrid ? x.Form == this.FormID && x.ValueGainer.Change > 0 : x.TYPE > FilterMsg.FilterType.FilterRealtime2 && _secondGainersLosersGrid ? x.Form == this.FormID && x.ValueGainer.Change < 0 : x.Form == this.FormID; });
            this._unsubscriber = this._channels.FilterChannel.SubscribeOnProducerThreads(subscription);
        }

        #endregion

        #region Designer
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing)
            {
                _unsubscriber.Dispose();
                _fiber.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ZFilterActiveX));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.timer2 = new System.Windows.Forms.Timer(this.components);
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.cmsSignalScanBody = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmAutoRefresh = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmScanSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmFontColor = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripHotlists = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmPrintData = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripDropDownButton3 = new System.Windows.Forms.ToolStripDropDownButton();
            this.tsmSUPLiveChat = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmSUPContactUs = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmSUPVideo = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmSUPUsersManual = new System.Windows.Forms.ToolStripMenuItem();
            this.colorDialog1 = new System.Windows.Forms.ColorDialog();
            this.lvFilters = new GarteNorDataGridView();
            this.cmsSignalScanBody.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lvFilters)).BeginInit();
            this.SuspendLayout();
            // 
            // timer1
            // 
            this.timer1.Interval = 300;
            // 
            // timer2
            // 
            this.timer2.Interval = 110000;
            this.timer2.Tick += new System.EventHandler(this.timer2_Tick);
            // 
            // cmsSignalScanBody
            // 
            this.cmsSignalScanBody.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmAutoRefresh,
            this.tsmScanSettings,
            this.tsmFontColor,
            this.toolStripHotlists,
            this.toolStripSeparator1,
            this.tsmPrintData,
            this.toolStripDropDownButton3});
            this.cmsSignalScanBody.Name = "cmsSignalScanBody";
            this.cmsSignalScanBody.Size = new System.Drawing.Size(184, 142);
            // 
            // tsmAutoRefresh
            // 
            this.tsmAutoRefresh.CheckOnClick = true;
            this.tsmAutoRefresh.Name = "tsmAutoRefresh";
            this.tsmAutoRefresh.Size = new System.Drawing.Size(183, 22);
            this.tsmAutoRefresh.Text = "AutoRefresh";
            // 
            // tsmScanSettings
            // 
            this.tsmScanSettings.Name = "tsmScanSettings";
            this.tsmScanSettings.Size = new System.Drawing.Size(183, 22);
            this.tsmScanSettings.Text = "Scan Settings";
            this.tsmScanSettings.Click += new System.EventHandler(this.tsmScanSettings_Click);
            // 
            // tsmFontColor
            // 
            this.tsmFontColor.Name = "tsmFontColor";
            this.tsmFontColor.Size = new System.Drawing.Size(183, 22);
            this.tsmFontColor.Text = "Font / Color Settings";
            // 
            // toolStripHotlists
            // 
            this.toolStripHotlists.Name = "toolStripHotlists";
            this.toolStripHotlists.Size = new System.Drawing.Size(183, 22);
            this.toolStripHotlists.Text = "HotLists";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(180, 6);
            // 
            // tsmPrintData
            // 
            this.tsmPrintData.Name = "tsmPrintData";
            this.tsmPrintData.Size = new System.Drawing.Size(183, 22);
            this.tsmPrintData.Text = "Print / Export Data";
            // 
            // toolStripDropDownButton3
            // 
            this.toolStripDropDownButton3.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripDropDownButton3.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmSUPLiveChat,
            this.tsmSUPContactUs,
            this.tsmSUPVideo,
            this.tsmSUPUsersManual});
            this.toolStripDropDownButton3.Image = ((System.Drawing.Image)(resources.GetObject("toolStripDropDownButton3.Image")));
            this.toolStripDropDownButton3.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDropDownButton3.Name = "toolStripDropDownButton3";
            this.toolStripDropDownButton3.Size = new System.Drawing.Size(62, 19);
            this.toolStripDropDownButton3.Text = "Support";
            // 
            // tsmSUPLiveChat
            // 
            this.tsmSUPLiveChat.Name = "tsmSUPLiveChat";
            this.tsmSUPLiveChat.Size = new System.Drawing.Size(154, 22);
            this.tsmSUPLiveChat.Tag = "LIVECHAT";
            this.tsmSUPLiveChat.Text = "Live Chat";
            // 
            // tsmSUPContactUs
            // 
            this.tsmSUPContactUs.Name = "tsmSUPContactUs";
            this.tsmSUPContactUs.Size = new System.Drawing.Size(154, 22);
            this.tsmSUPContactUs.Tag = "CONTACTUS";
            this.tsmSUPContactUs.Text = "Contact Us";
            // 
            // tsmSUPVideo
            // 
            this.tsmSUPVideo.AutoSize = false;
            this.tsmSUPVideo.Name = "tsmSUPVideo";
            this.tsmSUPVideo.Size = new System.Drawing.Size(153, 22);
            this.tsmSUPVideo.Tag = "VIDEO";
            this.tsmSUPVideo.Text = "Video Tutorials";
            // 
            // tsmSUPUsersManual
            // 
            this.tsmSUPUsersManual.Name = "tsmSUPUsersManual";
            this.tsmSUPUsersManual.Size = new System.Drawing.Size(154, 22);
            this.tsmSUPUsersManual.Tag = "USERSMANUAL";
            this.tsmSUPUsersManual.Text = "Users Manual...";
            // 
            // lvFilters
            // 
            this.lvFilters.AllowUserToAddRows = false;
            this.lvFilters.AllowUserToDeleteRows = false;
            this.lvFilters.AllowUserToOrderColumns = true;
            this.lvFilters.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.Black;
            dataGridViewCellStyle1.ForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.Color.Silver;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.lvFilters.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.lvFilters.BackgroundColor = System.Drawing.Color.Black;
            this.lvFilters.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.lvFilters.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.lvFilters.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.lvFilters.DefaultCellStyle = dataGridViewCellStyle3;
            this.lvFilters.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvFilters.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(90)))), ((int)(((byte)(90)))), ((int)(((byte)(90)))));
            this.lvFilters.Location = new System.Drawing.Point(0, 0);
            this.lvFilters.MultiSelect = false;
            this.lvFilters.Name = "lvFilters";
            this.lvFilters.ReadOnly = true;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle4.BackColor = System.Drawing.Color.Black;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Trebuchet MS", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle4.ForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.lvFilters.RowHeadersDefaultCellStyle = dataGridViewCellStyle4;
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.lvFilters.RowsDefaultCellStyle = dataGridViewCellStyle5;
            this.lvFilters.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.lvFilters.ShowCellErrors = false;
            this.lvFilters.ShowRowErrors = false;
            this.lvFilters.Size = new System.Drawing.Size(707, 416);
            this.lvFilters.TabIndex = 16;
            this.lvFilters.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lvSignal_MouseDown);
            this.lvFilters.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.lvSignal_CellMouseClick);
            this.lvFilters.SortCompare += new System.Windows.Forms.DataGridViewSortCompareEventHandler(this.lvSignal_SortCompare);
            this.lvFilters.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.lvSignal_ColumnHeaderMouseClick);
            this.lvFilters.ColumnDisplayIndexChanged += new System.Windows.Forms.DataGridViewColumnEventHandler(this.lvFilters_ColumnDisplayIndexChanged);
            this.lvFilters.MouseUp += new System.Windows.Forms.MouseEventHandler(this.lvSignal_MouseUp);
            this.lvFilters.CellMouseDoubleClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.lvSignal_CellMouseDoubleClick);
            this.lvFilters.DataBindingComplete += new System.Windows.Forms.DataGridViewBindingCompleteEventHandler(this.lvSignal_DataBindingComplete);
            this.lvFilters.SelectionChanged += new System.EventHandler(this.lvSignal_SelectionChanged);
            this.lvFilters.ColumnAdded += new System.Windows.Forms.DataGridViewColumnEventHandler(this.lvSignal_ColumnAdded);
            // 
            // ZFilterActiveX
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.Controls.Add(this.lvFilters);
            this.Name = "ZFilterActiveX";
            this.Size = new System.Drawing.Size(707, 416);
            this.Load += new System.EventHandler(this.ZFilterActiveX_Load);
            this.cmsSignalScanBody.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.lvFilters)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion

        #region NonDesigner Methods
        public void UploadSymbolLists()
        {
        }
        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.LinkDemand)]
        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            base.WndProc(ref m);
        }
        /// <summary>
        /// The parent form is not known in the constructor, so closing is hooked once the control
        /// is created. When the control is hosted without a parent Form, no hook is made and
        /// ShutDown is not reached from here.
        /// </summary>
        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            try
            {
                if (this.ParentForm != null)
                {
                    this.ParentForm.FormClosing += ParentForm_FormClosing;
                }
            }
            catch { }
        }
        /// <summary>
        /// The layout is saved under the current form type before shutdown. This covers moves that
        /// the 30-second saving thread has not yet stored.
        /// </summary>
        void ParentForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this.XFilterScanDisplay)
                SignalsManager.Instance.SaveListColOrder(FormID, lvFilters);
            else if (this._secondGainersLosersGrid)
                SignalsManager.Instance.SaveSecondGainersLosersColOrder(FormID, lvFilters);
            else
                SignalsManager.Instance.SaveGainersLosersColOrder(FormID, lvFilters);

            this.ShutDown();
        }
        bool _bClosing = false;
        private Thread _colSavingThread;

        private int _paintFrozen = 0;

        /// <summary>
        /// _bClosing stops the saving thread. Disposing the unsubscriber stops new messages from
        /// being queued for this grid. The manager then removes the grid from its list.
        /// </summary>
        void ShutDown()
        {
            _bClosing = true;
            _unsubscriber.Dispose();
            this.XFreeze = true;
            timer1.Enabled = false;
            timer1.Dispose();

            timer2.Enabled = false;
            timer2.Dispose();
            SignalsManager.Instance.RemoveFilterGrid(this, XSecondGainersLosersGrid);
        }
        private void BlackWhiteContextMenu()
        {
            // There are two palettes: black with Lime arrows, and light Vista with a gradient
            // blend. Invalidate and Refresh repaint an open menu at once.
            if (_blackContextMenu)
            {
                _tsPainter.ButtonGradientBegin = Color.FromArgb(255, 0, 0, 0);
                _tsPainter.ButtonGradientEnd = Color.FromArgb(255, 138, 138, 138);
                _tsPainter.DropArrowColor = Color.Lime;
                _tsPainter.SeperatorInnerColor = Color.FromArgb(255, 207, 207, 207);
                _tsPainter.SeperatorOuterColor = Color.FromArgb(255, 47, 47, 47);
                _tsPainter.MenuStripBorderColor = Color.FromArgb(255, 138, 138, 138);
                _tsPainter.ToolStripBorderColor = Color.FromArgb(255, 138, 138, 138);
                _tsPainter.StatusStripBorderColor = Color.FromArgb(255, 138, 138, 138);

                _tsPainter.MenuStyle = MenuType.Custom;
                _tsPainter.MenuBackGroundColor = Color.FromArgb(255, 0, 0, 0);
                _tsPainter.MenuForeColor = Color.White;
                _tsPainter.MenuFocusedForeColor = Color.LightSkyBlue;
                _tsPainter.MenuImageMarginGradientBegin = Color.FromArgb(0, 42, 42, 42);
                
                _tsPainter.MenuItemForeColor = Color.White;
                _tsPainter.MenuItemFocusedForeColor = Color.LightSkyBlue;
            }
            if(!_blackContextMenu)
            {
                System.Drawing.Drawing2D.Blend blend = new System.Drawing.Drawing2D.Blend();
                blend.Positions = new float[] { 0f, .4f, .5f, 0.8f, 1f };
                blend.Factors = new float[] { 0f, .2f, 0.5f, 1f, 0.6f };

                _tsPainter.ToolStripGradientBlend = blend;
                _tsPainter.StatusStripGradientBlend = blend;
                _tsPainter.MenuStripGradientBlend = blend;

                _tsPainter.MenuBackGroundColor = Color.FromArgb(255, 245, 245, 245);
                _tsPainter.MenuForeColor = Color.Black;
                _tsPainter.MenuFocusedForeColor = Color.LimeGreen;
                _tsPainter.MenuImageMarginGradientBegin = Color.FromArgb(255, 245, 245, 245);
                _tsPainter.MenuImageMarginGradientEnd = Color.FromArgb(255, 245, 245, 245);
                _tsPainter.MenuItemForeColor = Color.Black;
                _tsPainter.MenuItemFocusedForeColor = Color.LimeGreen;
                _tsPainter.MenuStyle = MenuType.Vista;

                _tsPainter.ButtonBorderColor = Color.FromArgb(255, 116, 116, 116);
                _tsPainter.ButtonGradientBegin = Color.FromArgb(255, 116, 116, 116);
                _tsPainter.ButtonGradientEnd = Color.Silver;
                _tsPainter.ButtonForeColor = Color.White;
                _tsPainter.ButtonFocusedForeColor = Color.CornflowerBlue;
            }
            cmsSignalScanBody.Invalidate();
            cmsSignalScanBody.Refresh();
        }
        /// <summary>
        /// ApplicationPhysicalPath is null outside ASP.NET, and null plus "bin\\" gives "bin\\".
        /// Then "bin\\app.ini" is checked relative to the current directory. The run directory is
        /// used when that file is missing.
        /// </summary>
        public static string GetRealAppPath()
        {
            string path = System.Web.Hosting.HostingEnvironment.ApplicationPhysicalPath + "bin\\";

            if (!File.Exists(path + "app.ini"))
                path = Zenronex.Data.UserInfo.RunDirectory;

            return path;

        }

        
        #endregion

        #region Events
        #region Designer Events
        /// <summary>
        /// The order matters here. The grid is styled first, then the saved XML settings are
        /// applied over it, then menus and handlers are added. Only then is the grid registered
        /// with the manager and the layout-saving thread started.
        /// </summary>
        private void ZFilterActiveX_Load(object sender, EventArgs e)
        {
            InitializeDataGridView();
            if (_applyXMLSettingsOnStartUp)
                ZApplyXMLSettings();

            init();
            this.UpdateContextMenu();
            // This is set again after the XML settings and init have run, so columns keep their
            // explicit widths.
            lvFilters.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.None;
            
            SignalsManager.Instance.AddFilterGrid(this);
            _colSavingThread = new Thread(SaveColsThread);
            _colSavingThread.Name = SignalsManager.Instance.GetNextThreadName("FILTER_COLSAVING");
            _colSavingThread.IsBackground = true;
            _colSavingThread.Start();
        }
        #endregion
        /// <summary>
        /// These are DataTable column names. Several differ from the grid column Names, so the two
        /// must not be mixed up.
        /// </summary>
        private void CreateSignalDataTable()
        {
            m_dataTable = new DataTable("Table1");
            DataColumn dcSymbol = new DataColumn("Symbol");
            DataColumn dcHighLow = new DataColumn("HighLow");
            DataColumn dcRTVM = new DataColumn("RealTimeVolumeMultiple");
            DataColumn dcLastPrice = new DataColumn("LastPrice");
            DataColumn dcVolume = new DataColumn("Volume");
            DataColumn dcNewsEventTime = new DataColumn("NewsEventTime");
            DataColumn dcConsecutive = new DataColumn("Consecutive");
            DataColumn dc52weekHighLow = new DataColumn("52weekHighlow");
            DataColumn dcPerOffHigh = new DataColumn("%offHigh");
            DataColumn dcPerOffLow = new DataColumn("%offLow");
            DataColumn dcDOffHigh = new DataColumn("$offHigh");
            DataColumn dcDOffLow = new DataColumn("$offLow");
            DataColumn dc1MRange = new DataColumn("1M$Range");
            DataColumn dc5MRange = new DataColumn("5M$Range");
            DataColumn dc10MRange = new DataColumn("10M$Range");
            DataColumn dcDayRange = new DataColumn("Day$Range");
            DataColumn dcBeta = new DataColumn("Beta");
            DataColumn dcNetChange = new DataColumn("NetChange");
            DataColumn dcPChange = new DataColumn("pChange");
            DataColumn dcPer15 = new DataColumn("%15MinTrade");
            DataColumn dcPer30 = new DataColumn("%30MinTrade");
            DataColumn dcPer60 = new DataColumn("%60MinTrade");
            DataColumn dcPerOpen = new DataColumn("%Open");
            DataColumn dcPerChange = new DataColumn("%Change");
            DataColumn dcADV = new DataColumn("ADVMultiple");
            DataColumn dcBidGTClose = new DataColumn("BidGTClose");
            DataColumn dcAskLTClose = new DataColumn("AskLTClose");
            DataColumn dcOneMinVM = new DataColumn("1MinuteVolumeMultiple");
            DataColumn dcPrePostNetChange = new DataColumn("PrePostNetChange");
            DataColumn dcPrePostPctChange = new DataColumn("PrePostPctChange");
            DataColumn dcPrePostHighLow = new DataColumn("PrePostRange");
            DataColumn dcPrePostVol = new DataColumn("PrePostVolume");

            m_dataTable.Columns.Add(dcSymbol);
            m_dataTable.Columns.Add(dcHighLow);
            m_dataTable.Columns.Add(dcRTVM);
            m_dataTable.Columns.Add(dcLastPrice);
            m_dataTable.Columns.Add(dcVolume);
            m_dataTable.Columns.Add(dcNewsEventTime);
            m_dataTable.Columns.Add(dcConsecutive);
            m_dataTable.Columns.Add(dc52weekHighLow);
            m_dataTable.Columns.Add(dcPerOffHigh);
            m_dataTable.Columns.Add(dcPerOffLow);
            m_dataTable.Columns.Add(dcDOffHigh);
            m_dataTable.Columns.Add(dcDOffLow);
            m_dataTable.Columns.Add(dc1MRange);
            m_dataTable.Columns.Add(dc5MRange);
            m_dataTable.Columns.Add(dc10MRange);
            m_dataTable.Columns.Add(dcDayRange);
            m_dataTable.Columns.Add(dcBeta);
            m_dataTable.Columns.Add(dcNetChange);
            m_dataTable.Columns.Add(dcPChange);

            m_dataTable.Columns.Add(dcPer15);
            m_dataTable.Columns.Add(dcPer30);
            m_dataTable.Columns.Add(dcPer60);
            m_dataTable.Columns.Add(dcPerOpen);
            m_dataTable.Columns.Add(dcPerChange);
            m_dataTable.Columns.Add(dcADV);
            m_dataTable.Columns.Add(dcBidGTClose);
            m_dataTable.Columns.Add(dcAskLTClose);
            m_dataTable.Columns.Add(dcOneMinVM);

            m_dataTable.Columns.Add(dcPrePostNetChange);
            m_dataTable.Columns.Add(dcPrePostPctChange);
            m_dataTable.Columns.Add(dcPrePostHighLow);
            m_dataTable.Columns.Add(dcPrePostVol);
        }
        /// <summary>
        /// This table has the five fields shown by the gainers/losers grid.
        /// </summary>
        private void CreateGainersLosersTable()
        {
            m_dataTable = new DataTable("Table1");
            DataColumn dcSymbol = new DataColumn("Symbol");
            DataColumn dcPChange = new DataColumn("pChange");
            DataColumn dcNetChange = new DataColumn("NetChange");
            DataColumn dcLastPrice = new DataColumn("LastPrice");
            DataColumn dcVolume = new DataColumn("Volume");

            m_dataTable.Columns.Add(dcSymbol);
            m_dataTable.Columns.Add(dcPChange);
            m_dataTable.Columns.Add(dcNetChange);
            m_dataTable.Columns.Add(dcLastPrice);
            m_dataTable.Columns.Add(dcVolume);
        }
        /// <summary>
        /// Saved columns for this form are restored first. The defaults built below are added only
        /// if nothing was restored. Each Add raises lvSignal_ColumnAdded, which applies saved
        /// visibility and width.
        /// </summary>
        private void AddSignalScanColumns()
        {
            SignalsManager.Instance.FillGridFromColumns(SignalsManager.FormType.Filter, this.FormID, this.lvFilters);
            var dcSymbol = new DataGridViewTextBoxColumn();
            dcSymbol.HeaderText = "Symbol";
            dcSymbol.Name = "Symbol";
            dcSymbol.DataPropertyName = "Symbol";
            dcSymbol.Width = 100;
            dcSymbol.ReadOnly = true;

            DataGridViewTextBoxColumn dcHighLow = new DataGridViewTextBoxColumn();
            dcHighLow.HeaderText = "High/Low";
            dcHighLow.Name = "High/Low";
            dcHighLow.DataPropertyName = "HighLow";
            dcHighLow.Width = 130;
            dcHighLow.ReadOnly = true;

            DataGridViewTextBoxColumn dcRTVM = new DataGridViewTextBoxColumn();
            dcRTVM.HeaderText = "RTVM";
            dcRTVM.Name = "RealTimeVolumeMultiple";
            dcRTVM.DataPropertyName = "RTVM";
            dcRTVM.Width = 80;
            dcRTVM.ReadOnly = true;
            dcRTVM.ToolTipText = "Real Time Volume Multiple\r\nas compared to the last 5 days";

            DataGridViewTextBoxColumn dcLastPrice = new DataGridViewTextBoxColumn();
            dcLastPrice.HeaderText = "LastPrice";
            dcLastPrice.Name = "LastPrice";
            dcLastPrice.DataPropertyName = "LastPrice";
            dcLastPrice.Width = 80;
            dcLastPrice.ReadOnly = true;

            DataGridViewTextBoxColumn dcVolume = new DataGridViewTextBoxColumn();
            dcVolume.HeaderText = "Volume";
            dcVolume.Name = "Volume";
            dcVolume.DataPropertyName = "Volume";
            dcVolume.Width = 80;
            dcVolume.ReadOnly = true;

            DataGridViewTextBoxColumn dcNewsEventTime = new DataGridViewTextBoxColumn();
            dcNewsEventTime.HeaderText = "Last News";
            dcNewsEventTime.Name = "NewsEventTime";
            dcNewsEventTime.DataPropertyName = "LastNews";
            dcNewsEventTime.Width = 120;
            dcNewsEventTime.ReadOnly = true;
            dcNewsEventTime.ToolTipText = "Elapsed time since last news story, source, number of stories for today.";

            DataGridViewTextBoxColumn dcConsecutive = new DataGridViewTextBoxColumn();
            dcConsecutive.HeaderText = "Consecutive";
            dcConsecutive.Name = "Consecutive";
            dcConsecutive.DataPropertyName = "Consecutive";
            dcConsecutive.Width = 80;
            dcConsecutive.ReadOnly = true;

            DataGridViewTextBoxColumn dc52weekHighLow = new DataGridViewTextBoxColumn();
            dc52weekHighLow.HeaderText = "52 Week High/Low";
            dc52weekHighLow.Name = "52weekHigh/low";
            dc52weekHighLow.DataPropertyName = "52WkHighLow";
            dc52weekHighLow.Width = 130;
            dc52weekHighLow.ReadOnly = true;

            DataGridViewTextBoxColumn dcPerOffHigh = new DataGridViewTextBoxColumn();
            dcPerOffHigh.HeaderText = "% Off High";
            dcPerOffHigh.Name = "%offHigh";
            dcPerOffHigh.DataPropertyName = "pOffHigh";
            dcPerOffHigh.Width = 80;
            dcPerOffHigh.ReadOnly = true;

            DataGridViewTextBoxColumn dcPerOffLow = new DataGridViewTextBoxColumn();
            dcPerOffLow.HeaderText = "% Off Low";
            dcPerOffLow.Name = "%offLow";
            dcPerOffLow.DataPropertyName = "pOffLow";
            dcPerOffLow.Width = 80;
            dcPerOffLow.ReadOnly = true;

            DataGridViewTextBoxColumn dcDOffHigh = new DataGridViewTextBoxColumn();
            dcDOffHigh.HeaderText = "$ Off High";
            dcDOffHigh.Name = "$offHigh";
            dcDOffHigh.DataPropertyName = "dOffHigh";
            dcDOffHigh.Width = 80;
            dcDOffHigh.ReadOnly = true;

            DataGridViewTextBoxColumn dcDOffLow = new DataGridViewTextBoxColumn();
            dcDOffLow.HeaderText = "$ Off Low";
            dcDOffLow.Name = "$offLow";
            dcDOffLow.DataPropertyName = "dOffLow";
            dcDOffLow.Width = 80;
            dcDOffLow.ReadOnly = true;

            DataGridViewTextBoxColumn dc1MRange = new DataGridViewTextBoxColumn();
            dc1MRange.HeaderText = "1M $Range";
            dc1MRange.Name = "1M$Range";
            dc1MRange.DataPropertyName = "d1MRange";
            dc1MRange.Width = 80;
            dc1MRange.ReadOnly = true;

            DataGridViewTextBoxColumn dc5MRange = new DataGridViewTextBoxColumn();
            dc5MRange.HeaderText = "5M $Range";
            dc5MRange.Name = "5M$Range";
            dc5MRange.DataPropertyName = "d5MRange";
            dc5MRange.Width = 80;
            dc5MRange.ReadOnly = true;

            DataGridViewTextBoxColumn dc10MRange = new DataGridViewTextBoxColumn();
            dc10MRange.HeaderText = "10M $Range";
            dc10MRange.Name = "10M$Range";
            dc10MRange.DataPropertyName = "d10MRange";
            dc10MRange.Width = 80;
            dc10MRange.ReadOnly = true;

            DataGridViewTextBoxColumn dcDayRange = new DataGridViewTextBoxColumn();
            dcDayRange.HeaderText = "Day Range";
            dcDayRange.Name = "Day$Range";
            dcDayRange.DataPropertyName = "dayRange";
            dcDayRange.Width = 80;
            dcDayRange.ReadOnly = true;

            DataGridViewTextBoxColumn dcBeta = new DataGridViewTextBoxColumn();
            dcBeta.HeaderText = "Beta";
            dcBeta.Name = "Beta";
            dcBeta.DataPropertyName = "beta";
            dcBeta.Width = 80;
            dcBeta.ReadOnly = true;

            DataGridViewTextBoxColumn dcNetChange = new DataGridViewTextBoxColumn();
            dcNetChange.HeaderText = "Net Change";
            dcNetChange.Name = "NetChange";
            dcNetChange.DataPropertyName = "netChange";
            dcNetChange.Width = 80;
            dcNetChange.ReadOnly = true;

            DataGridViewTextBoxColumn dcPrePostNetChange = new DataGridViewTextBoxColumn();
            dcPrePostNetChange.HeaderText = "Pre/Post Net Change";
            dcPrePostNetChange.Name = "PrePostNetChange";
            dcPrePostNetChange.DataPropertyName = "prePostNetChange";
            dcPrePostNetChange.Width = 80;
            dcPrePostNetChange.ReadOnly = true;

            DataGridViewTextBoxColumn dcPrePostPctChange = new DataGridViewTextBoxColumn();
            dcPrePostPctChange.HeaderText = "Pre/Post % Change";
            dcPrePostPctChange.Name = "PrePostPctChange";
            dcPrePostPctChange.DataPropertyName = "prePostPctChange";
            dcPrePostPctChange.Width = 80;
            dcPrePostPctChange.ReadOnly = true;

            DataGridViewTextBoxColumn dcPrePostHighLow = new DataGridViewTextBoxColumn();
            dcPrePostHighLow.HeaderText = "Pre/Post High/Low";
            dcPrePostHighLow.Name = "PrePostHighLow";
            dcPrePostHighLow.DataPropertyName = "prePostHighLow";
            dcPrePostHighLow.Width = 130;
            dcPrePostHighLow.ReadOnly = true;

            DataGridViewTextBoxColumn dcPrePostVol = new DataGridViewTextBoxColumn();
            dcPrePostVol.HeaderText = "Pre/Post Volume";
            dcPrePostVol.Name = "PrePostVolume";
            dcPrePostVol.DataPropertyName = "prePostVolume";
            dcPrePostVol.Width = 80;
            dcPrePostVol.ReadOnly = true;

            DataGridViewTextBoxColumn dcPer15 = new DataGridViewTextBoxColumn();
            dcPer15.HeaderText = "% 15M";
            dcPer15.Name = "%15Min";
            dcPer15.DataPropertyName = "p15MinRange";
            dcPer15.Width = 80;
            dcPer15.ReadOnly = true;

            DataGridViewTextBoxColumn dcPer30 = new DataGridViewTextBoxColumn();
            dcPer30.HeaderText = "% 30M";
            dcPer30.Name = "%30Min";
            dcPer30.DataPropertyName = "p30MinTrade";
            dcPer30.Width = 80;
            dcPer30.ReadOnly = true;

            DataGridViewTextBoxColumn dcPer60 = new DataGridViewTextBoxColumn();
            dcPer60.HeaderText = "% 60M";
            dcPer60.Name = "%60Min";
            dcPer60.DataPropertyName = "p60MinTrade";
            dcPer60.Width = 80;
            dcPer60.ReadOnly = true;

            DataGridViewTextBoxColumn dcPerOpen = new DataGridViewTextBoxColumn();
            dcPerOpen.HeaderText = "% Open";
            dcPerOpen.Name = "%Open";
            dcPerOpen.DataPropertyName = "pOpen";
            dcPerOpen.Width = 80;
            dcPerOpen.ReadOnly = true;

            DataGridViewTextBoxColumn dcPerChange = new DataGridViewTextBoxColumn();
            dcPerChange.HeaderText = "% Change";
            dcPerChange.Name = "%PreClose";
            dcPerChange.DataPropertyName = "pPreClose";
            dcPerChange.Width = 80;
            dcPerChange.ReadOnly = true;

            DataGridViewTextBoxColumn dcADV = new DataGridViewTextBoxColumn();
            dcADV.HeaderText = "ADV Multiple";
            dcADV.Name = "ADVMultiple";
            dcADV.DataPropertyName = "ADVMultiple";
            dcADV.Width = 80;
            dcADV.ReadOnly = true;

            DataGridViewTextBoxColumn dcBidGTClose = new DataGridViewTextBoxColumn();
            dcBidGTClose.HeaderText = "Bid > Close";
            dcBidGTClose.Name = "BidGTClose";
            dcBidGTClose.DataPropertyName = "BidGTClose";
            dcBidGTClose.Visible = true;
            dcBidGTClose.Width = 80;
            dcBidGTClose.ReadOnly = true;

            DataGridViewTextBoxColumn dcAskLTClose = new DataGridViewTextBoxColumn();
            dcAskLTClose.HeaderText = "Ask < Close";
            dcAskLTClose.Name = "AskLTClose";
            dcAskLTClose.DataPropertyName = "AskLTClose";
            dcAskLTClose.Width = 80;
            dcAskLTClose.ReadOnly = true;

            DataGridViewTextBoxColumn dcOneMinVM = new DataGridViewTextBoxColumn();
            dcOneMinVM.HeaderText = "1 Minute Volume Multiple";
            dcOneMinVM.Name = "1MinuteVolumeMultiple";
            dcOneMinVM.DataPropertyName = "OneMinVolMult";
            dcOneMinVM.Width = 80;
            dcOneMinVM.ReadOnly = true;

            DataGridViewTextBoxColumn dcAvgVol = new DataGridViewTextBoxColumn();
            dcAvgVol.HeaderText = "50 Day Avg Volume";
            dcAvgVol.Name = "50DayAvgVolume";
            dcAvgVol.DataPropertyName = "50DayAvgVolume";
            dcAvgVol.Width = 80;
            dcAvgVol.ReadOnly = true;


            DataGridViewTextBoxColumn dcPace = new DataGridViewTextBoxColumn();
            dcPace.HeaderText = "Pace of 50 Day Avg Volume";
            dcPace.Name = "Pace";
            dcPace.DataPropertyName = "pace";
            dcPace.Width = 80;
            dcPace.ReadOnly = true;

            DataGridViewTextBoxColumn dcDaysHigh = new DataGridViewTextBoxColumn();
            dcDaysHigh.HeaderText = "Days Since 52Wk High";
            dcDaysHigh.Name = "DaysSince52WkHigh";
            dcDaysHigh.DataPropertyName = "daysSince52WkHigh";
            dcDaysHigh.Width = 80;
            dcDaysHigh.ReadOnly = true;

            DataGridViewTextBoxColumn dcDaysLow = new DataGridViewTextBoxColumn();
            dcDaysLow.HeaderText = "Days Since 52Wk Low";
            dcDaysLow.Name = "DaysSince52WkLow";
            dcDaysLow.DataPropertyName = "daysSince52WkLow";
            dcDaysLow.Width = 80;
            dcDaysLow.ReadOnly = true;

            DataGridViewTextBoxColumn dcPctsAwayFrom52WkHigh = new DataGridViewTextBoxColumn();
            dcPctsAwayFrom52WkHigh.HeaderText = "% Away From 52Wk High";
            dcPctsAwayFrom52WkHigh.Name = "PctAwayFrom52WkHigh";
            dcPctsAwayFrom52WkHigh.DataPropertyName = "pctAwayFrom52WkHigh";
            dcPctsAwayFrom52WkHigh.Width = 80;
            dcPctsAwayFrom52WkHigh.ReadOnly = true;

            DataGridViewTextBoxColumn dcPctsAwayFrom52WkLow = new DataGridViewTextBoxColumn();
            dcPctsAwayFrom52WkLow.HeaderText = "% Away From 52Wk Low";
            dcPctsAwayFrom52WkLow.Name = "PctAwayFrom52WkLow";
            dcPctsAwayFrom52WkLow.DataPropertyName = "pctAwayFrom52WkLow";
            dcPctsAwayFrom52WkLow.Width = 80;
            dcPctsAwayFrom52WkLow.ReadOnly = true;

            DataGridViewTextBoxColumn dcDaysAbove50MA = new DataGridViewTextBoxColumn();
            dcDaysAbove50MA.HeaderText = "Days Since Last Close Above 50 Day MA";
            dcDaysAbove50MA.Name = "LastCloseAbove50DayMA";
            dcDaysAbove50MA.DataPropertyName = "lastCloseAbove50DayMA";
            dcDaysAbove50MA.Width = 80;
            dcDaysAbove50MA.ReadOnly = true;

            DataGridViewTextBoxColumn dcDaysBelow50MA = new DataGridViewTextBoxColumn();
            dcDaysBelow50MA.HeaderText = "Days Since Last Close Below 50 Day MA";
            dcDaysBelow50MA.Name = "LastCloseBelow50DayMA";
            dcDaysBelow50MA.DataPropertyName = "lastCloseBelow50DayMA";
            dcDaysBelow50MA.Width = 80;
            dcDaysBelow50MA.ReadOnly = true;

            DataGridViewTextBoxColumn dcCentsAwayFrom50MA = new DataGridViewTextBoxColumn();
            dcCentsAwayFrom50MA.HeaderText = "Cents Away From 50 Day MA";
            dcCentsAwayFrom50MA.Name = "CentsAwayFrom50DayMA";
            dcCentsAwayFrom50MA.DataPropertyName = "centsAwayFrom50DayMA";
            dcCentsAwayFrom50MA.Width = 80;
            dcCentsAwayFrom50MA.ReadOnly = true;

            DataGridViewTextBoxColumn dcDaysAbove200MA = new DataGridViewTextBoxColumn();
            dcDaysAbove200MA.HeaderText = "Days Since Last Close Above 200 Day MA";
            dcDaysAbove200MA.Name = "LastCloseAbove200DayMA";
            dcDaysAbove200MA.DataPropertyName = "lastCloseAbove200DayMA";
            dcDaysAbove200MA.Width = 80;
            dcDaysAbove200MA.ReadOnly = true;

            DataGridViewTextBoxColumn dcDaysBelow200MA = new DataGridViewTextBoxColumn();
            dcDaysBelow200MA.HeaderText = "Days Since Last Close Below 200 Day MA";
            dcDaysBelow200MA.Name = "LastCloseBelow200DayMA";
            dcDaysBelow200MA.DataPropertyName = "lastCloseBelow200DayMA";
            dcDaysBelow200MA.Width = 80;
            dcDaysBelow200MA.ReadOnly = true;

            DataGridViewTextBoxColumn dcCentsAwayFrom200MA = new DataGridViewTextBoxColumn();
            dcCentsAwayFrom200MA.HeaderText = "Cents Away From 200 Day MA";
            dcCentsAwayFrom200MA.Name = "CentsAwayFrom200DayMA";
            dcCentsAwayFrom200MA.DataPropertyName = "centsAwayFrom200DayMA";
            dcCentsAwayFrom200MA.Width = 80;
            dcCentsAwayFrom200MA.ReadOnly = true;


            // An empty grid gets the full default set of 43 columns in this display order.
            if (this.lvFilters.Columns.Count == 0)
            {
                this.lvFilters.Columns.Add(dcSymbol);
                this.lvFilters.Columns.Add(dcLastPrice);
                this.lvFilters.Columns.Add(dcNetChange);
                this.lvFilters.Columns.Add(dcOneMinVM);
                this.lvFilters.Columns.Add(dcADV);
                this.lvFilters.Columns.Add(dcRTVM);
                this.lvFilters.Columns.Add(dcNewsEventTime);
                this.lvFilters.Columns.Add(dc1MRange);
                this.lvFilters.Columns.Add(dc5MRange);
                this.lvFilters.Columns.Add(dc10MRange);
                this.lvFilters.Columns.Add(dcDayRange);
                this.lvFilters.Columns.Add(dcHighLow);
                this.lvFilters.Columns.Add(dcVolume);
                this.lvFilters.Columns.Add(dcConsecutive);
                this.lvFilters.Columns.Add(dc52weekHighLow);
                this.lvFilters.Columns.Add(dcPerOffHigh);
                this.lvFilters.Columns.Add(dcPerOffLow);
                this.lvFilters.Columns.Add(dcDOffHigh);
                this.lvFilters.Columns.Add(dcDOffLow);
                this.lvFilters.Columns.Add(dcBeta);
                this.lvFilters.Columns.Add(dcPer15);
                this.lvFilters.Columns.Add(dcPer30);
                this.lvFilters.Columns.Add(dcPer60);
                this.lvFilters.Columns.Add(dcPerOpen);
                this.lvFilters.Columns.Add(dcPerChange); 
                this.lvFilters.Columns.Add(dcBidGTClose);
                this.lvFilters.Columns.Add(dcAskLTClose);
                this.lvFilters.Columns.Add(dcPrePostNetChange);
                this.lvFilters.Columns.Add(dcPrePostPctChange);
                this.lvFilters.Columns.Add(dcPrePostHighLow);
                this.lvFilters.Columns.Add(dcPrePostVol);
                this.lvFilters.Columns.Add(dcAvgVol);
                this.lvFilters.Columns.Add(dcPace);
                this.lvFilters.Columns.Add(dcDaysHigh);
                this.lvFilters.Columns.Add(dcDaysLow);
                this.lvFilters.Columns.Add(dcPctsAwayFrom52WkHigh);
                this.lvFilters.Columns.Add(dcPctsAwayFrom52WkLow);
                this.lvFilters.Columns.Add(dcDaysAbove50MA);
                this.lvFilters.Columns.Add(dcDaysBelow50MA);
                this.lvFilters.Columns.Add(dcCentsAwayFrom50MA);
                this.lvFilters.Columns.Add(dcDaysAbove200MA);
                this.lvFilters.Columns.Add(dcDaysBelow200MA);
                this.lvFilters.Columns.Add(dcCentsAwayFrom200MA);
            }
            else if(this.lvFilters.Columns.Count < 43)
            {
                // A restored layout with fewer than 43 columns gets each later-added column that
                // it lacks, matched by Name. A restored layout with 43 or more columns is kept as
                // it is.
                if (this.lvFilters.Columns["PrePostNetChange"] == null)
                    this.lvFilters.Columns.Add(dcPrePostNetChange);
                if (this.lvFilters.Columns["PrePostPctChange"] == null)
                    this.lvFilters.Columns.Add(dcPrePostPctChange);
                if (this.lvFilters.Columns["PrePostHighLow"] == null)
                    this.lvFilters.Columns.Add(dcPrePostHighLow);
                if (this.lvFilters.Columns["PrePostVolume"] == null)
                    this.lvFilters.Columns.Add(dcPrePostVol);
                if (this.lvFilters.Columns["50DayAvgVolume"] == null)
                    this.lvFilters.Columns.Add(dcAvgVol);
                if (this.lvFilters.Columns["Pace"] == null)
                    this.lvFilters.Columns.Add(dcPace);
                if (this.lvFilters.Columns["DaysSince52WkHigh"] == null)
                    this.lvFilters.Columns.Add(dcDaysHigh);
                if (this.lvFilters.Columns["DaysSince52WkLow"] == null)
                    this.lvFilters.Columns.Add(dcDaysLow);
                if (this.lvFilters.Columns["PctAwayFrom52WkHigh"] == null)
                    this.lvFilters.Columns.Add(dcPctsAwayFrom52WkHigh);
                if (this.lvFilters.Columns["PctAwayFrom52WkLow"] == null)
                    this.lvFilters.Columns.Add(dcPctsAwayFrom52WkLow);
                if (this.lvFilters.Columns["LastCloseAbove50DayMA"] == null)
                    this.lvFilters.Columns.Add(dcDaysAbove50MA);
                if (this.lvFilters.Columns["LastCloseBelow50DayMA"] == null)
                    this.lvFilters.Columns.Add(dcDaysBelow50MA);
                if (this.lvFilters.Columns["CentsAwayFrom50DayMA"] == null)
                    this.lvFilters.Columns.Add(dcCentsAwayFrom50MA);
                if (this.lvFilters.Columns["LastCloseAbove200DayMA"] == null)
                    this.lvFilters.Columns.Add(dcDaysAbove200MA);
                if (this.lvFilters.Columns["LastCloseBelow200DayMA"] == null)
                    this.lvFilters.Columns.Add(dcDaysBelow200MA);
                if (this.lvFilters.Columns["CentsAwayFrom200DayMA"] == null)
                    this.lvFilters.Columns.Add(dcCentsAwayFrom200MA);
            }
            // Every column sorts programmatically, so a header click never triggers the grid's
            // built-in sort. Sorting happens only in lvSignal_ColumnHeaderMouseClick.
            for (int i = 0; i < lvFilters.Columns.Count; i++)
            {
                lvFilters.Columns[i].SortMode = DataGridViewColumnSortMode.Programmatic;
            }            
        }

        /// <summary>
        /// Each hotlist gets a menu item with Tag "HOTLIST" plus its key, so key 12 gives
        /// "HOTLIST12". The click passes the item itself as sender to OnToolbarItemSelect.
        /// </summary>
        void AddHotlistsMenuOptions()
        {
            var hotlists = NewZenronexDBDAL.GetHotLists();
            foreach(KeyValuePair<int,string> hotlist in hotlists)
            {
                var tmi = new ToolStripMenuItem();
                tmi.Text = hotlist.Value;
                tmi.Name = "toolStripHotlist_" + hotlist.Key;
                tmi.Tag = "HOTLIST" + hotlist.Key.ToString();
                tmi.Click += new EventHandler(delegate(object sender, EventArgs e)
                {
                    if (tmi != null)
                        tmi.HideDropDown();
                    if (OnToolbarItemSelect != null)
                        OnToolbarItemSelect(sender, e);
                });
                this.toolStripHotlists.DropDownItems.Add(tmi);
            }
        }
        private void AddGainersLosersColumns()
        {
            // The restored layout is the one for whichever gainers/losers grid this is. The five
            // default columns are added only when nothing was restored.
            SignalsManager.Instance.FillGridFromColumns(XSecondGainersLosersGrid ? SignalsManager.FormType.GainersLosers2 : SignalsManager.FormType.GainersLosers, this.FormID, this.lvFilters);
            if (this.lvFilters.Columns.Count == 0)
            {
                DataGridViewTextBoxColumn dcSymbol = new DataGridViewTextBoxColumn();

                dcSymbol.HeaderText = "Symbol";
                dcSymbol.Name = "Symbol";
                dcSymbol.DataPropertyName = "Symbol";
                dcSymbol.Width = 120;
                dcSymbol.ReadOnly = true;

                DataGridViewTextBoxColumn dcPChange = new DataGridViewTextBoxColumn();
                dcPChange.HeaderText = "% Change";
                dcPChange.Name = "pChange";
                dcPChange.DataPropertyName = "pChange";
                dcPChange.Width = 120;
                dcPChange.ReadOnly = true;

                DataGridViewTextBoxColumn dcNetChange = new DataGridViewTextBoxColumn();
                dcNetChange.HeaderText = "Net Change";
                dcNetChange.Name = "NetChange";
                dcNetChange.DataPropertyName = "NetChange";
                dcNetChange.Width = 120;
                dcNetChange.ReadOnly = true;

                DataGridViewTextBoxColumn dcLastPrice = new DataGridViewTextBoxColumn();
                dcLastPrice.HeaderText = "Last Price";
                dcLastPrice.Name = "LastPrice";
                dcLastPrice.DataPropertyName = "LastPrice";
                dcLastPrice.Width = 120;
                dcLastPrice.ReadOnly = true;

                DataGridViewTextBoxColumn dcVolume = new DataGridViewTextBoxColumn();
                dcVolume.HeaderText = "Volume";
                dcVolume.Name = "Volume";
                dcVolume.DataPropertyName = "Volume";
                dcVolume.Width = 120;
                dcVolume.ReadOnly = true;




                lvFilters.Columns.Add(dcSymbol);
                lvFilters.Columns.Add(dcPChange);
                lvFilters.Columns.Add(dcNetChange);
                lvFilters.Columns.Add(dcLastPrice);
                lvFilters.Columns.Add(dcVolume);
            }
            for (int i = 0; i < lvFilters.Columns.Count; i++)
            {
                lvFilters.Columns[i].SortMode = DataGridViewColumnSortMode.Programmatic;
            }            
        }
        /// <summary>
        /// Hotlists are offered unless the user is a free, not-full user with cobrand 3. This is
        /// the opposite of the test in UpdateContextMenu that hides the menu.
        /// </summary>
        private void init()
        {
            if (!SignalsManager.Instance.FreeUser || SignalsManager.Instance.FreeFullUser || SignalsManager.Instance.GetCobrandID() != 3) 
                AddHotlistsMenuOptions();

            SignalsManager.Instance.AddVideoMenuOptions(this.tsmSUPVideo);
            this.tsmSUPContactUs.Click += new EventHandler(delegate(object sender, EventArgs e)
            {
                System.Diagnostics.Process.Start("http://www.vendor.example/contact-us.cfm");
            });
            this.tsmSUPLiveChat.Click += new EventHandler(delegate(object sender, EventArgs e)
            {
                System.Diagnostics.Process.Start("http://server.iad.liveperson.net/hc/LIVEPERSON_SITE_ID/?cmd=file&file=visitorWantsToChat&site=LIVEPERSON_SITE_ID&byhref=1&imageUrl=http://server.iad.liveperson.net/hcp/Gallery/ChatButton-Gallery/English/Small/1c");
            });
            this.tsmSUPUsersManual.Click += new EventHandler(delegate(object sender, EventArgs e)
            {
                try
                {
                    System.Diagnostics.Process.Start("http://www.vendor.example/download/GettingStartedImages/gettingstarted.htm");
                }
                catch (Exception ex)
                {
                    ExceptionLogger.WriteLogWithTime(ex.Message + "-- " + ex.Source + " -- " + ex.StackTrace);
                }
            });
            // With CheckOnClick, Checked is already toggled when Click fires, so the new state is
            // sent.
            tsmAutoRefresh.Click += new EventHandler(delegate(object sender, EventArgs e)
            {
                ToolStripMenuItem tmi = sender as ToolStripMenuItem;
                if (tmi != null)
                    tmi.HideDropDown();
                SignalsManager.Instance.SetFilterAutoRefresh(this.FormID, tsmAutoRefresh.Checked, BrazilScanDisplay);
            });
            tsmScanSettings.Click += new EventHandler(delegate(object sender, EventArgs e)
            {
                ToolStripMenuItem tmi = sender as ToolStripMenuItem;
                if (tmi != null)
                    tmi.HideDropDown();
                SetScanConfig();
            });
            // This opens the BraraVo property dialog for the grid, modally. If BraraVo.dll is not in
            // the run directory, the click does nothing.
            tsmFontColor.Click += new EventHandler(delegate(object sender, EventArgs e)
            {
                ToolStripMenuItem tmi = sender as ToolStripMenuItem;
                if (tmi != null)
                    tmi.HideDropDown();
                string sFilename = Path.Combine(Zenronex.Data.UserInfo.RunDirectory, "BraraVo.dll");
                FileInfo fi = new FileInfo(sFilename);
                if ((fi.Exists) && (lvFilters != null))
                {
                    BinaryReader reader = new BinaryReader(File.Open(sFilename, FileMode.Open, FileAccess.Read));
                    byte[] bytes = reader.ReadBytes((int)fi.Length);
                    reader.Close();
                    Assembly assembly = Assembly.Load(bytes);
                    Type formType = assembly.GetType("BraraVo.BraraVoPropDialog");
                    string sName = "List Scan";

                    object[] o = new object[] { lvFilters, null, null, SignalsManager.Instance.CommAppData.ToString() };
                    object[] args = new object[] { sName, o };
                    object PropModule = Activator.CreateInstance(formType, args);
                    Form formOb = null;

                    if (PropModule is Form)
                    {
                        formOb = (Form)PropModule;
                        formOb.ShowDialog();
                    }
                }
            });

            // Pause is held while the grid is printed and then released.
            tsmPrintData.Click += new EventHandler(delegate(object sender, EventArgs e)
            {

                ToolStripMenuItem tmi = sender as ToolStripMenuItem;
                if (tmi != null)
                    tmi.HideDropDown();
                XFreeze = true;

                PrintDGV.Print_DataGridView(lvFilters, m_dataTable, GetRealAppPath());

                XFreeze = false;
            });

            // SendData is the event that StartSendData raises through SignalThreadSync, so rows
            // sent that way end up in SendDataEvent.
            SendData += new Zenronex.FilterTask.AsynFilterTaskHandler(SendDataEvent);
        }

        /// <summary>
        /// This shows the scan settings dialog and, on OK, stores and sends the new config for this
        /// form. The settings page path is reset to the run directory on each call, replacing any
        /// XSettingsUrl value.
        /// </summary>
        public  void SetScanConfig()
        {
            this._settingsUrl = Path.Combine(Zenronex.Data.UserInfo.RunDirectory, @"Settings\_filterX.htm");
            
            using (SSSettings userSettings = new SSSettings(this._settingsUrl, false, SignalsManager.Instance.GetSymbolLists(), new UploadSymbolListForm2()))
            {
                // The dialog works with form-0 keys, so this form's prefix is rewritten. With
                // FormID 7, "&7:1=0" becomes "&0:1=0".
                SSSettings.UserConfigSettings = this.strConfigForWebPage.Replace("&" + this.FormID.ToString() + ":","&0:");
                
                DialogResult dr = DialogResult.None;

                dr = userSettings.ShowDialog();

                string s = userSettings.SignalsFilter;
                if (dr == DialogResult.OK)
                {
                    // The old send config is reset before the new one is stored and sent.
                    SignalsManager.Instance.ResetFilterSendConfig(this.FormID);

                    // The Brazil suffix is added to the dialog's result only on OK. The page
                    // config keeps the dialog's own text.
                    if (this.BrazilScanDisplay)
                        s = string.Format(this.strConfigBrazil, s, 0);

                    
                    this.strConfigSignal = s;

                    this.strConfigForWebPage = SSSettings.UserConfigSettings;
                    // The final true asks the manager to apply the new config. The Brazil flag is
                    // passed so the manager can tell the two scan kinds apart.
                    SignalsManager.Instance.setNewFilterConfig(this.FormID, s, this.strConfigForWebPage, true, this.BrazilScanDisplay);
                }
            }
        }

        /// <summary>
        /// This loads BraraVo.dll from its bytes and calls ExStuff.ExApplyXMLSettings with the grid.
        /// Any failure is ignored, so a missing or broken assembly leaves the default look. The
        /// flag is cleared even after a failure.
        /// </summary>
        private void ZApplyXMLSettings()
        {
            var sFilename = Path.Combine(Zenronex.Data.UserInfo.RunDirectory, "BraraVo.dll");
            var fi = new FileInfo(sFilename);
            if ((fi.Exists) && (lvFilters != null))
            {
                try
                {
                    // Loading from a byte array means the assembly is not loaded from its file
                    // path.
                    BinaryReader reader = new BinaryReader(File.Open(sFilename, FileMode.Open, FileAccess.Read));
                    byte[] bytes = reader.ReadBytes((int)fi.Length);
                    reader.Close();
                    Assembly assembly = Assembly.Load(bytes);
                    Type formType = assembly.GetType("BraraVo.ExStuff");
                    string sName = "List Scan";

                    object[] o = new object[] { lvFilters, null, null, SignalsManager.Instance.CommAppData.ToString() };
                    object[] args = new object[] { sName, o };
                    object PropModule = Activator.CreateInstance(formType);

                    formType.InvokeMember("ExApplyXMLSettings", BindingFlags.InvokeMethod, null, PropModule, args);

                }
                catch { }
            }
            this._applyXMLSettingsOnStartUp = false;
        }
        /// <summary>
        /// Each menu item's visibility follows its XMenu flag.
        /// </summary>
        private void UpdateContextMenu()
        {
            this.tsmAutoRefresh.Visible = this._xmenuFreezeScreen;
            this.tsmScanSettings.Visible = this._xmenuScanSettings;
            this.tsmFontColor.Visible = this._xmenuFontColor;
            this.tsmPrintData.Visible = this._xmenuPrintData;
            this.tsmAutoRefresh.Visible = this._xmenuAutoRefresh;
            // The hotlist menu is only ever hidden here and never shown again.
            if (SignalsManager.Instance.FreeUser && !SignalsManager.Instance.FreeFullUser && SignalsManager.Instance.GetCobrandID() == 3)
                this.toolStripHotlists.Visible = false;

        }
        private void InitializeDataGridView()
        {
            DataGridViewCellStyle dataGridViewCellStyle5 = new DataGridViewCellStyle();
            var defaultStyle = new System.Drawing.Font("Trebuchet MS", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle5.Font = defaultStyle;

            this.lvFilters.RowsDefaultCellStyle = dataGridViewCellStyle5;

            lvFilters.Dock = DockStyle.Fill;
            lvFilters.BackgroundColor = System.Drawing.Color.Black;
            lvFilters.BorderStyle = System.Windows.Forms.BorderStyle.None;
            lvFilters.RowHeadersVisible = false;
            lvFilters.AllowUserToAddRows = false;
            lvFilters.AllowUserToDeleteRows = false;
            lvFilters.AllowUserToOrderColumns = true;
            lvFilters.ReadOnly = true;
            lvFilters.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            lvFilters.MultiSelect = false;
            lvFilters.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.None;
            lvFilters.AllowUserToResizeColumns = true;
            lvFilters.AllowUserToResizeRows = false;
            lvFilters.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;

            this.lvFilters.DefaultCellStyle.SelectionBackColor = System.Drawing.Color.White;
            this.lvFilters.DefaultCellStyle.SelectionForeColor = System.Drawing.Color.Black;

            this.lvFilters.RowHeadersDefaultCellStyle.SelectionBackColor = Color.Empty;
            this.lvFilters.RowsDefaultCellStyle.BackColor = Color.Black;
            this.lvFilters.RowsDefaultCellStyle.ForeColor = Color.Lime;
            this.lvFilters.AlternatingRowsDefaultCellStyle.BackColor = Color.FromArgb(30,30,30);
            this.lvFilters.AlternatingRowsDefaultCellStyle.ForeColor = Color.Lime;
            this.lvFilters.RowHeadersDefaultCellStyle.BackColor = Color.Black;
        }

        #region DataGridView Section

        /// <summary>
        /// This raises SendData through SignalThreadSync with the sender and data as the two
        /// arguments.
        /// </summary>
        public void StartSendData(object sender, Zenronex.FilterData sgne)
        {
            SignalThreadSync.InvokeDelegate(this.SendData, new object[] { sender, sgne });
        }

        event FreezePaint FreezeGrid;
        internal void StartFreeze(bool bFreeze)
        {
            // FreezeGrid is wired to FreezePainting in the constructor. The arguments must match
            // FreezePaint: a control and a bool.
            SignalThreadSync.InvokeDelegate(this.FreezeGrid, new object[] { this, bFreeze });
        }

        event ClearGridDelegate ClearEvent;


        internal void ClearTheGrid()
        {
            SignalThreadSync.InvokeDelegate(this.ClearEvent, new object[] { });
        }

        /// <summary>  
        /// Freeze any Control to Prevent painting on it  
        /// </summary>  
        /// <param name="ctrl">Control whose painting will be frozen</param>  
        /// <param name="freeze">if true will stop painting if false will Release Freeze on the control</param>  
        private void FreezePainting(Control ctrl, bool freeze)
        {
            Console.WriteLine("Freeze : {0}: {1}",FormID, freeze.ToString());

            if (freeze && ctrl != null && ctrl.IsHandleCreated && ctrl.Visible)
            {
                // Freezes are counted so that nested freeze and unfreeze pairs can be used. Only
                // the first freeze sends WM_SETREDRAW 0. For example, freeze, freeze, unfreeze
                // leaves the grid frozen, and only the second unfreeze redraws it. A freeze asked
                // for while the control is hidden or has no handle is not counted.
                if (_paintFrozen++ == 0)
                {
                    Cursor = Cursors.WaitCursor;
                    SendMessage(ctrl.Handle, WM_SETREDRAW, 0, 0);
                }
            }
            // The matching unfreeze turns redraw back on and repaints the control and its
            // children. The cursor is restored only when the count returns to zero.
            if (!freeze)
            {
                if (_paintFrozen == 0) return;  // that way we may get a complete unfreeze  
                if (--_paintFrozen == 0 && ctrl != null)
                {
                    SendMessage(ctrl.Handle, WM_SETREDRAW, 1, 0);
                    ctrl.Invalidate(true);
                    Cursor = Cursors.Default;
                }
                    
            }

        }  

        public void SendDataEvent(object sender, Zenronex.FilterData sgne)
        {
            DataGridViewRow insertedRow = new DataGridViewRow();
            bool bErr = false;

            try
            {
                // A clear message empties the grid and adds no row.
                if(sgne.ClearForm)
                {
                    ClearGridView();
                    return;
                }

                // New rows always go in at index 0, so the newest hit sits at the top and every
                // cell write below targets Rows[0]. Cells are looked up by column Name. If a name
                // is not in the grid, the indexer throws, and the half-filled row is removed
                // below.
                lvFilters.Rows.Insert(0, insertedRow);
                if (this._filterScan)
                {
                    lvFilters.Rows[0].Cells["Symbol"].Value = sgne.m_symbol;
                    lvFilters.Rows[0].Cells["High/Low"].Value = string.Format("{0}/{1}", sgne.m_high.ToString("0.00"), sgne.m_low.ToString("0.00"));
                    lvFilters.Rows[0].Cells["RealTimeVolumeMultiple"].Value = sgne.m_rtvratio;
                    lvFilters.Rows[0].Cells["LastPrice"].Value = sgne.m_lastprice.ToString("0.00");
                    lvFilters.Rows[0].Cells["Volume"].Value = sgne.m_volume.ToString("0,0");
                    lvFilters.Rows[0].Cells["NewsEventTime"].Value = sgne.m_newsString;
                    lvFilters.Rows[0].Cells["NewsEventTime"].Tag = sgne.m_newseventtime;
                    lvFilters.Rows[0].Cells["Consecutive"].Value = sgne.m_consecutive;
                    lvFilters.Rows[0].Cells["52weekHigh/low"].Value = string.Format("{0}/{1}", sgne.m_weekhigh52.ToString("0.00"), sgne.m_weeklow52.ToString("0.00"));
                    lvFilters.Rows[0].Cells["%offHigh"].Value = sgne.m_pOffHigh.ToString("0.00");
                    lvFilters.Rows[0].Cells["%offLow"].Value = sgne.m_pOffLow.ToString("0.00");
                    lvFilters.Rows[0].Cells["$offHigh"].Value = sgne.m_dOffHigh.ToString("0.00");
                    lvFilters.Rows[0].Cells["$offLow"].Value = sgne.m_dOffLow.ToString("0.00");
                    lvFilters.Rows[0].Cells["1M$Range"].Value = sgne.m_oneminrange.ToString("0.00");
                    lvFilters.Rows[0].Cells["5M$Range"].Value = sgne.m_fiveminrange.ToString("0.00");
                    lvFilters.Rows[0].Cells["10M$Range"].Value = sgne.m_tenminrange.ToString("0.00");
                    lvFilters.Rows[0].Cells["Day$Range"].Value = sgne.m_dayrange.ToString("0.00");
                    lvFilters.Rows[0].Cells["Beta"].Value = sgne.m_beta.ToString("0.00");
                    lvFilters.Rows[0].Cells["NetChange"].Value = sgne.m_netchange.ToString("0.00");
                    lvFilters.Rows[0].Cells["%15Min"].Value = sgne.m_p15lasttrade.ToString("0.00");
                    lvFilters.Rows[0].Cells["%30Min"].Value = sgne.m_p30lasttrade.ToString("0.00");
                    lvFilters.Rows[0].Cells["%60Min"].Value = sgne.m_p60lasttrade.ToString("0.00");
                    lvFilters.Rows[0].Cells["%Open"].Value = sgne.m_popen.ToString("0.00");
                    lvFilters.Rows[0].Cells["%PreClose"].Value = sgne.m_PercentChange.ToString("0.00");
                    lvFilters.Rows[0].Cells["ADVMultiple"].Value = sgne.m_ADVMultiple.ToString("0.00");
                    lvFilters.Rows[0].Cells["BidGTClose"].Value = sgne.m_BidGTClose.ToString("0.00");
                    lvFilters.Rows[0].Cells["AskLTClose"].Value = sgne.m_AskLTClose.ToString("0.00");
                    lvFilters.Rows[0].Cells["1MinuteVolumeMultiple"].Value = sgne.m_OneMinVolMult.ToString("0.00");

                    lvFilters.Rows[0].Cells["PrePostNetChange"].Value = sgne.m_prepostnetchange.ToString("0.00");
                    lvFilters.Rows[0].Cells["PrePostPctChange"].Value = sgne.m_prepostpctchange.ToString("0.00");
                    lvFilters.Rows[0].Cells["PrePostHighLow"].Value = string.Format("{0:0.00}/{1:0.00}", sgne.m_preposthigh, sgne.m_prepostlow);
                    lvFilters.Rows[0].Cells["PrePostVolume"].Value = sgne.m_prepostvolume.ToString("0");
                    lvFilters.Rows[0].Cells["50DayAvgVolume"].Value = sgne.m_50dayaveragevolume.ToString("0,0");
                    lvFilters.Rows[0].Cells["Pace"].Value = sgne.m_pace.ToString("0.00");
                    lvFilters.Rows[0].Cells["DaysSince52WkHigh"].Value = sgne.m_dayssince52wkhigh.ToString("0");
                    lvFilters.Rows[0].Cells["DaysSince52WkLow"].Value = sgne.m_dayssince52wklow.ToString("0");
                    lvFilters.Rows[0].Cells["PctAwayFrom52WkHigh"].Value = sgne.m_pctawayfrom52wkhigh.ToString("+#0.00%;-#0.00%;0.00%");
                    lvFilters.Rows[0].Cells["PctAwayFrom52WkLow"].Value = sgne.m_pctawayfrom52wklow.ToString("+#0.00%;-#0.00%;0.00%");
                    lvFilters.Rows[0].Cells["LastCloseAbove50DayMA"].Value = sgne.m_dayssincelastcloseabove50dayma.ToString("0");
                    lvFilters.Rows[0].Cells["LastCloseBelow50DayMA"].Value = sgne.m_dayssincelastclosebelow50dayma.ToString("0") ;
                    lvFilters.Rows[0].Cells["CentsAwayFrom50DayMA"].Value = sgne.m_centsawayfrom50dayma.ToString("+#0.00;-#0.00;0");
                    lvFilters.Rows[0].Cells["LastCloseAbove200DayMA"].Value = sgne.m_dayssincelastcloseabove200dayma.ToString("0");
                    lvFilters.Rows[0].Cells["LastCloseBelow200DayMA"].Value = sgne.m_dayssincelastclosebelow200dayma.ToString("0") ;
                    lvFilters.Rows[0].Cells["CentsAwayFrom200DayMA"].Value = sgne.m_centsawayfrom200dayma.ToString("+#0.00;-#0.00;0");
                } 
                else
                {
                    lvFilters.Rows[0].Cells["Symbol"].Value = sgne.m_symbol;
                    lvFilters.Rows[0].Cells["pChange"].Value  = sgne.m_PercentChange.ToString("0.00");
                    lvFilters.Rows[0].Cells["NetChange"].Value  = sgne.m_netchange.ToString("0.00");
                    lvFilters.Rows[0].Cells["LastPrice"].Value  = sgne.m_lastprice.ToString("0.00");
                    lvFilters.Rows[0].Cells["Volume"].Value = sgne.m_volume.ToString("0");
                }
                // The whole row is coloured by net change: above 0 is Lime, exactly 0 is White and
                // below 0 is Red. This replaces the grid-wide default of Lime.
                if (sgne.m_netchange > 0)
                    lvFilters.Rows[0].DefaultCellStyle.ForeColor = System.Drawing.Color.Lime;
                else if (sgne.m_netchange == 0)
                    lvFilters.Rows[0].DefaultCellStyle.ForeColor = System.Drawing.Color.White;
                else
                    lvFilters.Rows[0].DefaultCellStyle.ForeColor = System.Drawing.Color.Red;

                // Only the gainers/losers grid is sorted locally. It is re-sorted after every
                // insert on the last clicked column, in the direction held in _sortOrd. The scan
                // grid keeps arrival order, and its sort is sent to the server through
                // SetFilterSortColOrder.
                if (!this.XFilterScanDisplay)
                    lvFilters.Sort(this.lvFilters.Columns[lastSortColIndex], _sortOrd == SortOrder.Ascending ? ListSortDirection.Ascending : ListSortDirection.Descending);
            }
            catch
            {                
                bErr = true;
            }
            // Any failure while filling the row removes row 0, the row just inserted, so a partial
            // row is not left in the grid. A failure of this removal is ignored.
            if (bErr)
            {
                bErr = false;
                try
                {
                    lvFilters.Rows.RemoveAt(0);
                }
                catch { }
            }

        }

        /// <summary>
        /// This drops the table and the binder and unbinds the grid. A new empty binder is created
        /// only when bSetNew is true.
        /// </summary>
        private void ResetDataGridView(bool bSetNew)
        {
            if (m_dataTable != null)
            {
                m_dataTable.Clear();
                m_dataTable = null;
            }
            lvFilters.DataSource = null;
            if(m_binder != null)
                m_binder.DataSource = null;
            m_binder = null;
            System.GC.Collect();
            if (bSetNew)
                m_binder = new BindingSource();

        }

        /// <summary>
        /// This sets Pause and stops timer1. The channel subscription stays active.
        /// </summary>
        public void XCloseConnection()
        {
            this.XFreeze = true;
            timer1.Enabled = false;
        }

        public void Start()
        {
        }
        #endregion

        #region Grid Events
        /// <summary>
        /// After a rebinding, other than a single item change, every row is recoloured by net
        /// change. BeginInvoke defers the loop until binding has finished.
        /// </summary>
        private void lvSignal_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            if (e.ListChangedType != ListChangedType.ItemChanged)
            {
                lvFilters.BeginInvoke((MethodInvoker)delegate
                {
                    for (int i = 0; i < lvFilters.Rows.Count; i++)
                    {
                        // A null second cell marks a row with no data, which is skipped. A null
                        // net change converts to 0 and shows White.
                        if (lvFilters.Rows[i].Cells[1].Value != null)
                        {
                            double netChange = Convert.ToDouble(lvFilters.Rows[i].Cells["netChange"].Value);
                            if (netChange == 0)
                                lvFilters.Rows[i].DefaultCellStyle.ForeColor = System.Drawing.Color.White;
                            else if (netChange > 0)
                                lvFilters.Rows[i].DefaultCellStyle.ForeColor = System.Drawing.Color.Lime;
                            else
                                lvFilters.Rows[i].DefaultCellStyle.ForeColor = System.Drawing.Color.Red;
                        }
                    }
                });
            }
        }
        private void lvSignal_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
        }
        private void lvSignal_MouseDown(object sender, MouseEventArgs e)
        {
        }
        private void lvSignal_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
        }
        private void timer2_Tick(object sender, EventArgs e)
        {
        }

        #endregion

        #region SubForms
        void ShowForm(Form pForm)
        {
            pForm.ShowDialog();
        }
        #endregion
        private void ShowBraraVo()
        {
            AppDomain currentDomain = AppDomain.CurrentDomain;
            Assembly[] assemblies = currentDomain.GetAssemblies();
            foreach (Assembly assembly in assemblies)
            {
                Console.WriteLine("Loaded: {0}", assembly.FullName);
            }
        }
        private void SignalScanX_FormClosing(object sender, FormClosingEventArgs e)
        {
        }

        /// <summary>
        /// Attempts to reduce memory consumption
        /// </summary>
        public void FlushMemory()
        {
            // GarbageCollector
            System.GC.Collect();
            // Finalizers are run before the working set is trimmed, so memory they release can
            // also be trimmed.
            System.GC.WaitForPendingFinalizers();

            // Win32 Flush
            if (System.Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                // Passing -1 for both sizes asks Windows to remove as many pages as possible from
                // this process's working set.
                SetProcessWorkingSetSize(System.Diagnostics.Process.GetCurrentProcess().Handle, -1, -1);
            }

        }

        private void releaseObject(object obj)
        {
            try
            {
                System.Runtime.InteropServices.Marshal.ReleaseComObject(obj);
                obj = null;
            }
            catch (Exception ex)
            {
                obj = null;
                MessageBox.Show("Exception Occured while releasing object " + ex.ToString());
            }
            finally
            {
                GC.Collect();
            }
        }


        #region Menu Features
        /// <summary>
        /// The file name is taken from the control's Name. It replaces the default set just above.
        /// </summary>
        protected void Export2PDF()
        {
            saveFileDialog1.FileName = "GridViewExport.pdf";

            saveFileDialog1.FileName = this.Name;
            saveFileDialog1.Filter = "PDF Files (*.pdf)|*.pdf|All Files (*.*)|*.*";
            saveFileDialog1.FilterIndex = 1;
            saveFileDialog1.RestoreDirectory = true;
            
            string sPdfFileName = string.Empty;

            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                sPdfFileName = saveFileDialog1.FileName;
            }
            // A cancelled dialog leaves the name empty, so this returns before any HTML is built.
            if (sPdfFileName.Length < 2) return;

            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.AppendLine("<html><body><table>");
            sb.AppendLine("  <tr>");
            foreach (DataGridViewColumn column in lvFilters.Columns)
            {
                sb.AppendLine("    <td>" + column.HeaderText + "</td>");
            }
            sb.AppendLine("  </tr>");
            if (lvFilters.Rows.Count > 0)
            {
                foreach (DataGridViewRow row in lvFilters.Rows)
                {
                    sb.AppendLine("  <tr>");
                    foreach (DataGridViewCell cv in row.Cells)
                    {
                        sb.AppendLine("    <td width=\"" + cv.Size.Width + "px\">" + cv.Value + "</td>");

                    }
                    sb.AppendLine("  </tr>");
                }
            }
            else
                sb.AppendLine("  </tr>");

            sb.AppendLine("</table></body></html>");
        }
        #endregion

        public void setAdapterDllPtr(System.IntPtr i_AdapterDllPtr)
        {
            m_AdapterDllPtr = i_AdapterDllPtr;
        }

        private void BuildContextMenuStrip()
        {
            xContextMenuStrip = new ContextMenuStrip();
            xContextMenuStrip.Opening += new CancelEventHandler(cms_Opening);
            ContextMenuStrip = xContextMenuStrip;
        }

        private void cms_Opening(object sender, CancelEventArgs e)
        {
            xContextMenuStrip.Items.Clear();
            xContextMenuStrip.Items.Add("1");
            xContextMenuStrip.Items.Add("2");
            xContextMenuStrip.Items.Add("3");
            e.Cancel = false;
        }

        public void PopulateDummyGridView()
        {
            m_dataTable = DummyGridView();
            lvFilters.DataSource = m_dataTable;
        }

        public void ClearGridView()
        {
            lvFilters.Rows.Clear();
        }

        /// <summary>
        /// Twenty rows are built from one sample line. The fields are read by position. A row that
        /// throws is skipped silently.
        /// </summary>
        private DataTable DummyGridView()
        {
            timer1.Enabled = false;
            string[] fields = new string[0];


            string dataRow1 = "0,10/14/2010 3:38:29 PM,ASI,125,7,1,1.32,16.74/16.50,0,125.00,0.0000,62,16.7400,16.7500,16.7000,10,1,59258,2,2,4,16.7400,16.5000,16.4800,16.3400,0.3370,44900.0000,,,0,,0,,0.4000,-2,0,0.0700,0.0800,0.0000,0,,0.0000,0.0000,0.0000,0.0300,0.0100,T,T,F,F,0,0,0,16.5800,100,1300,3.1600,2.7688,";
            fields = dataRow1.Split(',');
            int nloop = 20;
            while (nloop > 0)
            {
                nloop--;

                double dDoubleData = 0;

                try
                {
                    Zenronex.SignalEntity se = new Zenronex.SignalEntity(fields[1], fields[2], fields[3], Convert.ToInt32(fields[4]), Convert.ToInt32(fields[5]), 0);

                    if ((fields.Length >= 32) && (fields[32].Trim() != ""))
                    {
                        se.Description = Zenronex.SignalEntity.GetSignalDesc(Convert.ToInt32(fields[5]), fields[3], fields[32], fields[32], fields[32]);
                    }
                    else if ((se.SignalID == 340) || (se.SignalID == 341) || (se.SignalID == 342) || (se.SignalID == 343))
                    {
                        se.Description = Zenronex.SignalEntity.GetSignalDesc(se.SignalID, fields[9], fields[3], "0", "0");
                    }
                    else
                    {
                        se.Description = Zenronex.SignalEntity.GetSignalDesc(Convert.ToInt32(fields[5]), fields[3], "0", "0", "0");
                    }

                    dDoubleData = 0;
                    double.TryParse(fields[6].ToString(), out dDoubleData);
                    se.RelativeVolume = dDoubleData;

                    dDoubleData = 0;
                    se.Range = fields[7];

                    if ((se.SignalID == 447) || (se.SignalID == 448))
                    {
                        dDoubleData = 0;
                        double.TryParse(fields[3].ToString(), out dDoubleData);
                        se.Value = dDoubleData;
                    }
                    else
                    {
                        dDoubleData = 0;
                        double.TryParse(fields[9].ToString(), out dDoubleData);
                        se.Value = dDoubleData;

                    }
                    dDoubleData = 0;
                    double.TryParse(fields[7].ToString(), out dDoubleData);
                    se.RealTimeVolumeRatio = dDoubleData;
                    se.SignalSeconds = Convert.ToInt64(fields[11]);
                    dDoubleData = 0;
                    double.TryParse(fields[12].ToString(), out dDoubleData);
                    se.LastPrice = dDoubleData;
                    dDoubleData = 0;
                    double.TryParse(fields[13].ToString(), out dDoubleData);
                    se.Ask = dDoubleData;
                    dDoubleData = 0;
                    double.TryParse(fields[14].ToString(), out dDoubleData);
                    se.Bid = dDoubleData;
                    se.Volume = Convert.ToInt64(fields[17]);
                    if ((fields.Length > 27) && (fields[27].Length > 0))
                    {
                        se.LastNewsTime = Convert.ToDateTime(fields[27]).ToLongTimeString();
                        System.Text.StringBuilder sb = new System.Text.StringBuilder();
                        if ((fields.Length > 28) && (fields[28].Length > 0))
                        {
                            sb.Append("(" + fields[28].ToString() + ")");
                        }
                        if ((fields.Length > 29) && (fields[29].Length > 0))
                        {
                            sb.Append("(" + fields[29].ToString() + ")");
                        }
                        if ((fields.Length > 30) && (fields[30].Length > 0))
                        {
                            sb.Append("(" + fields[30].ToString() + ")");
                        }
                        if ((fields.Length > 31) && (fields[31].Length > 0))
                        {
                            sb.Append("(" + fields[31].ToString() + ")");
                        }
                        se.LastNewsTime = se.LastNewsTime + sb.ToString();
                    }
                    else
                    {
                        se.LastNewsTime = "";
                    }

                    dDoubleData = 0;
                    double.TryParse(fields[33].ToString(), out dDoubleData);
                    se.NetChange = dDoubleData;

                    string sDir = "▲";
                    if (se.Direction == "up")
                        sDir = "▲";
                    else
                        sDir = "▼";

                    // The arrow alternates by loop parity and replaces the one chosen from
                    // Direction.
                    if ((nloop % 2) == 0)
                        sDir = "▲";
                    else
                        sDir = "▼";

                    DataRow row = m_dataTable.NewRow();
                    row["Icon"] = new Bitmap(sImage + se.SignalID.ToString() + ".png");
                    row["Dir"] = sDir;
                    row["TradeTime"] = se.TradeTime.ToString();
                    row["Symbol"] = se.Symbol.ToString();
                    row["Count"] = se.Count.ToString();
                    row["ADV"] = se.RelativeVolume.ToString();
                    row["Range"] = se.Range.ToString();
                    row["Description"] = se.Description.ToString();
                    row["Value"] = se.Value.ToString();
                    row["RTVM"] = se.RealTimeVolumeRatio.ToString();
                    // Seconds are shown as minutes, a colon, then seconds, with no zero padding.
                    // For example, 62 gives "1:2".
                    row["SignalSeconds"] = (se.SignalSeconds / 60).ToString() + ":" + (se.SignalSeconds % 60).ToString();
                    row["LastNews"] = se.LastNewsTime.ToString();
                    row["LastPrice"] = se.LastPrice.ToString("0.00");
                    row["NetChange"] = se.NetChange.ToString();

                    // Rows go in at index 0, so the last built row is at the top.
                    m_dataTable.Rows.InsertAt(row, 0);
                }
                catch
                {

                }
            }

            try
            {
                if ((m_dataTable.Rows.Count > maxShowSignal) && (m_dataTable.Rows.Count - maxShowSignal) > 0)
                {
                    for (int i = m_dataTable.Rows.Count - 1; i > maxShowSignal; i--)
                    {
                        m_dataTable.Rows.RemoveAt(i);
                    }
                }
            }
            catch
            {

            }
            return m_dataTable;
        }


        /// <summary>
        /// Right clicks on the body open the scan menu at the pointer. Right clicks on a header do
        /// not open it.
        /// </summary>
        private void lvSignal_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                var HitTest = lvFilters.HitTest(e.X, e.Y);
                if (HitTest.Type != DataGridViewHitTestType.ColumnHeader)
                {
                    cmsSignalScanBody.Show(lvFilters, new Point(e.X, e.Y));

                }
            }
        }

        /// <summary>
        /// A double click on a header has RowIndex -1 and is ignored. Nothing is built unless
        /// someone handles OnDGVDoubleClick.
        /// </summary>
        private void lvSignal_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.RowIndex > -1)
                if ((OnDGVDoubleClick != null) & (this.lvFilters.Rows.Count > 0))
                {
                    XFreeze = true;

                    System.Text.StringBuilder sb = new System.Text.StringBuilder();
                    string sSymbol = "";
                    try
                    {
                        // If the row has no Symbol value, an empty symbol is passed.
                        sSymbol = this.lvFilters.Rows[e.RowIndex].Cells["Symbol"].Value.ToString();
                    }
                    catch { }
                    // Cells are joined in column index order, not display order. Each non-null
                    // value is followed by "|", for example "ABC|12.50|". Null cells are left out.
                    for (int i = 0; i < this.lvFilters.Rows[e.RowIndex].Cells.Count; i++)
                        if(this.lvFilters.Rows[e.RowIndex].Cells[i].Value != null)
                            sb.Append(this.lvFilters.Rows[e.RowIndex].Cells[i].Value.ToString() + "|");

                    DGVEventArgs dgvEventArgs = new DGVEventArgs(sb.ToString(), sSymbol);
                    OnDGVDoubleClick(this, dgvEventArgs);
                    XFreeze = false;

                }
        }
        /// <summary>
        /// Attempts to reduce memory consumption
        /// </summary>
        private void XFlushMemory()
        {
            // GarbageCollector
            System.GC.Collect();
            System.GC.WaitForPendingFinalizers();

            // Win32 Flush
            if (System.Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                SetProcessWorkingSetSize(System.Diagnostics.Process.GetCurrentProcess().Handle, -1, -1);
            }

        }

        /// <summary>
        /// DOT_NET_BUTTON_PRESSED is 0x0400, WM_USER. It is sent to the window handle stored by
        /// setAdapterDllPtr, so that handle must be set first.
        /// </summary>
        private void SendEvent2Cpp(object sender, EventArgs e)
        {
            SendMessage(m_AdapterDllPtr.ToInt32(), DOT_NET_BUTTON_PRESSED, IntPtr.Zero, IntPtr.Zero);
        }

        /// <summary>
        /// Registration adds a "Control" subkey under this class's CLSID key, and a CodeBase value
        /// under InprocServer32 so the assembly can be found by path.
        /// </summary>
        [ComRegisterFunction]
        public static void RegisterClass(string i_Key)
        {
            // Strip HKEY_CLASSES_ROOT\ off of passed key
            StringBuilder sb = new StringBuilder(i_Key);
            sb.Replace(@"HKEY_CLASSES_ROOT\", "");

            // Open the CLSID\{guid} key - write access is required for

            // registry modifications
            RegistryKey rk = Registry.ClassesRoot.OpenSubKey(sb.ToString(), true);

            // This activeX control works in a toolbar

            RegistryKey ctrl = rk.CreateSubKey("Control");
            // COM containers that list controls look for this "Control" subkey.
            ctrl.Close();

            // Next create the CodeBase entry - needed if

            // not string named and GACced

            RegistryKey inprocServer32 = rk.OpenSubKey("InprocServer32", true);
            inprocServer32.SetValue("CodeBase",

            Assembly.GetExecutingAssembly().CodeBase);
            inprocServer32.Close();

            // Finally close the main key

            rk.Close();
        }

        /// <summary>
        /// Missing subkeys are tolerated here, because false is passed to DeleteSubKey.
        /// </summary>
        [ComUnregisterFunction]
        public static void UnregisterClass(string i_Key)
        {
            // Strip HKEY_CLASSES_ROOT\ off of passed key
            StringBuilder sb = new StringBuilder(i_Key);

            sb.Replace(@"HKEY_CLASSES_ROOT\", "");

            // Open HKCR\CLSID\{guid} for write access

            RegistryKey rk = Registry.ClassesRoot.OpenSubKey(sb.ToString(), true);

            // Delete the 'Control' key

            rk.DeleteSubKey(@"Control", false);

            // Open up InprocServer32 for write access

            RegistryKey ctrl =
                rk.OpenSubKey(@"InprocServer32", true);

            ctrl.DeleteSubKey("CodeBase", false);

            rk.Close();
        }
        #endregion

        private void lvSignal_SelectionChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// The hotlist's send and page configs replace this form's configs before the manager is
        /// given them. The new sort is set before reconnecting, so the first rows come in the saved
        /// order. The Brazil flag is always passed as false here.
        /// </summary>
        public void LoadHotlist(int iListID)
        {
            var obj = NewZenronexDBDAL.GetHotListConfig(iListID);

            this.strConfigSignal = obj.SendConfig;
            this.strConfigForWebPage = obj.WebConfig;
            SignalsManager.Instance.setNewFilterConfig(this.FormID, obj.SendConfig, obj.WebConfig, false, false);
            SignalsManager.Instance.SetFilterSortColOrder(this.FormID, obj.SortBy, obj.SortOrder, false, false);
            SignalsManager.Instance.Connect2FilterServer(this.FormID, true);
        }

        public void btnLoadFromFile_Click()
        {
        }
        public void btnSaveList_Click()
        {
        }

        private void tsmScanSettings_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Right clicks on a header are ignored here. Left and middle clicks change the sort.
        /// </summary>
        private void lvSignal_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if ((e.Button != MouseButtons.Right))
            {
                var sortColName = this.lvFilters.Columns[e.ColumnIndex].Name;
                // A column's Tag, when set, is used as the sort name instead of its Name. This
                // keeps restored and default columns on the same key.
                if (this.lvFilters.Columns[e.ColumnIndex].Tag != null)
                    sortColName = this.lvFilters.Columns[e.ColumnIndex].Tag.ToString();

                // Gainers/losers mode sorts locally. Clicking the same column again flips the
                // direction, and a new column starts ascending. The sort is remembered in _sortOrd
                // and lastSortColIndex for the re-sort after each insert.
                if (!this.XFilterScanDisplay)
                {
                    // The old column's glyph is cleared first. lastSortColIndex starts at 0, so
                    // the first click clears column 0.
                    this.lvFilters.Columns[lastSortColIndex].HeaderCell.SortGlyphDirection = SortOrder.None;

                    if (_sortCol == sortColName)
                    {
                        if (_sortOrd == SortOrder.Ascending)
                        {
                            _sortOrder = "DESC";
                            _sortOrd = SortOrder.Descending;
                            this.lvFilters.Columns[e.ColumnIndex].HeaderCell.SortGlyphDirection = SortOrder.Descending;
                        }
                        else
                        {
                            _sortOrder = "ASC";
                            _sortOrd = SortOrder.Ascending;
                            this.lvFilters.Columns[e.ColumnIndex].HeaderCell.SortGlyphDirection = SortOrder.Ascending;
                        }
                    }
                    else
                    {
                        _sortOrder = "ASC";
                        _sortOrd = SortOrder.Ascending;
                        this.lvFilters.Columns[e.ColumnIndex].HeaderCell.SortGlyphDirection = SortOrder.Ascending;
                    }
                    _sortCol = sortColName;
                    lastSortColIndex = e.ColumnIndex;

                
                    var lsortOrd = _sortOrd == SortOrder.Ascending ? ListSortDirection.Ascending : ListSortDirection.Descending;
                    this.lvFilters.Sort(this.lvFilters.Columns[e.ColumnIndex], lsortOrd);
                    return;
                }
                // Scan mode changes only the _sortOrder text and the glyph. _sortOrd is left
                // unchanged, and the grid is not sorted here.
                this.lvFilters.Columns[lastSortColIndex].HeaderCell.SortGlyphDirection = SortOrder.None;
                if (this._sortCol == sortColName)
                {
                    if (_sortOrder == "ASC")
                    {
                        _sortOrder = "DESC";
                        this.lvFilters.Columns[e.ColumnIndex].HeaderCell.SortGlyphDirection = SortOrder.Descending;
                    }
                    else
                    {
                        _sortOrder = "ASC";
                        this.lvFilters.Columns[e.ColumnIndex].HeaderCell.SortGlyphDirection = SortOrder.Ascending;
                    }
                }
                else
                {
                    _sortOrder = "ASC";
                    this.lvFilters.Columns[e.ColumnIndex].HeaderCell.SortGlyphDirection = SortOrder.Ascending;
                }
                _sortCol = sortColName;
                // The server receives the sort column and direction for this form, and the rows
                // follow in that order.
                SignalsManager.Instance.SetFilterSortColOrder(this.FormID, _sortCol, _sortOrder, true, this.BrazilScanDisplay);
                lastSortColIndex = e.ColumnIndex;
            }
        }

        /// <summary>
        /// The comparator receives _sortOrd as well as the two cell values. Handled = true makes
        /// the grid use this result instead of its own comparison.
        /// </summary>
        void lvSignal_SortCompare(object sender, DataGridViewSortCompareEventArgs e)
        {
            e.SortResult = ZenronexDLL.AlphanumComparatorFast.Compare(_sortOrd, e.CellValue1, e.CellValue2);
            e.Handled = true;
        }

        /// <summary>
        /// This runs for every column added, whether restored by SignalsManager or built as a
        /// default. Visibility and width come from the layout saved for the current form type, so
        /// XFilterScanDisplay and _secondGainersLosersGrid must already be set.
        /// </summary>
        private void lvSignal_ColumnAdded(object sender, DataGridViewColumnEventArgs e)
        {
            e.Column.Visible = this.GetColVisible(e.Column.Name);
            // Restored columns are matched by Name, and header text, data property and read-only
            // state are set again for each one. Tag gives a sort key that matches the Name used by
            // the default columns, for example "HighLow" gets Tag "High/Low".
            switch (e.Column.Name)
            {
                case "1MinuteVolumeMultiple":
                    e.Column.HeaderText = "1 Minute Volume Multiple";
                    e.Column.DataPropertyName = "OneMinVolMult";
                    e.Column.ReadOnly = true;
                    break;
                case "pChange":
                    e.Column.HeaderText = "% Change";
                    e.Column.DataPropertyName = "pChange";
                    e.Column.Width = 120;
                    e.Column.ReadOnly = true;
                    e.Column.SortMode = DataGridViewColumnSortMode.Programmatic;
                    break;
                case "Symbol":
                    e.Column.HeaderText = "Symbol";
                    e.Column.DataPropertyName = "Symbol";
                    e.Column.Width = 130;
                    e.Column.ReadOnly = true;
                    e.Column.SortMode = DataGridViewColumnSortMode.Programmatic;
                    break;
                case "HighLow":
                    e.Column.Tag = "High/Low";
                    e.Column.HeaderText = "High/Low";
                    e.Column.DataPropertyName = "HighLow";
                    e.Column.Width = 130;
                    e.Column.ReadOnly = true;
                    e.Column.SortMode = DataGridViewColumnSortMode.Programmatic;
                    break;
                case "RealTimeVolumeMultiple":
                    e.Column.HeaderText = "RTVM";
                    e.Column.DataPropertyName = "RTVM";
                    e.Column.Width = 80;
                    e.Column.ReadOnly = true;
                    e.Column.ToolTipText = "Real Time Volume Multiple\r\nas compared to the last 5 days";
                    e.Column.SortMode = DataGridViewColumnSortMode.Programmatic;
                    break;
                case "LastPrice":
                    e.Column.HeaderText = "LastPrice";
                    e.Column.DataPropertyName = "LastPrice";
                    e.Column.Width = 80;
                    e.Column.ReadOnly = true;
                    e.Column.SortMode = DataGridViewColumnSortMode.Programmatic;
                    break;
                case "Volume":
                    e.Column.HeaderText = "Volume";
                    e.Column.DataPropertyName = "Volume";
                    e.Column.Width = 80;
                    e.Column.ReadOnly = true;
                    e.Column.SortMode = DataGridViewColumnSortMode.Programmatic;
                    break;
                case "NewsEventTime":
                    e.Column.HeaderText = "Last News";
                    e.Column.DataPropertyName = "LastNews";
                    e.Column.Width = 120;
                    e.Column.ReadOnly = true;
                    e.Column.ToolTipText = "Elapsed time since last news story, source, number of stories for today.";
                    e.Column.SortMode = DataGridViewColumnSortMode.Programmatic;
                    break;
                case "Consecutive":
                    e.Column.HeaderText = "Consecutive";
                    e.Column.DataPropertyName = "Consecutive";
                    e.Column.Width = 80;
                    e.Column.ReadOnly = true;
                    e.Column.SortMode = DataGridViewColumnSortMode.Programmatic;
                    break;
                case "52weekHighlow":
                    e.Column.Tag = "52weekHigh/low";
                    e.Column.HeaderText = "52 Week High/Low";
                    e.Column.DataPropertyName = "52WkHighLow";
                    e.Column.Width = 130;
                    e.Column.ReadOnly = true;
                    e.Column.SortMode = DataGridViewColumnSortMode.Programmatic;
                    break;
                case "%offHigh":
                    e.Column.HeaderText = "% Off High";
                    e.Column.DataPropertyName = "pOffHigh";
                    e.Column.Width = 80;
                    e.Column.ReadOnly = true;
                    e.Column.SortMode = DataGridViewColumnSortMode.Programmatic;
                    break;
                case "%offLow":
                    e.Column.HeaderText = "% Off Low";
                    e.Column.DataPropertyName = "pOffLow";
                    e.Column.Width = 80;
                    e.Column.ReadOnly = true;
                    e.Column.SortMode = DataGridViewColumnSortMode.Programmatic;
                    break;
                case "$offHigh":
                    e.Column.HeaderText = "$ Off High";
                    e.Column.DataPropertyName = "dOffHigh";
                    e.Column.Width = 80;
                    e.Column.ReadOnly = true;
                    e.Column.SortMode = DataGridViewColumnSortMode.Programmatic;
                    break;
                case "$offLow":
                    e.Column.HeaderText = "$ Off Low";
                    e.Column.DataPropertyName = "dOffLow";
                    e.Column.Width = 80;
                    e.Column.ReadOnly = true;
                    e.Column.SortMode = DataGridViewColumnSortMode.Programmatic;
                    break;
                case "1M$Range":
                    e.Column.HeaderText = "1M $Range";
                    e.Column.DataPropertyName = "d1MRange";
                    e.Column.Width = 80;
                    e.Column.ReadOnly = true;
                    e.Column.SortMode = DataGridViewColumnSortMode.Programmatic;
                    break;
                case "5M$Range":
                    e.Column.HeaderText = "5M $Range";
                    e.Column.DataPropertyName = "d5MRange";
                    e.Column.Width = 80;
                    e.Column.ReadOnly = true;
                    e.Column.SortMode = DataGridViewColumnSortMode.Programmatic;
                    break;
                case "10M$Range":
                    e.Column.HeaderText = "10M $Range";
                    e.Column.DataPropertyName = "d10MRange";
                    e.Column.Width = 80;
                    e.Column.ReadOnly = true;
                    e.Column.SortMode = DataGridViewColumnSortMode.Programmatic;
                    break;
                case "Day$Range":
                    e.Column.HeaderText = "Day Range";
                    e.Column.DataPropertyName = "dayRange";
                    e.Column.Width = 80;
                    e.Column.ReadOnly = true;
                    e.Column.SortMode = DataGridViewColumnSortMode.Programmatic;
                    break;
                case "Beta":
                    e.Column.HeaderText = "Beta";
                    e.Column.DataPropertyName = "beta";
                    e.Column.Width = 80;
                    e.Column.ReadOnly = true;
                    e.Column.SortMode = DataGridViewColumnSortMode.Programmatic;
                    break;
                case "NetChange":
                    e.Column.HeaderText = "Net Change";
                    e.Column.DataPropertyName = "netChange";
                    e.Column.Width = 80;
                    e.Column.ReadOnly = true;
                    e.Column.SortMode = DataGridViewColumnSortMode.Programmatic;
                    break;
                case "PrePostNetChange":
                    e.Column.HeaderText = "Pre/Post Net Change";
                    e.Column.DataPropertyName = "prePostNetChange";
                    e.Column.Width = 80;
                    e.Column.ReadOnly = true;
                    e.Column.SortMode = DataGridViewColumnSortMode.Programmatic;
                    break;
                case "%15MinTrade":
                    e.Column.HeaderText = "% 15M";
                    e.Column.DataPropertyName = "p15MinRange";
                    e.Column.Width = 80;
                    e.Column.ReadOnly = true;
                    e.Column.SortMode = DataGridViewColumnSortMode.Programmatic;
                    break;
                case "%30MinTrade":
                    e.Column.HeaderText = "% 30M";
                    e.Column.DataPropertyName = "p30MinTrade";
                    e.Column.Width = 80;
                    e.Column.ReadOnly = true;
                    e.Column.SortMode = DataGridViewColumnSortMode.Programmatic;
                    break;
                case "%60MinTrade":
                    e.Column.HeaderText = "% 60M";
                    e.Column.DataPropertyName = "p60MinTrade";
                    e.Column.Width = 80;
                    e.Column.ReadOnly = true;
                    e.Column.SortMode = DataGridViewColumnSortMode.Programmatic;
                    break;
                case "%Open":
                    e.Column.HeaderText = "% Open";
                    e.Column.DataPropertyName = "pOpen";
                    e.Column.Width = 80;
                    e.Column.ReadOnly = true;
                    e.Column.SortMode = DataGridViewColumnSortMode.Programmatic;
                    break;
                case "%Change":
                    e.Column.HeaderText = "% Change";
                    e.Column.DataPropertyName = "pPreClose";
                    e.Column.Width = 80;
                    e.Column.ReadOnly = true;
                    e.Column.SortMode = DataGridViewColumnSortMode.Programmatic;
                    break;
                case "ADVMultiple":
                    e.Column.HeaderText = "ADV Multiple";
                    e.Column.DataPropertyName = "ADVMultiple";
                    e.Column.Width = 80;
                    e.Column.ReadOnly = true;
                    e.Column.SortMode = DataGridViewColumnSortMode.Programmatic;
                    break;
                case "BidGTClose":
                    e.Column.HeaderText = "Bid > Close";
                    e.Column.DataPropertyName = "BidGTClose";
                    e.Column.Width = 80;
                    e.Column.ReadOnly = true;
                    e.Column.SortMode = DataGridViewColumnSortMode.Programmatic;
                    break;
                case "AskLTClose":
                    e.Column.HeaderText = "Ask < Close";
                    e.Column.DataPropertyName = "AskLTClose";
                    e.Column.Width = 80;
                    e.Column.ReadOnly = true;
                    e.Column.SortMode = DataGridViewColumnSortMode.Programmatic;
                    break;
                case "OneMinVolMult":
                    e.Column.HeaderText = "1 Minute Volume Multiple";
                    e.Column.DataPropertyName = "OneMinVolMult";
                    e.Column.Width = 80;
                    e.Column.ReadOnly = true;
                    e.Column.SortMode = DataGridViewColumnSortMode.Programmatic;
                    break;
                case "PrePostPctChange":
                    e.Column.HeaderText = "Pre/Post % Change";
                    e.Column.DataPropertyName = "prePostPctChange";
                    e.Column.Width = 80;
                    e.Column.ReadOnly = true;
                    e.Column.SortMode = DataGridViewColumnSortMode.Programmatic;
                    
                    break;
                case "PrePostHighLow":
                    e.Column.HeaderText = "Pre/Post High/Low";
                    e.Column.DataPropertyName = "prePostHighLow";
                    e.Column.Width = 130;
                    e.Column.ReadOnly = true;
                    e.Column.SortMode = DataGridViewColumnSortMode.Programmatic;
                    break;
                case "PrePostVolume":
                    e.Column.HeaderText = "Pre/Post Volume";
                    e.Column.DataPropertyName = "prePostVolume";
                    e.Column.Width = 80;
                    e.Column.ReadOnly = true;
                    e.Column.SortMode = DataGridViewColumnSortMode.Programmatic;
                    break;
                case "50DayAvgVolume":
                    e.Column.HeaderText = "50 Day Avg Volume";
                    e.Column.DataPropertyName = "50DayAvgVolume";
                    e.Column.Width = 80;
                    e.Column.ReadOnly = true;
                    e.Column.SortMode = DataGridViewColumnSortMode.Programmatic;
                    break;
                case "Pace":
                    e.Column.HeaderText = "Pace of 50 Day Avg Volume";
                    e.Column.DataPropertyName = "pace";
                    e.Column.Width = 80;
                    e.Column.ReadOnly = true;
                    e.Column.SortMode = DataGridViewColumnSortMode.Programmatic;
                    break;
                case "DaysSince52WkHigh":
                    e.Column.HeaderText = "Days Since 52Wk High";
                    e.Column.DataPropertyName = "daysSince52WkHigh";
                    e.Column.Width = 80;
                    e.Column.ReadOnly = true;
                    e.Column.SortMode = DataGridViewColumnSortMode.Programmatic;
                    break;
                case "DaysSince52WkLow":
                    e.Column.HeaderText = "Days Since 52Wk Low";
                    e.Column.DataPropertyName = "daysSince52WkLow";
                    e.Column.Width = 80;
                    e.Column.ReadOnly = true;
                    e.Column.SortMode = DataGridViewColumnSortMode.Programmatic;
                    break;
                case "PctAwayFrom52WkHigh":
                    e.Column.HeaderText = "% Away From 52Wk High";
                    e.Column.DataPropertyName = "pctAwayFrom52WkHigh";
                    e.Column.Width = 80;
                    e.Column.ReadOnly = true;
                    e.Column.SortMode = DataGridViewColumnSortMode.Programmatic;
                    break;
                case "PctAwayFrom52WkLow":
                    e.Column.HeaderText = "% Away From 52Wk Low";
                    e.Column.DataPropertyName = "pctAwayFrom52WkLow";
                    e.Column.Width = 80;
                    e.Column.ReadOnly = true;
                    e.Column.SortMode = DataGridViewColumnSortMode.Programmatic;
                    break;
                case "LastCloseAbove50DayMA":
                    e.Column.HeaderText = "Days Since Last Close Above 50 Day MA";
                    e.Column.DataPropertyName = "lastCloseAbove50DayMA";
                    e.Column.Width = 80;
                    e.Column.ReadOnly = true;
                    e.Column.SortMode = DataGridViewColumnSortMode.Programmatic;
                    break;
                case "LastCloseBelow50DayMA":
                    e.Column.HeaderText = "Days Since Last Close Below 50 Day MA";
                    e.Column.DataPropertyName = "lastCloseBelow50DayMA";
                    e.Column.Width = 80;
                    e.Column.ReadOnly = true;
                    e.Column.SortMode = DataGridViewColumnSortMode.Programmatic;
                    break;
                case "CentsAwayFrom50DayMA":
                    e.Column.HeaderText = "Cents Away From 50 Day MA";
                    e.Column.DataPropertyName = "centsAwayFrom50DayMA";
                    e.Column.Width = 80;
                    e.Column.ReadOnly = true;
                    e.Column.SortMode = DataGridViewColumnSortMode.Programmatic;
                    break;
                case "LastCloseAbove200DayMA":
                    e.Column.HeaderText = "Days Since Last Close Above 200 Day MA";
                    e.Column.DataPropertyName = "lastCloseAbove200DayMA";
                    e.Column.Width = 80;
                    e.Column.ReadOnly = true;
                    e.Column.SortMode = DataGridViewColumnSortMode.Programmatic;
                    break;
                case "LastCloseBelow200DayMA":
                    e.Column.HeaderText = "Days Since Last Close Below 200 Day MA";
                    e.Column.DataPropertyName = "lastCloseBelow200DayMA";
                    e.Column.Width = 80;
                    e.Column.ReadOnly = true;
                    e.Column.SortMode = DataGridViewColumnSortMode.Programmatic;
                    break;
                case "CentsAwayFrom200DayMA":
                    e.Column.HeaderText = "Cents Away From 200 Day MA";
                    e.Column.DataPropertyName = "centsAwayFrom200DayMA";
                    e.Column.Width = 80;
                    e.Column.ReadOnly = true;
                    e.Column.SortMode = DataGridViewColumnSortMode.Programmatic;
                    break;

            }
            // A saved width above 0 replaces the width set above. A saved width of 0 or less keeps
            // it.
            var w = this.GetColWidth(e.Column.Name);
            if (w > 0)
                e.Column.Width = w;

        }
        /// <summary>
        /// These three lookups choose the form type the same way as the constructor and the closing
        /// handler: Filter in scan mode, GainersLosers2 for the second grid, and GainersLosers
        /// otherwise.
        /// </summary>
        private int GetColWidth(string colName)
        {
            return SignalsManager.Instance.GetColWidth(this.XFilterScanDisplay ? SignalsManager.FormType.Filter : this._secondGainersLosersGrid ? SignalsManager.FormType.GainersLosers2 : SignalsManager.FormType.GainersLosers, this.FormID, colName);
        }
        private bool GetColVisible(string colName)
        {
            return SignalsManager.Instance.GetColVisible(this.XFilterScanDisplay ? SignalsManager.FormType.Filter : this._secondGainersLosersGrid ? SignalsManager.FormType.GainersLosers2 : SignalsManager.FormType.GainersLosers, this.FormID, colName);
        }
        private int GetColDisplayIndex(string colName)
        {
            return SignalsManager.Instance.GetColDisplayIndex(this.XFilterScanDisplay ? SignalsManager.FormType.Filter : this._secondGainersLosersGrid ? SignalsManager.FormType.GainersLosers2 : SignalsManager.FormType.GainersLosers, this.FormID, colName);
        }

        /// <summary>
        /// Any column move marks the layout as changed. The console line is written only for the
        /// LastPrice column.
        /// </summary>
        private void lvFilters_ColumnDisplayIndexChanged(object sender, DataGridViewColumnEventArgs e)
        {
            _colIndexChanged = true;
            if (e.Column.Name.ToUpper().Contains("LASTPRICE"))
            {
                Console.WriteLine("lastprice col moved:" + e.Column.DisplayIndex);
            }
        }
        private bool _colIndexChanged = false;
        /// <summary>
        /// This runs on a background thread and saves the column order at most once every 30
        /// seconds, and only after a column was moved. It reads lvFilters from this thread.
        /// </summary>
        private void SaveColsThread()
        {
            while (true)
            {
                if (this._bClosing)
                    return;
                // The flag is cleared before saving. A move made during the save is then picked up
                // in the next round.
                if (this._colIndexChanged)
                {
                    this._colIndexChanged = false;
                    if (this.XFilterScanDisplay)
                        SignalsManager.Instance.SaveListColOrder(FormID, lvFilters);
                    else if (this._secondGainersLosersGrid)
                        SignalsManager.Instance.SaveSecondGainersLosersColOrder(FormID, lvFilters);
                    else
                        SignalsManager.Instance.SaveGainersLosersColOrder(FormID, lvFilters);
                }

                // After _bClosing is set, the thread can take up to 30 seconds to end. The close
                // handler saves the layout itself, so a move made in the last interval is still
                // stored.
                Thread.Sleep(30000);
            }
        }
    }
}
