/*
 * Hosts one signal grid in a borderless window that has its own caption bar, window buttons,
 * editable title and menus. The constructor ties the grid and SignalsManager to the config ID and
 * reads the stored size and location. Load then applies them, settles the title and, for a new
 * window, starts its scan. Menu items are dispatched by Tag through toolStripItem_Click. Opening
 * another scan either adds a window or, at the form limit, replaces this one, while GlobalValues
 * keeps track of open windows. Title, size and location are written back to SignalsManager.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SignalActiveX;
using SignalActiveX.Data;
using SignalDemoCS.Data;
using SignalDemoCS.Utils;

namespace SignalDemoCS
{
    /// <summary>
    /// Borderless signal-scan window around a ZSignalActiveX grid. With bSignalScan false the grid
    /// shows stocks moving on breaking news. It follows FilterScanForm for its title, close,
    /// minimise/maximise, stay on top and menus.
    /// </summary>
    internal class Form1 : Form
    {
        /// <summary>
        /// The signal config ID that SignalsManager keys this window and its grid by.
        /// </summary>
        internal int FormID = -1;
        /// <summary>
        /// True for a new window: Load flags its config to be sent and connects. A restored window
        /// is restarted by its opener instead.
        /// </summary>
        internal bool SendConfigOnLoad = false;
        /// <summary>
        /// A width of zero means no size was stored, and Load then keeps the designed size.
        /// </summary>
        internal Size SetSize;
        /// <summary>
        /// A field, so that callers can shift it in place (SetLocation.X += 100).
        /// </summary>
        internal Point SetLocation;
        /// <summary>
        /// If the opener sets this before Load, it is kept unless a Hot Scans sample supplies its
        /// own title. Left empty, it is filled from the stored title in Load.
        /// </summary>
        internal string SetTitle = "";
        /// <summary>
        /// Chooses which Hot Scans config a new window sends on Load. A type with no entry in
        /// Consts.SampleScanConfigs makes Load restart the stored config instead.
        /// </summary>
        internal SignalsManager.SampleScans SampleScanType = SignalsManager.SampleScans.None;

        private IContainer components = null;
        private ToolStripContainer toolStripContainer1;
        private ToolStrip toolStrip3;
        private ToolStrip toolStrip1;
        private ToolStripLabel lblTitle;
        private ToolStripTextBox txtTitle;
        private ToolStripButton btnCloseForm;
        private ToolStripDropDownButton btnCloseFreeMultiForms;
        private ToolStripLabel toolStripLabel3;
        private ToolStripDropDownButton toolStripDropDownButton1;
        private ToolStripDropDownButton toolStripDropDownButton2;
        private ToolStripDropDownButton toolStripDropDownButton4;
        private ToolStripDropDownButton toolStripDropDownButton3;
        private ToolStripMenuItem madToolStripMenuItem;
        private ToolStripMenuItem videoTutorialToolStripMenuItem;
        private ToolStripButton toolStripBtn_Resize;
        private ToolStripButton toolStripBtnMinimize;
        private ToolStripCheckBox chkStayOnTop;
        private ToolStripLabel lblStayOnTop;
        private ZSignalActiveX zSignalActiveX1;

        /// <summary>
        /// The third argument marks a Brazil scan, as in FilterScanForm.
        /// </summary>
        internal Form1(int configID, bool bSignalScan, bool bBrazilScan)
        {
            FormID = configID;
            InitializeComponent();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(IOIForm));
            Icon = ((Icon)(resources.GetObject("$this.Icon2")));
            toolStripLabel3.Image = SignalDemoCS.Properties.Resources.Zenronex;
            toolStripLabel3.Size = new Size(16, 22);
            toolStripContainer1.TopToolStripPanel.BackgroundImage = SignalDemoCS.Properties.Resources.Tb_default;

            // The grid and SignalsManager receive the same ID and both scan flags, so both sides
            // key this window by configID.
            zSignalActiveX1.FormID = configID;
            zSignalActiveX1.XSignalScanDisplay = bSignalScan;
            zSignalActiveX1.BrazilScanDisplay = bBrazilScan;
            SignalsManager.Instance.SetSignalScan(configID, bSignalScan);
            SignalsManager.Instance.SetBrazilScan(configID, bBrazilScan);
            ToolStripRendering.SetToolStripStyle(new ToolStrip[] { toolStrip3, toolStrip1 });
            // Size and location are read here but applied only in Load, so an opener can overwrite
            // SetSize and SetLocation in between, as OpenSignalForm does.
            SetSize = SignalsManager.Instance.GetFormSize(configID);
            SetLocation = SignalsManager.Instance.GetFormLocation(configID);
        }

        private void Form1_Load(object sender, EventArgs e)
        {
            SetMenus();
            // With no stored width, the window keeps the 1100 by 600 client size set in
            // InitializeComponent.
            if (SetSize.Width != 0)
            {
                Size = SetSize;
            }
            Location = SetLocation;
            // A Hot Scans item's window takes the item's text as its title and sends its scan.
            string[] sample = null;
            // Only a new window looks up its sample. sample[0] is the title, and sample[1] is the
            // config text installed further down.
            if (SendConfigOnLoad && Consts.SampleScanConfigs.TryGetValue(SampleScanType, out sample))
            {
                SetTitle = sample[0];
            }
            // Still empty here means neither the opener nor a sample gave a title, so the title
            // stored for FormID is used.
            if (SetTitle.Length == 0)
            {
                SetTitle = SignalsManager.Instance.GetFormTitle(FormID);
            }
            SetTheTitle(SetTitle);
            if (SendConfigOnLoad)
            {
                // AllowConnect is switched on before the scan is restarted or reconfigured.
                SignalsManager.Instance.AllowConnect = true;
                // Without a sample, the stored config is restarted. With one, the send state is
                // reset first and the sample config is then installed under this FormID.
                if (sample == null)
                {
                    SignalsManager.Instance.RestartSignalScan(FormID);
                }
                else
                {
                    SignalsManager.Instance.ResetSendConfig(FormID);
                    SignalsManager.Instance.setNewConfig(FormID, sample[1], "");
                }
            }
        }

        /// <summary>
        /// Keeps the field, the label, the caption and the stored title in step.
        /// </summary>
        private void SetTheTitle(string title)
        {
            SetTitle = title;
            lblTitle.Text = title;
            Text = title;
            SignalsManager.Instance.SetFormTitle(FormID, title);
        }

        /// <summary>
        /// Clicking the title swaps the label for the text box and selects the old title, so typing
        /// replaces it.
        /// </summary>
        private void lblTitle_Click(object sender, EventArgs e)
        {
            txtTitle.Text = lblTitle.Text;
            lblTitle.Visible = false;
            txtTitle.Visible = true;
            txtTitle.Focus();
            txtTitle.Select(0, txtTitle.Text.Length);
        }

        private void txtTitle_Leave(object sender, EventArgs e)
        {
            SaveTitle();
        }

        private void txtTitle_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                SaveTitle();
            }
        }

        private void SaveTitle()
        {
            // A blank entry falls back to "Signal Scan", so the caption and the stored title are
            // never empty.
            if (txtTitle.Text.Trim() == "")
            {
                txtTitle.Text = "Signal Scan";
            }
            lblTitle.Visible = true;
            txtTitle.Visible = false;
            SetTheTitle(txtTitle.Text);
        }

        /// <summary>
        /// Multi-form cobrands get the close dropdown, single-form ones the plain X, as in
        /// FilterScanForm.SetMenus.
        /// </summary>
        private void SetMenus()
        {
            madToolStripMenuItem.Text = string.Format("{0} Settings...", CobrandData.ProgramName);
            SignalsManager.Instance.AddVideoMenuOptions(videoTutorialToolStripMenuItem);
            bool bMulti = SignalsManager.Instance.GetCobrandMaxForms() > 1;
            btnCloseForm.Visible = !bMulti;
            btnCloseFreeMultiForms.Visible = bMulti;
        }

        private void toolStrip3_MouseDown(object sender, MouseEventArgs e)
        {
            // Only a single left click on a window that is not maximised starts a drag.
            if (e.Clicks == 1 && e.Button == MouseButtons.Left && WindowState != FormWindowState.Maximized)
            {
                // Releasing the strip's mouse capture lets the caption-hit message make Windows
                // drag the borderless form as if its title bar had been grabbed.
                FilterScanForm.ReleaseCapture();
                FilterScanForm.SendMessage(Handle, FilterScanForm.WM_NCLBUTTONDOWN, FilterScanForm.HT_CAPTION, 0);
            }
        }

        private void toolStrip1_DoubleClick(object sender, EventArgs e)
        {
            // A minimised window is left as it is.
            if (WindowState == FormWindowState.Normal)
                WindowState = FormWindowState.Maximized;
            else if (WindowState == FormWindowState.Maximized)
                WindowState = FormWindowState.Normal;
        }

        private void toolStripBtn_Resize_Click(object sender, EventArgs e)
        {
            toolStrip1_DoubleClick(sender, e);
            // The tooltip is set after the toggle, so it names what the next click will do.
            toolStripBtn_Resize.ToolTipText = WindowState == FormWindowState.Maximized ? "Restore" : "Maximize";
        }

        private void toolStripBtnMinimize_Click(object sender, EventArgs e)
        {
            WindowState = FormWindowState.Minimized;
        }

        private void chkStayOnTop_Click(object sender, EventArgs e)
        {
            TopMost = chkStayOnTop.Checked;
        }

        /// <summary>
        /// As in FilterScanForm: a limited free user closing the only allowed or the last open
        /// window saves the workspace and exits; otherwise only this window closes.
        /// </summary>
        private void btnCloseForm_Click(object sender, EventArgs e)
        {
            if (SignalsManager.Instance.FreeUser && !SignalsManager.Instance.FreeFullUser &&
                (SignalsManager.Instance.GetCobrandMaxForms() == 1 || GlobalValues.GetOpenFormCount() == 1))
            {
                // This window's size and location are handed to SignalsManager first. CloseApp
                // then saves all windows and exits.
                SignalsManager.Instance.SetFormSizeAndLocation(FormID, Size, Location);
                CloseApp();
                return;
            }
            // In every other case only this window leaves the free-form list and closes. The
            // replace paths pass true as the third argument, and this one passes false.
            GlobalValues.RemoveFreeForm(this, FormID, false, GlobalValues.SignalScanType);
            Close();
        }

        private void CloseApp()
        {
            // Sizes are saved and AppClosing is set before SaveAllForms runs. The process then
            // exits through Program.ExitApplication.
            GlobalValues.SaveAllFormsSizeAndLocation();
            SignalsManager.Instance.AppClosing = true;
            SignalsManager.Instance.SaveAllForms("");
            Program.ExitApplication(this);
        }

        /// <summary>
        /// Dispatches on the item Tag, like FilterScanForm.toolStripItem_Click.
        /// </summary>
        private void toolStripItem_Click(object sender, EventArgs e)
        {
            // Every item routed here needs a non-null Tag. Items built by MenuItem always carry
            // one.
            switch (((ToolStripItem)sender).Tag.ToString())
            {
                case "CLOSEWINDOW":
                    GlobalValues.RemoveFreeForm(this, FormID, false, GlobalValues.SignalScanType);
                    // After removal, if no windows remain and the user is not a full free user,
                    // the app exits. Otherwise only this window closes.
                    if (GlobalValues.GetOpenFormCount() == 0 && !SignalsManager.Instance.FreeFullUser)
                        Program.ExitApplication(this);
                    else
                        Close();
                    break;
                case "CLOSEAPP":
                    CloseApp();
                    break;
                case "SIGNALSCAN":
                    OpenSignalForm(true, SignalsManager.SampleScans.None);
                    break;
                case "BREAKINGNEWS":
                    // Breaking news opens the grid with bSignalScan false and its own sample. The
                    // BREAKINGNEWS tag sits under both File and Hot Scans and is handled by this
                    // case, not by the lookup below.
                    OpenSignalForm(false, SignalsManager.SampleScans.BreakingNews);
                    break;
                case "LISTSCAN":
                    OpenFilterForm(true);
                    break;
                case "GAINERSLOSERS":
                    OpenFilterForm(false);
                    break;
                case "SETTINGS":
                    SignalsManager.Instance.ChangeZenronexSettings(true, this);
                    break;
                case "LIVECHAT":
                    // The three support items open their pages through the shell, which uses the
                    // default browser.
                    System.Diagnostics.Process.Start("http://server.iad.liveperson.net/hc/YOUR_SITE_ID/?cmd=file&file=visitorWantsToChat&site=YOUR_SITE_ID&byhref=1&imageUrl=http://server.iad.liveperson.net/hcp/Gallery/ChatButton-Gallery/English/Small/1c");
                    break;
                case "CONTACTUS":
                    System.Diagnostics.Process.Start("http://www.vendor.example/contact-us.cfm");
                    break;
                case "USERSMANUAL":
                    System.Diagnostics.Process.Start("http://www.vendor.example/download/GettingStartedImages/gettingstarted.htm");
                    break;
                default:
                    // Hot Scans items carry a Consts.SampleScanTypes key.
                    OpenSignalForm(true, Consts.SampleScanTypes[((ToolStripItem)sender).Tag.ToString()]);
                    break;
            }
        }

        /// <summary>
        /// Opens a signal scan as FilterScanForm.sampleScanMenu_Click does: a new window while the
        /// form limit allows, otherwise a window that replaces this one.
        /// </summary>
        private void OpenSignalForm(bool bSignalScan, SignalsManager.SampleScans sample)
        {
            // When no new window is allowed, this one is first taken off the free-form list and
            // its scan is stopped. It closes after the replacement is shown.
            bool bNew = GlobalValues.ShouldOpenNewForm();
            if (!bNew)
            {
                GlobalValues.RemoveFreeForm(this, FormID, true, GlobalValues.SignalScanType);
                SignalsManager.Instance.StopSignalScan(FormID);
            }
            // Replacing under a one-form cobrand reuses the first signal config. Every other case
            // adds a new config.
            int ConfigID = (!bNew && SignalsManager.Instance.GetCobrandMaxForms() == 1) ?
                SignalsManager.Instance.GetFirstSignalConfig() : SignalsManager.Instance.AddNewSignalsConfig();
            Form1 form = new Form1(ConfigID, bSignalScan, false);
            form.SendConfigOnLoad = true;
            // The new window starts from this window's size and place. Setting them after its
            // constructor overrides the stored values that Load would otherwise apply.
            form.SetSize = Size;
            form.SetLocation = Location;
            // A new window cascades 100 px right and down. A replacement takes exactly this
            // window's spot.
            if (bNew)
            {
                // New windows cascade 100 px right and down.
                form.SetLocation.X += 100;
                form.SetLocation.Y += 100;
            }
            form.SampleScanType = sample;
            GlobalValues.AddFreeForm(form, ConfigID, GlobalValues.SignalScanType);
            // The config is flagged to show a signal scan. OpenFilterForm sets the same flag to
            // false.
            SignalsManager.Instance.SetConfigShowSignalScan(true);
            form.Show();
            if (!bNew)
            {
                Close();
            }
        }

        /// <summary>
        /// Opens a list scan or gainers and losers window, as FilterScanForm.OpenNewForm does for
        /// free users.
        /// </summary>
        private void OpenFilterForm(bool bListScan)
        {
            bool bNew = GlobalValues.ShouldOpenNewForm();
            if (!bNew)
            {
                GlobalValues.RemoveFreeForm(this, FormID, true, GlobalValues.SignalScanType);
                SignalsManager.Instance.StopSignalScan(FormID);
            }
            // Filter windows always get a new filter config, even when replacing, unlike
            // OpenSignalForm, which can reuse the first signal config.
            int filterID = SignalsManager.Instance.AddNewFilterConfig(false);
            // Point is a struct, so shifting pLocation leaves this window's Location untouched.
            Point pLocation = Location;
            if (bNew)
            {
                pLocation.X += 100;
                pLocation.Y += 100;
            }
            FilterScanForm form = new FilterScanForm(filterID, Size, pLocation, bListScan ? "List Scan" : "Gainers & Losers", bListScan, -1, false);
            GlobalValues.AddFreeForm(form, filterID, GlobalValues.FilterScanType);
            SignalsManager.Instance.SetConfigShowSignalScan(false);
            form.Show();
            if (!bNew)
            {
                Close();
            }
        }

        private void Form1_FormClosed(object sender, FormClosedEventArgs e)
        {
            IntPtr handle = Program.GetCurrentProcess();
            Program.SetProcessWorkingSetSize(handle, -1, -1);
        }

        private void toolStripContainer1_Paint(object sender, PaintEventArgs e)
        {
            // The gradient runs top to bottom at 90 degrees, from silver to black, across the
            // whole form. It shows through the container's padding around the grid.
            Rectangle rect = new Rectangle(0, 0, Width - 1, Height - 1);
            e.Graphics.FillRectangle(new System.Drawing.Drawing2D.LinearGradientBrush(rect, Color.Silver, Color.Black, 90F), rect);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Every item built here shares toolStripItem_Click, so its tag must have a case there or
        /// be a sample-scan key.
        /// </summary>
        private ToolStripMenuItem MenuItem(string text, string tag)
        {
            ToolStripMenuItem item = new ToolStripMenuItem(text);
            item.Tag = tag;
            item.Click += new EventHandler(toolStripItem_Click);
            return item;
        }

        private ToolStripDropDownButton DropDown(string text, params ToolStripItem[] items)
        {
            ToolStripDropDownButton button = new ToolStripDropDownButton(text);
            button.DisplayStyle = ToolStripItemDisplayStyle.Text;
            button.DropDownItems.AddRange(items);
            return button;
        }

        /// <summary>
        /// Buttons built here are right-aligned, so they sit at the far end of the strip.
        /// </summary>
        private ToolStripButton StripButton(string text, string toolTip, EventHandler click)
        {
            ToolStripButton button = new ToolStripButton(text);
            button.Alignment = ToolStripItemAlignment.Right;
            button.DisplayStyle = ToolStripItemDisplayStyle.Text;
            button.ToolTipText = toolTip;
            button.Click += click;
            return button;
        }

        /// <summary>
        /// Builds the window in code. The top strip holds the close controls, menus, window buttons
        /// and Stay On Top, and it drags and toggles maximise. The bottom strip holds the editable
        /// title. The grid fills the content panel. Layout is suspended while items are added and
        /// resumed at the end.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            toolStripContainer1 = new ToolStripContainer();
            toolStrip3 = new ToolStrip();
            toolStrip1 = new ToolStrip();
            lblTitle = new ToolStripLabel("Signal Scan");
            txtTitle = new ToolStripTextBox();
            toolStripLabel3 = new ToolStripLabel();
            zSignalActiveX1 = new ZSignalActiveX();
            chkStayOnTop = new ToolStripCheckBox();
            lblStayOnTop = new ToolStripLabel("Stay On Top");
            madToolStripMenuItem = MenuItem("Zenronex Settings...", "SETTINGS");
            videoTutorialToolStripMenuItem = new ToolStripMenuItem("Video Tutorials");
            toolStripContainer1.SuspendLayout();
            toolStrip3.SuspendLayout();
            toolStrip1.SuspendLayout();
            SuspendLayout();

            btnCloseForm = StripButton("X", "Close", new EventHandler(btnCloseForm_Click));
            btnCloseFreeMultiForms = DropDown("X", MenuItem("Close this Window", "CLOSEWINDOW"), MenuItem("Close Zenronex", "CLOSEAPP"));
            btnCloseFreeMultiForms.Alignment = ToolStripItemAlignment.Right;
            toolStripBtn_Resize = StripButton("*", "Maximize", new EventHandler(toolStripBtn_Resize_Click));
            toolStripBtnMinimize = StripButton("--", "Minimize", new EventHandler(toolStripBtnMinimize_Click));
            toolStripLabel3.DisplayStyle = ToolStripItemDisplayStyle.Image;
            toolStripDropDownButton1 = DropDown("File", MenuItem("Signal Scan", "SIGNALSCAN"), MenuItem("Gainers && Losers", "GAINERSLOSERS"),
                MenuItem("List Scan", "LISTSCAN"), MenuItem("Stocks Moving On Breaking News", "BREAKINGNEWS"));
            toolStripDropDownButton2 = DropDown("Hot Scans", MenuItem("Recent IPOs on the Move", "RECENTIPOS"),
                MenuItem("Stocks Moving On Breaking News", "BREAKINGNEWS"), MenuItem("Pre Post Active", "PREPOST"),
                MenuItem("Earnings Action", "EARNINGS"), MenuItem("Weak Stocks Moving Lower After Rebound", "WEAKSTOCKS"),
                MenuItem("Strong Stocks Moving Higher After Retrace", "STRONGSTOCKS"), MenuItem("Cheap Stocks on the Rise (Under 15$)", "CHEAP"),
                MenuItem("Cheap Stocks Falling", "CHEAPFALLING"), MenuItem("10 Days Since Last 52 Week High", "10DAYS"),
                MenuItem("Gap Up and Making New Lows", "GAPUP"), MenuItem("Gap Down and Making New Highs", "GAPDOWN"),
                MenuItem("Upgraded and Making New HIghs", "UPGRADED"), MenuItem("FDA and Making Big Move", "FDA"),
                MenuItem("Volume and Price Spike with News in Last 1 Minute", "VOLPRICE"), MenuItem("Large Bids and Large Offers", "LARGEBIDSANDOFFERS"));
            toolStripDropDownButton2.BackColor = Color.OliveDrab;
            toolStripDropDownButton2.ForeColor = Color.DarkMagenta;
            toolStripDropDownButton4 = DropDown("Tools", madToolStripMenuItem);
            toolStripDropDownButton3 = DropDown("Support", MenuItem("Live Chat", "LIVECHAT"), MenuItem("Contact Us", "CONTACTUS"),
                videoTutorialToolStripMenuItem, MenuItem("Users Manual...", "USERSMANUAL"));
            chkStayOnTop.Checked = false;
            chkStayOnTop.ForeColor = Color.White;
            chkStayOnTop.BackColor = Color.Transparent;
            chkStayOnTop.Padding = new Padding(10, 0, 0, 0);
            chkStayOnTop.Size = new Size(25, 22);
            chkStayOnTop.Click += new EventHandler(chkStayOnTop_Click);
            lblStayOnTop.ForeColor = Color.White;

            toolStrip3.Dock = DockStyle.None;
            toolStrip3.GripStyle = ToolStripGripStyle.Hidden;
            toolStrip3.RenderMode = ToolStripRenderMode.Professional;
            toolStrip3.Stretch = true;
            toolStrip3.Items.AddRange(new ToolStripItem[] { btnCloseFreeMultiForms, btnCloseForm, toolStripLabel3, toolStripDropDownButton1,
                toolStripBtn_Resize, toolStripBtnMinimize, toolStripDropDownButton2, toolStripDropDownButton4, toolStripDropDownButton3,
                new ToolStripSeparator(), chkStayOnTop, lblStayOnTop });
            toolStrip3.DoubleClick += new EventHandler(toolStrip1_DoubleClick);
            toolStrip3.MouseDown += new MouseEventHandler(toolStrip3_MouseDown);

            lblTitle.Font = new Font("Segoe UI", 10F, FontStyle.Bold);
            lblTitle.Click += new EventHandler(lblTitle_Click);
            txtTitle.BackColor = Color.Black;
            txtTitle.ForeColor = Color.White;
            txtTitle.Size = new Size(300, 25);
            txtTitle.Visible = false;
            txtTitle.Leave += new EventHandler(txtTitle_Leave);
            txtTitle.KeyUp += new KeyEventHandler(txtTitle_KeyUp);
            toolStrip1.Dock = DockStyle.None;
            toolStrip1.GripStyle = ToolStripGripStyle.Hidden;
            toolStrip1.Stretch = true;
            toolStrip1.Items.AddRange(new ToolStripItem[] { lblTitle, txtTitle });
            toolStrip1.DoubleClick += new EventHandler(toolStrip1_DoubleClick);

            zSignalActiveX1.Dock = DockStyle.Fill;
            zSignalActiveX1.Name = "zSignalActiveX1";

            toolStripContainer1.Dock = DockStyle.Fill;
            toolStripContainer1.Padding = new Padding(5, 0, 5, 5);
            toolStripContainer1.TopToolStripPanel.Controls.Add(toolStrip3);
            toolStripContainer1.BottomToolStripPanel.Controls.Add(toolStrip1);
            toolStripContainer1.ContentPanel.Controls.Add(zSignalActiveX1);
            toolStripContainer1.Paint += new PaintEventHandler(toolStripContainer1_Paint);

            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.Black;
            ClientSize = new Size(1100, 600);
            Controls.Add(toolStripContainer1);
            FormBorderStyle = FormBorderStyle.None;
            MinimumSize = new Size(200, 200);
            Name = "Form1";
            StartPosition = FormStartPosition.Manual;
            Tag = "SIGNALSCAN";
            Load += new EventHandler(Form1_Load);
            FormClosed += new FormClosedEventHandler(Form1_FormClosed);
            toolStrip1.ResumeLayout(false);
            toolStrip1.PerformLayout();
            toolStrip3.ResumeLayout(false);
            toolStrip3.PerformLayout();
            toolStripContainer1.ResumeLayout(false);
            toolStripContainer1.PerformLayout();
            ResumeLayout(false);
        }
    }
}
