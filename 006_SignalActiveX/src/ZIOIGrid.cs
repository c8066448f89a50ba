/*
 * Hosts two side-by-side read-only grids that show one row per symbol as entries arrive, in one of
 * two layouts: an imbalance layout where non-negative values go to the left grid in lime and
 * negative ones to the right grid in red, or an open-indicator layout where the left grid takes
 * the full width and the right one collapses. On Load the control styles the grids, builds their
 * columns, wires the menu handlers, registers itself with SignalsManager and subscribes
 * ProcessData to SendData. Closing the parent form runs ShutDown, which unregisters the control
 * and disposes the grids. ProcessData finds or inserts the row for an entry's symbol and rewrites
 * its cells, but drops every entry while Pause is set; XFreeze and the freeze, print and
 * double-click paths set Pause. Column header clicks advance one sort state that drives the grid's
 * Sort and SortCompare, and static COM register and unregister functions add the registry entries
 * an ActiveX container looks for.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Diagnostics;
using SignalActiveX.Data;
using Zenronex.Data;
using ZenronexDLL;
using Microsoft.Win32;
using System.Reflection;
using System.IO;
using System.Runtime.InteropServices;
using System.Collections;
using System.Runtime.Remoting.Channels.Ipc;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting;
using System.Threading;
using System.Web;
using System.ComponentModel;
using Crownwood.Magic.Controls;
using System.Drawing.Drawing2D;

namespace SignalActiveX
{
    public partial class ZIOIGrid : UserControl, ISignalInterface
    {
        #region Declare variables
        /// <summary>
        /// WM_USER, the first message number free for private use; SendEvent2Cpp sends it to the
        /// handle stored by setAdapterDllPtr.
        /// </summary>
        private static uint DOT_NET_BUTTON_PRESSED = 0x0400;
        public static int groupId = 0;
        public static int maxShowSignal = 5000;
        private static System.Guid _clientID = System.Guid.Empty;
        private static string sImage = string.Empty;
        /// <summary>
        /// Static, so all instances share one list; ClearGridView locks on its SyncRoot.
        /// </summary>
        private static ArrayList signalEntityList = new ArrayList();
        private static DataGridViewCellStyle dgvCSDefault = new DataGridViewCellStyle();
        private static string sCRLF = String.Concat(Convert.ToString('\r'), Convert.ToString('\n'));
        /// <summary>
        /// These static fields are shared by all instances, so a value set through one control's
        /// property, such as XBlackContextMenu or XTimerInterval, is what every other instance's
        /// getter then returns.
        /// </summary>
        private static bool _asynThread = true;
        private static string _curUID = string.Empty;
        private static bool _blackContextMenu = true;
        private static int _timerInterval = 1000;
        public static System.Threading.ManualResetEvent g_TerminatingExecutableEvent = new System.Threading.ManualResetEvent(false);

        /// <summary>
        /// Read by ProcessData before it touches any row; while true, incoming entries are
        /// discarded rather than queued, though iRowID still counts them. XFreeze is the usual way
        /// to set it.
        /// </summary>
        public bool Pause;
        /// <summary>
        /// Window handle that SendEvent2Cpp sends its message to; it stays zero until
        /// setAdapterDllPtr is called.
        /// </summary>
        private IntPtr m_AdapterDllPtr;
        private int _formID;
        /// <summary>
        /// Tables behind the grids once CreateImbalanceTable or CreateOpenIndicatorTable has run;
        /// m_dataTable2 and m_binder2 belong only to the imbalance layout.
        /// </summary>
        private DataTable m_dataTable;
        private DataTable m_dataTable2;
        private BindingSource m_binder;
        private BindingSource m_binder2;
        public static System.Threading.ManualResetEvent m_EventStop;
        public static System.Threading.ManualResetEvent m_EventStopped;
        /// <summary>
        /// Static, yet the constructor assigns new events to these two, so every instance ends up
        /// referring to the events made by the most recently constructed control.
        /// </summary>
        public static System.Threading.ManualResetEvent m_EventStopThread;
        public static System.Threading.ManualResetEvent m_EventThreadStopped;
        public DelegateAddString m_DelegateAddString;
        public DelegateThreadFinished m_DelegateThreadFinished;
        private tsPainter _tsPainter;
        private bool _wcfService;
        private bool _freeze;
        private bool _blackHeader;
        /// <summary>
        /// Column selector tied to lvImbalance1; XImbalance keeps its FormType in step with the
        /// current layout.
        /// </summary>
        private DataGridViewColumnSelector cs;
        private ContextMenuStrip xContextMenuStrip;
        #endregion Declare variables

        #region Create Events
        /// <summary>
        /// Raised by the double-click handler with the row's pipe-joined cell values and its
        /// symbol.
        /// </summary>
        public event ZSignalActiveX.OnDGVDoubleClickHandler OnDGVDoubleClick;
        public event OnChangeImbalanceHandler OnChangeImbalance;
       
        /// <summary>
        /// Raised with one entity per update; Load subscribes ProcessData, which moves itself onto
        /// the UI thread, so this may be raised from any thread.
        /// </summary>
        internal event AsynIOIEntityTaskHandler SendData;
        #endregion Create Events

        #region Delegate
        /// <summary>
        /// Receives the title of the new layout, "Imbalance" or "Open Indicators".
        /// </summary>
        public delegate void OnChangeImbalanceHandler(string newTitle);
        internal delegate void AsynIOIEntityTaskHandler(object sender, SignalActiveX.Data.IOIEntity ioiE);
        #endregion Delegate

        #region Public Properties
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

        /// <summary>
        /// Read once during Load; ZApplyXMLSettings then sets the flag back to false, so the step
        /// runs at most once per instance unless the property is set again.
        /// </summary>
        [System.ComponentModel.Category("Configuration")]
        [System.ComponentModel.Description("Applies XML Settings On StartUp")]
        [System.ComponentModel.DefaultValue(false)]
        [System.ComponentModel.Browsable(true)]
        public bool XApplyXMLSettingsOnStartUp
        {
            get { return _applyXMLSettingsOnStartUp; }
            set { _applyXMLSettingsOnStartUp = value; }
        }

        [System.ComponentModel.Category("Configuration")]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DefaultValue(false)]
        [System.ComponentModel.Description("Use WCF Service")]
        public bool XWCFService
        {
            get { return _wcfService; }
            set { _wcfService = value; }
        }

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DefaultValue("")]
        [System.ComponentModel.Description("User ID From Server")]
        [System.ComponentModel.Category("Configuration")]

        public string XCurUID
        {
            get { return _curUID; }
        }

        /// <summary>
        /// Freezing is Pause under another name: the setter copies the new value into Pause, so
        /// setting it true makes ProcessData discard arrivals until it is set false again.
        /// </summary>
        [System.ComponentModel.Description("Freeze Screen")]
        [System.ComponentModel.DefaultValue(false)]
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.Category("Configuration")]
        public bool XFreeze
        {
            get { return _freeze; }
            set
            {
                _freeze = value;
                if (_freeze)
                    Pause = true;
                if (!_freeze)
                    Pause = false;
            }
        }

        [System.ComponentModel.DefaultValue(false)]
        [System.ComponentModel.Category("Configuration")]
        [System.ComponentModel.Description("Show / Hide Black Header")]
        [System.ComponentModel.Browsable(false)]
        public bool XBlackHeader
        {
            get { return _blackHeader; }
            set
            {
                // Both grids are invalidated so they repaint after the flag changes.
                _blackHeader = value;
                lvImbalance1.Invalidate();
                lvImbalance2.Invalidate();
            }
        }

        [System.ComponentModel.DefaultValue(true)]
        [System.ComponentModel.Description("Whether it's Imbalance or Open Indicator")]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Configuration")]
        public bool XImbalance
        {
            get { return _imbalance; }
            set
            {
                // Setting the value the control already has returns at once, so columns are
                // rebuilt and OnChangeImbalance fires only on a real change.
                bool val = value;
                if (val && _imbalance) return;
                if (!val && !_imbalance) return;

                if (val && !_imbalance)
                {
                    // Switching to imbalance clears both grids' columns before adding new ones, so
                    // the column names ProcessData looks up stay unique, then notifies with the
                    // title "Imbalance".
                    lvImbalance1.Columns.Clear();
                    lvImbalance2.Columns.Clear();
                    cs.FormType = SignalsManager.FormType.Imbalance;
                    _imbalance = val;
                    AddImbalanceColumns(lvImbalance1);
                    AddImbalanceColumns(lvImbalance2);
                    OnChangeImbalance?.Invoke("Imbalance");
                }
                else if (!val && _imbalance)
                {
                    // Switching to open indicators rebuilds only lvImbalance1;
                    // AddOpenIndicatorColumns sets the right layout column to width 0, which hides
                    // lvImbalance2 without clearing it.
                    lvImbalance1.Columns.Clear();
                    _imbalance = val;
                    cs.FormType = SignalsManager.FormType.IOI;
                    AddOpenIndicatorColumns();
                    OnChangeImbalance?.Invoke("Open Indicators");
                }
            }
        }

        [System.ComponentModel.DefaultValue(true)]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Configuration")]
        [System.ComponentModel.Description("Black Context Menu")]
        public bool XBlackContextMenu
        {
            get { return _blackContextMenu; }
            // The flag is stored in a static field, but only this instance's painter is restyled.
            set { _blackContextMenu = value; BlackWhiteContextMenu(); }
        }

        [System.ComponentModel.Description("Timer interval in millisecons")]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DefaultValue(300)]
        [System.ComponentModel.Category("Configuration")]
        public int XTimerInterval
        {
            get { return (_timerInterval); }
            // The new interval is pushed into timer1 at once, not only stored.
            set { _timerInterval = value; timer1.Interval = _timerInterval; }
        }

        [System.ComponentModel.Description("Show / Hide Freeze Menu")]
        [System.ComponentModel.DefaultValue(true)]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Configuration")]
        public bool XMenuFreezeScreen
        {
            get { return _xmenuFreezeScreen; }
            // Each of the menu setters reapplies item visibility at once through
            // UpdateContextMenu.
            set { _xmenuFreezeScreen = value; UpdateContextMenu(); }
        }

        [System.ComponentModel.DefaultValue(true)]
        [System.ComponentModel.Category("Configuration")]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Description("Show / Hide FontColor Menu")]
        public bool XMenuFontColor
        {
            get { return _xmenuFontColor; }
            set { _xmenuFontColor = value; UpdateContextMenu(); }
        }

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Configuration")]
        [System.ComponentModel.Description("Show / Hide Black header Menu")]
        [System.ComponentModel.DefaultValue(true)]
        public bool XMenuBlackHeader
        {
            get { return _xmenuBlackHeader; }
            set { _xmenuBlackHeader = value; UpdateContextMenu(); }
        }

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Configuration")]
        [System.ComponentModel.DefaultValue(true)]
        [System.ComponentModel.Description("Show / Hide PrintData Menu")]
        public bool XMenuPrintData
        {
            get { return _xmenuPrintData; }
            set { _xmenuPrintData = value; UpdateContextMenu(); }
        }
        #endregion Public Properties

        #region Declare variables for Public Properties
        private string myParam = "Empty";
        private Font DefaultStateFont = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
        private Color DefaultColor = Color.Black;
        private Color ActiveItemStateColor = Color.Black;
        Color cForeColor_Up = Color.Lime;
        Color cForeColor_Down = Color.Red;

        /// <summary>
        /// Backing fields for the designer-visible properties; _imbalance starts true, so a new
        /// control starts in the imbalance layout.
        /// </summary>
        private bool _applyXMLSettingsOnStartUp = true;
        private bool _imbalance = true;
        private bool _xmenuFreezeScreen = true;
        private bool _xmenuFontColor = true;
        private bool _xmenuBlackHeader = true;
        private bool _xmenuPrintData = true;
        #endregion Declare variables for Public Properties

        #region DllImports
        /// <summary>
        /// These overloads map the same user32 SendMessage export with different parameter
        /// marshalling; GetNbFiles and GetFileNames are further aliases of it through EntryPoint.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern IntPtr SendMessage(int hwnd, uint wMsg, IntPtr wParam, IntPtr lParam);
        [DllImport("user32.dll")]
        public static extern int SendMessage(int hwnd, uint wMsg, int wParam, string lParam);
        [DllImport("user32.dll")]
        public static extern int SendMessage(int hwnd, uint wMsg, int wParam, out int lParam);
        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        public static extern int GetNbFiles(int hwnd, uint wMsg, int wParam, int lParam);
        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        public static extern int GetFileNames(int hwnd, uint wMsg,
           [MarshalAs(UnmanagedType.LPArray)] IntPtr[] wParam, int lParam);
        [DllImport("user32.dll")]
        public static extern int SendMessage(int hwnd, uint wMsg, int wParam, System.Text.StringBuilder lParam);
        [DllImport("user32.dll")]
        public static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);
        [DllImport("user32.dll")]
        public static extern bool ReleaseCapture();
        [DllImport("user32.dll")]
        public static extern int SystemParametersInfo(uint uiAction, uint uiParam, IntPtr pvParam, uint fWinIni);
        [DllImport("user32", CharSet = CharSet.Auto)]
        private static extern bool SystemParametersInfo(int uAction, int uParam, bool lpvParam, int fuWinIni);
        /// <summary>
        /// Called by FlushMemory and XFlushMemory with -1 for both sizes, which asks Windows to
        /// trim the process working set as far as it can.
        /// </summary>
        [DllImport("kernel32.dll")]
        private static extern bool SetProcessWorkingSetSize(IntPtr hProcess, int dwMinimumWorkingSetSize, int dwMaximumWorkingSetSize);
        #endregion DllImports

        /// <summary>
        /// Per-instance lock held by ProcessData around each row update.
        /// </summary>
        object syncRoot = new object();
        /// <summary>
        /// Sort state used by lvSignal_ColumnHeaderMouseClick and SortCompare for both grids; -1
        /// and the empty strings mean no column has been sorted yet.
        /// </summary>
        int lastSortColIndex = -1;
        string _sortCol = "";
        string _sortOrder = "";
        SortOrder _sortOrd = SortOrder.Ascending;
        
        #region Initialize
        public ZIOIGrid()
        {
            // Pause starts false, so the control accepts data from the first arrival.
            XFreeze = false;
            // _clientID is static, so each new control replaces the value every instance sees.
            _clientID = System.Guid.NewGuid();
            // Init control
            InitializeComponent();
            // Icon folder under the run directory; the trailing separator lets a file name be
            // appended directly.
            sImage = System.IO.Path.Combine(Zenronex.Data.UserInfo.RunDirectory, "Settings\\Icons\\");
            _tsPainter = new tsPainter();
            // The painter has to exist before XBlackContextMenu is set below, because that setter
            // calls BlackWhiteContextMenu, which writes painter properties and repaints
            // cmsSignalScanBody.
            _tsPainter.Add(cmsSignalScanBody);
            _tsPainter.ToolTipDelayTime = 1500;
            _tsPainter.ToolTipVisibleTime = 2000;
            XBlackContextMenu = true; // default black
            m_EventStopThread = new System.Threading.ManualResetEvent(false);
            m_EventThreadStopped = new System.Threading.ManualResetEvent(false);

            lvImbalance1.Dock = DockStyle.Fill;
            // With AutoGenerateColumns off, only the columns built by AddImbalanceColumns or
            // AddOpenIndicatorColumns appear, even when a DataTable is bound.
            lvImbalance1.AutoGenerateColumns = false;

            lvImbalance2.Dock = DockStyle.Fill;
            lvImbalance2.AutoGenerateColumns = false;

            // The designer's DisplayedCells sizing is turned off so the widths set in
            // lvSignal_ColumnAdded are kept; Load repeats this after the columns exist.
            lvImbalance1.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.None;
            lvImbalance2.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.None;

            // The selector gets FormID while _formID still holds 0, because FormID can only be set
            // after construction; XImbalance is true here, so it starts with the Imbalance form
            // type.
            cs = new SignalActiveX.DataGridViewColumnSelector(lvImbalance1, FormID, XImbalance ? SignalsManager.FormType.Imbalance : SignalsManager.FormType.IOI);
            cs.MaxHeight = 100;
            cs.Width = 110;
        }

        public void UploadSymbolLists()
        {
        }
        #endregion #region Initialize

        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.LinkDemand, UnmanagedCode = true)]
        protected override void WndProc(ref Message m)
        {
            // Every message, the four listed included, reaches base.WndProc unchanged; the cases
            // only name the messages.
            switch ((uint)m.Msg)
            {
                case 0x0005: /* WM_SIZE */
                    break;

                case 0x0011: /* WM_QUERYENDSESSION */
                    break;

                case 0x0016: /* WM_ENDSESSION */
                    break;

                case 0x0004A: /* WM_COPYDATA */
                    break;

                default:
                    break;
            }
            base.WndProc(ref m);
        }


        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            try
            {
                // ParentForm is null when the control is not inside a form, and then no shutdown
                // hook is attached; any exception from this lookup is swallowed.
                if (this.ParentForm != null) this.ParentForm.FormClosing += new FormClosingEventHandler(ParentForm_FormClosing);
            }
            catch
            {
            }
        }

        void ParentForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            ShutDown();
        }

        void ShutDown()
        {
            // Freezing first means any update already queued through ProcessData's BeginInvoke
            // returns at the Pause check instead of writing into grids that are about to be
            // disposed.
            XFreeze = true;

            timer1.Enabled = false;
            timer1.Dispose();
            timer2.Enabled = false;
            timer2.Dispose();

            // Pairs with AddIOIGrid in Load, so the manager stops holding this instance.
            SignalsManager.Instance.RemoveIOIGrid(this);

            System.GC.Collect();

            lvImbalance1.Dispose();
            lvImbalance2.Dispose();
        }

        void BlackWhiteContextMenu()
        {
            // Each branch sets only its own subset of painter properties, so values that only the
            // other branch sets, such as the gradient blends or ButtonForeColor, keep whatever
            // they held before a switch.
            if (_blackContextMenu) // black context menu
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

            if (!_blackContextMenu) // not black
            {

                // Positions and Factors pair by index, each factor being the share of the end
                // color at that point: 20% at 0.4 of the way, 100% at 0.8, then back to 60% at the
                // far edge.
                Blend MenuGradientBlend = new Blend();
                MenuGradientBlend.Positions = new float[5] { 0.0F, 0.4F, 0.5F, 0.8F, 1.0F };
                MenuGradientBlend.Factors = new float[5] { 0.0F, 0.2F, 0.5F, 1.0F, 0.6F };

         
                _tsPainter.ToolStripGradientBlend = MenuGradientBlend;
                _tsPainter.StatusStripGradientBlend = MenuGradientBlend;
                _tsPainter.MenuStripGradientBlend = MenuGradientBlend;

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
            // Invalidate and Refresh repaint the menu now, so a style change shows without
            // reopening it.
            cmsSignalScanBody.Invalidate();
            cmsSignalScanBody.Refresh();

        }

        public static string GetRealAppPath()
        {
            // When ApplicationPhysicalPath is null, string concatenation treats it as empty and
            // the check becomes the relative path bin\app.ini under the current directory; if no
            // app.ini is found there, the run directory is returned instead.
            string xPath = System.Web.Hosting.HostingEnvironment.ApplicationPhysicalPath + @"bin\";
            if (!System.IO.File.Exists(xPath + "app.ini"))
            {
                xPath = Zenronex.Data.UserInfo.RunDirectory;
            }

            return xPath;
        }

        private void ZIOIGrid_Load(object sender, EventArgs e)
        {
            // The grids are styled and given their columns before SignalsManager learns of the
            // control and before ProcessData is subscribed, so the first entry finds the named
            // cells it writes into.
            InitializeDataGridView();
            if (_applyXMLSettingsOnStartUp)
                ZApplyXMLSettings();
            // init adds the menu click handlers with +=, so running it a second time would make
            // each click run twice.
            this.init();
            UpdateContextMenu();

            lvImbalance1.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.None;
            lvImbalance2.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.None;

            SignalsManager.Instance.AddIOIGrid(this);

            SendData += new AsynIOIEntityTaskHandler(ProcessData);
        }

        /// <summary>
        /// Replaces both tables with new six-column tables and binds each grid through its
        /// BindingSource. It relies on XImbalance being true, since ResetDataGridView creates
        /// m_binder2 only in that mode.
        /// </summary>
        private void CreateImbalanceTable()
        {
            // The layout columns use percent sizing, so 50 and 50 split the width evenly between
            // the two grids.
            tableLayoutPanel1.ColumnStyles[0].Width = 50;
            tableLayoutPanel1.ColumnStyles[1].Width = 50;

            this.ResetDataGridView(true);

            m_dataTable = new DataTable("Table1");
            m_dataTable2 = new DataTable("Table2");
            // Column names match the grid columns' DataPropertyName values, so binding lines them
            // up by name.
            DataColumn id = new DataColumn("ID");
            DataColumn time = new DataColumn("Time");
            DataColumn Symbol = new DataColumn("Symbol");
            DataColumn Imbalance = new DataColumn("Imbalance");
            DataColumn Ratio = new DataColumn("Ratio");
            DataColumn PreClose = new DataColumn("PreClose");

            m_dataTable.Columns.Add(id);
            m_dataTable.Columns.Add(time);
            m_dataTable.Columns.Add(Symbol);
            m_dataTable.Columns.Add(Imbalance);
            m_dataTable.Columns.Add(Ratio);
            m_dataTable.Columns.Add(PreClose);

            m_dataTable2.Columns.Add(new DataColumn("ID"));
            m_dataTable2.Columns.Add(new DataColumn("Time"));
            m_dataTable2.Columns.Add(new DataColumn("Symbol"));
            m_dataTable2.Columns.Add(new DataColumn("Imbalance"));
            m_dataTable2.Columns.Add(new DataColumn("Ratio"));
            m_dataTable2.Columns.Add(new DataColumn("PreClose"));

            m_binder.DataSource = m_dataTable;
            m_binder2.DataSource = m_dataTable2;

            lvImbalance1.DataSource = m_binder;
            lvImbalance2.DataSource = m_binder2;
        }

        /// <summary>
        /// Single-table counterpart for open indicators: the left layout column takes 100% and the
        /// right 0%, and only lvImbalance1 is bound.
        /// </summary>
        private void CreateOpenIndicatorTable()
        {
            tableLayoutPanel1.ColumnStyles[0].Width = 100;
            tableLayoutPanel1.ColumnStyles[1].Width = 0;

            this.ResetDataGridView(true);

            m_dataTable = new DataTable("Table1");
            DataColumn id = new DataColumn("ID");
            DataColumn time = new DataColumn("Time");
            DataColumn Symbol = new DataColumn("Symbol");
            DataColumn PreClose = new DataColumn("PreClose");
            DataColumn BidIndicator = new DataColumn("BidIndicator");
            DataColumn AskIndicator = new DataColumn("AskIndicator");

            m_dataTable.Columns.Add(id);
            m_dataTable.Columns.Add(time);
            m_dataTable.Columns.Add(Symbol);
            m_dataTable.Columns.Add(PreClose);
            m_dataTable.Columns.Add(BidIndicator);
            m_dataTable.Columns.Add(AskIndicator);

            m_binder.DataSource = m_dataTable;
            lvImbalance1.DataSource = m_binder;
        }

        /// <summary>
        /// Adds six text columns to lvImbalance1 only. Each Columns.Add raises
        /// lvSignal_ColumnAdded, which overwrites width and sort mode by column name, so Time ends
        /// up 120 wide rather than 1300 and the two indicator columns 100 rather than 70.
        /// </summary>
        private void AddOpenIndicatorColumns()
        {
            tableLayoutPanel1.ColumnStyles[0].Width = 100;
            tableLayoutPanel1.ColumnStyles[1].Width = 0;

            // The ID column is hidden but present, so ProcessData can write the running counter
            // into it and the double-click output still includes it.
            DataGridViewTextBoxColumn id = new DataGridViewTextBoxColumn();
            id.HeaderText = "ID";
            id.Name = "ID";
            id.DataPropertyName = "ID";
            id.Visible = false;
            id.Width = id.MinimumWidth;

            DataGridViewTextBoxColumn time = new DataGridViewTextBoxColumn();
            time.HeaderText = "Time";
            time.Name = "Time";
            time.DataPropertyName = "Time";
            time.Visible = true;
            time.Width = 1300;
            time.ReadOnly = true;

            DataGridViewTextBoxColumn Symbol = new DataGridViewTextBoxColumn();
            Symbol.HeaderText = "Symbol";
            Symbol.Name = "Symbol";
            Symbol.DataPropertyName = "Symbol";
            Symbol.Visible = true;
            Symbol.Width = 80;
            Symbol.ReadOnly = true;

            DataGridViewTextBoxColumn PreClose = new DataGridViewTextBoxColumn();
            PreClose.HeaderText = "PreClose";
            PreClose.Name = "PreClose";
            PreClose.DataPropertyName = "PreClose";
            PreClose.Visible = true;
            PreClose.Width = 100;
            PreClose.ReadOnly = true;

            DataGridViewTextBoxColumn BidIndicator = new DataGridViewTextBoxColumn();
            BidIndicator.HeaderText = "Bid Indicator";
            BidIndicator.Name = "BidIndicator";
            BidIndicator.DataPropertyName = "BidIndicator";
            BidIndicator.Visible = true;
            BidIndicator.Width = 70;
            BidIndicator.ReadOnly = true;

            DataGridViewTextBoxColumn AskIndicator = new DataGridViewTextBoxColumn();
            AskIndicator.HeaderText = "Ask Indicator";
            AskIndicator.Name = "AskIndicator";
            AskIndicator.DataPropertyName = "AskIndicator";
            AskIndicator.Visible = true;
            AskIndicator.Width = 70;
            AskIndicator.ReadOnly = true;

            lvImbalance1.Columns.Add(id);
            lvImbalance1.Columns.Add(time);
            lvImbalance1.Columns.Add(Symbol);
            lvImbalance1.Columns.Add(PreClose);
            lvImbalance1.Columns.Add(BidIndicator);
            lvImbalance1.Columns.Add(AskIndicator);
        }
        /// <summary>
        /// Same pattern for one grid, with Imbalance and Ratio in place of the indicator columns
        /// and ID as an image column. lvSignal_ColumnAdded makes ID NotSortable as it is added, but
        /// the final loop then sets every column, ID included, to Automatic.
        /// </summary>
        private void AddImbalanceColumns(GarteNorDataGridView view)
        {
            tableLayoutPanel1.ColumnStyles[0].Width = 50;
            tableLayoutPanel1.ColumnStyles[1].Width = 50;

            DataGridViewImageColumn id = new DataGridViewImageColumn();
            id.HeaderText = "ID";
            id.Name = "ID";
            id.DataPropertyName = "ID";
            id.Visible = false;
            id.Width = id.MinimumWidth;

            DataGridViewTextBoxColumn time = new DataGridViewTextBoxColumn();
            time.HeaderText = "Time";
            time.Name = "Time";
            time.DataPropertyName = "Time";
            time.Visible = true;
            time.Width = 1300;
            time.ReadOnly = true;

            DataGridViewTextBoxColumn Symbol = new DataGridViewTextBoxColumn();
            Symbol.HeaderText = "Symbol";
            Symbol.Name = "Symbol";
            Symbol.DataPropertyName = "Symbol";
            Symbol.Visible = true;
            Symbol.Width = 80;
            Symbol.ReadOnly = true;

            DataGridViewTextBoxColumn Imbalance = new DataGridViewTextBoxColumn();
            Imbalance.HeaderText = "Imbalance";
            Imbalance.Name = "Imbalance";
            Imbalance.DataPropertyName = "Imbalance";
            Imbalance.Visible = true;
            Imbalance.Width = 70;
            Imbalance.ReadOnly = true;

            DataGridViewTextBoxColumn Ratio = new DataGridViewTextBoxColumn();
            Ratio.HeaderText = "Ratio";
            Ratio.Name = "Ratio";
            Ratio.DataPropertyName = "Ratio";
            Ratio.Visible = true;
            Ratio.Width = 80;
            Ratio.ReadOnly = true;

            DataGridViewTextBoxColumn PreClose = new DataGridViewTextBoxColumn();
            PreClose.HeaderText = "PreClose";
            PreClose.Name = "PreClose";
            PreClose.DataPropertyName = "PreClose";
            PreClose.Visible = true;
            PreClose.Width = 100;
            PreClose.ReadOnly = true;

            // The add order fixes the cell index order that the double-click handler walks.
            view.Columns.Add(id);
            view.Columns.Add(time);
            view.Columns.Add(Symbol);
            view.Columns.Add(Imbalance);
            view.Columns.Add(Ratio);
            view.Columns.Add(PreClose);
            for (int i=0; i<view.Columns.Count; i++) view.Columns[i].SortMode = DataGridViewColumnSortMode.Automatic;
        }

        private void init()
        {
            // Each support item opens its address through the shell's default handler; the video
            // item does so only when SignalsManager reports a free user.
            this.tsmSUPContactUs.Click += (o, e) =>
            {
                Process.Start("http://www.vendor-site.example/contact-us.cfm");
            };

            this.tsmSUPLiveChat.Click += (o, e) =>
                {
                    Process.Start("http://server.iad.liveperson.net/hc/YOUR_LIVEPERSON_SITE_ID/?cmd=file&file=visitorWantsToChat&site=YOUR_LIVEPERSON_SITE_ID&byhref=1&imageUrl=http://server.iad.liveperson.net/hcp/Gallery/ChatButton-Gallery/English/Small/1c");
                };

            this.tsmSUPVideo.Click += (o, e) =>
                {
                    string _url = "http://www.vendor-site.example/download/videos/Free%20Real%20Time%20Stock%20Scanner%20Intro%20Video/Free%20Real%20Time%20Stock%20Scanner%20Intro%20Video.html";
                    if (SignalsManager.Instance.FreeUser)
                        Process.Start(_url);
                };

            this.tsmFreezeScreen.Click += (o, e) =>
                {
                    ToolStripMenuItem tsm = o as ToolStripMenuItem;
                    if (tsm != null)
                    {
                        tsm.HideDropDown();
                    }
                    // Toggles XFreeze and so Pause; the item's check mark is flipped on its own by
                    // CheckOnClick.
                    this.XFreeze = !this.XFreeze;
                };

            this.tsmFontColor.Click += (o, e) =>
                {
                    ToolStripMenuItem tsm = o as ToolStripMenuItem;
                    if (tsm != null)
                    {
                        tsm.HideDropDown();
                    }
                    // The file is read fully into memory and the assembly is loaded from those
                    // bytes, so the file on disk is not held open after loading.
                    string xFile = System.IO.Path.Combine(Zenronex.Data.UserInfo.RunDirectory, "BraraVo.dll");
                    FileInfo f = new FileInfo(xFile);
                    if (f.Exists && lvImbalance1 != null)
                    {
                        BinaryReader reader = new BinaryReader(File.Open(xFile, FileMode.Open));
                        byte[] buffer = reader.ReadBytes((int)f.Length);
                        reader.Close();
                        Assembly a = Assembly.Load(buffer);
                        Type zBraraVo = a.GetType("BraraVo.BraraVoPropDialog");

                        string title = XImbalance ? "Imbalance" : "Open Indicator";
                        // The constructor receives the title and one object array holding
                        // lvImbalance1, a null slot, the host TabControl, the CommAppData text and
                        // lvImbalance2, in that order; the result is shown modally only if it is a
                        // Form.
                        object instance = Activator.CreateInstance(zBraraVo, new object[] { title, new object[] { lvImbalance1, null, this.TabControl, SignalsManager.Instance.CommAppData.ToString(), lvImbalance2}});

                        Form frmBraraVo = null;
                        object o1 = instance;
                        if (o1 is Form)
                        {
                            frmBraraVo = (Form)o1;
                            frmBraraVo.ShowDialog();
                        }
                    }
                };

            this.tsmPrintData.Click += (o, e) =>
                {
                    ToolStripMenuItem tsm = o as ToolStripMenuItem;
                    if (tsm != null)
                    {
                        tsm.HideDropDown();
                    }

                    // Freezing for the length of the print stops ProcessData from changing rows
                    // midway; lvImbalance2 is printed only in imbalance mode, since otherwise it
                    // is hidden.
                    XFreeze = true;
                    PrintDGV.Print_DataGridView(lvImbalance1, m_dataTable, GetRealAppPath());
                    if (XImbalance)
                    {
                        PrintDGV.Print_DataGridView(lvImbalance2, m_dataTable2, GetRealAppPath());
                    }
                    XFreeze = false;
                };
        }

        /// <summary>
        /// Host tab control, set by the container and passed through to the dialog opened from
        /// tsmFontColor.
        /// </summary>
        public Crownwood.Magic.Controls.TabControl TabControl { get; set; }

        private void ZApplyXMLSettings()
        {
            string xFile = System.IO.Path.Combine(Zenronex.Data.UserInfo.RunDirectory, "BraraVo.dll");

            FileInfo f = new FileInfo(xFile);
            if (f.Exists && lvImbalance1 != null)
            {
            }

            // Cleared so that a later Load skips this step.
            _applyXMLSettingsOnStartUp = false;
        }
        private void UpdateContextMenu()
        {
            // Applies the three menu flags; the Support drop-down and the separator are not
            // affected.
            tsmFreezeScreen.Visible = _xmenuFreezeScreen;
            tsmFontColor.Visible = _xmenuFontColor;
            tsmPrintData.Visible = _xmenuPrintData;
        }

        private void InitializeDataGridView()
        {
            SetDataGridStyle(lvImbalance1);
            if (lvImbalance2 != null)
            {
                SetDataGridStyle(lvImbalance2);
            }

            // The layout follows XImbalance at Load time: both grids get imbalance columns, or
            // only lvImbalance1 gets the open-indicator set.
            if (XImbalance)
            {
                AddImbalanceColumns(lvImbalance1);
                AddImbalanceColumns(lvImbalance2);
            }
            else
            {
                AddOpenIndicatorColumns();
            }
        }

        /// <summary>
        /// Overrides much of the designer styling: rows use 11-point bold Trebuchet MS, white on
        /// black, alternating rows use RGB 30,30,30, row headers are hidden, and a selected row
        /// shows black on white.
        /// </summary>
        private void SetDataGridStyle(DataGridView dgv)
        {
            DataGridViewCellStyle dgvCSNormal = new DataGridViewCellStyle();

            System.Drawing.Font cellFont = new System.Drawing.Font("Trebuchet MS", 11, FontStyle.Bold, GraphicsUnit.Point, 0);
            dgvCSNormal.Font = cellFont;

            dgv.RowsDefaultCellStyle = dgvCSNormal;

            dgv.Dock = DockStyle.Fill;
            dgv.BackgroundColor = System.Drawing.Color.Black;
            dgv.BorderStyle = BorderStyle.None;
            dgv.RowHeadersVisible = false;

            dgv.AllowUserToAddRows = false;
            dgv.AllowUserToDeleteRows = false;
            dgv.AllowUserToOrderColumns = true;
            dgv.ReadOnly = true;
            dgv.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dgv.MultiSelect = false;
            dgv.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.None;
            dgv.AllowUserToResizeColumns = true;
            dgv.AllowUserToResizeRows = false;
            dgv.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;

            dgv.DefaultCellStyle.SelectionBackColor = System.Drawing.Color.White;
            dgv.DefaultCellStyle.SelectionForeColor = System.Drawing.Color.Black;
            dgv.RowHeadersDefaultCellStyle.SelectionBackColor = System.Drawing.Color.Empty;

            dgv.RowsDefaultCellStyle.BackColor = Color.Black;
            dgv.RowsDefaultCellStyle.ForeColor = Color.White;

            dgv.AlternatingRowsDefaultCellStyle.BackColor = Color.FromArgb(30, 30, 30);
            dgv.AlternatingRowsDefaultCellStyle.ForeColor = Color.White;

            dgv.RowHeadersDefaultCellStyle.BackColor = Color.Black;
        }

        /// <summary>
        /// Running count of every ProcessData call that reaches the UI thread, paused ones
        /// included; its current value goes into the ID cell of the row being updated.
        /// </summary>
        int iRowID = 0;
        string SelectedRowID;

        internal void ProcessData(object sender, IOIEntity ioiEntity)
        {
            // Calls from other threads are re-posted with BeginInvoke and return at once, so the
            // rest of the method always runs on the UI thread and callers never wait for it.
            if (lvImbalance1.InvokeRequired)
            {
                lvImbalance1.BeginInvoke(new Action<object, IOIEntity>(ProcessData), new object[] { sender, ioiEntity });
                return;
            }

            try
            {
                // Counted before the Pause check, so entries dropped while frozen still advance
                // it: if the second of three calls arrives while paused, the rows written carry
                // IDs 1 and 3.
                iRowID++;
                if (Pause)
                {
                    return;
                }

                lock (syncRoot)
                {
                    bool bErrGetItem = false;
                    try
                    {
                        // The clock is read in the Eastern zone whatever the machine's zone.
                        // Before 15:39 entries of InputType 1 are dropped and after it entries of
                        // InputType 2, so at 10:00 only type 2 passes and at 16:00 only type 1; at
                        // exactly 15:39:00 both pass, and other types always do.
                        DateTime easternNow = TimeZoneInfo.ConvertTimeBySystemTimeZoneId(DateTime.UtcNow, "Eastern Standard Time");
                        if (easternNow.TimeOfDay < new TimeSpan(15, 39, 0) && ioiEntity.InputType == 1)
                        {
                            return;
                        }
                        else if (easternNow.TimeOfDay > new TimeSpan(15, 39, 0) && ioiEntity.InputType == 2)
                        {
                            return;
                        }

                        // A type 2 entry arriving in imbalance mode switches the control to the
                        // open-indicator layout through XImbalance, rebuilding lvImbalance1's
                        // columns before this entry is written.
                        if (ioiEntity.InputType == 2 && _imbalance)
                        {
                            XImbalance = !XImbalance;
                        }

                        DataGridViewRow dgvRow = new DataGridViewRow();
                        int rowNo = 0;

                        GarteNorDataGridView dataSource = null;

                        // Grid choice: in imbalance mode a value of 0 or more goes to lvImbalance1
                        // and a negative one to lvImbalance2; in open-indicator mode every entry
                        // goes to lvImbalance1.
                        if ((_imbalance && ioiEntity.ImbalanceOrBidIndicator >= 0) || !_imbalance)
                        {
                            dataSource = lvImbalance1;
                        }
                        else
                        {
                            dataSource = lvImbalance2;
                        }

                        bool bFind = false;
                        // Linear scan by Symbol text; the first match wins, so each symbol is
                        // expected to have at most one row per grid.
                        for (int i = 0; i < dataSource.RowCount; i++)
                        {
                            if (dataSource.Rows[i].Cells["Symbol"].Value.ToString() == ioiEntity.Symbol)
                            {
                                rowNo = i;
                                bFind = true;
                                break;
                            }
                        }
                        // A new symbol gets a blank row inserted at the top, so the newest symbols
                        // appear first until the user sorts.
                        if (!bFind)
                        {
                            rowNo = 0;
                            dataSource.Rows.Insert(0, dgvRow);
                        }

                        dataSource.Rows[rowNo].Cells["ID"].Value = iRowID.ToString();
                        // Formatting examples: 14:05:09 shows as "02:05:09 PM", a previous close
                        // of 12.3 as "12.30", and an imbalance of -1500.4 as "-1500".
                        dataSource.Rows[rowNo].Cells["Time"].Value = ioiEntity.Time.ToString("hh:mm:ss tt");
                        dataSource.Rows[rowNo].Cells["Symbol"].Value = ioiEntity.Symbol;
                        dataSource.Rows[rowNo].Cells["PreClose"].Value = ioiEntity.PrevClose.ToString("0.00");

                        if (_imbalance)
                        {
                            dataSource.Rows[rowNo].Cells["Ratio"].Value = ioiEntity.RatioOrAskIndicatory.ToString("0.00");
                            dataSource.Rows[rowNo].Cells["Imbalance"].Value = ioiEntity.ImbalanceOrBidIndicator.ToString("0");
                            // The row color uses the same sign test that chose the grid, so rows
                            // in lvImbalance1 are lime and rows in lvImbalance2 red.
                            if (ioiEntity.ImbalanceOrBidIndicator >= 0)
                            {
                                dataSource.Rows[rowNo].DefaultCellStyle.ForeColor = Color.Lime;
                            }
                            else
                            {
                                dataSource.Rows[rowNo].DefaultCellStyle.ForeColor = Color.Red;
                            }
                        }
                        else
                        {
                            // Open-indicator mode reuses the same two entity values as bid and
                            // ask, both shown with two decimals.
                            dataSource.Rows[rowNo].Cells["BidIndicator"].Value = ioiEntity.ImbalanceOrBidIndicator.ToString("0.00"); ;
                            dataSource.Rows[rowNo].Cells["AskIndicator"].Value = ioiEntity.RatioOrAskIndicatory.ToString("0.00");
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failure while finding or writing the row abandons only this entry; the
                        // note goes to the console and later entries are still processed.
                        bErrGetItem = true;
                        Console.WriteLine("error on sig add"); 
                    }

                    if (bErrGetItem) 
                    {
                        bErrGetItem = false; 
                    }
                }


            }
            catch (Exception ex)
            {
                System.Console.Write(ex.Message + " -- " + ex.StackTrace + " -- " + ex.Source);
            }
        }

        /// <summary>
        /// Detaches the grids from their sources, clears and drops both tables and binders, then,
        /// when bSetNew is true, creates a new m_binder and, only in imbalance mode, a new
        /// m_binder2. lvImbalance2 is detached only in imbalance mode.
        /// </summary>
        private void ResetDataGridView(bool bSetNew)
        {
            if (m_dataTable != null)
            {
                m_dataTable.Clear();
                m_dataTable = null;
            }
            if (m_dataTable2 != null)
            {
                m_dataTable2.Clear();
                m_dataTable2 = null;
            }
            lvImbalance1.DataSource = null;
            if (XImbalance)
            {
                lvImbalance2.DataSource = null;
            }
            if (m_binder != null)
            {
                m_binder.DataSource = null;
            }
            if (m_binder2 != null)
            {
                m_binder2.DataSource = null;
            }
            m_binder = null;
            m_binder2 = null;
            System.GC.Collect();
            if (bSetNew)
            {
                m_binder = new BindingSource();
                if (XImbalance)
                {
                    m_binder2 = new BindingSource();
                }
            }
        }

        /// <summary>
        /// Stops display updates by freezing and disabling timer1; nothing in this method starts
        /// them again.
        /// </summary>
        public void XCloseConnection()
        {
            this.XFreeze = true;
            timer1.Enabled = false;
        }

        public void Start()
        {
        }


        private void lvSignal_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {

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

        private void ShowForm(Form pForm)
        {
            pForm.ShowDialog();
        }

        /// <summary>
        /// Writes the full name of every assembly loaded in the current AppDomain to the console.
        /// </summary>
        private void ShowBraraVo()
        {
            AppDomain currentDomain = AppDomain.CurrentDomain;
            Assembly[] loadedAssemblies = currentDomain.GetAssemblies();
            foreach (Assembly loaded in loadedAssemblies)
            {
                Console.WriteLine("Loaded: {0}", loaded.FullName);
            }
        }

        private void SignalScanX_FormClosing(object sender, FormClosingEventArgs e)
        {
        }

        /// <summary>
        /// Forces a full collection, waits for finalizers, then on NT-family Windows trims the
        /// working set with -1, -1; XFlushMemory below does the same privately.
        /// </summary>
        public void FlushMemory()
        {
            System.GC.Collect();
            System.GC.WaitForPendingFinalizers();

            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                SetProcessWorkingSetSize(System.Diagnostics.Process.GetCurrentProcess().Handle, -1, -1);
            }
        }

        /// <summary>
        /// Releases one COM reference; on failure the exception text is shown in a message box, and
        /// a collection runs in either case.
        /// </summary>
        private void releaseObject(object obj)
        {
            try
            {
                Marshal.ReleaseComObject(obj);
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

        /// <summary>
        /// Asks for a target path, then builds HTML table text from lvImbalance1's headers and
        /// rows. The FileName taken from this.Name replaces the preceding default, and a cancelled
        /// dialog leaves OutputPath empty, which the length check turns into an early return.
        /// </summary>
        protected void Export2PDF()
        {
            saveFileDialog1.FileName = "GridViewExport.pdf";
            saveFileDialog1.FileName = this.Name;
            saveFileDialog1.Filter = "PDF Files (*.pdf)|*.pdf|All Files (*.*)|*.*";
            saveFileDialog1.FilterIndex = 1;
            saveFileDialog1.RestoreDirectory = true;
            string OutputPath = string.Empty;
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                OutputPath = saveFileDialog1.FileName;
            }

            if (OutputPath.Length < 2) return;

            StringBuilder sb = new StringBuilder();
            sb.AppendLine("<html><body><table>");
            sb.AppendLine("  <tr>");
            //export header
            foreach (DataGridViewColumn dgvc in lvImbalance1.Columns)
            {
                sb.AppendLine("    <td>" + dgvc.HeaderText + "</td>");
            }
            sb.AppendLine("  </tr>");

            if (lvImbalance1.Rows.Count > 0)
            {
                foreach (DataGridViewRow dgvr in lvImbalance1.Rows)
                {
                    sb.AppendLine("  <tr>");
                    foreach (DataGridViewCell dgvc in dgvr.Cells)
                    {
                        // Each cell carries its on-screen pixel width and its raw value.
                        sb.AppendLine("    <td width=\"" + dgvc.Size.Width + "px\">" + dgvc.Value + "</td>");
                    }
                    sb.AppendLine("  </tr>");
                }
            }
            else
            {
                sb.AppendLine("  </tr>");
            }
            sb.AppendLine("</table></body></html>");
        }

        public void setAdapterDllPtr(IntPtr i_AdapterDllPtr)
        {
            m_AdapterDllPtr = i_AdapterDllPtr;
        }

        /// <summary>
        /// Replaces the control's own context menu with one whose items are rebuilt each time it
        /// opens.
        /// </summary>
        private void BuildContextMenuStrip()
        {
            xContextMenuStrip = new ContextMenuStrip();

            xContextMenuStrip.Opening += new CancelEventHandler(cms_Opening);
            this.ContextMenuStrip = xContextMenuStrip;
        }

        private void cms_Opening(Object sender, CancelEventArgs e)
        {
            // Clearing first stops the three items from piling up across openings; leaving Cancel
            // false lets the menu show.
            xContextMenuStrip.Items.Clear();
            xContextMenuStrip.Items.Add("1");
            xContextMenuStrip.Items.Add("2");
            xContextMenuStrip.Items.Add("3");

            e.Cancel = false;
        }

        /// <summary>
        /// Empties the first table and rebinds the grids straight to the tables. It writes _freeze
        /// directly, so Pause is left as it was, and it puts timer1 back to its prior enabled
        /// state; m_dataTable must already exist.
        /// </summary>
        public void ClearGridView()
        {
            this._freeze = true;
            bool enabled = timer1.Enabled;
            timer1.Enabled = false;
            // The lock is the static list's SyncRoot, so this step is serialised with any code on
            // any instance that takes the same lock.
            lock (((ICollection)signalEntityList).SyncRoot)
            {
                m_dataTable.Clear();
                lvImbalance1.DataSource = m_dataTable;
                if (XImbalance)
                {
                    lvImbalance2.DataSource = m_dataTable2;
                }
            }
            this._freeze = false;
            timer1.Enabled = enabled;
        }

        private void lvSignal_MouseUp(object sender, MouseEventArgs e)
        {
            // A right-click anywhere except a column header opens the context menu at the pointer,
            // in coordinates relative to the clicked grid.
            if (e.Button == MouseButtons.Right)
            {
                DataGridView.HitTestInfo info = ((DataGridView)sender).HitTest(e.X, e.Y);
                if (info.Type != DataGridViewHitTestType.ColumnHeader)
                {
                    cmsSignalScanBody.Show(sender as DataGridView, new Point(e.X, e.Y));
                }
            }

        }

        private void lvSignal_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Needs a data row (header double-clicks give RowIndex -1), at least one subscriber
            // and a non-empty grid.
            if (e.RowIndex > -1 && OnDGVDoubleClick != null && ((GarteNorDataGridView)sender).Rows.Count > 0)
            {
                // Frozen while the subscriber runs, so ProcessData cannot rewrite the row being
                // read.
                this.XFreeze = true;

                StringBuilder xdata = new StringBuilder();
                string symbol = "";
                // A missing or null Symbol cell leaves symbol empty instead of stopping the event.
                try { symbol = ((GarteNorDataGridView)sender).Rows[e.RowIndex].Cells["Symbol"].Value.ToString(); }
                catch { }

                // Cells are joined in column index order, nulls skipped, each followed by a pipe;
                // a row with ID 7, Time 02:05:09 PM, Symbol ABC, Imbalance 1500, Ratio 0.25 and
                // PreClose 12.30 gives "7|02:05:09 PM|ABC|1500|0.25|12.30|", hidden ID included.
                for (int i = 0; i < ((GarteNorDataGridView)sender).Rows[e.RowIndex].Cells.Count; i++)
                {
                    if (((GarteNorDataGridView)sender).Rows[e.RowIndex].Cells[i].Value != null)
                    {
                        xdata.Append(((GarteNorDataGridView)sender).Rows[e.RowIndex].Cells[i].Value.ToString() + "|");
                    }
                }

                DGVEventArgs xe = new DGVEventArgs(xdata.ToString(), symbol);
                OnDGVDoubleClick(this, xe);

                this.XFreeze = false;
            }
        }

        private void XFlushMemory()
        {
            System.GC.Collect();
            System.GC.WaitForPendingFinalizers();

            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                SetProcessWorkingSetSize(System.Diagnostics.Process.GetCurrentProcess().Handle, -1, -1);
            }
        }

        private void SendEvent2Cpp(object sender, EventArgs e)
        {
            // Sends WM_USER with zero parameters to the stored handle, converted to a 32-bit int
            // for this overload; SendMessage returns only after the receiving window has handled
            // it.
            SendMessage(m_AdapterDllPtr.ToInt32(), DOT_NET_BUTTON_PRESSED, IntPtr.Zero, IntPtr.Zero);
        }

        [ComRegisterFunction]
        public static void RegisterClass(string i_Key)
        {
            StringBuilder l_Key = new StringBuilder(i_Key);
            // The key arrives with the hive name in front; stripping it leaves a path relative to
            // Registry.ClassesRoot.
            l_Key.Replace(@"HKEY_CLASSES_ROOT\", "");

            // Open the CLSID\{guid} key for write access
            RegistryKey l_RegKey = Registry.ClassesRoot.OpenSubKey(l_Key.ToString(), true);

            // And create the 'Control' key - 
            // this allows it to show up in 
            // the ActiveX control container 
            RegistryKey l_CtrlRegKey = l_RegKey.CreateSubKey("Control");
            l_CtrlRegKey.Close();

            // Next create the CodeBase entry - needed if not string named and GACced.
            RegistryKey inprocServerKey = l_RegKey.OpenSubKey("InprocServer32", true);

            // Set the value of the string
            inprocServerKey.SetValue("CodeBase", Assembly.GetExecutingAssembly().CodeBase);
            inprocServerKey.Close();

            l_RegKey.Close();
        }

        /// <summary>
        /// Counterpart of RegisterClass, run during COM unregistration; the hive prefix is stripped
        /// the same way.
        /// </summary>
        [ComUnregisterFunction]
        public static void UnregisterClass(string i_Key)
        {
            StringBuilder l_Key = new StringBuilder(i_Key);
            l_Key.Replace(@"HKEY_CLASSES_ROOT\", "");

            // Open HKCR\CLSID\{guid} for write access
            RegistryKey l_RegKey = Registry.ClassesRoot.OpenSubKey(l_Key.ToString(), true);

            // Delete the 'Control' key, but don't throw an exception if it does not exist
            l_RegKey.DeleteSubKey("Control", false);

            // Next open up InprocServer32
            RegistryKey l_InprocServerKey = l_RegKey.OpenSubKey("InprocServer32", true);

            // And delete the CodeBase key, again not throwing if missing 
            l_InprocServerKey.DeleteSubKey("CodeBase", false);

            // Finally close the main key 
            l_RegKey.Close();
        }

        private void lvSignal_SelectionChanged(object sender, EventArgs e)
        {

        }

        #region Not use

        public void btnLoadFromFile_Click()
        {
        }

        public void btnSaveList_Click()
        {
        }

        private void tsmScanSettings_Click(object sender, EventArgs e)
        {

        }

        #endregion Not use

        #region DataGridView Sort
        private void lvSignal_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Right-clicks never change the sort.
            if (e.Button == MouseButtons.Right)
            {
                return;
            }
            // A column's Tag, when set, replaces its Name as the sort key, so columns tagged alike
            // count as the same column for toggling.
            string colName = ((GarteNorDataGridView)sender).Columns[e.ColumnIndex].Name;
            if (((GarteNorDataGridView)sender).Columns[e.ColumnIndex].Tag != null)
                colName = ((GarteNorDataGridView)sender).Columns[e.ColumnIndex].Tag.ToString();
            // The glyph is cleared at the last sorted index within the grid that was clicked; that
            // index is shared by both grids.
            if (lastSortColIndex >= 0)
            {
                ((GarteNorDataGridView)sender).Columns[lastSortColIndex].HeaderCell.SortGlyphDirection = SortOrder.None;
            }

            // Clicking the same key again flips the direction and a new key starts ascending, so
            // clicking Symbol, Symbol, Time gives ascending, descending, ascending.
            if (_sortCol == colName)
            {
                if (_sortOrd == System.Windows.Forms.SortOrder.Ascending)
                {
                    _sortOrder = "DESC";
                    _sortOrd = System.Windows.Forms.SortOrder.Descending;
                    ((GarteNorDataGridView)sender).Columns[e.ColumnIndex].HeaderCell.SortGlyphDirection = SortOrder.Descending;
                }
                else
                {
                    _sortOrder = "ASC";
                    _sortOrd = System.Windows.Forms.SortOrder.Ascending;
                    ((GarteNorDataGridView)sender).Columns[e.ColumnIndex].HeaderCell.SortGlyphDirection = SortOrder.Ascending;
                }
            }
            else
            {
                _sortOrder = "ASC";
                _sortOrd = System.Windows.Forms.SortOrder.Ascending;
                ((GarteNorDataGridView)sender).Columns[e.ColumnIndex].HeaderCell.SortGlyphDirection = SortOrder.Ascending;
            }
            _sortCol = colName;
            lastSortColIndex = e.ColumnIndex;
            // Sorting a grid that has no data source raises SortCompare for each comparison, which
            // lvImbalance1_SortCompare answers with the direction chosen here.
            System.ComponentModel.ListSortDirection order = _sortOrd == SortOrder.Ascending ? System.ComponentModel.ListSortDirection.Ascending : System.ComponentModel.ListSortDirection.Descending;
            ((GarteNorDataGridView)sender).Sort(((GarteNorDataGridView)sender).Columns[e.ColumnIndex], order);
        }
        #endregion DataGridView Sort

        #region IOIListBox
        private void ZSignalActiveX_EnabledChanged(object sender, EventArgs e)
        {
        }
        #endregion
            /// <summary>
            /// Runs for every column added to either grid and sets header, binding name, width,
            /// visibility and sort mode by column name, overriding what the adding code set; names
            /// not listed are left as they are. ID always ends hidden at width 40.
            /// </summary>
            private void lvSignal_ColumnAdded(object sender, DataGridViewColumnEventArgs e)
            {
                switch (e.Column.Name)
                {
                    case "ID":
                        e.Column.HeaderText = "ID";
                        e.Column.DataPropertyName = "ID";
                        e.Column.Visible = false;
                        e.Column.Width = 40;
                        e.Column.SortMode = DataGridViewColumnSortMode.NotSortable;
                        break;
                    case "Time":
                        e.Column.HeaderText = "Time";
                        e.Column.DataPropertyName = "Time";
                        e.Column.Visible = true;
                        e.Column.Width = 120;
                        e.Column.ReadOnly = true;
                        e.Column.SortMode = DataGridViewColumnSortMode.Automatic;
                        break;
                    case "Symbol":
                        e.Column.HeaderText = "Symbol";
                        e.Column.DataPropertyName = "Symbol";
                        e.Column.Visible = true;
                        e.Column.Width = 80;
                        e.Column.ReadOnly = true;
                        e.Column.SortMode = DataGridViewColumnSortMode.Automatic;
                        break;
                    case "Imbalance":
                        e.Column.HeaderText = "Imbalance";
                        e.Column.DataPropertyName = "Imbalance";
                        e.Column.Visible = true;
                        e.Column.Width = 70;
                        e.Column.ReadOnly = true;
                        e.Column.SortMode = DataGridViewColumnSortMode.Automatic;
                        break;
                    case "Ratio":
                        e.Column.HeaderText = "Ratio";
                        e.Column.DataPropertyName = "Ratio";
                        e.Column.Visible = true;
                        e.Column.Width = 80;
                        e.Column.ReadOnly = true;
                        e.Column.SortMode = DataGridViewColumnSortMode.Automatic;
                        break;
                    case "PreClose":
                        e.Column.HeaderText = "PreClose";
                        e.Column.DataPropertyName = "PreClose";
                        e.Column.Visible = true;
                        e.Column.Width = 100;
                        e.Column.ReadOnly = true;
                        e.Column.SortMode = DataGridViewColumnSortMode.Automatic;
                        break;
                    case "AskIndicator":
                        e.Column.HeaderText = "Ask Indicator";
                        e.Column.DataPropertyName = "AskIndicator";
                        e.Column.Visible = true;
                        e.Column.Width = 100;
                        e.Column.ReadOnly = true;
                        e.Column.SortMode = DataGridViewColumnSortMode.Automatic;
                        break;
                    case "BidIndicator":
                        e.Column.HeaderText = "Bid Indicator";
                        e.Column.DataPropertyName = "BidIndicator";
                        e.Column.Visible = true;
                        e.Column.Width = 100;
                        e.Column.ReadOnly = true;
                        e.Column.SortMode = DataGridViewColumnSortMode.Automatic;
                        break;
                };

            }

            private void lvSignal_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
            {

            }

            /// <summary>
            /// Every comparison goes to AlphanumComparatorFast with the current direction; setting
            /// Handled stops the grid's default comparison.
            /// </summary>
            private void lvImbalance1_SortCompare(object sender, DataGridViewSortCompareEventArgs e)
            {
                e.SortResult = AlphanumComparatorFast.Compare(_sortOrd, e.CellValue1, e.CellValue2);
                e.Handled = true;
            }

            public System.Action<string, string> OnCellContentClick;

        }
}
