/*
 * A Windows Forms user control, with COM registration hooks, that shows a streaming or queried
 * news feed in a dark grid with the newest row on top. Items arrive through ProcessData, which
 * moves to the UI thread and inserts a row at index 0 of a DataTable bound through a
 * BindingSource. It masks the headline when the user lacks the permission for that source, then
 * trims the table to a size cap. Freezing (XFreeze and its Pause flag) makes ProcessData drop
 * arriving items; printing, the row double-click callback and shutdown all freeze. Load builds the
 * table, applies a saved layout from an assembly loaded at runtime, then wires the context menu,
 * and closing the parent form tears everything down through ShutDown.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Text;
using Microsoft.Win32;
using Zenronex;
using System.Reflection;
using Zenronex.Data;
using System.Threading;
 
using System.Diagnostics;
using System.Runtime.CompilerServices;
 
using Avro.Specific;
using SignalActiveX.Data;
namespace SignalActiveX
{ 
    public partial class ZNewsActiveX : UserControl, ISignalInterface
    {
         
        #region Member Variables

       

        #region deklaracija eventa
        /// <summary>
        /// Raised by lvSignal_CellMouseDoubleClick with the clicked row's non-null cell values
        /// joined by '|' and the row's Symbol.
        /// </summary>
        public delegate void OnDGVDoubleClickHandler(object sender, DGVEventArgs e);
        public event OnDGVDoubleClickHandler OnDGVDoubleClick;
        public event Zenronex.NewsServerClient.AsynNewsEntityTaskHandler SendData;//signalni event. 
        #endregion

        #region Property
        private string myParam = "Empty";

        /// <summary>
        /// ProcessData checks this flag: while it is true, arriving news is dropped, not queued.
        /// XFreeze keeps it equal to the freeze flag, but ClearGridView writes _freeze directly and
        /// leaves it unchanged.
        /// </summary>
        public bool Pause;

        private int _formID=0;
        /// <summary>
        /// Passed to SignalsManager.RemoveNewsGrid on shutdown to identify this grid. It is still 0
        /// when the constructor builds the column selector, because no setter can run before the
        /// constructor finishes.
        /// </summary>
        public int FormID
        {
            get { return _formID; }
            set { _formID = value; }
        }

        /// <summary>
        /// Reports the static _asynThread field; the setter discards whatever value is assigned.
        /// </summary>
        public bool XAsynThread
        {
            get { return _asynThread; }
            set { }
        }

        /// <summary>
        /// Read by the Load handler; ZApplyXMLSettings clears it afterwards, so the saved layout is
        /// applied on the first load only.
        /// </summary>
        private bool _applyXMLSettingsOnStartUp = true;
        [Description("Applies XML Settings On StartUp"),
            Browsable(true), DefaultValue(false),
            Category("Configuration")]
        public bool XApplyXMLSettingsOnStartUp
        {
            get { return _applyXMLSettingsOnStartUp; }
            set { _applyXMLSettingsOnStartUp = value; }
        }

        private bool _wcfService = false;
        [Description("Use WCF Service"), DefaultValue(false),
            Browsable(true),
            Category("Configuration")]
        public bool XWCFService
        {
            get { return _wcfService; }
            set { _wcfService = value; }
        }
         
        /// <summary>
        /// True marks the grid as the streaming feed and false as the query feed. The choice picks
        /// the title passed to the layout code and the font dialog, and the flag is handed to
        /// SignalsManager when the grid is removed on shutdown.
        /// </summary>
        private bool _streamingNews = true;
        [Category("Configuration"), DefaultValue(true),
        Browsable(true),
        Description("Whether it's streaming news or query news")]
        public bool XStreamingNews
        {
            get { return _streamingNews; }
            set { _streamingNews = value; }
        }

        /// <summary>
        /// Static, so every instance reports the same value.
        /// </summary>
        private static string _curUID = string.Empty;
        [Category("Configuration"), DefaultValue(""),
            Browsable(true), Description("User ID From Server")]
        public string XCurUID { get { return _curUID; } }

        /// <summary>
        /// Setting it also sets Pause to the same value, so freezing stops ProcessData from adding
        /// rows. Rows that arrive while frozen are lost, not held back for later.
        /// </summary>
        private bool _freeze = false;
        [Description("Freeze Screen"), DefaultValue(false),
            Browsable(false),
            Category("Configuration")]
        public bool XFreeze
        {
            set
            {
                _freeze = value;
                if (_freeze)
                    this.Pause = true;
                if (!_freeze)
                    this.Pause = false;
            }
            get { return _freeze; }
        }

        private bool _blackHeader = false;
        [Description("Show / Hide Black Header"), DefaultValue(false),
            Browsable(false),
            Category("Configuration")]
        public bool XBlackHeader
        {
            // Invalidates the grid so it repaints with the new header setting.
            set
            {
                _blackHeader = value;
                this.lvNews.Invalidate();
            }
            get { return _blackHeader; }
        }

        /// <summary>
        /// Static, so this setting is shared by every instance of the control. Each constructor
        /// resets it to true, and the setter repaints only the menu of the instance it was called
        /// on.
        /// </summary>
        static bool _blackContextMenu = true;
        [Description("Black Context Menu"),
            Browsable(true), Category("Configuration"), DefaultValue(true)]
        public bool XBlackContextMenu
        {
            set
            {
                _blackContextMenu = value;
                BlackWhiteContextMenu();
            }
            get
            {
                return _blackContextMenu;
            }
        }

        /// <summary>
        /// Static, so the value is shared across instances, but the setter changes only this
        /// instance's timer1. Until the setter runs, timer1 keeps the 300 ms interval set in
        /// InitializeComponent.
        /// </summary>
        private static int _timerInterval = 1000;
        [Description("Timer interval in millisecons"), DefaultValue(300),
            Browsable(true),
            Category("Configuration")]
        public int XTimerInterval
        {
            set
            {
                _timerInterval = value;
                timer1.Interval = _timerInterval;
            }
            get { return _timerInterval; }
        }

        private bool _xmenuFreezeScreen = true;
        [Category("Configuration"), DefaultValue(true),
            Browsable(true),
            Description("Show / Hide Freeze Menu")]
        public bool XMenuFreezeScreen
        {
            // Each of these menu visibility setters reapplies the item flags through
            // UpdateContextMenu, so the change shows the next time the menu opens.
            set
            {
                _xmenuFreezeScreen = value;
                UpdateContextMenu();
            }
            get { return _xmenuFreezeScreen; }
        }

        private bool _xmenuFontColor = true;
        [Description("Show / Hide FontColor Menu"),
        Category("Configuration"), Browsable(true),
        DefaultValue(true)]
        public bool XMenuFontColor
        {
            set
            {
                _xmenuFontColor = value;
                UpdateContextMenu();
            }
            get { return _xmenuFontColor; }
        }

        private bool _xmenuBlackHeader = true;
        [Description("Show / Hide Black header Menu"), DefaultValue(true),
            Browsable(true),
            Category("Configuration")]
        public bool XMenuBlackHeader
        {
            set
            {
                _xmenuBlackHeader = value;
                UpdateContextMenu();
            }
            get { return _xmenuBlackHeader; }
        }

        private bool _xmenuPrintData = true;
        [Category("Configuration"),
            Description("Show / Hide PrintData Menu"),
            DefaultValue(true),
            Browsable(true)]
        public bool XMenuPrintData
        {
            set
            {
                _xmenuPrintData = value;
                UpdateContextMenu();
            }
            get { return _xmenuPrintData; }
        }
        #endregion

        #region Private Members

        private Font DefaultStateFont = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);

        private Color DefaultColor = Color.Black;
        private Color ActiveItemStateColor = Color.Black;
        private Color cForeColor_Up = Color.Lime;
        private Color cForeColor_Down = Color.Red;

        /// <summary>
        /// Lock that ProcessData takes around saving the scroll position and inserting the new row.
        /// </summary>
        private Object syncRoot = new Object();
         
        /// <summary>
        /// Static: each constructor replaces it with a fresh Guid, so all instances share the one
        /// made last.
        /// </summary>
        private static Guid _clientID = Guid.Empty;
         
        /// <summary>
        /// Delegates as Callbacks
        /// </summary>
        private delegate void MyDelegate();
         
        private static string sImage = String.Empty;

        /// <summary>
        /// ClearGridView locks on this list's SyncRoot.
        /// </summary>
        private static ArrayList signalEntityList = new ArrayList();

        private static DataGridViewCellStyle dgvCSDefault = new DataGridViewCellStyle();
        #endregion

        private static string sCRLF = Convert.ToString('\r') + Convert.ToString('\n');

        #region Shared Members

        public static ManualResetEvent m_EventStop;
        public static ManualResetEvent m_EventStopped;
        /// <summary>
        /// Static, so each new instance's constructor replaces these two events for every instance.
        /// </summary>
        public static ManualResetEvent m_EventStopThread;
        public static ManualResetEvent m_EventThreadStopped;
        private static bool _asynThread = true;
        /// <summary>
        /// 0x0400 is the Windows WM_USER base for application-defined messages. SendEvent2Cpp sends
        /// it to the window handle stored by setAdapterDllPtr.
        /// </summary>
        private static uint DOT_NET_BUTTON_PRESSED = 0x0400;
         
        /// <summary>
        /// Window handle supplied by the host through setAdapterDllPtr; SendEvent2Cpp sends its
        /// button message to it.
        /// </summary>
        private IntPtr m_AdapterDllPtr = IntPtr.Zero;
        public DelegateAddString m_DelegateAddString = null;
        public DelegateThreadFinished m_DelegateThreadFinished = null;
        #endregion

        public static int groupId = 0;
        /// <summary>
        /// Row cap enforced at the end of ProcessData. It is static and public, so a change affects
        /// every instance.
        /// </summary>
        public static int maxShowSignal = 5000;
        //Added Dec 2012
        DataTable m_dataTable;
        /// <summary>
        /// Sits between m_dataTable and the grid. ProcessData suspends it during each insert and
        /// removes surplus rows through it.
        /// </summary>
        BindingSource m_binder;
        //End Added Dec 2012

        public static ManualResetEvent g_TerminatingExecutableEvent = new ManualResetEvent(false);
        /// <summary>
        /// Custom menu renderer. The constructor registers cmsSignalScanBody with it, and
        /// BlackWhiteContextMenu sets its colours.
        /// </summary>
        tsPainter _tsPainter = null;
#endregion

        #region Private -> static void SendMessage(object sender, EventArgs e)
        /// <summary>
        /// Overloads of the same user32 SendMessage entry point that differ in how wParam and
        /// lParam are marshalled. GetNbFiles and GetFileNames are that same function under other
        /// names through EntryPoint.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern IntPtr SendMessage(int hwnd, uint wMsg, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll")]
        public static extern int SendMessage(int hwnd, uint wMsg, int wParam, String lParam);

        [DllImport("user32.dll")]
        public static extern int SendMessage(int hwnd, uint wMsg, int wParam, out System.Int32 lParam);

        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        public static extern int GetNbFiles(int hwnd, uint wMsg, int wParam, int lParam);

        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        public static extern int GetFileNames(int hwnd, uint wMsg, [MarshalAs(UnmanagedType.LPArray)] IntPtr[] wParam, int lParam);

        [DllImport("user32.dll")]
        public static extern int SendMessage(int hwnd, uint wMsg, int wParam, System.Text.StringBuilder lParam);

        [DllImport("user32.dll")]
        public static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);

        [DllImport("user32.dll")]
        public static extern bool ReleaseCapture();

        [DllImport("user32.dll")]
        public static extern int SystemParametersInfo(uint uiAction, uint uiParam, IntPtr pvParam, uint fWinIni);

        [DllImport("user32", CharSet = CharSet.Auto)]
        static extern bool SystemParametersInfo(int uAction, int uParam, bool lpvParam, int fuWinIni);

        /// <summary>
        /// Passing -1 for both sizes asks Windows to trim the process working set. FlushMemory and
        /// XFlushMemory call it after a full garbage collection.
        /// </summary>
        [DllImport("kernel32.dll")]
        static extern bool SetProcessWorkingSetSize(
                                        IntPtr hProcess,
                                        int dwMinimumWorkingSetSize,
                                        int dwMaximumWorkingSetSize
                                          );

        public void setNewConfig(String strNewConfigFile, String strConfigSetup)
        {
        }

        #endregion
        
        #region Constructor
        public ZNewsActiveX()
        {   
            // Runs before InitializeComponent, which works because the setter only writes the
            // _freeze and Pause fields.
            XFreeze = false;
            _clientID = System.Guid.NewGuid();
            // Creates the grid, timers and menu items that every following line touches.
            InitializeComponent();
            // sImage is static, so each new instance rewrites the shared icon folder path.
            sImage = Path.Combine(UserInfo.RunDirectory, "Settings\\Icons\\");
            _tsPainter = new tsPainter();
            _tsPainter.Add(this.cmsSignalScanBody);

            _tsPainter.ToolTipDelayTime = 1500;
            _tsPainter.ToolTipVisibleTime = 2000;

            // Must come after _tsPainter is created, because the setter calls
            // BlackWhiteContextMenu, which writes to the painter and repaints cmsSignalScanBody.
            this.XBlackContextMenu = true;
            m_EventStopThread = new ManualResetEvent(false);
            m_EventThreadStopped = new ManualResetEvent(false);

            lvNews.Dock = System.Windows.Forms.DockStyle.Fill;
            
            // Lets the grid build its columns from the DataTable that CreateNewsDataTable binds
            // later; lvSignal_ColumnAdded then styles each generated column by name.
            lvNews.AutoGenerateColumns = true;
            this.lvNews.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.None;
           
            // FormID is still 0 here, so the selector receives 0 rather than the value the host
            // assigns later.
            DataGridViewColumnSelector colSelector = new DataGridViewColumnSelector(this.lvNews, this.FormID, SignalsManager.FormType.News);
            
            colSelector.MaxHeight = 100;
            colSelector.Width = 110;
        }
        public void UploadSymbolLists()
        { }
        [SecurityPermissionAttribute(SecurityAction.LinkDemand)]
        protected override void WndProc(ref Message m)
        {
            // Passes every message to the base class unchanged.
            base.WndProc(ref m);
        }
        

        /// <summary>
        /// The parent form is known only once the control is created, so the closing hook is
        /// attached here rather than in the constructor. When the control is hosted outside a Form,
        /// ParentForm is null and ShutDown is not reached this way; any exception while hooking is
        /// swallowed.
        /// </summary>
        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            try
            {
                if (this.ParentForm != null)
                    this.ParentForm.FormClosing += new FormClosingEventHandler(ParentForm_FormClosing);
            }
            catch { }
        }
        void ParentForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            ShutDown();
        }

        /// <summary>
        /// Freezing first makes any ProcessData call that runs on the UI thread afterwards drop its
        /// item. The timers are disposed and the grid is removed from SignalsManager before the
        /// table and binder are released and the grid is disposed. ResetDataGridView(false) leaves
        /// m_binder null, and nothing here rebuilds the grid.
        /// </summary>
        void ShutDown()
        {

            this.XFreeze = true;

             
            timer1.Enabled = false;
            timer1.Dispose();

            timer2.Enabled = false;
            timer2.Dispose();
            SignalsManager.Instance.RemoveNewsGrid(this.FormID, _streamingNews);
            ResetDataGridView(false);
            lvNews.Dispose();
            
        }

        /// <summary>
        /// Two palettes for the painter: black with white text and light-blue focus, or a
        /// Vista-style light grey with gradient blends. The branches set different properties, so
        /// after switching to white and back to black, the blends and the button border, fore and
        /// focus colours from the white branch remain. The menu is invalidated and refreshed so the
        /// new colours show at once.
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

                // Alpha 0, so the image margin gradient starts fully transparent.
                _tsPainter.MenuImageMarginGradientBegin = Color.FromArgb(0, 42, 42, 42);

                _tsPainter.MenuItemForeColor = Color.White;
                _tsPainter.MenuItemFocusedForeColor = Color.LightSkyBlue;
            }
            if (!_blackContextMenu)
            {
                // The blend maps positions along the gradient (0 to 1) to how far the colour has
                // moved toward the end colour. At 0.8 the factor is 1.0, fully the end colour, and
                // it falls back to 0.6 at the far edge.
                Blend cmsGrad = new Blend();
                cmsGrad.Positions = new float[] { 0.0f, 0.4f, 0.5f, 0.8f, 1.0f };
                cmsGrad.Factors = new float[] { 0.0f, 0.2f, 0.5f, 1.0f, 0.6f };
                _tsPainter.ToolStripGradientBlend = cmsGrad;
                _tsPainter.StatusStripGradientBlend = cmsGrad;
                _tsPainter.MenuStripGradientBlend = cmsGrad;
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
        /// Uses the bin folder under the hosting application path when app.ini exists there;
        /// otherwise it falls back to UserInfo.RunDirectory. The print handler passes the result to
        /// PrintDGV.
        /// </summary>
        public static string GetRealAppPath()
        {
            string basePath = System.Web.Hosting.HostingEnvironment.ApplicationPhysicalPath + "bin" + @"\";
            if (File.Exists(basePath + "app.ini") == false)
            {
                basePath = UserInfo.RunDirectory;
            }
            return basePath;

        }
        /// <summary>
        /// The order matters here. InitializeDataGridView creates the table and binder and binds
        /// them, so the eight generated columns exist before ZApplyXMLSettings lays them out. init
        /// then wires the menu handlers, and UpdateContextMenu applies the item visibility flags.
        /// The last line turns column auto-size off again after the saved layout has been applied.
        /// </summary>
        private void ZNewsActiveX_Load(object sender, EventArgs e)
        {
            InitializeDataGridView();

            if (_applyXMLSettingsOnStartUp) ZApplyXMLSettings();

            init();

            UpdateContextMenu();

            this.lvNews.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.None;
        }
       
        /// <summary>
        /// ResetDataGridView(true) must come first: it drops any old table and creates the
        /// BindingSource that the binding below assigns to. Columns created with only a name hold
        /// strings, so IDs, dates and times are stored as text.
        /// </summary>
        private void CreateNewsDataTable()
        {
            this.ResetDataGridView(true);
            m_dataTable = new DataTable("Table1");
            DataColumn IDColumn = new DataColumn("ID");
            DataColumn DateColumn = new DataColumn("Date");
            DataColumn TimeColumn = new DataColumn("Time");
            
            DataColumn SymbolColumn = new DataColumn("Symbol");

            DataColumn TypeColumn = new DataColumn("Type");

            DataColumn SourceColumn = new DataColumn("Source");

            DataColumn DescriptionColumn = new DataColumn("Description");

            DataColumn ResourceIDColumn = new DataColumn("ResourceID");

            m_dataTable.Columns.Add(IDColumn);
            m_dataTable.Columns.Add(DateColumn);
            m_dataTable.Columns.Add(TimeColumn);
            m_dataTable.Columns.Add(SymbolColumn);
            m_dataTable.Columns.Add(TypeColumn);
            m_dataTable.Columns.Add(SourceColumn);
            m_dataTable.Columns.Add(DescriptionColumn);
            m_dataTable.Columns.Add(ResourceIDColumn);

            
            m_binder.DataSource = m_dataTable;
            // With AutoGenerateColumns on, binding adds one grid column per table column in table
            // order, and each one passes through lvSignal_ColumnAdded.
            this.lvNews.DataSource = m_binder;

            DataGridViewTextBoxCell cellTemplate = new DataGridViewTextBoxCell();

            cellTemplate.Style.Alignment = DataGridViewContentAlignment.MiddleLeft;
            // Index 6 is Description in the table order (ID is 0 and ResourceID is 7). Its cells
            // get left alignment, overriding the centred default cell style.
            lvNews.Columns[6].CellTemplate = cellTemplate;
        }
        /// <summary>
        /// Builds the eight columns by hand in the same order as the table, with ID as an image
        /// column. Each Add raises lvSignal_ColumnAdded, which rewrites the properties by name:
        /// Date ends at width 100 and Time at 120 instead of the 1300 set here, and ID becomes 40
        /// wide.
        /// </summary>
        private void AddNewsColumns()
        {
            //ID
            DataGridViewImageColumn columnID1
                        = new DataGridViewImageColumn();
            columnID1.HeaderText = "ID";
            columnID1.Name = "ID";
            columnID1.DataPropertyName = "ID";
            columnID1.Visible = false;
            columnID1.Width = columnID1.MinimumWidth;


            //Date
            DataGridViewTextBoxColumn columnSignalID1
                        = new DataGridViewTextBoxColumn();
            columnSignalID1.HeaderText = "Date";
            columnSignalID1.Name = "Date";
            columnSignalID1.DataPropertyName = "Date";
            columnSignalID1.Visible = true;
            columnSignalID1.Width = 1300;
            columnSignalID1.ReadOnly = true;

            //Time
            DataGridViewTextBoxColumn columnSiteTimestamp1
                        = new DataGridViewTextBoxColumn();
            columnSiteTimestamp1.HeaderText = "Time"; ;
            columnSiteTimestamp1.Name = "Time";
            columnSiteTimestamp1.DataPropertyName = "Time";
            columnSiteTimestamp1.Visible = true;
            columnSiteTimestamp1.Width = 1300;
            columnSiteTimestamp1.ReadOnly = true;

            //Symbol
            DataGridViewTextBoxColumn columnSymbol5
                        = new DataGridViewTextBoxColumn();
            columnSymbol5.HeaderText = "Symbol";
            columnSymbol5.Name = "Symbol";
            columnSymbol5.DataPropertyName = "Symbol";
            columnSymbol5.Visible = true;
            columnSymbol5.Width = 80;
            columnSymbol5.ReadOnly = true;

            //Type
            DataGridViewTextBoxColumn columnType5
                        = new DataGridViewTextBoxColumn();
            columnType5.HeaderText = "Type";
            columnType5.Name = "Type";
            columnType5.DataPropertyName = "Type";
            columnType5.Visible = true;
            columnType5.Width = 70;
            columnType5.ReadOnly = true;

            //Source
            DataGridViewTextBoxColumn columnSource5
                        = new DataGridViewTextBoxColumn();
             columnSource5.HeaderText = "Source";
            columnSource5.Name = "Source";
            columnSource5.DataPropertyName = "Source";
            columnSource5.Visible = true;
            columnSource5.Width = 80;
            columnSource5.ReadOnly = true;

            //Description
            DataGridViewTextBoxColumn columnUserName1
                        = new DataGridViewTextBoxColumn();
            columnUserName1.HeaderText = "Description";
            columnUserName1.Name = "Description";
            columnUserName1.DataPropertyName = "Description";
            columnUserName1.Visible = true;
            columnUserName1.Width = 600;
            columnUserName1.ReadOnly = true;


            //ResourceID
            DataGridViewTextBoxColumn columnResourceID1
                        = new DataGridViewTextBoxColumn();
            columnResourceID1.HeaderText = "ResourceID";
            columnResourceID1.Name = "ResourceID";
            columnResourceID1.DataPropertyName = "ResourceID";
            columnResourceID1.Visible = false;
            columnResourceID1.Width = columnResourceID1.MinimumWidth;
            columnResourceID1.ReadOnly = true;

            lvNews.Columns.Add(columnID1);
            lvNews.Columns.Add(columnSignalID1);
            lvNews.Columns.Add(columnSiteTimestamp1);
            lvNews.Columns.Add(columnSymbol5);
            lvNews.Columns.Add(columnType5);
            lvNews.Columns.Add(columnSource5);
            lvNews.Columns.Add(columnUserName1);
             
            lvNews.Columns.Add(columnResourceID1);

            // Sorting is turned off on every column, so rows keep insertion order with the newest
            // first.
            for (int i = 0; i < lvNews.Columns.Count; i++)
            {
                lvNews.Columns[i].SortMode = DataGridViewColumnSortMode.NotSortable;
            }
            
        }
        /// <summary>
        /// Wires the context menu handlers; Load calls it once after the grid is built. Each
        /// handler first closes the clicked item's dropdown, if it has one, before acting.
        /// </summary>
        private void init()
        {
            SignalsManager.Instance.AddVideoMenuOptions(tsmSUPVideo); //load menu options in Support and Video
            #region support
            // Each support item opens its page with the shell's default handler for the address.
            tsmSUPContactUs.Click += (sender, e) =>
            {
                System.Diagnostics.Process.Start("http://www.newsvendor.example/contact-us.cfm");
            };
            tsmSUPLiveChat.Click += (sender, e) =>
            {
                System.Diagnostics.Process.Start("http://server.iad.liveperson.net/hc/LIVEPERSON_SITE_ID/?cmd=file&file=visitorWantsToChat&site=LIVEPERSON_SITE_ID&byhref=1&imageUrl=http://server.iad.liveperson.net/hcp/Gallery/ChatButton-Gallery/English/Small/1c");
                
            };
            #endregion

            // Toggles XFreeze, which also toggles Pause, so news that arrives while the screen is
            // frozen is dropped.
            tsmFreezeScreen.Click += (sender, e) =>
            {
                ToolStripMenuItem t = sender as ToolStripMenuItem;
                if (t != null)
                {
                    t.HideDropDown();
                }

                this.XFreeze = !this.XFreeze;
            };

            tsmFontColor.Click += (sender, e) =>
            {
                ToolStripMenuItem t = sender as ToolStripMenuItem;
                if (t != null)
                {
                    t.HideDropDown();
                }

                // Loads the grid properties dialog from BraraVo.dll the same way ZApplyXMLSettings
                // loads its settings type, reading the bytes first. The dialog type gets two
                // constructor arguments: the grid title, and an array holding the grid, a null
                // slot, the tab control and the app-data value as a string. The dialog is shown
                // modally only if the created object is a Form.
                string PropPath = Path.Combine(UserInfo.RunDirectory, "BraraVo.dll");
                FileInfo propFile = new FileInfo(PropPath);

                if (propFile.Exists && this.lvNews != null)
                {
                    BinaryReader br = new BinaryReader(File.Open(PropPath, FileMode.Open));

                    byte[] assbytes = br.ReadBytes((int)propFile.Length);
                    br.Close();

                    Assembly asm = Assembly.Load(assbytes);
                    Type dialogType = asm.GetType("BraraVo.BraraVoPropDialog");
                    string gridTitle = XStreamingNews ? "Streaming News" : "Query News";

                    object[] _passingArgs = { this.lvNews, null, this.TabControl ,SignalsManager.Instance.CommAppData.ToString() };
                    object o = Activator.CreateInstance(dialogType, new object[] { gridTitle, _passingArgs });

                    Form PControl = null;
                    if (o is Form)
                    {
                        PControl = (Form)o;
                        PControl.ShowDialog();
                    }
                }

            };

            tsmPrintData.Click += (sender, e) =>
            {
                ToolStripMenuItem t = sender as ToolStripMenuItem;
                if (t != null)
                {
                    t.HideDropDown();
                }

                // Freezes while printing so no row is inserted into m_dataTable while PrintDGV
                // walks the grid and table, then unfreezes. Any news that arrives in between is
                // dropped.
                this.XFreeze = true;
                PrintDGV.Print_DataGridView(this.lvNews, this.m_dataTable, GetRealAppPath());
                this.XFreeze = false;
            };

        }

        /// <summary>
        /// Host-supplied tab control passed to both BraraVo calls; it is null unless the host sets
        /// it.
        /// </summary>
        public Crownwood.Magic.Controls.TabControl TabControl { get; set; }

        /// <summary>
        /// Applies the saved grid layout from BraraVo.dll once, at load. The file is read into
        /// memory and the assembly is loaded from those bytes, so the DLL on disk is not held open.
        /// The title argument tells the settings code which grid this is. Any failure is ignored,
        /// and the startup flag is cleared even when the file is missing.
        /// </summary>
        private void ZApplyXMLSettings()
        {
            string PropPath = Path.Combine(UserInfo.RunDirectory, "BraraVo.dll");
            FileInfo propFile = new FileInfo(PropPath);

            if (propFile.Exists && this.lvNews != null)
            {
                try
                {
                    BinaryReader br = new BinaryReader(File.Open(PropPath, FileMode.Open));

                    byte[] assbytes = br.ReadBytes((int)propFile.Length);
                    br.Close();

                    Assembly asm = Assembly.Load(assbytes);
                    Type t = asm.GetType("BraraVo.ExStuff");

                    // InvokeMember binds by this argument list, so the grid, the title and the tab
                    // control must stay in this order and count for ExApplyXMLSettings to be
                    // matched.
                    object[] _passingArgs = { this.lvNews, "Streaming News", this.TabControl };
                    if (this.XStreamingNews == false)
                    {
                        _passingArgs[1] = "Query News";
                    }

                    // Activator.CreateInstance(t) needs a public parameterless constructor on
                    // ExStuff.
                    object o = Activator.CreateInstance(t);
                    t.InvokeMember("ExApplyXMLSettings", BindingFlags.InvokeMethod, null, o, _passingArgs);
                }
                catch { }

            }
            _applyXMLSettingsOnStartUp = false;

        }

        /// <summary>
        /// Shows or hides the freeze, font/colour and print items from their flags; the change is
        /// visible the next time the menu opens.
        /// </summary>
        private void UpdateContextMenu()
        {
            tsmFreezeScreen.Visible = _xmenuFreezeScreen;
            tsmFontColor.Visible = _xmenuFontColor;
            tsmPrintData.Visible = _xmenuPrintData;
        }

        /// <summary>
        /// Overrides several designer settings at load. The border becomes None, and the rows style
        /// is replaced by one whose font, the one named columnHeaderFont, is Trebuchet MS 11 bold.
        /// Selection becomes black text on white, and alternate rows get the dark grey RGB
        /// 30,30,30. It finishes by building the table and binding it.
        /// </summary>
        private void InitializeDataGridView()
        {
            DataGridViewCellStyle dgvCSS2 = new DataGridViewCellStyle();
            DataGridViewCellStyle dgvCSdefaultColumnHeaders = new DataGridViewCellStyle();
            DataGridViewCellStyle dgvCSdefaultColHeader = new DataGridViewCellStyle();
            DataGridViewCellStyle dgvCSrowsDefault = new DataGridViewCellStyle();
            Font columnHeaderFont = new System.Drawing.Font("Trebuchet MS", 11F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));

            dgvCSS2.Font = columnHeaderFont;
            // This replaces the whole RowsDefaultCellStyle object, so the designer's centred
            // alignment for rows is dropped; the colours set below go onto the new object.
            lvNews.RowsDefaultCellStyle = dgvCSS2;

            lvNews.Dock = System.Windows.Forms.DockStyle.Fill;

            lvNews.BackgroundColor = System.Drawing.Color.Black;
            lvNews.BorderStyle = System.Windows.Forms.BorderStyle.None;
            lvNews.RowHeadersVisible = false;
            lvNews.AllowUserToAddRows = false;
            lvNews.AllowUserToDeleteRows = false;
            lvNews.AllowUserToOrderColumns = true;
            lvNews.ReadOnly = true;
            lvNews.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            lvNews.MultiSelect = false;
            lvNews.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.None;
            lvNews.AllowUserToResizeColumns = true;
            lvNews.AllowUserToResizeRows = false;
            lvNews.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;

            lvNews.DefaultCellStyle.SelectionBackColor = System.Drawing.Color.White;
            lvNews.DefaultCellStyle.SelectionForeColor = System.Drawing.Color.Black;

            lvNews.RowHeadersDefaultCellStyle.SelectionBackColor = System.Drawing.Color.Empty;

            lvNews.RowsDefaultCellStyle.BackColor = System.Drawing.Color.Black;
            lvNews.RowsDefaultCellStyle.ForeColor = System.Drawing.Color.White;

            lvNews.AlternatingRowsDefaultCellStyle.BackColor = Color.FromArgb(30, 30, 30);
            lvNews.AlternatingRowsDefaultCellStyle.ForeColor = System.Drawing.Color.White;

            lvNews.RowHeadersDefaultCellStyle.BackColor = System.Drawing.Color.Black;
            
            CreateNewsDataTable();
        }


        /// <summary>
        /// Entry point for each news item, callable from any thread. The grid may be touched only
        /// on its UI thread, so a call from another thread posts itself back with BeginInvoke and
        /// returns at once without waiting; posted items are then handled on the UI thread.
        /// </summary>
        public void ProcessData(Zenronex.NewsEntity newsEntity)
        {
            if (lvNews.InvokeRequired)
            {
                lvNews.BeginInvoke(new Action<Zenronex.NewsEntity>(ProcessData), new object[] { newsEntity });
                return;
            }

            try
            {
                // Binding and layout are suspended for the whole insert and trim. The finally
                // block resumes both on every path, including the Pause return just below.
                m_binder.SuspendBinding();
                lvNews.SuspendLayout();
                // Counts every item that reaches the UI thread, including ones dropped while
                // paused, so visible IDs can have gaps. If the last shown row has ID 10 and three
                // items arrive during a freeze, the next shown row gets ID 14.
                iRowID++;

                if (Pause) return;

                lock (syncRoot)
                {
                    // Saved before the insert and restored in finally when it is above 0. The
                    // first displayed index stays the same, so because the new row goes in at
                    // index 0, the rows in view shift down by one.
                    scrollPosition = lvNews.FirstDisplayedScrollingRowIndex;
                    DataRow row = m_dataTable.NewRow();
                    bool bWasError = false;
                    try
                    {
                        // The row is placed at the top before its fields are filled, so the newest
                        // item comes first. If any assignment below fails, the catch block removes
                        // the row at index 0 again.
                        m_dataTable.Rows.InsertAt(row, 0);
                        row["ID"] = iRowID;

                        row["Date"] = newsEntity.Date;
                        row["Time"] = newsEntity.Time;

                        row["Symbol"] = newsEntity.Symbol;

                        List<string> typeToDisplay = new List<string>();
                        // Type holds one or more category codes separated by '~'. Each code is
                        // replaced by its Display name from
                        // NewsConstants.NewsCategoriesAndSources, and the names are joined with
                        // commas. For example, codes "A~B" whose display names are "Earnings" and
                        // "Merger" become "Earnings,Merger".
                        string[] parts = newsEntity.Type.Split('~');
                        foreach (string part in parts)
                        {
                            typeToDisplay.Add(NewsConstants.NewsCategoriesAndSources[part].Display);
                        }
                        row["Type"] = string.Join(",", typeToDisplay.ToArray());

                        row["Source"] = newsEntity.Source;
                        // The sources listed below show their headline only if the user holds the
                        // matching permission. Any other source, including an empty one, always
                        // shows the description.
                        bool fullStory = true;
                        switch (newsEntity.Source)
                        {
                            case "BF":
                                if (!ZenronexUser.Instance.UserInfo.UserPerms.Contains(Zenronex.Data.UserPermissions.Perms.INTELREPORTWINDOWS))
                                    fullStory = false;
                                break;
                            case "FW":
                                if (!ZenronexUser.Instance.UserInfo.UserPerms.Contains(Zenronex.Data.UserPermissions.Perms.COMPANYFILINGSWINDOWS))
                                    fullStory = false;
                                break;
                            case "ED":
                                if (!ZenronexUser.Instance.UserInfo.UserPerms.Contains(Zenronex.Data.UserPermissions.Perms.EDGARONLINEWINDOWS))
                                    fullStory = false;
                                break;
                            case "SI":
                                if (!ZenronexUser.Instance.UserInfo.UserPerms.Contains(Zenronex.Data.UserPermissions.Perms.STOCKINVESTORWINDOWS))
                                    fullStory = false;
                                break;
                            case "BZ":
                                if (!ZenronexUser.Instance.UserInfo.UserPerms.Contains(Zenronex.Data.UserPermissions.Perms.BENZINGAWINDOWS))
                                    fullStory = false;
                                break;
                        }
                         
                        if (fullStory)
                        {
                            row["Description"] = newsEntity.Description;
                        }
                        else
                        {
                            row["Description"] = "Upgrade at www.newsvendor.example to view headline and full story content";
                        }
                        row["ResourceID"] = newsEntity.ResourceID ;
                         
                    }
                    catch
                    {
                        bWasError = true;
                        Console.WriteLine("error on sig add");
                    }
                    // Undoes the early insert: with no sort on the binder, its index 0 is the row
                    // just added at the top of the table. A failure while removing it is ignored.
                    if (bWasError)
                    {
                        bWasError = false;
                        try
                        {
                            m_binder.RemoveAt(0);
                        }
                        catch { }
                    }

                }
                {
                    try
                    {
                        // Trims from the bottom, where the oldest rows sit. The loop stops above
                        // maxShowSignal, so maxShowSignal + 1 rows remain: with a cap of 5000 and
                        // 5003 rows, indexes 5002 and 5001 are removed and 5001 rows stay.
                        if (m_binder.Count > maxShowSignal && m_binder.Count - maxShowSignal > 0)
                        {

                            for (int ii = m_binder.Count - 1; ii > maxShowSignal; ii--)
                            {
                                m_binder.RemoveAt(ii);
                            }
                        }
                    }
                    catch { }
                }
            }
            catch (Exception ex)
            {
                System.Console.Write(ex.Message + " -- " + ex.StackTrace + " -- " + ex.Source);
            }
            finally
            {
                // The scroll position is restored only when the saved index is above 0, so a grid
                // showing its top row keeps showing the top, where the new item is.
                if (scrollPosition > 0) lvNews.FirstDisplayedScrollingRowIndex = scrollPosition;
                m_binder.ResumeBinding();
                lvNews.ResumeLayout();
            }
        }

        /// <summary>
        /// Drops the current table and unbinds both the grid and the binder. With bSetNew true, a
        /// fresh BindingSource is created for CreateNewsDataTable to bind; with false, m_binder
        /// stays null, as ShutDown leaves it. The forced collection runs after every reference here
        /// has been cleared.
        /// </summary>
        private void ResetDataGridView(bool bSetNew)
        {
            if (m_dataTable != null)
            {
                m_dataTable.Clear();
                m_dataTable = null;
            }
            lvNews.DataSource = null;
            if (m_binder != null)
            {
                m_binder.DataSource = null;
            }
            m_binder = null;

            GC.Collect();

            if (bSetNew) m_binder = new BindingSource();
        }
        /// <summary>
        /// Stops updates without tearing anything down. Freezing makes ProcessData drop items and
        /// timer1 is disabled, but the grid, the table and the SignalsManager registration remain,
        /// unlike in ShutDown.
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

        

        
        void ShowForm(Form pForm)
        {
               
                pForm.ShowDialog();

        }

        /// <summary>
        /// Writes the full name of each assembly loaded in the current AppDomain to the console;
        /// nothing is shown on screen.
        /// </summary>
        void ShowBraraVo()
        {
            AppDomain thisDomain = AppDomain.CurrentDomain;
            System.Reflection.Assembly[] loadedAssemblies = thisDomain.GetAssemblies();
            foreach (System.Reflection.Assembly thisAssembly in loadedAssemblies)
            {
                Console.WriteLine("Loaded: {0}", thisAssembly.FullName);
            }
        }

        private void SignalScanX_FormClosing(object sender, FormClosingEventArgs e)
        {
        }

        /// <summary>
        /// Forces a full collection and waits for finalizers so the objects they release can be
        /// reclaimed. On NT-family Windows it then asks the OS to trim the working set; trimmed
        /// pages are faulted back in when next touched.
        /// </summary>
        public void FlushMemory()
        {
            // Collect all generations of memory.
            System.GC.Collect();
            System.GC.WaitForPendingFinalizers();

            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                SetProcessWorkingSetSize(System.Diagnostics.Process.GetCurrentProcess().Handle, -1, -1);
            }
        }

        /// <summary>
        /// Decrements the COM reference count held by obj's runtime-callable wrapper. A failure is
        /// shown to the user in a message box, and a collection runs either way.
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

        /// <summary>
        /// Asks for a target file, then renders the grid as an HTML table: one row of column header
        /// texts, then one row per grid row with each cell's value and pixel width. Cancelling the
        /// dialog leaves the name empty, and the length check returns before any markup is built.
        /// </summary>
        protected void Export2PDF()
        {
            // This name is replaced by the control's Name before the dialog opens.
            saveFileDialog1.FileName = "GridViewExport.pdf";

            //Set file name and filter for the Save File Dialog.
            saveFileDialog1.FileName = this.Name;
            saveFileDialog1.Filter = "PDF Files (*.pdf)|*.pdf|All Files (*.*)|*.*";
            saveFileDialog1.FilterIndex = 1;
            saveFileDialog1.RestoreDirectory = true;

            string fileName = string.Empty;

            if (saveFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                fileName = saveFileDialog1.FileName;
            }
            if (fileName.Length < 2) return;

            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            //table header
            sb.AppendLine("<html><body><table>");

            //build grid headers first
            sb.AppendLine("  <tr>");

            foreach (DataGridViewColumn dc in this.lvNews.Columns)
            {
                sb.AppendLine("    <td>" + dc.HeaderText + "</td>");
            }

            sb.AppendLine("  </tr>");
            //now build grid contents

            if (this.lvNews.Rows.Count > 0)
            {
                foreach (DataGridViewRow dgvr in this.lvNews.Rows)
                {
                    sb.AppendLine("  <tr>");
                    foreach (DataGridViewCell cel in dgvr.Cells)
                    {
                        sb.AppendLine("    <td width=\"" + cel.Size.Width + "px\">" + cel.Value + "</td>");
                    }
                    sb.AppendLine("  </tr>");
                }
            }
            else
            {
                sb.AppendLine("  </tr>");
            }

            //close table and page
            sb.AppendLine("</table></body></html>");
        }

        public void setAdapterDllPtr(IntPtr i_AdapterDllPtr)
        {
            m_AdapterDllPtr = i_AdapterDllPtr;
        }

        /// <summary>
        /// Replaces the control's context menu with one whose items cms_Opening rebuilds every time
        /// it opens.
        /// </summary>
        private void BuildContextMenuStrip()
        {
            xContextMenuStrip = new ContextMenuStrip();
            xContextMenuStrip.Opening += new CancelEventHandler(cms_Opening);
            this.ContextMenuStrip = xContextMenuStrip;
        }

        /// <summary>
        /// Clears the menu before adding so the three placeholder items don't pile up across
        /// openings; leaving Cancel false lets the menu show.
        /// </summary>
        private void cms_Opening(object sender, CancelEventArgs e)
        {
            xContextMenuStrip.Items.Clear();
            xContextMenuStrip.Items.Add("1");
            xContextMenuStrip.Items.Add("2");
            xContextMenuStrip.Items.Add("3");
            e.Cancel = false;
        }

        /// <summary>
        /// SendMessage waits until the target window has processed the message, so this handler
        /// blocks while the host handles it.
        /// </summary>
        private void SendEvent2Cpp(object sender, EventArgs e)
        {
            SendMessage(m_AdapterDllPtr.ToInt32(), DOT_NET_BUTTON_PRESSED, IntPtr.Zero, IntPtr.Zero);
        }

        /// <summary>
        /// Called during COM registration with the class's full registry key. The HKEY_CLASSES_ROOT
        /// prefix is stripped because OpenSubKey on Registry.ClassesRoot takes a path relative to
        /// that hive. The empty Control subkey marks the class as an ActiveX control, and the
        /// CodeBase value under InprocServer32 lets COM locate this assembly by its file path.
        /// </summary>
        [ComRegisterFunction()]
        public static void RegisterClass(string i_Key)
        {
            StringBuilder sb = new StringBuilder(i_Key);
            sb.Replace(@"HKEY_CLASSES_ROOT\", "");
            RegistryKey Key = Registry.ClassesRoot.OpenSubKey(sb.ToString(), true);
            RegistryKey ctrl = Key.CreateSubKey("Control");
            ctrl.Close();
            RegistryKey inprocServer32 = Key.OpenSubKey("InprocServer32", true);
            inprocServer32.SetValue("CodeBase", Assembly.GetExecutingAssembly().CodeBase);
            inprocServer32.Close();
            
            Key.Close();
        }

        /// <summary>
        /// Runs during COM unregistration to undo RegisterClass. With false as the second argument,
        /// DeleteSubKey does not throw when the subkey is already gone.
        /// </summary>
        [ComUnregisterFunction()]
        public static void UnregisterClass(string i_Key)
        {
            StringBuilder sb = new StringBuilder(i_Key);
            sb.Replace(@"HKEY_CLASSES_ROOT\", "");
            RegistryKey Key = Registry.ClassesRoot.OpenSubKey(sb.ToString(), true);
            Key.DeleteSubKey("Control", false);
            RegistryKey inprocServer32 = Key.OpenSubKey("InprocServer32", true);
            inprocServer32.DeleteSubKey("CodeBase", false);
            Key.Close();
        }

        private void lvSignal_SelectionChanged(object sender, EventArgs e)
        {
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
        }

        private void ZSignalActiveX_EnabledChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Runs for every column added to the grid, whether generated from the table or added by
        /// hand. It sets header text, binding, visibility and width by column name and turns
        /// sorting off. ID and ResourceID are hidden, names not listed keep their defaults, and ID
        /// is the only listed column not marked read-only here.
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
                case "Date":
                    e.Column.HeaderText = "Date";
                    e.Column.DataPropertyName = "Date";
                    e.Column.Visible = true;
                    e.Column.Width = 100;
                    e.Column.ReadOnly = true;
                    e.Column.SortMode = DataGridViewColumnSortMode.NotSortable;

                    break;
                case "Time":
                    e.Column.HeaderText = "Time";
                    e.Column.DataPropertyName = "Time";
                    e.Column.Visible = true;
                    e.Column.Width = 120;
                    e.Column.ReadOnly = true;
                    e.Column.SortMode = DataGridViewColumnSortMode.NotSortable;
                    break;
                case "Symbol":
                    e.Column.HeaderText = "Symbol";
                    e.Column.DataPropertyName = "Symbol";
                    e.Column.Visible = true;
                    e.Column.Width = 80;
                    e.Column.ReadOnly = true;
                    e.Column.SortMode = DataGridViewColumnSortMode.NotSortable;
                    break;
                case "Type":

                    e.Column.HeaderText = "Type";
                    e.Column.DataPropertyName = "Type";
                    e.Column.Visible = true;
                    e.Column.Width = 70;
                    e.Column.ReadOnly = true;
                    e.Column.SortMode = DataGridViewColumnSortMode.NotSortable;
                    break;
                case "Source":
                    e.Column.HeaderText = "Source";
                    e.Column.DataPropertyName = "Source";
                    e.Column.Visible = true;
                    e.Column.Width = 80;
                    e.Column.ReadOnly = true;
                    e.Column.SortMode = DataGridViewColumnSortMode.NotSortable;

                    break;
                case "Description":
                    e.Column.HeaderText = "Description";
                    e.Column.DataPropertyName = "Description"; 
                    e.Column.Visible = true;
                    e.Column.Width = 600;
                    e.Column.ReadOnly = true;
                    e.Column.SortMode = DataGridViewColumnSortMode.NotSortable;
                    break;
                case "ResourceID":
                    e.Column.HeaderText = "ResourceID";
                    e.Column.DataPropertyName = "ResourceID";
                    e.Column.Visible = false;
                    e.Column.Width = e.Column.MinimumWidth;
                    e.Column.ReadOnly = true;
                    e.Column.SortMode = DataGridViewColumnSortMode.NotSortable;
                    break;
                default:
                    break;
            }


        }



        /// <summary>
        /// Double-clicks on the header have row index -1 and are ignored.
        /// </summary>
        private void lvSignal_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        { 
   
            if (e.RowIndex >= 0)
            {
                // Cells are read by column name, so this keeps working after the user drags the
                // columns into another order.
                string resourceID = this.lvNews.Rows[e.RowIndex].Cells["ResourceID"].Value.ToString();
                string symbol = this.lvNews.Rows[e.RowIndex].Cells["Symbol"].Value.ToString();
                string source = this.lvNews.Rows[e.RowIndex].Cells["Source"].Value.ToString();
                string description = this.lvNews.Rows[e.RowIndex].Cells["Description"].Value.ToString();
                
                // The host callback receives the symbol and description first, before any
                // permission check.
                if (OnCellContentClick != null)
                {
                    OnCellContentClick.Invoke(symbol, description);
                }

                // Same source-to-permission table as in ProcessData; the two switches must be kept
                // alike. For an entitled source, the full story is requested by symbol and
                // ResourceID. Otherwise the callback is called a second time with a subscription
                // notice appended, so a restricted row reaches the callback twice.
                bool fullStory = true;
                switch (source)
                {
                    case "BF":
                        if (!ZenronexUser.Instance.UserInfo.UserPerms.Contains(Zenronex.Data.UserPermissions.Perms.INTELREPORTWINDOWS))
                            fullStory = false;
                        break;
                    case "FW":
                        if (!ZenronexUser.Instance.UserInfo.UserPerms.Contains(Zenronex.Data.UserPermissions.Perms.COMPANYFILINGSWINDOWS))
                            fullStory = false;
                        break;
                    case "ED":
                        if (!ZenronexUser.Instance.UserInfo.UserPerms.Contains(Zenronex.Data.UserPermissions.Perms.EDGARONLINEWINDOWS))
                            fullStory = false;
                        break;
                    case "SI":
                        if (!ZenronexUser.Instance.UserInfo.UserPerms.Contains(Zenronex.Data.UserPermissions.Perms.STOCKINVESTORWINDOWS))
                            fullStory = false;
                        break;
                    case "BZ":
                        if (!ZenronexUser.Instance.UserInfo.UserPerms.Contains(Zenronex.Data.UserPermissions.Perms.BENZINGAWINDOWS))
                            fullStory = false;
                        break;
                }
                if (fullStory)
                {
                    SignalsManager.Instance.NEWS_CLIENT.SendQueryStory(symbol, resourceID);
                }
                else if (OnCellContentClick != null)
                {
                    OnCellContentClick.Invoke(symbol, description + Environment.NewLine + Environment.NewLine + "You are not subscribed to receive the full news story.  " + Environment.NewLine + Environment.NewLine + "Please go to http://www.newsvendor.example if you would like to subscribe.");
                }

            }
        }

        #region Designer
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.Timer timer2;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private GarteNorDataGridView lvNews;
        private System.Windows.Forms.ContextMenuStrip cmsSignalScanBody;
        private System.Windows.Forms.ToolStripMenuItem tsmFreezeScreen;
        private System.Windows.Forms.ToolStripMenuItem tsmFontColor;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem tsmPrintData;
        private System.Windows.Forms.ColorDialog colorDialog1;
        /// <summary>
        /// Built by BuildContextMenuStrip; it is separate from cmsSignalScanBody, which
        /// lvSignal_MouseUp shows.
        /// </summary>
        private ContextMenuStrip xContextMenuStrip;

        /// <summary>
        /// Called with (symbol, text) from lvSignal_CellDoubleClick; when it is null, those calls
        /// are skipped.
        /// </summary>
        public Action<string, string> OnCellContentClick;//handles cell clicks on the client side
        private ToolStripDropDownButton toolStripDropDownButton3;
        private ToolStripMenuItem tsmSUPLiveChat;
        private ToolStripMenuItem tsmSUPContactUs;
        private ToolStripMenuItem tsmSUPVideo;
        
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The container holds timer1, timer2 and cmsSignalScanBody; the grid, being a child
            // control, is disposed by base.Dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Designer-built layout: two timers, a save dialog, and the context menu with Freeze, Font
        /// / Color, a separator, Print and a Support dropdown. It also builds the grid with its
        /// cell styles and event wiring. InitializeDataGridView overrides several grid settings at
        /// load, such as the Fixed3D border and the centred rows style. Both CellDoubleClick and
        /// CellMouseDoubleClick are wired, so one double-click on a cell runs both
        /// lvSignal_CellDoubleClick and lvSignal_CellMouseDoubleClick.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ZNewsActiveX));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle9 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle10 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle11 = new System.Windows.Forms.DataGridViewCellStyle();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.timer2 = new System.Windows.Forms.Timer(this.components);
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.cmsSignalScanBody = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmFreezeScreen = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmFontColor = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmPrintData = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripDropDownButton3 = new System.Windows.Forms.ToolStripDropDownButton();
            this.tsmSUPLiveChat = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmSUPContactUs = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmSUPVideo = new System.Windows.Forms.ToolStripMenuItem();
            this.colorDialog1 = new System.Windows.Forms.ColorDialog();
            this.lvNews = new SignalActiveX.GarteNorDataGridView();
            this.cmsSignalScanBody.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lvNews)).BeginInit();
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
            this.tsmFreezeScreen,
            this.tsmFontColor,
            this.toolStripSeparator1,
            this.tsmPrintData,
            this.toolStripDropDownButton3});
            this.cmsSignalScanBody.Name = "cmsSignalScanBody";
            this.cmsSignalScanBody.Size = new System.Drawing.Size(184, 98);
            // 
            // tsmFreezeScreen
            // 
            this.tsmFreezeScreen.CheckOnClick = true;
            this.tsmFreezeScreen.Name = "tsmFreezeScreen";
            this.tsmFreezeScreen.Size = new System.Drawing.Size(183, 22);
            this.tsmFreezeScreen.Text = "Freeze Screen";
            // 
            // tsmFontColor
            // 
            this.tsmFontColor.Name = "tsmFontColor";
            this.tsmFontColor.Size = new System.Drawing.Size(183, 22);
            this.tsmFontColor.Text = "Font / Color Settings";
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
            this.tsmSUPVideo});
            this.toolStripDropDownButton3.Image = ((System.Drawing.Image)(resources.GetObject("toolStripDropDownButton3.Image")));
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
            // lvNews
            // 
            this.lvNews.AllowUserToAddRows = false;
            this.lvNews.AllowUserToDeleteRows = false;
            this.lvNews.AllowUserToOrderColumns = true;
            this.lvNews.AllowUserToResizeRows = false;
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle7.BackColor = System.Drawing.Color.Black;
            dataGridViewCellStyle7.ForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle7.SelectionBackColor = System.Drawing.Color.Silver;
            dataGridViewCellStyle7.SelectionForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle7.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.lvNews.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle7;
            this.lvNews.BackgroundColor = System.Drawing.Color.Black;
            this.lvNews.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle8.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle8.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.lvNews.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle8;
            this.lvNews.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewCellStyle9.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle9.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle9.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle9.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle9.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle9.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle9.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.lvNews.DefaultCellStyle = dataGridViewCellStyle9;
            this.lvNews.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvNews.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(90)))), ((int)(((byte)(90)))), ((int)(((byte)(90)))));
            this.lvNews.Location = new System.Drawing.Point(0, 0);
            this.lvNews.MultiSelect = false;
            this.lvNews.Name = "lvNews";
            this.lvNews.ReadOnly = true;
            dataGridViewCellStyle10.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle10.BackColor = System.Drawing.Color.Black;
            dataGridViewCellStyle10.Font = new System.Drawing.Font("Trebuchet MS", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle10.ForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle10.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle10.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle10.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.lvNews.RowHeadersDefaultCellStyle = dataGridViewCellStyle10;
            dataGridViewCellStyle11.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.lvNews.RowsDefaultCellStyle = dataGridViewCellStyle11;
            this.lvNews.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.lvNews.ShowCellErrors = false;
            this.lvNews.ShowRowErrors = false;
            this.lvNews.Size = new System.Drawing.Size(707, 416);
            this.lvNews.TabIndex = 16;
            this.lvNews.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lvSignal_MouseDown);
            this.lvNews.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.lvSignal_CellMouseClick);
            this.lvNews.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.lvSignal_CellDoubleClick);
            this.lvNews.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.lvSignal_ColumnHeaderMouseClick);
            this.lvNews.MouseUp += new System.Windows.Forms.MouseEventHandler(this.lvSignal_MouseUp);
            this.lvNews.CellMouseDoubleClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.lvSignal_CellMouseDoubleClick);
            this.lvNews.DataBindingComplete += new System.Windows.Forms.DataGridViewBindingCompleteEventHandler(this.lvSignal_DataBindingComplete);
            this.lvNews.SelectionChanged += new System.EventHandler(this.lvSignal_SelectionChanged);
            this.lvNews.ColumnAdded += new System.Windows.Forms.DataGridViewColumnEventHandler(this.lvSignal_ColumnAdded);
            // 
            // ZNewsActiveX
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.Controls.Add(this.lvNews);
            this.Name = "ZNewsActiveX";
            this.Size = new System.Drawing.Size(707, 416);
            this.Load += new System.EventHandler(this.ZNewsActiveX_Load);
            this.EnabledChanged += new System.EventHandler(this.ZSignalActiveX_EnabledChanged);
            this.cmsSignalScanBody.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.lvNews)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// On a right click anywhere but the column headers, shows the body menu at the click
        /// point, in grid coordinates.
        /// </summary>
        private void lvSignal_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                DataGridView.HitTestInfo hitTestInfo;
                //Get Click location
                hitTestInfo = lvNews.HitTest(e.X, e.Y);
                if (hitTestInfo.Type != DataGridViewHitTestType.ColumnHeader)
                {
                    this.cmsSignalScanBody.Show(lvNews, new Point(e.X, e.Y));
                }
            }
        }

        /// <summary>
        /// Needs a data row (index above -1), a subscriber and a non-empty grid. It freezes while
        /// the subscriber runs, so no row is inserted at index 0 to shift the clicked row. The row
        /// string joins non-null cell values and ends with '|': ID "7", Date "d1", Time "t1" and
        /// Symbol "ABC", with the other cells null, give "7|d1|t1|ABC|". If Symbol can't be read,
        /// it stays empty.
        /// </summary>
        private void lvSignal_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.RowIndex > -1 && this.OnDGVDoubleClick != null & lvNews.Rows.Count > 0)
            {
                this.XFreeze = true;
                StringBuilder rowString = new StringBuilder();
                String Symbol = "";
                try
                {
                    Symbol = lvNews.Rows[e.RowIndex].Cells["Symbol"].Value.ToString();
                }
                catch 
                {
                }
                for (int I = 0; I < lvNews.Rows[e.RowIndex].Cells.Count; I++)
                {
                    if (lvNews.Rows[e.RowIndex].Cells[I].Value != null)
                        rowString.Append(lvNews.Rows[e.RowIndex].Cells[I].Value.ToString() + "|");
                }
                DGVEventArgs args = new DGVEventArgs(rowString.ToString(), Symbol);
                OnDGVDoubleClick(this, args);
                this.XFreeze = false;
            }

        }
        /// <summary>
        /// Same steps as FlushMemory, kept private.
        /// </summary>
        private void XFlushMemory()
        {
            // Collect all generations of memory.
            System.GC.Collect();
            System.GC.WaitForPendingFinalizers();

            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                SetProcessWorkingSetSize(System.Diagnostics.Process.GetCurrentProcess().Handle, -1, -1);
            }
        }

        #region Private Members
        /// <summary>
        /// Shared by ProcessData's body and its finally block: saved before each insert and
        /// restored after it.
        /// </summary>
        private int scrollPosition = 0;
        /// <summary>
        /// Source of row IDs. ProcessData increments it for every item that reaches the UI thread,
        /// paused or not.
        /// </summary>
        int iRowID = 0;
        string SelectedRowID = "";
        #endregion

        /// <summary>
        /// Empties the table while timer1 is stopped, then restores the timer's previous enabled
        /// state. _freeze is written directly, so Pause is not changed and ProcessData keeps adding
        /// rows. The lock taken is the static signalEntityList's, not the syncRoot that ProcessData
        /// uses. After the clear, the grid is bound straight to m_dataTable instead of through
        /// m_binder.
        /// </summary>
        public void ClearGridView()
        {
            this._freeze = true;
            
            bool bTimer = timer1.Enabled;
            timer1.Enabled = false;
            lock (((System.Collections.ICollection)signalEntityList).SyncRoot)
            {
                this.m_dataTable.Clear();
                this.lvNews.DataSource = m_dataTable;
            }

            this._freeze = false;
            timer1.Enabled = bTimer;
             
        }
    }

}
