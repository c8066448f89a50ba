/*
 * Shows Mad Picks messages in a read-only grid, newest first, capped at maxShowSignal rows. The
 * constructor subscribes to the channel through a form fiber, so ProcessData runs on the UI
 * thread; Dispose or the parent form's closing ends the subscription. Column visibility, width and
 * order come from SignalsManager when a column is added and again at Load. Once loading has
 * finished, each column move or resize saves the layout back. Font and colour settings are applied
 * through reflection from an optional assembly in the run directory.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Media;
using System.Reflection;
using System.Windows.Forms;
using Retlang.Channels;
using Retlang.Core;
using Retlang.Fibers;
using Zenronex;
using Zenronex.Data;

namespace SignalActiveX
{
    /// <summary>
    /// The Mad Picks alerts grid. Every pick published on Channels.MadPicksChannel is put at the
    /// top (time, kind, message); a "Connected" notice after a reconnect clears the grid, since
    /// the day's picks are replayed after it. A new pick that is not a replay plays Player while
    /// SoundOn is 1. The column layout is kept by SignalsManager under FormType.MadPicks.
    /// </summary>
    public class ZMadPicksGrid : UserControl
    {
        /// <summary>
        /// Shared by every grid of this class; rows beyond this count drop off the bottom.
        /// </summary>
        public static int maxShowSignal = 5000;

        private readonly GarteNorDataGridView lvMadPicks = new GarteNorDataGridView();
        private readonly ContextMenuStrip cmsMadPicks = new ContextMenuStrip();
        private readonly ToolStripMenuItem tsmFontColor = new ToolStripMenuItem("Font / Color Settings");
        private readonly ToolStripMenuItem tsmPrintData = new ToolStripMenuItem("Print / Export Data");
        private readonly DataGridViewColumnSelector cs;
        private readonly FormChannels _channels;
        private readonly IFiber _fiber;
        private IDisposable _unsubscriber;
        private tsPainter _tsPainter;
        private int _formID;
        /// <summary>
        /// Stays false until Load has applied the saved layout, so the width and order changes made
        /// while applying it are not saved back.
        /// </summary>
        private bool _loaded;

        public SoundPlayer Player = new SoundPlayer();

        /// <summary>1 plays Player on each new pick, 0 keeps quiet.</summary>
        [DefaultValue(1L)]
        public long SoundOn { get; set; } = 1;

        public Crownwood.Magic.Controls.TabControl TabControl { get; set; }

        /// <summary>Picks always arrive on their own thread; the setter keeps no value.</summary>
        public bool XAsynThread { get { return true; } set { } }

        public int XTimerInterval { get; set; } = 1000;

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

        public ZMadPicksGrid()
        {
            InitializeComponent();
            cs = new DataGridViewColumnSelector(lvMadPicks, FormID, SignalsManager.FormType.MadPicks);
            cs.MaxHeight = 150;
            cs.Width = 150;

            _tsPainter = new tsPainter();
            _tsPainter.Add(cmsMadPicks);
            _tsPainter.MenuStyle = MenuType.Custom;
            _tsPainter.MenuBackGroundColor = Color.Black;
            _tsPainter.MenuForeColor = Color.White;
            _tsPainter.MenuItemForeColor = Color.White;
            _tsPainter.MenuItemFocusedForeColor = Color.LightSkyBlue;

            // Picks reach ProcessData on this control's thread through the form fiber.
            _fiber = new FormFiber(this, new DefaultExecutor());
            _fiber.Start();
            _channels = SignalsManager.Instance.Channels;
            _unsubscriber = _channels.MadPicksChannel.SubscribeOnProducerThreads(
                new ChannelSubscription<MadPickMsg>(_fiber, x =>
                {
                    // Every message is counted here, including invalid ones and Connected notices,
                    // which ProcessData then skips.
                    SignalsManager.Instance.TotalSignals++;
                    ProcessData(null, x);
                }));
        }

        /// <summary>
        /// Adding the three columns raises ColumnAdded while FormID is still 0, so the layout first
        /// applied is the one stored for form 0; Load applies it again for the real FormID.
        /// </summary>
        private void InitializeComponent()
        {
            cmsMadPicks.Items.AddRange(new ToolStripItem[] { tsmFontColor, tsmPrintData });
            tsmFontColor.Click += tsmFontColor_Click;
            tsmPrintData.Click += (o, e) => PrintDGV.Print_DataGridView(lvMadPicks, null, Zenronex.Data.UserInfo.RunDirectory);

            lvMadPicks.Name = "lvMadPicks";
            lvMadPicks.Dock = DockStyle.Fill;
            lvMadPicks.AllowUserToAddRows = false;
            lvMadPicks.AllowUserToDeleteRows = false;
            lvMadPicks.AllowUserToOrderColumns = true;
            lvMadPicks.AllowUserToResizeRows = false;
            lvMadPicks.ReadOnly = true;
            lvMadPicks.RowHeadersVisible = false;
            lvMadPicks.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            lvMadPicks.MultiSelect = false;
            lvMadPicks.BackgroundColor = Color.Black;
            lvMadPicks.BorderStyle = BorderStyle.None;
            lvMadPicks.GridColor = Color.FromArgb(90, 90, 90);
            lvMadPicks.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
            lvMadPicks.RowsDefaultCellStyle.BackColor = Color.Black;
            lvMadPicks.RowsDefaultCellStyle.ForeColor = Color.White;
            lvMadPicks.RowsDefaultCellStyle.Font = new Font("Trebuchet MS", 10F, FontStyle.Bold);
            lvMadPicks.AlternatingRowsDefaultCellStyle.BackColor = Color.FromArgb(30, 30, 30);
            lvMadPicks.DefaultCellStyle.WrapMode = DataGridViewTriState.True;
            lvMadPicks.DefaultCellStyle.SelectionBackColor = Color.White;
            lvMadPicks.DefaultCellStyle.SelectionForeColor = Color.Black;
            lvMadPicks.ColumnAdded += lvMadPicks_ColumnAdded;
            lvMadPicks.Columns.Add(new DataGridViewTextBoxColumn { Name = "Time", HeaderText = "Time", Width = 120, SortMode = DataGridViewColumnSortMode.NotSortable });
            lvMadPicks.Columns.Add(new DataGridViewTextBoxColumn { Name = "Type", HeaderText = "Type", Width = 120, SortMode = DataGridViewColumnSortMode.NotSortable });
            lvMadPicks.Columns.Add(new DataGridViewTextBoxColumn { Name = "Message", HeaderText = "Message", AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill, SortMode = DataGridViewColumnSortMode.NotSortable });
            lvMadPicks.ColumnDisplayIndexChanged += (o, e) => SaveLayout();
            lvMadPicks.ColumnWidthChanged += (o, e) => SaveLayout();
            lvMadPicks.MouseUp += (o, e) =>
            {
                if (e.Button == MouseButtons.Right && lvMadPicks.HitTest(e.X, e.Y).Type != DataGridViewHitTestType.ColumnHeader)
                    cmsMadPicks.Show(lvMadPicks, e.Location);
            };

            Controls.Add(lvMadPicks);
            Name = "ZMadPicksGrid";
            Size = new Size(600, 400);
            Load += ZMadPicksGrid_Load;
        }

        /// <summary>
        /// Applies the saved layout of this form's columns, then registers the grid; from then on
        /// a column moved or resized is saved.
        /// </summary>
        private void ZMadPicksGrid_Load(object sender, EventArgs e)
        {
            // The grid is registered first, and then each column gets the layout stored for the
            // FormID known by now.
            SignalsManager.Instance.AddMadPicksGrid(this);
            foreach (DataGridViewColumn column in lvMadPicks.Columns)
                ApplySavedLayout(column);
            ZApplyXMLSettings();
            // Only from this point do column moves and resizes save the layout.
            _loaded = true;
        }

        private void lvMadPicks_ColumnAdded(object sender, DataGridViewColumnEventArgs e)
        {
            ApplySavedLayout(e.Column);
        }

        /// <summary>
        /// A width is applied only when a positive value is stored and the column is not Fill,
        /// because a Fill column follows the grid's width. A display index outside 0..count-1 is
        /// ignored, so a stored -1 leaves the column where it is.
        /// </summary>
        private void ApplySavedLayout(DataGridViewColumn column)
        {
            SignalsManager sm = SignalsManager.Instance;
            column.Visible = sm.GetColVisible(SignalsManager.FormType.MadPicks, FormID, column.Name);
            int width = sm.GetColWidth(SignalsManager.FormType.MadPicks, FormID, column.Name);
            if (width > 0 && column.AutoSizeMode != DataGridViewAutoSizeColumnMode.Fill)
                column.Width = width;
            int displayIndex = sm.GetColDisplayIndex(SignalsManager.FormType.MadPicks, FormID, column.Name);
            if (displayIndex >= 0 && displayIndex < lvMadPicks.Columns.Count)
                column.DisplayIndex = displayIndex;
        }

        private void SaveLayout()
        {
            if (_loaded)
                SignalsManager.Instance.SaveMadPicksColOrder(FormID, lvMadPicks);
        }

        /// <summary>
        /// ParentForm is known only once the control is created on a form, so the closing hook is
        /// attached here rather than in the constructor.
        /// </summary>
        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            if (ParentForm != null)
                ParentForm.FormClosing += (o, e) => _unsubscriber.Dispose();
        }

        /// <summary>
        /// Disposing ends the channel subscription first and then the fiber, so no more picks are
        /// queued for this control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _unsubscriber.Dispose();
                _fiber.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>Shows one pick; runs on the control's thread.</summary>
        internal void ProcessData(object sender, MadPickMsg pick)
        {
            // Invalid messages are dropped before their type is checked, so an invalid Connected
            // notice does not clear the grid.
            if (!pick.VALID)
                return;
            if (pick.TYPE == MadPickMsg.MadPickType.Connected)
            {
                lvMadPicks.Rows.Clear();
                return;
            }

            // The three values fill Time, Type and Message in column index order, whatever display
            // order the user has chosen.
            lvMadPicks.Rows.Insert(0, pick.TIME, pick.TYPE_MSG, pick.MESSAGE);
            // Each pick adds one row, so removing one row keeps the count at the cap: with 5000,
            // the 5001st pick pushes out the oldest row at the bottom.
            if (lvMadPicks.Rows.Count > maxShowSignal)
                lvMadPicks.Rows.RemoveAt(lvMadPicks.Rows.Count - 1);

            if (SoundOn == 1 && !pick.CACHE)
            {
                try
                {
                    // SoundPlayer.Play loads the sound if needed and plays it on another thread;
                    // an error here, such as a missing file, is only written to the console.
                    Player.Play();
                }
                catch (Exception ex)
                {
                    Console.WriteLine("Mad Picks sound: " + ex.Message);
                }
            }
        }

        /// <summary>Applies the font and colour settings saved through BraraVo.dll, if it is there.</summary>
        private void ZApplyXMLSettings()
        {
            // Without the file, the grid keeps the styles set in InitializeComponent.
            string xFile = Path.Combine(Zenronex.Data.UserInfo.RunDirectory, "BraraVo.dll");
            if (!File.Exists(xFile))
                return;
            try
            {
                // The assembly is loaded from its bytes, and its ExStuff type is called by name
                // with the grid, the tab control and the app data path. Any exception along the
                // way is caught, and the grid keeps its styles.
                Assembly a = Assembly.Load(File.ReadAllBytes(xFile));
                Type exStuff = a.GetType("BraraVo.ExStuff");
                object[] o = new object[] { lvMadPicks, null, this.TabControl, SignalsManager.Instance.CommAppData.ToString() };
                exStuff.InvokeMember("ExApplyXMLSettings", BindingFlags.InvokeMethod, null, Activator.CreateInstance(exStuff), new object[] { "Mad Picks", o });
            }
            catch { }
        }

        /// <summary>Opens BraraVo.dll's font and colour dialog for the grid, if it is there.</summary>
        private void tsmFontColor_Click(object sender, EventArgs e)
        {
            string xFile = Path.Combine(Zenronex.Data.UserInfo.RunDirectory, "BraraVo.dll");
            if (!File.Exists(xFile))
                return;
            Assembly a = Assembly.Load(File.ReadAllBytes(xFile));
            Type zBraraVo = a.GetType("BraraVo.BraraVoPropDialog");
            object[] o = new object[] { lvMadPicks, null, this.TabControl, SignalsManager.Instance.CommAppData.ToString() };
            // The dialog's constructor gets the title and the same four-item argument array; the
            // as-cast gives null when the type is not a Form, and then nothing is shown.
            Form form = Activator.CreateInstance(zBraraVo, new object[] { "Mad Picks", o }) as Form;
            if (form != null)
                form.ShowDialog();
        }
    }
}
