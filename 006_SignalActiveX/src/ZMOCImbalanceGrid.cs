/*
 * Shows imbalance messages in three side-by-side filterable grids inside a user control that can
 * also be registered as an ActiveX control. The constructor subscribes to the shared
 * MOCImbalanceChannel through a form fiber. Each message with a real time goes to ProcessData,
 * which adds one row per message ID to ImbalanceDT and keeps one row per symbol, the newest by
 * time, in LatestImbalanceDT. The left and middle grids both bind to LatestImbalanceDT and split
 * it with a Side filter, while the right grid binds to ImbalanceDT. Load styles the grids, builds
 * the filter dialogs, wires the menus and registers the control with SignalsManager; closing the
 * parent form undoes this.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Reflection;
using System.Security.Permissions;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.IO;
using Microsoft.Win32;
using Retlang.Channels;
using Retlang.Fibers;
using Retlang.Core;
using System.Linq;
using System.Web;
using Crownwood.Magic.Controls;
using GridViewExtensions;
using Zenronex;
using Zenronex.Data;
using SignalActiveX.Controls;
using SignalActiveX.Data;

namespace SignalActiveX
{
    public class ZMOCImbalanceGrid : UserControl, ISignalInterface
    {
        #region Variables

        /// <summary>
        /// Message ID that SendEvent2Cpp sends to the window handle stored by setAdapterDllPtr.
        /// </summary>
        static uint DOT_NET_BUTTON_PRESSED = 0x00000400;
        public static int groupId = 0;
        public static int maxShowSignal = 5000;

        /// <summary>
        /// Static, so it is shared by every instance. Each constructor replaces it with a new Guid,
        /// so it holds the ID of the most recently created grid.
        /// </summary>
        static Guid _clientID = Guid.Empty;
        static string sImage = String.Empty;
        static ArrayList signalEntityList = new ArrayList();
        static DataGridViewCellStyle dgvCSDefault = new DataGridViewCellStyle();
        public static ManualResetEvent g_TerminatingExecutableEvent = new ManualResetEvent(false);
        /// <summary>
        /// Carriage return followed by line feed, built from character codes 13 and 10.
        /// </summary>
        static String sCRLF = Convert.ToString((char)13) + Convert.ToString((char)10);
        static bool _asynThread = true;
        static string _curUID = String.Empty;
        /// <summary>
        /// Static and therefore shared by all instances. Setting XBlackContextMenu on one grid
        /// changes the value every other grid's getter returns, but only the grid that set it
        /// repaints its menu.
        /// </summary>
        static bool _blackContextMenu = true;
        /// <summary>
        /// Static like the flag above. XTimerInterval stores the value here and also pushes it into
        /// this instance's timer1.
        /// </summary>
        static int _timerInterval = 1000;
        /// <summary>
        /// Mirrors _freeze, and the XFreeze setter keeps the two equal. ClearGridView writes
        /// _freeze directly and leaves this flag unchanged.
        /// </summary>
        public bool Pause = false;

        /// <summary>
        /// Native window handle that SendEvent2Cpp sends to. It stays IntPtr.Zero until
        /// setAdapterDllPtr is called.
        /// </summary>
        private IntPtr m_AdapterDllPtr;

        private int _formID = 0;
        private DataTable m_dataTable;
        private DataTable m_dataTable2;
        private BindingSource m_binder;
        private BindingSource m_binder2;
        /// <summary>
        /// These events are static, so every new grid's constructor replaces the stop-thread pair
        /// that all instances see.
        /// </summary>
        public static ManualResetEvent m_EventStop;
        public static ManualResetEvent m_EventStopped;
        public static ManualResetEvent m_EventStopThread;
        public static ManualResetEvent m_EventThreadStopped;
        public DelegateAddString m_DelegateAddString;
        public DelegateThreadFinished m_DelegateThreadFinished;
        private tsPainter _tsPainter;

        /// <summary>
        /// One filter dialog per grid, created in the Load handler. The Filter menu item picks one
        /// through activeGrid_, so these stay null until Load has run.
        /// </summary>
        private MOCFilterSettings buyFilterSettings_;
        private MOCFilterSettings sellFilterSettings_;
        private MOCFilterSettings dripFilterSettings_;

        private bool _wcfService = false;
        private bool _freeze = false;
        private bool _blackHeader = false;
        private DataGridViewColumnSelector csBuy;
        private DataGridViewColumnSelector csSell;
        private DataGridViewColumnSelector csDrip;

        /// <summary>
        /// Grid last right-clicked outside its column header. dgv_MouseUp sets it and the Filter
        /// menu item reads it; it is null until the first such click.
        /// </summary>
        private FilterableDataGrid activeGrid_;

        private readonly FormChannels _channels;
        /// <summary>
        /// Fiber built on this control in the constructor. The channel subscription runs its
        /// handler through it, and Dispose disposes it.
        /// </summary>
        private readonly IFiber _fiber;
        /// <summary>
        /// Handle returned by the channel subscription. Disposing it stops further messages from
        /// reaching ProcessData.
        /// </summary>
        private IDisposable _unsubscriber;
        /// <summary>
        /// Each grid's first visible row is held here from the start of ProcessData until its
        /// finally block, so the view can be scrolled back after rows change.
        /// </summary>
        private int buyScrollPosition = 0;
        private int sellScrollPosition = 0;
        private int dripScrollPosition = 0;

        private int iRowID;
        private string SelectedRowID;
        private ContextMenuStrip xContextMenuStrip;

        #endregion Variables

        #region Designer Controls

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.Timer timer2;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.ContextMenuStrip cmsSignalScanBody;
        private System.Windows.Forms.ToolStripMenuItem tsmFreezeScreen;
        private System.Windows.Forms.ToolStripMenuItem tsmFontColor;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem tsmPrintData;
        private System.Windows.Forms.ColorDialog colorDialog1;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButton3;
        private System.Windows.Forms.ToolStripMenuItem tsmSUPLiveChat;
        private System.Windows.Forms.ToolStripMenuItem tsmSUPContactUs;
        private System.Windows.Forms.ToolStripMenuItem tsmSUPVideo;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.BindingSource buyBindingSource;
        private SignalActiveX.Data.MOCImbalanceDS mOCImbalanceDS;
        private System.Windows.Forms.BindingSource sellBindingSource;
        private System.Windows.Forms.BindingSource dripBindingSource;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Label buyLabel;
        private System.Windows.Forms.LinkLabel buyShowAllLabel;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel2;
        private System.Windows.Forms.Label sellLabel;
        private System.Windows.Forms.LinkLabel sellShowAllLabel;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel3;
        private System.Windows.Forms.Label dripLabel;
        private System.Windows.Forms.LinkLabel dripShowAllLabel;
        private System.Windows.Forms.ToolStripMenuItem tsmFilter;
        private GridViewExtensions.FilterableDataGrid fdgvBUY;
        private GridViewExtensions.FilterableDataGrid fdgvSELL;
        private GridViewExtensions.FilterableDataGrid fdgvDRIP;

        #endregion Designer Controls

        #region Event Handlers
        /// <summary>
        /// Raised from the cell double-click handler with the clicked row's joined cell values and
        /// its symbol.
        /// </summary>
        public event ZSignalActiveX.OnDGVDoubleClickHandler OnDGVDoubleClick;
        #endregion
               
        #region  Class Properties

        /// <summary>
        /// Win32 SendMessage overloads; the one taking IntPtr parameters is the overload
        /// SendEvent2Cpp calls.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern IntPtr SendMessage(int hwnd, UInt32 wMsg, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll", CharSet = System.Runtime.InteropServices.CharSet.Ansi)]
        public static extern int SendMessage(int hwnd, uint wMsg, int wParam, string lParam);

        [DllImport("user32.dll", CharSet = System.Runtime.InteropServices.CharSet.Ansi)]
        public static extern int SendMessage(int hwnd, uint wMsg, int wParam, out int lParam);

        [DllImport("user32.dll", CharSet = System.Runtime.InteropServices.CharSet.Ansi, EntryPoint = "SendMessage")]
        public static extern int GetNbFiles(int hwnd, uint wMsg, int wParam, int lParam);

        [DllImport("user32.dll", CharSet = System.Runtime.InteropServices.CharSet.Ansi, EntryPoint = "SendMessage")]
        public static extern int GetFileNames(int hwnd, uint wMsg, [MarshalAs(UnmanagedType.LPArray)] IntPtr[] wParam, int lParam);

        [DllImport("user32.dll", CharSet = System.Runtime.InteropServices.CharSet.Ansi)]
        public static extern int SendMessage(int hwnd, uint wMsg, int wParam, System.Text.StringBuilder lParam);

        [DllImport("user32.dll")]
        public static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);

        [DllImport("user32.dll")]
        public static extern bool ReleaseCapture();

        [DllImport("user32.dll")]
        public static extern int SystemParametersInfo(uint uiAction, uint uiParam, IntPtr pvParam, uint fWinIni);

        #region Overrides
        /// <summary>
        /// Disposes the designer container. On explicit disposal it also disposes the channel
        /// subscription before the fiber that runs its handler, then lets the base class finish.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing)
            {
                if (_unsubscriber != null) _unsubscriber.Dispose();
                if (_fiber != null) _fiber.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        [DllImport("user32", CharSet = CharSet.Auto)] private static extern bool SystemParametersInfo(int uAction, int uParam, bool lpvParam, int fuWinIni);
        /// <summary>
        /// Used by FlushMemory and XFlushMemory to ask the OS to trim this process's working set.
        /// </summary>
        [DllImport("kernel32.dll")]
        private static extern bool SetProcessWorkingSetSize(IntPtr hProcess,
            Int32 dwMinimumWorkingSetSize, Int32 dwMaximumWorkingSetSize);

        #region PropertiesEx        
        public int FormID
        {
            get { return _formID; }
            set { _formID = value; }
        }

        public bool XAsynThread
        {
            get { return _asynThread; }
            set { }
        }

        [Browsable(true), Category("Configuration"), Description("Applies XML Settings On StartUp"), DefaultValue(false)]
        public bool XApplyXMLSettingsOnStartUp
        {
            get { return _applyXMLSettingsOnStartUp; }
            set { _applyXMLSettingsOnStartUp = value; }
        }



        [Browsable(true), Category("Configuration"), Description("Use WCF Service"), DefaultValue(false)]
        public bool XWCFService
        {
            get { return _wcfService; }
            set { _wcfService = value; }
        }

        [Browsable(true), Category("Configuration"), Description("User ID From Server"), DefaultValue("")]
        public string XCurUID
        {
            get { return _curUID; }
        }

        [Browsable(false), Category("Configuration"), Description("Freeze Screen"), DefaultValue(false)]
        public bool XFreeze
        {
            get
            {
                return _freeze;
            }
            set
            {
                // Setting this also sets the public Pause flag to the same value: true gives Pause
                // true, and false gives Pause false.
                _freeze = value;
                if (_freeze)
                    Pause = true;

                if (!_freeze)
                    Pause = false;
            }
        }

        [Browsable(false), Category("Configuration"), Description("Show / Hide Black Header"), DefaultValue(false)]
        public bool XBlackHeader
        {
            get { return _blackHeader; }
            set
            {
                _blackHeader = value;
            }
        }

        [Browsable(true), Category("Configuration"), Description("Black Context Menu"), DefaultValue(true)]
        public bool XBlackContextMenu
        {
            get { return _blackContextMenu; }
            set
            {
                _blackContextMenu = value;
                // Repaints the context menu at once. This needs _tsPainter to exist, which is why
                // the constructor creates the painter before assigning this property.
                BlackWhiteContextMenu();
            }
        }

        [Browsable(true), Category("Configuration"), Description("Timer interval in millisecons"), DefaultValue(300)]
        public int XTimerInterval
        {
            get { return _timerInterval; }
            set
            {
                _timerInterval = value;
                // timer1 must already exist, so this setter only works after InitializeComponent
                // has run.
                this.timer1.Interval = _timerInterval;
            }
        }

        [Browsable(true), Category("Configuration"), Description("Show / Hide Freeze Menu"), DefaultValue(true)]
        public bool XMenuFreezeScreen
        {
            get
            {
                return _xmenuFreezeScreen;
            }
            set
            {
                _xmenuFreezeScreen = value;
                UpdateContextMenu();
            }
        }

        [Browsable(true), Category("Configuration"), Description("Show / Hide FontColor Menu"), DefaultValue(true)]
        public bool XMenuFontColor
        {
            get
            {
                return _xmenuFontColor;
            }
            set
            {
                _xmenuFontColor = value;
                UpdateContextMenu();
            }
        }

        [Browsable(true), Category("Configuration"), Description("Show / Hide Black header Menu"), DefaultValue(true)]
        public bool XMenuBlackHeader
        {
            get
            {
                return _xmenuBlackHeader;
            }
            set
            {
                _xmenuBlackHeader = value;
                UpdateContextMenu();
            }
        }

        [Browsable(true), Category("Configuration"), Description("Show / Hide PrintData Menu"), DefaultValue(true)]
        public bool XMenuPrintData
        {
            get
            {
                return _xmenuPrintData;
            }
            set
            {
                _xmenuPrintData = value;
                UpdateContextMenu();
            }
        }

        #endregion PropertiesEx

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Lays out the three grids in a three-column table. The left grid binds to
        /// buyBindingSource and the middle one to sellBindingSource, both over LatestImbalanceDT;
        /// the right grid binds to dripBindingSource over ImbalanceDT. The row beneath each grid
        /// holds a hidden status label and a Show All link, which the DataBindingComplete handlers
        /// reveal. It also wires timer1's Tick to timer2_Tick and hooks the Load and EnabledChanged
        /// events.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            GridViewExtensions.GridFilterFactories.DefaultGridFilterFactory defaultGridFilterFactory1 = new GridViewExtensions.GridFilterFactories.DefaultGridFilterFactory();
            GridViewExtensions.GridFilterFactories.DefaultGridFilterFactory defaultGridFilterFactory2 = new GridViewExtensions.GridFilterFactories.DefaultGridFilterFactory();
            GridViewExtensions.GridFilterFactories.DefaultGridFilterFactory defaultGridFilterFactory3 = new GridViewExtensions.GridFilterFactories.DefaultGridFilterFactory();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.timer2 = new System.Windows.Forms.Timer(this.components);
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.cmsSignalScanBody = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmFilter = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmFreezeScreen = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmFontColor = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmPrintData = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripDropDownButton3 = new System.Windows.Forms.ToolStripDropDownButton();
            this.tsmSUPLiveChat = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmSUPContactUs = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmSUPVideo = new System.Windows.Forms.ToolStripMenuItem();
            this.colorDialog1 = new System.Windows.Forms.ColorDialog();
            this.buyBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.mOCImbalanceDS = new SignalActiveX.Data.MOCImbalanceDS();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.buyLabel = new System.Windows.Forms.Label();
            this.buyShowAllLabel = new System.Windows.Forms.LinkLabel();
            this.flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
            this.sellLabel = new System.Windows.Forms.Label();
            this.sellShowAllLabel = new System.Windows.Forms.LinkLabel();
            this.flowLayoutPanel3 = new System.Windows.Forms.FlowLayoutPanel();
            this.dripLabel = new System.Windows.Forms.Label();
            this.dripShowAllLabel = new System.Windows.Forms.LinkLabel();
            this.sellBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.dripBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.fdgvBUY = new GridViewExtensions.FilterableDataGrid();
            this.fdgvSELL = new GridViewExtensions.FilterableDataGrid();
            this.fdgvDRIP = new GridViewExtensions.FilterableDataGrid();
            this.cmsSignalScanBody.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.buyBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mOCImbalanceDS)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.flowLayoutPanel2.SuspendLayout();
            this.flowLayoutPanel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sellBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dripBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // timer1
            // 
            this.timer1.Interval = 30000;
            this.timer1.Tick += new System.EventHandler(this.timer2_Tick);
            // 
            // timer2
            // 
            this.timer2.Interval = 30000;
            // 
            // cmsSignalScanBody
            // 
            this.cmsSignalScanBody.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmFilter,
            this.tsmFreezeScreen,
            this.tsmFontColor,
            this.toolStripSeparator1,
            this.tsmPrintData,
            this.toolStripDropDownButton3});
            this.cmsSignalScanBody.Name = "cmsSignalScanBody";
            this.cmsSignalScanBody.Size = new System.Drawing.Size(184, 120);
            // 
            // tsmFilter
            // 
            this.tsmFilter.Name = "tsmFilter";
            this.tsmFilter.Size = new System.Drawing.Size(183, 22);
            this.tsmFilter.Text = "Filter Settings...";
            // 
            // tsmFreezeScreen
            // 
            this.tsmFreezeScreen.CheckOnClick = true;
            this.tsmFreezeScreen.Name = "tsmFreezeScreen";
            this.tsmFreezeScreen.Size = new System.Drawing.Size(183, 22);
            this.tsmFreezeScreen.Text = "Freeze Screen";
            this.tsmFreezeScreen.Visible = false;
            // 
            // tsmFontColor
            // 
            this.tsmFontColor.Name = "tsmFontColor";
            this.tsmFontColor.Size = new System.Drawing.Size(183, 22);
            this.tsmFontColor.Text = "Font / Color Settings";
            this.tsmFontColor.Visible = false;
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(180, 6);
            this.toolStripSeparator1.Visible = false;
            // 
            // tsmPrintData
            // 
            this.tsmPrintData.Name = "tsmPrintData";
            this.tsmPrintData.Size = new System.Drawing.Size(183, 22);
            this.tsmPrintData.Text = "Print / Export Data";
            this.tsmPrintData.Visible = false;
            // 
            // toolStripDropDownButton3
            // 
            this.toolStripDropDownButton3.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripDropDownButton3.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmSUPLiveChat,
            this.tsmSUPContactUs,
            this.tsmSUPVideo});
            this.toolStripDropDownButton3.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDropDownButton3.Name = "toolStripDropDownButton3";
            this.toolStripDropDownButton3.Size = new System.Drawing.Size(62, 19);
            this.toolStripDropDownButton3.Text = "Support";
            // 
            // tsmSUPLiveChat
            // 
            this.tsmSUPLiveChat.Name = "tsmSUPLiveChat";
            this.tsmSUPLiveChat.Size = new System.Drawing.Size(153, 22);
            this.tsmSUPLiveChat.Tag = "LIVECHAT";
            this.tsmSUPLiveChat.Text = "Live Chat";
            // 
            // tsmSUPContactUs
            // 
            this.tsmSUPContactUs.Name = "tsmSUPContactUs";
            this.tsmSUPContactUs.Size = new System.Drawing.Size(153, 22);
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
            // buyBindingSource
            // 
            this.buyBindingSource.AllowNew = false;
            this.buyBindingSource.DataMember = "LatestImbalanceDT";
            this.buyBindingSource.DataSource = this.mOCImbalanceDS;
            // 
            // mOCImbalanceDS
            // 
            this.mOCImbalanceDS.DataSetName = "MOCImbalanceDS";
            this.mOCImbalanceDS.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33332F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33334F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33334F));
            this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanel1, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanel2, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanel3, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.fdgvBUY, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.fdgvSELL, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.fdgvDRIP, 2, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(723, 452);
            this.tableLayoutPanel1.TabIndex = 2;
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this.buyLabel);
            this.flowLayoutPanel1.Controls.Add(this.buyShowAllLabel);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(3, 410);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(234, 19);
            this.flowLayoutPanel1.TabIndex = 4;
            // 
            // buyLabel
            // 
            this.buyLabel.AutoSize = true;
            this.buyLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buyLabel.Location = new System.Drawing.Point(3, 0);
            this.buyLabel.Name = "buyLabel";
            this.buyLabel.Size = new System.Drawing.Size(50, 13);
            this.buyLabel.TabIndex = 0;
            this.buyLabel.Text = "buyLabel";
            this.buyLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.buyLabel.Visible = false;
            // 
            // buyShowAllLabel
            // 
            this.buyShowAllLabel.AutoSize = true;
            this.buyShowAllLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buyShowAllLabel.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.buyShowAllLabel.LinkColor = System.Drawing.Color.FromArgb(0, 192, 0);
            this.buyShowAllLabel.Location = new System.Drawing.Point(59, 0);
            this.buyShowAllLabel.Name = "buyShowAllLabel";
            this.buyShowAllLabel.Size = new System.Drawing.Size(48, 13);
            this.buyShowAllLabel.TabIndex = 1;
            this.buyShowAllLabel.TabStop = true;
            this.buyShowAllLabel.Text = "Show All";
            this.buyShowAllLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.buyShowAllLabel.Visible = false;
            this.buyShowAllLabel.Click += new System.EventHandler(this.buyShowAllLabel_Click);
            // 
            // flowLayoutPanel2
            // 
            this.flowLayoutPanel2.Controls.Add(this.sellLabel);
            this.flowLayoutPanel2.Controls.Add(this.sellShowAllLabel);
            this.flowLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel2.Location = new System.Drawing.Point(243, 410);
            this.flowLayoutPanel2.Name = "flowLayoutPanel2";
            this.flowLayoutPanel2.Size = new System.Drawing.Size(235, 19);
            this.flowLayoutPanel2.TabIndex = 5;
            // 
            // sellLabel
            // 
            this.sellLabel.AutoSize = true;
            this.sellLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sellLabel.Location = new System.Drawing.Point(3, 0);
            this.sellLabel.Name = "sellLabel";
            this.sellLabel.Size = new System.Drawing.Size(48, 13);
            this.sellLabel.TabIndex = 0;
            this.sellLabel.Text = "sellLabel";
            this.sellLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.sellLabel.Visible = false;
            // 
            // sellShowAllLabel
            // 
            this.sellShowAllLabel.AutoSize = true;
            this.sellShowAllLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sellShowAllLabel.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.sellShowAllLabel.LinkColor = System.Drawing.Color.FromArgb(0, 192, 0);
            this.sellShowAllLabel.Location = new System.Drawing.Point(57, 0);
            this.sellShowAllLabel.Name = "sellShowAllLabel";
            this.sellShowAllLabel.Size = new System.Drawing.Size(48, 13);
            this.sellShowAllLabel.TabIndex = 1;
            this.sellShowAllLabel.TabStop = true;
            this.sellShowAllLabel.Text = "Show All";
            this.sellShowAllLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.sellShowAllLabel.Visible = false;
            this.sellShowAllLabel.Click += new System.EventHandler(this.sellShowAllLabel_Click);
            // 
            // flowLayoutPanel3
            // 
            this.flowLayoutPanel3.Controls.Add(this.dripLabel);
            this.flowLayoutPanel3.Controls.Add(this.dripShowAllLabel);
            this.flowLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel3.Location = new System.Drawing.Point(484, 410);
            this.flowLayoutPanel3.Name = "flowLayoutPanel3";
            this.flowLayoutPanel3.Size = new System.Drawing.Size(236, 19);
            this.flowLayoutPanel3.TabIndex = 6;
            // 
            // dripLabel
            // 
            this.dripLabel.AutoSize = true;
            this.dripLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dripLabel.Location = new System.Drawing.Point(3, 0);
            this.dripLabel.Name = "dripLabel";
            this.dripLabel.Size = new System.Drawing.Size(50, 13);
            this.dripLabel.TabIndex = 0;
            this.dripLabel.Text = "dripLabel";
            this.dripLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.dripLabel.Visible = false;
            // 
            // dripShowAllLabel
            // 
            this.dripShowAllLabel.AutoSize = true;
            this.dripShowAllLabel.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.dripShowAllLabel.LinkColor = System.Drawing.Color.FromArgb(0, 192, 0);
            this.dripShowAllLabel.Location = new System.Drawing.Point(59, 0);
            this.dripShowAllLabel.Name = "dripShowAllLabel";
            this.dripShowAllLabel.Size = new System.Drawing.Size(48, 13);
            this.dripShowAllLabel.TabIndex = 1;
            this.dripShowAllLabel.TabStop = true;
            this.dripShowAllLabel.Text = "Show All";
            this.dripShowAllLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.dripShowAllLabel.Visible = false;
            this.dripShowAllLabel.Click += new System.EventHandler(this.dripShowAllLabel_Click);
            // 
            // sellBindingSource
            // 
            this.sellBindingSource.AllowNew = false;
            this.sellBindingSource.DataMember = "LatestImbalanceDT";
            this.sellBindingSource.DataSource = this.mOCImbalanceDS;
            // 
            // dripBindingSource
            // 
            this.dripBindingSource.AllowNew = false;
            this.dripBindingSource.DataMember = "ImbalanceDT";
            this.dripBindingSource.DataSource = this.mOCImbalanceDS;
            // 
            // fdgvBUY
            // 
            this.fdgvBUY.BackColor = System.Drawing.Color.Black;
            this.fdgvBUY.DataSource = this.buyBindingSource;
            this.fdgvBUY.Dock = System.Windows.Forms.DockStyle.Fill;
            defaultGridFilterFactory1.CreateDistinctGridFilters = false;
            defaultGridFilterFactory1.DefaultGridFilterType = typeof(GridViewExtensions.GridFilters.TextGridFilter);
            defaultGridFilterFactory1.DefaultShowDateInBetweenOperator = false;
            defaultGridFilterFactory1.DefaultShowNumericInBetweenOperator = false;
            defaultGridFilterFactory1.HandleEnumerationTypes = true;
            defaultGridFilterFactory1.MaximumDistinctValues = 20;
            this.fdgvBUY.FilterFactory = defaultGridFilterFactory1;
            this.fdgvBUY.Location = new System.Drawing.Point(3, 3);
            this.fdgvBUY.Name = "fdgvBUY";
            this.fdgvBUY.Size = new System.Drawing.Size(234, 401);
            this.fdgvBUY.TabIndex = 7;
            // 
            // fdgvSELL
            // 
            this.fdgvSELL.BackColor = System.Drawing.Color.Black;
            this.fdgvSELL.DataSource = this.sellBindingSource;
            this.fdgvSELL.Dock = System.Windows.Forms.DockStyle.Fill;
            defaultGridFilterFactory2.CreateDistinctGridFilters = false;
            defaultGridFilterFactory2.DefaultGridFilterType = typeof(GridViewExtensions.GridFilters.TextGridFilter);
            defaultGridFilterFactory2.DefaultShowDateInBetweenOperator = false;
            defaultGridFilterFactory2.DefaultShowNumericInBetweenOperator = false;
            defaultGridFilterFactory2.HandleEnumerationTypes = true;
            defaultGridFilterFactory2.MaximumDistinctValues = 20;
            this.fdgvSELL.FilterFactory = defaultGridFilterFactory2;
            this.fdgvSELL.Location = new System.Drawing.Point(243, 3);
            this.fdgvSELL.Name = "fdgvSELL";
            this.fdgvSELL.Size = new System.Drawing.Size(235, 401);
            this.fdgvSELL.TabIndex = 8;
            // 
            // fdgvDRIP
            // 
            this.fdgvDRIP.BackColor = System.Drawing.Color.Black;
            this.fdgvDRIP.DataSource = this.dripBindingSource;
            this.fdgvDRIP.Dock = System.Windows.Forms.DockStyle.Fill;
            defaultGridFilterFactory3.CreateDistinctGridFilters = false;
            defaultGridFilterFactory3.DefaultGridFilterType = typeof(GridViewExtensions.GridFilters.TextGridFilter);
            defaultGridFilterFactory3.DefaultShowDateInBetweenOperator = false;
            defaultGridFilterFactory3.DefaultShowNumericInBetweenOperator = false;
            defaultGridFilterFactory3.HandleEnumerationTypes = true;
            defaultGridFilterFactory3.MaximumDistinctValues = 20;
            this.fdgvDRIP.FilterFactory = defaultGridFilterFactory3;
            this.fdgvDRIP.Location = new System.Drawing.Point(484, 3);
            this.fdgvDRIP.Name = "fdgvDRIP";
            this.fdgvDRIP.Size = new System.Drawing.Size(236, 401);
            this.fdgvDRIP.TabIndex = 9;
            // 
            // ZMOCImbalanceGrid
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.AutoSize = true;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "ZMOCImbalanceGrid";
            this.Size = new System.Drawing.Size(723, 452);
            this.Load += new System.EventHandler(this.ZMOCImbalanceGrid_Load);
            this.EnabledChanged += new System.EventHandler(this.ZSignalActiveX_EnabledChanged);
            this.cmsSignalScanBody.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.buyBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mOCImbalanceDS)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.flowLayoutPanel2.ResumeLayout(false);
            this.flowLayoutPanel2.PerformLayout();
            this.flowLayoutPanel3.ResumeLayout(false);
            this.flowLayoutPanel3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sellBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dripBindingSource)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        string myParam = "Empty";
        private Font DefaultStateFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
        private Color DefaultColor = Color.Black;
        private Color ActiveItemStateColor = Color.Black;
        private Color cForeColor_Up = Color.Lime;
        private Color cForeColor_Down = Color.Red;
        private bool _applyXMLSettingsOnStartUp = true;
        private bool _xmenuFreezeScreen = true;
        private bool _xmenuFontColor = true;
        private bool _xmenuBlackHeader = true;
        private bool _xmenuPrintData = true;
        private object syncRoot = new object();
        private SortOrder _sortOrd = SortOrder.Ascending;

        /// <summary>
        /// Order matters here. InitializeComponent must run before the painter, grid and selector
        /// setup touch designer controls. The painter must exist before XBlackContextMenu is
        /// assigned. XFreeze is set first because it only touches fields.
        /// </summary>
        public ZMOCImbalanceGrid()
        {
            XFreeze = false;
            // Overwrites the static client ID that all instances share.
            _clientID = Guid.NewGuid();
            InitializeComponent();

            // Icon folder under the run directory, kept in a static field shared by all grids.
            sImage = Path.Combine(UserInfo.RunDirectory, @"Settings\Icons\");

            _tsPainter = new tsPainter();
            _tsPainter.Add(cmsSignalScanBody);
            _tsPainter.ToolTipDelayTime = 1500;
            _tsPainter.ToolTipVisibleTime = 2000;
            XBlackContextMenu = true;

            m_EventStopThread = new ManualResetEvent(false);
            m_EventThreadStopped = new ManualResetEvent(false);

            // Turns off automatic column sizing, so the fixed widths that ResizeColumns sets later
            // stay in effect.
            fdgvBUY.EmbeddedDataGridView.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.None;
            fdgvSELL.EmbeddedDataGridView.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.None;
            fdgvDRIP.EmbeddedDataGridView.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.None;

            // FormID is still 0 here, because no caller can set it before the constructor
            // finishes. Each selector is therefore built with that value.
            csBuy = new DataGridViewColumnSelector(fdgvBUY.EmbeddedDataGridView, FormID, SignalsManager.FormType.MOCImbalance);
            csBuy.MaxHeight = 100;
            csBuy.Width = 110;

            csSell = new DataGridViewColumnSelector(fdgvSELL.EmbeddedDataGridView, FormID, SignalsManager.FormType.MOCImbalance);
            csSell.MaxHeight = 100;
            csSell.Width = 110;

            csDrip = new DataGridViewColumnSelector(fdgvDRIP.EmbeddedDataGridView, FormID, SignalsManager.FormType.MOCImbalance);
            csDrip.MaxHeight = 100;
            csDrip.Width = 110;

            // The FormFiber is bound to this control, so subscription callbacks run on the
            // control's UI thread. That is the thread on which the data set and grids may be
            // touched.
            _fiber = new FormFiber(this, new DefaultExecutor());
            _fiber.Start();
            _channels = SignalsManager.Instance.Channels;

            // Every message increments the global TotalSignals counter. Only messages whose Time
            // is not TimeSpan.MinValue reach ProcessData.
            var subscription = new ChannelSubscription<MOCImbalanceMsg>(_fiber, x =>
            {
                SignalsManager.Instance.TotalSignals++;
                if (x.Time != TimeSpan.MinValue)
                {
                    ProcessData(null, x);
                }
            });
            // SubscribeOnProducerThreads hands each message straight to the subscription, which
            // queues the handler onto the fiber. The returned handle is kept so ShutDown and
            // Dispose can end delivery.
            _unsubscriber = _channels.MOCImbalanceChannel.SubscribeOnProducerThreads(subscription);
        }

        public void UploadSymbolLists()
        {
        }

        [SecurityPermission(SecurityAction.LinkDemand)]
        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
        }

        /// <summary>
        /// Hooks the parent form's closing event so ShutDown runs when that form closes. If the
        /// control has no parent form when it is created, no hook is added and ShutDown is not
        /// reached this way. Any exception while hooking is swallowed.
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
            catch
            {
            }
        }

        private void ParentForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            ShutDown();
        }

        /// <summary>
        /// First stops new messages from being delivered. It then freezes the view, stops and
        /// disposes both timers, and removes the grid from SignalsManager, reversing the
        /// AddMOCImbalanceGrid call in the Load handler. Finally it disposes the three grids.
        /// </summary>
        private void ShutDown()
        {
            _unsubscriber.Dispose();
            XFreeze = true;
            timer1.Enabled = false;
            timer1.Dispose();
            timer2.Enabled = false;
            timer2.Dispose();
            SignalsManager.Instance.RemoveMOCImbalanceGrid(this);
            GC.Collect();
            fdgvBUY.Dispose();
            fdgvSELL.Dispose();
            fdgvDRIP.Dispose();
        }

        /// <summary>
        /// Applies one of two palettes to the painter. When _blackContextMenu is true it uses black
        /// with white text; otherwise it uses a light Vista-style palette with a gradient blend.
        /// The two blocks test opposite conditions, so exactly one runs, and the menu is then
        /// invalidated and refreshed to redraw with the new colors.
        /// </summary>
        private void BlackWhiteContextMenu()
        {
            if (_blackContextMenu)
            {
                _tsPainter.ButtonGradientBegin = Color.FromArgb(0, 0, 0);
                _tsPainter.ButtonGradientEnd = Color.FromArgb(138, 138, 138);
                _tsPainter.DropArrowColor = Color.Lime;
                _tsPainter.SeperatorInnerColor = Color.FromArgb(255, 207, 207, 207);
                _tsPainter.SeperatorOuterColor = Color.FromArgb(255, 47, 47, 47);
                _tsPainter.MenuStripBorderColor = Color.FromArgb(138, 138, 138);
                _tsPainter.ToolStripBorderColor = Color.FromArgb(138, 138, 138);
                _tsPainter.StatusStripBorderColor = Color.FromArgb(138, 138, 138);
                _tsPainter.MenuStyle = MenuType.Custom;
                _tsPainter.MenuBackGroundColor = Color.FromArgb(0, 0, 0);
                _tsPainter.MenuForeColor = Color.White;
                _tsPainter.MenuFocusedForeColor = Color.LightSkyBlue;
                _tsPainter.MenuImageMarginGradientBegin = Color.FromArgb(0, 42, 42, 42);
                _tsPainter.MenuItemForeColor = Color.White;
                _tsPainter.MenuItemFocusedForeColor = Color.LightSkyBlue;
            }

            if (!_blackContextMenu)
            {
                System.Drawing.Drawing2D.Blend blend = new System.Drawing.Drawing2D.Blend();
                // Positions and Factors must have the same length, here five pairs. For example,
                // at 80% along the gradient the blend is fully at the end color (factor 1), and it
                // falls back to 0.6 at the far edge.
                blend.Positions = new float[] { 0f, 0.4f, 0.5f, 0.8f, 1f };
                blend.Factors = new float[] { 0f, 0.2f, 0.5f, 1f, 0.6f };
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
                _tsPainter.ButtonBorderColor = Color.FromArgb(116, 116, 116);
                _tsPainter.ButtonGradientBegin = Color.FromArgb(116, 116, 116);
                _tsPainter.ButtonGradientEnd = Color.Silver;
                _tsPainter.ButtonForeColor = Color.White;
                _tsPainter.ButtonFocusedForeColor = Color.CornflowerBlue;
            }

            cmsSignalScanBody.Invalidate();
            cmsSignalScanBody.Refresh();
        }

        /// <summary>
        /// Outside an ASP.NET host, ApplicationPhysicalPath is null, and concatenating null with a
        /// string yields just "bin\", a path relative to the current directory. When no app.ini
        /// exists at the chosen path, the run directory is returned instead.
        /// </summary>
        public static string GetRealAppPath()
        {
            string sPath = System.Web.Hosting.HostingEnvironment.ApplicationPhysicalPath + @"bin\";
            if (!File.Exists(sPath + "app.ini"))
            {
                sPath = UserInfo.RunDirectory;
            }
            return sPath;
        }

        /// <summary>
        /// Runs on the fiber for each message and updates the two tables behind the grids. Binding
        /// and layout are suspended during the update, so the grids refresh once in the finally
        /// block rather than once per field change. Each grid's scroll position is captured first
        /// and reapplied afterwards. Any exception is written to the console, and the finally block
        /// still restores scrolling, binding and layout.
        /// </summary>
        internal void ProcessData(object sender, MOCImbalanceMsg imbalance)
        {
            try
            {
                buyBindingSource.SuspendBinding();
                sellBindingSource.SuspendBinding();
                dripBindingSource.SuspendBinding();

                fdgvBUY.EmbeddedDataGridView.SuspendLayout();
                fdgvSELL.EmbeddedDataGridView.SuspendLayout();
                fdgvDRIP.EmbeddedDataGridView.SuspendLayout();
                
                // FirstDisplayedScrollingRowIndex is -1 when a grid shows no rows. The finally
                // block only restores values above 0, since 0 is already the top.
                buyScrollPosition = fdgvBUY.EmbeddedDataGridView.FirstDisplayedScrollingRowIndex;
                sellScrollPosition = fdgvSELL.EmbeddedDataGridView.FirstDisplayedScrollingRowIndex;
                dripScrollPosition = fdgvDRIP.EmbeddedDataGridView.FirstDisplayedScrollingRowIndex;

                // The history table is keyed by message ID. A new ID adds a row, while a repeated
                // ID leaves the existing row untouched, so a duplicate message never overwrites
                // earlier data.
                var drip = mOCImbalanceDS.ImbalanceDT.FindByID(imbalance.Id);
                if (drip == null)
                {
                    drip = mOCImbalanceDS.ImbalanceDT.NewImbalanceDTRow();
                    drip.ID = imbalance.Id;
                    drip.Symbol = imbalance.Symbol;
                    drip.Time = imbalance.Time;
                    drip.Side = imbalance.Side;
                    drip.Net_Imbalance = imbalance.Imbalance;
                    drip.Paired = imbalance.Paired;

                    // Percent of ADV, computed only when both ADV and the imbalance are positive;
                    // otherwise it stays 0. The 1.0 factor forces floating-point division: an
                    // imbalance of 50,000 and an ADV of 2,000,000 give 50,000 / 2,000,000 × 100 =
                    // 2.5.
                    drip.___by_ADV = Double.Parse("0");
                    if (imbalance.ADV > 0 && imbalance.Imbalance > 0)
                    {
                        try
                        {
                            drip.___by_ADV = Math.Round(((imbalance.Imbalance / (1.0 * imbalance.ADV)) * 100.0), 2);
                        }
                        catch
                        {
                            //Nothing
                        }
                    }

                    // Dollar value of the imbalance: price times shares, rounded to cents, only
                    // when both are positive. For example, a price of 12.5 and an imbalance of
                    // 3,000 give 37,500. A zero or negative imbalance leaves it at 0.
                    drip.___Value = Double.Parse("0");
                    if (imbalance.Price > 0 && imbalance.Imbalance > 0)
                    {
                        try
                        {
                            drip.___Value = Math.Round(imbalance.Price * imbalance.Imbalance, 2);
                        }
                        catch
                        {
                            //Nothing
                        }
                    }


                    mOCImbalanceDS.ImbalanceDT.AddImbalanceDTRow(drip);

                }
                
                // The latest table keeps one row per symbol. A missing symbol is inserted, and an
                // existing one is overwritten only when the message is strictly newer; an equal or
                // older message leaves it unchanged. This table feeds both the buy and sell grids,
                // so a symbol moves between them when its Side changes.
                var latest = mOCImbalanceDS.LatestImbalanceDT.FindBySymbol(imbalance.Symbol);
                if (latest == null)
                {
                    latest = mOCImbalanceDS.LatestImbalanceDT.NewLatestImbalanceDTRow();
                    latest.Symbol = imbalance.Symbol;
                    latest.Time = imbalance.Time;
                    latest.Side = imbalance.Side;
                    latest.Net_Imbalance = imbalance.Imbalance;
                    latest.Paired = imbalance.Paired;
                    // Ratio is the imbalance over paired shares, rounded to four places: 30,000 /
                    // 120,000 = 0.25. With a positive imbalance but nothing paired, it is pinned
                    // to 100. A zero or negative imbalance gives 0.
                    if(imbalance.Paired > 0 && imbalance.Imbalance > 0)
                    {
                        latest.Ratio = (float)Math.Round(((imbalance.Imbalance * 1.0) / imbalance.Paired), 4);
                    }
                    else if (imbalance.Imbalance > 0)
                    {
                        latest.Ratio = (float) 100.0;
                    }
                    else
                    {
                        latest.Ratio = (float) 0.0;
                    }

                    latest.___by_ADV = Double.Parse("0");
                    if (imbalance.ADV > 0 && imbalance.Imbalance > 0)
                    {
                        try
                        {
                            latest.___by_ADV = Math.Round(((imbalance.Imbalance / (1.0 * imbalance.ADV)) * 100.0), 2);
                        }
                        catch
                        {
                            //Nothing
                        }
                    }

                    latest.___Value = Double.Parse("0");
                    if (imbalance.Price > 0 && imbalance.Imbalance > 0)
                    {
                        try
                        {
                            latest.___Value = Math.Round(imbalance.Price * imbalance.Imbalance, 2);
                        }
                        catch
                        {
                            //Nothing
                        }
                    }

                    mOCImbalanceDS.LatestImbalanceDT.AddLatestImbalanceDTRow(latest);
                }
                else if (latest.Time < imbalance.Time)
                {
                    
                    // Reached only when the message time is later than the stored one. The fields
                    // below follow the insert path's rules, with the same fallback values for
                    // Ratio, percent of ADV and dollar value, recomputed from this message.
                    latest.Time = imbalance.Time;
                    latest.Side = imbalance.Side;
                    latest.Net_Imbalance = imbalance.Imbalance;
                    latest.Paired = imbalance.Paired;

                    if (imbalance.Paired > 0 && imbalance.Imbalance > 0)
                    {
                        latest.Ratio = (float)Math.Round(((imbalance.Imbalance * 1.0) / imbalance.Paired), 4);
                    }
                    else if (imbalance.Imbalance > 0)
                    {
                        latest.Ratio = (float)100.0;
                    }
                    else
                    {
                        latest.Ratio = (float)0.0;
                    }

                    latest.___by_ADV = Double.Parse("0");
                    if (imbalance.ADV > 0 && imbalance.Imbalance > 0)
                    {
                        try
                        {
                            latest.___by_ADV = Math.Round(((imbalance.Imbalance / (1.0 * imbalance.ADV)) * 100.0), 2);
                        }
                        catch
                        {
                            //Nothing
                        }
                    }

                    latest.___Value = Double.Parse("0");
                    if (imbalance.Price > 0 && imbalance.Imbalance > 0)
                    {
                        try
                        {
                            latest.___Value = Math.Round(imbalance.Price * imbalance.Imbalance, 2);
                        }
                        catch
                        {
                            //Nothing
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are only written to the console; the finally block below still runs for
                // them.
                Console.WriteLine("Exception Drip: " + ex.Message);
            }
            finally
            {
                // Scroll positions are put back before binding resumes.
                if (buyScrollPosition > 0)
                {
                    fdgvBUY.EmbeddedDataGridView.FirstDisplayedScrollingRowIndex = buyScrollPosition;
                }

                if (sellScrollPosition > 0)
                {
                    fdgvSELL.EmbeddedDataGridView.FirstDisplayedScrollingRowIndex = sellScrollPosition;
                } 
                
                if (dripScrollPosition > 0)
                {
                    fdgvDRIP.EmbeddedDataGridView.FirstDisplayedScrollingRowIndex = dripScrollPosition;
                }

                buyBindingSource.ResumeBinding();
                sellBindingSource.ResumeBinding();
                dripBindingSource.ResumeBinding();

                fdgvBUY.EmbeddedDataGridView.ResumeLayout();
                fdgvSELL.EmbeddedDataGridView.ResumeLayout();
                fdgvDRIP.EmbeddedDataGridView.ResumeLayout();
            }
        }

        private void ResetDataGridView(bool bSetNew)
        {
        }

        /// <summary>
        /// Freezes the view and stops timer1; the channel subscription stays active.
        /// </summary>
        public void XCloseConnection()
        {
            XFreeze = true;
            this.timer1.Enabled = false;
        }

        public void Start()
        {
        }

        private void lvSignal_DataBindingComplete(Object sender,
        DataGridViewBindingCompleteEventArgs e)
        {

        }

        private void lvSignal_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
        }

        private void timer2_Tick(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Shows the form modally, blocking until it closes.
        /// </summary>
        private void ShowForm(Form pForm)
        {
            pForm.ShowDialog();
        }

        /// <summary>
        /// Writes the full name of each assembly loaded in the current application domain to the
        /// console.
        /// </summary>
        private void ShowBraraVo()
        {
            var appDomain = AppDomain.CurrentDomain;
            var assemblies = appDomain.GetAssemblies();
            foreach (var ass in assemblies)
            {
                Console.WriteLine("Loaded: {0}", ass.FullName);
            }
        }

        private void SignalScanX_FormClosing(object sender, FormClosingEventArgs e)
        {
        }

        
        /// <summary>
        /// Forces a full collection and waits for finalizers. On NT-based Windows it then asks the
        /// OS to trim the process working set; passing -1 for both sizes requests that as many
        /// pages as possible be removed.
        /// </summary>
        public void FlushMemory()
        {
            // Perform memory flush here
            System.GC.Collect();
            System.GC.WaitForPendingFinalizers();
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                SetProcessWorkingSetSize(System.Diagnostics.Process.GetCurrentProcess().Handle, -1, -1);
            }
        }

        /// <summary>
        /// Decrements the COM reference count of obj. A failure is reported in a message box, and a
        /// collection is forced either way. Assigning null only clears the local parameter, not the
        /// caller's variable.
        /// </summary>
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

        protected void Export2PDF()
        {
        }

        /// <summary>
        /// Stores the native window handle used by SendEvent2Cpp, so call this before that handler
        /// fires.
        /// </summary>
        public void setAdapterDllPtr(IntPtr i_AdapterDllPtr)
        {
            m_AdapterDllPtr = i_AdapterDllPtr;
        }


        /// <summary>
        /// Replaces the control's context menu with a new strip whose items are rebuilt each time
        /// it opens.
        /// </summary>
        private void BuildContextMenuStrip()
        {
            xContextMenuStrip = new ContextMenuStrip();
            xContextMenuStrip.Opening += cms_Opening;

            this.ContextMenuStrip = xContextMenuStrip;
        }

        void cms_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Clearing first keeps the three items from piling up across repeated openings.
            xContextMenuStrip.Items.Clear();

            xContextMenuStrip.Items.Add("1");
            xContextMenuStrip.Items.Add("2");
            xContextMenuStrip.Items.Add("3");

            e.Cancel = false;
        }

        /// <summary>
        /// Temporarily stops timer1, then restores its previous enabled state. It writes _freeze
        /// directly rather than through XFreeze, so Pause is not changed.
        /// </summary>
        public void ClearGridView()
        {
            _freeze = true;
            bool bTimerEnabled = timer1.Enabled;
            timer1.Enabled = false;

            _freeze = false;
            timer1.Enabled = bTimerEnabled;
        }

        /// <summary>
        /// Shared right-click handler for the three embedded grids. Clicks outside a column header
        /// record the clicked grid in activeGrid_, so the Filter menu item later opens that grid's
        /// dialog, and then show the menu at the pointer.
        /// </summary>
        private void dgv_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                var hit1 = ((DataGridView)sender).HitTest(e.X, e.Y);
                if (hit1.Type != DataGridViewHitTestType.ColumnHeader)
                {
                    DataGridView dgv = (DataGridView)sender;

                    if(fdgvBUY.EmbeddedDataGridView == dgv)
                    {
                        activeGrid_ = fdgvBUY;
                    }
                    else if(fdgvSELL.EmbeddedDataGridView == dgv)
                    {
                        activeGrid_ = fdgvSELL;
                    }

                    if(fdgvDRIP.EmbeddedDataGridView == dgv)
                    {
                        activeGrid_ = fdgvDRIP;
                    }

                    cmsSignalScanBody.Show((DataGridView)sender, new Point(e.X, e.Y));
                }
            }
        }

        /// <summary>
        /// Raises OnDGVDoubleClick for a data row only when there is a subscriber. The payload
        /// joins each non-null cell value with a trailing "|": cells ABC, BUY and 1000 give
        /// "ABC|BUY|1000|". A missing Symbol column or a null value leaves the symbol empty. The
        /// screen is frozen while subscribers run and unfrozen afterwards.
        /// </summary>
        private void lvSignal_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.RowIndex > -1 && this.OnDGVDoubleClick != null && ((GarteNorDataGridView)sender).Rows.Count > 0)
            {
                XFreeze = true;
                StringBuilder sb = new StringBuilder();
                string sb_Symbol = "";
                try
                {
                    sb_Symbol = ((GarteNorDataGridView)sender).Rows[e.RowIndex].Cells["Symbol"].Value.ToString();
                }
                catch
                {
                    //skip
                }
                for (int i = 0; i < ((GarteNorDataGridView)sender).Rows[e.RowIndex].Cells.Count; i ++)
                {
                    if (((GarteNorDataGridView)sender).Rows[e.RowIndex].Cells[i].Value != null)
                    {
                        sb.Append(((GarteNorDataGridView)sender).Rows[e.RowIndex].Cells[i].Value.ToString() + "|");
                    }
                }

                DGVEventArgs dgvEventArgs = new DGVEventArgs(sb.ToString(), sb_Symbol);
                this.OnDGVDoubleClick(this, dgvEventArgs);
                XFreeze = false;
            }
        }

        /// <summary>
        /// Performs the same collection and working-set trim as FlushMemory, but is private.
        /// </summary>
        private void XFlushMemory()
        {
            // Perform memory flush here
            System.GC.Collect();
            System.GC.WaitForPendingFinalizers();
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                SetProcessWorkingSetSize(System.Diagnostics.Process.GetCurrentProcess().Handle, -1, -1);
            }
        }

        /// <summary>
        /// Sends the DOT_NET_BUTTON_PRESSED message, with both parameters zero, to the handle
        /// stored by setAdapterDllPtr. SendMessage waits until the receiving window has handled it.
        /// </summary>
        private void SendEvent2Cpp(object sender, EventArgs e)
        {
            SendMessage(m_AdapterDllPtr.ToInt32(), DOT_NET_BUTTON_PRESSED, IntPtr.Zero, IntPtr.Zero);
        }

        /// <summary>
        /// Called during COM registration with the class's key path, for example
        /// HKEY_CLASSES_ROOT\CLSID\{guid}. If that key or its InprocServer32 subkey is missing,
        /// OpenSubKey returns null and the following call throws.
        /// </summary>
        [ComRegisterFunction]
        public static void RegisterClass(string i_Key)
        {
            // Strip off HKEY_CLASSES_ROOT\ from the passed key as I don't need it
            StringBuilder sb = new StringBuilder(i_Key);
            sb.Replace(@"HKEY_CLASSES_ROOT\", "");

            // Open the CLSID\{guid} key for write access
            RegistryKey k = Registry.ClassesRoot.OpenSubKey(sb.ToString(), true);

            // And create the 'Control' key - this allows it to show up in
            // the ActiveX control container 
            RegistryKey ctrl = k.CreateSubKey("Control");
            ctrl.Close();

            // Next create the CodeBase entry - needed if not string named and GACced.
            RegistryKey inprocServer32 = k.OpenSubKey("InprocServer32", true);
            inprocServer32.SetValue("CodeBase", Assembly.GetExecutingAssembly().CodeBase);
            inprocServer32.Close();

            // Finally close the main key
            k.Close();
        }

        /// <summary>
        /// Reverses RegisterClass during unregistration. Like RegisterClass, it throws if the class
        /// key or InprocServer32 is missing.
        /// </summary>
        [ComUnregisterFunction]
        public static void UnregisterClass(string i_Key)
        {
            // Again, strip off HKEY_CLASSES_ROOT\ from the passed key as I don't need it
            StringBuilder sb = new StringBuilder(i_Key);
            sb.Replace(@"HKEY_CLASSES_ROOT\", "");

            // Open HKCR\CLSID\{guid} for write access
            RegistryKey k = Registry.ClassesRoot.OpenSubKey(sb.ToString(), true);

            // Delete the 'Control' key, but don't throw an exception if it does not exist
            k.DeleteSubKey("Control", false);

            // Next open up InprocServer32
            RegistryKey inprocServer32 = k.OpenSubKey("InprocServer32", true);

            // And delete the CodeBase key, again not throwing if missing 
            inprocServer32.DeleteSubKey("CodeBase", false);

            // Finally close the main key
            k.Close();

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

        

        private void lvSignal_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            //no op
            switch (e.Button)
            {
                case MouseButtons.Left:
                    break;
                case MouseButtons.Right:
                    break;
            }
        }

        private void ZSignalActiveX_EnabledChanged(object sender, EventArgs e)
        {
            //no op
        }

        /// <summary>
        /// InitializeDataGridView runs first, so column changes and base Side filters are in place
        /// before a filter dialog is created for each grid. Registering with SignalsManager comes
        /// last, matching the RemoveMOCImbalanceGrid call in ShutDown.
        /// </summary>
        private void ZMOCImbalanceGrid_Load(object sender, EventArgs e)
        {
            InitializeDataGridView();

            buyFilterSettings_ = new MOCFilterSettings(fdgvBUY, MOCFilterSettings.FilterType.BUY);
            sellFilterSettings_ = new MOCFilterSettings(fdgvSELL, MOCFilterSettings.FilterType.SELL);
            dripFilterSettings_ = new MOCFilterSettings(fdgvDRIP, MOCFilterSettings.FilterType.DRIP);

            if (_applyXMLSettingsOnStartUp)
            {
                ZApplyXMLSettings();
            }
            init();
            UpdateContextMenu();
            SignalsManager.Instance.AddMOCImbalanceGrid(this);
        }
        private void AddMadPicksColumns()
        {
        }
        /// <summary>
        /// Wires the context menu's click handlers and is called from the Load handler. Because
        /// handlers are added with +=, calling it more than once would run each action that many
        /// times.
        /// </summary>
        private void init()
        {
            tsmSUPContactUs.Click += (sender, e) =>
                                         {
                                             System.Diagnostics.Process.Start("http://www.scanner-vendor.example/contact-us.cfm");
                                         };

            tsmSUPLiveChat.Click += (sender, e) =>
            {
                System.Diagnostics.Process.Start("http://server.iad.liveperson.net/hc/YOUR_SITE_ID/?cmd=file&file=visitorWantsToChat&site=YOUR_SITE_ID&byhref=1&imageUrl=http://server.iad.liveperson.net/hcp/Gallery/ChatButton-Gallery/English/Small/1c");
            };

            tsmSUPVideo.Click += (sender, e) =>
            {

                // The video link opens only for free users; for other users the click does
                // nothing.
                if (SignalsManager.Instance.FreeUser)
                {
                    System.Diagnostics.Process.Start("http://www.scanner-vendor.example/download/videos/Free%20Real%20Time%20Stock%20Scanner%20Intro%20Video/Free%20Real%20Time%20Stock%20Scanner%20Intro%20Video.html");
                }
            };

            // Hides the menu first, then flips XFreeze, which also flips Pause.
            tsmFreezeScreen.Click += (sender, e) =>
                {
                    var menu = sender as ToolStripMenuItem;
                    if (menu != null)
                    {
                        menu.HideDropDown();
                    }

                    XFreeze = !XFreeze;
                };

            // Opens the filter dialog of the grid last right-clicked. With no such grid nothing
            // happens, and any exception from the dialog is swallowed.
            tsmFilter.Click += (sender, e) =>
            {
                try
                {
                    if (activeGrid_ != null)
                    {
                        if(activeGrid_ == fdgvBUY)
                        {
                            buyFilterSettings_.ShowDialog();
                        }
                        else if(activeGrid_ == fdgvSELL)
                        {
                            sellFilterSettings_.ShowDialog();
                        }
                        else if(activeGrid_ == fdgvDRIP)
                        {
                            dripFilterSettings_.ShowDialog();
                        }
                    }
                }
                catch
                {

                }
            };
        }

        public Crownwood.Magic.Controls.TabControl TabControl { get; set; }

        private void ZApplyXMLSettings()
        {
        }

        private void UpdateContextMenu()
        {
        }

        /// <summary>
        /// Styles all three grids, adjusts the history grid's columns, sets base Side filters and
        /// newest-first sorting, and attaches the mouse, binding and filter handlers.
        /// SetDataGridStyle must run before the per-grid ForeColor lines below. It replaces
        /// RowsDefaultCellStyle with a white-text style, which those lines then override for the
        /// buy and sell grids.
        /// </summary>
        private void InitializeDataGridView()
        {
            SetDataGridStyle(fdgvBUY.EmbeddedDataGridView);
            SetDataGridStyle(fdgvSELL.EmbeddedDataGridView);
            SetDataGridStyle(fdgvDRIP.EmbeddedDataGridView);

            try
            {
                // Hides the ID column and swaps the generated Symbol column for an auto-filter
                // column bound to the same field at position 0. Setting each Time column's
                // DisplayIndex to 0 then shows Time first and Symbol second. If any named column
                // is missing, the exception skips the rest of this block.
                fdgvDRIP.EmbeddedDataGridView.Columns["ID"].Visible = false;
                fdgvDRIP.EmbeddedDataGridView.Columns.Remove("Symbol");

                var symbolColumnHeaderText = new DataGridViewAutoFilter.DataGridViewAutoFilterTextBoxColumn { HeaderText = "Symbol" };
                symbolColumnHeaderText.DataPropertyName = "Symbol";
                
                fdgvDRIP.EmbeddedDataGridView.Columns.Insert(0, symbolColumnHeaderText); 
                fdgvBUY.EmbeddedDataGridView.Columns["Time"].DisplayIndex = 0;
                fdgvSELL.EmbeddedDataGridView.Columns["Time"].DisplayIndex = 0;
                fdgvDRIP.EmbeddedDataGridView.Columns["Time"].DisplayIndex = 0; 

            }
            catch
            {
             
            }

            fdgvBUY.EmbeddedDataGridView.RowsDefaultCellStyle.ForeColor = Color.Lime;
            fdgvBUY.EmbeddedDataGridView.AlternatingRowsDefaultCellStyle.ForeColor = Color.Lime;

            fdgvSELL.EmbeddedDataGridView.RowsDefaultCellStyle.ForeColor = Color.Red;
            fdgvSELL.EmbeddedDataGridView.AlternatingRowsDefaultCellStyle.ForeColor = Color.Red;

            // Both grids share LatestImbalanceDT, so these filters split it: SELL rows go to the
            // sell grid, and rows whose Side differs from SELL go to the buy grid. Newest time
            // sorts first.
            buyBindingSource.Filter = "Side <> 'SELL'";
            buyBindingSource.Sort = "Time DESC";

            sellBindingSource.Filter = "Side = 'SELL'";
            sellBindingSource.Sort = "Time DESC";

            dripBindingSource.Sort = "Time DESC";

            fdgvBUY.EmbeddedDataGridView.MouseUp += dgv_MouseUp;
            fdgvSELL.EmbeddedDataGridView.MouseUp += dgv_MouseUp;
            fdgvDRIP.EmbeddedDataGridView.MouseUp += dgv_MouseUp;

            fdgvBUY.EmbeddedDataGridView.DataBindingComplete += dgvBuy_DataBindingComplete;
            fdgvSELL.EmbeddedDataGridView.DataBindingComplete += dgvSell_DataBindingComplete;
            fdgvDRIP.EmbeddedDataGridView.DataBindingComplete += dgvDrip_DataBindingComplete;

            // Only the buy and sell grids get these handlers, since only they need the Side
            // condition put back after filtering.
            fdgvBUY.AfterFiltersChanged += fdgvBUY_AfterFiltersChanged;
            fdgvSELL.AfterFiltersChanged += fdgvSELL_AfterFiltersChanged;

            ResizeColumns(fdgvBUY.EmbeddedDataGridView);
            ResizeColumns(fdgvSELL.EmbeddedDataGridView);
            ResizeColumns(fdgvDRIP.EmbeddedDataGridView);
        }

        /// <summary>
        /// Sets fixed widths by column name, with 80 as the default. The count and value columns
        /// get thousands separators through the "0,0" format, so 1234567 shows as 1,234,567 and a $
        /// Value of 12340.25 shows as 12,340.
        /// </summary>
        private void ResizeColumns(DataGridView dgv)
        {
            foreach(DataGridViewColumn dgvc in dgv.Columns)
            {
                switch (dgvc.Name)
                {
                    case "Side":
                        dgvc.Width = 50;
                        break;
                    case "Net Imbalance":
                        dgvc.Width = 120;
                        dgvc.DefaultCellStyle.Format = "0,0";
                        break;
                    case "Paired":
                    case "$ Value":
                        dgvc.Width = 80;
                        dgvc.DefaultCellStyle.Format = "0,0";
                        break;
                    default:
                        dgvc.Width = 80;
                        break;

                }
            }
        }

        /// <summary>
        /// Runs after the user changes the sell grid's filters and adds the Side condition back, so
        /// the grid keeps showing only SELL rows. For example, "Symbol = 'ABC'" becomes "Symbol =
        /// 'ABC' AND SIDE = 'SELL'". An empty filter is reset to the base condition.
        /// </summary>
        private void fdgvSELL_AfterFiltersChanged(object sender, EventArgs e)
        {
            if (!String.IsNullOrEmpty(sellBindingSource.Filter))
            {
                sellBindingSource.Filter += " AND SIDE = 'SELL'";
            }
            else
            {
                sellBindingSource.Filter = "Side = 'SELL'";
            }
        }

        /// <summary>
        /// Does the same for the buy grid, appending the not-SELL condition to any non-empty filter
        /// and restoring the base condition when the filter is empty.
        /// </summary>
        private void fdgvBUY_AfterFiltersChanged(object sender,EventArgs e)
        {
            if (!String.IsNullOrEmpty(buyBindingSource.Filter))
            {
                buyBindingSource.Filter += " AND SIDE <> 'SELL'";
            }
            else
            {
                buyBindingSource.Filter = "Side <> 'SELL'";
            }
        }

        /// <summary>
        /// Makes a grid read-only with single full-row selection. Rows use bold 11-point Trebuchet
        /// MS on black, alternate rows are dark gray, and the selection is white with black text.
        /// Rows auto-size to their contents, while columns keep fixed widths.
        /// </summary>
        private void SetDataGridStyle(DataGridView dgv)
        {
            DataGridViewCellStyle newStyle = new DataGridViewCellStyle();
            Font font = new Font("Trebuchet MS", 11, FontStyle.Bold);
            newStyle.Font = font;
            dgv.RowsDefaultCellStyle = newStyle;
            dgv.Dock = DockStyle.Fill;
            dgv.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.None;
            dgv.BackgroundColor = Color.Black;
            dgv.BorderStyle = BorderStyle.None;
            dgv.RowHeadersVisible = false;
            dgv.AllowUserToAddRows = false;
            dgv.AllowUserToDeleteRows = false;
            dgv.AllowUserToOrderColumns = true;
            dgv.ReadOnly = true;
            dgv.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dgv.MultiSelect = false;
            dgv.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
            dgv.AllowUserToResizeColumns = true;
            dgv.AllowUserToResizeRows = false;
            dgv.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            dgv.DefaultCellStyle.SelectionBackColor = Color.White;
            dgv.DefaultCellStyle.SelectionForeColor = Color.Black;
            dgv.RowHeadersDefaultCellStyle.SelectionBackColor = System.Drawing.Color.Empty;

            // These set properties on the RowsDefaultCellStyle assigned above, so the font from
            // newStyle stays alongside these colors.
            dgv.RowsDefaultCellStyle.BackColor = Color.Black;
            dgv.RowsDefaultCellStyle.ForeColor = Color.White;
            dgv.AlternatingRowsDefaultCellStyle.BackColor = System.Drawing.Color.FromArgb(30, 30, 30);
            dgv.AlternatingRowsDefaultCellStyle.ForeColor = Color.White;
            dgv.RowHeadersDefaultCellStyle.BackColor = Color.Black;
        }

        private void lvSignal_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
        }

        /// <summary>
        /// When an auto-filter is active, shows the history grid's filter status text and its Show
        /// All link. When the status text is empty, both are hidden.
        /// </summary>
        private void dgvDrip_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            string filterStatus = DataGridViewAutoFilter.DataGridViewAutoFilterColumnHeaderCell.GetFilterStatus(fdgvDRIP.EmbeddedDataGridView);
            if (String.IsNullOrEmpty(filterStatus))
            {
                dripLabel.Visible = false;
                dripShowAllLabel.Visible = false;
                return;
            }
            else
            {
                dripShowAllLabel.Visible = true;
            }
            
            this.dripLabel.Text = filterStatus;
            this.dripLabel.Visible = true;
        }

        /// <summary>
        /// Hides the status row when no auto-filter is active. Otherwise Show All appears only if
        /// the binding filter differs from the base SELL condition. The label shows the filter
        /// status followed by the total dollar value of all SELL rows in LatestImbalanceDT, in the
        /// current culture's currency format; 37500 shows as $37,500.00 under US English. The total
        /// ignores the grid's filter.
        /// </summary>
        private void dgvSell_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            string filterStatus = DataGridViewAutoFilter.DataGridViewAutoFilterColumnHeaderCell.GetFilterStatus(fdgvSELL.EmbeddedDataGridView);

            if (String.IsNullOrEmpty(filterStatus))
            {
                sellLabel.Visible = false;
                sellShowAllLabel.Visible = false;
                return;
            }
            else
            {
                if (this.sellBindingSource.Filter != "Side = 'SELL'")
                {
                    sellShowAllLabel.Visible = true;
                }
            }
            
            var sumValues = mOCImbalanceDS.LatestImbalanceDT.Where(x => x.Side == "SELL").Sum(x => x.___Value);

            this.sellLabel.Text = String.Format("{0}     {1:C}", filterStatus, sumValues);
            this.sellLabel.Visible = true;
        }

        /// <summary>
        /// Mirrors the sell handler for the buy grid. Its total sums the dollar value of every
        /// LatestImbalanceDT row whose Side is not SELL, whatever the grid's filter shows.
        /// </summary>
        private void dgvBuy_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            string filterStatus = DataGridViewAutoFilter.DataGridViewAutoFilterColumnHeaderCell.GetFilterStatus(fdgvBUY.EmbeddedDataGridView);
            if (String.IsNullOrEmpty(filterStatus))
            {
                buyLabel.Visible = false;
                buyShowAllLabel.Visible = false;
                return;
            }
            else
            {
                if (this.buyBindingSource.Filter != "Side <> 'SELL'")
                {
                    buyShowAllLabel.Visible = true;
                }
            }

            var sumValues = mOCImbalanceDS.LatestImbalanceDT.Where(x => x.Side != "SELL").Sum(x => x.___Value);

            this.buyLabel.Text = String.Format("{0}     {1:C}", filterStatus, sumValues);
            this.buyLabel.Visible = true;
        }

        /// <summary>
        /// Removes the auto-filter from the history grid; there is no Side condition to restore
        /// there.
        /// </summary>
        private void dripShowAllLabel_Click(object sender, EventArgs e)
        {
            DataGridViewAutoFilter.DataGridViewAutoFilterTextBoxColumn.RemoveFilter(fdgvDRIP.EmbeddedDataGridView);
        }

        /// <summary>
        /// Clears the column auto-filter, then puts back the base SELL condition so the grid still
        /// shows only sell rows.
        /// </summary>
        private void sellShowAllLabel_Click(object sender, EventArgs e)
        {
            DataGridViewAutoFilter.DataGridViewAutoFilterTextBoxColumn.RemoveFilter(fdgvSELL.EmbeddedDataGridView);
            sellBindingSource.Filter = "Side = 'SELL'";
        }

        /// <summary>
        /// Clears the column auto-filter, then puts back the base not-SELL condition so the buy
        /// grid keeps excluding sell rows.
        /// </summary>
        private void buyShowAllLabel_Click(object sender, EventArgs e)
        {
            DataGridViewAutoFilter.DataGridViewAutoFilterTextBoxColumn.RemoveFilter(fdgvBUY.EmbeddedDataGridView);
            buyBindingSource.Filter = "Side <> 'SELL'";
        }

    }
}
