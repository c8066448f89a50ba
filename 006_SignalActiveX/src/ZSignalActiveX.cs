/*
 * Shows scan signals in a read-only grid, newest first, and its column set depends on
 * XSignalScanDisplay. Signals arrive on another thread through StartSendData, which passes them
 * with BeginInvoke to SendDataEvent. SetCell writes only the columns that the current mode has, so
 * one fill routine serves both layouts. SignalsManager applies the saved layout whenever the
 * columns are built, and the layout is saved back on a column move or resize, a mode change or the
 * form's closing, guarded by _loaded. A double-click raises OnDGVDoubleClick with the row's values
 * and its symbol.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Zenronex;
using Zenronex.Forms;

namespace SignalActiveX
{
    /// <summary>
    /// The signal-scan grid, and in its second mode (XSignalScanDisplay false) the "stocks moving
    /// on breaking news" grid. SignalsManager registers it per form ID and hands it each signal
    /// of its form through StartSendData; the newest signal is put at the top. The column layout
    /// is kept by SignalsManager under FormType.Signal or FormType.BreakingNews.
    /// </summary>
    public class ZSignalActiveX : UserControl, ISignalInterface
    {
        public delegate void OnTBItemSelectHandler(object sender, EventArgs e);
        public delegate void OnDGVDoubleClickHandler(object sender, DGVEventArgs e);

        /// <summary>
        /// Raised only for a double-click on a data row, and only when a handler is attached.
        /// </summary>
        public event OnDGVDoubleClickHandler OnDGVDoubleClick;

        /// <summary>
        /// The scan every breaking-news grid sends: the default scan limited to stocks with news
        /// (news filter 20000 at 0: a news time of any age), for form 0.
        /// </summary>
        public static string strConfigNews = "&0:1=0&0:2=0&0:3=0&0:4=0&0:5=0&0:6=0&0:229=0&0:230=0&0:218=0&0:219=0&0:20000=0&0:20500=&0:10021=0&0:10003=0&0:10022=0&0:10002=0&0:10020=0";

        /// <summary>
        /// Shared by every grid of this class; each grid keeps at most this many rows.
        /// </summary>
        public static int maxShowSignal = 5000;

        /// <summary>The grid's columns: name, header text, width.</summary>
        private static readonly Tuple<string, string, int>[] SignalColumns =
        {
            Tuple.Create("Time", "Time", 80), Tuple.Create("Symbol", "Symbol", 80),
            Tuple.Create("Description", "Signal", 260), Tuple.Create("LastPrice", "Last Price", 80),
            Tuple.Create("NetChange", "Net Change", 80), Tuple.Create("PercentChange", "% Change", 80),
            Tuple.Create("Volume", "Volume", 90), Tuple.Create("Count", "Count", 60),
        };
        /// <summary>
        /// Breaking-news mode adds LastNews and NewsSource and drops NetChange and Count; values
        /// for columns the mode lacks are skipped by SetCell.
        /// </summary>
        private static readonly Tuple<string, string, int>[] NewsColumns =
        {
            Tuple.Create("Time", "Time", 80), Tuple.Create("Symbol", "Symbol", 80),
            Tuple.Create("LastPrice", "Last Price", 80), Tuple.Create("PercentChange", "% Change", 80),
            Tuple.Create("Volume", "Volume", 90), Tuple.Create("LastNews", "Last News", 100),
            Tuple.Create("NewsSource", "Source", 80), Tuple.Create("Description", "Signal", 220),
        };

        public bool Pause = false;
        /// <summary>
        /// The scan filter for this form, replaced by the dialog's SignalsFilter when the user
        /// presses OK in SetScanConfig.
        /// </summary>
        public string strConfigSignal = GridProperties.DefaultConfig;
        private string _strConfigForWebpage = "";
        /// <summary>
        /// The dialog sees this string with the form's prefix rewritten: for form 3, "&amp;3:1=0"
        /// is shown as "&amp;0:1=0".
        /// </summary>
        internal string strConfigForWebPage { get { return _strConfigForWebpage; } set { _strConfigForWebpage = value; } }

        private readonly GarteNorDataGridView lvSignal = new GarteNorDataGridView();
        private readonly ContextMenuStrip cmsSignalScanBody = new ContextMenuStrip();
        private readonly ToolStripMenuItem tsmPause = new ToolStripMenuItem("Pause") { CheckOnClick = true };
        private readonly ToolStripMenuItem tsmScanSettings = new ToolStripMenuItem("Scan Settings");
        private readonly ToolStripMenuItem tsmFontColor = new ToolStripMenuItem("Font / Color Settings");
        private readonly ToolStripMenuItem tsmClear = new ToolStripMenuItem("Clear");
        private readonly ToolStripMenuItem tsmPrintData = new ToolStripMenuItem("Print / Export Data");
        private readonly ToolStripMenuItem tsmSupport = new ToolStripMenuItem("Support");
        private readonly ToolStripMenuItem tsmSUPVideo = new ToolStripMenuItem("Video Tutorials");
        private readonly DataGridViewColumnSelector cs;
        private tsPainter _tsPainter;
        private IntPtr m_AdapterDllPtr;
        private int _formID;
        /// <summary>
        /// Selects the column table, the layout type, the visibility of the scan settings item and
        /// the title passed to the font settings.
        /// </summary>
        private bool _signalScan = true;
        /// <summary>
        /// False before Load and while the columns are rebuilt, so the width and order events
        /// raised while building do not overwrite the saved layout.
        /// </summary>
        private bool _loaded;
        /// <summary>
        /// The default page; XSettingsUrl replaces it with a path under the run directory.
        /// </summary>
        private string _settingsUrl = Path.Combine(Zenronex.Data.UserInfo.RunDirectory, @"Settings\_filterX.htm");

        public ZSignalActiveX()
        {
            InitializeComponent();
            cs = new DataGridViewColumnSelector(lvSignal, FormID, SignalsManager.FormType.Signal);
            cs.MaxHeight = 350;
            cs.Width = 280;

            _tsPainter = new tsPainter();
            _tsPainter.Add(cmsSignalScanBody);
            _tsPainter.ToolTipDelayTime = 1500;
            _tsPainter.ToolTipVisibleTime = 2000;
            _tsPainter.MenuStyle = MenuType.Custom;
            _tsPainter.MenuBackGroundColor = Color.Black;
            _tsPainter.MenuForeColor = Color.White;
            _tsPainter.MenuFocusedForeColor = Color.LightSkyBlue;
            _tsPainter.MenuItemForeColor = Color.White;
            _tsPainter.MenuItemFocusedForeColor = Color.LightSkyBlue;
        }

        /// <summary>Setting FormID also retargets the column selector.</summary>
        public int FormID
        {
            get { return _formID; }
            set
            {
                _formID = value;
                cs.FormID = value;
            }
        }

        /// <summary>True for a signal scan, false for the breaking-news grid.</summary>
        public bool XSignalScanDisplay
        {
            get { return _signalScan; }
            set
            {
                // The old mode's layout is kept before the grid changes mode.
                if (_loaded && value != _signalScan)
                    SaveLayout();
                _signalScan = value;
                cs.FormType = LayoutType;
                // The scan settings item is hidden in breaking-news mode.
                tsmScanSettings.Visible = value;
                // Before Load the columns are left alone, since Load builds them for whatever mode
                // is set by then; after Load, setting the same mode again still rebuilds the
                // columns and clears the rows.
                if (_loaded)
                    BuildColumns();
            }
        }

        public bool BrazilScanDisplay { get; set; }

        /// <summary>The settings page the scan settings dialog shows, under the run directory.</summary>
        public string XSettingsUrl
        {
            get { return _settingsUrl; }
            // Path.Combine returns value unchanged when it is rooted, so an absolute path is kept
            // and a relative one is placed under the run directory.
            set { _settingsUrl = Path.Combine(Zenronex.Data.UserInfo.RunDirectory, value); }
        }

        private SignalsManager.FormType LayoutType
        {
            get { return _signalScan ? SignalsManager.FormType.Signal : SignalsManager.FormType.BreakingNews; }
        }

        /// <summary>
        /// Wires the menu and the grid; the print item sets Pause during printing and then restores
        /// its earlier value instead of always clearing it.
        /// </summary>
        private void InitializeComponent()
        {
            tsmSupport.DropDownItems.Add("Contact Us", null, (o, e) => System.Diagnostics.Process.Start("http://www.vendor.example/contact-us.cfm"));
            tsmSupport.DropDownItems.Add("Users Manual...", null, (o, e) => System.Diagnostics.Process.Start("http://www.vendor.example/download/GettingStartedImages/gettingstarted.htm"));
            tsmSupport.DropDownItems.Add(tsmSUPVideo);
            cmsSignalScanBody.Items.AddRange(new ToolStripItem[] { tsmPause, tsmScanSettings, tsmFontColor, tsmClear, new ToolStripSeparator(), tsmPrintData, tsmSupport });
            tsmPause.Click += (o, e) => Pause = tsmPause.Checked;
            tsmScanSettings.Click += (o, e) => SetScanConfig();
            tsmFontColor.Click += (o, e) => ShowFontColorDialog();
            tsmClear.Click += (o, e) => ClearGridView();
            tsmPrintData.Click += (o, e) =>
            {
                bool paused = Pause;
                Pause = true;
                PrintDGV.Print_DataGridView(lvSignal, null, Zenronex.Data.UserInfo.RunDirectory);
                Pause = paused;
            };

            lvSignal.Name = "lvSignal";
            lvSignal.Dock = DockStyle.Fill;
            lvSignal.AllowUserToAddRows = false;
            lvSignal.AllowUserToDeleteRows = false;
            lvSignal.AllowUserToOrderColumns = true;
            lvSignal.AllowUserToResizeRows = false;
            lvSignal.ReadOnly = true;
            lvSignal.RowHeadersVisible = false;
            lvSignal.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            lvSignal.MultiSelect = false;
            lvSignal.BackgroundColor = Color.Black;
            lvSignal.BorderStyle = BorderStyle.None;
            lvSignal.GridColor = Color.FromArgb(90, 90, 90);
            lvSignal.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.None;
            lvSignal.RowsDefaultCellStyle.Font = new Font("Trebuchet MS", 11F, FontStyle.Bold);
            lvSignal.RowsDefaultCellStyle.BackColor = Color.Black;
            lvSignal.RowsDefaultCellStyle.ForeColor = Color.Lime;
            lvSignal.AlternatingRowsDefaultCellStyle.BackColor = Color.FromArgb(30, 30, 30);
            lvSignal.DefaultCellStyle.SelectionBackColor = Color.White;
            lvSignal.DefaultCellStyle.SelectionForeColor = Color.Black;
            lvSignal.ColumnDisplayIndexChanged += (o, e) => SaveLayout();
            lvSignal.ColumnWidthChanged += (o, e) => SaveLayout();
            lvSignal.CellMouseDoubleClick += lvSignal_CellMouseDoubleClick;
            lvSignal.MouseUp += (o, e) =>
            {
                // Right clicks on the body open the menu; those on a header open the column list.
                if (e.Button == MouseButtons.Right && lvSignal.HitTest(e.X, e.Y).Type != DataGridViewHitTestType.ColumnHeader)
                    cmsSignalScanBody.Show(lvSignal, e.Location);
            };

            Controls.Add(lvSignal);
            Name = "ZSignalActiveX";
            Size = new Size(707, 416);
            Load += ZSignalActiveX_Load;
        }

        /// <summary>
        /// Builds the columns with the saved layout, then registers with SignalsManager, which
        /// gives the grid its stored config.
        /// </summary>
        private void ZSignalActiveX_Load(object sender, EventArgs e)
        {
            // The columns and the saved styles are in place before the grid is registered with
            // SignalsManager.
            BuildColumns();
            ZApplyXMLSettings();
            SignalsManager.Instance.AddGrid(this);
            SignalsManager.Instance.AddVideoMenuOptions(tsmSUPVideo);
            _loaded = true;
        }

        /// <summary>The columns of the current mode, then the layout saved for it.</summary>
        private void BuildColumns()
        {
            // _loaded is cleared so that removing and adding columns cannot save a half-built
            // layout, and the rows go too because old rows would not match the new columns.
            _loaded = false;
            lvSignal.Rows.Clear();
            lvSignal.Columns.Clear();
            foreach (var c in _signalScan ? SignalColumns : NewsColumns)
                lvSignal.Columns.Add(new DataGridViewTextBoxColumn { Name = c.Item1, HeaderText = c.Item2, Width = c.Item3, SortMode = DataGridViewColumnSortMode.NotSortable });
            // The saved layout of the current mode is applied through that mode's own
            // SignalsManager method, keyed by FormID.
            if (_signalScan)
                SignalsManager.Instance.SetSignalColOrder(lvSignal, FormID);
            else
                SignalsManager.Instance.SetBreakingNewsColOrder(lvSignal, FormID);
            _loaded = true;
        }

        private void SaveLayout()
        {
            if (!_loaded) return;
            if (_signalScan)
                SignalsManager.Instance.SaveSignalColOrder(FormID, lvSignal);
            else
                SignalsManager.Instance.SaveBreakingNewsColOrder(FormID, lvSignal);
        }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            // ParentForm is known only once the control is created on a form, so the closing hook
            // is attached here.
            if (ParentForm != null)
                ParentForm.FormClosing += ParentForm_FormClosing;
        }

        /// <summary>The layout is saved, then the grid leaves SignalsManager.</summary>
        private void ParentForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            SaveLayout();
            Pause = true;
            SignalsManager.Instance.RemoveGrid(FormID);
        }

        /// <summary>Called from the signal thread: the row is added on the control's thread.</summary>
        public void StartSendData(object sender, SignalEntityEx sgne)
        {
            // BeginInvoke queues the call without waiting, so the signal thread is not held up by
            // the UI, and the queued calls run in arrival order.
            if (InvokeRequired)
                BeginInvoke(new Action<object, SignalEntityEx>(SendDataEvent), sender, sgne);
            else
                SendDataEvent(sender, sgne);
        }

        /// <summary>
        /// Puts the signal at the top, coloured by net change (up Lime, none White, down Red);
        /// beyond maxShowSignal rows the oldest goes.
        /// </summary>
        public void SendDataEvent(object sender, SignalEntityEx sgne)
        {
            // Insert(0, 1) adds one empty row at the top, and SetCell then fills it cell by cell.
            lvSignal.Rows.Insert(0, 1);
            DataGridViewRow row = lvSignal.Rows[0];
            SetCell(row, "Time", sgne.TradeTime);
            SetCell(row, "Symbol", sgne.Symbol);
            SetCell(row, "Description", sgne.Description);
            // Prices and changes show two decimals, so 12.3 becomes "12.30"; Volume uses group
            // separators, so 1234567 becomes "1,234,567" in an en-US culture.
            SetCell(row, "LastPrice", sgne.LastPrice.ToString("0.00"));
            SetCell(row, "NetChange", sgne.NetChange.ToString("0.00"));
            SetCell(row, "PercentChange", sgne.PercentChange.ToString("0.00"));
            SetCell(row, "Volume", sgne.Volume.ToString("#,0"));
            SetCell(row, "Count", sgne.Count);
            SetCell(row, "LastNews", sgne.LastNewsTime);
            SetCell(row, "NewsSource", sgne.NewsSource);
            // The colour is taken from NetChange in both modes, even though breaking-news mode
            // does not show that column.
            row.DefaultCellStyle.ForeColor = sgne.NetChange > 0 ? Color.Lime : sgne.NetChange == 0 ? Color.White : Color.Red;

            if (lvSignal.Rows.Count > maxShowSignal)
                lvSignal.Rows.RemoveAt(lvSignal.Rows.Count - 1);
        }

        private void SetCell(DataGridViewRow row, string column, object value)
        {
            // A value for a column the current mode lacks is dropped.
            if (lvSignal.Columns.Contains(column))
                row.Cells[column].Value = value;
        }

        public void ClearGridView()
        {
            // Only the rows are cleared; the columns and the saved layout stay as they are.
            lvSignal.Rows.Clear();
        }

        /// <summary>
        /// Shows the scan settings dialog; on OK the new scan is stored for this form and sent
        /// to the server with the other forms' scans.
        /// </summary>
        public void SetScanConfig()
        {
            // The dialog is disposed when the using block ends, whether or not the user pressed
            // OK.
            using (SSSettings userSettings = new SSSettings(_settingsUrl, true, SignalsManager.Instance.GetSymbolLists(), new UploadSymbolListForm2()))
            {
                // The dialog works with form-0 keys, so this form's prefix is rewritten.
                SSSettings.UserConfigSettings = strConfigForWebPage.Replace("&" + FormID + ":", "&0:");
                if (userSettings.ShowDialog() == DialogResult.OK)
                {
                    strConfigSignal = userSettings.SignalsFilter;
                    strConfigForWebPage = SSSettings.UserConfigSettings;
                    // The form's previously sent config is reset before the new one is stored,
                    // both keyed by FormID.
                    SignalsManager.Instance.ResetSendConfig(FormID);
                    SignalsManager.Instance.setNewConfig(FormID, strConfigSignal, strConfigForWebPage);
                }
            }
        }

        private void lvSignal_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // A header double-click has row index -1, and such clicks, like those on a grid with
            // no handler, do nothing.
            if (e.RowIndex < 0 || OnDGVDoubleClick == null)
                return;
            var sb = new System.Text.StringBuilder();
            // Non-empty cells are joined in column index order, each followed by '|': a row with
            // only Time "09:31" and Symbol "XYZ" set gives "09:31|XYZ|".
            foreach (DataGridViewCell cell in lvSignal.Rows[e.RowIndex].Cells)
                if (cell.Value != null)
                    sb.Append(cell.Value + "|");
            // Convert.ToString turns the null from a missing Symbol column into an empty string.
            object symbol = lvSignal.Columns.Contains("Symbol") ? lvSignal.Rows[e.RowIndex].Cells["Symbol"].Value : null;
            OnDGVDoubleClick(this, new DGVEventArgs(sb.ToString(), Convert.ToString(symbol)));
        }

        private string GridTitle
        {
            // This title goes to both font and colour calls below.
            get { return _signalScan ? "Signal Scan" : "Breaking News"; }
        }

        /// <summary>Applies the font and colour settings saved through BraraVo.dll, if it is there.</summary>
        private void ZApplyXMLSettings()
        {
            string xFile = Path.Combine(Zenronex.Data.UserInfo.RunDirectory, "BraraVo.dll");
            if (!File.Exists(xFile))
                return;
            try
            {
                // Same reflective call as the Mad Picks grid, except that no tab control is passed
                // in the third slot; any exception is caught and the grid keeps its styles.
                Assembly a = Assembly.Load(File.ReadAllBytes(xFile));
                Type exStuff = a.GetType("BraraVo.ExStuff");
                object[] o = new object[] { lvSignal, null, null, SignalsManager.Instance.CommAppData.ToString() };
                exStuff.InvokeMember("ExApplyXMLSettings", BindingFlags.InvokeMethod, null, Activator.CreateInstance(exStuff), new object[] { GridTitle, o });
            }
            catch { }
        }

        /// <summary>Opens BraraVo.dll's font and colour dialog for the grid, if it is there.</summary>
        private void ShowFontColorDialog()
        {
            string xFile = Path.Combine(Zenronex.Data.UserInfo.RunDirectory, "BraraVo.dll");
            if (!File.Exists(xFile))
                return;
            Assembly a = Assembly.Load(File.ReadAllBytes(xFile));
            Type zBraraVo = a.GetType("BraraVo.BraraVoPropDialog");
            object[] o = new object[] { lvSignal, null, null, SignalsManager.Instance.CommAppData.ToString() };
            // The as-cast gives null when the created type is not a Form, and then no dialog is
            // shown.
            Form form = Activator.CreateInstance(zBraraVo, new object[] { GridTitle, o }) as Form;
            if (form != null)
                form.ShowDialog();
        }

        public void setAdapterDllPtr(IntPtr i_AdapterDllPtr)
        {
            m_AdapterDllPtr = i_AdapterDllPtr;
        }
    }
}
